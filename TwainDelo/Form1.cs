/*
 * Settings dialog shown before a scan. Form1_Load fills the controls from TwainHelper.Options and
 * the source and format lists. Submit copies the controls back, checks the filename prefix, saves
 * the options to the ini file at BrirariaEnvironment.PathToIni and starts scanning through
 * Program.ShowTwainUI. When Options.ShowUI is false the dialog is skipped and the scan starts
 * right after loading. Toggling the TWAIN 2 checkbox reopens TwainHelper.DeviceManager and reloads
 * the source list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TwainDelo
{
    /// <summary>
    /// Главная форма.
    /// </summary>
    public class Form1 : Form
    {
        private GroupBox groupBox1;
        private Label label1;
        private CheckBox chbAutofeed;
        private ComboBox cbDataSource;
        private GroupBox groupBox2;
        private TextBox txtDefaultFilename;
        private Label label2;
        private Label label3;
        private ComboBox cbFileFormat;
        private Button btnSubmit;
        private Button btnCancel;
        private CheckBox twain2CheckBox;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            UpdateOptionsFromForm();
            // The form stays disabled during the check and the scan. It is re-enabled only when
            // the prefix is rejected, since a started scan ends with Application.Exit.
            Enabled = false;
            string errMessage = "";
            if (!TwainHelper.VerifyFilePref(TwainHelper.Options.Filename, out errMessage))
            {
                MessageBox.Show(null, errMessage, "Сканирование", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Enabled = true;
            }
            else
            {
                // Options reach the ini file only after the prefix passes VerifyFilePref.
                TwainHelper.Options.SaveToFile(BrirariaEnvironment.PathToIni);

                Program.ShowTwainUI(this);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #region Options<=>Form

        private void SetOptions()
        {
            cbDataSource.Items.Clear();
            foreach (var item in TwainHelper.SourceCollection)
                cbDataSource.Items.Add(item);
            // загружвем комбо-бокс выбора источника данных по последней сохранённой опции
            cbDataSource.SelectedItem = TwainHelper.Options.DataSource;
            cbFileFormat.Items.Clear();
            // загружвем комбо-бокс выбора формата сохранения по последнему сохранённому формату из опции
            foreach (var item in TwainHelper.Formats)
                cbFileFormat.Items.Add(item.Description);
            cbFileFormat.SelectedItem = TwainHelper.Options.FileFormat.Description;
            chbAutofeed.Checked = TwainHelper.Options.AutoFeed;
            // если есть и twain1 и twain2
            if (TwainHelper.Twain1Available && TwainHelper.Twain2Available)
                SetUseTwain2(TwainHelper.Options.UseTwain2);
            // если есть только twain1
            else if (TwainHelper.Twain1Available && !TwainHelper.Twain2Available)
            {
                SetEnabledUseTwain2(false);        // делаем чек бокс неактивным
                SetUseTwain2(false);              // делаем чек бокс неактивным (не выбираем)
            }
            // иначе есть только twain2
            else
            {
                SetEnabledUseTwain2(false);           // делаем чек бокс неактивным
                SetUseTwain2(true);                  // выбираем чек бокс 
            }
            txtDefaultFilename.Text = TwainHelper.Options.Filename;
            // With no sources, Submit is disabled, and the filename handler leaves it that way
            // because it only acts while sources exist.
            if (cbDataSource.Items.Count == 0)
                btnSubmit.Enabled = false;
        }

        private void SetUseTwain2(bool useTwain2)
        {
            twain2CheckBox.Checked = useTwain2;
        }

        private void SetEnabledUseTwain2(bool enabled)
        {
            twain2CheckBox.Enabled = enabled;
        }

        private bool GetUseTwain2()
        {
            return twain2CheckBox.Checked;
        }

        private void UpdateOptionsFromForm()
        {
            TwainHelper.Options.DataSource = cbDataSource.SelectedItem.ToString();
            // cbFileFormat holds the Formats descriptions in Formats order (see SetOptions), so
            // the selected index maps straight back to the format object.
            TwainHelper.Options.FileFormat = TwainHelper.Formats[cbFileFormat.SelectedIndex];
            TwainHelper.Options.AutoFeed = chbAutofeed.Checked;
            TwainHelper.Options.UseTwain2 = twain2CheckBox.Checked;
            TwainHelper.Options.Filename = txtDefaultFilename.Text;
        }
        #endregion

        #region events

        private void txtDefaultFilename_TextChanged(object sender, EventArgs e)
        {
            // Runs only while sources exist: an empty prefix disables Submit and any other text
            // enables it.
            if (cbDataSource.Items.Count != 0)
                if (txtDefaultFilename.Text.Length == 0)
                    btnSubmit.Enabled = false;
                else
                    btnSubmit.Enabled = true;
        }

        private void txtDefaultFilename_TabStopChanged(object sender, EventArgs e)
        {
            btnSubmit.Enabled = true;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            SetOptions();
            // The handler is attached after SetOptions so that setting the checkbox there does not
            // close and reopen the device manager.
            twain2CheckBox.CheckedChanged += new EventHandler(twain2CheckBox_CheckedChanged);
            // With ShowUI off, the dialog is skipped. The form is disabled and ShowTwainUI is
            // posted with BeginInvoke, so it runs from the message loop after Load has returned.
            if (!TwainHelper.Options.ShowUI)
            {
                Enabled = false;
                BeginInvoke(new Action(() =>
                {
                    Program.ShowTwainUI(this);
                }));
            }
        }

        private void twain2CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The manager is closed before IsTwain2Compatible changes and reopened afterwards;
                // the cached source list is then cleared before the combo is refilled from
                // SourceCollection.
                TwainHelper.DeviceManager.Close();
                // если есть и twain1 и twain2
                if (TwainHelper.Twain1Available && TwainHelper.Twain2Available)
                    TwainHelper.DeviceManager.IsTwain2Compatible = GetUseTwain2();
                else
                    TwainHelper.DeviceManager.IsTwain2Compatible = true;    // если есть только twain2
                TwainHelper.DeviceManager.Open();
                TwainHelper.SourceCollectionClear();
                cbDataSource.Items.Clear();
                // загружвем комбо-бокс выбора источника данных по коллекции из TwainHelper
                foreach (var item in TwainHelper.SourceCollection)
                    cbDataSource.Items.Add(item);
                // The previous choice is dropped, and the source becomes TwainHelper's default for
                // the reopened manager.
                TwainHelper.Options.DataSource = TwainHelper.GetDefaultSource();
                cbDataSource.SelectedItem = TwainHelper.Options.DataSource;
                // As in SetOptions and the filename handler: Submit needs a source and a prefix.
                btnSubmit.Enabled = cbDataSource.Items.Count != 0 && txtDefaultFilename.Text.Length != 0;
            }
            catch (Exception ex)
            {
                // Any failure during the switch is shown to the user and logged; the source combo
                // may then be left cleared or partly filled.
                MessageBox.Show(this, ex.Message, "TWAIN Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteException(ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in which texts, sizes and positions come from the form's resources. It
        /// wires TextChanged, both Click handlers and Load, while CheckedChanged is attached later
        /// in Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.twain2CheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbAutofeed = new System.Windows.Forms.CheckBox();
            this.cbDataSource = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbFileFormat = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDefaultFilename = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.twain2CheckBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chbAutofeed);
            this.groupBox1.Controls.Add(this.cbDataSource);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // twain2CheckBox
            // 
            resources.ApplyResources(this.twain2CheckBox, "twain2CheckBox");
            this.twain2CheckBox.Name = "twain2CheckBox";
            this.twain2CheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chbAutofeed
            // 
            resources.ApplyResources(this.chbAutofeed, "chbAutofeed");
            this.chbAutofeed.Name = "chbAutofeed";
            this.chbAutofeed.UseVisualStyleBackColor = true;
            // 
            // cbDataSource
            // 
            resources.ApplyResources(this.cbDataSource, "cbDataSource");
            this.cbDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataSource.Name = "cbDataSource";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbFileFormat);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtDefaultFilename);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbFileFormat
            // 
            resources.ApplyResources(this.cbFileFormat, "cbFileFormat");
            this.cbFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFileFormat.FormattingEnabled = true;
            this.cbFileFormat.Name = "cbFileFormat";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtDefaultFilename
            // 
            resources.ApplyResources(this.txtDefaultFilename, "txtDefaultFilename");
            this.txtDefaultFilename.Name = "txtDefaultFilename";
            this.txtDefaultFilename.TextChanged += new System.EventHandler(this.txtDefaultFilename_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnSubmit
            // 
            resources.ApplyResources(this.btnSubmit, "btnSubmit");
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
