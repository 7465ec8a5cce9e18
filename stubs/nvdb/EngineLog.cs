// Stand-in for the native model engine (nvdb): the engine's own log.

namespace nvdb
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The engine's log: what it does with project databases goes to <see cref="Writer"/> (nowhere while null).
    /// </summary>
    public static class EngineLog
    {
        /// <summary>Takes each line the engine logs; null turns the log off.</summary>
        public static Action<string> Writer;

        internal static void Write(string format, params object[] args)
        {
            Action<string> writer = Writer;
            if (writer != null)
                writer(string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
