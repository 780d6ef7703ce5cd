namespace VisualComponents
{
    partial class ImageFileConvertOptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageFileConvertOptionForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbColor = new System.Windows.Forms.RadioButton();
            this.rbGray = new System.Windows.Forms.RadioButton();
            this.rbBt = new System.Windows.Forms.RadioButton();
            this.groupBoxCompress = new System.Windows.Forms.GroupBox();
            this.rbCCITTGroup4 = new System.Windows.Forms.RadioButton();
            this.rbLZW = new System.Windows.Forms.RadioButton();
            this.rbZIP = new System.Windows.Forms.RadioButton();
            this.rbJPEG = new System.Windows.Forms.RadioButton();
            this.rbPackbits = new System.Windows.Forms.RadioButton();
            this.rbNoCompres = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chbAllToOne = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBoxCompress.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rbColor);
            this.groupBox1.Controls.Add(this.rbGray);
            this.groupBox1.Controls.Add(this.rbBt);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbColor
            // 
            resources.ApplyResources(this.rbColor, "rbColor");
            this.rbColor.Name = "rbColor";
            this.rbColor.TabStop = true;
            this.rbColor.UseVisualStyleBackColor = true;
            this.rbColor.CheckedChanged += new System.EventHandler(this.rbColor_CheckedChanged);
            // 
            // rbGray
            // 
            resources.ApplyResources(this.rbGray, "rbGray");
            this.rbGray.Name = "rbGray";
            this.rbGray.TabStop = true;
            this.rbGray.UseVisualStyleBackColor = true;
            this.rbGray.CheckedChanged += new System.EventHandler(this.rbGray_CheckedChanged);
            // 
            // rbBt
            // 
            resources.ApplyResources(this.rbBt, "rbBt");
            this.rbBt.Name = "rbBt";
            this.rbBt.TabStop = true;
            this.rbBt.UseVisualStyleBackColor = true;
            this.rbBt.CheckedChanged += new System.EventHandler(this.rbBt_CheckedChanged);
            // 
            // groupBoxCompress
            // 
            resources.ApplyResources(this.groupBoxCompress, "groupBoxCompress");
            this.groupBoxCompress.Controls.Add(this.rbCCITTGroup4);
            this.groupBoxCompress.Controls.Add(this.rbLZW);
            this.groupBoxCompress.Controls.Add(this.rbZIP);
            this.groupBoxCompress.Controls.Add(this.rbJPEG);
            this.groupBoxCompress.Controls.Add(this.rbPackbits);
            this.groupBoxCompress.Controls.Add(this.rbNoCompres);
            this.groupBoxCompress.Name = "groupBoxCompress";
            this.groupBoxCompress.TabStop = false;
            // 
            // rbCCITTGroup4
            // 
            resources.ApplyResources(this.rbCCITTGroup4, "rbCCITTGroup4");
            this.rbCCITTGroup4.Name = "rbCCITTGroup4";
            this.rbCCITTGroup4.TabStop = true;
            this.rbCCITTGroup4.UseVisualStyleBackColor = true;
            // 
            // rbLZW
            // 
            resources.ApplyResources(this.rbLZW, "rbLZW");
            this.rbLZW.Name = "rbLZW";
            this.rbLZW.TabStop = true;
            this.rbLZW.UseVisualStyleBackColor = true;
            // 
            // rbZIP
            // 
            resources.ApplyResources(this.rbZIP, "rbZIP");
            this.rbZIP.Name = "rbZIP";
            this.rbZIP.TabStop = true;
            this.rbZIP.UseVisualStyleBackColor = true;
            // 
            // rbJPEG
            // 
            resources.ApplyResources(this.rbJPEG, "rbJPEG");
            this.rbJPEG.Name = "rbJPEG";
            this.rbJPEG.TabStop = true;
            this.rbJPEG.UseVisualStyleBackColor = true;
            // 
            // rbPackbits
            // 
            resources.ApplyResources(this.rbPackbits, "rbPackbits");
            this.rbPackbits.Name = "rbPackbits";
            this.rbPackbits.TabStop = true;
            this.rbPackbits.UseVisualStyleBackColor = true;
            // 
            // rbNoCompres
            // 
            resources.ApplyResources(this.rbNoCompres, "rbNoCompres");
            this.rbNoCompres.Name = "rbNoCompres";
            this.rbNoCompres.TabStop = true;
            this.rbNoCompres.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.chbAllToOne);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chbAllToOne
            // 
            resources.ApplyResources(this.chbAllToOne, "chbAllToOne");
            this.chbAllToOne.Name = "chbAllToOne";
            this.chbAllToOne.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // ImageFileConvertOptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBoxCompress);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImageFileConvertOptionForm";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxCompress.ResumeLayout(false);
            this.groupBoxCompress.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbColor;
        private System.Windows.Forms.RadioButton rbGray;
        private System.Windows.Forms.RadioButton rbBt;
        private System.Windows.Forms.GroupBox groupBoxCompress;
        private System.Windows.Forms.RadioButton rbCCITTGroup4;
        private System.Windows.Forms.RadioButton rbLZW;
        private System.Windows.Forms.RadioButton rbZIP;
        private System.Windows.Forms.RadioButton rbJPEG;
        private System.Windows.Forms.RadioButton rbPackbits;
        private System.Windows.Forms.RadioButton rbNoCompres;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chbAllToOne;
        private System.Windows.Forms.Button btOK;
    }
}
