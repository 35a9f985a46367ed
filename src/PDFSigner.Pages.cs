/*
 * Edits the working copy of an open PDF with iTextSharp: it extracts, deletes and replaces pages,
 * and adds, opens and removes embedded files. It also prints the document or shows a print
 * preview, mails it through Simple MAPI, opens the preference dialogs and reacts when the window
 * reaches a pen display. Every edit follows one path. OpenWorkingCopy gives a fresh PdfReader, a
 * PdfStamper writes the result into memory or a temp file, and the reader is closed before
 * _pdfFile is overwritten. _orgPDFFile only lends its name to extracted files and mail
 * attachments. The attachment handlers share the _reader, _stamper and _memoryStream fields,
 * opening them anew for every action rather than keeping them open between actions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        #region Manipulate Pages

        /// <summary>
        /// Writes the pages of the "from-to" range to a new PDF in the temp folder, or one file
        /// per page, and shows the (first) new file in the viewer.
        /// </summary>
        private bool ExtractPages(string pageRange, bool separateFile)
        {
            // The reader is declared outside the try so the finally block can close one left open
            // when a page fails to write; each successful pass sets it back to null so it is not
            // closed twice.
            PdfReader reader = null;
            try
            {
                // The range must be "from-to", e.g. "3-5"; a value without a dash makes range[1]
                // throw, which lands in the catch and shows the extract error.
                string[] range = pageRange.Split('-');
                int fromPage = int.Parse(range[0]);
                int toPage = int.Parse(range[1]);
                // Outputs go to the temp folder under the original document's name, so
                // FileMode.Create below replaces a file left there by an earlier extract with the
                // same name.
                string baseName = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(_orgPDFFile));
                List<string> files = new List<string>();
                // For "3-5" with separateFile set this yields base_3.pdf, base_4.pdf and
                // base_5.pdf; otherwise it yields one file, base_3-5.pdf.
                if (separateFile)
                {
                    for (int page = fromPage; page <= toPage; page++)
                    {
                        files.Add(baseName + "_" + page.ToString() + ".pdf");
                    }
                }
                else
                {
                    files.Add(baseName + "_" + pageRange + ".pdf");
                }
                for (int i = 0; i < files.Count; i++)
                {
                    // A fresh reader is opened for every output because SelectPages trims the
                    // reader's own page list, so a reader already cut down to page 3 could not
                    // give page 4.
                    reader = OpenWorkingCopy();
                    // File i gets page fromPage + i, so i = 1 with range 3-5 selects "4"; the
                    // single-file case passes the range string on in iTextSharp's page-selection
                    // syntax.
                    reader.SelectPages(separateFile ? (fromPage + i).ToString() : pageRange);
                    using (FileStream output = new FileStream(files[i], FileMode.Create))
                    {
                        // A plain stamper with no changes just writes the selected pages as a new
                        // document.
                        PdfStamper stamper = new PdfStamper(reader, output);
                        stamper.Close();
                    }
                    reader.Close();
                    reader = null;
                }
                // Only the first new file is opened in the viewer; any others stay in the temp
                // folder.
                OnClickRecentFile(0, files[0]);
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ExtractPages :: Exception = " + ex.Message);
                }
                MessageBox.Show(ResourceSigner.Main_MSG_Update_ExtractFiles, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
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
        /// Removes the pages of the "from-to" range from the working copy.
        /// </summary>
        private bool DeletePages(string pageRange)
        {
            PdfReader reader = null;
            try
            {
                // Same "from-to" format as ExtractPages; a malformed range ends in the catch,
                // which shows the exception text.
                string[] range = pageRange.Split('-');
                int fromPage = int.Parse(range[0]);
                int toPage = int.Parse(range[1]);
                reader = OpenWorkingCopy();
                // Every page outside the range is kept: with 10 pages and "3-5" the list is 1, 2,
                // 6, 7, 8, 9, 10.
                List<int> keepPages = new List<int>();
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    if (page < fromPage || page > toPage)
                    {
                        keepPages.Add(page);
                    }
                }
                reader.SelectPages(keepPages);
                byte[] output;
                // The result is built in memory, and the working copy is overwritten only after
                // the stamper has closed without error, so a failure leaves _pdfFile as it was.
                using (MemoryStream stream = new MemoryStream())
                {
                    // A full rewrite, not append mode, so the removed pages are left out of the
                    // written file.
                    PdfStamper stamper = new PdfStamper(reader, stream);
                    stamper.Close();
                    output = stream.ToArray();
                }
                // Setting the reader to null after closing keeps the finally block from closing it
                // a second time.
                reader.Close();
                reader = null;
                File.WriteAllBytes(_pdfFile, output);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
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
        /// Replaces the pages of the "from-to" range of the working copy with as many pages of
        /// replaceFile, starting at replaceFromPage. A range that runs past the end of
        /// replaceFile is refused.
        /// </summary>
        private bool RaplacePages(string orgPageRange, string replaceFromPage, string replaceFile)
        {
            PdfReader reader = null;
            PdfReader replaceReader = null;
            try
            {
                string[] range = orgPageRange.Split('-');
                int fromPage = int.Parse(range[0]);
                int toPage = int.Parse(range[1]);
                // replaceFromPage is the 1-based first page taken from replaceFile.
                int replaceFrom = int.Parse(replaceFromPage);
                replaceReader = new PdfReader(replaceFile);
                // The last source page needed is replaceFrom + (toPage - fromPage): replacing 3-5
                // from page 2 needs pages 2, 3 and 4, so a replaceFile with fewer than 4 pages is
                // refused before the working copy is opened.
                if (replaceFrom + toPage - fromPage > replaceReader.NumberOfPages)
                {
                    MessageBox.Show(ResourceSigner.Common_MSG_END_PageNoError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                reader = OpenWorkingCopy();
                byte[] output;
                using (MemoryStream stream = new MemoryStream())
                {
                    // Append mode, as for Insert Pages, keeps the earlier revision.
                    PdfStamper stamper = new PdfStamper(reader, stream, '\0', true);
                    for (int page = fromPage; page <= toPage; page++)
                    {
                        // Target page n takes source page replaceFrom + n - fromPage, so with
                        // range 3-5 and replaceFrom 2 page 3 gets source page 2, page 4 gets 3 and
                        // page 5 gets 4; the working copy keeps its page count.
                        stamper.ReplacePage(replaceReader, replaceFrom + page - fromPage, page);
                    }
                    stamper.Close();
                    output = stream.ToArray();
                }
                reader.Close();
                reader = null;
                File.WriteAllBytes(_pdfFile, output);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                // replaceReader is opened first and is the only reader open when the page check
                // refuses, so the finally block closes it separately.
                if (replaceReader != null)
                {
                    replaceReader.Close();
                }
            }
        }

        #endregion

        #region Print and Print Preview

        /// <summary>
        /// Asks for the printer and the pages (all, current page or a range) and prints them
        /// through PdfPrint.
        /// </summary>
        private void printDocument()
        {
            try
            {
                // Without a working copy on disk there is nothing to print, and the method returns
                // without a message.
                if (string.IsNullOrEmpty(_pdfFile) || !File.Exists(_pdfFile))
                {
                    return;
                }
                // Values typed into the form fields and text comments are written to the working copy first.
                if (SavePendingEdits())
                {
                    // SavePendingEdits returning true means something was written, so the document
                    // is marked as changed.
                    SetDirtyFlag();
                }
                // The number of entries in the navigation list is taken as the page count; both
                // the dialog's allowed range and its preset range cover 1 to that count.
                int total = hToolcmbNavigation.Items.Count;
                _printDocument = new PrintDocument();
                _printDocument.PrinterSettings.MinimumPage = 1;
                _printDocument.PrinterSettings.MaximumPage = total;
                _printDocument.PrinterSettings.FromPage = 1;
                _printDocument.PrinterSettings.ToPage = total;
                _printDialog = new PrintDialog();
                _printDialog.Document = _printDocument;
                _printDialog.ShowNetwork = true;
                // These enable the Pages and Current Page choices that the PrintRange checks below
                // read.
                _printDialog.AllowSomePages = true;
                _printDialog.AllowCurrentPage = true;
                _printDialog.UseEXDialog = true;
                if (_printDialog.ShowDialog() == DialogResult.OK)
                {
                    // Page numbers here are 1-based and the end page is included.
                    _printStartPage = 1;
                    _printEndPage = total;
                    if (_printDocument.PrinterSettings.PrintRange == PrintRange.CurrentPage)
                    {
                        // The navigation index is 0-based, so index 4 prints page 5 alone.
                        _printStartPage = hToolcmbNavigation.SelectedIndex + 1;
                        _printEndPage = _printStartPage;
                    }
                    else if (_printDocument.PrinterSettings.PrintRange == PrintRange.SomePages)
                    {
                        // Pages typed into the dialog, e.g. 2 to 4, are passed on unchanged.
                        _printStartPage = _printDocument.PrinterSettings.FromPage;
                        _printEndPage = _printDocument.PrinterSettings.ToPage;
                    }
                    // The chosen range and the open password go to PdfPrint, together with the
                    // PrintDocument that holds the printer and settings picked in the dialog.
                    PdfPrint pdfPrint = new PdfPrint(_pdfFile, _openPwd, _secureWithOpenPwd, _printStartPage, _printEndPage, false);
                    pdfPrint.Document = _printDocument;
                    pdfPrint.Print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PrintError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The menu item runs the same handler as the toolbar Print button, so both take one path.
        /// </summary>
        private void mnuFilePrint_Click(object sender, EventArgs e)
        {
            vToolPrint_Click(sender, e);
        }

        /// <summary>
        /// Shows the working copy in the Print Preview window, which has its own Print button.
        /// </summary>
        private void vToolPrintPreview_Click(object sender, EventArgs e)
        {
            ResetAllFlags();
            // The View and Delete buttons exist only once DrawAttachPanel has run; they are
            // disabled here and come back only through a new selection in the attachment tree.
            if (_btnDelete != null && _btnView != null)
            {
                _btnDelete.Enabled = false;
                _btnView.Enabled = false;
            }
            if (string.IsNullOrEmpty(_pdfFile) || !File.Exists(_pdfFile))
            {
                return;
            }
            // Pending edits are written first so the preview shows values typed but not yet saved.
            if (SavePendingEdits())
            {
                SetDirtyFlag();
            }
            // The preview is modal and disposed when closed; it gets the working copy's path and
            // the open password, not the original file.
            using (PrintPreviewForm previewForm = new PrintPreviewForm())
            {
                previewForm.MessageCaption = ResourceSigner.Common_IxsaliaSigner;
                previewForm.PDFFileName = _pdfFile;
                previewForm.strOwnerPassword = _openPwd;
                previewForm.SecurewithOpenPwd = _secureWithOpenPwd;
                previewForm.ShowDialog();
            }
        }

        /// <summary>
        /// Menu entry for the same preview as the toolbar button.
        /// </summary>
        private void mnuFilePrintPreview_Click(object sender, EventArgs e)
        {
            vToolPrintPreview_Click(sender, e);
        }

        #endregion

        #region Attachments

        /// <summary>
        /// Shows or hides the attachments panel: the files embedded in the document, with
        /// Attach, View and Delete.
        /// </summary>
        private void AttachPanel()
        {
            try
            {
                // Both flags set means the attachments panel is showing, so this call hides it;
                // clearing both flags and collapsing Panel1 makes the method a toggle.
                if (_signList && _attachPanel)
                {
                    vToolAttachments.BackColor = Color.FromKnownColor(KnownColor.Control);
                    _attachPanel = false;
                    _signList = false;
                    _splitter1.Panel1.Controls.Clear();
                    _splitter1.Panel1Collapsed = true;
                    return;
                }
                // Opening the panel needs a working copy to list, but hiding it does not, which is
                // why this check comes after the toggle.
                if (string.IsNullOrEmpty(_pdfFile) || !File.Exists(_pdfFile))
                {
                    return;
                }
                // The signature-fields panel shares Panel1, so its toolbar highlight and flag are
                // cleared when attachments take over.
                vToolSignatureFields.BackColor = Color.FromKnownColor(KnownColor.Control);
                vToolAttachments.BackColor = Color.White;
                _signPanel = false;
                _attachPanel = true;
                _signList = true;
                _splitter1.Panel1Collapsed = false;
                DrawAttachPanel();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("AttachPanel :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Lists the embedded files of the working copy under the Attached Files node.
        /// </summary>
        private void DrawAttachPanel()
        {
            // The panel is rebuilt from scratch on every call, which is how Attach and Delete
            // refresh the list after changing the file.
            _splitter1.Panel1.Controls.Clear();
            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Top;
            buttonPanel.Height = 30;
            _btnAttach = new Button();
            _btnView = new Button();
            _btnDelete = new Button();
            _btnAttach.Text = ResourceSigner.Main_Tree_Attach;
            _btnView.Text = ResourceSigner.Main_Tree_View;
            _btnDelete.Text = ResourceSigner.Main_Tree_Delete;
            Button[] buttons = new Button[] { _btnAttach, _btnView, _btnDelete };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Size = new Size(70, 24);
                // Buttons 70 wide with a 3-pixel gap sit at x = 3, 76 and 149.
                buttons[i].Location = new Point(3 + i * 73, 3);
                buttonPanel.Controls.Add(buttons[i]);
            }
            _btnAttach.Click += new EventHandler(_btnAttach_Click);
            _btnView.Click += new EventHandler(_btnView_Click);
            _btnDelete.Click += new EventHandler(_btnDelete_Click);
            // View and Delete stay off until a file node is selected;
            // _tvAttachTreeView_AfterSelect turns them on.
            _btnView.Enabled = false;
            _btnDelete.Enabled = false;

            _tvAttachTreeView = new TreeView();
            _tvAttachTreeView.Dock = DockStyle.Fill;
            _tvAttachTreeView.HideSelection = false;
            TreeNode rootNode = new TreeNode(ResourceSigner.Main_Treenode_Attachfilelist);
            bool signed;
            // The reader is needed only to read names and signatures, and the finally block closes
            // it even if reading fails.
            _reader = OpenWorkingCopy();
            try
            {
                foreach (string name in ReadAttachments(_reader).Keys)
                {
                    rootNode.Nodes.Add(name);
                }
                // Any signature field in the file counts as signed, in addition to
                // _isDocumentSigned.
                signed = _reader.AcroFields.GetSignatureNames().Count > 0;
            }
            finally
            {
                _reader.Close();
            }
            // Changing attachments after signing would alter the signed content.
            _btnAttach.Enabled = !(signed || _isDocumentSigned) && _secureOptions.AttachButton;
            rootNode.Expand();
            _tvAttachTreeView.Nodes.Add(rootNode);
            _tvAttachTreeView.AfterSelect += new TreeViewEventHandler(_tvAttachTreeView_AfterSelect);
            // The button panel is added after the tree, so it docks first at the top and the tree
            // fills only the space left below it; the reverse order would let the tree take the
            // whole area under the buttons.
            _splitter1.Panel1.Controls.Add(_tvAttachTreeView);
            _splitter1.Panel1.Controls.Add(buttonPanel);
        }

        /// <summary>
        /// The root node has no parent, so selecting it counts as no file and disables both
        /// buttons; Delete also needs Attach enabled, which ties it to an unsigned document and the
        /// secure options.
        /// </summary>
        private void _tvAttachTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bool fileNode = (e.Node != null && e.Node.Parent != null);
            _btnView.Enabled = fileNode;
            _btnDelete.Enabled = fileNode && _btnAttach.Enabled && _secureOptions.DeleteButton;
        }

        /// <summary>
        /// The document's embedded files by name, each with its file specification.
        /// </summary>
        private Dictionary<string, PdfDictionary> ReadAttachments(PdfReader reader)
        {
            // Follows Catalog /Names to the /EmbeddedFiles name tree; a document with neither
            // returns an empty map, not null.
            Dictionary<string, PdfDictionary> attachments = new Dictionary<string, PdfDictionary>();
            PdfDictionary names = (PdfDictionary)PdfReader.GetPdfObject(reader.Catalog.Get(PdfName.Names));
            PdfDictionary embedded = (names == null) ? null : (PdfDictionary)PdfReader.GetPdfObject(names.Get(PdfName.Embeddedfiles));
            if (embedded != null)
            {
                // ReadTree flattens the tree, kids included, into name and value pairs; values
                // that do not resolve to a dictionary are skipped.
                foreach (KeyValuePair<string, PdfObject> entry in PdfNameTree.ReadTree(embedded))
                {
                    PdfDictionary fileSpec = PdfReader.GetPdfObject(entry.Value) as PdfDictionary;
                    if (fileSpec != null)
                    {
                        attachments[entry.Key] = fileSpec;
                    }
                }
            }
            return attachments;
        }

        /// <summary>
        /// Returns null for no selection or for the root node, and both callers treat null as
        /// nothing to do.
        /// </summary>
        private string SelectedAttachment()
        {
            TreeNode node = _tvAttachTreeView.SelectedNode;
            return (node == null || node.Parent == null) ? null : node.Text;
        }

        /// <summary>
        /// Embeds a chosen file in the working copy.
        /// </summary>
        private void _btnAttach_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            if (openFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // The whole file is read into memory and embedded under its bare file name, which
                // is also the name the tree lists.
                byte[] fileBytes = File.ReadAllBytes(openFileDlg.FileName);
                string fileName = Path.GetFileName(openFileDlg.FileName);
                _reader = OpenWorkingCopy();
                using (_memoryStream = new MemoryStream())
                {
                    // Append mode adds the attachment as an incremental update after the existing
                    // bytes.
                    _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                    _stamper.AddFileAttachment(fileName, fileBytes, openFileDlg.FileName, fileName);
                    _stamper.Close();
                    _reader.Close();
                    // The working copy is overwritten only after the stamper and reader have
                    // closed, so a failed embed leaves it unchanged.
                    File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                }
                SetDirtyFlag();
                // Redrawing reopens the working copy, so the new file appears in the list.
                DrawAttachPanel();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("_btnAttach_Click :: Exception = " + ex.Message);
                }
                MessageBox.Show(ResourceSigner.Main_MSG_Unable_AttachFile, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Opens the selected embedded file from a copy in the temp folder.
        /// </summary>
        private void _btnView_Click(object sender, EventArgs e)
        {
            string name = SelectedAttachment();
            if (name == null)
            {
                return;
            }
            try
            {
                _reader = OpenWorkingCopy();
                // Looks up the selected name; the file's bytes sit in the stream under /EF /F of
                // its file specification.
                PdfDictionary fileSpec = ReadAttachments(_reader)[name];
                PdfDictionary embeddedFile = (PdfDictionary)PdfReader.GetPdfObject(fileSpec.Get(PdfName.EF));
                PrStream stream = (PrStream)PdfReader.GetPdfObject(embeddedFile.Get(PdfName.F));
                // The stored file name comes from /UF, or from /F when /UF is missing, and falls
                // back to the tree name when neither key exists.
                PdfString specName = (PdfString)PdfReader.GetPdfObject(fileSpec.Get(PdfName.Uf) ?? fileSpec.Get(PdfName.F));
                // Path.GetFileName drops any folder part of the stored name, so the copy lands
                // directly in the temp folder and replaces an older copy of the same name.
                _attachFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(specName == null ? name : specName.ToUnicodeString()));
                File.WriteAllBytes(_attachFileName, PdfReader.GetStreamBytes(stream));
                _reader.Close();
                // The copy is opened through the shell with whatever program handles its
                // extension.
                Process.Start(_attachFileName);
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
        /// Removes the selected embedded file from the working copy after a confirmation.
        /// </summary>
        private void _btnDelete_Click(object sender, EventArgs e)
        {
            string name = SelectedAttachment();
            // Nothing happens without a selected file node and a Yes to the confirmation.
            if (name == null || MessageBox.Show(ResourceSigner.Main_MSG_PDFFile_RemoveAttachFile, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                _reader = OpenWorkingCopy();
                PdfDictionary names = (PdfDictionary)PdfReader.GetPdfObject(_reader.Catalog.Get(PdfName.Names));
                var tree = PdfNameTree.ReadTree((PdfDictionary)PdfReader.GetPdfObject(names.Get(PdfName.Embeddedfiles)));
                // Removing the name from the map read here leaves the document untouched until the
                // tree is written back below.
                tree.Remove(name);
                using (_memoryStream = new MemoryStream())
                {
                    // The name tree is rebuilt without the file, so the whole document is
                    // rewritten, as ErasePencilDrawing does.
                    _stamper = new PdfStamper(_reader, _memoryStream);
                    PdfDictionary newTree = PdfNameTree.WriteTree(tree, _stamper.Writer);
                    // WriteTree returns null for an empty map, so deleting the last attachment
                    // removes the /EmbeddedFiles entry instead of leaving an empty tree.
                    if (newTree == null)
                    {
                        names.Remove(PdfName.Embeddedfiles);
                    }
                    else
                    {
                        // A non-empty tree is added as a new indirect object, and /Names is
                        // pointed at it.
                        names.Put(PdfName.Embeddedfiles, _stamper.Writer.AddToBody(newTree).IndirectReference);
                    }
                    _stamper.Close();
                    _reader.Close();
                    File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                }
                SetDirtyFlag();
                // The list is redrawn from the rewritten file, so the removed name disappears.
                DrawAttachPanel();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("_btnDelete_Click :: Exception = " + ex.Message);
                }
                MessageBox.Show(ResourceSigner.Main_MSG_File_Delete, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        #endregion

        #region Send As Attachment

        /// <summary>
        /// The sequential Ansi layout mirrors the Simple MAPI MapiMessage structure field by field,
        /// so the field order must not change; being a class, it is passed to MAPISendMail by
        /// reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int ulReserved;
            public string lpszSubject;
            public string lpszNoteText;
            public string lpszMessageType;
            public string lpszDateReceived;
            public string lpszConversationID;
            public int flFlags;
            public IntPtr lpOriginator;
            public int nRecipCount;
            public IntPtr lpRecips;
            public int nFileCount;
            public IntPtr lpFiles;
        }

        /// <summary>
        /// Describes one attachment: lpszPathName is the file to send and lpszFileName the name the
        /// recipient sees, while nPosition -1 ties it to no position in the note text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int ulReserved;
            public int flFlags;
            public int nPosition = -1;
            public string lpszPathName;
            public string lpszFileName;
            public IntPtr lpFileType;
        }

        /// <summary>
        /// MAPI_LOGON_UI lets MAPI show a logon dialog when no session exists, MAPI_DIALOG shows
        /// the compose window instead of sending at once, and MAPI_USER_ABORT is the result when
        /// the user cancels.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_USER_ABORT = 1;

        /// <summary>
        /// Simple MAPI entry point in the system MAPI32.DLL; a zero session handle makes it log on
        /// for this one call.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage, int flFlags, int ulReserved);

        /// <summary>
        /// Saves pending changes and hands the document, under its own name, to the user's mail
        /// program as an attachment of a new message (Simple MAPI).
        /// </summary>
        private void mnuFileSendAsAttachment_Click(object sender, EventArgs e)
        {
            IntPtr fileDesc = IntPtr.Zero;
            try
            {
                ResetAllFlags();
                if (string.IsNullOrEmpty(_pdfFile) || !File.Exists(_pdfFile))
                {
                    return;
                }
                // A changed document is saved first, after a Yes, so the mail carries the saved
                // state; a No cancels the whole send.
                if (_dirty)
                {
                    if (MessageBox.Show(ResourceSigner.Main_MSG_Document_SaveChangesAttachment, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                    SaveAllFormFields();
                    hToolSave_Click(sender, e);
                    // Still dirty after the save means the save was cancelled or failed, and
                    // nothing is sent.
                    if (_dirty)
                    {
                        return;
                    }
                }
                // The mail program reads the working copy, which now equals the saved document,
                // and names the attachment after the document.
                MapiFileDesc file = new MapiFileDesc();
                file.lpszPathName = _pdfFile;
                file.lpszFileName = Path.GetFileName(_orgPDFFile);
                // The descriptor lives in unmanaged memory because lpFiles points to an array of
                // descriptors; StructureToPtr also makes native Ansi copies of the two strings.
                fileDesc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiFileDesc)));
                Marshal.StructureToPtr(file, fileDesc, false);
                MapiMessage message = new MapiMessage();
                message.lpszSubject = file.lpszFileName;
                message.nFileCount = 1;
                message.lpFiles = fileDesc;
                // Passing the window handle makes the compose dialog a child of this form.
                int result = MAPISendMail(IntPtr.Zero, this.Handle, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // 0 is success and 1 is the user cancelling, so only codes above 1 are reported,
                // with the number for diagnosis.
                if (result > MAPI_USER_ABORT)
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_ErrorMessage + "MAPISendMail " + result.ToString(), ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (fileDesc != IntPtr.Zero)
                {
                    // DestroyStructure frees the native string copies made by StructureToPtr
                    // before the block itself is freed; skipping it would leak them.
                    Marshal.DestroyStructure(fileDesc, typeof(MapiFileDesc));
                    Marshal.FreeHGlobal(fileDesc);
                }
            }
        }

        #endregion

        #region Preferences, Settings and pen display

        /// <summary>
        /// Opens Preferences; afterwards the text-comment setting saved there is taken over (the
        /// comment font, pencil and stamp settings are read from the registry whenever they are used).
        /// </summary>
        private void mnuToolsPreferences_Click(object sender, EventArgs e)
        {
            try
            {
                ResetAllFlags();
                using (PreferencesForm preferences = new PreferencesForm())
                {
                    preferences._productMode = _productMode;
                    preferences._editTextComment = _editTextComment;
                    // The dialog is modal, so the registry is read back only after it closes. A
                    // TextComment value of 1 turns text comment editing on and any other number
                    // turns it off. A missing value converts to 0, and a non-numeric one throws
                    // and shows the error message.
                    preferences.ShowDialog();
                }
                // The pencil and the stamp read their settings when they are armed and placed.
                _editTextComment = Convert.ToInt32(new UpdateRegistry().GetRegistryValues()["TextComment"]) == 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens Settings; its values are read where they are used (the zoom at the next start).
        /// </summary>
        private void mnuToolsSettings_Click(object sender, EventArgs e)
        {
            try
            {
                ResetAllFlags();
                // Modal and disposed on close; nothing is read back here.
                using (frmSettings settings = new frmSettings())
                {
                    settings.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Device name of the screen the window was last on; kept only while a pen display is used.
        private string _locationScreen;

        /// <summary>
        /// When the window has been moved onto the pen display (screen _ScreenNumber), the
        /// operator's screen gets the Recall window, and the menus btnrecall_Click re-enables are
        /// disabled meanwhile.
        /// </summary>
        private void PDFSigner_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // Moves are ignored without pen display support, with the pen display turned off,
                // or when _ScreenNumber is beyond the attached screens; that last check also keeps
                // the AllScreens index below in range.
                if (!_GemviewSupport || !_useTabletDisplay || _ScreenNumber >= Screen.AllScreens.Length)
                {
                    return;
                }
                Screen screen = FindCurrentMonitor(this);
                // True only on the move that enters the pen display: moving from screen 0 onto
                // screen 1 with _ScreenNumber 1 sets it, while further moves within screen 1 find
                // _locationScreen already equal and leave it false.
                bool movedOntoPenDisplay = screen.DeviceName != _locationScreen && screen.DeviceName == Screen.AllScreens[_ScreenNumber].DeviceName;
                // Recorded on every move, so leaving the pen display and returning triggers the
                // switch again.
                _locationScreen = screen.DeviceName;
                // A Recall window that is already open is not opened a second time.
                if (movedOntoPenDisplay && _frmrecall == null)
                {
                    mnuFile.Enabled = false;
                    mnuTools.Enabled = false;
                    hToolOpenFile.Enabled = false;
                    hToolSave.Enabled = false;
                    DisplayRecallForm(screen);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDFSigner_LocationChanged :: Exception = " + ex.Message);
                }
            }
        }

        #endregion
    }
}
