/*
 * Runs the main scan-and-recognize window around the OCR engine loaded from finn.ini, with
 * document, image, text and zoom viewers in nested split panes. Open and scan add image files to
 * Document and, when _AutoRecognize is set, send only the new page range to recognition.
 * SaveExportFile writes pages using the choices made in ConvertFormatForm, and InsertFiles passes
 * the adding-path folder to the host through SendData. currentProccess blocks open and scan while
 * busy, and doCancel is what progress callbacks hand back to the engine. Closing saves settings,
 * may offer the handover, then unhooks events and drops the document and synchronizer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FineReaderVisualComponents;
using FREngine;
using EngineLoader;
using System.Threading;
using Briraria.Logging;
using System.Text;
using System.IO;
using IxroRix;
using IxroRix.Properties;

namespace VisualComponents
{
public partial class VisualComponentsForm : Form
    {
    /// <summary>
    /// Owns the engine that scan, export and profile loading create their objects from.
    /// unloadEngine disposes it and sets it to null, so any engine call made after that
    /// dereferences null and throws.
    /// </summary>
    public EngineLoader.EngineLoader engineLoader;

    // Synchronizer responds to setting File.Engine
    public ComponentSynchronizer Synchronizer;

    // Loaded document
    public FRDocument Document;

    /// <summary>
    /// These delegates are kept in fields so that VisualComponentsForm_Closed and CloseDoc can
    /// remove exactly these instances with -=. A new delegate built from the same method could not
    /// be used to unsubscribe these.
    /// </summary>
    private DIFRDocumentEvents_OnPageProcessedEventHandler pageProcessedHandler;
    private DIImageViewerEvents_OnProgressEventHandler imageViewerProgressEventHandler;
    private DIDocumentViewerEvents_OnProgressEventHandler documentViewerProgressEventHandler;

    /// <summary>
    /// Builds a new loader and picks the engine's message language from the current thread's UI
    /// culture. It then applies finn.ini through LoadProfile. Being static, it reads no state of
    /// the form and can be called before the controls exist.
    /// </summary>
    public static EngineLoader.EngineLoader loadEngine()
    {
      
        var tempEngineLoader = new EngineLoader.EngineLoader();
        // Russian engine messages are used only when the UI culture's English name contains
        // "Russian"; every other culture gets English.
        if(  Thread.CurrentThread.CurrentUICulture.EnglishName.IndexOf("Russian")!=-1)
        tempEngineLoader.Engine.MessagesLanguage = MessagesLanguageEnum.ML_Russian;
        else
        {
            tempEngineLoader.Engine.MessagesLanguage = MessagesLanguageEnum.ML_English;
        }
        // GetFinIniFile creates finn.ini with its defaults when the file is missing, so
        // LoadProfile is given a file that exists.
        tempEngineLoader.Engine.LoadProfile(GetFinIniFile());
            return tempEngineLoader;
    }

    /// <summary>
    /// Per-instance settings store. The constructor sets its addingPath and FileName, btScan_Click
    /// reads the scanner values and writes them back, and FormClosing saves it.
    /// </summary>
    private IniSettings iniSettings=new IniSettings();
    /// <summary>
    /// Null means no validator window is open. validateButton_Click sets it and DetachValidatorForm
    /// clears it.
    /// </summary>
    private static ValidatorForm validatorForm = null;

    /// <summary>
    /// Export format catalogue shared by every instance of the form. InitImageTypes and
    /// InitTypesWithoutDepths add entries to it, ConvertFormatForm receives it, and FormClosing
    /// writes it with VariantOptions.Save to the static file name set in the constructor.
    /// </summary>
    private static VariantOptions variantOptions = new VariantOptions();

    /// <summary>
    /// Created in InitializeComponent. The constructor then sets its filter, and openButton_Click
    /// turns on multi-select before each use.
    /// </summary>
    private OpenFileDialog openFileDialog;
    private SaveFileDialog saveFileDialog;

    /// <summary>
    /// ActiveX viewer controls placed by InitializeComponent. enableCommandsAndBasicButtons locks
    /// and unlocks all four of them together.
    /// </summary>
    private AxFineReaderVisualComponents.AxZoomViewer zoomViewer;
    private AxFineReaderVisualComponents.AxDocumentViewer documentViewer;
    private AxFineReaderVisualComponents.AxImageViewer imageViewer;
    private AxFineReaderVisualComponents.AxTextEditor textEditor;

    // Command's cancel indicator
    private bool doCancel;


    /// <summary>
    /// Nested panes: splitContainer1 puts documentViewer beside splitContainer2, which holds
    /// splitContainer3 (image viewer over text editor) beside zoomViewer.
    /// </summary>
    private SplitContainer splitContainer1;
    private SplitContainer splitContainer2;
    private SplitContainer splitContainer3;
 

    /// <summary>
    /// Starts in the No state, and only StartProccess and StopProccess change it. openButton_Click
    /// and btScan_Click return at once unless the state is No.
    /// </summary>
    private ProccessType currentProccess = ProccessType.SetProcces(ProccessType.ProccessEnum.No);


        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem mmFile;
        private System.Windows.Forms.ToolStripMenuItem mfExit;
    private MenuStrip menuStrip1;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private Panel panel1;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButton1;
    private ToolStripButton toolStripButton2;

    private ToolStripButton toolStripButton5;
    private ToolStripMenuItem mmService;
    private ToolStripMenuItem msOptionScaner;
    private ToolStripMenuItem mfScan;
    private ToolStripMenuItem mfOpenImagePdf;
    private ToolStripButton toolStripButton7;
    private ToolStripMenuItem mfSavePages;
    private ToolStripMenuItem mfInsert;
    private ToolStripMenuItem mmRecognize;
    private ToolStripMenuItem mrAllPageRecognize;
    private ToolStripMenuItem mrSelectedPageRecognize;
    private ToolStripMenuItem mrRecognizeAnalize;
    private ToolStripButton toolInsert;
    /// <summary>
    /// Ticks every 30 ms while enabled, as set in InitializeComponent. Its Tick handler body is
    /// empty.
    /// </summary>
    private System.Windows.Forms.Timer move_timer;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripSeparator toolStripMenuItem4;

    /// <summary>
    /// Holds components such as move_timer. Dispose releases it when disposing is true.
    /// </summary>
    private IContainer components = null;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem aboutToolStripMenuItem;
    private ToolStripProgressBar toolStripProgressBar1;
    private ToolStripButton toolTasks;
    private ToolStripMenuItem mfTasks;
    private ToolStripSeparator toolStripSeparator1;
    /// <summary>
    /// Host callback given to the constructor. InsertFiles passes it the adding-path folder. It may
    /// be null, and both places that use it check for that first.
    /// </summary>
    Action<String> SendData;
    /// <summary>
    /// Set from the constructor. Only when true does FormClosing go on to offer handing the files
    /// to the host.
    /// </summary>
    bool _runFromDelo;
    /// <summary>
    /// Checked first in FormClosing. While it is false, closing neither saves settings nor offers
    /// the handover.
    /// </summary>
    bool formload;



    /// <summary>
    /// Set to true after btInsert_Click or Tasks hands files to the host, so FormClosing does not
    /// ask again.
    /// </summary>
    bool filesSent = false;
    public bool FServiceStart = false;



    /// <summary>
    /// Loads the engine, builds the controls, stores the host callback and launch flag, then sets
    /// up the BrirariaScan temp folder and decides where added files and the settings file live. An
    /// empty adding_path or ini_file selects a default location under that temp folder.
    /// </summary>
    public VisualComponentsForm(string adding_path, string ini_file,Action<string> sendData,bool runFromDelo)
    {
        Log.Write("Loading VisualComponentsForm");
        Log.Write("Loading Engine");
        // The engine is loaded before InitializeComponent, ahead of the visual controls.
        engineLoader = loadEngine();
        if (engineLoader != null)
        {
            Log.Write("Engine successfully loaded");
        }
        else
        {
            Log.Write("Engine loading fails");
        }

        // Every control, including openFileDialog, is null until this returns, so the filter
        // assignment at the end of the constructor has to come after it.
        InitializeComponent();

        this.SendData = sendData;
        this._runFromDelo = runFromDelo;

        // All default files go into a BrirariaScan subfolder of the user's temp folder. The folder
        // is created only when it does not exist yet.
        string tempPath = Path.Combine(Path.GetTempPath(), "BrirariaScan");
        if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);
        // VariantOptions.FileName is static, so setting it here also sets where any other instance
        // of the form saves its export options.
        VariantOptions.FileName = Path.Combine(tempPath, "VariantOptions.conf");

        // Only an empty string selects the temp folder. Any other value, including null, is used
        // as given.
        if (adding_path == "")
        {
            // Default folder that collects files for the host. AddingPathIsEmpty and ClearTemp
            // read it, and InsertFiles sends its path.
            iniSettings.addingPath = Path.Combine(tempPath, "addingpath");
            if (!Directory.Exists(iniSettings.addingPath)) Directory.CreateDirectory(iniSettings.addingPath);
        }
        else
        {
            iniSettings.addingPath = adding_path;
        }

        if (ini_file == "")
        {
            iniSettings.FileName = Path.Combine(tempPath, "office.ini");
            // A missing office.ini is created empty so later reads and saves have a file to use.
            if (!File.Exists(iniSettings.FileName)) File.Create(iniSettings.FileName).Close();
        }
        else
        {
            iniSettings.FileName = ini_file;
        }
        Log.Write("Settings filename is: " + iniSettings.FileName);

        // The extensions are joined by semicolons into one filter entry, so the dialog lists every
        // supported image type and PDF together.
        openFileDialog.Filter = "Image Files|*.bmp;*.tif;*.tiff;*.jpg;*.jpeg;*.jp2;*.pdf;*.png";

    }

    

    /// Clean up any resources being used.
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // components stays null if InitializeComponent did not get as far as creating it, so the
        // check avoids a null dereference during disposal.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, applies localized properties from the form's resources, nests the
    /// viewers in split containers, fills the File, Recognize, Service and Help menus and the
    /// toolbar, and attaches handlers. Several items share a handler: mfScan and toolStripButton5
    /// call btScan_Click, mfOpenImagePdf and toolStripButton1 call openButton_Click, mfSavePages
    /// and toolStripButton7 call btAddFiles_Click, and mfInsert and toolInsert call btInsert_Click.
    /// Layout is suspended for the whole build and resumed at the end, so the controls lay out
    /// once.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisualComponentsForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.documentViewer = new AxFineReaderVisualComponents.AxDocumentViewer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.imageViewer = new AxFineReaderVisualComponents.AxImageViewer();
            this.textEditor = new AxFineReaderVisualComponents.AxTextEditor();
            this.zoomViewer = new AxFineReaderVisualComponents.AxZoomViewer();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.mmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mfTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mfScan = new System.Windows.Forms.ToolStripMenuItem();
            this.mfOpenImagePdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mfSavePages = new System.Windows.Forms.ToolStripMenuItem();
            this.mfInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mfExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mmRecognize = new System.Windows.Forms.ToolStripMenuItem();
            this.mrAllPageRecognize = new System.Windows.Forms.ToolStripMenuItem();
            this.mrSelectedPageRecognize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mrRecognizeAnalize = new System.Windows.Forms.ToolStripMenuItem();
            this.mmService = new System.Windows.Forms.ToolStripMenuItem();
            this.msOptionScaner = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolTasks = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolInsert = new System.Windows.Forms.ToolStripButton();
            this.move_timer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentViewer)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomViewer)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.documentViewer);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // documentViewer
            // 
            resources.ApplyResources(this.documentViewer, "documentViewer");
            this.documentViewer.Name = "documentViewer";
            this.documentViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("documentViewer.OcxState")));
            this.documentViewer.OnChar += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnCharEventHandler(this.documentViewer_OnChar);
            this.documentViewer.OnPagesSelectionChanged += new System.EventHandler(this.documentViewer_OnPagesSelectionChanged);
            this.documentViewer.OnActivePageChanged += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangedEventHandler(this.documentViewer_OnActivePageChanged);
            this.documentViewer.OnActivePageChanging += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangingEventHandler(this.documentViewer_OnActivePageChanging);
            this.documentViewer.OnTextEditorModeChange += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnTextEditorModeChangeEventHandler(this.documentViewer_OnTextEditorModeChange);
            this.documentViewer.OnDocumentChanged += new AxFineReaderVisualComponents.DIDocumentViewerEvents_OnDocumentChangedEventHandler(this.documentViewer_OnDocumentChanged);
            this.documentViewer.DockChanged += new System.EventHandler(this.documentViewer_DockChanged);
            this.documentViewer.LocationChanged += new System.EventHandler(this.documentViewer_LocationChanged);
            this.documentViewer.MarginChanged += new System.EventHandler(this.documentViewer_MarginChanged);
            this.documentViewer.RegionChanged += new System.EventHandler(this.documentViewer_RegionChanged);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.zoomViewer);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.Panel1.Controls.Add(this.imageViewer);
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            this.splitContainer3.Panel2.Controls.Add(this.textEditor);
            // 
            // imageViewer
            // 
            resources.ApplyResources(this.imageViewer, "imageViewer");
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("imageViewer.OcxState")));
            // 
            // textEditor
            // 
            resources.ApplyResources(this.textEditor, "textEditor");
            this.textEditor.Name = "textEditor";
            this.textEditor.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("textEditor.OcxState")));
            // 
            // zoomViewer
            // 
            resources.ApplyResources(this.zoomViewer, "zoomViewer");
            this.zoomViewer.Name = "zoomViewer";
            this.zoomViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("zoomViewer.OcxState")));
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            // 
            // mmFile
            // 
            resources.ApplyResources(this.mmFile, "mmFile");
            this.mmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mfTasks,
            this.toolStripSeparator1,
            this.mfScan,
            this.mfOpenImagePdf,
            this.toolStripMenuItem2,
            this.mfSavePages,
            this.mfInsert,
            this.toolStripMenuItem3,
            this.mfExit});
            this.mmFile.Name = "mmFile";
            // 
            // mfTasks
            // 
            resources.ApplyResources(this.mfTasks, "mfTasks");
            this.mfTasks.Name = "mfTasks";
            this.mfTasks.Click += new System.EventHandler(this.mfTasks_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // mfScan
            // 
            resources.ApplyResources(this.mfScan, "mfScan");
            this.mfScan.Name = "mfScan";
            this.mfScan.Click += new System.EventHandler(this.btScan_Click);
            // 
            // mfOpenImagePdf
            // 
            resources.ApplyResources(this.mfOpenImagePdf, "mfOpenImagePdf");
            this.mfOpenImagePdf.Name = "mfOpenImagePdf";
            this.mfOpenImagePdf.Click += new System.EventHandler(this.openButton_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // mfSavePages
            // 
            resources.ApplyResources(this.mfSavePages, "mfSavePages");
            this.mfSavePages.Name = "mfSavePages";
            this.mfSavePages.Click += new System.EventHandler(this.btAddFiles_Click);
            // 
            // mfInsert
            // 
            resources.ApplyResources(this.mfInsert, "mfInsert");
            this.mfInsert.Name = "mfInsert";
            this.mfInsert.Click += new System.EventHandler(this.btInsert_Click);
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // mfExit
            // 
            resources.ApplyResources(this.mfExit, "mfExit");
            this.mfExit.Name = "mfExit";
            this.mfExit.Click += new System.EventHandler(this.btAppClose);
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmFile,
            this.mmRecognize,
            this.mmService,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // mmRecognize
            // 
            resources.ApplyResources(this.mmRecognize, "mmRecognize");
            this.mmRecognize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mrAllPageRecognize,
            this.mrSelectedPageRecognize,
            this.toolStripMenuItem4,
            this.mrRecognizeAnalize});
            this.mmRecognize.Name = "mmRecognize";
            this.mmRecognize.Click += new System.EventHandler(this.mmRecognize_Click);
            // 
            // mrAllPageRecognize
            // 
            resources.ApplyResources(this.mrAllPageRecognize, "mrAllPageRecognize");
            this.mrAllPageRecognize.Name = "mrAllPageRecognize";
            this.mrAllPageRecognize.Click += new System.EventHandler(this.mmAllPageRecognize_Click);
            // 
            // mrSelectedPageRecognize
            // 
            resources.ApplyResources(this.mrSelectedPageRecognize, "mrSelectedPageRecognize");
            this.mrSelectedPageRecognize.Name = "mrSelectedPageRecognize";
            this.mrSelectedPageRecognize.Click += new System.EventHandler(this.mmSelectedPageRecognize_Click);
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // mrRecognizeAnalize
            // 
            resources.ApplyResources(this.mrRecognizeAnalize, "mrRecognizeAnalize");
            this.mrRecognizeAnalize.Name = "mrRecognizeAnalize";
            this.mrRecognizeAnalize.Click += new System.EventHandler(this.validateButton_Click);
            // 
            // mmService
            // 
            resources.ApplyResources(this.mmService, "mmService");
            this.mmService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msOptionScaner});
            this.mmService.Name = "mmService";
            // 
            // msOptionScaner
            // 
            resources.ApplyResources(this.msOptionScaner, "msOptionScaner");
            this.msOptionScaner.Name = "msOptionScaner";
            this.msOptionScaner.Click += new System.EventHandler(this.mmOptionScaner_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Name = "panel1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolTasks,
            this.toolStripButton1,
            this.toolStripButton5,
            this.toolStripButton2,
            this.toolStripButton7,
            this.toolInsert});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolTasks
            // 
            resources.ApplyResources(this.toolTasks, "toolTasks");
            this.toolTasks.Image = global::IxroRix.Properties.Resources.действия;
            this.toolTasks.Name = "toolTasks";
            this.toolTasks.Click += new System.EventHandler(this.toolTasks_Click);
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Image = global::IxroRix.Properties.Resources.открыть;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.openButton_Click);
            // 
            // toolStripButton5
            // 
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Image = global::IxroRix.Properties.Resources.сканировать;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Click += new System.EventHandler(this.btScan_Click);
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Image = global::IxroRix.Properties.Resources.распознать;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.recognizeButton_Click);
            // 
            // toolStripButton7
            // 
            resources.ApplyResources(this.toolStripButton7, "toolStripButton7");
            this.toolStripButton7.Image = global::IxroRix.Properties.Resources.сохранить;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Click += new System.EventHandler(this.btAddFiles_Click);
            // 
            // toolInsert
            // 
            resources.ApplyResources(this.toolInsert, "toolInsert");
            this.toolInsert.Image = global::IxroRix.Properties.Resources.прикрепить;
            this.toolInsert.Name = "toolInsert";
            this.toolInsert.Click += new System.EventHandler(this.btInsert_Click);
            // 
            // move_timer
            // 
            this.move_timer.Interval = 30;
            this.move_timer.Tick += new System.EventHandler(this.move_timer_Tick);
            // 
            // VisualComponentsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "VisualComponentsForm";
            this.Activated += new System.EventHandler(this.VisualComponentsForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualComponentsForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VisualComponentsForm_Closed);
            this.Load += new System.EventHandler(this.VisualComponentsForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualComponentsForm_Paint);
            this.Move += new System.EventHandler(this.VisualComponentsForm_Move);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.documentViewer)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomViewer)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    /// <summary>
    /// Returns the path of finn.ini in the executable's folder, creating the file with defaults on
    /// first use. The same file is applied to the engine by loadEngine and loadProfile and read by
    /// SaveExportFile for TextExportMode.
    /// </summary>
    public static  string GetFinIniFile()
    {
        string fin_ini_file = System.IO.Path.Combine(Application.StartupPath, "finn.ini");
        // finn.ini is created with these three defaults only when missing. An existing file is
        // never changed here.
        if(!System.IO.File.Exists(fin_ini_file))
        {
            // File.Create returns an open stream, and Close releases it so the profile writes
            // below can open the file.
            System.IO.File.Create(fin_ini_file).Close();
            SystemFunctions.WritePrivateProfileString("RTFExportParams", "PageSynthesisMode", "PSM_RTFExactCopy", fin_ini_file);
            SystemFunctions.WritePrivateProfileString("RecognizerParams", "TextLanguage", "Mixed", fin_ini_file);
            SystemFunctions.WritePrivateProfileString("PageProcessingParams", "DetectOrientation", "TRUE", fin_ini_file);
        }
        return fin_ini_file;
    }
    /// <summary>
    /// Resets the engine to its Default predefined profile, then applies finn.ini on top of it.
    /// Errors are logged and shown as a warning, and the caller goes on with whatever profile the
    /// engine holds at that point.
    /// </summary>
    private void loadProfile()
    {
        try
        {
            engineLoader.Engine.LoadPredefinedProfile("Default");
            engineLoader.Engine.LoadProfile(GetFinIniFile());
        }
        catch (Exception exc)
        {
            Log.WriteException(exc);
            MessageBox.Show(exc.Message, Resources.WarningMB);
        }
    }

    private void unloadEngine()
    {
        // The loader is nulled after disposal, so a second call does nothing.
        if (engineLoader != null)
        {
            engineLoader.Dispose();
            engineLoader = null;
        }
    }

    /// <summary>
    /// Adds the files in the order given. A failure ends the loop, so files after the failing one
    /// are not added, while those added before it stay in the document.
    /// </summary>
    private void openImage(string[] fileNames)
    {
        try
        {
            for (int i = 0; i < fileNames.Length; i++)
            {
                Document.AddImageFile(fileNames[i], null, null);
            }
        }
        catch (Exception e)
        {
            Log.WriteException(e);
            showError(e);
        }
    }

    private void openButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Opening is ignored while a scan, recognition or other process is running.
            if (currentProccess.TypeCurrentProcess != ProccessType.ProccessEnum.No) return;

            openFileDialog.Multiselect = true;
            openFileDialog.Title = Resources.OpenDialogName;
            DialogResult res = openFileDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                // The count is captured before opening so only the added files are
                // auto-recognized. With 4 pages and 3 files, RecognizeIndexPages(4, 7) is called.
                int n = Document.Pages.Count;

                // doCancel is cleared so that a cancel raised earlier, for example by CloseDoc,
                // does not make viewers_onProgress stop this new load.
                doCancel = false;
                // The viewers are locked while the files load and unlocked afterwards.
                // enableCommandsAndBasicButtons only affects them when the document already has
                // pages.
                enableCommandsAndBasicButtons(false);
                openImage(openFileDialog.FileNames);
                enableCommandsAndBasicButtons(true);
                if (iniSettings._AutoRecognize) RecognizeIndexPages(n, Document.Pages.Count);
            }
        }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }
    }

    /// <summary>
    /// Toolbar recognize button. It behaves like the all-pages menu item and passes true to
    /// AllPageRecognize.
    /// </summary>
    private void recognizeButton_Click(object sender, EventArgs e)
    {
        AllPageRecognize(true);

    }

    /// <summary>
    /// Opens the spell-checking validator only when a document with pages exists and at least one
    /// page has been recognized. GetSelectedPages(true) returns every page, so the selection in the
    /// viewer does not matter here.
    /// </summary>
    private void validateButton_Click(object sender, EventArgs e)
    {
        if (NoDocumentNoPages()) { 
            return;
        }
        if(NoRecognizedPages(GetSelectedPages(true)))
        {
            MessageBox.Show(this, Resources.NoOneRecognizePages, Resources.WarningMB);
            return;
        }
        try
            {
                // validatorForm is static, so at most one validator exists across all instances of
                // this form. A new one is made only after DetachValidatorForm clears it.
                if (validatorForm == null)
                {
                    validatorForm = new ValidatorForm(this);
                    validatorForm.Owner = this;                   // Set owner form
                    // The validator is attached to the synchronizer before spell checking starts.
                    Synchronizer.TextValidator = validatorForm.TextValidator.GetOcx();  // Set control
                validatorForm.Show();                             // Show form
                    validatorForm.TextValidator.Spell(null);          // Run spell checking for all object
                }
            }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }
    }

    /// <summary>
    /// Undoes what validateButton_Click set up: the synchronizer drops the validator control and
    /// the static slot becomes free.
    /// </summary>
    public void DetachValidatorForm()
    {
        // Detach from current control     
        Synchronizer.TextValidator = null;
        // Clearing the static reference lets the next validation click open a new validator.
        validatorForm = null;
    }

    /// <summary>
    /// Collects the indexes of pages whose structure is out of date and asks the document to
    /// rebuild them with the synchronizer's document synthesis params. For example, if pages 0 and
    /// 2 of 3 are out of date, the collection holds {0, 2}.
    /// </summary>
    private void synthesizeIfNeed()
    {
        try
        {
            LongsCollection synthesizePages = engineLoader.Engine.CreateLongsCollection();
            for (int i = 0; i < Document.Pages.Count; ++i)
            {
                if (Document.Pages[i].PageStructureOutOfDate) synthesizePages.Add(i);
            }
            // Synthesis also runs with an empty index list when only the document-level structure
            // is out of date.
            if (synthesizePages.Count > 0 || Document.DocumentStructureOutOfDate)
            {
                Document.SynthesizePages(synthesizePages, Synchronizer.ProcessingParams.SynthesisParamsForDocument);
            }
        }
        catch (Exception e)
        {
            Log.WriteException(e);
            showError(e);
        }
    }

    private void VisualComponentsForm_Closed(object sender, EventArgs e)
    {
        // doCancel is set first, so any engine progress callback still running returns cancel.
        doCancel = true;

        try
        {
            // Unsubscribe from events
            Synchronizer.ImageViewer.OnProgress -= imageViewerProgressEventHandler;
            imageViewerProgressEventHandler = null;
            // Handlers are removed before the references are dropped, so the viewers and document
            // stop calling into a closed form.
            Synchronizer.DocumentViewer.OnProgress -= documentViewerProgressEventHandler;
            documentViewerProgressEventHandler = null;
            // Document may already be null after CloseDoc, so the page handler is removed only
            // while a document is present.
            if (Document != null)
            {
                Document.OnPageProcessed -= pageProcessedHandler;
                pageProcessedHandler = null;
                Document = null;
            }
        }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }

        // Detach Components
        Synchronizer = null;

        GC.Collect(); GC.WaitForPendingFinalizers(); GC.Collect(); GC.WaitForPendingFinalizers();    // Second collection collects derefferenced objects in finalizers of first collection
    }

    // Close document
    private void CloseDoc()
    {
        // Raising doCancel stops any running processing before the document is released.
        doCancel = true;

        try
        {
            if (Document != null)
            {

                Document.OnPageProcessed -= pageProcessedHandler;
                pageProcessedHandler = null;
                Document = null;
                // The synchronizer is cleared as well, so it no longer holds the released
                // document.
                Synchronizer.Document = null;
            }



            // Disable buttons which depend on text editor
            enableButtonsForTextEditor(false);


        }
        catch (Exception ex)
        {
            // Errors here are only logged, not shown to the user.
            Log.WriteException(ex);
        }
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        ClearDocument();
    }

    /// <summary>
    /// CloseDoc releases the current document and raises doCancel; CreateDocument is then called.
    /// </summary>
    private void ClearDocument()
    {
        CloseDoc();

        // The old document must be detached from the synchronizer before a new one is created.
        CreateDocument();
    }

    private void enableCommandsAndBasicButtons(bool enable)
    {
        // The controls cannot be touched before the window handle exists, so any call during
        // construction does nothing.
        if (!IsHandleCreated) return;

        try
        {
            // Viewers are locked or unlocked only when the document has at least one page.
            if (Document != null && Document.Pages != null && Document.Pages.Count > 0)
            {
                // Locked is the inverse of enable. Passing false locks all four viewers while a
                // command runs.
                imageViewer.Locked = !enable;
                documentViewer.Locked = !enable;
                textEditor.Locked = !enable;
                zoomViewer.Locked = !enable;
            }
        }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }
    }

    /// <summary>
    /// Turns the whole menu strip and toolbar on or off as a unit. StartProccess and CloseDoc pass
    /// false, while StopProccess and the page-synthesized handler pass true.
    /// </summary>
    private void enableButtonsForTextEditor(bool enable)
    {
        if (!IsHandleCreated) return;

        menuStrip1.Enabled = enable;

        toolStrip1.Enabled = enable;

        // The status label and progress bar are visible exactly when the menu and toolbar are
        // disabled.
        toolStripStatusLabel1.Visible = !enable;
        toolStripProgressBar1.Visible = !enable;
    }

    /// <summary>
    /// Viewer progress callback. The percentage is ignored and the current doCancel is handed back,
    /// so setting doCancel to true asks a running viewer operation to stop.
    /// </summary>
    private void viewers_onProgress(int percentage, out bool cancel)
    {
        cancel = doCancel;
    }

    /// <summary>
    /// Subscribed through pageProcessedHandler. It is called for each page stage, but only the
    /// synthesized stage changes the UI.
    /// </summary>
    private void document_pageProcessedHandler(FRDocument sender, int index, PageProcessingStageEnum stage)
    {
        try
        {
            // Menus come back after a page reaches the synthesized stage. Earlier stages leave
            // them disabled.
            if (stage == PageProcessingStageEnum.PPS_Synthesized)
            {
                enableButtonsForTextEditor(true);
            }
        }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }
    }

    private void document_OnProgress(FRDocument sender, int Percentage, ref bool cancel)
    {

        try
        {
            // Worked case: 40 sets the bar to 40 and pumps messages, while 100 ends the busy state
            // through StopProccess.
            if (Percentage != 100)
            {

                SetProgress(Percentage);
                // Processing runs on the UI thread, so pumping messages here is what lets the
                // progress bar repaint and the menus respond while pages are processed.
                Application.DoEvents();
            }
            else
            {
                // At 100 percent the form leaves the busy state. StopProccess re-enables the
                // menus and toolbar and resets the progress bar to 0.
                cancel = true;
                StopProccess();
            }
        }
        catch (Exception ex)
        {
            // Errors from the progress update are shown but not logged.
            showError(ex);
        }
        // The final assignment decides what the engine receives. cancel always leaves this method
        // equal to doCancel, whatever the branches above set it to.
        cancel = doCancel;
    }

    /// <summary>
    /// Disposes the engine when the application exits. unloadEngine does nothing on a second call.
    /// </summary>
    private void application_onExit(object sender, EventArgs e)
    {
        try
        {
            unloadEngine();
        }
        catch (Exception ex)
        {
            Log.WriteException(ex);
            showError(ex);
        }
    }

    private void showError(Exception error)
    {
        // Before the handle exists, the message uses the warning caption instead of the form
        // title.
        if (IsHandleCreated)
        {
            // With a handle, the form's title becomes the caption and an error icon is shown.
            MessageBox.Show(this, error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
            MessageBox.Show(this, error.Message, Resources.WarningMB);
        }
    }

    /// <summary>
    /// Scans through a chosen scanner. It picks the device, asking only when
    /// SelectScanerForm.Showing says so, then applies the stored settings with fallbacks and scans
    /// into a temp folder. It saves the settings as the scanner left them, adds the images as pages
    /// and can auto-recognize the new ones.
    /// </summary>
    private void btScan_Click(object sender, EventArgs e)
    {
        try
        {
            if (currentProccess.TypeCurrentProcess != ProccessType.ProccessEnum.No) return;

            // A new scan manager is made on each click, and its device settings are read and
            // written through get_ScanSourceSettings and set_ScanSourceSettings.
            ScanManager scanManager = engineLoader.Engine.CreateScanManager();
            SelectScanerForm.ActualScanerSettings(scanManager, iniSettings);
            if (SelectScanerForm.Showing(iniSettings))
            {
                // using disposes the dialog as soon as it closes, whatever its result.
                using (SelectScanerForm ssf = new SelectScanerForm(scanManager, iniSettings))
                    if (ssf.ShowDialog() != DialogResult.OK) return;
                // If the dialog is cancelled or no scanner is chosen, the method returns before
                // any scan.
                if (iniSettings._ScannerSelect.Length == 0) return;
            }
            // When the dialog was not shown, the stored device name is used as it is.
            string deviceName = iniSettings._ScannerSelect;

            // Stored values are checked before being cast. An unknown number falls back to the
            // wizard interface, and the picture mode and paper size below fall back the same way.
            if (Enum.IsDefined(typeof(ScanOptionsInterfaceTypeEnum), iniSettings._ScandDialogType))
            {
                scanManager.ScanOptionsInterfaceType = (ScanOptionsInterfaceTypeEnum)iniSettings._ScandDialogType;
            }
            else
            {
                scanManager.ScanOptionsInterfaceType = ScanOptionsInterfaceTypeEnum.SOIT_Wizard;
            }

            // The settings are fetched for the chosen device, changed below, and written back
            // before the scan starts.
            ScanSourceSettings settings = scanManager.get_ScanSourceSettings(deviceName);

            if (Enum.IsDefined(typeof(ScanPictureModeEnum), iniSettings._PictureMode))
            {
                settings.PictureMode = (ScanPictureModeEnum)iniSettings._PictureMode;
            }
            else
            {
                settings.PictureMode = ScanPictureModeEnum.SPM_TextColor;
            }

            // A stored -1 means no value was saved. Resolution then defaults to 300 and brightness
            // to 50.
            if (iniSettings._Resolution != -1)
            {
                settings.Resolution = iniSettings._Resolution;
            }
            else
            {
                settings.Resolution = 300;
            }

            if (iniSettings._Brightness != -1)
            {
                settings.Brightness = iniSettings._Brightness;
            }
            else
            {
                settings.Brightness = 50;
            }

            if (Enum.IsDefined(typeof(ScanPaperSizeEnum), iniSettings._PaperSize))
            {
                settings.PaperSize = (ScanPaperSizeEnum)iniSettings._PaperSize;
            }
            else
            {
                settings.PaperSize = ScanPaperSizeEnum.SPS_Auto;
            }
            scanManager.set_ScanSourceSettings(deviceName, settings);


            // The scanner writes its images into this folder, which is emptied again after the
            // pages are added.
            string dirToSave = UtilFunctions.CreateDir(@"BrirariaScan\scan");

            // The returned collection names the image files written to dirToSave. They are added
            // as pages below, in the order returned.
            StringsCollection fileNames = scanManager.Scan(deviceName, dirToSave, true);

            // The settings are read back after the scan so that values changed in the scanner's
            // own interface are saved for the next scan.
            settings = scanManager.get_ScanSourceSettings(deviceName);
            iniSettings._PictureMode = (int)settings.PictureMode;
            iniSettings._Resolution = settings.Resolution;
            iniSettings._Brightness = settings.Brightness;
            iniSettings._PaperSize = (int)settings.PaperSize;

            // The page count is taken before adding, so auto-recognition covers only the new
            // pages. For example, with 3 existing pages and 2 scanned, pages 3 to 5 are passed.
            int n = Document.Pages.Count;
            for (int i = 0; i < fileNames.Count; ++i)
            {
                string file = fileNames[i];
                Document.AddImageFile(file, null, null);
            }
            if (Document.Pages.Count > 0 && iniSettings._AutoRecognize)
            {
                RecognizeIndexPages(n, Document.Pages.Count);
            }
            UtilFunctions.DeleteFiles(dirToSave);

        }
        catch (Exception en)
        {
            Log.WriteException(en);
            MessageBox.Show(en.Message, Resources.WarningMB, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }


    }

    private void VisualComponentsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // If the form never finished loading, closing saves nothing and offers no attachment.
        if (!formload) return;

        // Settings are written before the host prompt, so they are kept even if closing is later
        // cancelled.
        VariantOptions.Save(variantOptions);
        iniSettings.Save();
        // Only a launch from the host gets the attachment prompt; a standalone run just saves
        // settings.
        if (!_runFromDelo) return;
        // filesSent is set once files have been handed over, so the user is not asked a second time.
        if (!filesSent)
        {
            // The prompt appears only when the adding path holds files.
            if (SendData != null && !AddingPathIsEmpty() && MessageBox.Show(this, Resources.AttachesSaveFiles, Resources.WarningMB, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    InsertFiles();
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                    MessageBox.Show(this, ex.Message);
                    // If the handover fails, closing is cancelled so the user can try again.
                    e.Cancel = true;
                }
            }

        }
    }

    /// <summary>
    /// Asks for the output format in ConvertFormatForm, then writes the chosen pages. A document
    /// format (fileExportFormat) and an image format (imageFormat) are handled in two independent
    /// passes. Every output path comes from UtilFunctions.ResultFilePathName.
    /// </summary>
    private void SaveExportFile()
    {
        if (NoDocumentNoPages()) return;
        var formConvertFormat = new ConvertFormatForm(iniSettings, variantOptions);
        if (formConvertFormat.ShowDialog() == DialogResult.OK)
        {
            // The profile is reset to Default and finn.ini is applied again before every export,
            // so the export runs with those settings and not with whatever the engine held before.
            loadProfile();

            // num is passed by ref to every ResultFilePathName call in both export passes, so all
            // files named in one save share a single counter.
            int num = 0;
            // The flag is inverted on purpose: when _selectedPages is false, every page is taken.
            // Otherwise only the pages selected in the document viewer are used.
            List<FRPage> pages = GetSelectedPages(!iniSettings._selectedPages);

            try
            {
                if (iniSettings.fileExportFormat.HasValue)
                {

                    if (variantOptions.curImageOpt.EType == VariantOptions.ExportType.text || variantOptions.curImageOpt.EType == VariantOptions.ExportType.pdf)
                    {
                        // 500 characters is the buffer handed to GetPrivateProfileString, so a
                        // longer value would be cut to that size.
                        StringBuilder _iniKeyValue = new StringBuilder(500);
                        // When the key is missing, the given default is returned. That default
                        // never equals PEM_ImageOnly, so a PDF export then requires recognized
                        // pages.
                        SystemFunctions.GetPrivateProfileString("PDFExportParams", "TextExportMode", "", _iniKeyValue, (uint)_iniKeyValue.Capacity, GetFinIniFile());
                        // Text and PDF exports need recognized pages. The only exception is a PDF
                        // export when finn.ini sets TextExportMode to PEM_ImageOnly. If any page
                        // in the list has no sections, the export stops here.
                        if (variantOptions.curImageOpt.EType != VariantOptions.ExportType.pdf || _iniKeyValue.ToString() != "PEM_ImageOnly")
                        {
                            if (HasUnrecognizedPages(pages))
                            {
                                MessageBox.Show(this, Resources.RecPreviouslySavedPages, Resources.WarningMB);
                                return;
                            }
                        }
                    }
                    // Without selected pages the whole document becomes one file. With selected
                    // pages, each page is written to its own file.
                    if (!iniSettings._selectedPages)
                    {
                        string resultFile = UtilFunctions.ResultFilePathName(iniSettings, ref num, true);
                        object exportParams = null;
                        // Only the PDF formats get an export params object, with MRC mode set to
                        // always. Every other format passes null and uses the engine's defaults.
                        var format = iniSettings.fileExportFormat.Value;
                        if (format == FileExportFormatEnum.FEF_PDF || format == FileExportFormatEnum.FEF_PDFImageOnly)
                        {
                            var pdfParams = engineLoader.Engine.CreatePDFExportParams();
                            pdfParams.MRCMode = PDFMRCModeEnum.MRCM_Always;
                            exportParams = pdfParams;
                        }
                        Document.Export(resultFile, iniSettings.fileExportFormat.Value, exportParams);
                    }
                    else
                    {
                        // Each page gets its own counter-based name, so three selected pages
                        // produce three files.
                        foreach (FRPage page in pages)
                        {
                            string file = UtilFunctions.ResultFilePathName(iniSettings, ref num, true);
                            // null params here, so the MRC setting above applies only to the
                            // whole-document export.
                            page.Export(file, iniSettings.fileExportFormat.Value, null);
                        }
                    }
                }
                // This runs independently of the format export above. When both formats have
                // values, one save produces both kinds of file.
                if (iniSettings.imageFormat.HasValue)
                {
                    // Only Tiff with _multiImage set goes into one multipage file. Every other
                    // image format gets one file per page.
                    if (iniSettings._multiImage && variantOptions.curImageOpt.id == "Tiff")
                    {
                        string fileName = UtilFunctions.ResultFilePathName(iniSettings, ref num, true);
                        // One writer receives each page's color image in list order, and the
                        // result is a single file named once from the counter.
                        MultipageImageWriter miw = engineLoader.Engine.CreateMultipageImageWriter(fileName, iniSettings.imageFormat.Value);
                        foreach (FRPage page in pages)
                        {
                            miw.AddPage(page.ImageDocument.ColorImage);
                        }
                        // No close call is made on the writer. The reference is dropped, a full
                        // collection forced and the finalizers awaited, so the runtime releases the
                        // COM object that holds the multipage file before the save goes on.
                        miw = null; // close writing
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    else
                    {
                        foreach (FRPage page in pages)
                        {
                            string file = UtilFunctions.ResultFilePathName(iniSettings, ref num, true);
                            Document.Application.CreatePrepareImageMode();
                            // Each page's color image is written with a new image modification
                            // object created for that call and no further params.
                            page.ImageDocument.ColorImage.WriteToFile(file, iniSettings.imageFormat.Value, engineLoader.Engine.CreateImageModification(), null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBox.Show(this, ex.Message, Resources.WarningMB);
            }
        }
    }

    private void btInsert_Click(object sender, EventArgs e)
    {
        // The host is called only when the adding path holds at least one file.
        if (AddingPathIsEmpty())
        {
            MessageBox.Show(Resources.NoFiles, Resources.WarningMB, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        InsertFiles();
        toolInsert.Enabled = false;
        // This marks the files as sent, so closing does not offer them again.
        filesSent = true;
        // The form closes only when _CloseFR is exactly "yes".
        if (iniSettings._CloseFR =="yes")
        Close();
    }

    private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    /// <summary>
    /// Both the save menu item and the save toolbar button land here.
    /// </summary>
    private void btAddFiles_Click(object sender, EventArgs e)
    {
        SaveExportFile();
    }

    /// <summary>
    /// Fills variantOptions with the raster image formats and the depths and compressions each one
    /// offers. Lists are built once and cloned where a format needs a different set.
    /// </summary>
    private void InitImageTypes()
    {
        // width: Rgb,Mono,Gray ,compress : None,Packbits
        var depthCollection = new List<ImageOption.DepthOption>();
        // null as the third argument gives these depths no compression list. Tiff later assigns
        // lists to the depths in its own cloned list.
        depthCollection.Add(new ImageOption.DepthOption("Bw", "Bw", null));
        depthCollection.Add(new ImageOption.DepthOption("Gray", "Gray", null));
        depthCollection.Add(new ImageOption.DepthOption("Color", "Color", null));
        var compresOptionCollection = new List<ImageOption.DepthOption.CompressOption>();
        // Base list of two compressions, used only as the source for the Tiff clones below.
        compresOptionCollection.Add(new ImageOption.DepthOption.CompressOption("Uncompressed", "Uncompressed"));
        compresOptionCollection.Add(new ImageOption.DepthOption.CompressOption("Packbits", "Packbits"));
        // Bmp, Dcx, Pcx and Png all hold the same depthCollection instance, so a change to one
        // format's depths shows up in all of them.
        variantOptions.Add(new ImageOption("Bmp", "Bmp", "bmp", VariantOptions.ExportType.image, depthCollection));
        variantOptions.Add(new ImageOption("Dcx", "Dcx", "dcx", VariantOptions.ExportType.image,  depthCollection));
        // ------------ jpeg ( Bpp=8 only)
        var depthJCollectionJ = ImageOption.DepthOption.CloneList(depthCollection);
        // Jpeg and Jpeg2k share this clone, which has only Gray and Color depths.
        depthJCollectionJ.RemoveAll(delegate (ImageOption.DepthOption op) { return op.id == "Bw"; });
        variantOptions.Add(new ImageOption("Jpeg", "Jpeg", "jpg", VariantOptions.ExportType.image, depthJCollectionJ));
        // ------------ pcx
        variantOptions.Add(new ImageOption("Pcx", "Pcx", "pcx", VariantOptions.ExportType.image,  depthCollection));
        // ------------ png
        variantOptions.Add(new ImageOption("Png", "Png", "png", VariantOptions.ExportType.image, depthCollection));
        // ------------ tiff
        var depthTCollection = ImageOption.DepthOption.CloneList(depthCollection);
        // The Bw-named list holds the base two plus LZW and Zip, four entries in all. It serves
        // only as the source of the two clones below.
        var compresOptionCollectionTBw = ImageOption.DepthOption.CompressOption.CloneList(compresOptionCollection);
        compresOptionCollectionTBw.Add(new ImageOption.DepthOption.CompressOption("LZW", "LZW"));
        compresOptionCollectionTBw.Add(new ImageOption.DepthOption.CompressOption("Zip", "Zip"));
        // The RGB-named list starts from those four and adds three CCITT modes, and it is the list
        // assigned to the Bw depth.
        var compresOptionCollectionTRGB = ImageOption.DepthOption.CompressOption.CloneList(compresOptionCollectionTBw);
        compresOptionCollectionTRGB.Add(new ImageOption.DepthOption.CompressOption("CcittGroup3", "CcittGroup3"));
        compresOptionCollectionTRGB.Add(new ImageOption.DepthOption.CompressOption("CcittGroup3Fax", "CcittGroup3Fax"));
        compresOptionCollectionTRGB.Add(new ImageOption.DepthOption.CompressOption("CcittGroup4", "CcittGroup4"));
        // The Tiff Bw depth gets 7 compressions: Uncompressed, Packbits, LZW, Zip, CcittGroup3,
        // CcittGroup3Fax and CcittGroup4.
        depthTCollection.Find(delegate (ImageOption.DepthOption op) { return op.id == "Bw"; }).Compres = compresOptionCollectionTRGB;
        var compresOptionCollectionT2 = ImageOption.DepthOption.CompressOption.CloneList(compresOptionCollectionTBw);
        compresOptionCollectionT2.Add(new ImageOption.DepthOption.CompressOption("JpegJfif", "JpegJfif"));
        compresOptionCollectionT2.Add(new ImageOption.DepthOption.CompressOption("ABBYYLossless", "ABBYYLossless"));
        // Gray and Color receive the same list instance with 6 compressions, the base four plus
        // JpegJfif and ABBYYLossless. Editing one edits the other.
        depthTCollection.Find(delegate (ImageOption.DepthOption op) { return op.id == "Gray"; }).Compres = 
        depthTCollection.Find(delegate (ImageOption.DepthOption op) { return op.id == "Color"; }).Compres = compresOptionCollectionT2;
        variantOptions.Add(new ImageOption("Tiff", "Tiff", "tif", VariantOptions.ExportType.image,  depthTCollection));
        //----------------------  JPEG 2000
        variantOptions.Add(new ImageOption("Jpeg2k", "Jpeg2k", "jp2", VariantOptions.ExportType.image, depthJCollectionJ));
    }

    /// <summary>
    /// Adds the formats that carry no depth list: JBIG2 as an image type, PDF as the pdf type and
    /// the rest as text types. SaveExportFile checks these types to decide whether recognized pages
    /// are needed.
    /// </summary>
    private void InitTypesWithoutDepths()
    {
        // InitImageTypes must run first. Without a "Bmp" entry, Find returns null and this line
        // throws.
        var depths = variantOptions.imgOpts.Find(delegate (ImageOption op) { return op.id == "Bmp"; }).MultyColorDepth;
        // --------------------- JBIG2( формат  файла 1 bpp) на запись слишком дорого. Если входная картинка 1bpp, записывает. Больше нам нечего
        variantOptions.Add(new ImageOption("JBIG2", "JBIG2", "jbg", VariantOptions.ExportType.image,null));
        // -------- PDF
        variantOptions.Add(new ImageOption("PDF", "PDF", "pdf", VariantOptions.ExportType.pdf,null));
        // ------------rtf
        variantOptions.Add(new ImageOption("RTF", "RTF", "rtf", VariantOptions.ExportType.text,null));
        // -------html, htm
        variantOptions.Add(new ImageOption("HTML", "HTML", "htm", VariantOptions.ExportType.text,null));
        // ------------xls
        variantOptions.Add(new ImageOption("XLS", "XLS", "xls", VariantOptions.ExportType.text,null));
        // -------------txt
        variantOptions.Add(new ImageOption("Text", "Text", "txt", VariantOptions.ExportType.text,null));
        // -----------xml
        variantOptions.Add(new ImageOption("XML", "XML", "xml", VariantOptions.ExportType.text,null));
        //------------- docx
        variantOptions.Add(new ImageOption("DOCX", "DOCX", "docx", VariantOptions.ExportType.text,null));
        //---------xlsx
        variantOptions.Add(new ImageOption("XLSX", "XLSX", "xlsx", VariantOptions.ExportType.text,null));
        //--------- pptx
        variantOptions.Add(new ImageOption("PPTX", "PPTX", "pptx", VariantOptions.ExportType.text,null));
        //---------epub
        variantOptions.Add(new ImageOption("EPUB", "EPUB", "epub", VariantOptions.ExportType.text,null));
        // -----doc
        variantOptions.Add(new ImageOption("DOC", "DOC", "doc", VariantOptions.ExportType.text,null));
    }

    /// <summary>
    /// Exit menu item. Closing still goes through the settings save and the handover prompt in
    /// FormClosing.
    /// </summary>
    private void btAppClose(object sender, EventArgs e)
    {
        Close();
    }

    private void mmAbout_Click(object sender, EventArgs e)
    {
        // The about box is shown modally; aboutToolStripMenuItem_Click does the same.
        AboutBox1 about = new AboutBox1();
        about.ShowDialog();
    }

    /// <summary>
    /// Counts only files directly inside the folder, not files in subfolders. Directory.GetFiles
    /// throws if the folder does not exist.
    /// </summary>
    private bool AddingPathIsEmpty()
    {
        string[] fileEntries = Directory.GetFiles(iniSettings.addingPath);
        return fileEntries.Length == 0;
    }

    private void InsertFiles()
    {
        if (SendData != null)
        {
            // The host receives the folder path, not single files.
            SendData(iniSettings.addingPath);
        }
    }

    /// <summary>
    /// Returns a new list: every page in document order when all is true, otherwise the pages at
    /// the viewer's selected indexes. With all false and nothing selected, the list is empty.
    /// </summary>
    private List<FRPage> GetSelectedPages(bool all = true)
    {
        List<FRPage> selectionPages = new List<FRPage>();
        // Selected pages come in the order of the viewer's selection indexes.
        if (!all)
        {
            for (int i = 0; i < documentViewer.SelectedPagesIndexes.Count; i++)
            {
                // The selection index is passed straight to Item, so it must be valid for the
                // current document.
                selectionPages.Add(Document.Pages.Item(documentViewer.SelectedPagesIndexes.Item(i)));
            }
        }
        else
        {
            for (int i = 0; i < Document.Pages.Count; i++)
            {
                selectionPages.Add(Document.Pages.Item(i));
            }
        }
        return selectionPages;
    }

    /// <summary>
    /// Opens the scanner choice dialog outside a scan. It is handed the same iniSettings that
    /// btScan_Click reads the device name from.
    /// </summary>
    private void mmOptionScaner_Click(object sender, EventArgs e)
    {
        ScanManager scanManager = engineLoader.Engine.CreateScanManager();
        SelectScanerForm ssf = new SelectScanerForm(scanManager, iniSettings);
        ssf.ShowDialog();
    }

    /// <summary>
    /// Warns and returns true when there is nothing to work on: no document, or a document with
    /// zero pages. Every caller shown returns at once on true.
    /// </summary>
    private bool NoDocumentNoPages()
    {
        if (Document == null)
        {
            MessageBox.Show(this, Resources.DocumentNotCreated, Resources.WarningMB);
            return true;
        }
        else if (Document.Pages.Count == 0)
        {
            MessageBox.Show(this, Resources.ThereNotOnePage, Resources.WarningMB);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows only the format dialog and exports nothing.
    /// </summary>
    private void mmSaveExport_Click(object sender, EventArgs e)
    {
        var formConvertFormat = new ConvertFormatForm(iniSettings, variantOptions);
        formConvertFormat.ShowDialog();
    }

    /// <summary>
    /// SaveExportFile uses this to refuse a text or PDF export when any page in the list lacks
    /// recognition.
    /// </summary>
    private bool HasUnrecognizedPages(List<FRPage> pages)
    {
        foreach (FRPage page in pages)
        {
            // A page with no sections counts as unrecognized. An empty list returns false.
            if (page.PageStructure.PageSections.Count == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// validateButton_Click uses this, so validation needs at least one recognized page.
    /// </summary>
    private bool NoRecognizedPages(List<FRPage> pages)
    {
        foreach (FRPage page in pages)
        {
            // Returns true when no page has sections, and also for an empty list.
            if ( page.PageStructure.PageSections.Count != 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Deletes the files at the top level of the adding path. Subfolders and the folder itself are
    /// left in place.
    /// </summary>
    private void ClearTemp()
    {
        if (System.IO.Directory.Exists(iniSettings.addingPath))
        {
            foreach (var s in System.IO.Directory.GetFiles(iniSettings.addingPath))
            {
                // Each file is deleted on its own, so one failure is reported and the rest are
                // still removed.
                try
                {
                    System.IO.File.Delete(s);
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// The all-pages and selected-pages items differ only in the flag passed to AllPageRecognize.
    /// </summary>
    private void mmAllPageRecognize_Click(object sender, EventArgs e)
    {
        AllPageRecognize(true);
    }

    private void mmSelectedPageRecognize_Click(object sender, EventArgs e)
    {
        AllPageRecognize(false);
    }

    private void VisualComponentsForm_Move(object sender, EventArgs e)
    {

    }

    private void move_timer_Tick(object sender, EventArgs e)
    {

    }

    private void mmRecognize_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// These handlers are attached to documentViewer events in InitializeComponent. Their bodies
    /// are empty, so the events change nothing here.
    /// </summary>
    private void documentViewer_OnActivePageChanged(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangedEvent e)
    {

    }

    private void documentViewer_OnActivePageChanging(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnActivePageChangingEvent e)
    {

    }

    private void documentViewer_LocationChanged(object sender, EventArgs e)
    {

    }

    private void documentViewer_OnPagesSelectionChanged(object sender, EventArgs e)
    {

    }

    private void documentViewer_DockChanged(object sender, EventArgs e)
    {

    }

    private void documentViewer_MarginChanged(object sender, EventArgs e)
    {

    }

    private void documentViewer_OnChar(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnCharEvent e)
    {

    }

    private void documentViewer_OnDocumentChanged(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnDocumentChangedEvent e)
    {

    }

    private void documentViewer_OnTextEditorModeChange(object sender, AxFineReaderVisualComponents.DIDocumentViewerEvents_OnTextEditorModeChangeEvent e)
    {

    }

    private void documentViewer_RegionChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Read-only view of the folder the host receives, as set in the constructor.
    /// </summary>
    public string AddingPath
    {
        get
        {
            return iniSettings.addingPath;
        }
    }

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
        AboutBox1 about = new AboutBox1();
        about.ShowDialog();
    }

   
    /// <summary>
    /// Marks the form busy. Open and scan refuse to run until StopProccess sets the state back to
    /// No.
    /// </summary>
    private void StartProccess(ProccessType.ProccessEnum pt)
    {
        // NameCurrentProccess supplies the status label text for the new state.
        currentProccess = ProccessType.SetProcces(pt);
        toolStripStatusLabel1.Text = currentProccess.NameCurrentProccess;
        toolStripProgressBar1.Value = 0;
        // Locks the viewers and turns off the menus and toolbar. With false,
        // enableButtonsForTextEditor also shows the status label and progress bar.
        enableCommandsAndBasicButtons(false);
        enableButtonsForTextEditor(false);
    }

    private void StopProccess()
    {
        // Reverses StartProccess. Resetting the bar to 0 lets the next run start from empty.
        currentProccess = ProccessType.SetProcces(ProccessType.ProccessEnum.No);
        toolStripStatusLabel1.Text = currentProccess.NameCurrentProccess;
        toolStripProgressBar1.Value = 0;
        enableCommandsAndBasicButtons(true);
        enableButtonsForTextEditor(true);
    }

    private void SetProgress(int progress)
    {
        // ToolStripProgressBar.Value throws outside its Minimum to Maximum range. With the default
        // range of 0 to 100, the percentages passed from document_OnProgress fit.
        toolStripProgressBar1.Value = progress;
    }

    private void toolTasks_Click(object sender, EventArgs e)
    {
        Tasks();
    }

    private void mfTasks_Click(object sender, EventArgs e)
    {
        Tasks();
    }

    private void Tasks()
    {
        // When the tasks dialog reports success, the folder goes to the host and the form closes
        // without the closing prompt.
        if (TasksForm.MyShow(engineLoader, iniSettings, true, true))
        {
            InsertFiles();
            filesSent = true;
            Close();
        }

    }

    private void VisualComponentsForm_Activated(object sender, EventArgs e)
    {




    }
    bool firstpaint;
    /// <summary>
    /// Sets firstpaint on the first Paint event. Later paints leave it as it is.
    /// </summary>
    private void VisualComponentsForm_Paint(object sender, PaintEventArgs e)
    {
        if (!firstpaint)
        {
            firstpaint = true;
        }
    }
}
}
