namespace UniLib.Common
{
    /// <summary>
    /// Raised with the source that has delivered new values.
    /// </summary>
    public delegate void SignalDataFunc(ISignalSource source);
}
