/*
 * Shows a PDF one page at a time, scaled to fit the screen, and prints a chosen range of its
 * pages. On load, iTextSharp's PdfReader counts the pages and the combo box is filled with the
 * page numbers 1..N. Every page change goes through the combo's SelectedIndexChanged handler,
 * which sets the button states and calls DrawImage; DrawImage reads the file again, rasterizes the
 * selected page to a bitmap sized to the screen's working area, and resizes the form around it.
 * Printing builds a new rasterizer and PrintDocument and lets the print dialog choose a range. The
 * PrintPage handler then renders one page per call, advancing a shared zero-based counter until it
 * reaches an exclusive end index.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using iTextSharp.text.pdf;
using System.Drawing.Printing;
using System.Drawing;
using ceTe.DynamicPDF.Rasterizer;
namespace SignTool
{
    public partial class PrintPreviewForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Write-only. It is read on load, on every redraw and on every print, so it must be set
        /// before the form is shown.
        /// </summary>
        public string PDFFileName
        {
            set
            {
                _pdfFileName = value;
            }
        }

        /// <summary>
        /// Used only when SecurewithOpenPwd is true. It goes to PdfReader as UTF-8 bytes and to
        /// InputPdf as a string.
        /// </summary>
        public string strOwnerPassword { set { _ownerPwd = value; } }
        /// <summary>
        /// Chooses the password-taking open path in each of the three places that open the file.
        /// </summary>
        public bool SecurewithOpenPwd { set { _secureWithOpenPwd = value; } }

        #region "Private Varibles"
        private string _ownerPwd = string.Empty;
        private string _pdfFileName;
        private bool _secureWithOpenPwd;
        /// <summary>
        /// Horizontal screen DPI, captured in OpenSignerVersionFile and used to convert page sizes
        /// from points (1/72 inch) into pixels. It stays 0 until then.
        /// </summary>
        private float _fScreenDPIX = 0;
        /// <summary>
        /// Stays open for the form's lifetime so printDocument can read the page count. It is
        /// closed in FormClosing.
        /// </summary>
        PdfReader _reader;
        /// <summary>
        /// Replaced on each redraw and on each print, and disposed at the end of each.
        /// </summary>
        InputPdf _openedPDF;
        /// <summary>
        /// Used only for printing. It is kept in a field because PrintDocument_OnPrintPage reads it
        /// on every page while Print() runs.
        /// </summary>
        PdfRasterizer _rasterizer;
        PrintDocument _printDocument;

        PrintDialog _printDialog;
        /// <summary>
        /// Zero-based index of the next page to print, advanced by the print handler. _printEndPage
        /// is the exclusive bound: pages 2 to 4 give start 1 and end 4, so indices 1, 2 and 3 are
        /// printed.
        /// </summary>
        int _printStartPage = 0;
        int _printEndPage = 0;

        string _messageCaption;
        public string MessageCaption
        {
            get { return _messageCaption; }
            set { _messageCaption = value; }
        }
        #endregion

        public PrintPreviewForm()
        {
            InitializeComponent();
        }

        #region "Control Events"

        #region " Form Load And Close Events "

        /// <summary>
        /// The picture box and panel must exist before OpenSignerVersionFile runs. Its setting of
        /// SelectedIndex fires the first DrawImage, which uses both.
        /// </summary>
        private void PrintPreviewForm_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();

            // A static system event. It is removed in FormClosing so the closed form is not kept
            // alive or redrawn.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);

            _innerpic = new PictureBox();
            _pnlImagePanel = new Panel();
            _pnlImagePanel.BackColor = Color.Gray;
            // Following function reads PDF file and load it into 
            // Dropdown.
            OpenSignerVersionFile();
        }

        /// <summary>
        /// Recomputes the page size from the new working area, still using the DPI captured at
        /// load.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            DrawImage();
        }

        /// <summary>
        /// Replaces the designer's fixed English tooltips and title with localized resource
        /// strings.
        /// </summary>
        private void SetCultureInfoControls()
        {
            this.hToolPrint.ToolTipText = ResourceSigner.Common_PrintPDF;
            this.hToolFirstPage.ToolTipText = ResourceSigner.Main_FirstPage;
            this.hToolPreviousPage.ToolTipText = ResourceSigner.Main_PreviousPage;
            this.hToolNextPage.ToolTipText = ResourceSigner.Main_NextPage;
            this.hToolLastPage.ToolTipText = ResourceSigner.Main_LastPage;

            this.Text = ResourceSigner.PrintPreview_Title;
        }


        /// <summary>
        /// Unhooks the static event first, then releases the file held by the page-count reader.
        /// </summary>
        private void PrintPreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (_reader != null)
            {
                _reader.Close();
            }
        }

        #endregion

        #region "Navigation Combobox changed"
        /// <summary>
        /// Navigation Combobox is Change - DropDownList is Changed.
        /// </summary>
        private void hToolcmbNavigation_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With one page or none, all four buttons are disabled. Otherwise the ends decide:
                // for 5 pages, index 0 disables First and Previous, and index 4 disables Next and
                // Last.
                if (hToolcmbNavigation.Items.Count > 1)
                {
                    if (hToolcmbNavigation.SelectedIndex == 0)
                    {
                        hToolFirstPage.Enabled = false;
                        hToolPreviousPage.Enabled = false;
                        hToolNextPage.Enabled = true;
                        hToolLastPage.Enabled = true;
                    }
                    else if (hToolcmbNavigation.SelectedIndex > 0 && hToolcmbNavigation.SelectedIndex < hToolcmbNavigation.Items.Count - 1)
                    {
                        hToolFirstPage.Enabled = true;
                        hToolPreviousPage.Enabled = true;
                        hToolNextPage.Enabled = true;
                        hToolLastPage.Enabled = true;
                    }
                    else if (hToolcmbNavigation.SelectedIndex == hToolcmbNavigation.Items.Count - 1)
                    {
                        hToolFirstPage.Enabled = true;
                        hToolPreviousPage.Enabled = true;
                        hToolNextPage.Enabled = false;
                        hToolLastPage.Enabled = false;
                    }
                }
                else
                {
                    hToolFirstPage.Enabled = false;
                    hToolPreviousPage.Enabled = false;
                    hToolNextPage.Enabled = false;
                    hToolLastPage.Enabled = false;
                }
                // Code to load as per user selection from Dropdowwn Control.
                DrawImage();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region "First Page Button Click"
        /// <summary>
        /// First page button Click Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hToolFirstPage_Click(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, which updates the buttons and
            // redraws. Setting the index it already has raises nothing.
            hToolcmbNavigation.SelectedIndex = 0;
        }
        #endregion

        #region "Previous Page Button Click"
        /// <summary>
        /// Privous Button Click Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hToolPreviousPage_Click(object sender, EventArgs e)
        {
            // The guard keeps the index from going below 0.
            if (hToolcmbNavigation.SelectedIndex > 0)
            {
                hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.SelectedIndex - 1;
            }
        }
        #endregion

        #region "Next Page Button Click"
        /// <summary>
        /// Next Button Click Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hToolNextPage_Click(object sender, EventArgs e)
        {
            // The guard keeps the index from going past the last page.
            if (hToolcmbNavigation.SelectedIndex < hToolcmbNavigation.Items.Count - 1)
            {
                hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.SelectedIndex + 1;
            }
        }
        #endregion

        #region "Last Page Button Click"
        /// <summary>
        /// Last Button Click Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hToolLastPage_Click(object sender, EventArgs e)
        {
            // Jumps to the last page through the same SelectedIndexChanged path.
            hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.Items.Count - 1;
        }
        #endregion


        #region "Print Button Click"
        /// <summary>
        /// Print Toolbar Click Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hToolPrint_Click(object sender, EventArgs e)
        {
            printDocument();
        }
        #endregion

        #region "Printing related"
        /// <summary>
        /// PrintDocument raises this once per printed sheet. Each call renders the page at
        /// _printStartPage at 300 dpi and stretches it over the margin bounds, less twice the hard
        /// printer margin on each axis.
        /// </summary>
        private void PrintDocument_OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Display units are hundredths of an inch on printers, the same units as MarginBounds
            // and HardMarginX/Y, so the rectangle arithmetic below matches.
            e.Graphics.PageUnit = GraphicsUnit.Display;
            System.Drawing.Bitmap bitmap;
            PdfRasterizerPageList pages = _rasterizer.Pages;
            // The post-increment renders the current index and then advances the shared counter
            // for the next call.
            bitmap = pages[_printStartPage++].DrawToBitmap(BitmapColorFormat.Indexed8bit, ImageSize.Dpi300);
            float leftMargin = e.PageSettings.HardMarginX;
            float topMargin = e.PageSettings.HardMarginY;
            //Display the actual size of a page, so we have to scale it to 
            //the fit the margin.
            e.Graphics.DrawImage(bitmap, leftMargin, topMargin,
            e.MarginBounds.Width - 2 * leftMargin, e.MarginBounds.Height - 2 * topMargin);
            // A new bitmap is made for every page, so each is freed as soon as it is drawn.
            bitmap.Dispose();
            // Printing stops once the counter reaches the exclusive end. For start 1 and end 4,
            // the calls print indices 1, 2 and 3, and the third call sets HasMorePages to false.
            e.HasMorePages = !(_printStartPage == _printEndPage);
        }
        #endregion

        #endregion

        #region "User Defined Methods"

        /// <summary>
        /// Method to open the PDF file and fill the page list.
        /// </summary>
        /// <remarks></remarks>
        private void OpenSignerVersionFile()
        {
            try
            {
                // The password-protected path, kept in step with the password use in DrawImage and
                // printDocument.
                if (_secureWithOpenPwd)
                {
                    UTF8Encoding Encoder = new UTF8Encoding();
            
                    // With the open-password option, the password is passed to the reader as UTF-8
                    // bytes, as the main window opens it.
                    _reader = new PdfReader(_pdfFileName, Encoder.GetBytes(_ownerPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFileName);
                }
                // The items are the ints 1..N at positions 0..N-1. So SelectedIndex equals the
                // page number minus one, and the combo's Text is the page number, which
                // ShowPrintDialog parses.
                int i = _reader.NumberOfPages;
                hToolcmbNavigation.Items.Clear();
                for (int j = 1; j <= i; j++)
                {
                    hToolcmbNavigation.Items.Insert(j - 1, j);
                }
                // A temporary Graphics is needed only to read the DPI. The finally block frees it
                // even if the read throws.
                Graphics grfx = this.CreateGraphics();
                try
                {
                    _fScreenDPIX = grfx.DpiX;
                }
                finally
                {
                    grfx.Dispose();
                }
                // Fires the first DrawImage. It must come after the items are filled and after
                // _fScreenDPIX is set, because the page-size calculation uses both.
                hToolcmbNavigation.SelectedIndex = 0;
                // Shows the total next to the combo, for example "of 12".
                hToollblPageNo.Text = ResourceSigner.Common_of + " " + _reader.NumberOfPages;
            }
            catch (Exception e)
            {
                // Failures, such as a wrong password or an unreadable file, are shown rather than
                // thrown, which leaves the combo empty.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Reopens the PDF from disk and renders only the page selected in the combo, sized to fit
        /// the screen. It then resizes and recenters the form around that image.
        /// </summary>
        private void DrawImage()
        {
            try
            {
                if (_secureWithOpenPwd)
                {
                    using (FileStream s = new FileStream(_pdfFileName, FileMode.Open, FileAccess.Read))
                    {
                        byte[] byDataOriginalPdf = System.IO.File.ReadAllBytes(_pdfFileName);
                        s.Read(byDataOriginalPdf, 0, Convert.ToInt32(s.Length));
                        s.Close();
                        _openedPDF = new InputPdf(byDataOriginalPdf, _ownerPwd);
                    }
                }
                else
                {
                    using (FileStream s = new FileStream(_pdfFileName, FileMode.Open, FileAccess.Read))
                    {
                        byte[] byDataOriginalPdf = System.IO.File.ReadAllBytes(_pdfFileName);
                        s.Read(byDataOriginalPdf, 0, Convert.ToInt32(s.Length));
                        s.Close();
                        _openedPDF = new InputPdf(byDataOriginalPdf);
                    }

                }
                // The using block disposes the rasterizer before _openedPDF is disposed below,
                // since the rasterizer is built on it.
                using (PdfRasterizer rasterizer = new PdfRasterizer(_openedPDF))
                {
                    // Page sizes are in points. At 96 DPI, a 612 by 792 page becomes 816 by 1056
                    // pixels.
                    double dbWidth = _openedPDF.Pages[hToolcmbNavigation.SelectedIndex].Width;
                    double dbHeight = _openedPDF.Pages[hToolcmbNavigation.SelectedIndex].Height;

                    double dbTotalWidth = (_fScreenDPIX * dbWidth) / 72;
                    double dbTotalHeight = (_fScreenDPIX * dbHeight) / 72;

                    Screen myscreen = Screen.FromControl(this);
                    // The usable height leaves room for the toolbar plus 40 pixels; the usable
                    // width leaves 15 pixels.
                    double dbDisplayHeight = myscreen.WorkingArea.Height - hTool.Height - 40; //height
                    double dbDisplayWidth = myscreen.WorkingArea.Width - 15;    //width

                    // On a portrait screen the page fits the width. A 1080-wide working area gives
                    // a width of 1040, and an 816 by 1056 page then gets a height of 1040 × 1056 /
                    // 816 ≈ 1346.
                    if (myscreen.WorkingArea.Width < myscreen.WorkingArea.Height)
                    {
                        dbDisplayWidth = myscreen.WorkingArea.Width - 40;   //width

                        dbDisplayHeight = dbDisplayWidth * dbTotalHeight / dbTotalWidth;

                        dbTotalHeight = dbDisplayHeight;   //height
                        dbTotalWidth = dbDisplayWidth;   //width
                    }
                    else
                    {
                        // On a landscape screen the page fits the height. A 1040-high working area
                        // minus a 31-pixel toolbar and 40 pixels gives 969, so the width is 969 ×
                        // 816 / 1056 ≈ 749. The DPI cancels in this ratio, so only the page's
                        // aspect ratio matters.
                        dbDisplayWidth = dbDisplayHeight * dbTotalWidth / dbTotalHeight;

                        dbTotalHeight = dbDisplayHeight;   //height
                        dbTotalWidth = dbDisplayWidth;   //width
                    }

                    // A fixed pixel size makes the rasterizer produce a bitmap exactly as large as
                    // the fitted area.
                    ceTe.DynamicPDF.Rasterizer.FixedImageSize newsize = new ceTe.DynamicPDF.Rasterizer.FixedImageSize((float)dbTotalWidth, (float)dbTotalHeight);

                    Bitmap bitmap = rasterizer.Pages[hToolcmbNavigation.SelectedIndex].DrawToBitmap(BitmapColorFormat.Indexed8bit, newsize);
                    _innerpic.Refresh();
                    _innerpic.Image = null;
                    _innerpic.Top = 0;
                    _innerpic.Left = 0;

                    _innerpic.Image = bitmap;
                    // The picture box takes the bitmap's size, the panel the picture box's size,
                    // and the form the panel's size plus 45 by 70 pixels for the border, toolbar
                    // and offset.
                    _innerpic.Size = _innerpic.Image.Size;

                    _pnlImagePanel.Location = new Point(20, hTool.Height);
                    _pnlImagePanel.Size = new Size(_innerpic.Width, _innerpic.Height);

                    this.Width = _pnlImagePanel.Width + 45;
                    this.Height = _pnlImagePanel.Height + 70;

                    _pnlImagePanel.BorderStyle = BorderStyle.FixedSingle;

                    _pnlImagePanel.Controls.Add(_innerpic);
                    this.Controls.Add(_pnlImagePanel);

                    // Centers on the primary screen's working area, while the fit above used the
                    // screen that holds the form.
                    this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
                    this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;

                }
                _openedPDF.Dispose();
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Prepares a fresh PDF, rasterizer and PrintDocument for one print job, runs the dialog
        /// and printing, then disposes the PDF and rasterizer.
        /// </summary>
        private void printDocument()
        {

            try
            {
                // Comes from the reader opened in OpenSignerVersionFile, so that method must have
                // succeeded for printing to work.
                int total = _reader.NumberOfPages;
                if (_secureWithOpenPwd)
                {
                    using (FileStream s = new FileStream(_pdfFileName, FileMode.Open, FileAccess.Read))
                    {
                        byte[] byDataOriginalPdf = System.IO.File.ReadAllBytes(_pdfFileName);
                        s.Read(byDataOriginalPdf, 0, Convert.ToInt32(s.Length));
                        s.Close();
                        _openedPDF = new InputPdf(byDataOriginalPdf, _ownerPwd);
                    }
                }
                else
                {
                    using (FileStream s = new FileStream(_pdfFileName, FileMode.Open, FileAccess.Read))
                    {
                        byte[] byDataOriginalPdf = System.IO.File.ReadAllBytes(_pdfFileName);
                        s.Read(byDataOriginalPdf, 0, Convert.ToInt32(s.Length));
                        s.Close();
                        _openedPDF = new InputPdf(byDataOriginalPdf);
                    }

                }
                // The rasterizer must stay alive until ShowPrintDialog returns, because Print()
                // calls the page handler synchronously inside it.
                _rasterizer = new PdfRasterizer(_openedPDF);
                _printStartPage = 0;
                // Defaults to all pages. ShowPrintDialog overwrites these from the user's choice.
                _printEndPage = total;
                _printDocument = new PrintDocument();

                // Zero margins make MarginBounds span the whole page, which the page handler fills
                // with each page image.
                _printDocument.DefaultPageSettings.Margins.Left = 0;
                _printDocument.DefaultPageSettings.Margins.Top = 0;
                _printDocument.DefaultPageSettings.Margins.Right = 0;
                _printDocument.DefaultPageSettings.Margins.Bottom = 0;
                _printDocument.OriginAtMargins = true;

                // The dialog's page-number boxes are limited to 1..N.
                _printDocument.PrinterSettings.FromPage = 1;
                _printDocument.PrinterSettings.ToPage = _reader.NumberOfPages;
                _printDocument.PrinterSettings.MinimumPage = 1;
                _printDocument.PrinterSettings.MaximumPage = _reader.NumberOfPages;

                // Attached to a new PrintDocument each time, so the handler is never added twice
                // to the same document.
                _printDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_OnPrintPage);

                ShowPrintDialog(null, null);

                if (_openedPDF != null)
                {
                    _openedPDF.Dispose();
                }
                if (_rasterizer != null)
                {
                    _rasterizer.Dispose();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// sender and e are unused. printDocument calls this with nulls.
        /// </summary>
        private void ShowPrintDialog(object sender, EventArgs e)
        {
            _printDialog = new PrintDialog();
            try
            {
                _printDialog.ShowNetwork = true;
                _printDialog.Document = _printDocument;
                // The page shown in the preview is preselected, so by default only it is printed:
                // as the range from that page to that page, since Mono's PrinterSettings refuses
                // PrintRange.CurrentPage. Set after Document, which brings the document's settings.
                _printDialog.PrinterSettings.PrintRange = PrintRange.SomePages;
                _printDialog.PrinterSettings.FromPage = _printDialog.PrinterSettings.ToPage = Convert.ToInt32(hToolcmbNavigation.Text);
                _printDialog.AllowSomePages = true;
                _printDialog.AllowCurrentPage = true;
                _printDialog.UseEXDialog = true;
                // On Cancel nothing is printed, and the counters keep the defaults set in
                // printDocument.
                if (_printDialog.ShowDialog() == DialogResult.OK)
                {
                    if (_printDialog.PrinterSettings.PrintRange == PrintRange.AllPages)
                    {
                        // MinimumPage and MaximumPage are one-based, so the start is shifted down
                        // by one and the end is kept as the exclusive bound that
                        // PrintDocument_OnPrintPage compares against.
                        _printStartPage = _printDialog.PrinterSettings.MinimumPage - 1;
                        _printEndPage = _printDialog.PrinterSettings.MaximumPage;
                    }
                    else if (_printDialog.PrinterSettings.PrintRange == PrintRange.CurrentPage)
                    {
                        // The current page 3 gives start 2 and end 3, so exactly one page is
                        // printed.
                        _printStartPage = Convert.ToInt32(hToolcmbNavigation.Text) - 1;
                        _printEndPage = Convert.ToInt32(hToolcmbNavigation.Text);
                    }
                    else if (_printDialog.PrinterSettings.PrintRange == PrintRange.SomePages)
                    {
                        // From 2 to 4 becomes start 1 and end 4, matching the zero-based,
                        // end-exclusive counter in the page handler.
                        _printStartPage = _printDialog.PrinterSettings.FromPage - 1;
                        _printEndPage = _printDialog.PrinterSettings.ToPage;
                    }

                    // Print returns after every page has been rendered. The counters are then
                    // cleared for the next job.
                    _printDocument.Print();
                    _printStartPage = 0;
                    _printEndPage = 0;
                }
            }
            catch (Exception ex)
            {
                // Print errors are only reported. printDocument still disposes the PDF and
                // rasterizer afterwards.
                MessageBox.Show(ResourceSigner.Common_MSG_PrintError + ex.Message);
            }
        }
        #endregion
    }
}
