// Stand-in for the ActiveX wrappers of the FineReader Visual Components (AxFineReaderVisualComponents),
// which can't be had here. Not the viewers: plain WinForms controls (Mono's AxHost throws, so they do
// not derive from it) that show nothing but a frame and keep what the program sets: OcxState, Locked,
// the selected pages, and their events, raised by whoever calls the On... methods.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FineReaderVisualComponents;
using FREngine;

namespace AxFineReaderVisualComponents
{
    /// <summary>What every wrapper has: the control's saved state, its lock and the designer's init.</summary>
    public class AxControl : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }
        public bool Locked { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }

    public class AxImageViewer : AxControl, ImageViewer
    {
        public event DIImageViewerEvents_OnProgressEventHandler OnProgress;

        public ImageViewer GetOcx() { return this; }
    }

    public class AxTextEditor : AxControl
    {
        public object GetOcx() { return this; }
    }

    public class AxZoomViewer : AxControl
    {
        public object GetOcx() { return this; }
    }

    public class AxTextValidator : AxControl, TextValidator
    {
        public TextValidator GetOcx() { return this; }

        /// <summary>The position where spelling stopped last; null is the document's start.</summary>
        public EditorPosition SpellPosition { get; private set; }
        public bool Spelling { get; private set; }

        public void Spell(EditorPosition StartPosition) { SpellPosition = StartPosition; Spelling = true; }
        public void SpellBlock(int PageIndex, int blockIndex) { Spelling = true; }
        public void EndSpelling() { Spelling = false; }
        public void UpdateOptions() { }
    }

    public class DIDocumentViewerEvents_OnCharEvent
    {
        public int charCode, repeatCount, keyFlags;
        public bool handled;
        public DIDocumentViewerEvents_OnCharEvent(int charCode, int repeatCount, int keyFlags, bool handled)
        {
            this.charCode = charCode; this.repeatCount = repeatCount; this.keyFlags = keyFlags; this.handled = handled;
        }
    }

    public class DIDocumentViewerEvents_OnActivePageChangedEvent
    {
        public FRPage page;
        public DIDocumentViewerEvents_OnActivePageChangedEvent(FRPage page) { this.page = page; }
    }

    public class DIDocumentViewerEvents_OnActivePageChangingEvent
    {
        public FRPage page;
        public bool cancel;
        public DIDocumentViewerEvents_OnActivePageChangingEvent(FRPage page, bool cancel) { this.page = page; this.cancel = cancel; }
    }

    public class DIDocumentViewerEvents_OnTextEditorModeChangeEvent
    {
        public int mode;
        public DIDocumentViewerEvents_OnTextEditorModeChangeEvent(int mode) { this.mode = mode; }
    }

    public class DIDocumentViewerEvents_OnDocumentChangedEvent
    {
        public FRDocument document;
        public DIDocumentViewerEvents_OnDocumentChangedEvent(FRDocument document) { this.document = document; }
    }

    public delegate void DIDocumentViewerEvents_OnCharEventHandler(object sender, DIDocumentViewerEvents_OnCharEvent e);
    public delegate void DIDocumentViewerEvents_OnActivePageChangedEventHandler(object sender, DIDocumentViewerEvents_OnActivePageChangedEvent e);
    public delegate void DIDocumentViewerEvents_OnActivePageChangingEventHandler(object sender, DIDocumentViewerEvents_OnActivePageChangingEvent e);
    public delegate void DIDocumentViewerEvents_OnTextEditorModeChangeEventHandler(object sender, DIDocumentViewerEvents_OnTextEditorModeChangeEvent e);
    public delegate void DIDocumentViewerEvents_OnDocumentChangedEventHandler(object sender, DIDocumentViewerEvents_OnDocumentChangedEvent e);

    public class AxDocumentViewer : AxControl, DocumentViewer
    {
        LongsCollection _selected = new LongsCollection();

        public event DIDocumentViewerEvents_OnCharEventHandler OnChar;
        public event EventHandler OnPagesSelectionChanged;
        public event DIDocumentViewerEvents_OnActivePageChangedEventHandler OnActivePageChanged;
        public event DIDocumentViewerEvents_OnActivePageChangingEventHandler OnActivePageChanging;
        public event DIDocumentViewerEvents_OnTextEditorModeChangeEventHandler OnTextEditorModeChange;
        public event DIDocumentViewerEvents_OnDocumentChangedEventHandler OnDocumentChanged;
        public event DIDocumentViewerEvents_OnProgressEventHandler OnProgress;

        public DocumentViewer GetOcx() { return this; }

        /// <summary>The indexes of the pages selected in the viewer.</summary>
        public LongsCollection SelectedPagesIndexes { get { return _selected; } }

        /// <summary>Selects these pages, as a user does, and tells the handlers.</summary>
        public void SelectPages(params int[] indexes)
        {
            _selected = new LongsCollection();
            foreach (int index in indexes)
                _selected.Add(index);
            if (OnPagesSelectionChanged != null)
                OnPagesSelectionChanged(this, EventArgs.Empty);
        }
    }
}
