/*
 * Lets the user choose Word or PDF output, a result file name and whether this dialog should
 * appear, keeps those choices in the shared IniSettings object, and runs a scan-recognize-export
 * job through the FREngine engine. MyShow builds the form, Load calls Init to copy settings into
 * the controls, and the start button runs Scanning, which calls Save and then scans. Scanning also
 * optionally shows the scanner selection dialog, adds the scanned images to a document, processes
 * it and exports it as DOCX or PDF. Closing the form saves the controls back to the settings
 * again.
 */
using System;
using System.Windows.Forms;
using EngineLoader;
using FREngine;
using VisualComponents;

namespace IxroRix
{
    public partial class TasksForm : Form
    {
        IniSettings iniset;
        /// <summary>
        /// Supplies the Engine that creates the scan manager, the document, the export parameters
        /// and the page synthesis parameters.
        /// </summary>
        EngineLoader.EngineLoader engineLoader;

        /// <summary>
        /// Only stores the references; the settings are read into the controls later, when the Load
        /// event calls Init.
        /// </summary>
        protected TasksForm(EngineLoader.EngineLoader _engineLoader, IniSettings _iniset)
        {
            InitializeComponent();
            iniset = _iniset;
            engineLoader = _engineLoader;
        }

        private void TasksForm_Load(object sender, EventArgs e)
        {
            Init();
        }

        /// <summary>
        /// A stored -1 is treated as Word (0). Any other value outside 0 and 1 leaves both radio
        /// buttons unchecked, and Save would then store 1.
        /// </summary>
        private void Init()
        {
            if (iniset._TasksSelectDocumentTipe == -1)
                iniset._TasksSelectDocumentTipe = 0;

            switch (iniset._TasksSelectDocumentTipe)
            {
                case 0: rWord.Checked = true; rPDF.Checked = false; break;
                case 1: rWord.Checked = false; rPDF.Checked = true; break;
            }
            tbFileName.Text = iniset._TasksDefaultDocumentFileName;
            chbShowOnly.Checked = iniset._TasksShowTasksDialog;
        }

