/*
 * Times a block of code: the constructor logs the start message at the given level, and Dispose
 * logs the end message with the elapsed time. Both messages use the same arguments.
 */
using System;
using System.Diagnostics;
using Briraria.Logging;
namespace Briraria.Logging
{
    public class LogScope : IDisposable
    {
        TraceLevel _level;
        Stopwatch _sw;
        string _endFormat = string.Empty;
        object[] _args = new object[] {};
        
        public LogScope(string startFormat, string endFormat, TraceLevel level, params object[] args)
        {
            _endFormat = endFormat;
            _level = level;
            startFormat = "[THREADING] " + startFormat;
            Log.WriteFormatL(startFormat, level, args);
            _args = args;
            _sw = Stopwatch.StartNew();

        }

        public void Dispose()
        {
            _sw.Stop();
            // Elapsed is appended after the placeholders, so {0} in "done {0}" still takes _args.
            _endFormat = "[THREADING] " + _endFormat + " (EXEC: " + _sw.Elapsed + ")";
            Log.WriteFormatL(_endFormat, _level, _args);
        }

    }
}
