// Stand-in for the ActiveX wrappers of the FineReader Visual Components (AxFineReaderVisualComponents),
// which can't be had here. Not the viewers: plain WinForms controls (Mono's AxHost throws, so they do
// not derive from it) that show nothing but a frame and keep what the program sets: OcxState and Locked.
// Nothing is shown in them, so no page gets selected and their events are never raised.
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

        // No text to check: spelling ends at once.
        public void Spell(EditorPosition StartPosition) { }
        public void SpellBlock(int PageIndex, int blockIndex) { }
        public void EndSpelling() { }
        public void UpdateOptions() { }
    }

    // The arguments of the document viewer's events; nothing raises them here.
    public class DIDocumentViewerEvents_OnCharEvent { }
    public class DIDocumentViewerEvents_OnActivePageChangedEvent { }
    public class DIDocumentViewerEvents_OnActivePageChangingEvent { }
    public class DIDocumentViewerEvents_OnTextEditorModeChangeEvent { }
    public class DIDocumentViewerEvents_OnDocumentChangedEvent { }

    public delegate void DIDocumentViewerEvents_OnCharEventHandler(object sender, DIDocumentViewerEvents_OnCharEvent e);
    public delegate void DIDocumentViewerEvents_OnActivePageChangedEventHandler(object sender, DIDocumentViewerEvents_OnActivePageChangedEvent e);
    public delegate void DIDocumentViewerEvents_OnActivePageChangingEventHandler(object sender, DIDocumentViewerEvents_OnActivePageChangingEvent e);
    public delegate void DIDocumentViewerEvents_OnTextEditorModeChangeEventHandler(object sender, DIDocumentViewerEvents_OnTextEditorModeChangeEvent e);
    public delegate void DIDocumentViewerEvents_OnDocumentChangedEventHandler(object sender, DIDocumentViewerEvents_OnDocumentChangedEvent e);

    public class AxDocumentViewer : AxControl, DocumentViewer
    {
        readonly LongsCollection _selected = new LongsCollection();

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
    }
}