        /// <summary>
        /// Returns false without showing anything when the settings turn the dialog off and
        /// showonly is false. Otherwise it returns true only if the dialog ends with OK, which
        /// Scanning sets after a successful export.
        /// </summary>
        public static bool MyShow(EngineLoader.EngineLoader _engineLoader, IniSettings _iniset, bool dialog = true, bool showonly = false)
        {
            if (_iniset._TasksShowTasksDialog || showonly)
            {
                using (TasksForm tfDialog = new TasksForm(_engineLoader, _iniset))
                {
                    // Overrides the designer's false: the form appears in the taskbar except when
                    // showonly is set.
                    tfDialog.ShowInTaskbar = (showonly) ? false : true;

                    if (tfDialog.ShowDialog() == DialogResult.OK)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Disabling the form blocks further clicks during the blocking scan. The finally block
        /// re-enables it even if Scanning throws, and the exception still propagates.
        /// </summary>
        private void btApplyAndStart_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                Scanning();
            }
            finally
            {
                this.Enabled = true;
            }
        }

        private void TasksForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Any state where Word is unchecked maps to PDF (1). These values are written into the
        /// caller's settings object, so the caller sees them after MyShow returns.
        /// </summary>
        private void Save()
        {
            if (rWord.Checked)
                iniset._TasksSelectDocumentTipe = 0;
            else
                iniset._TasksSelectDocumentTipe = 1;

            iniset._TasksShowTasksDialog = chbShowOnly.Checked;
            iniset._TasksDefaultDocumentFileName = tbFileName.Text;
        }

        /// <summary>
        /// Runs on every close, whether by Cancel or by the OK that Scanning sets. An empty name is
        /// replaced first, so the saved name is never empty.
        /// </summary>
        private void TasksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (tbFileName.Text.Length == 0)
                tbFileName.Text = "scan";
            Save();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Save runs first so that the file name and document type read from iniset below match
        /// what the form shows.
        /// </summary>
        private void Scanning()
        {
            if (tbFileName.Text.Length == 0)
                tbFileName.Text = "scan";
            Save();

            FREngine.ScanManager scanManager = engineLoader.Engine.CreateScanManager();
            VisualComponents.SelectScanerForm.ActualScanerSettings(scanManager, iniset);
            
            if (VisualComponents.SelectScanerForm.Showing(iniset))
            {
                SelectScanerForm Form_ScanerSettings = new SelectScanerForm(scanManager, iniset);
                DialogResult dRes = Form_ScanerSettings.ShowDialog();
                Form_ScanerSettings.Dispose();

                if (dRes != DialogResult.OK) // Если нажали Отмену, то просто выходим
                    return;
            }

            // The stored integer is cast to the interface type. Only the source-specific type
            // copies the stored brightness, resolution and other options onto the selected source;
            // the settings object is read, changed and written back with set_ScanSourceSettings.
            scanManager.ScanOptionsInterfaceType = (FREngine.ScanOptionsInterfaceTypeEnum)iniset._ScandDialogType;
            if (scanManager.ScanOptionsInterfaceType == FREngine.ScanOptionsInterfaceTypeEnum.SIT_ScanSourceSpecific)
            {
                FREngine.ScanSourceSettings ssSetting = scanManager.get_ScanSourceSettings(iniset._ScannerSelect);
                ssSetting.Brightness = iniset._ScanBrightness;
                ssSetting.DuplexMode = iniset._ScanDuplex;
                ssSetting.PaperSize = (FREngine.ScanPaperSizeEnum)iniset._ScanPaperSize;
                ssSetting.PictureMode = (FREngine.ScanPictureModeEnum)iniset._ScanModeColor;
                ssSetting.Resolution = iniset._ScanResolution;
                ssSetting.UseFeeder = iniset._ScanADFPage;
                ssSetting.PauseBetweenPages = iniset._ScanSleepBetweenPage;
                ssSetting.Delay = iniset._ScanSleepSec;

                scanManager.set_ScanSourceSettings(iniset._ScannerSelect, ssSetting);
            }
            // Scanned images go into this directory, which is emptied at the end whether or not
            // any file came back.
            string directory = UtilFunctions.CreateDir("BrirariaScan\\scan");
            FREngine.StringsCollection fileNames = scanManager.Scan(iniset._ScannerSelect, directory, true);
            if (fileNames.Count > 0)
            {
                #region Определяем-создаем документ для сканобразов и синтеза
                // Each scanned file is added as a page, in the order the scan returned them.
                FREngine.FRDocument frDoc = engineLoader.Engine.CreateFRDocument();
                for (int ifile = 0; ifile < fileNames.Count; ifile++)
                {
                    string file = fileNames[ifile];
                    frDoc.AddImageFile(file, null, null);
                }
                #endregion

                string exportFormatProfile = "";
                FREngine.FileExportFormatEnum exportFormat;
                string fileExt = "";
                object exportParams = null;
                FREngine.RTFExportParams rtfParam;
                FREngine.PDFExportParams pdfParam;
                // Type 0 exports DOCX using RTF export parameters; any other value exports PDF
                // using PDF export parameters.
                if (iniset._TasksSelectDocumentTipe == 0)
                {
                    exportFormatProfile = "DocumentConversion_Accuracy";
                    exportFormat = FREngine.FileExportFormatEnum.FEF_DOCX;
                    fileExt = "docx";

                    rtfParam = engineLoader.Engine.CreateRTFExportParams();
                    rtfParam.KeepLines = true;
                    rtfParam.KeepPages = true;
                    rtfParam.PageSynthesisMode = FREngine.RTFPageSynthesisModeEnum.RPSM_AddPictureAndText;
                    rtfParam.PictureFormat = FREngine.ExportPictureFormatEnum.EPF_Auto;
                    rtfParam.PictureJpegQuality = 100;
                    rtfParam.PictureResolution = -1;
                    exportParams = rtfParam;
                }
                else
                {
                    exportFormatProfile = "DocumentArchiving_Accuracy";
                    exportFormat = FREngine.FileExportFormatEnum.FEF_PDF;
                    fileExt = "pdf";
                    pdfParam = engineLoader.Engine.CreatePDFExportParams();
                    pdfParam.MRCMode = FREngine.PDFMRCModeEnum.PDFMM_Always;
                    pdfParam.ResolutionType = FREngine.PDFResolutionTypeEnum.PDFRT_Resolution300;
                    pdfParam.Scenario = FREngine.PDFExportScenarioEnum.PDFES_Archiving;
                    pdfParam.TextExportMode = FREngine.PDFExportModeEnum.PDFEM_ImageWithText;
                    exportParams = pdfParam;
                }
                // The profile is loaded before Process, so it applies to the recognition run
                // below.
                engineLoader.Engine.LoadPredefinedProfile(exportFormatProfile);

                FREngine.SynthesisParamsForPage synthesisParams = engineLoader.Engine.CreateSynthesisParamsForPage();
                synthesisParams.AllowGrayBackgroundColor = true;
                synthesisParams.CorrectDynamicRange = true;
                frDoc.Process(null, synthesisParams, null);

                int cntAttempt = 0;
                // The base name comes from the settings that Save just wrote; cntAttempt is passed
                // by reference to the path builder.
                var resFilePath = UtilFunctions.ResultFilePathName(iniset._TasksDefaultDocumentFileName, fileExt, iniset.addingPath, ref cntAttempt, true);
                frDoc.Export(resFilePath, exportFormat, exportParams);

                // Setting DialogResult closes the modal dialog after this handler returns, so
                // MyShow returns true, and FormClosing saves once more.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            UtilFunctions.DeleteFiles(directory);
        }

    }
}
