/*
 * Shows the RTF export settings stored in the application's INI file and writes them back when the
 * user confirms. The constructor first builds the controls, then fills them from the INI section
 * named by RTFExportParams. Combo entries are chosen by their stored ids, and each check box is
 * ticked only when its key holds one exact value. Clicking OK saves every control to the same
 * section and closes the dialog with an OK result.
 */
namespace VisualComponents
{
    using System;
    using System.Windows.Forms;
    using System.Text;
    using System.ComponentModel;
    using IxroRix;
    using IxroRix.Properties;

    /// <summary>
    /// オプションダイアログ クラス
    /// </summary>
    public class TextConvertOptionForm : Form
    {
        /// <summary>
        /// INI section name shared by every read in Init and every write in Save.
        /// </summary>
        public const String RTFExportParams = "RTFExportParams";

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components = null;
        private ComboBox cbPageSynthesisMode;
        private ComboBox cbPictureResolution;
        private CheckBox chbRunningTitleMode;
        private CheckBox chbSaveColor;
        private CheckBox chbPictureFormat;
        private Label label1;
        private Label label2;
        private Button btOK;

        public TextConvertOptionForm(string ftype)
        {
            // InitializeComponent must run first, because Init adds items to, and selects in, the
            // combo boxes it creates.
            InitializeComponent();
            Init(ftype);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init(string ftype)
        {
            // Each item pairs the id stored in the INI file with a localized display text, and the
            // id is what Save writes back.
            cbPageSynthesisMode.Items.Add(new IdName<String>("PSM_RTFExactCopy", Resources.Replica));
            cbPageSynthesisMode.Items.Add(new IdName<String>("PSM_RTFEditableCopy", Resources.EditableCopy));

            // Resolutions are stored as plain integers, so a saved value of 150 reselects the
            // Medium entry.
            cbPictureResolution.Items.Add(new IdName<int>(300, Resources.High));
            cbPictureResolution.Items.Add(new IdName<int>(150, Resources.Medium));
            cbPictureResolution.Items.Add(new IdName<int>(96, Resources.Low));

            //　コンボボックス指定
            StringBuilder sb = new StringBuilder(500);
            SystemFunctions.GetPrivateProfileString(RTFExportParams, "PageSynthesisMode", "PSM_RTFExactCopy", sb, (uint)sb.Capacity, VisualComponentsForm.GetFinIniFile());
            // FindItem gives null when the stored id matches no item, for example a hand-edited
            // value, and the first entry is then selected, so the combo always has a selection for
            // Save's cast.
            IdName<String> psm = UtilFunctions.FindItem<String, ComboBox.ObjectCollection>(cbPageSynthesisMode.Items, sb.ToString());
            if (psm != null)
            {
                cbPageSynthesisMode.SelectedItem = psm;
            }
            else
            {
                cbPageSynthesisMode.SelectedIndex = 0;
            }
            // A missing key yields 300, and an unknown number such as 200 falls back to index 0,
            // which is also 300.
            int targetResolution = SystemFunctions.GetPrivateProfileInt(RTFExportParams, "PictureResolution", 300, VisualComponentsForm.GetFinIniFile());
            object o = UtilFunctions.FindItem<int, ComboBox.ObjectCollection>(cbPictureResolution.Items, targetResolution);
            if (o!=null)
            {
                cbPictureResolution.SelectedItem = o;
            }
            else
            {
                cbPictureResolution.SelectedIndex = 0;
            }

            sb = new StringBuilder(500);
            SystemFunctions.GetPrivateProfileString(RTFExportParams, "RunningTitleMode", "RTM_WriteAsNative", sb, (uint)sb.Capacity, VisualComponentsForm.GetFinIniFile());
            // Checked only on an exact, case-sensitive match: "RTM_WriteAsText" or any other text
            // leaves it unchecked, while a missing key takes the default and checks it.
            chbRunningTitleMode.Checked = ("RTM_WriteAsNative".Equals(sb.ToString()));

            SystemFunctions.GetPrivateProfileString(RTFExportParams, "KeepTextColor", "true", sb, (uint)sb.Capacity, VisualComponentsForm.GetFinIniFile());
            chbSaveColor.Checked = ("true".Equals(sb.ToString()));

            SystemFunctions.GetPrivateProfileString(RTFExportParams, "PictureFormat", "EPF_Automatic", sb, (uint)sb.Capacity, VisualComponentsForm.GetFinIniFile());
            chbPictureFormat.Checked = ("EPF_Automatic".Equals(sb.ToString()));
        }

        /// <summary>
        /// OKボタンの処理
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            Save();
            // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller, after the settings are already written.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 設定保持
        /// </summary>
        private void Save()
        {
            // The casts rely on the selection Init always makes, and the DropDownList style keeps
            // users from entering text outside the item list.
            SystemFunctions.WritePrivateProfileString(RTFExportParams, "PageSynthesisMode",
                ((IdName<String>)cbPageSynthesisMode.SelectedItem).id, VisualComponentsForm.GetFinIniFile());
            SystemFunctions.WritePrivateProfileString(RTFExportParams, "PictureResolution",
                ((IdName<int>)cbPictureResolution.SelectedItem).id.ToString(), VisualComponentsForm.GetFinIniFile());

            SystemFunctions.WritePrivateProfileString(RTFExportParams, "RunningTitleMode",
                chbRunningTitleMode.Checked ? "RTM_WriteAsNative": "RTM_WriteAsText", VisualComponentsForm.GetFinIniFile());
            SystemFunctions.WritePrivateProfileString(RTFExportParams, "KeepTextColor", 
                chbSaveColor.Checked ? "true" : "false", VisualComponentsForm.GetFinIniFile());
            // One check box drives two keys, so KeepTextColor and BackgroundColorMode change
            // together, though Init reads back only KeepTextColor.
            SystemFunctions.WritePrivateProfileString(RTFExportParams, "BackgroundColorMode", 
                chbSaveColor.Checked ? "BCM_Color" : "BCM_DontSave", VisualComponentsForm.GetFinIniFile());
            SystemFunctions.WritePrivateProfileString(RTFExportParams, "PictureFormat", 
                chbPictureFormat.Checked ? "EPF_Automatic": "EPF_DontSave", VisualComponentsForm.GetFinIniFile());
        }
        
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextConvertOptionForm));
            this.cbPageSynthesisMode = new System.Windows.Forms.ComboBox();
            this.cbPictureResolution = new System.Windows.Forms.ComboBox();
            this.chbRunningTitleMode = new System.Windows.Forms.CheckBox();
            this.chbSaveColor = new System.Windows.Forms.CheckBox();
            this.chbPictureFormat = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbPageSynthesisMode
            // 
            resources.ApplyResources(this.cbPageSynthesisMode, "cbPageSynthesisMode");
            this.cbPageSynthesisMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPageSynthesisMode.FormattingEnabled = true;
            this.cbPageSynthesisMode.Name = "cbPageSynthesisMode";
            // 
            // cbPictureResolution
            // 
            resources.ApplyResources(this.cbPictureResolution, "cbPictureResolution");
            this.cbPictureResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPictureResolution.FormattingEnabled = true;
            this.cbPictureResolution.Name = "cbPictureResolution";
            // 
            // chbRunningTitleMode
            // 
            resources.ApplyResources(this.chbRunningTitleMode, "chbRunningTitleMode");
            this.chbRunningTitleMode.Name = "chbRunningTitleMode";
            this.chbRunningTitleMode.UseVisualStyleBackColor = true;
            // 
            // chbSaveColor
            // 
            resources.ApplyResources(this.chbSaveColor, "chbSaveColor");
            this.chbSaveColor.Name = "chbSaveColor";
            this.chbSaveColor.UseVisualStyleBackColor = true;
            // 
            // chbPictureFormat
            // 
            resources.ApplyResources(this.chbPictureFormat, "chbPictureFormat");
            this.chbPictureFormat.Name = "chbPictureFormat";
            this.chbPictureFormat.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // TextConvertOptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chbPictureFormat);
            this.Controls.Add(this.chbSaveColor);
            this.Controls.Add(this.chbRunningTitleMode);
            this.Controls.Add(this.cbPictureResolution);
            this.Controls.Add(this.cbPageSynthesisMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "TextConvertOptionForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
