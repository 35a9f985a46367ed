/*
 * Loads a PDF file into memory, optionally with an open password, and prints a page range through
 * Windows Forms printing, either straight to the printer or in a preview dialog. Print zeroes the
 * margins, hooks OnPrintPage, and disposes the PDF and rasterizer once printing or the preview
 * ends. OnPrintPage renders one page per call and advances a shared page index until it reaches
 * the end page.
 */
using ceTe.DynamicPDF.Rasterizer;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace SignTool {
	public class PdfPrint {
		private PdfRasterizer _rasterizer;
		/// <summary>
		/// Zero-based index of the next page to render, while the start and end page numbers are
		/// one-based.
		/// </summary>
		private int _currentPage;
		private int _startPage;
		private int _endPage;
		private InputPdf _openedPDF;
		private bool _preview;
		// The caller may hand in the document its print dialog was set up with, so the printer
		// chosen there is used.
		public PrintDocument Document = new PrintDocument();
		public PdfPrint(string filePath,
				string openPwd,
				bool secureOpenPwd,
				int startPageNo,
				int endPageNo,
				bool isPreview) {
			if(secureOpenPwd) {
				using(var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
					var buffer = System.IO.File.ReadAllBytes(filePath);
					fs.Read(buffer, 0, Convert.ToInt32(fs.Length));
					fs.Close();
					_openedPDF = new InputPdf(buffer, openPwd);
				}
			} else {
				using(var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
					var buffer = System.IO.File.ReadAllBytes(filePath);
					fs.Read(buffer, 0, Convert.ToInt32(fs.Length));
					fs.Close();
					_openedPDF = new InputPdf(buffer);
				}
			}
			_rasterizer = new PdfRasterizer(_openedPDF);

			_startPage = startPageNo;
			_endPage = endPageNo;
			_preview = isPreview;
		}

		public void Print() {
			// Converts the one-based start page to an index, so start page 1 renders pages[0]
			// first.
			_currentPage = _startPage-1;

			PrintDocument pd = Document;
			pd.DefaultPageSettings.Margins.Left = 0;
			pd.DefaultPageSettings.Margins.Top = 0;
			pd.DefaultPageSettings.Margins.Right = 0;
			pd.DefaultPageSettings.Margins.Bottom = 0;
			pd.OriginAtMargins = true;
			pd.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
			if(_preview) {
				PrintPreviewDialog ppd = new PrintPreviewDialog();
				ppd.Activated += new EventHandler(previewDialog_Activated);
				ppd.Document = pd;
				ppd.ClientSize = new System.Drawing.Size(600, 700);
				ppd.ShowDialog();
			} else {
				pd.Print();
			}

			if(_openedPDF != null) {
				_openedPDF.Dispose();
			}
			if(_rasterizer != null) {
				_rasterizer.Dispose();
			}
		}
		private void previewDialog_Activated(object sender, EventArgs e) {
			// Resets the index when the preview dialog is activated, so its pages begin again at
			// the start page.
			_currentPage = _startPage-1;
		}
		//This event handler uses the PdfRasterizer to draw a PDF to the a Graphics class. It
		//draws the PDF at 300 DPI for a nice sharp print for dark text.

		public void OnPrintPage(object sender, PrintPageEventArgs e) {
			e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Display;
			PdfRasterizerPageList pages = _rasterizer.Pages;
			// Renders the page at the current index, then moves the index forward.
			System.Drawing.Bitmap bitmap = pages[_currentPage++].DrawToBitmap(BitmapColorFormat.Color24bpp, ImageSize.Dpi300);
			float left = e.PageSettings.HardMarginX;
			float top = e.PageSettings.HardMarginY;
			// Offsets the image by the hard margin and shrinks it by twice that margin on each
			// axis.
			e.Graphics.DrawImage(bitmap, left, top, e.MarginBounds.Width - 2 * left, e.MarginBounds.Height - 2 * top);
			bitmap.Dispose();
			// Stops once the index equals the end page number: start 2 and end 4 print indices 1,
			// 2 and 3, which are three pages.
			e.HasMorePages = (_currentPage != _endPage);
		}
	}
}
