/*
 * Lets the user choose how to save: format, file name and whether to save only the selected pages.
 * The dialog reads and writes a VariantOptions list and an IniSettings object. The constructor
 * fills the format list, filtered by ValidFormats, and restores the previous choices. The options
 * button opens a dialog that matches the chosen format's ExportType. On OK the name is checked,
 * the choice is written back into both objects, and DialogResult OK closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FREngine;
using IxroRix;
using IxroRix.Properties;

namespace VisualComponents
{
    /// <summary>
    /// Сохранение: формат (из вариантов, разрешённых настройкой ValidFormats), имя файла, только
    /// выделенные страницы, и параметры формата. По OK в настройках остаётся ровно тот формат
    /// экспорта, который означает выбор: fileExportFormat для текста и PDF, imageFormat для картинок.
    /// </summary>
    public class ConvertFormatForm : Form
    {
        /// <summary>
        /// Keys are the ids of text options; on OK, a text option whose id is missing here makes
        /// the lookup throw KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<string, FileExportFormatEnum> TextFormats = new Dictionary<string, FileExportFormatEnum>
        {
            { "RTF", FileExportFormatEnum.FEF_RTF }, { "HTML", FileExportFormatEnum.FEF_HTML }, { "XLS", FileExportFormatEnum.FEF_XLS },
            { "Text", FileExportFormatEnum.FEF_TextUnicodeDefaults }, { "XML", FileExportFormatEnum.FEF_XML }, { "DOCX", FileExportFormatEnum.FEF_DOCX },
            { "XLSX", FileExportFormatEnum.FEF_XLSX }, { "PPTX", FileExportFormatEnum.FEF_PPTX }, { "EPUB", FileExportFormatEnum.FEF_EPUB },
            { "DOC", FileExportFormatEnum.FEF_DOC },
        };

        readonly IniSettings iniSettings;
        readonly VariantOptions variantOptions;
        private Label label1;
        private Label label2;
        private ComboBox cbFormat;
        private Button btOptions;
        private TextBox tbFileName;
        private CheckBox chbSelectedPages;
        private Button btOK;
        private Button btCancel;

        public ConvertFormatForm(IniSettings _iniSettings, VariantOptions _variantOptions)
        {
            InitializeComponent();
            iniSettings = _iniSettings;
            variantOptions = _variantOptions;

            // Only the formats that ValidFormats names (by id or extension), when it names any.
            string[] valid = iniSettings.ValidFormats();
            // An empty list keeps every format. Otherwise an entry such as "pdf" keeps an option
            // whose id or extension is "pdf" in any letter case.
            foreach (ImageOption opt in variantOptions.imgOpts)
                if (valid.Length == 0 || valid.Any(v => string.Equals(v, opt.id, StringComparison.OrdinalIgnoreCase) || string.Equals(v, opt.ext, StringComparison.OrdinalIgnoreCase)))
                    cbFormat.Items.Add(opt);
            // If the saved format was filtered out, nothing is selected, and the first listed
            // format is taken instead.
            cbFormat.SelectedItem = variantOptions.curImageOpt;
            if (cbFormat.SelectedIndex < 0 && cbFormat.Items.Count > 0)
                cbFormat.SelectedIndex = 0;
            tbFileName.Text = iniSettings.fileName.Length > 0 ? iniSettings.fileName : "scan";
            chbSelectedPages.Checked = iniSettings._selectedPages;

            // Sets the options button for the initial selection.
            EnableOptions();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertFormatForm));
            this.label1 = new Label();
            this.cbFormat = new ComboBox();
            this.btOptions = new Button();
            this.label2 = new Label();
            this.tbFileName = new TextBox();
            this.chbSelectedPages = new CheckBox();
            this.btOK = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.cbFormat, "cbFormat");
            this.cbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.SelectedIndexChanged += new EventHandler(this.cbFormat_SelectedIndexChanged);
            resources.ApplyResources(this.btOptions, "btOptions");
            this.btOptions.Name = "btOptions";
            this.btOptions.Click += new EventHandler(this.btOptions_Click);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.Name = "tbFileName";
            resources.ApplyResources(this.chbSelectedPages, "chbSelectedPages");
            this.chbSelectedPages.Name = "chbSelectedPages";
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.Click += new EventHandler(this.btOK_Click);
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.chbSelectedPages);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btOptions);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.label1);
            this.Name = "ConvertFormatForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableOptions();
        }

        ImageOption Selected
        {
            get { return cbFormat.SelectedItem as ImageOption; }
        }

        /// <summary>A picture format has options only when it has colour depths to choose.</summary>
        void EnableOptions()
        {
            // PDF and text formats always have an options dialog; a picture format has one only
            // when it offers colour depths.
            btOptions.Enabled = Selected != null && (Selected.EType != VariantOptions.ExportType.image || Selected.MultyColorDepth != null);
        }

        /// <summary>Opens the options dialog of the chosen format's kind.</summary>
        void btOptions_Click(object sender, EventArgs e)
        {
            Form options;
            if (Selected.EType == VariantOptions.ExportType.image)
                options = new ImageFileConvertOptionForm(Selected, iniSettings);
            else if (Selected.EType == VariantOptions.ExportType.pdf)
                options = new PdfFileConvertOptionForm();
            else
                options = new TextConvertOptionForm(Selected.id);
            using (options)
                options.ShowDialog(this);
        }

        void btOK_Click(object sender, EventArgs e)
        {
            string name = tbFileName.Text.Trim();
            // The code treats an empty message from ValidPathFileName as a valid name.
            string error = name.Length == 0 ? Resources.EnterFileName : UtilFunctions.ValidPathFileName(name);
            if (error.Length > 0 || Selected == null)
            {
                MessageBox.Show(this, error, Resources.WarningMB, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ImageOption opt = Selected;
            variantOptions.curImageOpt = opt;
            iniSettings.fileName = name;
            iniSettings.exFn = opt.ext;
            iniSettings._selectedPages = chbSelectedPages.Checked;
            // Both targets are cleared so that only the one set below, matching the chosen kind,
            // holds a value.
            iniSettings.fileExportFormat = null;
            iniSettings.imageFormat = null;
            if (opt.EType == VariantOptions.ExportType.pdf)
                iniSettings.fileExportFormat = FileExportFormatEnum.FEF_PDF;
            else if (opt.EType == VariantOptions.ExportType.text)
                iniSettings.fileExportFormat = TextFormats[opt.id];
            else
                iniSettings.imageFormat = ImageFormat(opt);
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>The picture format of the chosen depth and, for TIFF, compression.</summary>
        static ImageFileFormatEnum ImageFormat(ImageOption opt)
        {
            // The enum name joins "IFF_", the format id, the chosen depth id and, for "Tiff" only,
            // the compression id. Id "Tiff" with depth "D" and compression "C" gives "IFF_TiffDC",
            // and a format without a depth gives "IFF_" plus its id. Enum.Parse throws
            // ArgumentException when no such member exists.
            string name = "IFF_" + opt.id;
            if (opt.curDepth != null)
                name += opt.curDepth.id + (opt.id == "Tiff" && opt.curDepth.curCompres != null ? opt.curDepth.curCompres.id : "");
            return (ImageFileFormatEnum)Enum.Parse(typeof(ImageFileFormatEnum), name);
        }
    }
}
