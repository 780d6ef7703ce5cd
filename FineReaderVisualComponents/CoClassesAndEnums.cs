#pragma warning disable 1591

namespace FineReaderVisualComponents
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The CoClass SpellWordCollectionClass.
    /// </summary>
    [ComImport()]
    [Guid("CA112451-08de-44b6-9140-aadc14836646")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpellWordCollectionClass : ISpellWordCollection, SpellWordCollection
    {
        
        // Methods:
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Insert([MarshalAs(UnmanagedType.Interface), In()] SpellWord Value, [In()] int Index);
        
        /// <summary>
        /// Add takes only the word, while Insert also takes a position. DispIds are the identifiers
        /// the COM side publishes for its members, so they must stay as they are.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In()] SpellWord Value);
        
        /// <summary>
        /// Remove works by position, not by word. The native object decides what an out-of-range
        /// index does, and a failing COM call surfaces in managed code as an exception.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Remove([In()] int Index);
        
        /// <summary>
        /// RemoveAll empties the collection in one call instead of repeated Remove calls by index.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveAll();
        
        /// <summary>
        /// The source is marshaled as an interface pointer, so any object implementing
        /// SpellWordCollection can be passed.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CopyFrom([MarshalAs(UnmanagedType.Interface), In()] SpellWordCollection From);
    }

    /// <summary>
    /// The SynchronizationOperationEnum enumeration.
    /// </summary>
    public enum SynchronizationOperationEnum
    {
        /// <summary>
        /// Being 0, SOP_PageChanged is the value an unassigned field of this enum holds.
        /// </summary>
        SOP_PageChanged = 0,
        SOP_FocusChanged = 1,
    }

    /// <summary>
    /// The CoClass TextEditorClass.
    /// </summary>
    [ComImport()]
    [Guid("A7553EBB-4743-46e6-9FD3-9B419E8CD3E3")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("FineReaderVisualComponents.DITextEditorEvents\0FineReaderVisualComponents." +
        "ITextEditorEvents\0\0")]
    public class TextEditorClass : ITextEditor, TextEditor, DITextEditorEvents_Event, ITextEditorEvents_Event
    {
        
        // Methods:
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowBlock([In()] int blockIndex, [In()] int CellIndex);
        
        /// <summary>
        /// Takes two EditorPosition interface pointers for the ends of the selection. GetSelection
        /// returns the same pair.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetSelection([MarshalAs(UnmanagedType.Interface), In()] EditorPosition From, [MarshalAs(UnmanagedType.Interface), In()] EditorPosition To);
        
        /// <summary>
        /// Both results come back through out parameters filled by the native side, so the caller
        /// passes uninitialized variables.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetSelection([MarshalAs(UnmanagedType.Interface), Out()] out EditorPosition From, [MarshalAs(UnmanagedType.Interface), Out()] out EditorPosition To);
        
        /// <summary>
        /// Takes an FREngine rectangle, so the editor works on the same rectangle objects as the
        /// engine interop types. ZoomViewerClass has this member under DispId 15.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowDocumentArea([MarshalAs(UnmanagedType.Interface), In()] FREngine.FRRectangle Value);
        
        /// <summary>
        /// X and Y are document coordinates, as opposed to the screen coordinates that the
        /// conversion pair below maps between.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CenterOnDocumentPoint([In()] int X, [In()] int Y);
        
        /// <summary>
        /// The converted point is returned through two out ints, not a return value.
        /// DocumentToScreen takes the opposite direction.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ScreenToDocument([In()] int ScreenX, [In()] int ScreenY, [Out()] out int DocumentX, [Out()] out int DocumentY);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DocumentToScreen([In()] int DocumentX, [In()] int DocumentY, [Out()] out int ScreenX, [Out()] out int ScreenY);
        
        /// <summary>
        /// Print takes no arguments, so what it prints depends entirely on the component's current
        /// state.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Print();
        
        /// <summary>
        /// The editor is activated at a point inside the block given by blockIndex.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ActivateOn([In()] int blockIndex, [In()] int X, [In()] int Y);
        
        /// <summary>
        /// UpdateOptions appears on the editor, validator and viewer, each under its own DispId:
        /// 31, 26 and 25.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UpdateOptions();
    }

    /// <summary>
    /// The TextEditorFlags class provides easy access to the text editor flag constants.
    /// </summary>
    public abstract class TextEditorFlags
    {
        /// <summary>
        /// The values are distinct powers of two, so they combine with bitwise OR. For example,
        /// TE_IgnoreRunningTitles | TE_ShowPictures gives 3, and (flags &amp; TE_ShowPictures) != 0
        /// tests a single flag.
        /// </summary>
        public const int TE_IgnoreRunningTitles = 1;
        
        /// <summary>
        /// These are const fields, so their values are copied into calling code at compile time.
        /// Changing one requires recompiling every caller.
        /// </summary>
        public const int TE_ShowPictures = 2;
        
        /// <summary>
        /// A further flag would need the next free bit, 8, to stay combinable with these three.
        /// </summary>
        public const int TE_KeepTextAndBackgroundColor = 4;
    }

    /// <summary>
    /// The TextEditorModeEnum enumeration.
    /// </summary>
    public enum TextEditorModeEnum
    {
        /// <summary>
        /// Unlike the flags above, modes are consecutive values rather than bits, so they are not
        /// meant to be combined with OR.
        /// </summary>
        TEM_FormatParagraphs = 0,
        TEM_PlainText = 1,
        TEM_ExactCopy = 2,
        TEM_EditableCopy = 3,
    }

    /// <summary>
    /// The CoClass TextValidatorClass.
    /// </summary>
    [ComImport()]
    [Guid("69AD2BE9-FB79-4364-BFDC-06B562C2AEED")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("FineReaderVisualComponents.DITextValidatorEvents\0FineReaderVisualComponent" +
        "s.ITextValidatorEvents\0\0")]
    public class TextValidatorClass : ITextValidator, TextValidator, DITextValidatorEvents_Event, ITextValidatorEvents_Event
    {
        
        // Methods:
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Spell([MarshalAs(UnmanagedType.Interface), In()] EditorPosition StartPosition);
        
        /// <summary>
        /// SpellBlock addresses a block by page and block index, while Spell starts from an editor
        /// position.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SpellBlock([In()] int PageIndex, [In()] int blockIndex);
        
        /// <summary>
        /// EndSpelling takes no arguments and acts on whatever spelling session the validator
        /// holds.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EndSpelling();
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UpdateOptions();
    }

    /// <summary>
    /// The TextValidatorCommandEnum enumeration.
    /// </summary>
    public enum TextValidatorCommandEnum
    {
        /// <summary>
        /// Being 0, TVC_None is what an unassigned command field reads as.
        /// </summary>
        TVC_None = 0,
        TVC_Ignore = 1,
        TVC_IgnoreAll = 2,
        TVC_Replace = 3,
        TVC_ReplaceAll = 4,
        TVC_Add = 5,
    }

    /// <summary>
    /// The CoClass ToolbarClass.
    /// </summary>
    [ComImport()]
    [Guid("7842B1BE-629E-4316-9FA0-AA9120916CDD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ToolbarClass : IToolbar, Toolbar
    {
        
        // Methods:
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern MenuItemEnum Item([In()] int Index);
        
        /// <summary>
        /// When Index is omitted, the compiler inserts -1 at the call site from the optional
        /// parameter's default.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Insert([In()] MenuItemEnum CommandId, [In()] int Index = -1);
        
        /// <summary>
        /// Remove matches by command id, RemoveAt by position, and Item maps a position back to a
        /// command id.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Remove([In()] MenuItemEnum CommandId);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveAt([In()] int Index);
    }

    /// <summary>
    /// The CoClass ZoomViewerClass.
    /// </summary>
    [ComImport()]
    [Guid("B7B8B5FB-6970-4509-84D9-4513620B3599")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("FineReaderVisualComponents.DIZoomViewerEvents\0FineReaderVisualComponents" +
        ".IZoomViewerEvents\0\0")]
    public class ZoomViewerClass : IZoomViewer, ZoomViewer, DIZoomViewerEvents_Event, IZoomViewerEvents_Event
    {
        
        // Methods:
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowDocumentArea([MarshalAs(UnmanagedType.Interface), In()] FREngine.FRRectangle Value);
        
        /// <summary>
        /// The viewer repeats the editor's navigation and coordinate members under lower DispIds,
        /// 15 through 18.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CenterOnDocumentPoint([In()] int X, [In()] int Y);
        
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ScreenToDocument([In()] int ScreenX, [In()] int ScreenY, [Out()] out int DocumentX, [Out()] out int DocumentY);
        
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DocumentToScreen([In()] int DocumentX, [In()] int DocumentY, [Out()] out int ScreenX, [Out()] out int ScreenY);
        
        /// <summary>
        /// The block indices come back as an FREngine LongsCollection marshaled as an interface.
        /// SetSelectedBlocksIndices accepts the same type, so a selection can be read, edited and
        /// written back.
        /// </summary>
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern FREngine.LongsCollection GetSelectedBlocksIndices();
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetSelectedBlocksIndices([MarshalAs(UnmanagedType.Interface), In()] FREngine.LongsCollection indices);
        
        /// <summary>
        /// Cell selection is kept per block. The getter returns the selected cells of one block as
        /// a rectangle, and SetSelectedCells takes the same block index with a new rectangle.
        /// </summary>
        [DispId(21)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern FREngine.FRRectangle GetSelectedCells([In()] int blockIndex);
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetSelectedCells([In()] int blockIndex, [MarshalAs(UnmanagedType.Interface), In()] FREngine.FRRectangle selectedCells);
        
        /// <summary>
        /// Same no-argument refresh as on the editor and validator, here under DispId 25.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UpdateOptions();
    }
}
#pragma warning restore 1591
