/*
 * Checks how TwainHelper.Init turns an INI file into Options. Load writes the text into a fresh
 * setup, points BrirariaEnvironment.PathToIni at its file and calls Init with no form, so only the
 * parsing and fallback rules run.
 */
using System.IO;
using TwainDelo;
using Xunit;

namespace Tests.TwainDelo
{
    /// <summary>The INI rules that TwainDelo's start rests on, read through TwainHelper.Init as Program does.</summary>
    public class OptionsTests
    {
        static Options Load(string ini)
        {
            var setup = new TwainSetup(ini);
            setup.UseHere();
            BrirariaEnvironment.PathToIni = setup.Ini;
            TwainHelper.Init(null);
            return TwainHelper.Options;
        }

        /// <summary>
        /// Every key here holds a usable value, so ShowUI stays off; each row of the theory below
        /// breaks exactly one of them.
        /// </summary>
        const string Valid = "ShowUI=0\nDefaultSource=Flatbed\nAutofeed=1\nUseTwain2=0\nFilename=Scan\nFileFormat=PNG image\n";

        [Theory]
        [InlineData("DefaultSource=Flatbed", "DefaultSource=Nowhere")]
        [InlineData("Filename=Scan", "Filename=a|b")]
        [InlineData("FileFormat=PNG image", "FileFormat=GIF image")]
        [InlineData("Autofeed=1", "Autofeed=yes")]
        [InlineData("ShowUI=0", "ShowUI=")]
        public void AnUnusableValueFallsBackAndForcesTheForm(string good, string bad)
        {
            // The baseline comes first, so ShowUI turning on can only come from the single swapped
            // line.
            Assert.False(Load(Valid).ShowUI);

            var options = Load(Valid.Replace(good, bad));
            Assert.True(options.ShowUI);
            if (bad.StartsWith("DefaultSource"))
                Assert.Equal("Feeder", options.DataSource);
            if (bad.StartsWith("Filename"))
                Assert.Equal("IMG", options.Filename);
            if (bad.StartsWith("FileFormat"))
                Assert.Equal("JPEG image", options.FileFormat.Description);
        }

        [Fact]
        public void SavedOptionsAreReadBack()
        {
            var options = Load("ShowUI=0\n");
            options.DataSource = "Flatbed";
            options.AutoFeed = true;
            options.UseTwain2 = true;
            options.Filename = "Letter";
            // Index 3 is expected to be the TIFF format, as the read-back check below asserts.
            options.FileFormat = TwainHelper.Formats[3];
            options.SaveToFile(BrirariaEnvironment.PathToIni);

            TwainHelper.Init(null);
            var read = TwainHelper.Options;
            Assert.Equal("Scanner 2", TwainHelper.GetDefaultSource());  // TWAIN 2 chosen, so its sources
            Assert.True(read.UseTwain2);
            Assert.True(read.AutoFeed);
            Assert.Equal("Letter", read.Filename);
            Assert.Equal("TIFF image", read.FileFormat.Description);
        }

        [Theory]
        [InlineData("", "Не задан префикс имени файла.")]
        [InlineData("a/b", "Префикс имени файла не может содержать символы \\ / : * ? \" < > |")]
        [InlineData("a\tb", "Префикс имени файла не может содержать символы \\ / : * ? \" < > |")]
        [InlineData("Скан_1", "")]
        public void VerifyFilePrefRejectsEmptyAndUnsafePrefixes(string prefix, string message)
        {
            string shown;
            // A prefix passes only when no message is expected, and the out text is empty on
            // success; the tab row gets the same message although a tab is not among the
            // characters it names.
            Assert.Equal(message.Length == 0, TwainHelper.VerifyFilePref(prefix, out shown));
            Assert.Equal(message, shown);
        }
    }
}
