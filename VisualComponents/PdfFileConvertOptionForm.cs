/*
 * A dialog that loads PDF export settings from the application's INI file into its controls and
 * writes them back when OK is clicked. The constructor builds the controls, then Init fills the
 * combo boxes with id/label pairs and selects entries from the stored values. Save reads the
 * selections back and writes them under the same two sections and keys, so values round-trip
 * between runs.
 */
using System;
using System.Text;
using System.Windows.Forms;
using IxroRix;

namespace VisualComponents
{
    public partial class PdfFileConvertOptionForm : Form
    {
        public PdfFileConvertOptionForm () {
            InitializeComponent();
            // Init must follow InitializeComponent because it fills and sets controls that method
            // creates.
            Init();
        }

        /// <summary>
        /// These section names are shared by Init and Save so reads and writes hit the same INI
        /// sections.
        /// </summary>
        public const string PDFExportParams = "PDFExportParams";
        public const string PDFExportFeatures = "PDFExportFeatures";

        private void Init() {

            cbTextExportMode.Items.Add(new IdName<string>("PEM_TextWithPictures", IxroRix.Properties.Resources.TextAndImage));
            cbTextExportMode.Items.Add(new IdName<string>("PEM_TextOnImage", IxroRix.Properties.Resources.TextOverPageImage));
            cbTextExportMode.Items.Add(new IdName<string>("PEM_ImageOnText", IxroRix.Properties.Resources.TextUnderImagePage));
            cbTextExportMode.Items.Add(new IdName<string>("PEM_ImageOnly", IxroRix.Properties.Resources.ImageOnly));

            StringBuilder stringBuilder = new StringBuilder(500);
            // When the key is absent, PEM_ImageOnText is returned and selected.
            SystemFunctions.GetPrivateProfileString(PDFExportParams, "TextExportMode", "PEM_ImageOnText", stringBuilder, (uint)stringBuilder.Capacity, VisualComponentsForm.GetFinIniFile());
            UtilFunctions.SelectFromId(cbTextExportMode, stringBuilder.ToString()); //既存のリストの値の設定（指定した値が存在しないとき、設定されない）
            
            stringBuilder = new StringBuilder(500);
            cbResolution.Items.Add(new IdName<int>(300, IxroRix.Properties.Resources.High));
            cbResolution.Items.Add(new IdName<int>(150, IxroRix.Properties.Resources.Medium));
            cbResolution.Items.Add(new IdName<int>(96, IxroRix.Properties.Resources.Low));
            // Only a stored value of 300, 150 or 96 matches an item; the default 300 selects the
            // first item.
            int nResolution = SystemFunctions.GetPrivateProfileInt(PDFExportParams, "Resolution", 300, VisualComponentsForm.GetFinIniFile());

            UtilFunctions.SelectFromId(cbResolution, nResolution);

            // This reads into the fresh buffer created above the resolution items.
            SystemFunctions.GetPrivateProfileString(PDFExportFeatures, "RunningTitleMode", "RTM_WriteAsNative",stringBuilder, (uint)stringBuilder.Capacity, VisualComponentsForm.GetFinIniFile());
            // The check is exact and case-sensitive, so RTM_WriteAsText or any other text leaves
            // the box unchecked.
            this.chbRunningTitleMode.Checked = ("RTM_WriteAsNative" == stringBuilder.ToString());

            stringBuilder = new StringBuilder(500);

            SystemFunctions.GetPrivateProfileString(PDFExportFeatures, "EmbedFonts", "true", stringBuilder, (uint)stringBuilder.Capacity, VisualComponentsForm.GetFinIniFile());
            // Only the exact lowercase "true" checks the box; "True" leaves it unchecked.
            this.chbEmbedFonts.Checked = ("true" == stringBuilder.ToString());

         }

        private void btOK_Click(object sender, EventArgs e) {
            Save();
        }

        private void Save() {

            IdName<string> textExportMode = UtilFunctions.GetSelect<string>(cbTextExportMode);
            SystemFunctions.WritePrivateProfileString(PDFExportParams, "TextExportMode", textExportMode.id, VisualComponentsForm.GetFinIniFile());

            IdName<int> resolution = UtilFunctions.GetSelect<int>(cbResolution);
            // The id is written as a decimal string, which GetPrivateProfileInt in Init parses
            // back.
            SystemFunctions.WritePrivateProfileString(PDFExportParams, "Resolution", resolution.id.ToString(), VisualComponentsForm.GetFinIniFile());

            SystemFunctions.WritePrivateProfileString(PDFExportFeatures, "RunningTitleMode", (this.chbRunningTitleMode.Checked) ? "RTM_WriteAsNative" : "RTM_WriteAsText", VisualComponentsForm.GetFinIniFile()); //チェックオンの時はRTM_WriteAsNative、オフの時はRTM_WriteAsText
            SystemFunctions.WritePrivateProfileString(PDFExportFeatures, "EmbedFonts", (this.chbEmbedFonts.Checked) ? "true" : "false", VisualComponentsForm.GetFinIniFile());
        }
    }
}
