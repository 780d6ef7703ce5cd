namespace IxroRix
{
    partial class TasksForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TasksForm));
            this.rWord = new System.Windows.Forms.RadioButton();
            this.rPDF = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.chbShowOnly = new System.Windows.Forms.CheckBox();
            this.btApplyAndStart = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rWord
            // 
            resources.ApplyResources(this.rWord, "rWord");
            this.rWord.Image = global::IxroRix.Properties.Resources.действия_Word_ver2;
            this.rWord.Name = "rWord";
            this.rWord.TabStop = true;
            this.rWord.UseVisualStyleBackColor = true;
            // 
            // rPDF
            // 
            resources.ApplyResources(this.rPDF, "rPDF");
            this.rPDF.Image = global::IxroRix.Properties.Resources.действия_PDF_ver2;
            this.rPDF.Name = "rPDF";
            this.rPDF.TabStop = true;
            this.rPDF.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbFileName
            // 
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.Name = "tbFileName";
            // 
            // chbShowOnly
            // 
            resources.ApplyResources(this.chbShowOnly, "chbShowOnly");
            this.chbShowOnly.Name = "chbShowOnly";
            this.chbShowOnly.UseVisualStyleBackColor = true;
            // 
            // btApplyAndStart
            // 
            resources.ApplyResources(this.btApplyAndStart, "btApplyAndStart");
            this.btApplyAndStart.Name = "btApplyAndStart";
            this.btApplyAndStart.UseVisualStyleBackColor = true;
            this.btApplyAndStart.Click += new System.EventHandler(this.btApplyAndStart_Click);
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Name = "btClose";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // TasksForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btApplyAndStart);
            this.Controls.Add(this.chbShowOnly);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rPDF);
            this.Controls.Add(this.rWord);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TasksForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TasksForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TasksForm_FormClosed);
            this.Load += new System.EventHandler(this.TasksForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rWord;
        private System.Windows.Forms.RadioButton rPDF;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.CheckBox chbShowOnly;
        private System.Windows.Forms.Button btApplyAndStart;
        private System.Windows.Forms.Button btClose;
    }
}
