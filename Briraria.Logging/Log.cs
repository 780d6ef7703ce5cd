/*
 * Filters messages by level and group, then passes them to Tracer, which formats each line and
 * writes it to System.Diagnostics.Trace. Every Write and WriteException overload ends in its
 * four-argument form. Missing arguments become the General group, Verbose for plain messages, and
 * Error for exceptions. Allowed decides whether a message passes by comparing this project's
 * TraceLevel with a TraceSwitch. Counters and stack dumps use the same write paths, and each
 * change is logged with the calling stack.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using System.Diagnostics;

namespace Briraria.Logging
{
    public static class Log
    {
        #region Internals
        /// <summary>
        /// Guards _counters. Only the dictionary update and read run under the lock; the logging
        /// that follows does not.
        /// </summary>
        static object _sync = new object();
        /// <summary>
        /// Counter values keyed by name. A name is added on its first increment or decrement and is
        /// never removed.
        /// </summary>
        static Dictionary<string, long> _counters = new Dictionary<string, long>();

        /// <summary>
        /// Shared switch set by InitUpdatingLog. While it is null, Allowed builds a new switch
        /// named after the group on every call.
        /// </summary>
        static TraceSwitch sw = null;

        class DebugException : Exception
        {
            public DebugException(string message)
                :
                base(message)
            {
            }
        }

        /// <summary>
        /// Plain writes default to the lowest level, Verbose, and exceptions default to the
        /// highest, Error.
        /// </summary>
        static class CONST
        {
            public const string GROUP_GENERAL = "General";
            public const TraceLevel LEVEL_BASE = TraceLevel.Verbose;
            public const TraceLevel LEVEL_MAX = TraceLevel.Error;
        }
        #endregion

        #region Counters
        public static void IncrementCounter(string name, TraceLevel messageLevel)
        {
            long value;

            lock (_sync)
            {
                // Unknown names start at zero, so a first DecrementCounter on a new name yields
                // -1.
                if (!_counters.ContainsKey(name))
                    _counters[name] = 0;
                _counters[name]++;
                // The value is read inside the lock, so the log shows what this call produced even
                // if another thread changes the counter before the write.
                value = _counters[name];
            }
            WriteFormatL("[COUNTERS] \"{0}\" incremented and now its value is {1}\n", messageLevel, name, value);
            WriteCurrentStack("[COUNTERS PATH]", messageLevel);
        }

        public static void DecrementCounter(string name, TraceLevel messageLevel)
        {
            long value;

            lock (_sync)
            {
                if (!_counters.ContainsKey(name))
                    _counters[name] = 0;
                _counters[name]--;
                value = _counters[name];
            }
            WriteFormatL("[COUNTERS] \"{0}\" decremented and now its value is {1}\n", messageLevel, name, value);
            WriteCurrentStack("[COUNTERS PATH]", messageLevel);
        }

        #endregion
        #region Stack dump
        public static void WriteCurrentStack(string message, TraceLevel level)
        {
            try
            {
                // Throwing gives the exception a stack trace. In the report, the second section
                // then walks the current stack to the root, skipping Log and Tracer frames, so the
                // callers appear.
                throw new DebugException(message);
            }
            catch (DebugException ex)
            {
                WriteException(ex, level);
            }
        }
        #endregion

        #region Trace control
        static bool Allowed(TraceLevel level, string group)
        {
            TraceSwitch groupSwitch = sw ?? new TraceSwitch(group, group);
            // Briraria's levels run from Verbose=0 to Error=3, and System.Diagnostics runs from
            // Off=0 to Verbose=4. Error passes when the switch is at least 4-3=1 (Error), while
            // Verbose needs the switch at 4 (Verbose).
            return (int)groupSwitch.Level >= (int)System.Diagnostics.TraceLevel.Verbose - (int)level;
        }
        #endregion

        #region Write

        public static void WriteFormat(string format, params object[] args)
        {
            WriteFormatLG(format, TraceLevel.Verbose, CONST.GROUP_GENERAL, args);
        }
        public static void WriteFormatL(string format, TraceLevel level, params object[] args)
        {
            WriteFormatLG(format, level, CONST.GROUP_GENERAL, args);
        }
        public static void WriteFormatG(string format, string group, params object[] args)
        {
            WriteFormatLG(format, TraceLevel.Verbose, group, args);
        }
        public static void WriteFormatLG(string format, TraceLevel level, string group, params object[] args)
        {
            // Formatting happens before the Allowed check, so a bad format string throws even when
            // the message would be filtered out.
            Write(string.Format(format, args), level, group);
        }

        public static void Write(string message)
        {
            Write(message, CONST.LEVEL_BASE, CONST.GROUP_GENERAL);
        }
        public static void Write(string message, TraceLevel level)
        {
            Write(message, level, CONST.GROUP_GENERAL);
        }
        public static void Write(string message, string group)
        {
            Write(message, CONST.LEVEL_BASE, group);
        }
        public static void Write(string message, TraceLevel level, string group)
        {
            if (Allowed(level, group))
                Tracer.Write(message);
        }
        #endregion
        #region Exceptions

        public static void WriteException(Exception ex)
        {
            WriteException(ex, CONST.LEVEL_MAX, CONST.GROUP_GENERAL, string.Empty);
        }
        public static void WriteException(Exception ex, string additional)
        {
            WriteException(ex, CONST.LEVEL_MAX, CONST.GROUP_GENERAL, additional);
        }
        public static void WriteException(Exception ex, TraceLevel level)
        {
            WriteException(ex, level, CONST.GROUP_GENERAL, string.Empty);
        }
        public static void WriteException(Exception ex, string additional, TraceLevel level)
        {
            WriteException(ex, level, CONST.GROUP_GENERAL, additional);
        }
        public static void WriteException(Exception ex, string additional, string group)
        {
            WriteException(ex, CONST.LEVEL_MAX, group, additional);
        }
        public static void WriteException(Exception ex, TraceLevel level, string group)
        {
            WriteException(ex, level, group, string.Empty);
        }

        public static void WriteException(Exception ex, TraceLevel level, string group, string additional)
        {
            // Tracer.WriteException throws on a null ex, but only when the level passes this
            // check.
            if (Allowed(level, group))
                Tracer.WriteException(ex, additional);
        }
        #endregion

        #region Init updating log
        public static void InitUpdatingLog(string fileName)
        {
            TextWriterTraceListener tr1 = new TextWriterTraceListener(Path.Combine(Path.GetTempPath(), fileName));
            // All groups now share this switch at Error, so only Error-level messages pass (1 >=
            // 4-3).
            sw = new TraceSwitch(CONST.GROUP_GENERAL, CONST.GROUP_GENERAL);
            sw.Level = System.Diagnostics.TraceLevel.Error;
            // Dropping the listener named Default leaves the temp-file listener and any others
            // already registered.
            System.Diagnostics.Trace.Listeners.Remove("Default");
            System.Diagnostics.Trace.Listeners.Add(tr1);
            System.Diagnostics.Trace.AutoFlush = true;

        }
        public static void InitUpdatingLog()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly == null) entryAssembly = Assembly.GetCallingAssembly();
            string logname = entryAssembly.FullName;
            logname = logname.Substring(0, logname.IndexOf(',')) + ".log";

            InitUpdatingLog(logname);
        }
        #endregion
    }
}
