// Stands in for ceTe.DynamicPDF.Rasterizer (commercial page renderer): renders through Docnet.Core (PDFium).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace ceTe.DynamicPDF.Rasterizer
{
    public enum BitmapColorFormat { Color24bpp, Indexed8bit, Format24bppRgb }

    /// <summary>Output size of a rendered page: a resolution, or an exact pixel size.</summary>
    public abstract class ImageSize
    {
        public static ImageSize Dpi300 => new DpiImageSize(300);

        /// <summary>Pixel size for a page of the given size in points.</summary>
        internal abstract SizeF Pixels(SizeF points);
    }

    public class DpiImageSize : ImageSize
    {
        private readonly float _dpi;
        public DpiImageSize(float dpi) { _dpi = dpi; }
        internal override SizeF Pixels(SizeF points) => new SizeF(points.Width * _dpi / 72f, points.Height * _dpi / 72f);
    }

    public class FixedImageSize : ImageSize
    {
        private readonly SizeF _size;
        public FixedImageSize(float width, float height) { _size = new SizeF(width, height); }
        internal override SizeF Pixels(SizeF points) => _size;
    }

    /// <summary>A PDF held in memory (with its open or owner password).</summary>
    public class InputPdf : IDisposable
    {
        internal byte[] Data;
        internal string Password;
        // Kept open while the document is: it gives the page count and the page sizes.
        private IDocReader _sizeReader;

        public InputPdf(byte[] data) : this(data, null) { }

        public InputPdf(byte[] data, string password)
        {
            Data = data;
            Password = string.IsNullOrEmpty(password) ? null : password;
            _sizeReader = Open(100.0);
            Pages = new InputPdfPageList(this, _sizeReader.GetPageCount());
        }

        public InputPdf(Stream stream) : this(ReadAll(stream)) { }

        public InputPdfPageList Pages { get; }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        internal IDocReader Open(double scale)
        {
            if (Data == null)
                throw new ObjectDisposedException(nameof(InputPdf));
            return Password == null ? DocLib.Instance.GetDocReader(Data, new PageDimensions(scale))
                : DocLib.Instance.GetDocReader(Data, Password, new PageDimensions(scale));
        }

        /// <summary>Page size in points as shown (rotation applied); 1/100 point precision.</summary>
        internal SizeF PageSize(int index)
        {
            if (_sizeReader == null)
                throw new ObjectDisposedException(nameof(InputPdf));
            using (IPageReader page = _sizeReader.GetPageReader(index))
                return new SizeF(page.GetPageWidth() / 100f, page.GetPageHeight() / 100f);
        }

        public void Dispose()
        {
            Data = null;
            if (_sizeReader != null)
            {
                _sizeReader.Dispose();
                _sizeReader = null;
            }
        }
    }

    public class InputPdfPageList
    {
        private readonly InputPdf _pdf;
        internal InputPdfPageList(InputPdf pdf, int count) { _pdf = pdf; Count = count; }
        public int Count { get; }
        public InputPdfPage this[int index] => new InputPdfPage(_pdf.PageSize(index));
    }

    public class InputPdfPage
    {
        internal InputPdfPage(SizeF size) { Width = size.Width; Height = size.Height; }
        public float Width { get; }
        public float Height { get; }
    }

    public class PdfRasterizer : IDisposable
    {
        public PdfRasterizer(InputPdf pdf) { Pages = new PdfRasterizerPageList(pdf); }
        public PdfRasterizerPageList Pages { get; }
        public void Dispose() { }
    }

    public class PdfRasterizerPageList
    {
        private readonly InputPdf _pdf;
        internal PdfRasterizerPageList(InputPdf pdf) { _pdf = pdf; }
        public int Count => _pdf.Pages.Count;
        public PdfRasterizerPage this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return new PdfRasterizerPage(_pdf, index);
            }
        }
    }

    public class PdfRasterizerPage
    {
        private readonly InputPdf _pdf;
        private readonly int _index;
        internal PdfRasterizerPage(InputPdf pdf, int index) { _pdf = pdf; _index = index; }

        /// <summary>Renders the page (with its annotations) at the requested size, on white; always 32-bit (Mono's PictureBox shows no 24-bit image).</summary>
        public Bitmap DrawToBitmap(BitmapColorFormat format, ImageSize size)
        {
            SizeF points = _pdf.PageSize(_index);
            SizeF pixels = size.Pixels(points);
            int width = Math.Max(1, (int)Math.Round(pixels.Width)), height = Math.Max(1, (int)Math.Round(pixels.Height));
            using (IDocReader doc = _pdf.Open(Math.Min(width / points.Width, height / points.Height)))
            using (IPageReader page = doc.GetPageReader(_index))
            {
                int w = page.GetPageWidth(), h = page.GetPageHeight();
                byte[] bgra = page.GetImage(RenderFlags.RenderAnnotations);
                using (Bitmap rendered = new Bitmap(w, h, PixelFormat.Format32bppArgb))
                {
                    BitmapData bits = rendered.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < h; y++)
                        Marshal.Copy(bgra, y * w * 4, bits.Scan0 + y * bits.Stride, w * 4);
                    rendered.UnlockBits(bits);
                    Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(result))
                    {
                        g.Clear(Color.White);
                        if (w == width && h == height)
                            g.DrawImageUnscaled(rendered, 0, 0);
                        else
                            g.DrawImage(rendered, new Rectangle(0, 0, width, height));
                    }
                    return result;
                }
            }
        }
    }
}
