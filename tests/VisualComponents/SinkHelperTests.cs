/*
 * Checks the sink helper classes, which take the calls an event source makes and pass each one to
 * a delegate field the handler sets. Where the delegate has an out parameter, the helper hands the
 * caller's ref value through it, so the handler's assignment replaces the caller's value. One list
 * logs the calls across three helpers, which checks both their arguments and their order. The
 * second test shows that with no delegate set, the calls return without throwing and leave the ref
 * values as they were.
 */
using System.Collections.Generic;
using FineReaderVisualComponents;
using FREngine;
using Xunit;

namespace Tests.VisualComponents
{
    /// <summary>The sink helpers hand the component's callbacks to the handlers set.</summary>
    public class SinkHelperTests
    {
        [Fact]
        public void CallbacksReachTheHandlerAndItsOutValueIsTheRefResult()
        {
            var calls = new List<string>();

            var command = new ICommandEvents_SinkHelper();
            // The handler sets handled to false, so commandFlag, passed in as true, has to come
            // back false.
            command.m_OnCommandDelegate = (MenuItemEnum item, out bool handled) => { calls.Add("command " + item); handled = false; };
            bool commandFlag = true;
            command.OnCommand(MenuItemEnum.MI_Paste, ref commandFlag);
            Assert.False(commandFlag);

            var editor = new ITextEditorEvents_SinkHelper();
            editor.m_OnKeyDownDelegate = (int a, int b, int c, out bool d) => { calls.Add(string.Format("key {0} {1} {2}", a, b, c)); d = true; };
            editor.m_OnMouseWheelDelegate = (a, b, c, d) => calls.Add(string.Format("wheel {0} {1} {2} {3}", a, b, c, d));
            var page = new FRRectangle();
            // Logs symbol only when it receives the object passed to OnSymbolSelected below.
            editor.m_OnSymbolSelectedDelegate = r => calls.Add(r == page ? "symbol" : "other symbol");
            bool keyFlag = false;
            editor.OnKeyDown(65, 2, 8, ref keyFlag);
            editor.OnMouseWheel(-120, 10, 20, 4);
            editor.OnSymbolSelected(page);
            Assert.True(keyFlag);

            var dispatch = new DITextEditorEvents_SinkHelper();
            dispatch.m_OnScrollDelegate = (int oldX, int oldY, int newX, int newY, out bool cancel) => { calls.Add(string.Format("scroll {0} {1} {2} {3}", oldX, oldY, newX, newY)); cancel = true; };
            bool scrollCancel = false;
            dispatch.OnScroll(1, 2, 3, 4, ref scrollCancel);
            Assert.True(scrollCancel);

            // The entries follow the order of the calls above, so each forwarded call is logged
            // before the next one is made.
            Assert.Equal(new[] { "command MI_Paste", "key 65 2 8", "wheel -120 10 20 4", "symbol", "scroll 1 2 3 4" }, calls);
        }

        [Fact]
        public void WithoutAHandlerTheCallersValueStays()
        {
            // The starting values mix true and false, so a change in either direction would show.
            bool flag = true, scale = true, cancel = false;
            new ICommandEvents_SinkHelper().OnCommand(MenuItemEnum.MI_Copy, ref flag);
            new ITextEditorEvents_SinkHelper().OnScale(150, ref scale);
            // A null page does not throw when no handler is set.
            new DITextEditorEvents_SinkHelper().OnActivePageChanging(null, ref cancel);
            new DITextEditorEvents_SinkHelper().OnOptionsChanged();

            Assert.True(flag);
            Assert.True(scale);
            Assert.False(cancel);
        }
    }
}
