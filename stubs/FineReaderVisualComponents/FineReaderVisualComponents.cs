// Stand-in for the interop declarations of the FineReader Visual Components (their type library),
// which can't be had here. Compiled with the files in FineReaderVisualComponents/ into
// Interop.FineReaderVisualComponents. Not the components: the event interfaces and delegates the sink
// helpers use, the interfaces that their COM classes implement (only what those classes declare), and
// for the program a plain ComponentSynchronizer, since Mono has no COM.
using FREngine;

namespace FineReaderVisualComponents
{
    public enum MenuItemEnum { MI_None = 0, MI_Copy, MI_Cut, MI_Paste, MI_Undo, MI_Redo }
    public enum MouseButtonEnum { MB_Left = 0, MB_Right = 1, MB_Middle = 2 }

    public interface EditorPosition { }
    public interface SpellWord { }

    public interface ICommandEvents
    {
        void OnCommand(MenuItemEnum a, ref bool b);
    }
    public delegate void ICommandEvents_OnCommandEventHandler(MenuItemEnum a, out bool b);

    public interface ITextEditorEvents
    {
        void OnKeyDown(int a, int b, int c, ref bool d);
        void OnKeyUp(int a, int b, int c, ref bool d);
        void OnChar(int a, int b, int c, ref bool d);
        void OnMouseButtonDown(MouseButtonEnum a, int b, int c, int d);
        void OnMouseButtonUp(MouseButtonEnum a, int b, int c, int d);
        void OnMouseDoubleClick(int a, int b, int c);
        void OnMouseMove(int a, int b, int c);
        void OnMouseWheel(int a, int b, int c, int d);
        void OnScroll(int a, int b, int c, int d, ref bool e);
        void OnScale(int a, ref bool b);
        void OnDraw(int a);
        void OnEditorBlockChanged(int a, int b);
        void OnSymbolSelected(FRRectangle a);
        void OnActivePageChanged(FRPage a);
        void OnActivePageChanging(FRPage a, ref bool b);
        void OnOptionsChanged();
    }
    public delegate void IInputEvents_OnKeyDownEventHandler_3(int a, int b, int c, out bool d);
    public delegate void IInputEvents_OnKeyUpEventHandler_3(int a, int b, int c, out bool d);
    public delegate void IInputEvents_OnCharEventHandler_3(int a, int b, int c, out bool d);
    public delegate void IInputEvents_OnMouseButtonDownEventHandler_3(MouseButtonEnum a, int b, int c, int d);
    public delegate void IInputEvents_OnMouseButtonUpEventHandler_3(MouseButtonEnum a, int b, int c, int d);
    public delegate void IInputEvents_OnMouseDoubleClickEventHandler_3(int a, int b, int c);
    public delegate void IInputEvents_OnMouseMoveEventHandler_3(int a, int b, int c);
    public delegate void IInputEvents_OnMouseWheelEventHandler_3(int a, int b, int c, int d);
    public delegate void IInputEvents_OnScrollEventHandler_3(int a, int b, int c, int d, out bool e);
    public delegate void ITextEditorEvents_OnScaleEventHandler(int a, out bool b);
    public delegate void ITextEditorEvents_OnDrawEventHandler(int a);
    public delegate void ITextEditorEvents_OnEditorBlockChangedEventHandler(int a, int b);
    public delegate void ITextEditorEvents_OnSymbolSelectedEventHandler(FRRectangle a);
    public delegate void ITextEditorEvents_OnActivePageChangedEventHandler(FRPage a);
    public delegate void ITextEditorEvents_OnActivePageChangingEventHandler(FRPage a, out bool b);
    public delegate void ITextEditorEvents_OnOptionsChangedEventHandler();

    public interface DITextEditorEvents
    {
        void OnKeyDown(int keyCode, int repeatCount, int keyFlags, ref bool handled);
        void OnKeyUp(int keyCode, int repeatCount, int keyFlags, ref bool handled);
        void OnChar(int charCode, int repeatCount, int keyFlags, ref bool handled);
        void OnMouseButtonDown(MouseButtonEnum button, int x, int y, int keyFlags);
        void OnMouseButtonUp(MouseButtonEnum button, int x, int y, int keyFlags);
        void OnMouseDoubleClick(int x, int y, int keyFlags);
        void OnMouseMove(int x, int y, int keyFlags);
        void OnMouseWheel(int delta, int x, int y, int keyFlags);
        void OnScroll(int oldX, int oldY, int newX, int newY, ref bool cancel);
        void OnScale(int scale, ref bool cancel);
        void OnDraw(int deviceContext);
        void OnEditorBlockChanged(int oldBlockIndex, int newBlockIndex);
        void OnSymbolSelected(FRRectangle symbolRectangle);
        void OnActivePageChanged(FRPage page);
        void OnActivePageChanging(FRPage page, ref bool cancel);
        void OnOptionsChanged();
    }
    public delegate void DITextEditorEvents_OnKeyDownEventHandler(int keyCode, int repeatCount, int keyFlags, out bool handled);
    public delegate void DITextEditorEvents_OnKeyUpEventHandler(int keyCode, int repeatCount, int keyFlags, out bool handled);
    public delegate void DITextEditorEvents_OnCharEventHandler(int charCode, int repeatCount, int keyFlags, out bool handled);
    public delegate void DITextEditorEvents_OnMouseButtonDownEventHandler(MouseButtonEnum button, int x, int y, int keyFlags);
    public delegate void DITextEditorEvents_OnMouseButtonUpEventHandler(MouseButtonEnum button, int x, int y, int keyFlags);
    public delegate void DITextEditorEvents_OnMouseDoubleClickEventHandler(int x, int y, int keyFlags);
    public delegate void DITextEditorEvents_OnMouseMoveEventHandler(int x, int y, int keyFlags);
    public delegate void DITextEditorEvents_OnMouseWheelEventHandler(int delta, int x, int y, int keyFlags);
    public delegate void DITextEditorEvents_OnScrollEventHandler(int oldX, int oldY, int newX, int newY, out bool cancel);
    public delegate void DITextEditorEvents_OnScaleEventHandler(int scale, out bool cancel);
    public delegate void DITextEditorEvents_OnDrawEventHandler(int deviceContext);
    public delegate void DITextEditorEvents_OnEditorBlockChangedEventHandler(int oldBlockIndex, int newBlockIndex);
    public delegate void DITextEditorEvents_OnSymbolSelectedEventHandler(FRRectangle symbolRectangle);
    public delegate void DITextEditorEvents_OnActivePageChangedEventHandler(FRPage page);
    public delegate void DITextEditorEvents_OnActivePageChangingEventHandler(FRPage page, out bool cancel);
    public delegate void DITextEditorEvents_OnOptionsChangedEventHandler();

