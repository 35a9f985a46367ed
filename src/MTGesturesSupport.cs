using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace SignTool
{
    /// <summary>
    /// Receives the Windows touch gesture messages (WM_GESTURE) of the main window and hands them
    /// on: a quick horizontal swipe turns the page, a pinch zooms, and a pan scrolls the page.
    /// </summary>
    public class MTGesturesSupport : NativeWindow
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MTGesturesSupport));
        private const int WM_GESTURENOTIFY = 0x011A;
        private const int WM_GESTURE = 0x0119;
        private const int GID_ZOOM = 3;
        private const int GID_PAN = 4;
        private const int GF_BEGIN = 0x1;
        private const int GF_END = 0x4;
        private const int GC_ALLGESTURES = 0x1;
        // A pan shorter than this, slower than this, or more vertical than horizontal is no swipe.
        private const int SWIPE_DISTANCE = 100;
        private const int SWIPE_MILLISECONDS = 500;
        // The finger distance must change by a quarter before the zoom steps once.
        private const double ZOOM_STEP_RATIO = 1.25;

        [StructLayout(LayoutKind.Sequential)]
        private struct GESTURECONFIG
        {
            public int dwID;
            public int dwWant;
            public int dwBlock;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct GESTUREINFO
        {
            public int cbSize;
            public int dwFlags;
            public int dwID;
            public IntPtr hwndTarget;
            public short x;
            public short y;
            public int dwInstanceID;
            public int dwSequenceID;
            public long ullArguments;
            public int cbExtraArgs;
        }

        [DllImport("user32.dll")]
        private static extern bool SetGestureConfig(IntPtr hWnd, int dwReserved, int cIDs, [In] GESTURECONFIG[] pGestureConfig, int cbSize);
        [DllImport("user32.dll")]
        private static extern bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);
        [DllImport("user32.dll")]
        private static extern bool CloseGestureInfoHandle(IntPtr hGestureInfo);

        private PDFSigner _form;
        private Point _panStart;
        private Point _panLast;
        private DateTime _panStartTime;
        private long _zoomDistance;

        public MTGesturesSupport(PDFSigner form)
        {
            _form = form;
            _form.HandleCreated += new EventHandler(Form_HandleCreated);
            _form.HandleDestroyed += new EventHandler(Form_HandleDestroyed);
            if (_form.IsHandleCreated)
            {
                AssignHandle(_form.Handle);
            }
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {
            AssignHandle(_form.Handle);
        }

        private void Form_HandleDestroyed(object sender, EventArgs e)
        {
            ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == WM_GESTURENOTIFY)
                {
                    // Pan is not delivered in every direction unless asked for.
                    GESTURECONFIG[] config = new GESTURECONFIG[] { new GESTURECONFIG { dwID = 0, dwWant = GC_ALLGESTURES, dwBlock = 0 } };
                    SetGestureConfig(_form.Handle, 0, 1, config, Marshal.SizeOf(typeof(GESTURECONFIG)));
                }
                else if (m.Msg == WM_GESTURE)
                {
                    GESTUREINFO info = new GESTUREINFO();
                    info.cbSize = Marshal.SizeOf(typeof(GESTUREINFO));
                    if (GetGestureInfo(m.LParam, ref info) && HandleGesture(info.dwID, info.dwFlags, new Point(info.x, info.y), info.ullArguments))
                    {
                        CloseGestureInfoHandle(m.LParam);
                        m.Result = IntPtr.Zero;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("MTGesturesSupport WndProc :: Exception = " + ex.Message);
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Turns one decoded gesture message into the main window's page, zoom or scroll action.
        /// Returns true when the gesture was used.
        /// </summary>
        private bool HandleGesture(int id, int flags, Point location, long arguments)
        {
            if (id == GID_ZOOM)
            {
                // For a pinch the argument is the distance between the two fingers.
                if ((flags & GF_BEGIN) != 0 || _zoomDistance <= 0)
                {
                    _zoomDistance = arguments;
                }
                else if (arguments >= _zoomDistance * ZOOM_STEP_RATIO || arguments * ZOOM_STEP_RATIO <= _zoomDistance)
                {
                    _form.TriggerZoomOption(arguments > _zoomDistance ? 1 : -1);
                    _zoomDistance = arguments;
                }
                return true;
            }
            if (id == GID_PAN)
            {
                if ((flags & GF_BEGIN) != 0)
                {
                    _panStart = location;
                    _panLast = location;
                    _panStartTime = DateTime.Now;
                }
                else if ((flags & GF_END) != 0)
                {
                    int dx = location.X - _panStart.X;
                    int dy = location.Y - _panStart.Y;
                    if (Math.Abs(dx) >= SWIPE_DISTANCE && Math.Abs(dx) > 2 * Math.Abs(dy) && (DateTime.Now - _panStartTime).TotalMilliseconds <= SWIPE_MILLISECONDS)
                    {
                        // A swipe to the left brings the next page, to the right the previous one.
                        _form.TriggerPageMove(dx < 0 ? 1 : -1);
                    }
                }
                else
                {
                    SplitContainer viewer = _form.Controls.OfType<SplitContainer>().FirstOrDefault();
                    if (viewer != null)
                    {
                        // AutoScrollPosition reads negative; the page follows the finger.
                        Point scroll = viewer.Panel2.AutoScrollPosition;
                        _form.SetSplitterPosition(-scroll.X - (location.X - _panLast.X), -scroll.Y - (location.Y - _panLast.Y));
                    }
                    _panLast = location;
                }
                return true;
            }
            return false;
        }
    }
}
