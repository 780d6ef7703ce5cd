namespace VisualComponents
{
    partial class PdfFileConvertOptionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfFileConvertOptionForm));
            this.cbTextExportMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbRunningTitleMode = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.chbEmbedFonts = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbTextExportMode
            // 
            resources.ApplyResources(this.cbTextExportMode, "cbTextExportMode");
            this.cbTextExportMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextExportMode.FormattingEnabled = true;
            this.cbTextExportMode.Name = "cbTextExportMode";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chbRunningTitleMode
            // 
            resources.ApplyResources(this.chbRunningTitleMode, "chbRunningTitleMode");
            this.chbRunningTitleMode.Name = "chbRunningTitleMode";
            this.chbRunningTitleMode.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbResolution
            // 
            resources.ApplyResources(this.cbResolution, "cbResolution");
            this.cbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Name = "cbResolution";
            // 
            // chbEmbedFonts
            // 
            resources.ApplyResources(this.chbEmbedFonts, "chbEmbedFonts");
            this.chbEmbedFonts.Name = "chbEmbedFonts";
            this.chbEmbedFonts.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // PdfFileConvertOptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.chbEmbedFonts);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbResolution);
            this.Controls.Add(this.chbRunningTitleMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTextExportMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PdfFileConvertOptionForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbTextExportMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chbRunningTitleMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.CheckBox chbEmbedFonts;
        private System.Windows.Forms.Button btOK;
    }
}
