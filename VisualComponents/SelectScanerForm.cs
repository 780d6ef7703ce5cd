/*
 * Lets the user pick a scan source from the ScanManager and edit scan settings held in an
 * IniSettings object. The constructor reads the settings, fills the lists and selects saved
 * values, putting defaults in place of -1 markers. Changing the scanner rebuilds the paper-size
 * list from that source's settings. The chosen values are written back only when OK is clicked.
 * Static helpers let callers check the saved scanner before showing the form (ActualScanerSettings
 * clears an unusable selection) and decide whether the form needs showing at all (Showing).
 */
using System;
using System.Windows.Forms;

using FREngine;

namespace VisualComponents
{
    public partial class SelectScanerForm : Form
    {
        /// <summary>
        /// Gives the list of scanner names and the per-source settings; it is read again each time
        /// the paper-size list is rebuilt.
        /// </summary>
        ScanManager sm;
        /// <summary>
        /// The settings object is edited in place, and the constructor already writes defaults into
        /// it (dialog type, sleep seconds, colour mode), so those changes remain even if the form
        /// is cancelled.
        /// </summary>
        IxroRix.IniSettings iset;

        public SelectScanerForm(ScanManager _sm, IxroRix.IniSettings _iset)
        {
            InitializeComponent();
            sm = _sm;
            iset = _iset;
            // Each source name is both the id and the display text, so the saved _ScannerSelect
            // string is matched directly by SelectFromId.
            for (int i = 0; i < sm.ScanSources.Count; i++)
                cbScaners.Items.Add(new IxroRix.IdName<string>(sm.ScanSources[i], sm.ScanSources[i]));
            IxroRix.UtilFunctions.SelectFromId<string>(cbScaners, _iset._ScannerSelect);
            chbScanShow.Checked = _iset._ScannerOptionShow;
            chbRecognizeNow.Checked = _iset._AutoRecognize;
            // -1 means the dialog type is unset: the box is ticked but 0 is stored, so after a
            // cancel the setting reads as "no scan dialog".
            if (_iset._ScandDialogType == -1)
            {
                chbShowScanDialog.Checked = true;
                _iset._ScandDialogType = 0;
            }
            else
                chbShowScanDialog.Checked = _iset._ScandDialogType == 1;
            // Offers 200, 300, 400, 500 and 600 dpi (five steps of 100); an unset resolution
            // selects 300.
            int iResN = 200;
            for (int i = 0; i < 5; i++)
            {
                cbResolution.Items.Add(new IxroRix.IdName<int>(iResN, iResN+" dpi"));
                iResN += 100;
            }
            if (_iset._ScanResolution == -1)
                IxroRix.UtilFunctions.SelectFromId<int>(cbResolution, 300);
            else
                IxroRix.UtilFunctions.SelectFromId<int>(cbResolution, _iset._ScanResolution);
            {
                // Brightness runs from 0 to 100 inclusive (101 items), and an unset value selects
                // 50.
                for (int i = 0; i <= 100; i++)
                    cbBrightness.Items.Add(new IxroRix.IdName<int>(i, i.ToString()));
                if (_iset._ScanBrightness == -1)
                    IxroRix.UtilFunctions.SelectFromId<int>(cbBrightness, 50);
                else
                    IxroRix.UtilFunctions.SelectFromId<int>(cbBrightness, _iset._ScanBrightness);

                // Runs after cbScaners has its selection, because the paper sizes depend on the
                // chosen source.
                InitialPaperSizeComboBox();
            }
            chbADFpage.Checked = _iset._ScanADFPage;
            chbBetweenPages.Checked = _iset._ScanSleepBetweenPage;
            chbDuplex.Checked = _iset._ScanDuplex;
            // An unset -1 is replaced by 0 in the settings object itself, not only in the text
            // box.
            if (_iset._ScanSleepSec == -1)
                _iset._ScanSleepSec = 0;
            tbSleepSec.Text = _iset._ScanSleepSec.ToString();
            if (_iset._ScanModeColor == -1)
                _iset._ScanModeColor = 0;
            // Any value outside the three modes falls to default and leaves all three radio
            // buttons unchecked.
            switch ((ScanPictureModeEnum)_iset._ScanModeColor)
            {
                case ScanPictureModeEnum.SPM_BlackWhite:
                    rbBlackWhite.Checked = true;
                    rbGray.Checked = false;
                    rbColor.Checked = false;
                    break;
                case ScanPictureModeEnum.SPM_Grayscale:
                    rbBlackWhite.Checked = false;
                    rbGray.Checked = true;
                    rbColor.Checked = false;
                    break;
                case ScanPictureModeEnum.SPM_Color:
                    rbBlackWhite.Checked = false;
                    rbGray.Checked = false;
                    rbColor.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the list from the enum type of the selected source's PaperSize value. Each
        /// member's numeric value becomes the id and its name becomes the text. Any failure, such
        /// as no selected scanner or settings that cannot be read, is swallowed and leaves the list
        /// empty. An unset size selects the item named SPS_A4.
        /// </summary>
        private void InitialPaperSizeComboBox()
        {
            cbPaperSize.Items.Clear();
            try
            {
                Type myType = sm.get_ScanSourceSettings((cbScaners.SelectedItem as IxroRix.IdName<string>).name).PaperSize.GetType();
                foreach (int et in Enum.GetValues(myType))
                {
                    cbPaperSize.Items.Add(new IxroRix.IdName<int>(et, Enum.GetName(myType, et)));
                }
                if (iset._ScanPaperSize == -1)
                    IxroRix.UtilFunctions.SelectFromName<int>(cbPaperSize, "SPS_A4");
                else
                    IxroRix.UtilFunctions.SelectFromId<int>(cbPaperSize, iset._ScanPaperSize);
            }
            catch
            {
            }
        }

        private void SelectScanerForm_Load(object sender, EventArgs e)
        {

        }

        private void SelectScanerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Keeps _ScannerSelect only if it names a current source whose settings can be read;
        /// otherwise it is set to "". For example, a saved name that is no longer in ScanSources
        /// goes through the loop without a match and is cleared. A null or empty name returns early
        /// and is left untouched.
        /// </summary>
        public static void ActualScanerSettings(ScanManager _sm, IxroRix.IniSettings iset)
        {
            if (iset._ScannerSelect == null || iset._ScannerSelect.Length == 0)
                return;
            for (int i = 0; i < _sm.ScanSources.Count; i++)
                if (_sm.ScanSources[i] == iset._ScannerSelect)
                {
                    bool bOk = true;
                    try
                    {
                        IScanSourceSettings ss1 =
                            _sm.get_ScanSourceSettings(iset._ScannerSelect);
                    }
                    catch (Exception)
                    {
                        bOk = false;
                    }
                    if (bOk)
                        return;
                    break;
                }
            iset._ScannerSelect = "";  
        }

        /// <summary>
        /// Copies the control states into the settings before the dialog closes with OK. Sleep
        /// seconds keep their old value if the text is not an integer. Paper size is written only
        /// when its list has a selection.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            if (cbScaners.SelectedItem != null)
            {
                iset._ScannerSelect = (cbScaners.SelectedItem as IxroRix.IdName<string>).id;
                if (iset._ScannerSelect == null)
                    iset._ScannerSelect = "";
            }
            iset._ScannerOptionShow = chbScanShow.Checked;
            iset._AutoRecognize = chbRecognizeNow.Checked;
            iset._ScanADFPage = chbADFpage.Checked;
            iset._ScanSleepBetweenPage = chbBetweenPages.Checked;
            iset._ScanDuplex = chbDuplex.Checked;
            int sleepSec;
            if (int.TryParse(tbSleepSec.Text, out sleepSec))
                iset._ScanSleepSec = sleepSec;
            iset._ScanBrightness = (cbBrightness.SelectedItem as IxroRix.IdName<int>).id;
            iset._ScandDialogType = chbShowScanDialog.Checked ? 1 : 0;
            if (cbPaperSize.SelectedItem != null)
                iset._ScanPaperSize = (cbPaperSize.SelectedItem as IxroRix.IdName<int>).id;
            iset._ScanResolution = (cbResolution.SelectedItem as IxroRix.IdName<int>).id;

            // If no radio button is checked, the previous colour mode stays.
            if (rbBlackWhite.Checked)
                iset._ScanModeColor = (int)ScanPictureModeEnum.SPM_BlackWhite;
            else if (rbGray.Checked)
                iset._ScanModeColor = (int)ScanPictureModeEnum.SPM_Grayscale;
            else if (rbColor.Checked)
                iset._ScanModeColor = (int)ScanPictureModeEnum.SPM_Color;
        }

        /// <summary>
        /// True when the form must be shown for any of these reasons: no scanner is chosen, options
        /// are set to always show, the dialog type is unset, or the scan dialog is off (0) while
        /// any manual setting is still -1. With dialog type 1, unset manual values don't force the
        /// form.
        /// </summary>
        public static bool Showing(IxroRix.IniSettings iset)
        {
            return iset._ScannerSelect == ""
                    || iset._ScannerOptionShow
                    || iset._ScandDialogType == -1
                    || ( iset._ScandDialogType == 0 &&
                        (iset._ScanBrightness == -1
                        || iset._ScanModeColor == -1 || iset._ScanPaperSize == -1
                        || iset._ScanResolution == -1 || iset._ScanSleepSec == -1
                        )
                       );
        }

        private void cbScaners_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitialPaperSizeComboBox();
        }

       /// <summary>
       /// Write-only switch; the chained assignment gives all fifteen manual-setting controls the
       /// same Enabled state.
       /// </summary>
       bool ShowForNotScanDialogControls {
            set
            {
                cbBrightness.Enabled = 
                cbPaperSize.Enabled = 
                cbResolution.Enabled =
                chbADFpage.Enabled = 
                chbBetweenPages.Enabled =
                chbDuplex.Enabled =
                tbSleepSec.Enabled = 
                label4.Enabled =
                label5.Enabled = 
                label6.Enabled = 
                label10.Enabled = 
                label2.Enabled =
                rbBlackWhite.Enabled =
                rbGray.Enabled =
                rbColor.Enabled = 
                value;
            }
        }

        private void cbResolution_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ticking the scan-dialog box disables the manual controls; this also fires when the
        /// constructor changes Checked.
        /// </summary>
        private void chbShowScanDialog_CheckedChanged(object sender, EventArgs e)
        {
            ShowForNotScanDialogControls = !chbShowScanDialog.Checked;
        }
    }
}
