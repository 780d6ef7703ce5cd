/*
 * Checks the settings and file-name rules that the visual components rely on, each test working in
 * its own temporary folder. One test saves office.ini through IniSettings and reads it back with a
 * fresh instance: first-run defaults, a round trip of changed values, and a bad _CloseFR falling
 * back to its default. The other tests call UtilFunctions helpers. ResultFilePathName picks a
 * numbered name and moves the caller's counter forward by ref. ValidPathFileName returns an empty
 * string for an acceptable name and a message for a rejected one.
 */
using System;
using System.IO;
using IxroRix;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>The rules that VisualComponents rests on: office.ini and the result file names.</summary>
    public class SettingsRulesTests
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "SettingsRulesTests", Guid.NewGuid().ToString("N"));

        public SettingsRulesTests()
        {
            Directory.CreateDirectory(_dir);
        }

        [Fact]
        public void FirstRunGetsTheDefaultsAndSavedSettingsLoadBack()
        {
            var first = new IniSettings { FileName = Path.Combine(_dir, "office.ini") };
            // The file does not exist yet, so every value asserted next comes from the defaults
            // Load applies.
            first.Load();
            Assert.Equal("yes", first._CloseFR);
            Assert.Equal(1, first._ScandDialogType);
            Assert.True(first._ScanADFPage && first._ScanSleepBetweenPage && first._ScannerOptionShow && first._TasksShowTasksDialog);
            // Each expected number pairs with the field in the same position, for example
            // resolution 300 and paper size 15.
            Assert.Equal(new[] { 300, 50, 15, 5, 2, -1 }, new[] { first._ScanResolution, first._ScanBrightness, first._ScanPaperSize, first._ScanSleepSec, first._ScanModeColor, first._Resolution });

            first._CloseFR = "no";
            first._ScannerSelect = "Epson";
            first._ScanResolution = 600;
            first._ScanDuplex = true;
            first._ScanADFPage = false;
            // Saved as one comma-separated string, which ValidFormats() splits back into pdf and
            // docx.
            first._ValidFormats = "pdf,docx";
            first.Save();

            var again = new IniSettings { FileName = first.FileName };
            again.Load();
            Assert.Equal("no", again._CloseFR);
            Assert.Equal("Epson", again._ScannerSelect);
            Assert.Equal(600, again._ScanResolution);
            Assert.True(again._ScanDuplex);
            Assert.False(again._ScanADFPage);
            Assert.Equal(new[] { "pdf", "docx" }, again.ValidFormats());

            // A saved _CloseFR of maybe loads back as yes, which is the default.
            new IniSettings { FileName = first.FileName, _CloseFR = "maybe" }.Save();
            var reset = new IniSettings { FileName = first.FileName };
            reset.Load();
            Assert.Equal("yes", reset._CloseFR);
        }

        [Fact]
        public void ResultFileNamesSkipTakenNamesAndNumberFromOne()
        {
            // An existing scan.pdf takes the plain name, so the result has to be numbered.
            File.WriteAllText(Path.Combine(_dir, "scan.pdf"), "");
            int num = 0;
            // With num at 0 and the plain name taken, the first name ends in 001. Passing the same
            // counter again gives 002.
            Assert.Equal(Path.Combine(_dir, "scan001.pdf"), UtilFunctions.ResultFilePathName("scan", "pdf", _dir, ref num, true));
            Assert.Equal(Path.Combine(_dir, "scan002.pdf"), UtilFunctions.ResultFilePathName("scan", "pdf", _dir, ref num, true));

            num = 0;
            // No scan.tif exists, so with the same flag the plain name comes back.
            Assert.Equal(Path.Combine(_dir, "scan.tif"), UtilFunctions.ResultFilePathName("scan", "tif", _dir, ref num, true));
            num = 0;
            // Without the flag, and in a folder that has not been created, the name is numbered
            // from 001 even though nothing is taken.
            Assert.Equal(Path.Combine(_dir, "new", "scan001.tif"), UtilFunctions.ResultFilePathName("scan", "tif", Path.Combine(_dir, "new"), ref num));
        }

        [Theory]
        [InlineData("scan 2026", "")]
        [InlineData("scan:2026", "Имя файла содержит недопустимые символы.")]
        [InlineData("scan\t", "Имя файла содержит недопустимые символы.")]
        public void ValidPathFileNameRejectsReservedCharacters(string name, string message)
        {
            Assert.Equal(message, UtilFunctions.ValidPathFileName(name));
        }

        [Fact]
        public void ValidPathFileNameRejectsNamesOver128Characters()
        {
            Assert.Equal("", UtilFunctions.ValidPathFileName(new string('a', 128)));
            // 128 characters pass and 129 fail. The message for 129 colons is the length one, so
            // the length check is made before the character check.
            Assert.Equal("Имя файла длиннее 128 символов.", UtilFunctions.ValidPathFileName(new string(':', 129)));
        }
    }
}
