using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        #region PAGE MOUSE AND PAINT HANDLERS

        /// <summary>
        /// Grows the rubber band (signature, text comment), draws the pencil stroke, or, with no
        /// tool armed, shows the hand over signature fields and a sticky note's text under the pointer.
        /// </summary>
        private void _innerpic_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!File.Exists(_pdfFile))
                {
                    return;
                }
                if (e.Button == MouseButtons.Left && (_sign || _textAnnotation))
                {
                    DrawRectForControls(e.X, e.Y);
                }
                else if (_pencil)
                {
                    if (_isDrawing)
                    {
                        DrawPencilLine(e.Location);
                    }
                }
                else if (e.Button == MouseButtons.None && !_comments && !_stamp && !_sign && !_textAnnotation && !_isSigning)
                {
                    ConvertMousePointer(e.X, e.Y);
                    ShowStickyNote(e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("_innerpic_MouseMove :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Ends the drag that _innerpic_MouseDown started: the pencil stroke, or the rectangle of a
        /// signature field or text comment. A selected pencil line, stamp or note gets its blue box.
        /// </summary>
        private void _innerpic_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (!File.Exists(_pdfFile))
                {
                    return;
                }
                // Same scaling as _X1/_Y1 in _innerpic_MouseDown: pixels to page units.
                _X2 = e.X * ((float)_pdfPageWidth / (float)curPageWidth);
                _Y2 = e.Y * ((float)_pdfPageHeight / (float)curPageHeight);

                if (_pencil && _isDrawing)
                {
                    EndPencilDrawing();
                    _innerpic.Cursor = Cursors.Default;
                }
                else if (e.Button == MouseButtons.Left && (_sign || _textAnnotation))
                {
                    EndControlsDrawing();
                }
                else if (_pencilRect || _stampRect || _commentsRect)
                {
                    PaintPencilRectangle();
                    _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                    _innerpic.Refresh();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + exp.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shows the text of the sticky note under the pointer.
        /// </summary>
        private void _innerpic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (File.Exists(_pdfFile) && !_comments && !_stamp && !_pencil && !_sign && !_textAnnotation)
                {
                    ShowStickyNote(e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws the rubber band _mouseRect. DrawRectForControls attaches this handler on every
        /// move, so each call detaches one and a paint leaves none behind.
        /// </summary>
        private void _innerpic_Paint(object sender, PaintEventArgs e)
        {
            _innerpic.Paint -= new PaintEventHandler(_innerpic_Paint);
            if ((_sign || _textAnnotation) && (_mouseRect.Width != 0 || _mouseRect.Height != 0))
            {
                using (Pen dashPen = new Pen(Color.Black, 1))
                {
                    dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    e.Graphics.DrawRectangle(dashPen, Math.Min(_mouseRect.Left, _mouseRect.Right), Math.Min(_mouseRect.Top, _mouseRect.Bottom),
                        Math.Abs(_mouseRect.Width), Math.Abs(_mouseRect.Height));
                }
            }
        }

        /// <summary>
        /// Clears the overlay: the rubber band is no longer drawn. While a pencil line, stamp or
        /// note is selected, its box _borderRect is drawn instead.
        /// </summary>
        private void _innerpic_Paint2(object sender, PaintEventArgs e)
        {
            _innerpic.Paint -= new PaintEventHandler(_innerpic_Paint);
            _innerpic.Paint -= new PaintEventHandler(_innerpic_Paint2);
            _mouseRect = System.Drawing.Rectangle.Empty;
            if (_pencilRect || _stampRect || _commentsRect)
            {
                using (Pen borderPen = new Pen(Color.Blue, 1))
                {
                    e.Graphics.DrawRectangle(borderPen, _borderRect);
                }
            }
        }

        #endregion

        #region STICKY NOTES

        /// <summary>
        /// Adds a sticky note at the click (AddComments asks for its text), then leaves the tool.
        /// </summary>
        private void InsertComments()
        {
            try
            {
                bool success = AddComments();
                if (success)
                {
                    SetDirtyFlag();
                }
                _innerpic.Cursor = Cursors.Default;
                _comments = false;
                _stamp = false;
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

        /// <summary>
        /// True when a sticky note of the current page lies under (_X1, _Y1); its box goes to
        /// _gX0.._gY1 and _commentsRect is set. Like stamps, notes of a signed document are not offered.
        /// </summary>
        private bool checkStickyNoteExists()
        {
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                if (reader.AcroFields.GetSignatureNames().Count > 0)
                {
                    return false;
                }
                RectangleF box;
                int index;
                if (FindAnnotation(reader, PdfName.Text, _X1, _Y1, null, out box, out index) == null)
                {
                    return false;
                }
                _gX0 = box.Left;
                _gX1 = box.Right;
                _gY0 = (float)_pdfPageHeight - box.Bottom;
                _gY1 = (float)_pdfPageHeight - box.Top;
                _pencilRect = false;
                _stampRect = false;
                _commentsRect = true;
                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + exp.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
        /// Shows the text, date and font of the sticky note under the pixel (x, y) in _showCommentsFrm.
        /// </summary>
        private void ShowStickyNote(int x, int y)
        {
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                RectangleF box;
                int index;
                PdfDictionary note = FindAnnotation(reader, PdfName.Text, x * ((float)_pdfPageWidth / (float)curPageWidth),
                    y * ((float)_pdfPageHeight / (float)curPageHeight), null, out box, out index);
                if (note == null)
                {
                    return;
                }
                PdfString contents = note.GetAsString(PdfName.CONTENTS);
                PdfString date = note.GetAsString(PdfName.CREATIONDATE);
                string noteId = (hToolcmbNavigation.SelectedIndex + 1) + ":" + index + ":" + (contents == null ? "" : contents.ToUnicodeString());
                if (_showCommentsFrm != null && !_showCommentsFrm.IsDisposed && _showCommentsFrm.Visible && noteId.Equals(_showCommentsFrm.Tag))
                {
                    return;
                }
                if (_showCommentsFrm == null || _showCommentsFrm.IsDisposed)
                {
                    _showCommentsFrm = new ShowCommentsForm();
                }
                _showCommentsFrm.Tag = noteId;
                _showCommentsFrm.CommentsDate = date == null ? string.Empty : date.ToUnicodeString();
                _showCommentsFrm.Comments = contents == null ? string.Empty : contents.ToUnicodeString();
                PdfString rc = note.GetAsString(PdfName.RC);
                if (rc != null)
                {
                    // The style of the note's rich text, e.g. "font-size:12pt;color:#000000;...".
                    string style = GetStringInBetween("style=\"", "\"", rc.ToUnicodeString());
                    if (style != string.Empty)
                    {
                        _showCommentsFrm.FontAttributes = style;
                    }
                }
                _showCommentsFrm.Location = _innerpic.PointToScreen(new Point(x + 20, y + 20));
                if (!_showCommentsFrm.Visible)
                {
                    _showCommentsFrm.Show(this);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion

        #region TEXT COMMENTS

        /// <summary>
        /// Arms text-comment placement: the next drag on the page draws the comment's box.
        /// </summary>
        private void hToolTextAnnotation_Click(object sender, EventArgs e)
        {
            ArmAnnotationTool(Cursors.Cross);
            _textAnnotation = true;
        }

        /// <summary>
        /// The text-comment font that Preferences stores: {family, colour (RRGGBB), size, style}.
        /// </summary>
        private string[] GetFontDetailsFromConfigFile()
        {
            Dictionary<string, object> configValues = new UpdateRegistry().GetRegistryValues();
            return new string[] { Convert.ToString(configValues["FontName"]), Convert.ToString(configValues["FontColor"]),
                Convert.ToString(configValues["FontSize"]), Convert.ToString(configValues["FontStyle"]) };
        }

        /// <summary>
        /// Typing in a shown text comment marks it for UpdateTextAnnotation (Name "TextAnnotUpdated");
        /// it is written when the box loses focus or through SaveTextAnnotations before a save.
        /// </summary>
        private void textAnnot_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box == null || box.ReadOnly)
            {
                return;
            }
            if (box.Name != "TextAnnotUpdated")
            {
                box.Name = "TextAnnotUpdated";
                box.Leave += delegate { SaveTextAnnotations(); };
            }
            _textAnnotDirty = true;
            SetDirtyFlag();
        }

        /// <summary>
        /// Writes every text comment edited in place into the working copy. Returns true if any was written.
        /// </summary>
        private bool SaveTextAnnotations()
        {
            bool saved = false;
            if (_innerpic == null || !File.Exists(_pdfFile))
            {
                return false;
            }
            foreach (Control control in _innerpic.Controls)
            {
                TextBox box = control as TextBox;
                if (box != null && box.Name == "TextAnnotUpdated" && box.Tag != null)
                {
                    // Tag: "Multiline;Text Comment;left;top;width;height;True;<CreationDate>;<page>".
                    // UpdateTextAnnotation reads Left/Bottom as the position and Right/Top as the size.
                    string[] info = box.Tag.ToString().Split(';');
                    if (UpdateTextAnnotation(info[7], box.Text, new PdfRectangle(box.Left, box.Top, box.Width, box.Height), box))
                    {
                        box.Name = string.Empty;
                        saved = true;
                    }
                }
            }
            if (saved)
            {
                _textAnnotDirty = false;
            }
            return saved;
        }

        #endregion

        #region PENCIL

        /// <summary>
        /// Arms the pencil with the colour and width that Preferences stores.
        /// </summary>
        private void hToolPencil_Click(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, object> configValues = new UpdateRegistry().GetRegistryValues();
                _pencilColor = ColorTranslator.FromHtml("#" + Convert.ToString(configValues["PencilColor"]));
                _pencilWidth = float.Parse(Convert.ToString(configValues["PencilWidth"]), _ixsaLiaCulture);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("hToolPencil_Click :: EXCEPTION = " + ex.Message);
                }
            }
            ArmAnnotationTool(Cursors.Cross);
            _pencil = true;
        }

        /// <summary>
        /// True when a pencil line of the current page lies under (_X1, _Y1); DrawPencilRectangle
        /// finds it and sets _gX0.._gY1 and _pencilRect.
        /// </summary>
        private bool CheckPencilExists()
        {
            _pencilRect = false;
            DrawPencilRectangle();
            if (_pencilRect)
            {
                _stampRect = false;
                _commentsRect = false;
            }
            return _pencilRect;
        }

        #endregion

        #region STAMPS

        /// <summary>
        /// Arms stamp placement: the next click on the page places the stamp chosen in Preferences.
        /// </summary>
        private void hToolStamp_Click(object sender, EventArgs e)
        {
            ArmAnnotationTool(Cursors.Cross);
            _stamp = true;
        }

        /// <summary>
        /// Adds the stamp of Preferences with its top-left corner at (_X1, _Y1): StampType "1", the
        /// first image of the static stamp list; "2", the fields FieldName1-3 over BackgroundImagePath.
        /// </summary>
        private bool AddStampAnnot()
        {
            PdfReader reader = null;
            PdfStamper stamper = null;
            Bitmap stampImage = null;
            try
            {
                UpdateRegistry updRegistry = new UpdateRegistry();
                Dictionary<string, object> configValues = updRegistry.GetRegistryValues();
                _stampType = Convert.ToString(configValues["StampType"]);
                string stampName;
                if (_stampType == "2")
                {
                    string background = Convert.ToString(configValues["BackgroundImagePath"]);
                    if (!string.IsNullOrEmpty(background) && !File.Exists(background))
                    {
                        MessageBox.Show(ResourceSigner.frmMain_MSG_DynamicStamp_FileError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    stampImage = frmStampPreview.DrawDynamicStamp(Convert.ToString(configValues["FieldName1"]), Convert.ToString(configValues["FieldName2"]),
                        Convert.ToString(configValues["FieldName3"]), background);
                    stampName = "Dynamic";
                }
                else
                {
                    stampName = null;
                    string stampPath = null;
                    foreach (KeyValuePair<string, object> stamp in updRegistry.GetStaticStampList())
                    {
                        stampName = stamp.Key;
                        stampPath = Convert.ToString(stamp.Value);
                        break;
                    }
                    if (stampPath == null || !File.Exists(stampPath))
                    {
                        MessageBox.Show(ResourceSigner.Stamp_MSG_ImageFile_NotExists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    stampImage = new Bitmap(stampPath);
                }

                // The image's size at its own resolution, fitted into the page and kept on it.
                float width = stampImage.Width * 72f / stampImage.HorizontalResolution;
                float height = stampImage.Height * 72f / stampImage.VerticalResolution;
                float fit = Math.Min(1f, Math.Min((float)_pdfPageWidth / width, (float)_pdfPageHeight / height));
                width *= fit;
                height *= fit;
                float left = Math.Max(0, Math.Min(_X1, (float)_pdfPageWidth - width));
                float top = Math.Max(0, Math.Min(_Y1, (float)_pdfPageHeight - height));

                reader = OpenWorkingCopy();
                int page = hToolcmbNavigation.SelectedIndex + 1;
                int rotation = reader.GetPageRotation(page);
                iTextSharp.text.Rectangle mediaRect = reader.GetPageSizeWithRotation(page);
                PointF corner1 = MapAnnotationPoint(left, top, rotation, mediaRect, true);
                PointF corner2 = MapAnnotationPoint(left + width, top + height, rotation, mediaRect, true);
                iTextSharp.text.Rectangle stampRect = new iTextSharp.text.Rectangle(Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y),
                    Math.Max(corner1.X, corner2.X), Math.Max(corner1.Y, corner2.Y));

                using (MemoryStream output = new MemoryStream())
                {
                    // Append mode keeps existing signatures, as for notes and pencil lines.
                    stamper = new PdfStamper(reader, output, '\0', true);
                    PdfAnnotation stampAnnot = PdfAnnotation.CreateStamp(stamper.Writer, stampRect, stampName, stampName);
                    stampAnnot.Put(PdfName.CREATIONDATE, new PdfString(DateTime.Now.ToString(), PdfObject.TEXT_UNICODE));
                    stampAnnot.Flags = PdfAnnotation.FLAGS_PRINT;

                    // The image is turned against the page rotation, so it shows upright.
                    PdfAppearance appearance = PdfAppearance.CreateAppearance(stamper.Writer, stampRect.Width, stampRect.Height);
                    byte[] imageBytes;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        stampImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imageBytes = ms.ToArray();
                    }
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imageBytes);
                    image.ScaleAbsolute(width, height);
                    image.RotationDegrees = rotation;
                    image.SetAbsolutePosition(0, 0);
                    appearance.AddImage(image);
                    stampAnnot.SetAppearance(PdfAnnotation.APPEARANCE_NORMAL, appearance);
                    // AddAnnotation turns the /Rect of a rotated page as if it were given on the shown
                    // page. stampRect is in page space already: marked used, the stamp is only listed
                    // in the page's /Annots there, and it is written here.
                    stampAnnot.SetUsed();
                    stamper.AddAnnotation(stampAnnot, page);
                    stamper.Writer.AddToBody(stampAnnot, stampAnnot.IndirectReference);
                    stamper.Close();
                    stamper = null;
                    reader.Close();
                    reader = null;
                    File.WriteAllBytes(_pdfFile, output.ToArray());
                }
                SetCursorPosition();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (stamper != null)
                {
                    stamper.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                if (stampImage != null)
                {
                    stampImage.Dispose();
                }
            }
        }

        #endregion

        #region DELETE AND SHARED HELPERS

        /// <summary>
        /// The Delete item of the properties menu: after confirmation, removes the sticky note,
        /// pencil line or stamp under the right-click ("Kind:x:y:X1:Y1") or the text comment of the
        /// box tag ("Multiline;Text Comment;…;CreationDate;page") from the working copy, and redraws.
        /// </summary>
        private void DeleteAnnotation(string tag)
        {
            try
            {
                string[] parts = tag.Split(':');
                string kind = parts[0];
                string message = kind == "StickyNote" ? ResourceSigner.Main_MsgDeleteStickyNote
                    : kind == "Pencil" ? ResourceSigner.Main_MsgDeletePencilMark
                    : kind == "Stamp" ? ResourceSigner.Main_DeleteStamp
                    : ResourceSigner.Main_MsgDeleteTextComment;
                if (MessageBox.Show(message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                bool deleted;
                if (kind == "StickyNote" || kind == "Pencil" || kind == "Stamp")
                {
                    // The page units of the right-click, written into the tag with the current culture.
                    _X1 = float.Parse(parts[3]);
                    _Y1 = float.Parse(parts[4]);
                    deleted = kind == "Pencil" ? ErasePencilDrawing()
                        : RemoveAnnotation(kind == "Stamp" ? PdfName.STAMP : PdfName.Text, null);
                }
                else
                {
                    deleted = RemoveAnnotation(PdfName.FREETEXT, tag.Split(';')[7]);
                    foreach (Control control in _innerpic.Controls)
                    {
                        if (control is TextBox && tag.Equals(control.Tag))
                        {
                            _innerpic.Controls.Remove(control);
                            control.Dispose();
                            break;
                        }
                    }
                }
                _pencilRect = false;
                _stampRect = false;
                _commentsRect = false;
                if (deleted)
                {
                    SetDirtyFlag();
                }
                SetCursorPosition();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes from the current page the first annotation of the subtype that has the given
        /// CreationDate, or (date null) that lies under (_X1, _Y1), and rewrites the working copy.
        /// </summary>
        private bool RemoveAnnotation(PdfName subtype, string creationDate)
        {
            PdfReader reader = null;
            PdfStamper stamper = null;
            try
            {
                reader = OpenWorkingCopy();
                RectangleF box;
                int index;
                if (FindAnnotation(reader, subtype, _X1, _Y1, creationDate, out box, out index) == null)
                {
                    return false;
                }
                reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1).GetAsArray(PdfName.ANNOTS).Remove(index);
                reader.RemoveUnusedObjects();
                using (MemoryStream output = new MemoryStream())
                {
                    // A full rewrite, as in ErasePencilDrawing, so the removed objects leave the file.
                    stamper = new PdfStamper(reader, output);
                    stamper.Close();
                    stamper = null;
                    reader.Close();
                    reader = null;
                    File.WriteAllBytes(_pdfFile, output.ToArray());
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Main_MSG_Update_CommentsError + " " + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (stamper != null)
                {
                    stamper.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// The first annotation of the subtype on the current page with the given CreationDate, or
        /// (date null) whose box holds the page-unit point (x, y). Gives its box in page units
        /// measured from the top-left of the view (like _X1/_Y1) and its index in /Annots.
        /// </summary>
        private PdfDictionary FindAnnotation(PdfReader reader, PdfName subtype, float x, float y, string creationDate, out RectangleF box, out int index)
        {
            box = RectangleF.Empty;
            int page = hToolcmbNavigation.SelectedIndex + 1;
            PdfArray annots = reader.GetPageN(page).GetAsArray(PdfName.ANNOTS);
            int rotation = reader.GetPageRotation(page);
            iTextSharp.text.Rectangle mediaRect = reader.GetPageSizeWithRotation(page);
            for (index = 0; annots != null && index < annots.Size; index++)
            {
                PdfDictionary annot = annots.GetAsDict(index);
                if (annot == null || !subtype.Equals(annot.Get(PdfName.SUBTYPE)))
                {
                    continue;
                }
                if (creationDate != null)
                {
                    PdfString date = annot.GetAsString(PdfName.CREATIONDATE);
                    if (date != null && date.ToUnicodeString() == creationDate)
                    {
                        return annot;
                    }
                    continue;
                }
                PdfArray rect = annot.GetAsArray(PdfName.RECT);
                PointF corner1 = MapAnnotationPoint(rect.GetAsNumber(0).FloatValue, rect.GetAsNumber(1).FloatValue, rotation, mediaRect, false);
                PointF corner2 = MapAnnotationPoint(rect.GetAsNumber(2).FloatValue, rect.GetAsNumber(3).FloatValue, rotation, mediaRect, false);
                box = RectangleF.FromLTRB(Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y), Math.Max(corner1.X, corner2.X), Math.Max(corner1.Y, corner2.Y));
                if (x >= box.Left && x <= box.Right && y >= box.Top && y <= box.Bottom)
                {
                    return annot;
                }
            }
            index = -1;
            return null;
        }

        /// <summary>
        /// Maps a point between the view (page units from the top-left of the shown, rotated and
        /// cropped page, like _X1/_Y1) and PDF page space, as CheckStampAnnotationExists does.
        /// </summary>
        private PointF MapAnnotationPoint(float a, float b, int rotation, iTextSharp.text.Rectangle mediaRect, bool viewToPage)
        {
            float w = mediaRect.Width;
            float h = mediaRect.Height;
            float diff = h - _CropTop;
            if (viewToPage)
            {
                switch (rotation)
                {
                    case 90: return new PointF(b + diff, a + _cropLeft);
                    case 180: return new PointF(w - a - _cropLeft, b + diff);
                    case 270: return new PointF(h - b - diff, w - a - _cropLeft);
                    default: return new PointF(a + _cropLeft, _CropTop - b);
                }
            }
            switch (rotation)
            {
                case 90: return new PointF(b - _cropLeft, a - diff);
                case 180: return new PointF(w - a - _cropLeft, b - diff);
                case 270: return new PointF(w - b - _cropLeft, h - a - diff);
                default: return new PointF(a - _cropLeft, _CropTop - b);
            }
        }

        /// <summary>
        /// The common part of arming a note, text-comment, pencil, stamp or signature tool (as in
        /// hToolComments_Click): hides the note popup, clears selections and the other tools.
        /// </summary>
        private void ArmAnnotationTool(Cursor cursor)
        {
            if (_showCommentsFrm != null)
            {
                _showCommentsFrm.Hide();
            }
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
            if (_GemviewSupport || _tabletPC)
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
            _innerpic.Cursor = cursor;
            _comments = false;
            _textAnnotation = false;
            _sign = false;
            _pencil = false;
            _stamp = false;
        }

        #endregion
    }
}
