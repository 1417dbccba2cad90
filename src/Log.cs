using System;

namespace UniLib.Logger
{
    /// <summary>
    /// Writes the library's log to standard error.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes one timestamped line with the exception.
        /// </summary>
        public static void Error(Exception ex)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} ERROR {ex.GetType().Name}: {ex.Message}");
        }
    }
}
