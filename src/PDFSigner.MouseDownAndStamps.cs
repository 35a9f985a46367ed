/*
 * Handles splitter moves, opening a file from the recent-files list, and mouse presses on the
 * rendered page. A splitter move keeps the left panel at no more than half the form width and
 * stretches the visible tree view to fill it. Choosing a recent file settles unsaved changes,
 * deletes the file at _pdfFile, resets every mode and dirty flag, and reopens through OpenPDFFile.
 * A mouse press converts the pixel position into PDF page units in _X1/_Y1 and routes it by the
 * many shared mode flags: to a delete menu, a signature-field menu, a signing attempt, or the
 * active stamp, comment, pencil or rectangle tool. CheckStampAnnotationExists reopens the PDF on
 * each call and stores a matched stamp's rectangle in the shared _gX0.._gY1 fields, with
 * _stampRect set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace SignTool
{
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// The clamp uses integer division. For example, on a form 1000 pixels wide, a splitter
        /// dragged to 620 is set back to 500. Each tree view is then resized only if its panel flag
        /// is set.
        /// </summary>
        private void _splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            try
            {
                if (_showCommentsFrm != null)
                {
                    _showCommentsFrm.Hide();
                }

                if (_splitter1.SplitterDistance > this.Width / 2)
                {
                    _splitter1.SplitterDistance = this.Width / 2;
                }
                if (_attachPanel)
                {
                    _tvAttachTreeView.Width = this._splitter1.Panel1.Width;
                }
                if (_signPanel)
                {
                    _tvSignatureTreeView.Width = this._splitter1.Panel1.Width;
                }
            }
            catch (Exception exp)
            {
                // Errors here are only logged when debug logging is on, and nothing is shown to
                // the user.
                if (log.IsDebugEnabled)
                    log.Debug("_splitter1_SplitterMoved :: Exception = " + exp.Message);
            }
        }

        #region Action performed once a recent file is clicked to display the file from Open-> Most Recently Used file
        /// <summary>
        /// The number argument is not read here, and fileName is passed on only by being stored in
        /// _recentFile before the parameterless OpenPDFFile call. Cancelling the save prompt, or a
        /// save that fails, returns before anything is reset, so the current document stays as it
        /// was.
        /// </summary>
        private void OnClickRecentFile(int number, string fileName)
        {

            try
            {
                _pencilRect = false;
                _commentsRect = false;
                _stampRect = false;

                if ((_btnDelete != null) && (_btnView != null))
                {
                    _btnDelete.Enabled = false;
                    _btnView.Enabled = false;
                }

                if ((_tvAttachTreeView != null))
                {
                    _tvAttachTreeView.SelectedNode = null;
                }

                _innerpic.Cursor = Cursors.Default;
                // With unsaved changes, Yes saves and then deletes the file at _pdfFile, No
                // deletes it without saving, and Cancel stops the switch. Without unsaved changes,
                // the file at _pdfFile is deleted straight away.
                if (_dirty)
                {
                    DialogResult result = MessageBox.Show(ResourceSigner.Main_MSG_Document_SaveChanges, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        bool success = SavePDFFile(_pdfFile);
                        if (success)
                        {
                            if (File.Exists(_pdfFile))
                            {
                                // A full collection and a half-second pause come before the
                                // delete, so that unreferenced objects that may still hold the
                                // file open get a chance to release it.
                                System.GC.Collect();
                                System.Threading.Thread.Sleep(500);
                                File.Delete(_pdfFile);
                                // Clearing the path makes later File.Exists(_pdfFile) checks fail
                                // until a new file is opened.
                                _pdfFile = null;
                            }
                        }
                        else if (!success)
                        {
                            // A failed save aborts the switch, so the unsaved document is neither
                            // deleted nor replaced.
                            return;
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        if (File.Exists(_pdfFile))
                        {
                            System.GC.Collect();
                            System.Threading.Thread.Sleep(500);
                            File.Delete(_pdfFile);
                            _pdfFile = null;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    // A failed delete is reported in a message box, but the new file is still
                    // opened afterwards.
                    try
                    {
                        if (File.Exists(_pdfFile))
                        {
                            System.GC.Collect();
                            System.Threading.Thread.Sleep(500);
                            File.Delete(_pdfFile);
                            _pdfFile = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                _signList = false;

                if (_innerpic != null)
                {
                    _innerpic.Image = null;

                }
                _splitter1.Visible = false;
                _pnlDefaultPanel.Visible = true;
                if (_showCommentsFrm != null)
                {
                    _showCommentsFrm.Hide();
                }
                // Every dirty flag is cleared so that the next document starts unmodified and no
                // stale save prompt carries over.
                _dirty = false;
                _textBoxDirty = false;
                _chkBoxDirty = false;
                _radioBtnDirty = false;
                _listBoxDirty = false;
                _comboBoxDirty = false;
                _textAnnotDirty = false;
                this.Text = _caption;
                _pdfFile = null;
                //tool strip combobox
                hToolcmbNavigation.Items.Insert(0, "1");
                // A "1" page entry and a "100%" zoom entry are inserted at index 0 and selected,
                // so both combos have a valid selection before OpenPDFFile runs.
                hToolcmbNavigation.SelectedIndex = 0;
                hToolcmbZoom.Items.Insert(0, "100%");
                hToolcmbZoom.SelectedIndex = 0;
                hToollblPageNo.Text = ResourceSigner.Common_of;

                // With no reader, permissions are set from false. Otherwise the encryption state
                // of the last reader is used, and that reader may already have been closed by
                // CheckStampAnnotationExists.
                if (_reader == null)
                {
                    SetPermissions(false);
                }
                else
                {
                    SetPermissions(_reader.IsEncrypted());
                }
                _pencilRect = false;
                _commentsRect = false;
                _recentFile = fileName;
                _onClickRecentFile = true;
                hToollblPageNo.Text = ResourceSigner.Common_of;
                this.Text = _caption;
                _innerpic.Cursor = Cursors.WaitCursor;
                OpenPDFFile();
                _innerpic.Cursor = Cursors.Default;

            }
            catch (Exception exp)
            {

                MessageBox.Show(exp.ToString(), ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }
        #endregion

        /// <summary>
        /// The order of steps matters. First an invalid zoom entry is repaired and the soft
        /// keyboard is minimized. The method returns if no file is on disk, clears the previous
        /// selection, converts the click into PDF units, and then handles either a right-click
        /// delete menu or the active tool mode.
        /// </summary>
        private void _innerpic_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // If the zoom box is empty or holds typed text that is not in its list, the last
                // good text is restored, or the last good index when no text was saved.
                if (String.IsNullOrEmpty(hToolcmbZoom.Text) || hToolcmbZoom.SelectedIndex == -1)
                {
                    if (!string.IsNullOrEmpty(_prevZoomText))
                    {
                        hToolcmbZoom.Text = _prevZoomText;
                    }
                    else
                    {
                        hToolcmbZoom.SelectedIndex = _PreVZoomIndex;
                    }
                }
                // Both branches do the same thing: the on-screen keyboard is minimized whenever
                // either kind of pen hardware is flagged.
                if (_GemviewSupport)
                {
                    MinimizeSoftKeyboard();
                }
                else if (_tabletPC)
                {
                    MinimizeSoftKeyboard();
                }

                bool isStickyOnRightClick = false;
                bool pencilExistOnRightClick = false;
                bool stampFeatureRightClick = false;

                // Without the file on disk there is nothing to hit-test or annotate.
                if (!File.Exists(_pdfFile))
                {
                    return;
                }
                // Any earlier pencil, stamp or comment selection is dropped before this click's
                // hit-tests can set a new one.
                if ((_pencilRect == true || _stampRect == true || _commentsRect == true))
                {
                    _pencilRect = false;
                    _stampRect = false;
                    _commentsRect = false;
                    SetCursorPosition();
                }
                this._splitter1.Panel2.Focus();
                // Pixel positions are scaled by the ratio of PDF page size to displayed size. For
                // example, with a 612-point page width shown 1224 pixels wide, a click at e.X =
                // 300 gives _X1 = 150. The picture box size is scaled the same way.
                _X1 = e.X * ((float)_pdfPageWidth / (float)curPageWidth);
                _Y1 = e.Y * ((float)_pdfPageHeight / (float)curPageHeight);
                _picBoxHeight = _innerpic.Height * ((float)_pdfPageHeight / (float)curPageHeight);
                _picBoxWidth = _innerpic.Width * ((float)_pdfPageWidth / (float)curPageWidth);

                // On a right click in an unsigned document where deleting is allowed, sticky
                // notes, then pencil drawings, then stamps are tested, and the first hit opens the
                // menu with only Delete shown. The menu's Tag records the type plus the pixel and
                // PDF coordinates separated by colons, for example "Stamp:300:400:150:200".
                if (e.Button == MouseButtons.Right && !_signedVersion && _secureOptions.EnableDelete)
                {
                    isStickyOnRightClick = checkStickyNoteExists();
                    if (isStickyOnRightClick == true)
                    {
                        _rClickProperties.Visible = false;
                        _deleteMnu.Visible = true;
                        _deleteMnu.Tag = "StickyNote:" + e.X + ":" + e.Y + ":" + _X1 + ":" + _Y1;
                        _contextProperties.Show(_innerpic, new Point(e.X, e.Y));
                    }
                    else
                    {
                        pencilExistOnRightClick = CheckPencilExists();
                        if (pencilExistOnRightClick == true)
                        {
                            _rClickProperties.Visible = false;
                            _deleteMnu.Visible = true;
                            _deleteMnu.Tag = "Pencil:" + e.X + ":" + e.Y + ":" + _X1 + ":" + _Y1;
                            _contextProperties.Show(_innerpic, new Point(e.X, e.Y));
                        }
                        else
                        {
                            stampFeatureRightClick = CheckStampAnnotationExists();
                            if (stampFeatureRightClick == true)
                            {
                                _rClickProperties.Visible = false;
                                _deleteMnu.Visible = true;
                                _deleteMnu.Tag = "Stamp:" + e.X + ":" + e.Y + ":" + _X1 + ":" + _Y1;
                                _contextProperties.Show(_innerpic, new Point(e.X, e.Y));
                            }
                        }
                    }
                }

                // A right click that hit nothing deletable, or any right click when deleting is
                // disabled, opens the signature-field menu instead.
                if (e.Button == MouseButtons.Right && !_signedVersion && !pencilExistOnRightClick && !isStickyOnRightClick && !stampFeatureRightClick)
                {
                    ShowMenuOnSignatureField(e.X, e.Y);
                }
                else
                {
                    // This branch handles every other click, including a right click that did hit
                    // a deletable item. With no tool mode active, the click first tries to sign an
                    // existing signature field and stops if that succeeds. Otherwise, when
                    // deleting is enabled, it selects a pencil drawing, or a stamp if no pencil
                    // drawing matched.
                    if (!_findBlankSignFld && !_pencil && !_comments && !_isSigning && !_sign && !_textAnnotation && !_stamp)
                    {
                        if (!_signedVersion)
                        {
                            bool clickedOnSignature = SignExistingSignatureField();
                            if (clickedOnSignature)
                            {
                                return;
                            }
                        }

                        if (_secureOptions.EnableDelete)
                        {
                            // The return values are ignored. The outcome is read from _pencilRect,
                            // and CheckStampAnnotationExists leaves its result in _stampRect and
                            // _gX0.._gY1.
                            CheckPencilExists();
                            if (!_pencilRect)
                            {
                                CheckStampAnnotationExists();
                            }
                        }
                    }

                    // Clicks are ignored while a signing operation is in progress.
                    if (_isSigning)
                    {
                        return;
                    }

                    // These are separate ifs, but InsertStamp clears _comments and _pencil, so
                    // after a stamp the comment and pencil blocks do not run for the same click.
                    if (_stamp)
                    {
                        InsertStamp();
                    }
                    if (_comments)
                    {
                        InsertComments();
                    }
                    if (_pencil)
                    {
                        this.StartPencilDrawing(e.Location);
                    }
                    // Signature and text-field modes begin dragging a rectangle. In any other case
                    // the click is checked against a signature validity icon so that its
                    // verification details can be shown.
                    if ((_sign || _textAnnotation))
                    {
                        StartRectForControls(e.X, e.Y);
                    }
                    else if (!_isSigning)
                    {
                        ShowVerificationDetailsFromValidityIcon(e.X, e.Y);
                    }
                }
                this.Invalidate();
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + exp.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The WM_SYSCOMMAND SC_MINIMIZE message goes to the main window of each process named
        /// "osk", the Windows on-screen keyboard. The first branch applies when the keyboard is
        /// running and _isPrimary is false, and the second whenever _tabletPC is set. If no such
        /// process exists, the array is empty and nothing is sent. SendNotifyMessage does not wait
        /// for the keyboard window to process the message.
        /// </summary>
        private void MinimizeSoftKeyboard()
        {
            if (Process.GetProcessesByName("osk").Length > 0 && !_isPrimary)
            {
                Process[] processArray = Process.GetProcessesByName("osk");

                foreach (Process process in processArray)
                {
                    SendNotifyMessage(process.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, new IntPtr(0));
                }
            }
            else if (_tabletPC)
            {
                Process[] processArray = Process.GetProcessesByName("osk");

                foreach (Process process in processArray)
                {
                    SendNotifyMessage(process.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, new IntPtr(0));
                }
            }
        }

        /// <summary>
        /// Tests whether the click point (_X1, _Y1) falls inside a stamp annotation on the selected
        /// page, and returns false as soon as the document carries any signature. The PDF is
        /// reopened here, with the open password when one is set. Each /Rect is compared with the
        /// click after adjusting for page rotation and crop offsets. On a hit, the rectangle goes
        /// into _gX0.._gY1 and _stampRect is set. Errors show a message and return false.
        /// </summary>
        private bool CheckStampAnnotationExists()
        {
            _reader = null;
            try
            {
                if (this._secureWithOpenPwd == true)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                // If any signature name is found, no stamp can be selected.
                List<String> signatureNameList = new List<String>(_reader.AcroFields.GetSignatureNames());

                if (signatureNameList.Count > 0)
                {
                    return false;
                }

                // Page numbers in PdfReader start at 1, while the navigation combo index starts at
                // 0.
                PdfDictionary page = _reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1);

                PdfArray annotsArray = page.GetAsArray(PdfName.ANNOTS);

                if ((annotsArray == null) || (annotsArray.Length == 0))
                {
                    return false;
                }

                int pageRotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);
                foreach (PdfObject annot in annotsArray.ArrayList)
                {
                    // Each array entry may be an indirect reference, and GetPdfObject resolves it
                    // to the annotation dictionary.
                    PdfDictionary annotDictionary = (PdfDictionary)PdfReader.GetPdfObject(annot);

                    if (annotDictionary.Get(PdfName.SUBTYPE).Equals(PdfName.STAMP))
                    {
                        // In the PDF standard, /Rect holds [llx, lly, urx, ury]. The index numbers
                        // used below refer to that order.
                        PdfArray rectArray = annotDictionary.GetAsArray(PdfName.RECT);
                        iTextSharp.text.Rectangle mediabox = _reader.GetPageSizeWithRotation(hToolcmbNavigation.SelectedIndex + 1);
                        float h = mediabox.Height;
                        // The gap between the rotated page height and _CropTop serves as the
                        // vertical offset for the hit-test and the stored bounds.
                        float difference = h - _CropTop;

                        // At 90 degrees the axes are swapped: the click's Y is compared with the
                        // rectangle's x range and its X with the y range. For example, with /Rect
                        // [100 200 300 260], a difference of 0 and _cropLeft of 0, a hit needs 100
                        // ≤ _Y1 ≤ 300 and 200 ≤ _X1 ≤ 260. It then stores _gX0 = 200, _gX1 = 260,
                        // _gY0 = _pdfPageHeight − 300 and _gY1 = _pdfPageHeight − 100.
                        if (pageRotation == 90)
                        {

                            float vY1 = _Y1;
                            float vX1 = _X1;

                            if (vY1 >= float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) - difference && vY1 <= float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) - difference && vX1 >= float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - _cropLeft && vX1 <= float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - _cropLeft)
                            {
                                _gX0 = 0;
                                _gX1 = 0;
                                _gY0 = 0;
                                _gY1 = 0;
                                _gX0 = float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - _cropLeft;
                                _gX1 = float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - _cropLeft;
                                _gY0 = (float)_pdfPageHeight - float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) + difference;
                                _gY1 = (float)_pdfPageHeight - float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) + difference;
                                _pencilRect = false;
                                _commentsRect = false;
                                _stampRect = true;
                                return (true);
                            }
                        }
                        else if (pageRotation == 180)
                        {
                            // At 180 degrees the click's X is mirrored against the rotated page
                            // width. The stored bounds are mirrored on both axes, with the crop
                            // offsets subtracted.
                            float vX1 = mediabox.Width - _X1;
                            float vY1 = _Y1;
                            if ((vX1 <= float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) + _cropLeft) && ((vX1 >= float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) + _cropLeft)) && (vY1 <= float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - difference) && ((vY1 >= float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - difference)))
                            {
                                _gX0 = 0;
                                _gX1 = 0;
                                _gY0 = 0;
                                _gY1 = 0;
                                _gX0 = mediabox.Width - float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) - _cropLeft;
                                _gX1 = mediabox.Width - float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) - _cropLeft;
                                _gY0 = mediabox.Height - float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - _cropBottom;
                                _gY1 = mediabox.Height - float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - _cropBottom;
                                _stampRect = true;
                                _pencilRect = false;
                                _commentsRect = false;
                                return (true);
                            }
                        }
                        else if (pageRotation == 270)
                        {
                            // At 270 degrees the click is mirrored on both axes before the test.
                            // The stored y bounds come straight from the rectangle's x values,
                            // minus _cropBottom.
                            float vX1 = mediabox.Width - _X1;
                            float vY1 = mediabox.Height - _Y1;
                            if ((vX1 >= float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) + _cropLeft) && (vX1 <= float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) + _cropLeft) && (vY1 <= float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) + difference) && vY1 >= float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) + difference)
                            {
                                _gX0 = 0;
                                _gX1 = 0;
                                _gY0 = 0;
                                _gY1 = 0;
                                _gX0 = mediabox.Width - float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - _cropLeft;
                                _gX1 = mediabox.Width - float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - _cropLeft;
                                _gY0 = float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) - _cropBottom;
                                _gY1 = float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) - _cropBottom;
                                _stampRect = true;
                                _pencilRect = false;
                                _commentsRect = false;
                                return (true);
                            }
                        }
                        else
                        {
                            // Any other rotation, including 0, only flips Y, because PDF
                            // coordinates start at the bottom and screen coordinates at the top.
                            // For example, on a 792-point-high page a click at _Y1 = 100 gives vY1
                            // = 692. With /Rect [50 650 250 720] and zero offsets, an _X1 of 120
                            // is a hit and stores 50, 650, 250 and 720.
                            float vX1 = _X1;
                            float vY1 = mediabox.Height - _Y1;
                            if ((vX1 <= float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) - _cropLeft) && ((vX1 >= float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) - _cropLeft)) && (vY1 <= float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) + difference) && ((vY1 >= float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) + difference)))
                            {
                                _gX0 = 0;
                                _gX1 = 0;
                                _gY0 = 0;
                                _gY1 = 0;
                                _gX0 = float.Parse(((PdfNumber)rectArray.ArrayList[0]).ToString()) - _cropLeft;
                                _gY0 = float.Parse(((PdfNumber)rectArray.ArrayList[1]).ToString()) - _cropBottom;
                                _gX1 = float.Parse(((PdfNumber)rectArray.ArrayList[2]).ToString()) - _cropLeft;
                                _gY1 = float.Parse(((PdfNumber)rectArray.ArrayList[3]).ToString()) - _cropBottom;
                                _stampRect = true;
                                _pencilRect = false;
                                _commentsRect = false;
                                return (true);
                            }
                        }
                    }
                }
                return (false);
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + exp.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return (false);
            }
            finally
            {
                // The reader is closed on every path, including early returns and exceptions, but
                // _reader keeps pointing at the closed instance.
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }
        /// <summary>
        /// Stamp mode ends after a single attempt whatever the outcome: success marks the document
        /// dirty, and failure resets the cursor position through SetCursorPosition. If an exception
        /// is thrown, only the message and the cursor are handled, and the mode flags keep their
        /// earlier values.
        /// </summary>
        private void InsertStamp()
        {
            try
            {
                bool success = AddStampAnnot();
                if (success)
                {
                    SetDirtyFlag();
                }
                this.Invalidate();
                _innerpic.Cursor = Cursors.Default;

                _stamp = false;
                _comments = false;
                _pencil = false;
                if (!success)
                {
                    SetCursorPosition();
                }
            }
            catch (Exception exp)
            {

                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + exp.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _innerpic.Cursor = Cursors.Default;
            }
        }
    }
}
