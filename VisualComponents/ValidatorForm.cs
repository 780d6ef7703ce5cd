/*
 * Hosts a text validator ActiveX control in a form and tells the owning VisualComponentsForm to
 * detach it once the form closes; the owner is passed to the constructor and used only by the
 * Closed handler.
 */
using System;
using System.Windows.Forms;

namespace VisualComponents
{
    /// <summary>
    /// Summary description for ValidatorForm.
    /// </summary>
    public class ValidatorForm : Form
    {
        #region Fields
        
        public AxFineReaderVisualComponents.AxTextValidator TextValidator;
        
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Owning form, set in the constructor; a null owner would make the Closed handler throw.
        /// </summary>
        private VisualComponents.VisualComponentsForm vcs = null;

        #endregion
        
        #region Constructor
        
        public ValidatorForm(VisualComponentsForm _vcs)
        {
            InitializeComponent();
            vcs = _vcs;
        }

        #endregion
            
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Containers are disposed only on explicit disposal, not during finalization.
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
  
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidatorForm));
            TextValidator = new AxFineReaderVisualComponents.AxTextValidator();
            ((System.ComponentModel.ISupportInitialize)(TextValidator)).BeginInit();
            SuspendLayout();
            // 
            // TextValidator
            // 
            TextValidator.Enabled = true;
            TextValidator.Location = new System.Drawing.Point(10, 9);
            TextValidator.Name = "TextValidator";
            TextValidator.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("TextValidator.OcxState")));
            TextValidator.Size = new System.Drawing.Size(566, 392);
            TextValidator.TabIndex = 3;
            // 
            // ValidatorForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            ClientSize = new System.Drawing.Size(589, 407);
            Controls.Add(TextValidator);
            Name = "ValidatorForm";
            ShowInTaskbar = false;
            Text = "ValidatorForm";
            Closed += new System.EventHandler(ValidatorForm_Closed);
            ((System.ComponentModel.ISupportInitialize)(TextValidator)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        private void ValidatorForm_Closed(object sender, System.EventArgs e)
        {
            // Lets the owner release its reference to this closed form.
            vcs.DetachValidatorForm();    
        }
    }
}
