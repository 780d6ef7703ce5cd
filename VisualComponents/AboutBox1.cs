/*
 * Shows an about dialog whose caption and labels come from the attributes and version of the
 * assembly that contains this form, read through GetExecutingAssembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace VisualComponents
{
    /// <summary>
    /// О программе: название, версия, авторские права и описание из атрибутов сборки.
    /// </summary>
    public class AboutBox1 : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private Label labelCompanyName;
        private Label labelDescription;
        private Button okButton;

        public AboutBox1()
        {
            // InitializeComponent runs first so that the labels exist and hold their resource
            // texts, which the lines below extend or replace.
            InitializeComponent();
            Text = Text + " " + AssemblyTitle;
            labelProductName.Text = AssemblyTitle;
            labelVersion.Text = labelVersion.Text + " " + Assembly.GetExecutingAssembly().GetName().Version;
            labelCopyright.Text = Attribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            labelCompanyName.Text = Attribute<AssemblyCompanyAttribute>(a => a.Company);
            labelDescription.Text = Attribute<AssemblyDescriptionAttribute>(a => a.Description);
        }

        /// <summary>
        /// The OK button is both AcceptButton and CancelButton, so Enter and Esc both close the
        /// dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox1));
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.labelCompanyName = new Label();
            this.labelDescription = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.Name = "labelProductName";
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.Name = "labelCopyright";
            resources.ApplyResources(this.labelCompanyName, "labelCompanyName");
            this.labelCompanyName.Name = "labelCompanyName";
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelCompanyName);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProductName);
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        public string AssemblyTitle
        {
            get
            {
                string title = Attribute<AssemblyTitleAttribute>(a => a.Title);
                // An empty or missing title falls back to the assembly's simple name.
                return title.Length > 0 ? title : Assembly.GetExecutingAssembly().GetName().Name;
            }
        }

        static string Attribute<T>(Func<T, string> value) where T : Attribute
        {
            var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            // Only the first attribute is read, and a missing attribute gives an empty string.
            return attributes.Length == 0 ? "" : value((T)attributes[0]);
        }
    }
}
