/*
 * Dialog that edits an ImageOption in place: the user picks one of the color depths the option
 * offers and, for Tiff only, a compression for that depth and the chbAllToOne checkbox, which is
 * copied to the settings' _multiImage. Each depth keeps its own current compression, so a depth
 * change first stores the checked compression under the old depth, then makes the new depth
 * current and checks its saved compression. OK stores the checkbox and the compression once more
 * and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxroRix;

namespace VisualComponents
{
    public partial class ImageFileConvertOptionForm : Form
    {
        /// <summary>
        /// Edited in place: curDepth and each depth's curCompres change as the user clicks.
        /// </summary>
        private ImageOption imp;
        /// <summary>
        /// Only _multiImage is read and written.
        /// </summary>
        private IniSettings inv;

        public ImageFileConvertOptionForm(ImageOption _imp, IxroRix.IniSettings _inv)
        {
            InitializeComponent();
            imp = _imp;
            inv = _inv;
            ImageOption.DepthOption tCDepth;

            // A depth button is disabled when MultyColorDepth has no entry with its id.
            tCDepth = _imp.MultyColorDepth.Find(ee => ee.id == "Bw");
            rbBt.Enabled = (tCDepth != null);
            tCDepth = _imp.MultyColorDepth.Find(ee => ee.id == "Gray");
            rbGray.Enabled = (tCDepth != null);
            tCDepth = _imp.MultyColorDepth.Find(ee => ee.id == "Color");
            rbColor.Enabled = (tCDepth != null);

            // Setting Checked raises that button's CheckedChanged handler, which already runs
            // ChangeDepth(). SetDepth then runs once more below.
            switch (imp.curDepth.id)
            {
                case "Bw" : rbBt.Checked = true;                    
                    break;
                case "Gray" : rbGray.Checked = true;
                    break;
                case "Color" : rbColor.Checked = true;
                    break;
                default:
                    break;
            }
            SetDepth();
            // Only Tiff enables the checkbox; for other formats SetDepth has just disabled it.
            if (imp.id == "Tiff")
            {
                chbAllToOne.Enabled = true;
                chbAllToOne.Checked = inv._multiImage;
            }
        }

        /// <summary>
        /// Maps the checked depth button to its id and makes the matching MultyColorDepth entry
        /// current; for Tiff it then checks the button of that depth's stored compression.
        /// </summary>
        private void SetDepth()
        {
            string findCid = "";
            if (rbBt.Checked)
            {
                findCid = "Bw";
            }
            else if (rbGray.Checked)
            {
                findCid = "Gray";
            }
            else if (rbColor.Checked) 
            {
                findCid = "Color";
            }
            imp.curDepth = imp.MultyColorDepth.Find(ee => ee.id == findCid);
            if (imp.id == "Tiff")
            {
                groupBoxCompress.Enabled = true;
                // An unknown compression id leaves whichever compression button was checked
                // before.
                switch (imp.curDepth.curCompres.id)
                {
					case "CcittGroup4" : rbCCITTGroup4.Checked = true;
                        break;
                    case "Uncompressed" : rbNoCompres.Checked = true;
                        break;
                    case "JpegJfif" : rbJPEG.Checked = true;
                        break;
                    case "Packbits" : rbPackbits.Checked = true;
                        break;
                    case "LZW" : rbLZW.Checked = true;
                        break;
                    case "Zip" : rbZIP.Checked = true;
                        break;
                    default:
                        break;
                }
            }
            else 
            {
                groupBoxCompress.Enabled = false;
                chbAllToOne.Enabled = false;
            }
        }

        /// <summary>
        /// Order matters: GetCompres saves the compression under the previous depth before SetDepth
        /// replaces curDepth.
        /// </summary>
        private void ChangeDepth() 
        {
            GetCompres();
            SetDepth();
        }

        /// <summary>
        /// Copies the checked compression button into curDepth.curCompres, for Tiff only. If the
        /// current depth's Compres list has no entry with that id, the stored choice is kept; with
        /// Gray current and LZW checked, Gray's curCompres becomes its LZW entry only if Gray
        /// offers one.
        /// </summary>
        private void GetCompres() 
        {
            string findCid = "";
            if (imp.id == "Tiff")
            {
                if (rbCCITTGroup4.Checked)
                {
                    findCid = "CcittGroup4";
                }
                else if (rbNoCompres.Checked)
                {
                    findCid = "Uncompressed";
                }
                else if (rbJPEG.Checked)
                {
                    findCid = "JpegJfif";
                }
                else if (rbPackbits.Checked)
                {
                    findCid = "Packbits";
                }
                else if (rbLZW.Checked)
                {
                    findCid = "LZW";
                }
                else if (rbZIP.Checked)
                {
                    findCid = "Zip";
                }
                ImageOption.DepthOption.CompressOption tCompress = imp.curDepth.Compres.Find(ee => ee.id == findCid);
                if (tCompress != null) 
                {
                    imp.curDepth.curCompres = tCompress;
                }
            }
        }

        /// <summary>
        /// CCITT Group 4 and Packbits are enabled exactly when enable is true, and uncompressed and
        /// JPEG exactly when it is false; LZW and Zip are never touched here.
        /// </summary>
        private void DepthBt(bool enable)
        {
            rbNoCompres.Enabled = rbJPEG.Enabled = !(rbCCITTGroup4.Enabled = rbPackbits.Enabled = enable);
        }

        /// <summary>
        /// The handlers ignore sender and run on both checking and unchecking, so SetDepth reads
        /// the button states instead of assuming which one changed.
        /// </summary>
        private void rbBt_CheckedChanged(object sender, EventArgs e)
        {
            DepthBt(true);
            ChangeDepth();
        }

        private void rbGray_CheckedChanged(object sender, EventArgs e)
        {
            DepthBt(false);
            ChangeDepth();
        }

        private void rbColor_CheckedChanged(object sender, EventArgs e)
        {
            DepthBt(false);
            ChangeDepth();
        }

        /// <summary>
        /// GetCompres runs again so the compression checked last is stored under the current depth;
        /// setting DialogResult closes the form when it is shown modally.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            if (imp.id == "Tiff")
            {
                inv._multiImage = chbAllToOne.Checked;
            }
            GetCompres();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

    }
}
