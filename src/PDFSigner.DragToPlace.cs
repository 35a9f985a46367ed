/*
 * Handles mouse-driven work on the rendered PDF page: hit-testing a right-click against signature
 * fields to show a context menu, turning a dragged rectangle into a new signature field or a
 * free-text comment, and recording freehand pencil strokes. A drag runs StartRectForControls on
 * press, DrawRectForControls on each move and EndControlsDrawing on release, which picks
 * InsertAndSign or InsertTextAnnotation from the mode flags _sign and _textAnnotation. The methods
 * share the drag corners _X1, _Y1, _X2, _Y2, which AddTextAnnotation also rewrites in place, and
 * the _reader and _stamper fields. Each PDF operation reopens _pdfFile, using the open password
 * when _secureWithOpenPwd is set. The comment path stamps the page into memory and then overwrites
 * the file.
 */
using SignTool.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Size = System.Drawing.Size;
using Rectangle = iTextSharp.text.Rectangle;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        #region SHOWMENU ON SIGNATURE FIELD CODE

        ///<summary>
        ///Function to show the context menu on the signature on the PDf Document!
        ///</summary>
        private void ShowMenuOnSignatureField(int x, int y)
        {
            // Reopens the PDF and checks the signed fields, then the blank fields, on the page
            // chosen in hToolcmbNavigation. For each field whose first widget holds the stored
            // point (_X1, _Y1), it shows _contextMnuStrip at the click point (x, y). Any exception
            // shows an error box, and the reader is closed on every path.
            try
            {
                String strSignField;

                // Scales the click from view pixels to PDF units with integer math. For example, x
                // = 300, _pdfPageWidth = 612 and curPageWidth = 918 give 300 * 612 / 918 = 200.
                // Both widths are truncated to int first, so a curPageWidth below 1 divides by
                // zero and the outer catch reports it.
                int ix = x * (int)_pdfPageWidth / (int)curPageWidth;
                int iy = y * (int)_pdfPageHeight / (int)curPageHeight;
                _reader = null;

                // The open password is turned into bytes with _encoding. A protected file opened
                // without it would fail in PdfReader.
                if (_secureWithOpenPwd)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                // mgap is the distance from the top crop edge to the top of the page rectangle.
                // The hit tests below subtract it from both sides, so it only offsets the
                // comparison and never changes which field is hit.
                float mgap = _pageRect.Height - _CropTop;
                // Converts mgap and the crop offsets to PDF units with the height ratio
                // _pdfPageHeight / curPageHeight. Float math is used here, so these values keep
                // their fractions.
                float yy = ((float)_pdfPageHeight * (float)mgap) / (float)curPageHeight;
                float cBottom = ((float)_pdfPageHeight * (float)_cropBottom) / (float)curPageHeight;
                float cLeft = (float)_cropLeft * (float)_pdfPageHeight / (float)curPageHeight;
                // Page numbers in iTextSharp start at 1, while the combo box index starts at 0,
                // hence the + 1.
                int rotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);
                List<string> li = new List<String>(_reader.AcroFields.GetSignatureNames());

                for (int i = 0; i < li.Count; ++i)
                {
                    // GetFieldPositions5 returns one entry per widget of the field. Only the first
                    // widget is tested, and only when it lies on the current page.
                    IList<FieldPosition> v = _reader.AcroFields.GetFieldPositions5(li[i].ToString());

                    if ((v.Count > 0) && hToolcmbNavigation.SelectedIndex + 1 == v[0].page)
                    {
                        // X is shifted by the left crop. Y is flipped from top-down picture rows
                        // to bottom-up PDF units through _picBoxHeight - _Y1 + _cropBottom.
                        // Example: _picBoxHeight = 792, _Y1 = 100 and _cropBottom = 0 give 692,
                        // which hits a field whose Bottom is 650 and Top is 720.
                        if ((_X1 <= (v[0].position.Right - _cropLeft)) && (_X1 >= (v[0].position.Left - _cropLeft)) && (_picBoxHeight - mgap + _cropBottom - _Y1 <= (v[0].position.Top) - mgap) && (_picBoxHeight - mgap + _cropBottom - _Y1 >= (v[0].position.Bottom - mgap)))
                        {
                            // A signed field enables the validate and signed-version items. The
                            // blank-field loop below hides them again.
                            _validateMnu.Image = (System.Drawing.Image)Resource1.App.ToBitmap();
                            _validateMnu.Visible = true;
                            _signedVersionMnu.Visible = true;
                            _rClickSigProperties.Visible = true;
                            // Tag carries the field name along with the properties menu item.
                            _rClickSigProperties.Tag = li[i].ToString();
                            _contextMnuStrip.Show(_innerpic, new Point(x, y));
                        }
                    }
                }

                // Blank signature names are the unsigned signature fields. They get the same hit
                // test, but only the properties item is shown.
                List<String> blankSignList = new List<String>(_reader.AcroFields.GetBlankSignatureNames());

                for (int i = 0; i < blankSignList.Count; i++)
                {
                    IList<FieldPosition> sig = _reader.AcroFields.GetFieldPositions5(blankSignList[i].ToString());

                    if ((sig.Count > 0) && hToolcmbNavigation.SelectedIndex + 1 == sig[0].page)
                    {
                        if ((_X1 <= (sig[0].position.Right - _cropLeft)) && (_X1 >= (sig[0].position.Left - _cropLeft)) && (_picBoxHeight - _Y1 + _cropBottom - mgap <= (sig[0].position.Top) - (mgap)) && (_picBoxHeight - _Y1 + _cropBottom - mgap >= (sig[0].position.Bottom - (mgap))))
                        {
                            _validateMnu.Visible = false;
                            _signedVersionMnu.Visible = false;
                            _rClickSigProperties.Visible = true;
                            _rClickSigProperties.Tag = blankSignList[i].ToString();
                            _contextMnuStrip.Show(_innerpic, new Point(x, y));
                        }
                    }

                }

                if (_reader != null)
                {
                    _reader.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Runs after success and after a caught error, so the reader opened above is
                // released even when a field lookup throws.
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        #endregion

        #region CREATE A RECTANGLE TO CONATIN SIGNATURE, COMMENTS AND STAMP OPERATIONS

        private void StartRectForControls(int x, int y)
        {
            // Anchors a zero-size rectangle at the press point. DrawRectForControls later grows it
            // from this corner.
            _innerpic.Cursor = Cursors.Cross;
            _mouseRect = new System.Drawing.Rectangle(x, y, 0, 0);
            // Signature and comment placement turn off pencil mode, so a drag is not also recorded
            // as a stroke.
            if (_sign || _textAnnotation)
            {
                _pencil = false;
            }
        }

        private void DrawRectForControls(int x, int y)
        {
            // Keeps the anchor and sets size from the current point, so dragging up or left gives
            // negative sizes. For example, anchor (100,100) and move (80,130) give width -20 and
            // height 30.
            _mouseRect = new System.Drawing.Rectangle(_mouseRect.Left, _mouseRect.Top, x - _mouseRect.Left, y - _mouseRect.Top);
            // A new Paint handler is attached on every mouse move. Each copy detaches itself when it
            // runs, and Refresh paints at once, so the handlers do not pile up.
            _innerpic.Paint += new PaintEventHandler(_innerpic_Paint);
            // Refresh repaints the picture box synchronously. Invalidate only queues a repaint of
            // the form itself.
            _innerpic.Refresh();
            Invalidate();
        }

        private void EndControlsDrawing()
        {
            try
            {
                // A rectangle dragged right-to-left or bottom-to-top is treated as a cancel. All
                // placement modes are cleared and nothing is inserted.
                if (_X2 < _X1 || _Y2 < _Y1)
                {
                    _innerpic.Cursor = Cursors.Default;

                    _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                    _innerpic.Refresh();
                    _sign = false;
                    _comments = false;
                    _textAnnotation = false;
                    _stamp = false;
                    return;
                }

                // Both flags are tested on their own. If both were set, a signature field would be
                // inserted first and then a comment.
                if (_sign)
                {
                    InsertAndSign();
                }

                if (_textAnnotation)
                {
                    InsertTextAnnotation();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region ADD SIGNATURE FIELD

        /// <summary>
        /// Function to insert a signature field in the PDF Document!
        /// </summary>
        private void InsertAndSign()
        {
            // Validates the drag size, chooses a field name, calls SignField, and on success marks
            // the document dirty and signed. The placement mode is reset on every path except an
            // exception.
            try
            {
                // A field must be at least 15 units wide and 15 tall. For example, a 10 x 40 drag
                // is rejected with a message, and no file is touched.
                if (_X2 - _X1 < 15 || _Y2 - _Y1 < 15)
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_Create_SignaturefieldError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _innerpic.Cursor = Cursors.Default;
                    _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                    _innerpic.Refresh();
                    _sign = false;
                    _comments = false;
                    _stamp = false;
                    return;
                }

                _innerpic.Cursor = Cursors.Default;

                String strNewSignField = string.Empty;
                UpdateRegistry updRegistry = new UpdateRegistry();
                Dictionary<string, object> configValues = updRegistry.GetRegistryValues();
                // The option is stored as a number. Any nonzero value means the user types the
                // name. A missing key throws and is reported by the catch.
                Boolean isAskSignatureName = Convert.ToBoolean(Convert.ToInt32(configValues["SignatureFieldNameOption"]));


                if (isAskSignatureName)
                {
                    // code to hide or show field name
                    SignForm signform = new SignForm();
                    // PDFFileName passes the document path into the dialog. On OK the same
                    // property is read back as the chosen field name.
                    signform.PDFFileName = _pdfFile;
                    signform._isPrimary = this._isPrimary;
                    signform._usetabletdisplay = _useTabletDisplay;
                    signform.strOwnerPassword = _openPwd;
                    signform.SecurewithOpenPwd = this._secureWithOpenPwd;
                    signform._tabletPC = _tabletPC;

                    DialogResult dr = signform.ShowDialog();

                    // A result other than OK or Cancel leaves strNewSignField empty, and that
                    // empty name goes on to SignField.
                    if (dr == DialogResult.OK)
                    {
                        strNewSignField = signform.PDFFileName;
                        signform.Close();
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        signform.Close();
                        _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                        _innerpic.Refresh();
                        _sign = false;
                        return;
                    }
                }
                else
                {
                    // Without the dialog, the name is the configured prefix plus a counter. For
                    // example, with "Signature 1" and "Signature 2" taken, the loop settles on
                    // "Signature 3". An empty prefix gives "1", "2" and so on.
                    strNewSignField = (string)configValues["SignatureFieldNamePrefix"];
                    strNewSignField = strNewSignField.Trim();
                    String prevSignField = strNewSignField;
                    int intIncrementCount = 1;

                    if (strNewSignField == string.Empty)
                    {
                        prevSignField = intIncrementCount.ToString();
                    }
                    else
                    {
                        prevSignField = strNewSignField + " " + intIncrementCount.ToString();

                    }

                    // Keeps counting up while CheckFieldExists reports the candidate name as
                    // taken, so the new field never reuses an existing name.
                    while (CheckFieldExists(prevSignField))
                    {
                        intIncrementCount++;

                        if (strNewSignField == string.Empty)
                        {
                            prevSignField = intIncrementCount.ToString();
                        }
                        else
                        {
                            prevSignField = strNewSignField + " " + intIncrementCount.ToString();

                        }
                    }

                    strNewSignField = prevSignField;
                }

                strNewSignField = strNewSignField.Trim();
                // A true result is handled as success. It clears _firstTime, marks the document
                // dirty and signed, and applies the signed-document permissions.
                bool fielderror = SignField(strNewSignField, false);

                if (fielderror == true)
                {
                    _firstTime = false;
                    SetDirtyFlag();
                    _isDocumentSigned = true;
                    PermissionsForSignedDocuments();
                }

                // Resets the signing state and repaints whether or not SignField succeeded.
                _isSigning = false;
                _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                _innerpic.Refresh();
                _sign = false;
                Invalidate();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region ADD STICK NOTE COMMENT

        /// <summary>
        /// Function to insert a text annotation in the PDF Document!
        /// </summary>
        private void InsertTextAnnotation()
        {
            // Validates the drag, runs AddTextAnnotation, and marks the document dirty only if the
            // file was changed. The comment and pencil modes are cleared afterwards.
            try
            {
                // Comments need at least 15 units of width but only 5 of height, so a single-line
                // box can be dragged thin.
                if (_X2 - _X1 < 15 || _Y2 - _Y1 < 5)
                {
                    MessageBox.Show(ResourceSigner.Main_MSG_Create_TextComment_Error, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _innerpic.Cursor = Cursors.Default;
                    _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                    _innerpic.Refresh();
                    _textAnnotation = false;
                    _comments = false;
                    _stamp = false;
                    return;
                }

                _innerpic.Cursor = Cursors.Default;
                // True means the file was rewritten, or the dialog ended with a result other than
                // OK or Cancel. False means the user cancelled, the text was null or a write
                // failed.
                bool isDocModified = AddTextAnnotation();

                if (isDocModified)
                {
                    SetDirtyFlag();
                }

                Invalidate();
                _innerpic.Cursor = Cursors.Default;
                _textAnnotation = false;
                _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                _innerpic.Refresh();
                _pencil = false;

                // After a successful write AddTextAnnotation calls SetCursorPosition itself, so it
                // is called here only on the unchanged path.
                if (isDocModified == false)
                {
                    SetCursorPosition();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Function to add the comment to the PDF Document!
        /// </summary>
        private bool AddTextAnnotation()
        {
            // Asks for the comment text, then builds a FreeText annotation with rich-text,
            // default-appearance and appearance-stream entries. It stamps the annotation onto the
            // current page in a MemoryStream and overwrites _pdfFile with the result. The reader
            // and stamper are closed in finally on every return.
            try
            {
                TextAnnotationForm form = new TextAnnotationForm();
                form._isPrimary = this._isPrimary;
                form._usetabletdisplay = _useTabletDisplay;
                form._tabletPC = _tabletPC;
                txtBoxShowTextAnnotation = new TextBox();

                if (_editTextComment == true)
                {
                    // ReadOnly follows _editTextComment, so the comment display box can be edited
                    // only when that flag is set.
                    txtBoxShowTextAnnotation.ReadOnly = false;
                }
                else
                {
                    txtBoxShowTextAnnotation.ReadOnly = true;
                }

                DialogResult result = form.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // A null text leaves the document untouched.
                    if (form.TextAnnotation == null)
                    {
                        return false;
                    }

                    _reader = null;

                    if (_secureWithOpenPwd)
                    {
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    }
                    else
                    {
                        _reader = new PdfReader(_pdfFile);
                    }

                    int rotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);

                    _memoryStream = null;

                    using (_memoryStream = new MemoryStream())
                    {
                        _stamper = null;
                        // Create the PDF writer
                        try
                        {
                            // The '\0' version keeps the file's PDF version, and append = true
                            // writes an incremental update. The original bytes, and any signatures
                            // over them, stay intact.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException)
                        {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // Create the Acrobat text annotation
                        String str = hToolcmbNavigation.SelectedItem.ToString();
                        // The page number is parsed from the selected item's text. Non-numeric
                        // text throws FormatException, which the outer catch reports.
                        Rectangle pageSize = _reader.GetPageSizeWithRotation(Int32.Parse(str));

                        int docRotation = _reader.GetPageRotation(Int32.Parse(str));
                        // These are the page height and width after rotation.
                        // GetPageSizeWithRotation swaps them for 90 and 270 degree pages.
                        float pgtop = pageSize.Top - pageSize.Bottom;
                        float pgleft = pageSize.Right - pageSize.Left;

                        string _text = form.TextAnnotation;
                        // Each "\r\n" collapses to a single '\r', so the appearance code below can
                        // split lines on one character.
                        string normalized = _text.Replace("\r\n", "\r");

                        //Read the Details From the Config File with Font Details
                        String[] fontDetails = GetFontDetailsFromConfigFile();
                        // The config array holds the family at [0], the hex colour without '#' at
                        // [1], the size at [2] and the style at [3].
                        String strFontFamilyCategory = fontDetails[0];
                        String strFontColor = fontDetails[1];
                        String strFontStyle = fontDetails[3];
                        String strFontSize = fontDetails[2];

                        string fontweight;

                        string fontstyle;
                        string extraStyle = null;
                        int iEncoding = 0;

                        // Maps the style name to CSS values for the RC body and to the int passed
                        // as FontFactory's style argument. That int is 0 for normal, 1 for bold, 2
                        // for italic and 3 for bold italic. An unknown name falls back to normal.
                        if (strFontStyle == ResourceSigner.Preferences_FontStyle_Regular)
                        {
                            fontstyle = "normal";
                            fontweight = "normal";
                            iEncoding = 0;
                        }
                        else if (strFontStyle == ResourceSigner.Preferences_FontStyle_Italic)
                        {
                            fontstyle = "italic";
                            fontweight = "normal";
                            iEncoding = 2;
                        }
                        else if (strFontStyle == ResourceSigner.Preferences_FontStyle_Bold)
                        {
                            fontstyle = "normal";
                            fontweight = "bold";
                            iEncoding = 1;
                        }
                        else if (strFontStyle == ResourceSigner.Preferences_FontStyle_BoldItalic)
                        {
                            fontstyle = "italic";
                            fontweight = "bold";
                            iEncoding = 3;
                        }
                        else
                        {
                            fontstyle = "normal";
                            fontweight = "normal";
                            iEncoding = 0;
                        }

                        extraStyle = null;


                        // Measures the text in pixels with the configured font. The size is parsed
                        // with _ixsaLiaCulture so the decimal separator is read the same way in
                        // every place.
                        Size measureText = TextRenderer.MeasureText(normalized, new System.Drawing.Font(strFontFamilyCategory, float.Parse(strFontSize, _ixsaLiaCulture)));

                        // Grows the box to fit the text, converting pixels to points as pixels *
                        // 96 / DPI. For example, 40 px at 120 DPI adds 32 units. Both directions
                        // use the horizontal DPI.
                        if (measureText.Height > _Y2 - _Y1)
                        {
                            _Y2 = _Y1 + ((((float)(measureText.Height)) * 96) / (_innerpic.CreateGraphics().DpiX));
                        }

                        if (measureText.Width > _X2 - _X1)
                        {
                            _X2 = _X1 + ((((float)(measureText.Width)) * 96) / (_innerpic.CreateGraphics().DpiX));
                        }

                        // Clamps the far corner to the page so the grown box cannot pass the right
                        // or top edge.
                        if (_X2 > _pdfPageWidth)
                        {
                            _X2 = (float)_pdfPageWidth;
                        }

                        if (_Y2 > _pdfPageHeight)
                        {
                            _Y2 = (float)_pdfPageHeight;
                        }

                        // Moves the corners from the cropped view into full-page units. Y is still
                        // measured top-down here; the pgtop - Y terms below flip it.
                        _X1 += _cropLeft;
                        _X2 += _cropLeft;
                        _Y1 = pgtop - _CropTop + _Y1;
                        _Y2 = pgtop - _CropTop + _Y2;
                        Rectangle rect = null;

                        if (rotation == 0)
                        {
                            // Rectangle keeps the corners as given: after the turn AddAnnotation
                            // applies, a 90 degree page stores [urx ury llx lly], which
                            // ShowTextAnnotation orders. The rotated cases depend on the
                            // appearance matrices below to place the text.
                            rect = new Rectangle(_X1, pgtop - _Y2, _X2, pgtop - _Y1);
                        }
                        else if (rotation == 90)
                        {
                            // For example, with pgtop = 792, _X1 = 100, _X2 = 250, _Y1 = 100 and
                            // _Y2 = 150, this gives llx = 250, lly = 642, urx = 100 and ury = 692.
                            rect = new Rectangle(_X2, pgtop - _Y2, _X1, pgtop - _Y1);
                        }
                        else if (rotation == 180)
                        {

                            rect = new Rectangle(_X2, pgtop - _Y1, _X1, pgtop - _Y2);
                        }
                        else if (rotation == 270)
                        {
                            rect = new Rectangle(_X2, pgtop - _Y2, _X1, pgtop - _Y1);
                        }

                        DateTime tm = DateTime.Now;
                        tm.ToString();

                        PdfContentByte cb = new PdfContentByte(_stamper.Writer);
                        // Creates the FreeText annotation with the plain text as its contents. The
                        // rich-text and appearance entries are added below.
                        PdfAnnotation annotation = PdfAnnotation.CreateFreeText(_stamper.Writer, rect, normalized, cb);

                        // code for the xfa engine
                        PdfDate time = new PdfDate();
                        // One PdfDate of the current time is used for both the creation and the
                        // modified entries.
                        annotation.Put(PdfName.CREATIONDATE, time);
                        annotation.Put(PdfName.M, time);
                        annotation.Put(PdfName.ROTATE, new PdfNumber(rotation));

                        // These are XML escapes for the rich-text (RC) body. & must be replaced
                        // first, or the later entities would be escaped twice. This runs on the
                        // raw text, so "\r\n" here becomes the &#13; paragraph separator.
                        _text = _text.Replace("&", "&amp;");
                        _text = _text.Replace("<", "&lt;");
                        _text = _text.Replace(">", "&gt;");
                        _text = _text.Replace("\r\n", "&#13;");

                        // Each line becomes its own paragraph. For example, "a\r\nb" becomes <p
                        // dir="ltr">a&#13;</p><p dir="ltr">b&#13;</p>. Single-line text is wrapped
                        // in one <p> with no separator.
                        if (_text.Contains("&#13;"))
                        {
                            string[] breaks = _text.Split(new String[] { "&#13;" }, StringSplitOptions.None);
                            if (breaks.Length > 0)
                            {
                                _text = string.Empty;
                                for (int i = 0; i < breaks.Length; i++)
                                {
                                    _text = _text + @"<p dir=""ltr"">" + breaks[i] + "&#13;</p>";
                                }
                            }
                        }
                        else
                        {
                            _text = @"<p dir=""ltr"">" + _text + "</p>";
                        }

                        // The hex colour becomes 0 to 1 components for the DA string. For example,
                        // "FF0000" gives 1, 0, 0.
                        System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml("#" + strFontColor + "");
                        float rColor = ((float)color.R / 255f);
                        float gColor = ((float)color.G / 255f);
                        float bColor = ((float)color.B / 255f);

                        // TrimStart and TrimEnd with an empty array remove whitespace from both
                        // ends of the family name.
                        strFontFamilyCategory = strFontFamilyCategory.TrimStart(new char[] { }).TrimEnd(new char[] { });
                        iTextSharp.text.Font font = iTextSharp.text.FontFactory.GetFont(strFontFamilyCategory, float.Parse(strFontSize, _ixsaLiaCulture), iEncoding, new iTextSharp.text.BaseColor(color));
                        // The base font is taken here, before the fallback below. The DA entry and
                        // SetFontAndSize both use it.
                        BaseFont baseFont = font.GetCalculatedBaseFont(false);

                        // Font other than default fonts
                        if (font.BaseFont == null)
                        {
                            // The fallback swaps in 10 pt Helvetica and resets the colour to
                            // black. That black is the one the appearance fill uses.
                            font = iTextSharp.text.FontFactory.GetFont("Helvetica", float.Parse("10", this._ixsaLiaCulture));
                            color = System.Drawing.ColorTranslator.FromHtml("#" + "000000" + "");
                        }

                        // code for pdf xfa support
                        String strPDFXFADivStyles = @"<?xml version=""1.0""?><body xmlns='http://www.w3.org/1999/xhtml' xmlns:xfa='http://www.xfa.org/schema/xfa-data/1.0/' xfa:APIVersion='Acrobat:8.0.0' xfa:spec='2.0.2' style=""" + extraStyle + "font-size:" + strFontSize + "pt;text-align:left;color:#" + strFontColor + ";font-weight:" + fontweight + ";font-style:" + fontstyle + ";font-stretch:normal;font-family:" + strFontFamilyCategory + ";" + @""">" + _text + "</body>";
                        // The RC entry is an XHTML body whose style attribute carries the
                        // configured size, colour, weight, style and family. extraStyle is null
                        // and adds nothing to the string.
                        annotation.Put(PdfName.RC, new PdfString(strPDFXFADivStyles, PdfObject.TEXT_UNICODE));
                        // The DA colour uses float.ToString with the current culture. This is
                        // separate from the _ixsaLiaCulture used to parse sizes.
                        annotation.Put(PdfName.DA, new PdfString(rColor + " " + gColor + " " + bColor + " rg /" + baseFont.PostscriptFontName + " " + strFontSize + " Tf", PdfObject.TEXT_UNICODE));

                        // "font: arial 10pt; text-align:left; color:#000000"                                                
                        annotation.Put(PdfName.DS, new PdfString("font: " + strFontFamilyCategory + " " + strFontSize + @"pt; text-align:left; color:#" + strFontColor, PdfObject.TEXT_UNICODE));
                        annotation.Put(PdfName.SUBJECT, new PdfString("Text Box", PdfObject.TEXT_UNICODE));
                        // Flag value 4 is the PDF Print flag, so the comment prints with the page.
                        annotation.Put(PdfName.F, new PdfNumber(4));
                        annotation.Put(PdfName.T, new PdfString("ixsaLia Signer", PdfObject.TEXT_UNICODE));
                        // The page rotation is stored both as /Rotate and as the MK rotation.
                        annotation.MKRotation = rotation;

                        // Create the appearance
                        PdfAppearance pdfappearance = PdfAppearance.CreateAppearance(_stamper.Writer, rect.Width, rect.Height);
                        pdfappearance.SaveState();
                        // The box is added as a path. Clip and NewPath below turn it into the
                        // clipping region without stroking it.
                        pdfappearance.Rectangle(rect);

                        if (rotation == 0)
                        {
                            // The bounding box is the annotation rectangle, and the matrix moves
                            // its lower-left corner to the form origin. For example, rect
                            // (100,642) gives a translation of (-100,-642).
                            pdfappearance.BoundingBox = rect;
                            pdfappearance.SetMatrix(1, 0, 0, 1, -rect.Left, -rect.Bottom);
                        }
                        else if (rotation == 90)
                        {
                            // On rotated pages the bounding box and translation are built from
                            // swapped or mirrored corner values. This puts the drawing space in
                            // the turned page's coordinates.
                            pdfappearance.BoundingBox = new iTextSharp.text.Rectangle(_Y1, _X1, _Y2, _X2);
                            pdfappearance.SetMatrix(1, 0, 0, 1, -_Y1, -_X1);
                        }
                        else if (rotation == 180)
                        {
                            pdfappearance.BoundingBox = new iTextSharp.text.Rectangle(pgleft - _X2, _Y1, pgleft - _X1, _Y2);
                            pdfappearance.SetMatrix(1, 0, 0, 1, -(pgleft - _X2), -(_Y1));
                        }
                        else if (rotation == 270)
                        {
                            pdfappearance.BoundingBox = new iTextSharp.text.Rectangle(pgtop - _Y2, pgleft - _X2, pgtop - _Y1, pgleft - _X1);
                            pdfappearance.SetMatrix(1, 0, 0, 1, -(pgtop - _Y2), -(pgleft - _X2));
                        }

                        pdfappearance.Clip();
                        pdfappearance.NewPath();

                        pdfappearance.BeginText();

                        pdfappearance.SetFontAndSize(baseFont, float.Parse(strFontSize, _ixsaLiaCulture));
                        pdfappearance.SetColorFill(new iTextSharp.text.BaseColor((color)));

                        // Draws one text line per '\r'-separated piece. Lines are spaced by
                        // exactly the font size.
                        if (rotation == 0)
                        {
                            pdfappearance.ConcatCTM(1, 0, 0, 1, 0, 0);

                            string[] strArray = normalized.Split(new char[] { '\r' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (i == 0)
                                {
                                    // The first baseline sits 2 units in from the left and one
                                    // font size below the top. For example, size 12 with rect left
                                    // 100 and top 692 gives (102,680), and the next line lands at
                                    // (102,668).
                                    pdfappearance.MoveText(rect.Left + 2, rect.Top - float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                                else
                                {
                                    pdfappearance.MoveText(0, -float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                            }
                        }
                        else if (rotation == 90)
                        {
                            // A quarter-turn CTM. The start offsets below are given in this
                            // rotated space, which is why they use negated and swapped corners.
                            pdfappearance.ConcatCTM(0, 1, -1, 0, 0, 0);

                            string[] strArray = normalized.Split(new char[] { '\r' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (i == 0)
                                {
                                    pdfappearance.MoveText(_X1 + 2, -(_Y1 + float.Parse(strFontSize, _ixsaLiaCulture)));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                                else
                                {
                                    pdfappearance.MoveText(0, -float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                            }
                        }
                        else if (rotation == 180)
                        {
                            // A half-turn CTM. Both offsets are negated so the text starts near
                            // the box after the turn.
                            pdfappearance.ConcatCTM(-1, 0, 0, -1, 0, 0);

                            string[] strArray = normalized.Split(new char[] { '\r' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (i == 0)
                                {
                                    pdfappearance.MoveText(-(pgleft - _X1 - 2), -(_Y1 + float.Parse(strFontSize, _ixsaLiaCulture)));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                                else
                                {
                                    pdfappearance.MoveText(0, -float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                            }
                        }
                        else if (rotation == 270)
                        {
                            // A three-quarter-turn CTM, the reverse of the 90 degree case.
                            pdfappearance.ConcatCTM(0, -1, 1, 0, 0, 0);

                            string[] strArray = normalized.Split(new char[] { '\r' });
                            for (int i = 0; i < strArray.Length; i++)
                            {
                                if (i == 0)
                                {
                                    pdfappearance.MoveText(-(pgleft - _X1 - 2), pgtop - _Y1 - float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                                else
                                {
                                    pdfappearance.MoveText(0, -float.Parse(strFontSize, _ixsaLiaCulture));
                                    pdfappearance.ShowText(strArray[i]);
                                }
                            }
                        }
                        pdfappearance.EndText();
                        pdfappearance.RestoreState();
                        annotation.SetAppearance(PdfName.N, pdfappearance);
                        // Attaches the annotation to the page parsed from the selected item, which
                        // should match the page whose rotation was read above.
                        _stamper.AddAnnotation(annotation, Int32.Parse(str));

                        // Waits half a second before closing the stamper.
                        System.Threading.Thread.Sleep(500);

                        if (_stamper != null)
                        {
                            // Closing the stamper writes the incremental update into the memory
                            // stream, so it must come before ToArray. Closing the reader also
                            // releases its hold on _pdfFile before the overwrite.
                            _stamper.Close();
                        }

                        if (_reader != null)
                        {
                            _reader.Close();
                        }
                        try
                        {

                            if (_signPanel)
                            {
                                System.Threading.Thread.Sleep(500);
                            }

                            if (File.Exists(_pdfFile))
                            {
                                // Runs pending finalizers, so objects already dropped release what
                                // they hold before the file is overwritten.
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }

                            // Overwrites the file in place. MemoryStream.ToArray still works if
                            // closing the stamper closed the stream. A failed write shows the
                            // comments error and returns false.
                            File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());

                        }
                        catch
                        {
                            MessageBox.Show(ResourceSigner.Main_MSG_Update_CommentsError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        SetCursorPosition();
                    }
                    return true;
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
                // Dialog results other than OK or Cancel return true without any change to the
                // file.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // This runs on every return above, including the early ones, after the explicit
                // closes on the success path.
                if (_stamper != null)
                {
                    _stamper.Close();
                }

                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        #endregion

        #endregion

        #region CREATE A RECTANGLE TO DO THE PENCIL OPERATION

        /// <summary>
        /// Function to start the pencil drawing on the PDf Document!
        /// </summary>
        /// <param name="location"></param>
        private void StartPencilDrawing(Point location)
        {
            // Starts a new stroke at the press point. Pause records the time since the previous
            // stroke began, and the clock then restarts. For example, a stroke begun 3 s after the
            // last one gets a Pause of 3 s.
            _prevPoint = location;
            _isDrawing = true;
            _curve = new Curve();
            _curve.Color = _pencilColor;
            _curve.Width = _pencilWidth;
            _curve.Pause = (DateTime.Now - _dateStartTime);
            _dateStartTime = DateTime.Now;
            // Clears the rectangle flags so the stroke is not also treated as a comment or stamp
            // box.
            _pencilRect = false;
            _commentsRect = false;
            _stampRect = false;
        }

        /// <summary>
        /// Function to draw the pencil drawing on the PDf Document!
        /// </summary>
        /// <param name="location"></param>
        private void DrawPencilLine(Point location)
        {
            // Draws the segment straight onto the control's Graphics. It is stored in _curve only,
            // not in the page image.
            using (Pen pen = new Pen(_pencilColor, _pencilWidth))
            {
                if (_isDrawing)
                {
                    using (Graphics g = _innerpic.CreateGraphics())
                    {
                        g.DrawLine(pen, _prevPoint, location);
                        Point point = new Point();
                        point.X = _prevPoint.X;
                        point.Y = _prevPoint.Y;
                        // Only segment start points are added, so the point passed in the final
                        // call is drawn but not stored.
                        _curve.Coordinates.Add(point);
                        _prevPoint = location;
                    }
                }
                pen.Dispose();
            }
        }

        /// <summary>
        /// Function to end the pencil drawing on the PDf Document!
        /// </summary>
        private void EndPencilDrawing()
        {
            // Repaints the control before PencilDrawing, whose true result means the document
            // changed and sets the dirty flag. Pencil mode is then turned off.
            _innerpic.Refresh();
            bool isDocModified = PencilDrawing();
            if (isDocModified)
            {
                SetDirtyFlag();
            }
            _pencil = false;
        }

        #endregion
    }
}
