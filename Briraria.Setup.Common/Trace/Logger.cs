/*
 * Writes lines with a timestamp and a level to a log file through System.Diagnostics.Trace.
 * SetLogFile attaches the file listener and should be called first. Info, Error and Verbose all
 * format through Write, which sends one line per call to every registered Trace listener.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Briraria.Setup.Common.Trace
{
    /// <summary>
    /// Журнал программы установки: строки с временем и уровнем идут в файл через
    /// System.Diagnostics.Trace, так что туда же попадает и Trace других библиотек.
    /// </summary>
    public static class Logger
    {
        private static TextWriterTraceListener _listener;

        public static void SetLogFile(String path)
        {
            // Backslashes become the platform separator, and the file's directory is created, so
            // the path must name a directory.
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The previous listener is detached and closed first, so each call leaves exactly one
            // file listener from this class.
            if (_listener != null)
            {
                System.Diagnostics.Trace.Listeners.Remove(_listener);
                _listener.Dispose();
            }
            _listener = new TextWriterTraceListener(path);
            System.Diagnostics.Trace.Listeners.Add(_listener);
            System.Diagnostics.Trace.AutoFlush = true;
        }

        public static void Info(String format, params Object[] args)
        {
            Write("INFO", format, args);
        }

        public static void Error(String format, params Object[] args)
        {
            Write("ERROR", format, args);
        }

        public static void Verbose(String format, params Object[] args)
        {
            Write("VERBOSE", format, args);
        }

        private static void Write(String level, String format, Object[] args)
        {
            // With no arguments the format is written literally, so "a {0}" stays "a {0}" instead
            // of going through String.Format.
            var message = args == null || args.Length == 0 ? format : String.Format(format, args);
            System.Diagnostics.Trace.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message));
        }
    }
}
