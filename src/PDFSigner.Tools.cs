/*
 * Runs the PDF signer window's toolbar and Tools-menu commands: extracting, deleting, inserting
 * and replacing pages, securing the document with passwords and permissions, opening, saving,
 * printing, comment mode, page navigation and zoom. Most handlers first clear the pencil, comment
 * and stamp rectangle flags, call ResetAllFlags and disable _btnDelete and _btnView before they
 * act. Page commands work on the working copy in _pdfFile. The shared _reader field is opened only
 * long enough to read a page count for a dialog, and it is opened with _openPwd whenever
 * _secureWithOpenPwd is set. After an insertion or deletion, the page list in hToolcmbNavigation
 * is rebuilt from the new count and SetDirtyFlag marks the change. Securing reads the working
 * copy, writes the encrypted bytes over _orgPDFFile, and then empties the viewer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Drawing;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// To implement the Extract Pages functionality.
        /// Extract pages form will be launched through this event.
        /// Create a new pdf file from extracted pages.
        /// Save the new non signed pdf file in the temp folder of the machine.
        /// Load into the viewer.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e of the event
        /// </param>
        private void mnuToolsExtractPages_Click(object sender, EventArgs e)
        {

            try
            {
                // The pencil, comment and stamp rectangle flags are cleared and ResetAllFlags runs
                // before the dialog opens, the same reset most handlers in this class do before a
                // command.
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;
                ResetAllFlags();
                // What is still typed into the page's boxes goes into the working copy first.
                if (SavePendingEdits())
                {
                    // SetDirtyFlag runs only when SavePendingEdits reports that it wrote something
                    // into the working copy.
                    SetDirtyFlag();
                }
                // _btnDelete and _btnView are disabled only when both exist, so a window where
                // they were never created does not throw here.
                if (_btnDelete != null && _btnView != null)
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }
                if (_tvAttachTreeView != null)
                {
                    _tvAttachTreeView.SelectedNode = null;
                }

                ExtractPagesForm ExtractForm = new ExtractPagesForm();
                ExtractForm.MessageCaption = ResourceSigner.Common_IxsaliaSigner;

                // _reader is set to null before it is opened, so if the PdfReader constructor
                // throws, the finally block sees null and does not close a reader left over from
                // an earlier command.
                _reader = null;

                if (_secureWithOpenPwd)
                {
                    // A working copy protected by an open password can only be read when the
                    // password bytes are passed, encoded with the same _encoding used everywhere
                    // in this class.
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                // The page count bounds the dialog's page choice. The reader is closed at once,
                // and finally closes it again on every exit path.
                ExtractForm.PageCount = _reader.NumberOfPages;

                if (_reader != null)
                {
                    _reader.Close();
                }

                if (ExtractForm.ShowDialog() == DialogResult.OK)
                {
                    // ExtractPages gets the range as "from-to" text, for example FromPage 2 and
                    // ToPage 5 give "2-5". SeparateFile is passed through unchanged, and a
                    // cancelled dialog does nothing.
                    ExtractPages(ExtractForm.FromPage.ToString() + "-" + ExtractForm.ToPage.ToString(), ExtractForm.SeparateFile);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a working copy that PdfReader cannot open, ends here with
                // the exception text appended to the resource message.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// To implement the Delete Pages functionality.
        /// Delete Pages form is launched through this event.
        /// After deletion The original document is replaced with the new document.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e of the event
        /// </param>
        private void mnuToolsDeletePages_Click(object sender, EventArgs e)
        {

            try
            {
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;
                ResetAllFlags();
                // What is still typed into the page's boxes goes into the working copy first.
                if (SavePendingEdits())
                {
                    SetDirtyFlag();
                }
                if (_btnDelete != null && _btnView != null)
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }

                // This follows the same steps as extraction, except the attachment tree selection
                // is left as it is.
                DeletePagesForm DeletePageForm = new DeletePagesForm();
                DeletePageForm.MessageCaption = ResourceSigner.Common_IxsaliaSigner;

                _reader = null;

                if (_secureWithOpenPwd)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                DeletePageForm.PageCount = _reader.NumberOfPages;

                if (_reader != null)
                {
                    _reader.Close();
                }

                if (DeletePageForm.ShowDialog() == DialogResult.OK)
                {
                    // DeletePages gets the same "from-to" text. Only a true result leads to the
                    // refresh below, so a cancelled dialog or a deletion that reports false leaves
                    // the page list as it was.
                    bool IsDeleted = DeletePages(DeletePageForm.FromPage.ToString() + "-" + DeletePageForm.ToPage.ToString());

                    if (IsDeleted)
                    {
                        // The working copy is reopened to learn how many pages remain, because the
                        // navigation list is rebuilt from that count.
                        _reader = null;

                        if (_secureWithOpenPwd)
                        {
                            _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                        }
                        else
                        {
                            _reader = new PdfReader(_pdfFile);
                        }

                        int PdfPages = _reader.NumberOfPages;

                        if (_reader != null)
                        {
                            _reader.Close();
                        }

                        hToolcmbNavigation.Items.Clear();

                        // Index i-1 holds page number i, so for 3 remaining pages the items are 1,
                        // 2, 3. Selecting index 0 afterwards puts the list on page 1.
                        for (int i = 1; i <= PdfPages; i++)
                        {
                            hToolcmbNavigation.Items.Insert((i - 1), i);
                        }

                        hToolcmbNavigation.SelectedIndex = 0;
                        // Delete Pages stays available only while at least two pages remain and
                        // _secureOptions.MnuToolsDeletePages allows it. With one page left it is
                        // disabled, so the last page cannot be deleted.
                        if (hToolcmbNavigation.Items.Count > 1 && _secureOptions.MnuToolsDeletePages)
                        {
                            mnuToolsDeletePages.Enabled = true;
                        }
                        else
                        {
                            mnuToolsDeletePages.Enabled = false;
                        }

                        // The label next to the list reads as the localized "of" followed by the
                        // total, for example "of 3".
                        hToollblPageNo.Text = ResourceSigner.Common_of + " " + PdfPages.ToString();
                        SetDirtyFlag();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// To implement the Insert Pages functionality.
        /// Insert Pages form is launched through this event.
        /// New Document is created with the input parameters and save in the temp folder.
        /// Replace the new Document with the original document.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void mnuToolsInsertPages_Click(object sender, EventArgs e)
        {
            // ReaderInsert reads the file whose pages are inserted. It is declared outside the try
            // so that finally can close it on every path, including the early returns.
            PdfReader ReaderInsert = null;

            try
            {
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;
                ResetAllFlags();
                // What is still typed into the page's boxes goes into the working copy first.
                if (SavePendingEdits())
                {
                    SetDirtyFlag();
                }
                if (_btnDelete != null && _btnView != null)
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }
                if (_tvAttachTreeView != null)
                {
                    _tvAttachTreeView.SelectedNode = null;
                }

                OpenFileDialog OpenFileDlg = new OpenFileDialog();
                OpenFileDlg.Filter = ResourceSigner.Main_PDFFiles + "|*.pdf";
                OpenFileDlg.Title = ResourceSigner.Main_InsertFile_PDFTitle;

                DialogResult FileResult = OpenFileDlg.ShowDialog();

                if (FileResult == DialogResult.OK)
                {
                    // Choosing the original document as the source is refused. The two full paths
                    // are compared with ordinal string equality.
                    if (_orgPDFFile == OpenFileDlg.FileName)
                    {
                        MessageBox.Show(ResourceSigner.Main_MSG_Document_Insert, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        try
                        {
                            // A source that is encrypted, or that fails to open at all, gets the
                            // same secured-document message and the handler returns. Otherwise
                            // ReaderInsert stays open for the page copying below.
                            ReaderInsert = new PdfReader(OpenFileDlg.FileName);

                            if (ReaderInsert.IsEncrypted() == true)
                            {
                                MessageBox.Show(ResourceSigner.Main_Document_SecuredError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                        }
                        catch
                        {
                            MessageBox.Show(ResourceSigner.Main_Document_SecuredError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }


                    InsertPagesForm InsertPagesPDF = new InsertPagesForm();
                    InsertPagesPDF.MessageCaption = ResourceSigner.Common_IxsaliaSigner;

                    _reader = null;

                    if (_secureWithOpenPwd)
                    {
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    }
                    else
                    {
                        _reader = new PdfReader(_pdfFile);
                    }

                    // The dialog needs the working copy's page count so the user can choose a
                    // position in it. The reader is closed again before the dialog is shown.
                    InsertPagesPDF.PageCount = _reader.NumberOfPages;

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    // Shows only the file name.
                    InsertPagesPDF.FileNames = Path.GetFileName(OpenFileDlg.FileName);

                    if (InsertPagesPDF.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The working copy is reopened for writing. The stamper builds the new
                            // document in _memoryStream, keeps the file's PDF version ('\0') and
                            // writes in append mode (true), so the new pages are added as an
                            // incremental update.
                            _reader = null;

                            if (_secureWithOpenPwd)
                            {
                                _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                            }
                            else
                            {
                                _reader = new PdfReader(_pdfFile);
                            }

                            _memoryStream = null;
                            using (_memoryStream = new MemoryStream())
                            {

                                _stamper = null; 
                                try
                                {
                                    _stamper = new PdfStamper(_reader, (System.IO.Stream)_memoryStream, '\0', true);
                                }
                                catch (DocumentException)
                                {
                                    MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                // bLocation true places the source pages after the chosen page and
                                // false places them before it. Each step inserts a blank A4 page,
                                // and ReplacePage then fills it with page i of ReaderInsert. The
                                // first and last pages get their own branches because their
                                // positions are expressed through _reader.NumberOfPages or the
                                // fixed indexes 1 and 2.
                                if (InsertPagesPDF.PageNumber == _reader.NumberOfPages && InsertPagesPDF.bLocation == true)
                                {
                                    // Each InsertPage raises _reader.NumberOfPages, so the blank
                                    // page lands at the new end and is filled at that same index,
                                    // and walking i upwards keeps the source order. For example,
                                    // with 5 pages and 3 source pages, the blanks go to 6, 7 and 8
                                    // and receive source pages 1, 2 and 3.
                                    for (int i = 1; i <= ReaderInsert.NumberOfPages; i++)
                                    {
                                        _stamper.InsertPage(_reader.NumberOfPages + 1, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, _reader.NumberOfPages);
                                    }
                                }

                                else if (InsertPagesPDF.PageNumber == _reader.NumberOfPages && InsertPagesPDF.bLocation == false)
                                {
                                    for (int i = 1; i <= ReaderInsert.NumberOfPages; i++)
                                    {
                                        // Inserting at the current count puts the blank page just
                                        // before the last page, which then sits at count - 1 after
                                        // the count rises. For example, with 5 pages, source page
                                        // 1 ends at 5 and the old last page at 6. Source page 2
                                        // then ends at 6 and pushes the old last page to 7.
                                        _stamper.InsertPage(_reader.NumberOfPages, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, _reader.NumberOfPages - 1);
                                    }

                                }

                                else if (InsertPagesPDF.PageNumber == 1 && InsertPagesPDF.bLocation == true)
                                {
                                    // Every page goes in at index 2, right after page 1, so the
                                    // source is walked backwards. With 3 source pages, page 3 goes
                                    // in first and pages 2 and 1 push it down, giving the order 1,
                                    // 2, 3 after the first page.
                                    for (int i = ReaderInsert.NumberOfPages; i > 0; i--)
                                    {
                                        _stamper.InsertPage(2, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, 2);
                                    }

                                }

                                else if (InsertPagesPDF.PageNumber == 1 && InsertPagesPDF.bLocation == false)
                                {
                                    for (int i = ReaderInsert.NumberOfPages; i > 0; i--)
                                    {
                                        // This is the same backwards walk at index 1, so the
                                        // source pages end up in order ahead of the old first
                                        // page.
                                        _stamper.InsertPage(1, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, 1);
                                    }

                                }
                                else if (InsertPagesPDF.bLocation == true)
                                {
                                    for (int i = ReaderInsert.NumberOfPages; i > 0; i--)
                                    {
                                        // Inserting after a middle page always uses PageNumber +
                                        // 1, for example index 5 after page 4, and walks the
                                        // source backwards so the source pages keep their order.
                                        _stamper.InsertPage(InsertPagesPDF.PageNumber + 1, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, InsertPagesPDF.PageNumber + 1);
                                    }
                                }
                                else
                                {
                                    for (int i = ReaderInsert.NumberOfPages; i > 0; i--)
                                    {
                                        // Inserting before a middle page always uses PageNumber
                                        // itself, which shifts the chosen page down behind each
                                        // new page. The backwards walk again keeps the source
                                        // order.
                                        _stamper.InsertPage(InsertPagesPDF.PageNumber, PageSize.A4);
                                        _stamper.ReplacePage(ReaderInsert, i, InsertPagesPDF.PageNumber);
                                    }
                                }

                                // _stamper.Close() writes the finished document into
                                // _memoryStream, so the bytes are taken only after it. Both
                                // readers are closed before _pdfFile is overwritten.
                                if (_stamper != null)
                                {
                                    _stamper.Close();
                                }
                                
                                if (_reader != null)
                                {
                                    _reader.Close();
                                }

                                if (ReaderInsert != null)
                                {
                                    ReaderInsert.Close();
                                }
                                // Only the working copy is replaced, in a single write.
                                // _orgPDFFile is not touched by an insertion.
                                File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());

                                
                            }
                            
                            
                        }
                        catch (Exception ex) 
                        { 
                            // A failure while building or writing shows the exception text and
                            // then the update-failed message. The handler then returns without
                            // refreshing the page list or setting the dirty flag.
                            MessageBox.Show(ex.Message);
                            MessageBox.Show(ResourceSigner.Main_MSG_Unable_UpdatePDF, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                        
                       // The working copy is reopened only to count its pages after the insertion,
                       // so that the navigation list and the "of N" label match it.
                       _reader = null;

                       if (_secureWithOpenPwd)
                       {
                           _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                       }
                       else
                       {
                           _reader = new PdfReader(_pdfFile);
                       }

                       int PdfPages = _reader.NumberOfPages;

                       if (_reader != null)
                       {
                           _reader.Close();
                       }

                        hToolcmbNavigation.Items.Clear();
                        for (int i = 1; i <= PdfPages; i++)
                        {
                            hToolcmbNavigation.Items.Insert((i - 1), i);
                        }

                        hToollblPageNo.Text = ResourceSigner.Common_of + " " + PdfPages.ToString();
                        hToolcmbNavigation.SelectedIndex = 0;
                        // This is the same rule as after a deletion: Delete Pages needs at least
                        // two pages and the security option.
                        if (hToolcmbNavigation.Items.Count > 1 && _secureOptions.MnuToolsDeletePages)
                        {
                            mnuToolsDeletePages.Enabled = true;
                        }
                        else
                        {
                            mnuToolsDeletePages.Enabled = false;
                        }
                        SetDirtyFlag();
                    }                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The stamper and both readers are closed here on every exit, including the early
                // returns, whatever state the steps above reached.
                if (_stamper != null)
                {
                    _stamper.Close();
                }

                if (_reader != null)
                {
                    _reader.Close();
                }

                if (ReaderInsert != null)
                {
                    ReaderInsert.Close();
                }
            }
        }

        /// <summary>
        /// To implement the Replace Pages functionality.
        /// Replace Pages form is launched through this event.
        /// The original document is replaced with the insert pages from another or same document.
        /// Save the new non signed pdf file in the temp folder of the machine.
        /// Load into the viewer.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void mnuToolsReplacePages_Click(object sender, EventArgs e)
        {
            try
            {
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;
                ResetAllFlags();
                // What is still typed into the page's boxes goes into the working copy first.
                if (SavePendingEdits())
                {
                    SetDirtyFlag();
                }
                if (_btnDelete != null && _btnView != null)
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }
                if (_tvAttachTreeView != null)
                {
                    _tvAttachTreeView.SelectedNode = null;
                }

                OpenFileDialog OpenFileDlg = new OpenFileDialog();
                OpenFileDlg.Filter = ResourceSigner.Main_PDFFiles + "|*.pdf";
                OpenFileDlg.Title = ResourceSigner.Main_InsertFile_PDFTitle;

                DialogResult FileResult = OpenFileDlg.ShowDialog();

                if (FileResult == DialogResult.OK)
                {
                    // Using the original document as the replacement source is refused, with the
                    // same exact path comparison as for insertion.
                    if (_orgPDFFile == OpenFileDlg.FileName)
                    {
                        MessageBox.Show(ResourceSigner.Main_MSG_DocReplaceError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    ReplacePagesForm ReplacePagePDF = new ReplacePagesForm();
                    ReplacePagePDF.MessageCaption = ResourceSigner.Common_IxsaliaSigner;

                    _reader = null;

                    if (_secureWithOpenPwd)
                    {
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    }
                    else
                    {
                        _reader = new PdfReader(_pdfFile);
                    }

                    // The dialog gets both page counts and both file names so the user can choose
                    // a range in the original and a start page in the replacement file.
                    ReplacePagePDF.OrgPageCount = _reader.NumberOfPages;

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    ReplacePagePDF.OrgFileName = Path.GetFileName(_orgPDFFile);
                    try
                    {

                        // A second reader counts the replacement file's pages and is closed at
                        // once. If it cannot open, for example because the file is encrypted, the
                        // catch below shows the secured-document message.
                        PdfReader TempReader = new PdfReader(OpenFileDlg.FileName);

                        ReplacePagePDF.ReplacePageCount = TempReader.NumberOfPages;
                        TempReader.Close();

                        ReplacePagePDF.ReplaceFileName = Path.GetFileName(OpenFileDlg.FileName);

                        if (ReplacePagePDF.ShowDialog() == DialogResult.OK)
                        {
                            // RaplacePages gets the original range as "from-to" text, the first
                            // replacement page as text, and the replacement file's path. For
                            // example, replacing original pages 3 to 4 starting from page 1 gives
                            // "3-4" and "1".
                            bool IsReplaced = RaplacePages(ReplacePagePDF.OrgFromPage.ToString() + "-" + ReplacePagePDF.OrgToPage.ToString(), ReplacePagePDF.ReplaceFromPage.ToString(), OpenFileDlg.FileName);
                            if (IsReplaced)
                            {
                                // Only a true result marks the document dirty, re-applies the
                                // Delete Pages rule and calls SetCursorPosition.
                                SetDirtyFlag();
                                if (hToolcmbNavigation.Items.Count > 1 && _secureOptions.MnuToolsDeletePages)
                                {
                                    mnuToolsDeletePages.Enabled = true;
                                }
                                else
                                {
                                    mnuToolsDeletePages.Enabled = false;
                                }
                                SetCursorPosition();
                            }
                        }
                    }
                    catch
                    {
                        // This catch also covers the dialog and RaplacePages, so any failure from
                        // them shows the secured-document message as well.
                        MessageBox.Show(ResourceSigner.Main_Document_SecuredError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// To Secure the document with Open Password and Permissions.
        /// Launch the Secure Doc form.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void mnuFileSecureDoc_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the page commands, this handler does not call SavePendingEdits first.
                // Unsaved changes are settled through the Yes/No question below instead.
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;
                ResetAllFlags();
                if (_btnDelete != null && _btnView != null)
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }
                if (_tvAttachTreeView != null)
                {
                    _tvAttachTreeView.SelectedNode = null;
                }

                SecureDocForm objSecureFrm = new SecureDocForm();
                objSecureFrm.MessageCaption = ResourceSigner.Common_IxsaliaSigner;
                objSecureFrm.FileName = Path.GetFileName(_orgPDFFile);

                if (objSecureFrm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // With unsaved changes, No copies the original over the working copy and
                        // discards them, while Yes calls SaveAllFormFields. Either way, this
                        // happens before the encryption reads the working copy.
                        if (_dirty)
                        {
                            DialogResult result = MessageBox.Show(ResourceSigner.Main_MSG_DOC_Secure, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (result == DialogResult.No)
                            {
                                File.Copy(_orgPDFFile, _pdfFile,true);
                            }
                            else if (result == DialogResult.Yes)
                            {
                                SaveAllFormFields();
                            }
                        }

                        // The encryptor reads from the working copy, which is opened with the
                        // current open password when it has one.
                        _reader = null;

                        if (_secureWithOpenPwd)
                        {
                            _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                        }
                        else
                        {
                            _reader = new PdfReader(_pdfFile);
                        }

                        // The PrintPermissions value (0 or 1) and the ChangePermissions value (0
                        // to 4) pick one permission set; a combination not listed leaves 0, which
                        // grants none of these permissions. Screen reader access is granted in
                        // every listed set except print-only (1, 0).
                        int iPermissions = 0;

                        if (objSecureFrm.PrintPermissions == 0 && objSecureFrm.ChangePermissions == 0)
                        {
                            iPermissions = PdfWriter.ALLOW_SCREENREADERS;
                        }

                        else if (objSecureFrm.PrintPermissions == 0 && objSecureFrm.ChangePermissions == 1)
                        {
                            iPermissions = PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS;
                        }

                        else if (objSecureFrm.PrintPermissions == 0 && objSecureFrm.ChangePermissions == 2)
                        {
                            iPermissions = PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS
                                           | PdfWriter.ALLOW_MODIFY_ANNOTATIONS;
                        }

                        else if (objSecureFrm.PrintPermissions == 0 && objSecureFrm.ChangePermissions == 3)
                        {
                            // Change level 3 is the only one that grants page assembly, and it
                            // grants it without form fill-in or annotation changes.
                            iPermissions = PdfWriter.AllowAssembly | PdfWriter.ALLOW_SCREENREADERS;
                        }

                        else if (objSecureFrm.PrintPermissions == 0 && objSecureFrm.ChangePermissions == 4)
                        {
                            iPermissions = PdfWriter.ALLOW_SCREENREADERS | PdfWriter.ALLOW_FILL_IN
                                           | PdfWriter.ALLOW_MODIFY_CONTENTS | PdfWriter.ALLOW_MODIFY_ANNOTATIONS;
                        }

                        else if (objSecureFrm.PrintPermissions == 1 && objSecureFrm.ChangePermissions == 0)
                        {
                            iPermissions = PdfWriter.ALLOW_PRINTING;
                        }

                        else if (objSecureFrm.PrintPermissions == 1 && objSecureFrm.ChangePermissions == 1)
                        {
                            iPermissions = PdfWriter.ALLOW_PRINTING
                                           | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_SCREENREADERS;
                        }

                        else if (objSecureFrm.PrintPermissions == 1 && objSecureFrm.ChangePermissions == 2)
                        {
                            iPermissions = PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN 
                                           | PdfWriter.ALLOW_SCREENREADERS
                                           | PdfWriter.ALLOW_MODIFY_ANNOTATIONS;
                        }

                        else if (objSecureFrm.PrintPermissions == 1 && objSecureFrm.ChangePermissions == 3)
                        {
                            iPermissions = PdfWriter.AllowAssembly | PdfWriter.ALLOW_PRINTING
                                           | PdfWriter.ALLOW_SCREENREADERS;
                        }

                        else if (objSecureFrm.PrintPermissions == 1 && objSecureFrm.ChangePermissions == 4)
                        {
                            iPermissions = PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN 
                                           | PdfWriter.ALLOW_SCREENREADERS | PdfWriter.ALLOW_MODIFY_CONTENTS
                                           | PdfWriter.ALLOW_MODIFY_ANNOTATIONS;
                        }

                        // fs is a field, so a stream left open by an earlier call is closed before
                        // the check below opens the original again.
                        if (fs != null)
                        {
                            fs.Close();
                            fs.Dispose();
                        }
                        //This functionality is used to check if the document is used by any services or local machine if its used by throw an exception
                        //Create a new file stream with share read and write for checking the document is used by another process or not
                        fs = new FileStream(_orgPDFFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                        fs.Close();  //close the file handle;
                        // The document is encrypted into memory, and the original is written only once
                        // encryption has succeeded.
                        MemoryStream secureStream = new MemoryStream();
                        // An empty open password passes null as the user password, so the secured
                        // file opens without a password while the permissions password and
                        // iPermissions still apply. The final true selects 128-bit encryption.
                        if (objSecureFrm.OpenPwd == string.Empty)
                        {
                            PdfEncryptor.Encrypt(_reader, secureStream, null, _encoding.GetBytes(objSecureFrm.PermissionsPwd), iPermissions, true);
                        }
                        else
                        {
                            PdfEncryptor.Encrypt(_reader, secureStream, _encoding.GetBytes(objSecureFrm.OpenPwd), _encoding.GetBytes(objSecureFrm.PermissionsPwd), iPermissions, true);
                        }
                        // The encrypted bytes replace the original file, not the working copy.
                        File.WriteAllBytes(_orgPDFFile, secureStream.ToArray());

                        if (_reader != null)
                        {
                            _reader.Close();
                        }

                        // After securing, the viewer is emptied: the signature list flag and page
                        // image are cleared, the default panel is shown, the seven dirty flags are
                        // reset, the caption is restored and _pdfFile is set to null.
                        _signList = false;

                        if (_innerpic != null)
                        {
                            _innerpic.Image = null;
                        }

                        _splitter1.Visible = false;
                        _pnlDefaultPanel.Visible = true;

                        _dirty = false;
                        _textBoxDirty = false;
                        _chkBoxDirty = false;
                        _radioBtnDirty = false;
                        _listBoxDirty = false;
                        _comboBoxDirty = false;
                        _textAnnotDirty = false;
                        this.Text = _caption;
                        _pdfFile = null;

                        if (_reader == null)
                        {
                            SetPermissions(false);
                        }
                        else
                        {
                            SetPermissions(_reader.IsEncrypted());
                        }
                      
                        // The success message quotes the file name the dialog was given, which is
                        // the original's name without its folder.
                        MessageBox.Show(ResourceSigner.Main_Document_Secure1 + "'" + objSecureFrm.FileName + " '" + ResourceSigner.Main_Document_Secure2, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        //close the file stream after the operations performed for secure the documents
                        if (fs != null)
                        {
                            fs.Dispose();
                            fs.Close();
                        }
                    }
                    catch
                    {
                        // Any failure from the copy, the save, the in-use check, the encryption or
                        // the write lands here. If it comes before the write, _orgPDFFile is
                        // unchanged.
                        MessageBox.Show(ResourceSigner.Main_MSG_PDFFile_SecureError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// To implement the Open functionality.
        /// This is Toolstrip Open event.
        /// Call functions to Select the PDF and Open the opened PDF file.
        /// </summary>
        /// <param name="sender">
        /// Sender of the Event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolOpenFile_Click(object sender, EventArgs e)
        {
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;

            ResetAllFlags();

            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }

            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }

            // _innerpic_Paint2 is attached to the page picture's Paint event and the picture is
            // repainted before the file chooser opens.
            _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
            _innerpic.Refresh();

            // The wait cursor is shown only while OpenPDFFile runs, and only when SelectPDFFile
            // reports that a file was chosen.
            if (SelectPDFFile())
            {
                _innerpic.Cursor = Cursors.WaitCursor;
                OpenPDFFile();
                _innerpic.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// To view the Signature fields in the PDF
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void vToolSignatureFields_Click(object sender, EventArgs e)
        {
            // The drawing modes are cleared and the comments window is hidden before the side
            // panel switches to the signature fields.
            ResetAllFlags();
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            _innerpic.Cursor = Cursors.Default;
            SignaturePanel();
        }

        /// <summary>
        /// To view the Attachments in the PDF
        /// </summary>
        /// <param name="sender">
        /// Sender of the event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void vToolAttachments_Click(object sender, EventArgs e)
        {
            // This is the same reset as for signature fields, in a different order, before the
            // side panel switches to attachments.
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            _innerpic.Cursor = Cursors.Default;
            AttachPanel();
        }

        /// <summary>
        /// To Print the PDF.
        /// </summary>
        /// <param name="sender">
        /// Sender of the Event
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void vToolPrint_Click(object sender, EventArgs e)
        {
            // Printing clears ResetAllFlags' state and the two buttons but leaves the rectangle
            // flags as they are.
            ResetAllFlags();
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }

            printDocument();
        }

        /// <summary>
        /// Toolstrip Save Event
        /// Call the Save Fucntion to Save the Document
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolSave_Click(object sender, EventArgs e)
        {
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            ResetAllFlags();
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }
            // SavePDFFile gets the working copy's path. Only a true result clears the seven dirty
            // flags and disables both Save commands, so a failed save leaves them enabled.
            bool result = SavePDFFile(_pdfFile);

            if (result)
            {
                _dirty = false;
                _textBoxDirty = false;
                _chkBoxDirty = false;
                _radioBtnDirty = false;
                _listBoxDirty = false;
                _comboBoxDirty = false;
                _textAnnotDirty = false;

                hToolSave.Enabled = false;
                mnuFileSave.Enabled = false;
            }
        }

        /// <summary>
        /// To Insert Comments in to the Document
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolComments_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            _stamp = false;
            // The soft keyboard is minimized in the same way whether _GemviewSupport or _tabletPC
            // is set. With both set, it runs once, through the first branch.
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }

            // The cursor comes from the InsertComment resource. Of the input modes set here and
            // above, only _comments stays on, so the next click on the page is handled as a
            // comment.
            _innerpic.Cursor = new System.Windows.Forms.Cursor(Resource1.InsertComment.Handle);
            
            _comments = true;
            _textAnnotation = false;
            _sign = false;
            _pencil = false;
        }

        /// <summary>
        /// First Page Navigation
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolFirstPage_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            ResetAllFlags();
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }
            _innerpic.Cursor = Cursors.Default;
            // Jumping to the first page needs at least one entry in hToolcmbNavigation, because
            // setting index 0 on an empty list throws.
            hToolcmbNavigation.SelectedIndex = 0;
        }

        /// <summary>
        /// Previous page namely prev one
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolPreviousPage_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            // On the first page nothing changes. Otherwise focus moves to the toolbar and this
            // button before the selected index steps back by one.
            if (hToolcmbNavigation.SelectedIndex > 0)
            {
                hTool.Focus();
                hToolPreviousPage.Select();
                hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.SelectedIndex - 1;
            }

        }

        /// <summary>
        /// Next page to the current page
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolNextPage_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }

            // On the last page nothing changes. Otherwise the button's automatic tooltip is turned
            // off and the list steps forward by one.
            if (hToolcmbNavigation.SelectedIndex < hToolcmbNavigation.Items.Count - 1)
            {
                hTool.Focus();
                hToolNextPage.Select();
                _innerpic.Cursor = Cursors.Default;
                hToolNextPage.AutoToolTip = false;
                hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Last Page in the document
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolLastPage_Click(object sender, EventArgs e)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            ResetAllFlags();
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            // With an empty list this sets the index to -1, which leaves no page selected instead
            // of throwing.
            hToolcmbNavigation.SelectedIndex = hToolcmbNavigation.Items.Count - 1;
        }

        /// <summary>
        /// Zoom out event
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolZoomOut_Click(object sender, EventArgs e)
        {
            _pencilRect = false;
            _commentsRect = false;
            ResetAllFlags();
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }

            // Fit modes (indexes 10 and 11) and typed values (no selection) have no lower
            // neighbour in the list, so a numeric step is used. The start value comes from
            // _ZoomFactor for a fit mode and from the box's own text for a typed value, with "%"
            // removed.
            if ((hToolcmbZoom.SelectedIndex == 11) || (hToolcmbZoom.SelectedIndex == 10) || (hToolcmbZoom.SelectedIndex < 0))
            {
                string temp;
                string ZoomText = string.Empty;
                if (hToolcmbZoom.SelectedIndex < 0)
                {
                    ZoomText = hToolcmbZoom.Text.Replace("%", "").ToString();
                }
                else
                {
                    ZoomText = _ZoomFactor.Replace("%", "");
                }

                // There are at most four passes. Text that does not parse, or four steps that
                // never match an entry, leave the selection unchanged.
                for (int i = 0; i < 4; i++)
                {
                    double zoomValue;
                    if (!double.TryParse(ZoomText, out zoomValue))
                    {
                        break;
                    }
                    // The value is rounded down to a multiple of 25, and the retry starts one
                    // below it. For example, a typed 130 gives "125" first. If "125%" is not an
                    // entry, the next pass floors 124 to "100". A typed 100 floors to itself, so
                    // it selects "100%" when that entry exists.
                    temp = Convert.ToString((Math.Floor(zoomValue / 25.0)) * 25.0);
                    ZoomText = Convert.ToString(Convert.ToInt32(temp) - 1);

                    if (hToolcmbZoom.Items.Contains(temp + "%"))
                    {
                        hToolcmbZoom.SelectedIndex = hToolcmbZoom.FindStringExact(temp + "%");
                        break;
                    }
                }
            }
            else if (hToolcmbZoom.SelectedIndex > 0)
            {
                // Index 0 is the smallest step, so zooming out from it leaves the selection where
                // it is.
                hToolcmbZoom.SelectedIndex = hToolcmbZoom.SelectedIndex - 1;
            }
            _innerpic.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Zoom in event
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        /// <param name="e">
        /// e
        /// </param>
        private void hToolZoomIn_Click(object sender, EventArgs e)
        {
            // An empty box with no selection leaves the numeric step below nothing to step from,
            // so the previous zoom text or index is restored first.
            if (string.IsNullOrEmpty(hToolcmbZoom.Text) && hToolcmbZoom.SelectedIndex == -1)
            {
                if (!string.IsNullOrEmpty(_prevZoomText))
                    hToolcmbZoom.Text = _prevZoomText;
                else
                    hToolcmbZoom.SelectedIndex = _PreVZoomIndex;
            }
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            ResetAllFlags();
            if (_GemviewSupport)
            {
                MinimizeSoftKeyboard();
            }
            else if (_tabletPC)
            {
                MinimizeSoftKeyboard();
            }
            if (_tvAttachTreeView != null)
            {
                _tvAttachTreeView.SelectedNode = null;
            }
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }

            // Fit modes and typed values step to the next multiple of 25 above, found by the same
            // bounded search as zooming out but rounding up.
            if ((hToolcmbZoom.SelectedIndex == 11) || (hToolcmbZoom.SelectedIndex == 10) || (hToolcmbZoom.SelectedIndex < 0))
            {
                string temp;
                string ZoomText = string.Empty;
                if (hToolcmbZoom.SelectedIndex < 0)
                {
                    ZoomText = hToolcmbZoom.Text.Replace("%", "").ToString();
                }
                else
                {
                    ZoomText = _ZoomFactor.Replace("%", "");
                }
                for (int i = 0; i < 4; i++)
                {
                    double zoomValue;
                    if (!double.TryParse(ZoomText, out zoomValue))
                    {
                        break;
                    }
                    // The value is rounded up to a multiple of 25, and the retry starts one above
                    // it. For example, 130 gives "150", and if that is not an entry, 151 rounds up
                    // to "175". A typed 150 rounds to itself.
                    temp = Convert.ToString((Math.Ceiling(zoomValue / 25.0)) * 25.0);
                    ZoomText = Convert.ToString(Convert.ToInt32(temp) + 1);

                    if (hToolcmbZoom.Items.Contains(temp + "%"))
                    {
                        hToolcmbZoom.SelectedIndex = hToolcmbZoom.FindStringExact(temp + "%");
                        break;
                    }
                }

            }
            else if (hToolcmbZoom.SelectedIndex < hToolcmbZoom.Items.Count - 3)
            {
                // Index 9, 400%, is the largest step: the last two entries are Fit Page and Fit Width.
                hToolcmbZoom.SelectedIndex = hToolcmbZoom.SelectedIndex + 1;
            }
            // Every path leaves the page picture with the default cursor, whether or not the zoom
            // changed.
            _innerpic.Cursor = Cursors.Default;
        }
    }
}
