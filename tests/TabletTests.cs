/*
 * Drives PDFSigner through its private members by reflection, using TestApp. Gestures go straight
 * into the gesture handler's HandleGesture, already decoded as WM_GESTURE would give them. The
 * pen-display path is entered by setting the fields the constructor would set and calling the
 * LocationChanged handler. After each step, TestApp.Pump runs the handlers before the test
 * asserts. Each test clears _dirty before closing its form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>Touch gestures, the pen-display recall window and the keyboard panel, driven from where the device input enters the program.</summary>
    public class TabletTests
    {
        /// <summary>
        /// Win32 gesture ids and flags. A flags value of 0 is an update between GF_BEGIN and
        /// GF_END.
        /// </summary>
        const int GID_ZOOM = 3, GID_PAN = 4, GF_BEGIN = 1, GF_END = 4;

        /// <summary>A gesture as MTGesturesSupport hands it on after decoding WM_GESTURE.</summary>
        static void Gesture(PDFSigner f, int id, int flags, int x, int y, long arguments)
        {
            // For GID_ZOOM, arguments is the distance between the two touch points. For a pan it
            // is passed as 0.
            TestApp.Call(TestApp.Get<object>(f, "_gesture"), "HandleGesture", id, flags, new Point(x, y), arguments);
            TestApp.Pump();
        }

        [Fact]
        public void Gestures_SwipeTurnsPage_PinchZooms_PanScrolls()
        {
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            try
            {
                var pages = TestApp.Get<ToolStripComboBox>(f, "hToolcmbNavigation");
                var zoom = TestApp.Get<ToolStripComboBox>(f, "hToolcmbZoom");
                // A 300 px pan to the left, with 10 px of drift, must act as a swipe to the next
                // page (index 0 to 1). The pan back to the right returns to page 0.
                Gesture(f, GID_PAN, GF_BEGIN, 600, 300, 0);
                Gesture(f, GID_PAN, GF_END, 300, 310, 0);
                Assert.Equal(1, pages.SelectedIndex);
                Gesture(f, GID_PAN, GF_BEGIN, 300, 300, 0);
                Gesture(f, GID_PAN, GF_END, 600, 300, 0);
                Assert.Equal(0, pages.SelectedIndex);

                string before = zoom.Text;
                // The finger distance goes from 100 to 200, so the zoom percentage must rise. Both
                // texts must parse as a number followed by "%".
                Gesture(f, GID_ZOOM, GF_BEGIN, 400, 400, 100);
                Gesture(f, GID_ZOOM, 0, 400, 400, 200);
                Assert.NotEqual(before, zoom.Text);
                Assert.True(int.Parse(zoom.Text.TrimEnd('%')) > int.Parse(before.TrimEnd('%')));

                Panel page = TestApp.Get<SplitContainer>(f, "_splitter1").Panel2;
                // A pan update from y 400 to 300 with no GF_END must scroll the page by 100 px.
                // AutoScrollPosition reports this as -100.
                Gesture(f, GID_PAN, GF_BEGIN, 400, 400, 0);
                Gesture(f, GID_PAN, 0, 400, 300, 0);
                Assert.Equal(100, -page.AutoScrollPosition.Y);
            }
            finally { TestApp.Set(f, "_dirty", false); f.Close(); TestApp.Pump(); }
        }

        [Fact]
        public void PenDisplay_RecallWindowShownThenWindowRestored_KeyboardPanelOnStatusBar()
        {
            PDFSigner f = TestApp.Start(TestApp.CopyOf());
            try
            {
                var statusBar = TestApp.Get<StatusBar>(f, "StatusBar1");
                Assert.Contains(TestApp.Get<StatusBarPanel>(f, "oskPanel"), statusBar.Panels.Cast<StatusBarPanel>());

                // What the constructor sets when a pen display is found on screen 0.
                TestApp.Set(f, "_GemviewSupport", true);
                TestApp.Set(f, "_useTabletDisplay", true);
                TestApp.Set(f, "_ScreenNumber", 0);
                // Calling the handler directly stands in for the window being moved.
                TestApp.Call(f, "PDFSigner_LocationChanged", f, EventArgs.Empty);
                TestApp.Pump();
                Form recall = TestApp.Get<Form>(f, "_frmrecall");
                Assert.True(recall != null && recall.Visible);
                Assert.False(TestApp.Get<ToolStripItem>(f, "mnuFile").Enabled);

                // The recall window has exactly one button. Clicking it must clear _frmrecall,
                // re-enable the menu and toolbar, and leave the form on the primary screen.
                recall.Controls.OfType<Button>().Single().PerformClick();
                TestApp.Pump();
                Assert.Null(TestApp.Get<Form>(f, "_frmrecall"));
                Assert.True(TestApp.Get<ToolStripItem>(f, "mnuFile").Enabled);
                Assert.True(TestApp.Get<ToolStripItem>(f, "hToolOpenFile").Enabled);
                Assert.True(Screen.FromControl(f).Primary);
            }
            finally { TestApp.Set(f, "_GemviewSupport", false); TestApp.Set(f, "_dirty", false); f.Close(); TestApp.Pump(); }
        }
    }
}
