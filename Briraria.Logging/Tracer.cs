using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;

namespace Briraria.Logging
{
    /// <summary>
    /// All state is static. The start/end stacks, the indent and the pending time belong to each
    /// thread, so a WriteEnd closes the last WriteStart of its own thread; the counter is shared.
    /// </summary>
    class Tracer
    {
        /// <summary>
        /// Must not change between a WriteStart and its WriteEnd, because a time is pushed and
        /// popped only while it is true.
        /// </summary>
        public static bool TrackTime = true;

        public static int IndentSize = 2;

        public static bool FlushOnWrite = true;

        public static bool Enabled = true;

        public static bool ShowDateTime = true;

        public static bool ShowCounter = true;
        public static bool ShowThreadID = true;

        /// <summary>
        /// Consulted only while AllowIgnoringOfTypes is true.
        /// </summary>
        public static ArrayList TypesToIgnore = new ArrayList();
        public static bool AllowIgnoringOfTypes = false;

        /// <summary>
        /// The column where the counter starts when the date is shown. The date text must not be
        /// longer than this.
        /// </summary>
        private const int _startCol = 25;
        /// <summary>
        /// Eleven spaces, shown wherever no elapsed time is pending.
        /// </summary>
        private const string _emptyPerfTime = "           ";
        private static ThreadLocal<Stack> _stack = new ThreadLocal<Stack>(() => new Stack());
        private static ThreadLocal<Stack> _perfStack = new ThreadLocal<Stack>(() => new Stack());
        private static ThreadLocal<string> _indent = new ThreadLocal<string>(() => string.Empty);
        private static ThreadLocal<string> _perfTime = new ThreadLocal<string>(() => _emptyPerfTime);
        /// <summary>
        /// Ticks per second, read once. The tick difference divided by this gives seconds.
        /// </summary>
        private static long _perfFrequency = 0;
        private static long _counter = 1;

        [DllImport("KERNEL32")]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);

        [DllImport("KERNEL32")]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool QueryPerformanceFrequency(ref long lpFrequency);


        /// <summary>
        /// Runs on the first use of Tracer, so the banner goes to whatever listeners exist then. If
        /// InitUpdatingLog ran earlier, the banner lands in the file.
        /// </summary>
        static Tracer()
        {
            Trace.WriteLine(Environment.NewLine + "Starting Trace " + DateTime.Now);
            QueryPerformanceFrequency(ref _perfFrequency);
        }
        private Tracer()
        {
        }


