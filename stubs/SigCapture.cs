// Stands in for the signature pad control pDoc.SigCapture.Capture: takes the ink from the mouse instead of a pad.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace pDoc.SigCapture
{
    public class Capture : UserControl
    {
        private readonly List<List<Point>> _strokes = new List<List<Point>>();
        private bool _capturing;
        private string _signerInfo = string.Empty;

        public bool UseTabletDisplay { get; set; }
        public string TabletDisplayName { get; set; }
        public string TabletDisplaySerialNumber { get; set; }
        /// <summary>Empty until GetDeviceInfo; then names the mouse as the pad.</summary>
        public string PadName { get; private set; } = string.Empty;
        public Color InkColor { get; set; } = Color.Black;
        public string AffirmationText { get; set; } = string.Empty;
        public bool EnableSmoothing { get; set; }
        public IntPtr SigViewer { get; set; }
        public short InkThickness { get; set; } = 1;
        public int MinSigPoints { get; set; }
        public bool IsSignature { get { int n = _strokes.Sum(s => s.Count); return n > 0 && n >= MinSigPoints; } }

        public Capture()
        {
            DoubleBuffered = true;
        }

        public void GetDeviceInfo() { PadName = "Mouse"; }
        public void StartSign() { _capturing = true; }
        public void CloseConnection() { _capturing = false; }
        public void ClearSign() { _strokes.Clear(); Invalidate(); }
        public void SetSignatureInfo(string first, string last, string email, string other) { _signerInfo = string.Join("|", first, last, email, other); }

        /// <summary>The signer line, then one line per stroke of "x,y" points in control pixels.</summary>
        public string GetSignatureData()
        {
            if (_strokes.Sum(s => s.Count) == 0) return string.Empty;
            StringBuilder sb = new StringBuilder(_signerInfo).Append('\n');
            foreach (List<Point> stroke in _strokes)
            {
                sb.Append(string.Join(" ", stroke.Select(p => p.X + "," + p.Y))).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Base64 PNG of the strokes fitted into width x height (upscaling capped at maxUpscale when asked).</summary>
        public string GetSignatureImage(int format, Color background, int width, int height, bool keepAspect, bool transparent, bool maxUpscaleOn, float maxUpscale)
        {
            List<Point> all = _strokes.SelectMany(s => s).ToList();
            if (all.Count == 0 || width <= 0 || height <= 0) return string.Empty;
            float pad = InkThickness;
            float minX = all.Min(p => p.X), minY = all.Min(p => p.Y);
            float inkW = Math.Max(1, all.Max(p => p.X) - minX), inkH = Math.Max(1, all.Max(p => p.Y) - minY);
            float sx = (width - 2 * pad) / inkW, sy = (height - 2 * pad) / inkH;
            if (keepAspect) sx = sy = Math.Min(sx, sy);
            if (maxUpscaleOn && maxUpscale > 0) { sx = Math.Min(sx, maxUpscale); sy = Math.Min(sy, maxUpscale); }
            float offX = (width - inkW * sx) / 2, offY = (height - inkH * sy) / 2;
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(InkColor, InkThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            using (SolidBrush dot = new SolidBrush(InkColor))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(transparent ? Color.Transparent : background);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (List<Point> stroke in _strokes)
                {
                    PointF[] pts = stroke.Select(p => new PointF(offX + (p.X - minX) * sx, offY + (p.Y - minY) * sy)).ToArray();
                    if (pts.Length == 1) g.FillEllipse(dot, pts[0].X - pen.Width / 2, pts[0].Y - pen.Width / 2, pen.Width, pen.Width);
                    else g.DrawLines(pen, pts);
                }
                bmp.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_capturing && e.Button == MouseButtons.Left) { _strokes.Add(new List<Point> { e.Location }); Invalidate(); }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_capturing && e.Button == MouseButtons.Left && _strokes.Count > 0) { _strokes[_strokes.Count - 1].Add(e.Location); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = EnableSmoothing ? SmoothingMode.AntiAlias : SmoothingMode.None;
            if (!string.IsNullOrEmpty(AffirmationText)) e.Graphics.DrawString(AffirmationText, Font, Brushes.Gray, 2, Height - Font.Height - 2);
            using (Pen pen = new Pen(InkColor, InkThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            {
                foreach (List<Point> stroke in _strokes.Where(s => s.Count > 1)) e.Graphics.DrawLines(pen, stroke.ToArray());
            }
        }
    }
}
