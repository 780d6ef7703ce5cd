/*
 * Receives editor events through the DITextEditorEvents interface and forwards each one to a
 * matching delegate field, if one is set. Nothing is subscribed inside this class; whoever creates
 * the helper assigns the public delegate fields. An event whose field is null is dropped without
 * effect. For events that take a ref flag (handled or cancel), the delegate writes the flag back
 * to the caller through an out parameter.
 */
namespace FineReaderVisualComponents {
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// see this object only through the interfaces it implements. FHidden marks the type as hidden
    /// in type-library browsers.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class DITextEditorEvents_SinkHelper : DITextEditorEvents {
        /// <summary>
        /// Each delegate field serves one interface method, and null means that event is ignored.
        /// The fields are public so the owning code can assign or clear them directly.
        /// </summary>
        public DITextEditorEvents_OnKeyDownEventHandler m_OnKeyDownDelegate;
        
        public DITextEditorEvents_OnKeyUpEventHandler m_OnKeyUpDelegate;
        
        public DITextEditorEvents_OnCharEventHandler m_OnCharDelegate;
        
        public DITextEditorEvents_OnMouseButtonDownEventHandler m_OnMouseButtonDownDelegate;
        
        public DITextEditorEvents_OnMouseButtonUpEventHandler m_OnMouseButtonUpDelegate;
        
        public DITextEditorEvents_OnMouseDoubleClickEventHandler m_OnMouseDoubleClickDelegate;
        
        public DITextEditorEvents_OnMouseMoveEventHandler m_OnMouseMoveDelegate;
        
        public DITextEditorEvents_OnMouseWheelEventHandler m_OnMouseWheelDelegate;
        
        public DITextEditorEvents_OnScrollEventHandler m_OnScrollDelegate;
        
        public DITextEditorEvents_OnScaleEventHandler m_OnScaleDelegate;
        
        public DITextEditorEvents_OnDrawEventHandler m_OnDrawDelegate;
        
        public DITextEditorEvents_OnEditorBlockChangedEventHandler m_OnEditorBlockChangedDelegate;
        
        public DITextEditorEvents_OnSymbolSelectedEventHandler m_OnSymbolSelectedDelegate;
        
        public DITextEditorEvents_OnActivePageChangedEventHandler m_OnActivePageChangedDelegate;
        
        public DITextEditorEvents_OnActivePageChangingEventHandler m_OnActivePageChangingDelegate;
        
        public DITextEditorEvents_OnOptionsChangedEventHandler m_OnOptionsChangedDelegate;
        
        /// <summary>
        /// Only the constructor touches this value, setting it to 0. No method in this class reads
        /// it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The caller's ref flag is handed to the delegate as out, so the delegate must assign it
        /// and the caller sees that new value. If no delegate is set, the flag keeps whatever the
        /// caller passed in. OnKeyUp and OnChar follow the same pattern.
        /// </summary>
        public void OnKeyDown(int keyCode, int repeatCount, int keyFlags, ref bool handled) {
            if (m_OnKeyDownDelegate != null) {
                m_OnKeyDownDelegate.Invoke(keyCode, repeatCount, keyFlags, out handled);
            }
        }
        
        public void OnKeyUp(int keyCode, int repeatCount, int keyFlags, ref bool handled) {
            if (m_OnKeyUpDelegate != null) {
                m_OnKeyUpDelegate.Invoke(keyCode, repeatCount, keyFlags, out handled);
            }
        }
        
        public void OnChar(int charCode, int repeatCount, int keyFlags, ref bool handled) {
            if (m_OnCharDelegate != null) {
                m_OnCharDelegate.Invoke(charCode, repeatCount, keyFlags, out handled);
            }
        }
        
        /// <summary>
        /// Void events like this one are plain pass-throughs: the arguments go to the delegate
        /// unchanged, and nothing is returned to the sender.
        /// </summary>
        public void OnMouseButtonDown(MouseButtonEnum button, int x, int y, int keyFlags) {
            if (m_OnMouseButtonDownDelegate != null) {
                m_OnMouseButtonDownDelegate.Invoke(button, x, y, keyFlags);
            }
        }
        