        private static bool CanTrace()
        {
            // *** Check if we can write output
            if (!Enabled)
                return false;

            if (AllowIgnoringOfTypes)
            {
                // Frame 0 is this method, 1 is the Tracer method that called it, and 2 is that
                // method's caller. For output sent through Log, frame 2 is a Log method, not the
                // original class.
                StackFrame sf = new StackFrame(2);
                MethodBase method = sf.GetMethod();

                if (TypesToIgnore.Contains(method.DeclaringType))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Starts a trace stack that adds one level of indenting
        /// until WriteEnd is called.
        ///
        /// Use this method to do nested traces to easily be able
        /// to see what processes are called by others.
        /// </summary>
        /// <param name="text">Text to write to the output</param>
        public static void WriteStart(string text)
        {
            if (!CanTrace())
                return;

            WriteStart(text, false);
        }

        /// <summary>
        /// Starts a trace stack that adds one level of indenting
        /// until WriteEnd() is called.
        ///
        /// Use this method to do nested traces to easily be able
        /// to see what processes are called by others.
        /// </summary>
        /// <param name="text">Text to write to the output</param>
        /// <param name="highlight">Whether the entry should be highlighted with an * in the output.</param>
        public static void WriteStart(string text, bool highlight)
        {
            if (!CanTrace())
                return;

            // Each WriteStart must be matched by exactly one WriteEnd, which pops these entries.
            _stack.Value.Push(text);

            if (TrackTime)
            {
                long nNow = 0;
                QueryPerformanceCounter(ref nNow);
                _perfStack.Value.Push(nNow);
            }

            Write("Start " + text, highlight);

            // The indent grows after the Start line, so that line stays at the outer level and
            // nested lines shift by IndentSize.
            _indent.Value = new string(' ', _indent.Value.Length + IndentSize);
        }

        /// <summary>
        /// Starts a trace stack that adds one level of indenting
        /// until WriteEnd() is called. Captures the current method
        /// automatically so WriteStart() doesn't have to be called.
        /// </summary>
        public static void WriteStartMethod()
        {
            if (!CanTrace())
                return;

            WriteStartMethodPrivate(false);
        }

        /// <summary>
        /// Starts a trace stack that adds one level of indenting
        /// until WriteEnd() is called. Captures the current method
        /// automatically so WriteStart() doesn't have to be called.
        /// </summary>
        /// <param name="highlight">Whether the entry should be highlighted with an * in the output.</param>
        public static void WriteStartMethod(bool highlight)
        {
            if (!CanTrace())
                return;

            WriteStartMethodPrivate(highlight);
        }

        /// <summary>
        /// Call this only from the two WriteStartMethod overloads, so that frame 2 is their caller.
        /// </summary>
        private static void WriteStartMethodPrivate(bool highlight)
        {
            StackFrame sf = new StackFrame(2);
            MethodBase method = sf.GetMethod();
            String Class = method.DeclaringType.Name;
            String MethodName = method.Name;

            WriteStart(Class + "." + MethodName, highlight);
        }

        /// <summary>
        /// Ends previously opened trace level. Removes one level of indenting
        /// in the trace output.
        /// </summary>
        public static void WriteEnd()
        {
            if (!CanTrace())
                return;

            // The indent shrinks before the End line, so that line aligns with its Start. An extra
            // WriteEnd makes the length negative, and the string constructor throws
            // ArgumentOutOfRangeException.
            _indent.Value = new string(' ', _indent.Value.Length - IndentSize);
            if (TrackTime)
            {
                long nNow = 0;
                bool ok = QueryPerformanceCounter(ref nNow);
                if (ok)
                {
                    long nThen = (long)_perfStack.Value.Pop();
                    // Example: 25000 ticks at a frequency of 10000000 give 0.0025 s, shown as
                    // "2.500000 ms ".
                    float nDiff = (nNow - nThen) / (float)_perfFrequency;
                    float nMs = nDiff * 1000;
                    // Held until the next Write, which is the End line below; that Write resets
                    // it.
                    _perfTime.Value = String.Format("{0:0.000000} ms ", nMs);
                }
                else
                    _perfTime.Value = "(error)";
            }

            Write("End " + _stack.Value.Pop().ToString());

            if (FlushOnWrite)
                Trace.Flush();
        }

        /// <summary>
        /// Writes a single trace line to the output
        /// </summary>
        /// <param name="text">Text to output.</param>
        public static void Write(string text)
        {
            if (!CanTrace())
                return;

            Write(text, false);
        }

        /// <summary>
        /// Actual output routine that is doing the work. Writes the output and performs
        /// all formatting.
        /// </summary>
        /// <param name="text">The text to write out.</param>
        /// <param name="highlight">If set displays * next to the entry to highlight it in the log.</param>
        public static void Write(string text, bool highlight)
        {
            if (!CanTrace())
                return;

            string dt = ShowDateTime ? DateTime.Now.ToString() + " " : string.Empty;
            // A 20-character date gets 5 spaces, so the counter starts at column 25. A date longer
            // than 25 characters gives a negative count, and the constructor throws.
            string ps = ShowDateTime ? new string(' ', _startCol - dt.Length) : string.Empty;
            // Six digits, e.g. 42 becomes "000042".
            string counter = ShowCounter ? string.Format("{0:000000} ", Interlocked.Increment(ref _counter) - 1) : string.Empty;
            string pt = TrackTime ? _perfTime.Value : string.Empty;
            string tid = ShowThreadID ? string.Format("[{0:0000}] ", Thread.CurrentThread.ManagedThreadId) : string.Empty;
            // The user name is followed by a space. With no principal or identity, only the space
            // remains.
            string up = string.Format("{0} ", Thread.CurrentPrincipal != null && Thread.CurrentPrincipal.Identity != null ? Thread.CurrentPrincipal.Identity.Name : string.Empty);

            // Order: thread, user, date, padding, counter, elapsed time, highlight mark, indent,
            // text.
            string lineText = tid + up + dt + ps + counter + pt + (highlight ? "* " : "  ") + _indent.Value + text;

            try
            {
                // A listener failure is swallowed here, so it does not reach the caller.
                Trace.WriteLine(lineText);
            }
            catch
            {
            }

            // The elapsed time appears on one line only. Later lines show blanks until the next
            // WriteEnd sets it again.
            _perfTime.Value = _emptyPerfTime;
        }

        /// <summary>
        /// Writes an error message along with Exception info.
        /// </summary>        
        public static void WriteException(Exception ex)
        {
            WriteException(ex, string.Empty);
        }


        /// <summary>
        /// Writes an error message along with Exception info.
        /// </summary>
        public static void WriteException(Exception ex, string additionalInfo)
        {
            if (ex == null)
                throw new ArgumentNullException("ex");

            // Skips CanTrace and the line prefix, so Enabled and ignored types do not apply to
            // exception reports.
            Trace.Write(ExceptionToString(ex, additionalInfo));
        }

        /// <summary>
        /// Writes out a formatted string. Useful for debug output of data.
        /// </summary>
        /// <param name="text">Text to output to the log</param>
        /// <param name="args">Argumetns to insert into the text.</param>
        public static void WriteFormat(string text, params object[] args)
        {
            if (!CanTrace())
                return;

            Write(string.Format(text, args), false);
        }

        /// <summary>
        /// Writes out a formatted string. Useful for debug output of data.
        /// </summary>
        /// <param name="text">Text to output to the log</param>
        /// <param name="highlight">Whether entry should be highlighted with *.</param>
        /// <param name="args">Argumetns to insert into the text.</param>
        public static void WriteFormat(string text, bool highlight, params object[] args)
        {
            if (!CanTrace())
                return;

            Write(string.Format(text, args), highlight);
        }

        /// <summary>
        /// Adds the class type from which this is called to the list of types
        /// that are ignored.
        ///
        /// Don't add tracing calls to the class before calling this method!
        /// </summary>
        public static void DoNotTraceThisClass()
        {
            // Frame 1 is the direct caller. Its declaring type is added once, and takes effect
            // only while AllowIgnoringOfTypes is true.
            StackFrame sf = new StackFrame(1);
            MethodBase method = sf.GetMethod();

            if (!TypesToIgnore.Contains(method.DeclaringType))
                TypesToIgnore.Add(method.DeclaringType);
        }

        /// <summary>
        /// Creates an exception string that can be logged or traced to the console.
        /// </summary>
        private static string ExceptionToString(Exception ex, string additionalInfo)
        {
            StringBuilder Output = new StringBuilder();
            // Inner exceptions are written first, recursively, so the innermost comes at the top
            // and each level repeats the system info.
            if (ex.InnerException != null)
            {
                Output.Append("(Inner Exception)");
                Output.Append(Environment.NewLine);
                Output.Append(ExceptionToString(ex.InnerException, string.Empty));

                Output.Append(Environment.NewLine);
                Output.Append("(Outer Exception)");
                Output.Append(Environment.NewLine);
            }

            // System Info is pretty quick and usually helps with debugging
            Output.Append(SysInfoToString());

            // Append general Exception info
            Output.Append("Exception Source:      ");
            // Each field is read in its own try. A property that throws writes its message
            // instead, and the report goes on.
            try
            {
                Output.Append(ex.Source);
            }
            catch (Exception ex2)
            {
                Output.Append(ex2.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Exception Type:        ");
            try
            {
                Output.Append(ex.GetType().FullName);
            }
            catch (Exception ex2)
            {
                Output.Append(ex2.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Exception Message:     ");
            try
            {
                Output.Append(ex.Message);
            }
            catch (Exception ex2)
            {
                Output.Append(ex2.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Exception Target Site: ");
            try
            {
                // TargetSite can be null; the catch then writes the NullReferenceException
                // message.
                Output.Append(ex.TargetSite.Name);
            }
            catch (Exception ex2)
            {
                Output.Append(ex2.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Exception additional data: ");
            Output.Append(Environment.NewLine);
            if (ex.Data != null)
                foreach (DictionaryEntry de in ex.Data)
                {
                    Output.AppendFormat("\t{0} = \"{1}\"", de.Key, de.Value);
                    Output.Append(Environment.NewLine);
                }

            // The line appears only for non-empty text.
            if (additionalInfo != null && additionalInfo.Length > 0)
            {
                Output.Append("Additional info:       ");
                Output.Append(additionalInfo);
                Output.Append(Environment.NewLine);
            }

            string stackTrace;
            try
            {
                stackTrace = EnhancedStackTrace(ex);
                Output.Append(stackTrace);
            }
            catch (Exception ex2)
            {
                Output.Append(ex2.Message);
            }
            Output.Append(Environment.NewLine);

            return Output.ToString();
        }

        /// <summary>
        /// Returns the entry assembly, or the calling assembly when there is no entry assembly.
        /// </summary>
        /// <returns></returns>
        private static Assembly GetParentAssembly()
        {
            Assembly assm = Assembly.GetEntryAssembly();
            // The fallback is the assembly calling this method, which is this library.
            if (assm == null) assm = Assembly.GetCallingAssembly();
            return assm;
        }

        /// <summary>
        /// Creates a simple string with information about the environment.        
        /// </summary>
        /// <returns>Multiline string</returns>
        private static string SysInfoToString()
        {
            return SysInfoToString(false);
        }

        /// <summary>
        /// When true, appends the current stack, leaving out types whose name contains
        /// "ExceptionManager".
        /// </summary>
        private static string SysInfoToString(bool includeStackTrace)
        {
            StringBuilder Output = new StringBuilder();

            Output.Append("Date and Time:         ");
            Output.Append(DateTime.Now);
            Output.Append(Environment.NewLine);

            Output.Append("Thread ID:             ");
            // e.g. thread 7 becomes "00007".
            Output.Append(String.Format("{0:#00000}", Thread.CurrentThread.ManagedThreadId));
            Output.Append(Environment.NewLine);

            Output.Append("Current principal:     ");
            try
            {
                Output.Append(Thread.CurrentPrincipal.Identity.Name);
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Machine Name:          ");
            try
            {
                Output.Append(Environment.MachineName);
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Application Domain:    ");
            try
            {
                Output.Append(AppDomain.CurrentDomain.FriendlyName);
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Assembly asm = GetParentAssembly();
            Output.Append("Assembly Codebase:     ");
            try
            {
                Output.Append(asm.CodeBase);
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Assembly Full Name:    ");
            try
            {
                Output.Append(asm.FullName);
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Assembly Version:      ");
            try
            {
                Output.Append(asm.GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append("Assembly Build Date:   ");
            try
            {
                Output.Append(GetAssemblyBuildDate(asm).ToString());
            }
            catch (Exception ex)
            {
                Output.Append(ex.Message);
            }
            Output.Append(Environment.NewLine);

            Output.Append(Environment.NewLine);

            if (includeStackTrace)
            {
                Output.Append(EnhancedStackTrace());
            }
            return Output.ToString();
        }

        private static DateTime GetAssemblyFileTime(Assembly asm)
        {
            try
            {
                return File.GetLastWriteTime(asm.Location);
            }
            catch
            {
                // MaxValue marks that the file time could not be read.
                return DateTime.MaxValue;
            }
        }

        private static DateTime GetAssemblyBuildDate(Assembly asm)
        {
            return GetAssemblyBuildDate(asm, false);
        }

        private static DateTime GetAssemblyBuildDate(Assembly asm, bool forceFileDate)
        {
            Version ver = asm.GetName().Version;

            DateTime dtVersion;
            if (forceFileDate)
                dtVersion = GetAssemblyFileTime(asm);
            else
            {
                DateTime dt = new DateTime(2000, 1, 1);
                DateTime dtVer = dt.AddDays(ver.Build).AddSeconds(ver.Revision * 2);
                // Adds one hour whenever the present moment is in daylight saving time.
                if (TimeZone.IsDaylightSavingTime(DateTime.Now, TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year)))
                    dtVer = dtVer.AddHours(1);
                dtVersion = dtVer;

                // Falls back to the file's last write time if the decoded moment is in the future,
                // Build is below 730 (about two years after the base), or Revision is zero.
                if (dtVer > DateTime.Now || ver.Build < 730 || ver.Revision == 0)
                    dtVersion = GetAssemblyFileTime(asm);
            }

            return dtVersion;
        }

        /// <summary>
        /// Retrieves a stack trace for this exception with additional info
        /// about filename and linenumber. This info is not provided in the
        /// regular ToString() provided stacktrace.
        /// </summary>
        /// <returns>string</returns>
        private static string EnhancedStackTrace()
        {
            StackTrace st = new StackTrace(true);
            return EnhancedStackTrace(st, "ExceptionManager");
        }

        /// <summary>
        /// Retrieves a stack trace for this exception with additional info
        /// about filename and linenumber. This info is not provided in the
        /// regular ToString() provided stacktrace.
        /// </summary>
        /// <returns>string</returns>
        private static string EnhancedStackTrace(Exception ex)
        {
            StackTrace st = new StackTrace(ex, true);
            return EnhancedStackTrace(st);
        }

        private static string EnhancedStackTrace(StackTrace stackTrace)
        {
            return EnhancedStackTrace(stackTrace, string.Empty);
        }

        /// <summary>
        /// Two sections: first the frames recorded in the given trace, then a fresh trace from here
        /// to the thread root.
        /// </summary>
        private static string EnhancedStackTrace(StackTrace stackTrace, string skipClassName)
        {
            StringBuilder Output = new StringBuilder();
            Output.Append(Environment.NewLine);
            Output.Append("---- Stack Trace ----");
            Output.Append(Environment.NewLine);

            int index;
            for (index = 0; index < stackTrace.FrameCount; index++)
            {
                StackFrame sf = stackTrace.GetFrame(index);
                MemberInfo method = sf.GetMethod();

                // An empty skip name short-circuits, so DeclaringType is not read. Otherwise types
                // whose name contains the skip text are left out.
                if (skipClassName.Length == 0 || method.DeclaringType.Name.IndexOf(skipClassName) == -1)
                {
                    Output.Append(StackFrameToString(sf));
                }
            }
            Output.Append(Environment.NewLine);
            Output.Append("---- Stack trace from catch point to root ---");
            Output.Append(Environment.NewLine);

            // Taken at this point, so it includes the reporting calls; the type check below drops
            // Tracer and Log frames.
            StackTrace st2 = new StackTrace(true);

            for (int i = 0; i < st2.FrameCount; i++)
            {
                StackFrame sf = st2.GetFrame(i);
                if (sf == null)
                    Output.AppendLine("[frame is missing]");
                else
                {
                    MemberInfo method = sf.GetMethod();

                    if (method == null)
                        Output.AppendFormat("[method is missing in frame offset {0:x16}]\n", sf.GetNativeOffset());
                    else
                        if (method.DeclaringType != typeof(Tracer) && method.DeclaringType != typeof(Log) &&
                        (skipClassName.Length == 0 || method.DeclaringType.Name.IndexOf(skipClassName) == -1))
                    {
                        Output.Append(StackFrameToString(sf));
                    }
                }
            }
            Output.Append(Environment.NewLine);
            return Output.ToString();
        }

        private static string StackFrameToString(StackFrame sf)
        {
            StringBuilder Output = new StringBuilder();

            MemberInfo method = sf.GetMethod();

            // Write out the method name
            Output.Append("   ");
            // Dynamic methods have no declaring type and are labelled "[DynamicMethod]".
            if (method.DeclaringType != null)
            {
                Output.Append(method.DeclaringType.Namespace);
                Output.Append(".");
                Output.Append(method.DeclaringType.Name);
            }
            else
            {
                Output.Append("[DynamicMethod]");
            }
            Output.Append(".");
            Output.Append(method.Name);
            Output.Append("(");

            // Write out the parameters
            bool addComma = false;

            foreach (ParameterInfo param in sf.GetMethod().GetParameters())
            {
                if (addComma)
                    Output.Append(", ");
                Output.Append(param.ParameterType.Name);
                Output.Append(" ");
                Output.Append(param.Name);
                addComma = true;
            }

            Output.Append(")");
            Output.Append(Environment.NewLine);

            Output.Append("       ");
            // Without symbol info, shows the file name of the module the frame is in and the
            // native offset, e.g. 42 as "00042".
            if (sf.GetFileName() == null || sf.GetFileName().Length == 0)
            {
                Output.Append(method.Module.Name);
                Output.Append(": N ");
                Output.Append(String.Format("{0:#00000}", sf.GetNativeOffset()));
            }
            else
            {
                Output.Append(sf.GetFileName());
                Output.Append(": line ");
                Output.Append(String.Format("{0}", sf.GetFileLineNumber()));
                Output.Append(", col ");
                Output.Append(String.Format("{0}", sf.GetFileColumnNumber()));

                // Written only when the offset is known, padded to four digits, e.g. 7 as "0007".
                if (sf.GetILOffset() != StackFrame.OFFSET_UNKNOWN)
                {
                    Output.Append(", IL ");
                    Output.Append(String.Format("{0:#0000}", sf.GetILOffset()));
                }
            }
            Output.Append(Environment.NewLine);
            return Output.ToString();
        }
    }
}
