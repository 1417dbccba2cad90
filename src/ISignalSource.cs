using System.Collections.Generic;

namespace UniLib.Common
{
    /// <summary>
    /// A source that delivers its newest values to its listeners.
    /// </summary>
    public interface ISignalSource
    {
        string SignalName { get; }
        /// <summary>
        /// Milliseconds per value.
        /// </summary>
        long IntervalTime { get; }
        /// <summary>
        /// Milliseconds counted up to the newest value delivered.
        /// </summary>
        long BeginTime { get; }
        List<double> Datas { get; }
        event SignalDataFunc? SignalReceived;
    }
}