        public void OnMouseButtonUp(MouseButtonEnum button, int x, int y, int keyFlags) {
            if (m_OnMouseButtonUpDelegate != null) {
                m_OnMouseButtonUpDelegate.Invoke(button, x, y, keyFlags);
            }
        }
        
        public void OnMouseDoubleClick(int x, int y, int keyFlags) {
            if (m_OnMouseDoubleClickDelegate != null) {
                m_OnMouseDoubleClickDelegate.Invoke(x, y, keyFlags);
            }
        }
        
        public void OnMouseMove(int x, int y, int keyFlags) {
            if (m_OnMouseMoveDelegate != null) {
                m_OnMouseMoveDelegate.Invoke(x, y, keyFlags);
            }
        }
        
        public void OnMouseWheel(int delta, int x, int y, int keyFlags) {
            if (m_OnMouseWheelDelegate != null) {
                m_OnMouseWheelDelegate.Invoke(delta, x, y, keyFlags);
            }
        }
        
        /// <summary>
        /// If a handler is set, the cancel value it assigns is written back to the sender. For
        /// example, setting cancel to true in answer to a move from (0,0) to (0,120) passes true
        /// back.
        /// </summary>
        public void OnScroll(int oldX, int oldY, int newX, int newY, ref bool cancel) {
            if (m_OnScrollDelegate != null) {
                m_OnScrollDelegate.Invoke(oldX, oldY, newX, newY, out cancel);
            }
        }
        
        /// <summary>
        /// Same write-back of cancel as OnScroll, but the only input is the requested scale.
        /// </summary>
        public void OnScale(int scale, ref bool cancel) {
            if (m_OnScaleDelegate != null) {
                m_OnScaleDelegate.Invoke(scale, out cancel);
            }
        }
        
        /// <summary>
        /// The deviceContext integer is passed to the delegate without being changed or checked.
        /// </summary>
        public void OnDraw(int deviceContext) {
            if (m_OnDrawDelegate != null) {
                m_OnDrawDelegate.Invoke(deviceContext);
            }
        }
        
        public void OnEditorBlockChanged(int oldBlockIndex, int newBlockIndex) {
            if (m_OnEditorBlockChangedDelegate != null) {
                m_OnEditorBlockChangedDelegate.Invoke(oldBlockIndex, newBlockIndex);
            }
        }
        
        public void OnSymbolSelected(FREngine.FRRectangle symbolRectangle) {
            if (m_OnSymbolSelectedDelegate != null) {
                m_OnSymbolSelectedDelegate.Invoke(symbolRectangle);
            }
        }
        
        /// <summary>
        /// Only OnActivePageChanging (below) can return a cancel flag; this event carries just the
        /// page.
        /// </summary>
        public void OnActivePageChanged(FREngine.FRPage page) {
            if (m_OnActivePageChangedDelegate != null) {
                m_OnActivePageChangedDelegate.Invoke(page);
            }
        }
        
        /// <summary>
        /// The handler's out assignment of cancel is written into the caller's ref flag. With no
        /// handler, the caller's starting value is returned unchanged.
        /// </summary>
        public void OnActivePageChanging(FREngine.FRPage page, ref bool cancel) {
            if (m_OnActivePageChangingDelegate != null) {
                m_OnActivePageChangingDelegate.Invoke(page, out cancel);
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the delegate gets no details about which options changed.
        /// </summary>
        public void OnOptionsChanged() {
            if (m_OnOptionsChangedDelegate != null) {
                m_OnOptionsChangedDelegate.Invoke();
            }
        }

        /// <summary>
        /// Because the constructor is internal, only code in the same assembly can create the
        /// helper. Setting every field to zero or null gives the same values the runtime would
        /// assign by default, so a new helper forwards no events until delegates are assigned.
        /// </summary>
        internal DITextEditorEvents_SinkHelper() {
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
