using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using ceTe.DynamicPDF.Rasterizer;

namespace SignTool
{
    /// <summary>
    /// Viewer part of the main window: open, render, navigate, zoom, save, close and exit.
    /// </summary>
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        #region File menu

        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            hToolOpenFile_Click(sender, e);
        }

        private void mnuFileSave_Click(object sender, EventArgs e)
        {
            hToolSave_Click(sender, e);
        }

        private void mnuFileSaveAs_Click(object sender, EventArgs e)
        {
            ResetAllFlags();
            try
            {
                using (SaveFileDialog saveDlg = new SaveFileDialog())
                {
                    saveDlg.Filter = ResourceSigner.Main_PDFFiles + "|*.pdf";
                    saveDlg.Title = ResourceSigner.Main_SaveFile_Title;
                    saveDlg.DefaultExt = "pdf";
                    saveDlg.FileName = Path.GetFileName(_orgPDFFile);
                    saveDlg.InitialDirectory = Path.GetDirectoryName(_orgPDFFile);
                    if (saveDlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    _saveAs = true;
                    _saveAsFile = Path.GetFullPath(saveDlg.FileName);
                }
                // Saved as Save is, to the Save As target (SavePDFFile makes it the document).
                hToolSave_Click(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _saveAs = false;
            }
        }

        private void mnuFileClose_Click(object sender, EventArgs e)
        {
            ResetAllFlags();
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            if (!AskSaveAndDropWorkingCopy())
            {
                return;
            }
            // Back to the empty grey panel of a fresh start.
            _open = false;
            _innerpic.Image = null;
            _innerpic.Controls.Clear();
            _splitter1.Visible = false;
            _pnlDefaultPanel.Visible = true;
            this.Text = _caption;
            _orgPDFFile = string.Empty;
            _curFileName = null;
            statusPanel.Text = string.Empty;
            hToolcmbNavigation.Items.Clear();
            hToolcmbNavigation.Items.Insert(0, "1");
            hToolcmbNavigation.SelectedIndex = 0;
            hToolcmbZoom.Items.Clear();
            hToolcmbZoom.Items.Insert(0, _zoomPercentage);
            hToolcmbZoom.SelectedIndex = 0;
            hToollblPageNo.Text = ResourceSigner.Common_of;
            SetPermissions(false);
        }

        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            ResetAllFlags();
            // The save prompt and the clean-up are done by PDFSigner_FormClosing.
            this.Close();
        }

        private void PDFSigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_showCommentsFrm != null)
                {
                    _showCommentsFrm.Hide();
                }
                if (!AskSaveAndDropWorkingCopy())
                {
                    e.Cancel = true;
                    return;
                }
                // A signed-version window shows a temporary file, which goes with the window.
                if (_deleteOnClose && File.Exists(_orgPDFFile))
                {
                    File.Delete(_orgPDFFile);
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDFSigner_FormClosing :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Asks to save unsaved changes (Yes/No/Cancel) and removes the working copy. Returns false
        /// when the user cancels or the save fails; the document then stays open.
        /// </summary>
        private bool AskSaveAndDropWorkingCopy()
        {
            if (SavePendingEdits())
            {
                _dirty = true;
            }
            if (_dirty && File.Exists(_pdfFile))
            {
                DialogResult result = MessageBox.Show(ResourceSigner.Main_MSG_Document_SaveChanges, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel || (result == DialogResult.Yes && !SavePDFFile(_pdfFile)))
                {
                    return false;
                }
            }
            try
            {
                if (File.Exists(_pdfFile))
                {
                    // Readers not yet finalized may still hold the file.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    File.Delete(_pdfFile);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("AskSaveAndDropWorkingCopy :: Exception = " + ex.Message);
                }
            }
            _pdfFile = null;
            _dirty = false;
            _textBoxDirty = false;
            _chkBoxDirty = false;
            _radioBtnDirty = false;
            _listBoxDirty = false;
            _comboBoxDirty = false;
            _textAnnotDirty = false;
            return true;
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
        }

        #endregion

        #region Open and save

        /// <summary>
        /// Lets the user choose a PDF. Returns true when a file was chosen; it is then in
        /// _orgPDFFile (OpenPDFFile offers to save the changes of the document it replaces).
        /// </summary>
        private bool SelectPDFFile()
        {
            using (OpenFileDialog openDlg = new OpenFileDialog())
            {
                openDlg.Filter = ResourceSigner.Main_PDFFiles + "|*.pdf";
                openDlg.Title = ResourceSigner.Main_SelectFile_Title;
                openDlg.CheckFileExists = true;
                if (openDlg.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                _orgPDFFile = openDlg.FileName;
            }
            _onClickRecentFile = false;
            return true;
        }

        /// <summary>
        /// Opens _orgPDFFile (or _recentFile after a click in the recent list): checks it, asks the
        /// open password of an encrypted file, makes the working copy _pdfFile in the temp folder,
        /// fills the page and zoom lists and shows page 1. A file that can't be opened leaves the
        /// document shown before it untouched.
        /// </summary>
        private void OpenPDFFile()
        {
            string fileName = _onClickRecentFile ? _recentFile : _orgPDFFile;
            _onClickRecentFile = false;
            // Until the new file is open, _orgPDFFile names the document shown: a save goes there.
            _orgPDFFile = (File.Exists(_pdfFile) ? _curFileName : null) ?? string.Empty;
            PdfReader reader = null;
            string openPwd = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_FilePath_Error1 + fileName + ResourceSigner.Main_MSG_FilePath_Error2, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                fileName = Path.GetFullPath(fileName);
                try
                {
                    reader = new PdfReader(fileName);
                }
                catch (Exception ex)
                {
                    if (!(ex is BadPasswordException || ex is iTextSharp.text.exceptions.BadPasswordException))
                    {
                        MessageBox.Show(ResourceSigner.Main_MSG_File_DamageError1 + fileName + ResourceSigner.Main_MSG_File_DamageError2, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Encrypted with an open password: ask until it is right or the user cancels.
                    while (reader == null)
                    {
                        openPwd = AskOpenPassword();
                        if (openPwd == null)
                        {
                            return;
                        }
                        try
                        {
                            reader = new PdfReader(fileName, _encoding.GetBytes(openPwd));
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(ResourceSigner.Main_MSG_Password_Invalid, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                int pageCount = reader.NumberOfPages;
                XfaForm xfaForm = new XfaForm(reader);
                bool isSigned = reader.AcroFields.GetSignatureNames().Count > 0;
                bool isEncrypted = reader.IsEncrypted();
                reader.Close();
                reader = null;

                string workingFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                try
                {
                    File.Copy(fileName, workingFile, true);
                }
                catch (IOException)
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_FILEINUSE1 + fileName + ResourceSigner.Main_MSG_FILEINUSE2, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_TemporaryPath, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The new file is good: the document shown before goes, once its changes were
                // offered for saving (OnClickRecentFile has already done that itself).
                if (!AskSaveAndDropWorkingCopy())
                {
                    File.Delete(workingFile);
                    return;
                }
                _pdfFile = workingFile;
                _xfaform = xfaForm;
                _isDocumentSigned = isSigned;
                _orgPDFFile = fileName;
                _curFileName = fileName;
                _openPwd = openPwd;
                _secureWithOpenPwd = !string.IsNullOrEmpty(openPwd);
                _controlInfolist.Clear();
                _signList = _signPanel || _attachPanel;
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;

                // Lists are filled while _open is false, so that only the page selection below draws.
                _open = false;
                hToolcmbNavigation.Items.Clear();
                for (int i = 1; i <= pageCount; i++)
                {
                    hToolcmbNavigation.Items.Add(i.ToString());
                }
                hToollblPageNo.Text = ResourceSigner.Common_of + " " + pageCount;
                // Same entries, in the same order, as the zoom list of frmSettings: 0-7 are 25%
                // to 200%, 8 and 9 are 300% and 400%, 10 is Fit Page and 11 is Fit Width.
                hToolcmbZoom.Items.Clear();
                for (int zoom = 25; zoom <= 200; zoom += 25)
                {
                    hToolcmbZoom.Items.Add(zoom + "%");
                }
                hToolcmbZoom.Items.Add("300%");
                hToolcmbZoom.Items.Add("400%");
                hToolcmbZoom.Items.Add(ResourceSigner.frmSettings_ZoomFitPage);
                hToolcmbZoom.Items.Add(ResourceSigner.frmSettings_ZoomFitWidth);
                string zoomValue = _zoomPercentage;
                try
                {
                    zoomValue = new UpdateRegistry().GetRegistryValues()["ZoomValue"].ToString();
                }
                catch (Exception ex)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("OpenPDFFile :: ZoomValue = " + ex.Message);
                    }
                }
                int zoomIndex = hToolcmbZoom.FindStringExact(zoomValue);
                hToolcmbZoom.SelectedIndex = zoomIndex >= 0 ? zoomIndex : 3;

                SetPermissions(isEncrypted);
                if (_isDocumentSigned && !_signedVersion)
                {
                    PermissionsForSignedDocuments();
                }
                this.Text = (_signedVersion && !string.IsNullOrEmpty(_signedVersionCaption)) ? _signedVersionCaption : Path.GetFileName(_orgPDFFile) + " - " + _caption;
                if (_rflMenu != null)
                {
                    _rflMenu.AddFile(_orgPDFFile);
                }
                if (!_signPanel && !_attachPanel)
                {
                    _splitter1.Panel1Collapsed = true;
                }
                _splitter1.Visible = true;
                _pnlDefaultPanel.Visible = false;
                _open = true;
                hToolcmbNavigation.SelectedIndex = 0;
                if (_signPanel)
                {
                    DrawSignaturePanel();
                }
                else if (_attachPanel)
                {
                    DrawAttachPanel();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Main_MSG_Document_OpenError + " " + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Asks for the open password of an encrypted document; null when the user cancels.
        /// </summary>
        private string AskOpenPassword()
        {
            using (Form pwdForm = new Form())
            {
                Label lblPassword = new Label();
                TextBox txtPassword = new TextBox();
                Button btnOK = new Button();
                Button btnCancel = new Button();
                pwdForm.Text = ResourceSigner.Common_IxsaliaSigner;
                pwdForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                pwdForm.StartPosition = FormStartPosition.CenterParent;
                pwdForm.MinimizeBox = false;
                pwdForm.MaximizeBox = false;
                pwdForm.ShowInTaskbar = false;
                pwdForm.ClientSize = new Size(300, 100);
                lblPassword.Text = ResourceSigner.Common_OpenPassword;
                lblPassword.Location = new Point(10, 12);
                lblPassword.AutoSize = true;
                txtPassword.Name = "txtPassword";
                txtPassword.UseSystemPasswordChar = true;
                txtPassword.Location = new Point(10, 35);
                txtPassword.Width = 280;
                btnOK.Text = ResourceSigner.Common_Ok;
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(134, 68);
                btnCancel.Text = ResourceSigner.Common_Cancel;
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(215, 68);
                pwdForm.Controls.AddRange(new Control[] { lblPassword, txtPassword, btnOK, btnCancel });
                pwdForm.AcceptButton = btnOK;
                pwdForm.CancelButton = btnCancel;
                return pwdForm.ShowDialog(this) == DialogResult.OK ? txtPassword.Text : null;
            }
        }

        /// <summary>
        /// Writes the working copy to the document's file, or to _saveAsFile while _saveAs is set,
        /// which then becomes the document.
        /// Form field values still in the boxes go into the working copy first.
        /// </summary>
        private bool SavePDFFile(string workingFile)
        {
            try
            {
                if (!File.Exists(workingFile))
                {
                    return false;
                }
                if (SavePendingEdits())
                {
                    _dirty = true;
                }
                string targetFile = _saveAs ? _saveAsFile : _orgPDFFile;
                File.Copy(workingFile, targetFile, true);
                if (_saveAs)
                {
                    // The Save As target becomes the document: the caption and the recent list follow it.
                    _orgPDFFile = _saveAsFile;
                    _curFileName = _orgPDFFile;
                    this.Text = Path.GetFileName(_orgPDFFile) + " - " + _caption;
                    if (_rflMenu != null)
                    {
                        _rflMenu.AddFile(_orgPDFFile);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Main_MSG_PDFFile_SaveError + " " + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Writes what is still being typed into field boxes and text comments into the working
        /// copy. Returns true when something was written.
        /// </summary>
        private bool SavePendingEdits()
        {
            if (_signedVersion || !File.Exists(_pdfFile))
            {
                return false;
            }
            bool saved = SaveAllFormFields();
            if (_textAnnotDirty && SaveTextAnnotations())
            {
                saved = true;
            }
            return saved;
        }

        private void SetDirtyFlag()
        {
            _dirty = true;
            hToolSave.Enabled = true;
            mnuFileSave.Enabled = true;
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Renders the selected page at the current zoom into _Bmp and _innerpic and sets the page
        /// geometry: _pdfPageWidth/Height are the shown page (crop box, rotation applied) in points,
        /// curPageWidth/Height the same in pixels, _imageDPI the pixels per inch of the image.
        /// Then the page's fields, text comments and signature marks are drawn.
        /// </summary>
        private void DrawImage()
        {
            InputPdf pdf = null;
            PdfReader reader = null;
            try
            {
                if (!File.Exists(_pdfFile) || hToolcmbNavigation.SelectedIndex < 0)
                {
                    return;
                }
                int pageIndex = hToolcmbNavigation.SelectedIndex;
                byte[] pdfData = File.ReadAllBytes(_pdfFile);
                pdf = _secureWithOpenPwd ? new InputPdf(pdfData, _openPwd) : new InputPdf(pdfData);
                InputPdfPage page = pdf.Pages[pageIndex];
                _pdfPageWidth = page.Width;
                _pdfPageHeight = page.Height;
                using (Graphics g = _innerpic.CreateGraphics())
                {
                    _screenDPIX = g.DpiX;
                    _screenDPIY = g.DpiY;
                }
                if (hToolcmbZoom.SelectedIndex == 10 || hToolcmbZoom.SelectedIndex == 11)
                {
                    updateZoomPercentage();
                }
                float zoom = 100f;
                if (!string.IsNullOrEmpty(_ZoomFactor))
                {
                    zoom = float.Parse(_ZoomFactor.Replace("%", "").Trim(), _ixsaLiaCulture);
                }
                _imageDPI = _screenDPIX * zoom / 100f;
                Bitmap bitmap;
                using (PdfRasterizer rasterizer = new PdfRasterizer(pdf))
                {
                    FixedImageSize size = new FixedImageSize((float)(_pdfPageWidth * _imageDPI / 72), (float)(_pdfPageHeight * _imageDPI / 72));
                    bitmap = rasterizer.Pages[pageIndex].DrawToBitmap(BitmapColorFormat.Format24bppRgb, size);
                }
                curPageWidth = bitmap.Width;
                curPageHeight = bitmap.Height;

                reader = OpenWorkingCopy();
                _pageRect = reader.GetPageSizeWithRotation(pageIndex + 1);
                _CropBox = reader.GetCropBox(pageIndex + 1);
                _pageRotation = reader.GetPageRotation(pageIndex + 1);
                _ActualPageWidth = _pageRect.Width;
                _ActualPageHeight = _pageRect.Height;
                reader.Close();
                reader = null;
                GetCropValuesWithRotation();

                // The boxes of the previous page or zoom go; ReadFormFields and
                // ShowTextAnnotation create them again. The focus leaves them first, as in
                // _innerpic_MouseDown: Mono fails to dispose the box that has it.
                _splitter1.Panel2.Focus();
                while (_innerpic.Controls.Count > 0)
                {
                    _innerpic.Controls[0].Dispose();
                }
                Bitmap oldBitmap = _Bmp;
                _Bmp = bitmap;
                _innerpic.Image = _Bmp;
                _innerpic.Size = _Bmp.Size;
                // The shown page's height in points, with which hovering and clicks flip Y.
                _picBoxHeight = _innerpic.Height * ((float)_pdfPageHeight / (float)curPageHeight);
                if (oldBitmap != null)
                {
                    oldBitmap.Dispose();
                }
                if (!_splitter1.Panel2.Controls.Contains(_innerpic))
                {
                    _splitter1.Panel2.Controls.Add(_innerpic);
                }
                _splitter1.Panel2.AutoScroll = true;
                _splitter1.Panel2.AutoScrollPosition = new Point(0, 0);
                _innerpic.Location = new Point(Math.Max(0, (_splitter1.Panel2.ClientSize.Width - _innerpic.Width) / 2), 0);
                _splitter1.Visible = true;
                _pnlDefaultPanel.Visible = false;

                ReadFormFields();
                ShowTextAnnotation();
                SetValidityIcons();
                _innerpic.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (pdf != null)
                {
                    pdf.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws the current page again after a change of the working copy and keeps the scroll
        /// position.
        /// </summary>
        private void SetCursorPosition()
        {
            Point scrollPosition = _splitter1.Panel2.AutoScrollPosition;
            DrawImage();
            _splitter1.Panel2.AutoScrollPosition = new Point(Math.Abs(scrollPosition.X), Math.Abs(scrollPosition.Y));
        }

        #endregion

        #region Navigation and zoom

        private void hToolcmbNavigation_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int count = hToolcmbNavigation.Items.Count;
                int index = hToolcmbNavigation.SelectedIndex;
                bool open = _open && File.Exists(_pdfFile);
                hToolFirstPage.Enabled = open && index > 0;
                hToolPreviousPage.Enabled = open && index > 0;
                hToolNextPage.Enabled = open && index < count - 1;
                hToolLastPage.Enabled = open && index < count - 1;
                if (!open || index < 0)
                {
                    return;
                }
                // Values typed into the boxes of the page left behind go into the working copy.
                if (SavePendingEdits())
                {
                    SetDirtyFlag();
                }
                DrawImage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void hToolcmbNavigation_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
        }

        private void hToolcmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int index = hToolcmbZoom.SelectedIndex;
                if (index < 0)
                {
                    return;
                }
                _PreVZoomIndex = index;
                _prevZoomText = hToolcmbZoom.Items[index].ToString();
                // Entries 10 and 11 are fitted to the page, which DrawImage measures first.
                if (index < 10)
                {
                    _ZoomFactor = _prevZoomText;
                }
                if (!_open || !File.Exists(_pdfFile))
                {
                    return;
                }
                if (SavePendingEdits())
                {
                    SetDirtyFlag();
                }
                DrawImage();
                if (index >= 10)
                {
                    this.BeginInvoke(new MethodInvoker(SetComboBoxText));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Computes _ZoomFactor for Fit Page (entry 10) or Fit Width (entry 11) from the shown page
        /// size and the free space of the viewer panel.
        /// </summary>
        private void updateZoomPercentage()
        {
            if (_pdfPageWidth <= 0 || _pdfPageHeight <= 0 || _screenDPIX <= 0)
            {
                return;
            }
            Size space = _splitter1.Panel2.ClientSize;
            double pageWidth = _pdfPageWidth * _screenDPIX / 72;
            double pageHeight = _pdfPageHeight * _screenDPIX / 72;
            double zoom = (space.Width - SystemInformation.VerticalScrollBarWidth - 4) / pageWidth;
            if (hToolcmbZoom.SelectedIndex == 10)
            {
                zoom = Math.Min(zoom, (space.Height - 4) / pageHeight);
            }
            zoom = Math.Max(10, Math.Min(400, Math.Floor(zoom * 100)));
            _ZoomFactor = zoom + "%";
        }

        /// <summary>
        /// Shows the chosen zoom entry again in the zoom box after a fit or a resize has changed
        /// its text.
        /// </summary>
        private void SetComboBoxText()
        {
            if (hToolcmbZoom.SelectedIndex >= 0)
            {
                hToolcmbZoom.Text = hToolcmbZoom.Items[hToolcmbZoom.SelectedIndex].ToString();
            }
            else if (!string.IsNullOrEmpty(_prevZoomText))
            {
                hToolcmbZoom.Text = _prevZoomText;
            }
        }

        private void PDFSigner_Resize(object sender, EventArgs e)
        {
            try
            {
                // Resize also fires while InitializeComponent runs, before Load made the panels.
                if (_splitter1 == null || _pnlDefaultPanel == null || this.WindowState == FormWindowState.Minimized)
                {
                    return;
                }
                _splitter1.Location = new Point(vTool.Width, hTool.Height + hTool.Top);
                _splitter1.Size = new Size(ClientSize.Width - vTool.Width, ClientSize.Height - hTool.Height - StatusBar1.Height - hTool.Top);
                _pnlDefaultPanel.Size = new Size(this.Width - 70, this.Height - 120 - StatusBar1.Height);
                if (_open && File.Exists(_pdfFile))
                {
                    if (hToolcmbZoom.SelectedIndex == 10 || hToolcmbZoom.SelectedIndex == 11)
                    {
                        updateZoomPercentage();
                        this.BeginInvoke(new MethodInvoker(SetComboBoxText));
                        DrawImage();
                    }
                    else
                    {
                        _innerpic.Left = Math.Max(0, (_splitter1.Panel2.ClientSize.Width - _innerpic.Width) / 2) + _splitter1.Panel2.AutoScrollPosition.X;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDFSigner_Resize :: Exception = " + ex.Message);
                }
            }
        }

        private void pnlImagePanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            // A click beside the page drops the highlight of a selected pencil mark, stamp or note.
            if (_pencilRect || _stampRect || _commentsRect)
            {
                _pencilRect = false;
                _stampRect = false;
                _commentsRect = false;
                SetCursorPosition();
            }
            _splitter1.Panel2.Focus();
        }

        private void pDocSignerHToolStrip_MouseClick(object sender, MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(hToolcmbZoom.Text) || hToolcmbZoom.SelectedIndex == -1)
            {
                if (!string.IsNullOrEmpty(_prevZoomText))
                {
                    hToolcmbZoom.Text = _prevZoomText;
                }
                else if (_PreVZoomIndex < hToolcmbZoom.Items.Count)
                {
                    hToolcmbZoom.SelectedIndex = _PreVZoomIndex;
                }
            }
            if (_GemviewSupport || _tabletPC)
            {
                MinimizeSoftKeyboard();
            }
        }

        #endregion

        #region Modes and permissions

        /// <summary>
        /// Leaves every placement mode (signature, sticky note, text comment, pencil, stamp) and
        /// drops the rubber band; callers clear the selection flags themselves.
        /// </summary>
        private void ResetAllFlags()
        {
            _sign = false;
            _comments = false;
            _textAnnotation = false;
            _pencil = false;
            _stamp = false;
            _isDrawing = false;
            _findBlankSignFld = false;
            _mouseRect = System.Drawing.Rectangle.Empty;
            if (_innerpic != null)
            {
                _innerpic.Cursor = Cursors.Default;
                _innerpic.Invalidate();
            }
        }

        /// <summary>
        /// Shows or hides the menus and the editing tools; a signed-version window is a viewer only.
        /// </summary>
        private void ShowMenuToolbarItems(bool show)
        {
            menuStrip1.Visible = show;
            hToolOpenFile.Visible = show;
            hToolSave.Visible = show;
            hToolSign.Visible = show;
            hToolComments.Visible = show;
            hToolTextAnnotation.Visible = show;
            hToolPencil.Visible = show;
            hToolStamp.Visible = show;
            hToolSeparator1.Visible = show;
            vToolAttachments.Visible = show;
            PerformLayout();
            PDFSigner_Resize(this, EventArgs.Empty);
        }

        /// <summary>
        /// Enables the menus and tools for the open document, or disables the document tools when
        /// no document is open. For an encrypted document opened without its permissions password,
        /// the document's permission bits decide; _secureOptions records the result.
        /// </summary>
        private void SetPermissions(bool isEncrypted)
        {
            bool doc = !string.IsNullOrEmpty(_pdfFile) && File.Exists(_pdfFile);
            int permissions = ~0;
            // A tool that rewrites the whole file (a stamper not in append mode) writes it
            // unencrypted, so it stays off while the permission bits apply.
            bool rewrite = true;
            if (doc && isEncrypted)
            {
                PdfReader reader = OpenWorkingCopy();
                // The tools write through readers opened without the permissions password, which
                // the library allows with this switch on; whether it was given is read with it off.
                PdfReader.AllowOpenWithFullPermissions = false;
                if (!reader.IsOpenedWithFullPermissions)
                {
                    permissions = reader.Permissions;
                    rewrite = false;
                }
                PdfReader.AllowOpenWithFullPermissions = true;
                reader.Close();
            }
            bool print = doc && (permissions & PdfWriter.ALLOW_PRINTING) != 0;
            bool annotate = doc && !_signedVersion && (permissions & PdfWriter.ALLOW_MODIFY_ANNOTATIONS) != 0;
            bool fillIn = doc && !_signedVersion && (permissions & (PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_MODIFY_ANNOTATIONS)) != 0;
            bool assemble = doc && !_signedVersion && (permissions & (PdfWriter.ALLOW_ASSEMBLY | PdfWriter.ALLOW_MODIFY_CONTENTS)) != 0;
            bool copy = doc && (permissions & PdfWriter.ALLOW_COPY) != 0;
            bool secure = doc && !_signedVersion && permissions == ~0;

            _secureOptions.MnuFileOpen = true;
            _secureOptions.MnuFileRecentFile = true;
            _secureOptions.MnuToolsPreferences = true;
            _secureOptions.MnuFileCertPfxPath = true;
            _secureOptions.HToolSave = doc && _dirty;
            _secureOptions.MnuFileSave = doc && _dirty;
            _secureOptions.MnuFileSaveAs = doc;
            _secureOptions.MnuFileClose = doc;
            _secureOptions.MnuSendAsAttachment = doc;
            _secureOptions.MnuFileSecureDoc = secure;
            _secureOptions.MnuFilePrint = print;
            _secureOptions.MnuFilePrintPreview = print;
            _secureOptions.VToolPrint = print;
            _secureOptions.VToolPrintPreview = print;
            _secureOptions.HToolFirstPage = doc;
            _secureOptions.HToolPreviousPage = doc;
            _secureOptions.HToolNextPage = doc;
            _secureOptions.HToolLastPage = doc;
            _secureOptions.HToolcmbNavigation = doc;
            _secureOptions.HToollblPageNo = doc;
            _secureOptions.HToolZoomIn = doc;
            _secureOptions.HToolZoomOut = doc;
            _secureOptions.HToolcmbZoom = doc;
            _secureOptions.VToolSignatureFields = doc;
            _secureOptions.VToolAttachments = doc;
            _secureOptions.HToolSign = fillIn;
            _secureOptions.Signing = fillIn;
            _secureOptions.EditFormFields = fillIn;
            _secureOptions.HToolComments = annotate;
            _secureOptions.HToolTextAnnotation = annotate;
            _secureOptions.HToolPencil = annotate;
            _secureOptions.HToolStamp = annotate;
            _secureOptions.HToolErase = annotate && rewrite;
            _secureOptions.HToolDeleteSickyComment = annotate && rewrite;
            _secureOptions.EnableDelete = annotate && rewrite;
            _secureOptions.AttachButton = annotate;
            _secureOptions.DeleteButton = annotate && rewrite;
            _secureOptions.MnuToolsExtractPages = copy && rewrite;
            _secureOptions.MnuToolsInsertPages = assemble;
            _secureOptions.MnuToolsDeletePages = assemble && rewrite;
            _secureOptions.MnuToolsReplacePages = assemble;

            mnuFileOpen.Enabled = _secureOptions.MnuFileOpen;
            hToolOpenFile.Enabled = _secureOptions.MnuFileOpen;
            mnuToolsPreferences.Enabled = _secureOptions.MnuToolsPreferences;
            mnuFileCertPfxPath.Enabled = _secureOptions.MnuFileCertPfxPath;
            hToolSave.Enabled = _secureOptions.HToolSave;
            mnuFileSave.Enabled = _secureOptions.MnuFileSave;
            mnuFileSaveAs.Enabled = _secureOptions.MnuFileSaveAs;
            mnuFileClose.Enabled = _secureOptions.MnuFileClose;
            mnuFileSendAsAttachment.Enabled = _secureOptions.MnuSendAsAttachment;
            mnuFileSecureDoc.Enabled = _secureOptions.MnuFileSecureDoc;
            mnuFilePrint.Enabled = _secureOptions.MnuFilePrint;
            mnuFilePrintPreview.Enabled = _secureOptions.MnuFilePrintPreview;
            vToolPrint.Enabled = _secureOptions.VToolPrint;
            vToolPrintPreview.Enabled = _secureOptions.VToolPrintPreview;
            hToolcmbNavigation.Enabled = _secureOptions.HToolcmbNavigation;
            hToollblPageNo.Enabled = _secureOptions.HToollblPageNo;
            hToolZoomIn.Enabled = _secureOptions.HToolZoomIn;
            hToolZoomOut.Enabled = _secureOptions.HToolZoomOut;
            hToolcmbZoom.Enabled = _secureOptions.HToolcmbZoom;
            vToolSignatureFields.Enabled = _secureOptions.VToolSignatureFields;
            vToolAttachments.Enabled = _secureOptions.VToolAttachments;
            hToolSign.Enabled = _secureOptions.HToolSign;
            hToolComments.Enabled = _secureOptions.HToolComments;
            hToolTextAnnotation.Enabled = _secureOptions.HToolTextAnnotation;
            hToolPencil.Enabled = _secureOptions.HToolPencil;
            hToolStamp.Enabled = _secureOptions.HToolStamp;
            mnuToolsExtractPages.Enabled = _secureOptions.MnuToolsExtractPages;
            mnuToolsInsertPages.Enabled = _secureOptions.MnuToolsInsertPages;
            mnuToolsDeletePages.Enabled = _secureOptions.MnuToolsDeletePages;
            mnuToolsReplacePages.Enabled = _secureOptions.MnuToolsReplacePages;
            mnuToolsManipulatePages.Enabled = _secureOptions.MnuToolsExtractPages || assemble;
            if (!doc)
            {
                hToolFirstPage.Enabled = false;
                hToolPreviousPage.Enabled = false;
                hToolNextPage.Enabled = false;
                hToolLastPage.Enabled = false;
            }
        }

        /// <summary>
        /// Fills _FieldFontNames (PDF font names of form fields and their Windows families) and
        /// the list of supported fonts.
        /// </summary>
        private void PopulateFieldFontNames()
        {
            _FieldFontNames = new Dictionary<string, string>();
            foreach (string pdfFont in new string[] { "Helv", "HeBo", "Helvetica", "Helvetica-Bold", "TiRo", "Times-Roman", "Cour", "Courier" })
            {
                _FieldFontNames.Add(pdfFont, UpdateRegistry.GetWindowsEquivalentFont(pdfFont)[0]);
            }
            // The list is static: the first window fills it.
            if (_SupportedFontList.Count == 0)
            {
                PopulateFontsList();
            }
        }

        #endregion
    }
}
