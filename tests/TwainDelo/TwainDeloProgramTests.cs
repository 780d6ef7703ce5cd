/*
 * Starts TwainDelo the way the host does, from a TwainSetup that holds the INI, the TWAIN sources
 * and the host store. Screen then drives the window with xdotool at fixed form coordinates, and
 * the test reads back the exit code, the files in setup.Out, the store lines and the rewritten
 * INI. Before starting, each test records the visible windows titled Сканирование, so FindWindow
 * picks up only the new one.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.TwainDelo
{
    /// <summary>TwainDelo started as the host starts it, and used through its window.</summary>
    public class TwainDeloProgramTests
    {
        // Form1.resx: the Submit and Cancel buttons, the prefix box and the format list, in the window.
        const int SubmitX = 237, CancelX = 330, ButtonsY = 230;
        /// <summary>
        /// These coordinates are relative to the window that FindWindow returns, so if the form's
        /// layout moves, the clicks land on other controls.
        /// </summary>
        const int PrefixX = 250, PrefixY = 154, FormatX = 260, FormatY = 182;

        [Fact]
        public void SubmitScansEveryPageOfTheSourceInTheChosenFormatAndHandsThemToTheHost()
        {
            var setup = new TwainSetup("ShowUI=1\nDefaultSource=Feeder\nAutofeed=0\nFilename=IMG\nFileFormat=JPEG image\n");
            // Page1.png already exists, so numbering has to skip it: the two Feeder pages become
            // Page2 and Page3, and Page1 keeps its text.
            File.WriteAllText(Path.Combine(setup.Out, "Page1.png"), "kept");
            var before = Screen.Windows("Сканирование");
            var process = Run.Start("TwainDelo/TwainDelo.exe", "", setup.Environment());
            string window = Screen.FindWindow("Сканирование", before);

            Screen.Click(window, FormatX, FormatY);
            Screen.Keys("Up", "Return");                       // JPEG image -> PNG image
            Screen.Click(window, PrefixX, PrefixY);
            Screen.Keys("ctrl+a");
            Screen.Type("Page");
            Screen.Click(window, SubmitX, ButtonsY);

            string output;
            Assert.Equal(0, Run.Wait(process, out output));
            string page2 = Path.Combine(setup.Out, "Page2.png"), page3 = Path.Combine(setup.Out, "Page3.png");
            Assert.Equal("kept", File.ReadAllText(Path.Combine(setup.Out, "Page1.png")));
            foreach (string page in new[] { page2, page3 })
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(page).Take(4).ToArray());
            // The store ends with exactly these lines in this order, and the setup's ini_file and
            // temppath lines are gone.
            Assert.Equal(new[]
            {
                "value\tfile count\t2", "value\tfile name\t" + page2, "value\tfile name\t" + page3,
                "notification\tW_WAIT_OPER\t0", "notified\tw_wait_oper\t0\t0\t0",
            }, setup.StoreLines());
            string ini = File.ReadAllText(setup.Ini);
            Assert.Contains("Filename=Page", ini);
            Assert.Contains("FileFormat=PNG image", ini);
        }

        [Fact]
        public void WithShowUIOffAndValidValuesScanningStartsAtOnce()
        {
            // With ShowUI=0 and a valid source and format, no window is ever used, so the test
            // makes no Screen calls.
            var setup = new TwainSetup("ShowUI=0\nDefaultSource=Feeder\nAutofeed=1\nUseTwain2=0\nFilename=Doc\nFileFormat=BMP image\n");
            string output;
            Assert.Equal(0, Run.Wait(Run.Start("TwainDelo/TwainDelo.exe", "", setup.Environment()), out output));

            Assert.True(File.Exists(Path.Combine(setup.Out, "Doc1.bmp")));
            Assert.True(File.Exists(Path.Combine(setup.Out, "Doc2.bmp")));
            Assert.Equal("value\tfile count\t2", setup.StoreLines()[0]);
        }

        [Fact]
        public void CancelEndsTheProgramAndSendsAnEmptyList()
        {
            var setup = new TwainSetup("ShowUI=1\n");
            var before = Screen.Windows("Сканирование");
            var process = Run.Start("TwainDelo/TwainDelo.exe", "", setup.Environment());
            Screen.Click(Screen.FindWindow("Сканирование", before), CancelX, ButtonsY);

            string output;
            Assert.Equal(0, Run.Wait(process, out output));
            // Cancel writes nothing to the out folder and reports a count of 0, but the host still
            // gets the notification and its acknowledgement.
            Assert.Empty(Directory.GetFiles(setup.Out));
            Assert.Equal(new[] { "value\tfile count\t0", "notification\tW_WAIT_OPER\t0", "notified\tw_wait_oper\t0\t0\t0" }, setup.StoreLines());
        }
    }
}
