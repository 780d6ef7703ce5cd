using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// экспорта, который означает выбор: fileExportFormat для текста и PDF, imgeFormat для картинок.
    /// </summary>
    public class ConvertFormatForm : Form
    {
        static readonly Dictionary<string, FileExportFormatEnum> TextFormats = new Dictionary<string, FileExportFormatEnum>
        {
            { "RTF", FileExportFormatEnum.FEF_RTF }, { "HTML", FileExportFormatEnum.FEF_HTML }, { "XLS", FileExportFormatEnum.FEF_XLS },
            { "Text", FileExportFormatEnum.FEF_TextUnicodeDefaults }, { "XML", FileExportFormatEnum.FEF_XML }, { "DOCX", FileExportFormatEnum.FEF_DOCX },
            { "XLSX", FileExportFormatEnum.FEF_XLSX }, { "PPTX", FileExportFormatEnum.FEF_PPTX }, { "EPUB", FileExportFormatEnum.FEF_EPUB },
            { "DOC", FileExportFormatEnum.FEF_DOC },
        };

        readonly IniSettings iniSettings;
        readonly VariantOptions variantOptions;
        readonly ComboBox cbFormat = new ComboBox { Name = "cbFormat", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Size = new Size(180, 21) };
        readonly Button btOptions = new Button { Name = "btOptions", Text = "Параметры...", Location = new Point(296, 11), Size = new Size(96, 23) };
        readonly TextBox tbFileName = new TextBox { Name = "tbFileName", Location = new Point(110, 44), Size = new Size(282, 20) };
        readonly CheckBox chbSelectedPages = new CheckBox { Name = "chbSelectedPages", Text = "Только выделенные страницы", Location = new Point(110, 74), Size = new Size(282, 20) };
        readonly Button btOK = new Button { Name = "btOK", Text = "Сохранить", Location = new Point(236, 110), Size = new Size(75, 25) };
        readonly Button btCancel = new Button { Name = "btCancel", Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(317, 110), Size = new Size(75, 25) };

        public ConvertFormatForm(IniSettings _iniSettings, VariantOptions _variantOptions)
        {
            iniSettings = _iniSettings;
            variantOptions = _variantOptions;

            Text = "Сохранение";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(404, 147);
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Формат:", Location = new Point(12, 15), Size = new Size(92, 18) }, cbFormat, btOptions,
                new Label { Text = "Имя файла:", Location = new Point(12, 47), Size = new Size(92, 18) }, tbFileName,
                chbSelectedPages, btOK, btCancel,
            });
            AcceptButton = btOK;
            CancelButton = btCancel;

            // Only the formats that ValidFormats names (by id or extension), when it names any.
            string[] valid = iniSettings.ValidFormats();
            foreach (ImageOption opt in variantOptions.imgOpts)
                if (valid.Length == 0 || valid.Any(v => string.Equals(v, opt.id, StringComparison.OrdinalIgnoreCase) || string.Equals(v, opt.ext, StringComparison.OrdinalIgnoreCase)))
                    cbFormat.Items.Add(opt);
            cbFormat.SelectedItem = variantOptions.curImageOpt;
            if (cbFormat.SelectedIndex < 0 && cbFormat.Items.Count > 0)
                cbFormat.SelectedIndex = 0;
            tbFileName.Text = iniSettings.fileName.Length > 0 ? iniSettings.fileName : "scan";
            chbSelectedPages.Checked = iniSettings._selectedPages;

            cbFormat.SelectedIndexChanged += (s, e) => EnableOptions();
            btOptions.Click += btOptions_Click;
            btOK.Click += btOK_Click;
            EnableOptions();
        }

        ImageOption Selected
        {
            get { return cbFormat.SelectedItem as ImageOption; }
        }

        /// <summary>A picture format has options only when it has colour depths to choose.</summary>
        void EnableOptions()
        {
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
            iniSettings.fileExportFormat = null;
            iniSettings.imgeFormat = null;
            if (opt.EType == VariantOptions.ExportType.pdf)
                iniSettings.fileExportFormat = FileExportFormatEnum.FEF_PDF;
            else if (opt.EType == VariantOptions.ExportType.text)
                iniSettings.fileExportFormat = TextFormats[opt.id];
            else
                iniSettings.imgeFormat = ImageFormat(opt);
            DialogResult = DialogResult.OK;
        }

        /// <summary>The picture format of the chosen depth and, for TIFF, compression.</summary>
        static ImageFileFormatEnum ImageFormat(ImageOption opt)
        {
            string name = "IFF_" + opt.id;
            if (opt.curDepth != null)
                name += opt.curDepth.id + (opt.id == "Tiff" && opt.curDepth.curCompres != null ? opt.curDepth.curCompres.id : "");
            return (ImageFileFormatEnum)Enum.Parse(typeof(ImageFileFormatEnum), name);
        }
    }
}
