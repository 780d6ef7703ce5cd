/*
 * Checks Briraria's Log, LogScope and Tracer, and TwainDelo's own Log, by what reaches a
 * TextWriterTraceListener hooked into the global Trace.Listeners. xUnit builds a fresh instance
 * for each test, so each test adds its own listener in the constructor and removes it in Dispose.
 * Written flushes Trace and returns all the text captured since the instance was built. The
 * StringWriter is never cleared, so a test that checks twice has to cut off what it has already
 * seen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Briraria.Logging;
using Xunit;
using TraceLevel = Briraria.Logging.TraceLevel;

namespace Tests.Logging
{
    /// <summary>What Log writes, seen through a listener as the log file sees it.</summary>
    public class LogTests : IDisposable
    {
        readonly StringWriter _output = new StringWriter();
        readonly TextWriterTraceListener _listener;

        public LogTests()
        {
            _listener = new TextWriterTraceListener(_output);
            Trace.Listeners.Add(_listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(_listener);
        }

        string Written()
        {
            Trace.Flush();
            return _output.ToString();
        }

        [Fact]
        public void LevelAndGroupFilterFollowTheConfigThenOnlyErrorsAfterInitUpdatingLog()
        {
            Log.Write("general verbose line");
            Log.Write("scan information line", TraceLevel.Information, "Scan");
            Log.Write("scan warning line", TraceLevel.Warning, "Scan");
            Log.Write("unknown group error line", TraceLevel.Error, "NoSuchGroup");

            // With the levels of the test configuration, the test expects three results: a plain
            // Write with no level or group passes, the Scan group drops Information but passes
            // Warning, and a group the configuration does not know drops even an Error.
            string before = Written();
            Assert.Contains("general verbose line", before);
            Assert.DoesNotContain("scan information line", before);
            Assert.Contains("scan warning line", before);
            Assert.DoesNotContain("unknown group error line", before);

            string logFile = Path.Combine(Path.GetTempPath(), "LogTests.log");
            // Removes a log file left by an earlier run, so the last assertion reads only this
            // run's lines; File.Delete does not throw when the file is absent.
            File.Delete(logFile);
            Log.InitUpdatingLog("LogTests.log");
            Log.Write("verbose after init");
            Log.WriteFormatLG("error after init in {0}", TraceLevel.Error, "NoSuchGroup", "any group");

            // Drops the part already checked: if before held 150 characters, after starts at index
            // 150 and holds only what was written once InitUpdatingLog ran.
            string after = Written().Substring(before.Length);
            Assert.DoesNotContain("verbose after init", after);
            Assert.Contains("error after init in any group", after);
            Assert.Contains("error after init in any group", File.ReadAllText(logFile));
        }

        [Fact]
        public void ExceptionReportHoldsTypeMessageDataAdditionalInfoAndInnerFirst()
        {
            var inner = new FormatException("inner cause");
            var ex = new InvalidOperationException("outer failure", inner);
            ex.Data["document"] = "42";

            Log.WriteException(ex, "while saving", TraceLevel.Error);

            string text = Written();
            Assert.Contains("Exception Type:        System.InvalidOperationException", text);
            Assert.Contains("Exception Message:     outer failure", text);
            Assert.Contains("\tdocument = \"42\"", text);
            Assert.Contains("Additional info:       while saving", text);
            Assert.True(text.IndexOf("(Inner Exception)") < text.IndexOf("inner cause"));
            Assert.True(text.IndexOf("inner cause") < text.IndexOf("(Outer Exception)"));
        }

        [Fact]
        public void CountersStartAtZeroAndReportTheirValueWithTheCallerPath()
        {
            Log.IncrementCounter("LogTests.pages", TraceLevel.Error);
            Log.IncrementCounter("LogTests.pages", TraceLevel.Error);
            Log.DecrementCounter("LogTests.pages", TraceLevel.Error);

            string text = Written();
            Assert.Contains("\"LogTests.pages\" incremented and now its value is 1", text);
            Assert.Contains("\"LogTests.pages\" incremented and now its value is 2", text);
            Assert.Contains("\"LogTests.pages\" decremented and now its value is 1", text);
            Assert.Contains("[COUNTERS PATH]", text);
        }

        [Fact]
        public void LogScopeWritesStartAndEndWithElapsedTime()
        {
            using (new LogScope("open {0}", "close {0}", TraceLevel.Error, "scope-7"))
                Assert.Contains("[THREADING] open scope-7", Written());

            Assert.Matches(@"\[THREADING\] close scope-7 \(EXEC: \d\d:\d\d:\d\d", Written());
        }

        [Fact]
        public void TwainDelosLogPassesWhatTheGroupsLevelAllows()
        {
            // global:: is needed because inside Tests.Logging the name TwainDelo would resolve to
            // the Tests.TwainDelo namespace; the level here is System.Diagnostics.TraceLevel, not
            // the Briraria one that the alias at the top names.
            global::TwainDelo.Log.CloseUpdatingLog();
            global::TwainDelo.Log.Write("twain scan error", System.Diagnostics.TraceLevel.Error, "Scan");
            global::TwainDelo.Log.Write("twain scan detail", System.Diagnostics.TraceLevel.Verbose, "Scan");

            string text = Written();
            Assert.Contains("twain scan error", text);
            Assert.DoesNotContain("twain scan detail", text);
        }

        [Fact]
        public void TracersWriteEndClosesTheStartOfItsOwnThread()
        {
            var tracer = typeof(Log).Assembly.GetType("Briraria.Logging.Tracer");
            Action<string> start = text => tracer.GetMethod("WriteStart", new[] { typeof(string) }).Invoke(null, new object[] { text });
            start("main scan");
            // The worker's start runs on its own thread and that thread ends before WriteEnd runs
            // on the main thread. So "End main scan" in the output shows that the end was matched
            // to this thread's start, not to the later start on the worker.
            var worker = new Thread(() => start("worker scan"));
            worker.Start();
            worker.Join();
            tracer.GetMethod("WriteEnd").Invoke(null, null);

            Assert.Contains("End main scan", Written());
        }
    }
}
