namespace VisualComponents
{
    partial class SelectScanerForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectScanerForm));
            this.cbScaners = new System.Windows.Forms.ComboBox();
            this.btClose = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.chbScanShow = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbShowScanDialog = new System.Windows.Forms.CheckBox();
            this.rbColor = new System.Windows.Forms.RadioButton();
            this.rbGray = new System.Windows.Forms.RadioButton();
            this.rbBlackWhite = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbSleepSec = new System.Windows.Forms.TextBox();
            this.chbBetweenPages = new System.Windows.Forms.CheckBox();
            this.chbDuplex = new System.Windows.Forms.CheckBox();
            this.chbADFpage = new System.Windows.Forms.CheckBox();
            this.cbPaperSize = new System.Windows.Forms.ComboBox();
            this.cbBrightness = new System.Windows.Forms.ComboBox();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chbRecognizeNow = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbScaners
            // 
            resources.ApplyResources(this.cbScaners, "cbScaners");
            this.cbScaners.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScaners.FormattingEnabled = true;
            this.cbScaners.Name = "cbScaners";
            this.cbScaners.SelectedIndexChanged += new System.EventHandler(this.cbScaners_SelectedIndexChanged);
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Name = "btClose";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // chbScanShow
            // 
            resources.ApplyResources(this.chbScanShow, "chbScanShow");
            this.chbScanShow.Name = "chbScanShow";
            this.chbScanShow.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chbShowScanDialog);
            this.groupBox1.Controls.Add(this.rbColor);
            this.groupBox1.Controls.Add(this.rbGray);
            this.groupBox1.Controls.Add(this.rbBlackWhite);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbSleepSec);
            this.groupBox1.Controls.Add(this.chbBetweenPages);
            this.groupBox1.Controls.Add(this.chbDuplex);
            this.groupBox1.Controls.Add(this.chbADFpage);
            this.groupBox1.Controls.Add(this.cbPaperSize);
            this.groupBox1.Controls.Add(this.cbBrightness);
            this.groupBox1.Controls.Add(this.cbResolution);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbScaners);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chbShowScanDialog
            // 
            resources.ApplyResources(this.chbShowScanDialog, "chbShowScanDialog");
            this.chbShowScanDialog.Name = "chbShowScanDialog";
            this.chbShowScanDialog.UseVisualStyleBackColor = true;
            this.chbShowScanDialog.CheckedChanged += new System.EventHandler(this.chbShowScanDialog_CheckedChanged);
            // 
            // rbColor
            // 
            resources.ApplyResources(this.rbColor, "rbColor");
            this.rbColor.Name = "rbColor";
            this.rbColor.TabStop = true;
            this.rbColor.UseVisualStyleBackColor = true;
            // 
            // rbGray
            // 
            resources.ApplyResources(this.rbGray, "rbGray");
            this.rbGray.Name = "rbGray";
            this.rbGray.TabStop = true;
            this.rbGray.UseVisualStyleBackColor = true;
            // 
            // rbBlackWhite
            // 
            resources.ApplyResources(this.rbBlackWhite, "rbBlackWhite");
            this.rbBlackWhite.Name = "rbBlackWhite";
            this.rbBlackWhite.TabStop = true;
            this.rbBlackWhite.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // tbSleepSec
            // 
            resources.ApplyResources(this.tbSleepSec, "tbSleepSec");
            this.tbSleepSec.Name = "tbSleepSec";
            // 
            // chbBetweenPages
            // 
            resources.ApplyResources(this.chbBetweenPages, "chbBetweenPages");
            this.chbBetweenPages.Name = "chbBetweenPages";
            this.chbBetweenPages.UseVisualStyleBackColor = true;
            // 
            // chbDuplex
            // 
            resources.ApplyResources(this.chbDuplex, "chbDuplex");
            this.chbDuplex.Name = "chbDuplex";
            this.chbDuplex.UseVisualStyleBackColor = true;
            // 
            // chbADFpage
            // 
            resources.ApplyResources(this.chbADFpage, "chbADFpage");
            this.chbADFpage.Name = "chbADFpage";
            this.chbADFpage.UseVisualStyleBackColor = true;
            // 
            // cbPaperSize
            // 
            resources.ApplyResources(this.cbPaperSize, "cbPaperSize");
            this.cbPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaperSize.FormattingEnabled = true;
            this.cbPaperSize.Name = "cbPaperSize";
            // 
            // cbBrightness
            // 
            resources.ApplyResources(this.cbBrightness, "cbBrightness");
            this.cbBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBrightness.FormattingEnabled = true;
            this.cbBrightness.Name = "cbBrightness";
            // 
            // cbResolution
            // 
            resources.ApplyResources(this.cbResolution, "cbResolution");
            this.cbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.SelectedIndexChanged += new System.EventHandler(this.cbResolution_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.chbRecognizeNow);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chbRecognizeNow
            // 
            resources.ApplyResources(this.chbRecognizeNow, "chbRecognizeNow");
            this.chbRecognizeNow.Name = "chbRecognizeNow";
            this.chbRecognizeNow.UseVisualStyleBackColor = true;
            // 
            // SelectScanerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.chbScanShow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SelectScanerForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectScanerForm_FormClosing);
            this.Load += new System.EventHandler(this.SelectScanerForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbScaners;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.CheckBox chbScanShow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbPaperSize;
        private System.Windows.Forms.ComboBox cbBrightness;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSleepSec;
        private System.Windows.Forms.CheckBox chbBetweenPages;
        private System.Windows.Forms.CheckBox chbDuplex;
        private System.Windows.Forms.CheckBox chbADFpage;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chbRecognizeNow;
        private System.Windows.Forms.RadioButton rbColor;
        private System.Windows.Forms.RadioButton rbGray;
        private System.Windows.Forms.RadioButton rbBlackWhite;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chbShowScanDialog;

    }
}
