/*
 * Drives the scanner settings dialog and its static helpers against a scan manager built from a
 * fresh engine, with the source list taken from folders in a per-test temporary directory. The
 * constructor makes two source folders and sets FRENGINE_SCAN_SOURCES to their parent before it
 * creates the scan manager. Each test gets its own IniSettings loaded from an office.ini that does
 * not exist yet. The tests check three things: what the OK button writes back to that IniSettings,
 * how a saved source name is checked against the list, and when the dialog has to be shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FREngine;
using IxroRix;
using VisualComponents;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>Behind the licence: the scanner settings dialog on the stand-in scan manager.</summary>
    public class ScannerSettingsTests
    {
        /// <summary>
        /// A new GUID for each instance gives every test its own folders and ini file, since xUnit
        /// builds one instance per test.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "ScannerSettingsTests", Guid.NewGuid().ToString("N"));
        readonly ScanManager _scanManager;
        readonly IniSettings _ini;

        public ScannerSettingsTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "sources", "Canon"));
            Directory.CreateDirectory(Path.Combine(_dir, "sources", "Epson"));
            // Set before the scan manager is created, so the two folders made above are the
            // sources the tests expect to find.
            Environment.SetEnvironmentVariable("FRENGINE_SCAN_SOURCES", Path.Combine(_dir, "sources"));
            _scanManager = new Engine().CreateScanManager();
            _ini = new IniSettings { FileName = Path.Combine(_dir, "office.ini") };
            _ini.Load();
        }

        [Fact]
        public void ChoicesAreStoredOnOk()
        {
            using (var form = new SelectScanerForm(_scanManager, _ini))
            {
                form.Show();
                // Index 1 has to map to the second folder made in the constructor, because that
                // name is what the first assertion expects.
                Dialogs.Control<ComboBox>(form, "cbScaners").SelectedIndex = 1;
                // Resolution index 2 is expected to be stored as 400, while brightness index 70 is
                // stored as 70.
                Dialogs.Control<ComboBox>(form, "cbResolution").SelectedIndex = 2;
                Dialogs.Control<ComboBox>(form, "cbBrightness").SelectedIndex = 70;
                Dialogs.Control<RadioButton>(form, "rbGray").Checked = true;
                // Unticking this box is expected to leave 0 in _ScandDialogType.
                Dialogs.Control<CheckBox>(form, "chbShowScanDialog").Checked = false;
                Dialogs.Control<CheckBox>(form, "chbRecognizeNow").Checked = true;
                Dialogs.Control<TextBox>(form, "tbSleepSec").Text = "3";
                // The asserts read the same IniSettings object the form was given, after the form
                // has been disposed.
                Dialogs.Control<Button>(form, "btOk").PerformClick();
            }

            Assert.Equal("Epson", _ini._ScannerSelect);
            Assert.Equal(400, _ini._ScanResolution);
            Assert.Equal(70, _ini._ScanBrightness);
            Assert.Equal((int)ScanPictureModeEnum.SPM_Grayscale, _ini._ScanModeColor);
            Assert.Equal(0, _ini._ScandDialogType);
            Assert.Equal(3, _ini._ScanSleepSec);
            Assert.True(_ini._AutoRecognize);
            // The dialog never sets the paper size here, yet A4 is expected after OK.
            Assert.Equal((int)ScanPaperSizeEnum.SPS_A4, _ini._ScanPaperSize);
        }

        [Fact]
        public void ASavedScannerIsKeptOnlyWhileItIsListed()
        {
            _ini._ScannerSelect = "Epson";
            // A saved name that is still among the sources is kept, and one that is not is cleared
            // to an empty string.
            SelectScanerForm.ActualScanerSettings(_scanManager, _ini);
            Assert.Equal("Epson", _ini._ScannerSelect);

            _ini._ScannerSelect = "Unplugged";
            SelectScanerForm.ActualScanerSettings(_scanManager, _ini);
            Assert.Equal("", _ini._ScannerSelect);
        }

        [Fact]
        public void TheDialogIsShownUntilEveryOwnSettingIsChosen()
        {
            _ini._ScannerSelect = "Epson";
            _ini._ScannerOptionShow = false;
            _ini._ScandDialogType = 1;
            // With a source named and the option view off, dialog type 1 and dialog type 0 both
            // leave Showing false.
            Assert.False(SelectScanerForm.Showing(_ini));

            _ini._ScandDialogType = 0;
            Assert.False(SelectScanerForm.Showing(_ini));
            // A paper size of -1 makes Showing true, with every other setting the same as in the
            // false case above.
            _ini._ScanPaperSize = -1;
            Assert.True(SelectScanerForm.Showing(_ini));

            // The paper size stays -1 for the two checks that follow.
            _ini._ScandDialogType = 1;
            _ini._ScannerOptionShow = true;
            Assert.True(SelectScanerForm.Showing(_ini));
            _ini._ScannerOptionShow = false;
            _ini._ScannerSelect = "";
            Assert.True(SelectScanerForm.Showing(_ini));
        }
    }
}
