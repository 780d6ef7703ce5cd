/*
 * Event sink classes that implement FineReader's COM event interfaces and pass each incoming call
 * to a matching delegate field, if one is set. Code outside these classes assigns the delegates.
 * Each interface method checks its field and invokes it with the same arguments. A ref bool
 * argument is handed to the delegate as an out parameter, so the handler's value goes back to the
 * COM caller. When a field is null, the call does nothing.
 */
using System.Runtime.InteropServices;
using FREngine;
namespace FineReaderVisualComponents {
/// <summary>
/// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients see
/// this object only through ICommandEvents.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class ICommandEvents_SinkHelper : ICommandEvents {
/// <summary>
/// This public delegate is the only handler that gets the call. Assigning it replaces the handler;
/// combining delegates into it multicasts the call.
/// </summary>
public ICommandEvents_OnCommandEventHandler m_OnCommandDelegate;
public int m_dwCookie;

/// <summary>
/// Passing b as out means the handler must assign it, and the value the caller passed in is not
/// visible to the handler. With a multicast delegate, the last handler's value wins. With no
/// handler, b stays as the caller passed it.
/// </summary>
public void OnCommand(MenuItemEnum a, ref bool b) {
if (this.m_OnCommandDelegate != null) {
this.m_OnCommandDelegate(a, out b);
return;
}
}
/// <summary>
/// The internal constructor limits creation to this assembly; the sink starts with no handler and a
/// zero cookie.
/// </summary>
internal ICommandEvents_SinkHelper() {
this.m_dwCookie = 0;
this.m_OnCommandDelegate = null;
}
}

