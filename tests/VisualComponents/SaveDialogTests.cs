/*
 * Tests ConvertFormatForm and PdfFileConvertOptionForm in the test process. The save formats come
 * from the main form's own init methods, and IniSettings points at the temp folder. Choose shows
 * the save dialog, selects a format by id, types a name and clicks OK; the test then reads what
 * landed in IniSettings and VariantOptions. The option tests go through the file named by
 * GetFinIniFile, which Dispose deletes after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FREngine;
using IxroRix;
using VisualComponents;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>Behind the licence: the save dialog and the option dialogs it opens.</summary>
    public class SaveDialogTests : IDisposable
    {
        /// <summary>
        /// The formats are built on an uninitialized VisualComponentsForm, so the list matches the
        /// program's without running its constructor.
        /// </summary>
        readonly VariantOptions _variants = Dialogs.FormVariantOptions();
        readonly IniSettings _ini = new IniSettings { addingPath = Path.GetTempPath() };

        public void Dispose()
        {
            File.Delete(VisualComponentsForm.GetFinIniFile());
        }

        ConvertFormatForm Choose(string format, string fileName)
        {
            var form = new ConvertFormatForm(_ini, _variants);
            // The form is opened with Show rather than ShowDialog, so the clicks below run at once
            // on this thread.
            form.Show();
            var formats = Dialogs.Control<ComboBox>(form, "cbFormat");
            formats.SelectedItem = formats.Items.Cast<ImageOption>().Single(o => o.id == format);
            Dialogs.Control<TextBox>(form, "tbFileName").Text = fileName;
            Dialogs.Control<Button>(form, "btOK").PerformClick();
            return form;
        }

        [Fact]
        public void EachKindOfFormatSetsExactlyItsExportFormat()
        {
            var tiff = _variants.imgOpts.Single(o => o.id == "Tiff");
            // The depth and compression are set on the shared option objects before the dialog
            // opens; Bw with CcittGroup4 gives IFF_TiffBwCcittGroup4.
            tiff.curDepth = tiff.MultyColorDepth.Single(d => d.id == "Bw");
            tiff.curDepth.curCompres = tiff.curDepth.Compres.Single(c => c.id == "CcittGroup4");
            using (var form = Choose("Tiff", "letter"))
                Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(ImageFileFormatEnum.IFF_TiffBwCcittGroup4, _ini.imageFormat);
            // Setting an image format clears the export format, and the reverse holds too.
            Assert.Null(_ini.fileExportFormat);
            Assert.Equal("letter", _ini.fileName);
            Assert.Equal("tif", _ini.exFn);
            Assert.Same(tiff, _variants.curImageOpt);

            using (Choose("PDF", "letter")) { }
            Assert.Equal(FileExportFormatEnum.FEF_PDF, _ini.fileExportFormat);
            Assert.Null(_ini.imageFormat);
            Assert.Equal("pdf", _ini.exFn);

            using (Choose("DOCX", "report")) { }
            Assert.Equal(FileExportFormatEnum.FEF_DOCX, _ini.fileExportFormat);
            Assert.Null(_ini.imageFormat);
            Assert.Equal("docx", _ini.exFn);
        }

        [Fact]
        public void OnlyTheValidFormatsAreOfferedAndABadFileNameKeepsTheDialogOpen()
        {
            // Only the formats named here are offered, in this order, and the spaces and the
            // trailing comma are tolerated.
            _ini._ValidFormats = "pdf, docx,";
            _ini.fileName = "kept";
            string shown = null;
            // The filter skips the save dialog itself, which is also a visible Form.
            Dialogs.WhenShown<Form>(box => { shown = box.Text; box.Close(); }, f => !(f is ConvertFormatForm));
            // The name a:b is refused: a message box appears, DialogResult stays None, and
            // IniSettings keeps its earlier values.
            using (var form = Choose("PDF", "a:b"))
            {
                Assert.Equal(new[] { "PDF", "DOCX" }, Dialogs.Control<ComboBox>(form, "cbFormat").Items.Cast<ImageOption>().Select(o => o.id));
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            Assert.Equal("Внимание", shown);
            Assert.Equal("kept", _ini.fileName);
            Assert.Null(_ini.fileExportFormat);
        }

        [Fact]
        public void TheOptionDialogsOkIsWrittenToFinnIniAndReadBack()
        {
            File.Delete(VisualComponentsForm.GetFinIniFile());
            Dialogs.WhenShown<PdfFileConvertOptionForm>(options =>
            {
                Dialogs.Control<ComboBox>(options, "cbTextExportMode").SelectedIndex = 3;
                Dialogs.Control<ComboBox>(options, "cbResolution").SelectedIndex = 1;
                Dialogs.Control<CheckBox>(options, "chbEmbedFonts").Checked = false;
                Dialogs.Control<Button>(options, "btOK").PerformClick();
            });
            using (var form = new ConvertFormatForm(_ini, _variants))
            {
                form.Show();
                var formats = Dialogs.Control<ComboBox>(form, "cbFormat");
                formats.SelectedItem = formats.Items.Cast<ImageOption>().Single(o => o.id == "PDF");
                // Options opens PdfFileConvertOptionForm modally, and the WhenShown handler clicks
                // its OK, which writes the file.
                Dialogs.Control<Button>(form, "btOptions").PerformClick();
            }

            using (var again = new PdfFileConvertOptionForm())
            {
                // A new form reads the file back: index 3 was PEM_ImageOnly, index 1 was 150, and
                // chbRunningTitleMode was never touched and stays checked.
                Assert.Equal("PEM_ImageOnly", ((IdName<string>)Dialogs.Control<ComboBox>(again, "cbTextExportMode").SelectedItem).id);
                Assert.Equal(150, ((IdName<int>)Dialogs.Control<ComboBox>(again, "cbResolution").SelectedItem).id);
                Assert.False(Dialogs.Control<CheckBox>(again, "chbEmbedFonts").Checked);
                Assert.True(Dialogs.Control<CheckBox>(again, "chbRunningTitleMode").Checked);
            }
        }

        [Fact]
        public void AFinnIniValueLongerThanTheBufferOpensTheOptionsDialogWithTheFirstMode()
        {
            // A 3000-character value is longer than the buffer and names no mode, so the list
            // falls back to its first entry.
            File.WriteAllText(VisualComponentsForm.GetFinIniFile(), "[PDFExportParams]\nTextExportMode=" + new string('x', 3000) + "\n");
            using (var options = new PdfFileConvertOptionForm())
                Assert.Equal("PEM_TextWithPictures", ((IdName<string>)Dialogs.Control<ComboBox>(options, "cbTextExportMode").SelectedItem).id);
        }
    }
}
