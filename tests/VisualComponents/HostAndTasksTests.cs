/*
 * Runs VisualComponents code in the test process. AppStart's private SendData is called through
 * reflection, and the test checks what ComDataConnect writes into the host store named by
 * EOSENVIRONMENT_STORE. TasksForm.MyShow is also called, and the test checks what the tasks dialog
 * writes back into IniSettings. Each test gets its own temp folder with an adding subfolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxroRix;
using VisualComponents;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>Behind the licence: the hand-over to the host and the tasks dialog's settings.</summary>
    public class HostAndTasksTests
    {
        /// <summary>
        /// xunit builds a new instance for each test, so every test gets a new Guid folder.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "HostAndTasksTests", Guid.NewGuid().ToString("N"));

        public HostAndTasksTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "adding"));
        }

        [Fact]
        public void InsertHandsTheAddingPathsFilesToTheHostOnceAfterGetData()
        {
            string store = Path.Combine(_dir, "host.store");
            File.WriteAllText(store, "value\tini_file\t" + Path.Combine(_dir, "office.ini") + "\nvalue\ttemppath\t" + _dir + "\n");
            Environment.SetEnvironmentVariable("EOSENVIRONMENT_STORE", store);
            string[] files = { Path.Combine(_dir, "adding", "scan.pdf"), Path.Combine(_dir, "adding", "scan001.pdf") };
            foreach (string file in files)
                File.WriteAllText(file, "%PDF");

            // GetData reads the store before any send, and RunFromDelo being true shows that the
            // read happened.
            ComDataConnect.GetData();
            Assert.True(ComDataConnect.RunFromDelo);
            var sendData = typeof(AppStart).GetMethod("SendData", BindingFlags.NonPublic | BindingFlags.Static);
            sendData.Invoke(null, new object[] { Path.Combine(_dir, "adding") });

            string[] lines = File.ReadAllLines(store);
            Assert.Equal("value\tfile count\t2", lines[0]);
            Assert.Equal(files.Select(f => "value\tfile name\t" + f), lines.Skip(1).Take(2).OrderBy(l => l, StringComparer.Ordinal));
            // The two name lines may come in any order, so they are sorted before comparing; after
            // them comes the acknowledgement, with * in the notification's place.
            Assert.Equal("notified\t*\t0\t0\t0", lines[3]);

            // A second send is refused and the store stays at 4 lines, so one GetData allows only
            // one hand-over.
            var refused = Assert.Throws<Exception>(() => ComDataConnect.SendData(files));
            Assert.Equal("Нет связи с BRIRARIAEnvironment: данные не получены.", refused.Message);
            Assert.Equal(4, File.ReadAllLines(store).Length);

            // A second insert from the program only says that the files are already sent.
            string shown = null;
            Dialogs.WhenShown<Form>(box => { shown = box.Text; box.Close(); });
            sendData.Invoke(null, new object[] { Path.Combine(_dir, "adding") });
            Assert.Equal("Внимание", shown);
            Assert.Equal(4, File.ReadAllLines(store).Length);
        }

        [Fact]
        public void TheTasksDialogKeepsItsChoicesWhenClosed()
        {
            var ini = new IniSettings { FileName = Path.Combine(_dir, "office.ini"), addingPath = Path.Combine(_dir, "adding") };
            ini.Load();
            // With -1 stored, the dialog opens with rWord checked, which wordFirst records.
            ini._TasksSelectDocumentTipe = -1;
            bool wordFirst = false;
            Dialogs.WhenShown<TasksForm>(tasks =>
            {
                wordFirst = Dialogs.Control<RadioButton>(tasks, "rWord").Checked;
                Dialogs.Control<RadioButton>(tasks, "rPDF").Checked = true;
                Dialogs.Control<TextBox>(tasks, "tbFileName").Text = "";
                Dialogs.Control<CheckBox>(tasks, "chbShowOnly").Checked = false;
                Dialogs.Control<Button>(tasks, "btClose").PerformClick();
            });

            // The WhenShown handler runs inside MyShow's modal loop, and btClose makes MyShow
            // return false.
            Assert.False(TasksForm.MyShow(null, ini, true, true));

            Assert.True(wordFirst);
            // rPDF is stored as 1, an empty name falls back to scan, and the unchecked chbShowOnly
            // is stored as false.
            Assert.Equal(1, ini._TasksSelectDocumentTipe);
            Assert.Equal("scan", ini._TasksDefaultDocumentFileName);
            Assert.False(ini._TasksShowTasksDialog);
            // No WhenShown handler is left to close a dialog here, so this call returning at all
            // shows that no dialog was shown.
            Assert.False(TasksForm.MyShow(null, ini, true, false));
        }
    }
}
