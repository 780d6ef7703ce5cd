/*
 * Logs a start message when created and an end message with the elapsed Stopwatch time when
 * disposed, both tagged [THREADING] and written at the given level, so a using block around some
 * work logs its duration.
 */
using System.Diagnostics;

namespace TwainDelo
{
    public class LogScope : System.IDisposable
    {
        Stopwatch _sw;
        string _endFormat = string.Empty;
        System.Diagnostics.TraceLevel _level = System.Diagnostics.TraceLevel.Verbose;
        object[] _args = new object[] { };

        public LogScope(string startFormat, string endFormat, TraceLevel level, params object[] args)
        {
            _endFormat = endFormat;
            _level = level;
            // Placeholders in startFormat are filled from args later, in WriteFormatL.
            startFormat = string.Format("[{0}] {1}", "THREADING", startFormat);
            Log.WriteFormatL(startFormat, level, args);
            _args = args;
            _sw = Stopwatch.StartNew();
        }

        #region IDisposable Members

        public void Dispose()
        {
            _sw.Stop();
            _endFormat = string.Format("[{0}] {1} (EXEC: {2})", "THREADING", _endFormat, _sw.Elapsed);
            Log.WriteFormatL(_endFormat, _level, _args);
        }

        #endregion
    }
}
