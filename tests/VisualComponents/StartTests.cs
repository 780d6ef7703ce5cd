/*
 * Launches the VisualComponents executable the way a host does, with a host store file and a temp
 * folder in its environment. It checks how the start ends depending on whether a viewer COM class
 * is registered. RegisterViewer writes or removes the ProgID and its InprocServer32 entry under
 * HKEY_CLASSES_ROOT. Start writes the store with the ini path and the temp path before launching,
 * and each test then answers dialogs until the process exits. Both cases have to end with exit
 * code 0 and the store rewritten to a single notified line. Only the registered case creates
 * deloscan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Tests.TwainDelo;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>VisualComponents started as the host starts it, with its data in the host store.</summary>
    public class StartTests
    {
        const string ProgId = "VisualComponentsX.ImageViewer.10";
        const string Clsid = "{7A1C2F30-5B1D-4C8E-9F2A-3D6E8B4C1A20}";

        /// <summary>The stand-in viewer registered as the README does, in the folder of the native FREngine.dll.</summary>
        public static void RegisterViewer(bool registered)
        {
            // Cleared first so that the false case finds no earlier registration. Passing false
            // means a missing key does not throw.
            Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
            if (!registered)
                return;
            // The default value of the CLSID subkey links the ProgID to the class key written
            // next.
            using (var progId = Registry.ClassesRoot.CreateSubKey(ProgId + @"\CLSID"))
                progId.SetValue("", Clsid);
            using (var server = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + Clsid + @"\InprocServer32"))
                server.SetValue("", Path.Combine(Run.Bin, "native", "FineReaderVisualComponents.dll"));
        }

        readonly string _dir = Path.Combine(Path.GetTempPath(), "VisualComponentsTests", Guid.NewGuid().ToString("N"));

        string Store { get { return Path.Combine(_dir, "host.store"); } }
        string Log { get { return Path.Combine(_dir, "VisualComponents.log"); } }

        System.Diagnostics.Process Start()
        {
            Directory.CreateDirectory(_dir);
            // Each store line holds three tab-separated fields, starting with value, then the key
            // and its value.
            File.WriteAllText(Store, "value\tini_file\t" + Path.Combine(_dir, "office.ini") + "\nvalue\ttemppath\t" + _dir + "\n");
            // TMPDIR and the temppath store entry both name _dir, where the asserts look for
            // deloscan and the log.
            return Run.Start("VisualComponents/VisualComponents.exe", "", new Dictionary<string, string> { { "EOSENVIRONMENT_STORE", Store }, { "TMPDIR", _dir } });
        }

        [Fact]
        public void WithTheViewerRegisteredTheStartEndsAtTheLicenceCheckAndNotifiesTheHost()
        {
            RegisterViewer(true);
            // A snapshot of the OK windows taken before launch, handed to the helper that answers
            // the process's dialogs.
            var before = Screen.Windows("OK");
            var process = Start();
            Screen.AnswerUntilExit(process, before);

            string output;
            Assert.Equal(0, Run.Wait(process, out output));
            Assert.Contains("Exception Message:     Нет лицензии FineReader Engine. Работа программы невозможна.", File.ReadAllText(Log));
            Assert.True(Directory.Exists(Path.Combine(_dir, "deloscan")));
            // The store ends with only the notified line, so the host is notified even though the
            // start stops at the licence check.
            Assert.Equal(new[] { "notified\t*\t0\t0\t0" }, File.ReadAllLines(Store));
        }

        [Fact]
        public void WithoutTheViewerTheStartSaysFineReaderNotFound()
        {
            RegisterViewer(false);
            try
            {
                var before = Screen.Windows("OK");
                var warnings = Screen.Windows("Внимание");
                var process = Start();
                // The warning window is expected to appear before the remaining OK dialogs are
                // answered.
                Screen.FindWindow("Внимание", warnings);
                Screen.AnswerUntilExit(process, before);

                string output;
                Assert.Equal(0, Run.Wait(process, out output));
                Assert.False(Directory.Exists(Path.Combine(_dir, "deloscan")));
                Assert.Equal(new[] { "notified\t*\t0\t0\t0" }, File.ReadAllLines(Store));
            }
            finally
            {
                // Runs in finally so that the viewer is registered again even if an assertion
                // fails.
                RegisterViewer(true);
            }
        }
    }
}