    // The interfaces of the COM classes in FineReaderVisualComponents/, each with what its class declares.
    public interface ISpellWordCollection
    {
        void Insert(SpellWord Value, int Index);
        void Add(SpellWord Value);
        void Remove(int Index);
        void RemoveAll();
        void CopyFrom(SpellWordCollection From);
    }
    public interface SpellWordCollection : ISpellWordCollection { }

    public interface ITextEditor
    {
        void ShowBlock(int blockIndex, int CellIndex);
        void SetSelection(EditorPosition From, EditorPosition To);
        void GetSelection(out EditorPosition From, out EditorPosition To);
        void ShowDocumentArea(FRRectangle Value);
        void CenterOnDocumentPoint(int X, int Y);
        void ScreenToDocument(int ScreenX, int ScreenY, out int DocumentX, out int DocumentY);
        void DocumentToScreen(int DocumentX, int DocumentY, out int ScreenX, out int ScreenY);
        void Print();
        void ActivateOn(int blockIndex, int X, int Y);
        void UpdateOptions();
    }
    public interface TextEditor : ITextEditor { }
    public interface DITextEditorEvents_Event { }
    public interface ITextEditorEvents_Event { }

    public interface ITextValidator
    {
        void Spell(EditorPosition StartPosition);
        void SpellBlock(int PageIndex, int blockIndex);
        void EndSpelling();
        void UpdateOptions();
    }
    public interface TextValidator : ITextValidator { }
    public interface DITextValidatorEvents_Event { }
    public interface ITextValidatorEvents_Event { }

    public interface IToolbar
    {
        MenuItemEnum Item(int Index);
        void Insert(MenuItemEnum CommandId, int Index = -1);
        void Remove(MenuItemEnum CommandId);
        void RemoveAt(int Index);
    }
    public interface Toolbar : IToolbar { }

    public interface IZoomViewer
    {
        void ShowDocumentArea(FRRectangle Value);
        void CenterOnDocumentPoint(int X, int Y);
        void ScreenToDocument(int ScreenX, int ScreenY, out int DocumentX, out int DocumentY);
        void DocumentToScreen(int DocumentX, int DocumentY, out int ScreenX, out int ScreenY);
        LongsCollection GetSelectedBlocksIndices();
        void SetSelectedBlocksIndices(LongsCollection indices);
        FRRectangle GetSelectedCells(int blockIndex);
        void SetSelectedCells(int blockIndex, FRRectangle selectedCells);
        void UpdateOptions();
    }
    public interface ZoomViewer : IZoomViewer { }
    public interface DIZoomViewerEvents_Event { }
    public interface IZoomViewerEvents_Event { }

    // For the program: the viewers it joins to the synchronizer and their progress events.
    public delegate void DIImageViewerEvents_OnProgressEventHandler(int percentage, out bool cancel);
    public delegate void DIDocumentViewerEvents_OnProgressEventHandler(int percentage, out bool cancel);

    public interface ImageViewer
    {
        event DIImageViewerEvents_OnProgressEventHandler OnProgress;
    }

    public interface DocumentViewer
    {
        event DIDocumentViewerEvents_OnProgressEventHandler OnProgress;
    }

    public class ProcessingParams
    {
        readonly SynthesisParamsForDocument _synthesis = new SynthesisParamsForDocument();
        public SynthesisParamsForDocument SynthesisParamsForDocument { get { return _synthesis; } }
    }

    /// <summary>Joins the engine's document to the viewers; here a plain holder of both.</summary>
    public class ComponentSynchronizer
    {
        readonly ProcessingParams _processingParams = new ProcessingParams();

        public IEngine Engine { get; set; }
        public FRDocument Document { get; set; }
        public ImageViewer ImageViewer { get; set; }
        public DocumentViewer DocumentViewer { get; set; }
        public object TextEditor { get; set; }
        public object ZoomViewer { get; set; }
        public TextValidator TextValidator { get; set; }
        public ProcessingParams ProcessingParams { get { return _processingParams; } }
    }
}