[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class ITextEditorEvents_SinkHelper : ITextEditorEvents {
/// <summary>
/// Each field serves exactly one interface method; a null field makes that event a no-op.
/// </summary>
public IInputEvents_OnKeyDownEventHandler_3 m_OnKeyDownDelegate;
public IInputEvents_OnKeyUpEventHandler_3 m_OnKeyUpDelegate;
public IInputEvents_OnCharEventHandler_3 m_OnCharDelegate;
public IInputEvents_OnMouseButtonDownEventHandler_3 m_OnMouseButtonDownDelegate;
public IInputEvents_OnMouseButtonUpEventHandler_3 m_OnMouseButtonUpDelegate;
public IInputEvents_OnMouseDoubleClickEventHandler_3 m_OnMouseDoubleClickDelegate;
public IInputEvents_OnMouseMoveEventHandler_3 m_OnMouseMoveDelegate;
public IInputEvents_OnMouseWheelEventHandler_3 m_OnMouseWheelDelegate;
public IInputEvents_OnScrollEventHandler_3 m_OnScrollDelegate;
public ITextEditorEvents_OnScaleEventHandler m_OnScaleDelegate;
public ITextEditorEvents_OnDrawEventHandler m_OnDrawDelegate;
public ITextEditorEvents_OnEditorBlockChangedEventHandler m_OnEditorBlockChangedDelegate;
public ITextEditorEvents_OnSymbolSelectedEventHandler m_OnSymbolSelectedDelegate;
public ITextEditorEvents_OnActivePageChangedEventHandler m_OnActivePageChangedDelegate;
public ITextEditorEvents_OnActivePageChangingEventHandler m_OnActivePageChangingDelegate;
public ITextEditorEvents_OnOptionsChangedEventHandler m_OnOptionsChangedDelegate;
/// <summary>
/// No code in this class reads the cookie; the constructor only zeroes it.
/// </summary>
public int m_dwCookie;

/// <summary>
/// The key, char, scroll and scale events use the same ref-to-out pattern as OnCommand.
/// </summary>
public void OnKeyDown(int a, int b, int c, ref bool d) {
if (this.m_OnKeyDownDelegate != null) {
this.m_OnKeyDownDelegate(a, b, c, out d);
return;
}
}
public void OnKeyUp(int a, int b, int c, ref bool d) {
if (this.m_OnKeyUpDelegate != null) {
this.m_OnKeyUpDelegate(a, b, c, out d);
return;
}
}
public void OnChar(int a, int b, int c, ref bool d) {
if (this.m_OnCharDelegate != null) {
this.m_OnCharDelegate(a, b, c, out d);
return;
}
}
/// <summary>
/// The mouse, draw, block, symbol, page-changed and options events have no by-ref parameter, so
/// nothing flows back to the COM caller.
/// </summary>
public void OnMouseButtonDown(MouseButtonEnum a, int b, int c, int d) {
if (this.m_OnMouseButtonDownDelegate != null) {
this.m_OnMouseButtonDownDelegate(a, b, c, d);
return;
}
}
public void OnMouseButtonUp(MouseButtonEnum a, int b, int c, int d) {
if (this.m_OnMouseButtonUpDelegate != null) {
this.m_OnMouseButtonUpDelegate(a, b, c, d);
return;
}
}
public void OnMouseDoubleClick(int a, int b, int c) {
if (this.m_OnMouseDoubleClickDelegate != null) {
this.m_OnMouseDoubleClickDelegate(a, b, c);
return;
}
}
public void OnMouseMove(int a, int b, int c) {
if (this.m_OnMouseMoveDelegate != null) {
this.m_OnMouseMoveDelegate(a, b, c);
return;
}
}
public void OnMouseWheel(int a, int b, int c, int d) {
if (this.m_OnMouseWheelDelegate != null) {
this.m_OnMouseWheelDelegate(a, b, c, d);
return;
}
}
public void OnScroll(int a, int b, int c, int d, ref bool e) {
if (this.m_OnScrollDelegate != null) {
this.m_OnScrollDelegate(a, b, c, d, out e);
return;
}
}
public void OnScale(int a, ref bool b) {
if (this.m_OnScaleDelegate != null) {
this.m_OnScaleDelegate(a, out b);
return;
}
}
public void OnDraw(int a) {
if (this.m_OnDrawDelegate != null) {
this.m_OnDrawDelegate(a);
return;
}
}
public void OnEditorBlockChanged(int a, int b) {
if (this.m_OnEditorBlockChangedDelegate != null) {
this.m_OnEditorBlockChangedDelegate(a, b);
return;
}
}
public void OnSymbolSelected(FRRectangle a) {
if (this.m_OnSymbolSelectedDelegate != null) {
this.m_OnSymbolSelectedDelegate(a);
return;
}
}
public void OnActivePageChanged(FRPage a) {
if (this.m_OnActivePageChangedDelegate != null) {
this.m_OnActivePageChangedDelegate(a);
return;
}
}
/// <summary>
/// Whatever the handler writes to b is returned to the COM caller. With no handler, the caller's
/// own value is returned unchanged.
/// </summary>
public void OnActivePageChanging(FRPage a, ref bool b) {
if (this.m_OnActivePageChangingDelegate != null) {
this.m_OnActivePageChangingDelegate(a, out b);
return;
}
}
public void OnOptionsChanged() {
if (this.m_OnOptionsChangedDelegate != null) {
this.m_OnOptionsChangedDelegate();
return;
}
}
/// <summary>
/// The constructor clears all sixteen delegate fields, so every event is ignored until a handler is
/// assigned.
/// </summary>
internal ITextEditorEvents_SinkHelper() {
this.m_dwCookie = 0;
this.m_OnKeyDownDelegate = null;
this.m_OnKeyUpDelegate = null;
this.m_OnCharDelegate = null;
this.m_OnMouseButtonDownDelegate = null;
this.m_OnMouseButtonUpDelegate = null;
this.m_OnMouseDoubleClickDelegate = null;
this.m_OnMouseMoveDelegate = null;
this.m_OnMouseWheelDelegate = null;
this.m_OnScrollDelegate = null;
this.m_OnScaleDelegate = null;
this.m_OnDrawDelegate = null;
this.m_OnEditorBlockChangedDelegate = null;
this.m_OnSymbolSelectedDelegate = null;
this.m_OnActivePageChangedDelegate = null;
this.m_OnActivePageChangingDelegate = null;
this.m_OnOptionsChangedDelegate = null;
}
}

}
