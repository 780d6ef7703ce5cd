/*
 * Drives TwainDelo's Form1 through its named controls as a user would. Start prepares a setup,
 * reads the environment, builds the form, hands it to TwainHelper.Init and shows it. Each test
 * then reads or changes controls and checks the form, TwainHelper's state, the output folder and
 * the INI file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TwainDelo;
using Xunit;

namespace Tests.TwainDelo
{
    /// <summary>Form1 built and joined as Program.Main does it, and used as a user uses it.</summary>
    public class TwainDeloFormTests
    {
        static Form1 Start(TwainSetup setup)
        {
            setup.UseHere();
            BrirariaEnvironment.GetData();
            var form = new Form1();
            TwainHelper.Init(form);
            form.Show();
            // Processes the messages queued by showing the form before the test reads its
            // controls.
            Application.DoEvents();
            return form;
        }

        static T Control<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single throws when the name is missing or found more
            // than once, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StartShowsTheSourcesFormatsAndTheStoredOptions()
        {
            var setup = new TwainSetup("ShowUI=1\nDefaultSource=Flatbed\nAutofeed=1\nUseTwain2=0\nFilename=Scan\nFileFormat=TIFF image\n");
            using (var form = Start(setup))
            {
                var sources = Control<ComboBox>(form, "cbDataSource");
                // In TWAIN 1 mode the setup's sources are expected in name order, with the stored
                // Flatbed selected rather than the first one.
                Assert.Equal(new object[] { "Feeder", "Flatbed" }, sources.Items.Cast<object>().ToArray());
                Assert.Equal("Flatbed", sources.SelectedItem);
                var formats = Control<ComboBox>(form, "cbFileFormat");
                Assert.Equal(TwainHelper.Formats.Select(f => f.Description).ToArray(), formats.Items.Cast<string>().ToArray());
                Assert.Equal("TIFF image", formats.SelectedItem);
                Assert.True(Control<CheckBox>(form, "chbAutofeed").Checked);
                Assert.False(Control<CheckBox>(form, "twain2CheckBox").Checked);
                Assert.True(Control<CheckBox>(form, "twain2CheckBox").Enabled);
                Assert.Equal("Scan", Control<TextBox>(form, "txtDefaultFilename").Text);
                Assert.Equal(setup.Out, BrirariaEnvironment.TempPath);
            }
        }

        [Fact]
        public void BadPrefixShowsTheErrorAndLeavesTheFormEnabledWithNothingSaved()
        {
            var setup = new TwainSetup("ShowUI=1\nDefaultSource=Feeder\n");
            using (var form = Start(setup))
            {
                Control<TextBox>(form, "txtDefaultFilename").Text = "scan:1";
                string shown = null;
                // PerformClick does not return while the error box is open. A UI-thread timer
                // still ticks inside the box's message loop, so it finds any open form other than
                // Form1, keeps its caption and closes it.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null)
                        return;
                    shown = box.Text;
                    timer.Stop();
                    box.Close();
                };
                timer.Start();
                Control<Button>(form, "btnSubmit").PerformClick();

                Assert.Equal("Сканирование", shown);
                Assert.True(form.Enabled);
                // Nothing is scanned and no Filename key is written back: the starting INI had
                // none, so its absence shows the options were not saved.
                Assert.Empty(Directory.GetFiles(setup.Out));
                Assert.DoesNotContain("Filename=", File.ReadAllText(setup.Ini));
            }
        }

        [Fact]
        public void Twain2SwitchReopensTheDeviceManagerAndReloadsTheSources()
        {
            var setup = new TwainSetup("ShowUI=1\nDefaultSource=Flatbed\nUseTwain2=0\n");
            using (var form = Start(setup))
            {
                var twain2 = Control<CheckBox>(form, "twain2CheckBox");
                var submit = Control<Button>(form, "btnSubmit");
                twain2.Checked = true;

                Assert.True(TwainHelper.DeviceManager.IsTwain2Compatible);
                var sources = Control<ComboBox>(form, "cbDataSource");
                Assert.Equal(new object[] { "Scanner 2" }, sources.Items.Cast<object>().ToArray());
                Assert.Equal("Scanner 2", sources.SelectedItem);
                // The new mode's first source is selected and stored in Options at once, before
                // any submit.
                Assert.Equal("Scanner 2", TwainHelper.Options.DataSource);
                Assert.True(submit.Enabled);

                // A mode without sources leaves nothing to scan from, until a mode with sources is back.
                twain2.Checked = false;
                // The only TWAIN 2 source is removed while TWAIN 1 is active, so the next switch
                // reloads an empty list.
                Directory.Delete(Path.Combine(setup.Sources, "twain2", "Scanner 2"), true);
                twain2.Checked = true;
                Assert.Empty(sources.Items);
                Assert.False(submit.Enabled);
                twain2.Checked = false;
                Assert.True(submit.Enabled);
            }
        }
    }
}
