/*
 * Edits the open PDF for the annotation tools. It can delete the ink annotation under the last
 * click, turn a finished pencil stroke into an /Ink annotation, or ask for text in a dialog and
 * add it as a text note with a rich-text body. Each path opens a fresh PdfReader on _pdfFile,
 * using the open password when _secureWithOpenPwd is set, and stamps into the shared
 * _memoryStream. It then closes the stamper and the reader, and only after that overwrites
 * _pdfFile with the buffered bytes. _reader and _stamper are form fields, so each method's finally
 * block closes them on every exit path, including early returns.
 */
using SignTool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml.xmp;
namespace SignTool {
    public partial class PDFSigner : System.Windows.Forms.Form {

        #region Function For Modify

        /// <summary>
        /// Removes the first ink annotation on the current page whose rectangle contains the last
        /// clicked point (_X1, _Y1), then rewrites the file. Returns false when no ink annotation
        /// lies there, a step fails, or the save fails.
        /// </summary>
        private bool ErasePencilDrawing() {

            try {


                // The reader is reopened from disk on every call, so each edit starts from the
                // file as the last successful save left it.
                _reader = null;
                if (_secureWithOpenPwd) {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                } else {
                    _reader = new PdfReader(_pdfFile);
                }

                // iTextSharp page numbers start at 1, while the combo index starts at 0.
                PdfDictionary pageDict = _reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1);
                PdfArray annotsArray = pageDict.GetAsArray(PdfName.ANNOTS);
                // A page with no /Annots array cannot hold the ink, so the reader is closed and
                // the file is left untouched.
                if (annotsArray == null || annotsArray.Length == 0) {

                    if (_reader != null) {
                        _reader.Close();
                    }

                    return false;
                }

                // Only /Ink annotations are tested, so stamps, comments and other annotation types
                // are never erased by this click. The box is mapped onto the shown (turned,
                // cropped) page by FindAnnotation, as DrawPencilRectangle finds it. Without a hit,
                // nothing is written.
                RectangleF box;
                int index;
                if (FindAnnotation(_reader, PdfName.INK, _X1, _Y1, null, out box, out index) == null) {
                    return false;
                }
                // Taking the entry out of the page's /Annots array detaches the annotation.
                // RemoveUnusedObjects then drops the objects no longer referenced, so they are
                // left out of the rewritten file.
                annotsArray.Remove(index);
                _reader.RemoveUnusedObjects();

                _memoryStream = null;
                using (_memoryStream = new MemoryStream()) {
                 
                    try {
                        _stamper = null;
                        try {
                            // The two-argument stamper rewrites the whole document, so the removed
                            // objects are gone from the output. Append mode, used by the other two
                            // methods, keeps the original bytes and adds an update after them.
                            _stamper = new PdfStamper(_reader, _memoryStream);
                        } catch (DocumentException) {
                            // A DocumentException gets the read-error text, and any other
                            // exception shows its message. In both cases the finally block below
                            // still closes the reader.
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                               MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }


                        // The stamper writes the finished PDF into _memoryStream when it closes,
                        // so this must happen before ToArray. Closing the reader releases _pdfFile
                        // before it is overwritten.
                        if (_stamper != null) {
                            _stamper.Close();
                        }

                        if (_reader != null) {
                            _reader.Close();
                        }

                        try {
                            // The buffered bytes replace the source file. The buffer is read
                            // inside the using block, before the stream is disposed.
                            File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        }
                        catch {
                            MessageBox.Show(ResourceSigner.Main_MSG_Update_CommentsError,
                                ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                            return false;
                        }
                        // All three annotation tool modes are cleared after a successful erase.
                        _pencilRect = false;
                        _commentsRect = false;
                        _stampRect = false;


                        this.SetCursorPosition();

                        // Each bound is rounded up to whole points, scaled by _imageDPI and
                        // divided by 72 to give pixels, with integer division. For example, _gX0 =
                        // 100.2 at 96 DPI becomes 101 * 96 = 9696, and 9696 / 72 gives 134.
                        int _initialX = (int)(Math.Ceiling(_gX0) * _imageDPI) / 72;
                        int _initialY = (int)(Math.Ceiling(_gY0) * _imageDPI) / 72;
                        int _finalX = (int)(Math.Ceiling(_gX1) * _imageDPI) / 72;
                        int _finalY = (int)(Math.Ceiling(_gY1) * _imageDPI) / 72;
                        // The Y origin is flipped because PDF coordinates grow upward and the
                        // picture's grow downward. The top edge works out to the height minus
                        // _finalY. With height 1100, _initialY 134 and _finalY 200, top = 1100 -
                        // 66 - 134 = 900.
                        _borderRect = new System.Drawing.Rectangle((int)_initialX, _innerpic.Height - (_finalY - _initialY) - _initialY, _finalX - _initialX, _finalY - _initialY);

                        // _innerpic_Paint2 is attached and Refresh forces an immediate repaint, so
                        // the handler runs with the new _borderRect.
                        _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
                        _innerpic.Refresh();
                    }
                    finally {
                    }
                }

                // True is returned only after the file has been rewritten.
                return true;
            } 
            catch (Exception ex) {
                // Any failure not handled above, including one from FindAnnotation or
                // RemoveUnusedObjects, is reported here and leaves the file as it was before the
                // write step.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                // This runs on every exit, including the early returns above, so no reader keeps
                // _pdfFile open.
                if (_stamper != null) {
                    _stamper.Close();
                }

                if (_reader != null) {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// Ends the current stroke and records it in _mouseDraw. When the stroke has at least 10
        /// points, it is written to the shown page as an /Ink annotation with its own appearance
        /// stream. Returns false for a short stroke, a stamper or save failure, or any exception.
        /// </summary>
        private bool PencilDrawing() {
            int rotation;
            try {
                _isDrawing = false;

                // The last mouse position closes the stroke. Its duration is measured from
                // _dateStartTime, which is then reset for the next stroke.
                _curve.Coordinates.Add(_prevPoint);
                _curve.Duration = DateTime.Now - _dateStartTime;
                _dateStartTime = DateTime.Now;

                // The stroke is kept in _mouseDraw even when it is too short to be written to the
                // file.
                _mouseDraw.Curves.Add(_curve);
                _pencilPoints = _curve.Coordinates.ToArray();

                // Strokes with fewer than 10 sampled points are dropped before the file is opened,
                // so nothing is written for them.
                if (_pencilPoints.Length < 10) {
                    return false;
                }

                _reader = null;
                if (_secureWithOpenPwd) {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                } else {
                    _reader = new PdfReader(_pdfFile);
                }

                _memoryStream = null;
                using (_memoryStream = new MemoryStream()) {

                    try {


                        
                        // The page's /Rotate value selects which axis mapping is used below.
                        rotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);
                        _stamper = null;
                        try {
                            // Append mode ('\0' keeps the PDF version, true appends) leaves the
                            // existing bytes as they are and writes the new annotation as an
                            // incremental update.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        } catch (DocumentException) {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                               MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                        // The size is the page as displayed, so width and height are swapped for
                        // 90 and 270 degree pages.
                        iTextSharp.text.Rectangle mediaRect = _reader.GetPageSizeWithRotation(hToolcmbNavigation.SelectedIndex + 1);

                        // pMediaBottom is the displayed height and pMediaRight the displayed
                        // width. They are used below to mirror coordinates.
                        float pMediaBottom = mediaRect.Top - mediaRect.Bottom;
                        float pMediaRight = mediaRect.Right - mediaRect.Left;

                        iTextSharp.text.Rectangle pageRect = null;

                        float[] pencilPointArray = new float[_pencilPoints.Length * 2];
                        int pencilPointArrayCount = 0;
                        for (int inkPoint = 0; inkPoint < _pencilPoints.Length; inkPoint++) {

                            // Points dragged off the page are pulled back. Negative values become
                            // 2, and values past the shown size become that size minus 5. With
                            // curPageWidth 800, an X of 830 becomes 795.
                            if (_pencilPoints[inkPoint].X < 0) {
                                _pencilPoints[inkPoint].X = 2;
                            }

                            if (_pencilPoints[inkPoint].Y < 0) {
                                _pencilPoints[inkPoint].Y = 2;
                            }
                            if (_pencilPoints[inkPoint].X > _pdfPageWidth * curPageWidth / _pdfPageWidth) {
                                _pencilPoints[inkPoint].X = (int)(_pdfPageWidth * curPageWidth / _pdfPageWidth) - 5;
                            }

                            if (_pencilPoints[inkPoint].Y > _pdfPageHeight * curPageHeight / _pdfPageHeight) {
                                _pencilPoints[inkPoint].Y = (int)(_pdfPageHeight * curPageHeight / _pdfPageHeight) - 5;
                            }

                            // Screen pixels become PDF points by the ratio of page size to shown
                            // size. With _pdfPageWidth 612 and curPageWidth 816, an X of 408
                            // becomes 306.
                            float _X = (float)(_pencilPoints[inkPoint].X * (float)_pdfPageWidth) / (float)curPageWidth;
                            float _Y = (float)(_pencilPoints[inkPoint].Y * (float)_pdfPageHeight) / (float)curPageHeight;

                            // Crop offsets move the point into page space. For an unrotated page
                            // the stored y is then pMediaBottom - _Y, which equals _CropTop minus
                            // the screen y. With _CropTop 792 and y 100, that gives 692.
                            _X += _cropLeft;
                            _Y = pMediaBottom - _CropTop + _Y;

                            // Each rotation swaps or mirrors the axes so the stored ink lies where
                            // it was drawn once the viewer applies /Rotate. The branches must stay
                            // in step with MapAnnotationPoint, which the hit tests use.
                            if (rotation == 90) {
                                pencilPointArray[pencilPointArrayCount] = _Y;
                                pencilPointArrayCount++;
                                pencilPointArray[pencilPointArrayCount] = _X;
                                pencilPointArrayCount++;
                            } else if (rotation == 180) {

                                pencilPointArray[pencilPointArrayCount] = pMediaRight - _X;
                                pencilPointArrayCount++;
                                pencilPointArray[pencilPointArrayCount] = _Y;
                                pencilPointArrayCount++;
                            } else if (rotation == 270) {
                                pencilPointArray[pencilPointArrayCount] = pMediaBottom - _Y;
                                pencilPointArrayCount++;
                                pencilPointArray[pencilPointArrayCount] = pMediaRight - _X;
                                pencilPointArrayCount++;
                            } else {
                                pencilPointArray[pencilPointArrayCount] = _X;
                                pencilPointArrayCount++;
                                pencilPointArray[pencilPointArrayCount] = pMediaBottom - _Y; ;
                                pencilPointArrayCount++;
                            }
                            
                        }

                        // The whole stroke is stored as a single path in the ink list.
                        float[][] _drawInkArray = new float[][] { pencilPointArray };
                        // The bounds start from the first two points and are widened to cover
                        // every point in the loop below.
                        float llx = pencilPointArray[0];
                        float lly = pencilPointArray[1];
                        float urx = pencilPointArray[2];
                        float ury = pencilPointArray[3];

                        // Builds the appearance content stream: the RGB stroke colour scaled to
                        // 0..1 (255 gives 1) with RG, the line width with w, a moveto at the first
                        // point, a lineto for each point, and S to stroke.
                        string strColor = null;

                        strColor += float.Parse(_pencilColor.R.ToString(), _ixsaLiaCulture) / 255 + " ";
                        strColor += float.Parse(_pencilColor.G.ToString(), _ixsaLiaCulture) / 255 + " ";
                        strColor += float.Parse(_pencilColor.B.ToString(), _ixsaLiaCulture) / 255 + " RG ";
                        strColor += float.Parse(_pencilWidth.ToString(), _ixsaLiaCulture) + ".0 w ";

                        strColor += float.Parse(pencilPointArray[0].ToString(), _ixsaLiaCulture) + " " + pencilPointArray[1] + " m ";

                        // Each pass reads one x and one y, because pp is also advanced inside the
                        // body. The array always holds two floats per point, so pairs never split.
                        for (int pp = 0; pp < pencilPointArray.Length; pp++) {


                            strColor += float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            if (llx > pencilPointArray[pp])
                                llx = float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            if (urx < pencilPointArray[pp])
                                urx = float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            strColor += " ";
                            pp++;
                            strColor += float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            if (lly > pencilPointArray[pp])
                                lly = float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            if (ury < pencilPointArray[pp])
                                ury = float.Parse(pencilPointArray[pp].ToString(), _ixsaLiaCulture);
                            strColor += " l ";

                        }
                        strColor += "S";

                        // The /Rect is taken from the point bounds, reordered or mirrored for
                        // rotated pages so the annotation box matches the stored ink.
                        if (rotation == 0) {
                            pageRect = new iTextSharp.text.Rectangle(llx, lly, urx, ury);
                        } else if (rotation == 90) {
                            pageRect = new iTextSharp.text.Rectangle(ury, pMediaBottom - urx, lly, pMediaBottom - llx);
                        } else if (rotation == 180) {
                            pageRect = new iTextSharp.text.Rectangle(pMediaRight - llx, pMediaBottom - lly, pMediaRight - urx, pMediaBottom - ury);
                        } else if (rotation == 270) {

                            pageRect = new iTextSharp.text.Rectangle(pMediaRight - lly, llx, pMediaRight - ury, urx);
                        }
                        DateTime dt = DateTime.Now;
                        // The annotation gets the point-space rectangle and the single-path ink
                        // list. Type, subtype, rotation and a local-time creation date are then
                        // set explicitly.
                        PdfAnnotation _drawInk = PdfAnnotation.CreateInk(_stamper.Writer, pageRect, "", _drawInkArray);
                        _drawInk.Put(PdfName.TYPE, new PdfName("Annot"));

                        _drawInk.Rotate = rotation;
                        _drawInk.Put(PdfName.SUBTYPE, new PdfName("Ink"));
                        _drawInk.Put(PdfName.CREATIONDATE, new PdfString(dt.ToString(), PdfObject.TEXT_UNICODE));

                        // The border width follows the pencil width, so the annotation's declared
                        // line matches the drawn one.
                        _drawInk.BorderStyle = new PdfBorderDictionary(_pencilWidth, PdfBorderDictionary.STYLE_SOLID);
                        _drawInk.Popup = new PdfAnnotation(_stamper.Writer, pageRect);
                        // /T holds a fixed author label, and /NM is built from the current time.
                        _drawInk.Put(PdfName.T, new PdfString("PencilTool", PdfObject.TEXT_UNICODE));
                        _drawInk.Put(PdfName.NM, new PdfString("IxsaLiaSigner_" + DateTime.Now, PdfObject.TEXT_UNICODE));
                        _drawInk.Color = new BaseColor(_pencilColor);
                        // 1 << 2 is 4, the Print bit. It is the only flag set, so the ink prints
                        // and no other flag is on.
                        _drawInk.Flags = 1 << (3 - 1); // print flag
                        // The appearance is a form XObject. Its BBox is the point bounds, and the
                        // Matrix shifts by -llx, -lly so the box starts at the origin before a
                        // viewer fits it onto /Rect.
                        PdfStream _inkObj = new iTextSharp.text.pdf.PdfStream(_encoding.GetBytes(strColor));
                        PdfRectangle _drawInkBBox = new PdfRectangle(llx, lly, urx, ury);
                        _inkObj.Put(PdfName.BBOX, _drawInkBBox);
                        _inkObj.Put(PdfName.TYPE, new PdfName("XObject"));
                        _inkObj.Put(PdfName.SUBTYPE, new PdfName("Form"));
                        PdfDictionary _inkResourceDictionary = new PdfDictionary();
                        _inkResourceDictionary.Put(PdfName.PROCSET, new iTextSharp.text.pdf.PdfLiteral("[/PDF]"));
                        _inkObj.Put(PdfName.RESOURCES, _inkResourceDictionary);
                        _inkObj.Put(PdfName.MATRIX, new PdfArray(new float[] { 1, 0, 0, 1, -llx, -lly }));
                        _inkObj.Put(PdfName.FORMTYPE, new PdfNumber(1));
                        // The stream is written to the body as an indirect object and referenced
                        // as the normal appearance (/AP /N).
                        PdfIndirectReference iref = _stamper.Writer.AddToBody(_inkObj).IndirectReference;
                        PdfDictionary drawApDictionary = new PdfDictionary();
                        drawApDictionary.Put(PdfName.N, iref);
                        _drawInk.Put(PdfName.AP, drawApDictionary);

                        _stamper.AddAnnotation(_drawInk, hToolcmbNavigation.SelectedIndex + 1);
                        System.Threading.Thread.Sleep(500);


                        // Closing the stamper finishes the incremental update in _memoryStream.
                        // Closing the reader frees _pdfFile for the overwrite.
                        if (_stamper != null) {
                            _stamper.Close();
                        }

                        if (_reader != null) {
                            _reader.Close();
                        }
                        try {
                            // Garbage collection and pending finalizers are run before the
                            // overwrite, so any unreachable object still holding a handle to the
                            // file is finalized first.
                            if (File.Exists(_pdfFile)) {

                                GC.Collect();

                                GC.WaitForPendingFinalizers();
                            }

                            // The save replaces the whole file with the original bytes plus the
                            // appended update.
                            File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        } catch {
                            MessageBox.Show(ResourceSigner.Main_MSG_Update_CommentsError,
                                ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return false;
                        }

                        this.SetCursorPosition();
                    }

                    finally {
                    }
                }
                return true;
            } 
            catch (Exception ex) {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (_stamper != null) {
                    _stamper.Close();
                }

                if (_reader != null) {
                    _reader.Close();
                }
            }
        }
        #endregion

        #region Function for Comments

        /// <summary>
        /// Shows the comment dialog. On OK with text, a 20 by 20 point note icon is placed at the
        /// clicked point with plain and rich-text contents, and the file is rewritten. Cancel or
        /// missing text returns false. Other dialog results return true without writing anything.
        /// </summary>
        private bool AddComments() {

            try
            {
                CommentsForm commentsForm = new CommentsForm();

                // The form's input settings are copied to the dialog before it is shown modally.
                commentsForm._isPrimary = _isPrimary;
                commentsForm._oskValue = _oskData;
                commentsForm._usetabletdisplay = _useTabletDisplay;
                commentsForm._tabletPC = _tabletPC;

                DialogResult result = commentsForm.ShowDialog();

 

                if (result == DialogResult.OK) {

                    if (commentsForm.PDFComments == null)
                        return false;

                    _reader = null;
                    if (_secureWithOpenPwd) {
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    } else {
                        _reader = new PdfReader(_pdfFile);
                    }

                    // Rotation comes from the combo index, while the page the note is added to
                    // comes from the combo item's text. int.Parse throws if that text is not a
                    // number, and the outer catch reports it.
                    int rotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);

                    _memoryStream = null;
                    using (_memoryStream = new MemoryStream()) 
                    {
                        _stamper = null;
                        try 
                        {
                            // Append mode again, so the note is added as an incremental update
                            // after the existing bytes.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException) {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                        catch (Exception ex) {
                            MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                               MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                        string cmntPageNo = hToolcmbNavigation.SelectedItem.ToString();
                        iTextSharp.text.Rectangle mediaRect = _reader.GetPageSizeWithRotation(int.Parse(cmntPageNo));
                        _reader.GetPageRotation(int.Parse(cmntPageNo));
                        float _pMediaBottom = mediaRect.Top - mediaRect.Bottom;
                        float _pMediaRight = mediaRect.Right;
                        float _pMediaLeft = mediaRect.Left;


                        iTextSharp.text.Rectangle sealRect = null;

                        // The icon is kept inside the page. A click within 20 points of the right
                        // or top edge moves it back by 18 or 20 points. With _pdfPageWidth 612 and
                        // _X1 600, _X1 becomes 582.
                        if (_X1 + 20 > _pdfPageWidth)
                            _X1 = _X1 - 18;
                        if (_Y1 + 20 > _pdfPageHeight)
                            _Y1 = _Y1 - 20;
                        // The edge shift and crop offsets are written back into _X1 and _Y1, so
                        // these fields no longer hold the clicked point after this runs.
                        _X1 = _X1 + _cropLeft;
                        _Y1 = _pMediaBottom - _CropTop + _Y1;
                        // pMediaBottom - _Y1 equals _CropTop minus the adjusted y, which is the
                        // icon's top edge. The box runs 20 points down from there. With _CropTop
                        // 792 and y 100, it spans 672 to 692. The rotated cases give the same box
                        // with left and right listed in reverse order.
                        if (rotation == 0) {
                            sealRect = new iTextSharp.text.Rectangle(_X1, _pMediaBottom - _Y1 - 20, _X1 + 20, _pMediaBottom - _Y1);
                        } else if (rotation == 90) {
                            sealRect = new iTextSharp.text.Rectangle(_X1 + 20, _pMediaBottom - _Y1 - 20, _X1, _pMediaBottom - _Y1);
                        } else if (rotation == 180) {
                            sealRect = new iTextSharp.text.Rectangle(_X1 + 20, _pMediaBottom - _Y1 - 20, _X1, _pMediaBottom - _Y1);
                        } else if (rotation == 270) {
                            sealRect = new iTextSharp.text.Rectangle(_X1 + 20, _pMediaBottom - _Y1 - 20, _X1, _pMediaBottom - _Y1);
                        }
                        DateTime dt = DateTime.Now;
                        string _comment = dt.ToString();
                        _comment = commentsForm.PDFComments;
                        // The plain /Contents uses a lone CR for each line break, and the
                        // rich-text version below uses &#13;.
                        string _newComment = _comment.Replace(Environment.NewLine, "\r");

                        // The note is created closed (false) with the Comment icon name and the
                        // line-break-adjusted text as /Contents. Its colour is a pale yellow.
                        PdfAnnotation _commentsAnnot = PdfAnnotation.CreateText(_stamper.Writer, sealRect,
                                                                           "ixsaLiaSigner", _newComment, false, "Comment");
                        _commentsAnnot.Color = new BaseColor(255, 255, 170);

                        _commentsAnnot.Put(PdfName.CREATIONDATE, new PdfString(dt.ToString(), PdfObject.TEXT_UNICODE));

                        // The same rotation goes into /Rotate and onto the icon image, so the icon
                        // turns with the page.
                        _commentsAnnot.Put(PdfName.ROTATE, new PdfNumber(rotation));
                        // The appearance is a 20 by 20 template holding the bitmap resource as a
                        // PNG, placed at the origin and scaled to fit.
                        PdfAppearance _commentsTemplate = PdfAppearance.CreateAppearance(_stamper.Writer, 20, 20);
                        Bitmap bm = Resource1.ShowComment;
                        MemoryStream ms = new MemoryStream();
                        bm.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        iTextSharp.text.Image _image = iTextSharp.text.Image.GetInstance(ms.ToArray());
                        ms.Dispose();
                        _image.RotationDegrees = rotation;
                        _image.SetAbsolutePosition(0, 0);
                        _image.ScaleToFit(20, 20);


                        _commentsTemplate.AddImage(_image);
                        _commentsAnnot.SetAppearance(PdfAnnotation.APPEARANCE_NORMAL, _commentsTemplate);

                        // The dictionary indexer throws when one of the font keys is missing. The
                        // outer catch then reports the error and nothing is written.
                        UpdateRegistry _updateRegistryInstance = new UpdateRegistry();
                        Dictionary<string, object> _registryValue = _updateRegistryInstance.GetRegistryValues();

                        string fontName = (string)_registryValue["FontName"];
                        string fontsize = (string)_registryValue["FontSize"];
                        string fontcolor = (string)_registryValue["FontColor"];
                        string fontstyle = (string)_registryValue["FontStyle"];


                        string fontstyle1 = null;
                        string fontstyle2 = null;
                        string fontUnderline = null;
                        // Each preference style becomes a CSS font-style text and a font-weight.
                        // Bold gives the regular style with weight bold. Any unknown value falls
                        // back to regular and normal.
                        if (fontstyle == ResourceSigner.Preferences_FontStyle_Regular) {
                            fontstyle1 = ResourceSigner.Preferences_FontStyle_Regular;
                            fontstyle2 = "normal";
                        } else if (fontstyle == ResourceSigner.Preferences_FontStyle_Italic) {
                            fontstyle1 = ResourceSigner.Preferences_FontStyle_Italic;
                            fontstyle2 = "normal";
                        } else if (fontstyle == ResourceSigner.Preferences_FontStyle_Bold) {
                            fontstyle1 = ResourceSigner.Preferences_FontStyle_Regular;
                            fontstyle2 = "bold";
                        } else if (fontstyle == ResourceSigner.Preferences_FontStyle_BoldItalic) {
                            fontstyle1 = ResourceSigner.Preferences_FontStyle_BoldItalic;
                            fontstyle2 = "bold";
                        } else {
                            fontstyle1 = ResourceSigner.Preferences_FontStyle_Regular;
                            fontstyle2 = "normal";
                        }

                        // The underline setting is stored as a number. Any non-zero value adds the
                        // underline CSS rule, and zero leaves the style without it.
                        if (System.Convert.ToBoolean(System.Convert.ToInt32(_registryValue["FontUnderline"]))) {
                            fontUnderline = "text-decoration:underline;";
                        } else {
                            fontUnderline = null;
                        }
                        // The ampersand must be escaped first. Otherwise the & in the &lt; and
                        // &gt; entities added next would be escaped again.
                        _comment = _comment.Replace("&", "&amp;");
                        _comment = _comment.Replace("<", "&lt;");
                        _comment = _comment.Replace(">", "&gt;");
                        // Runs after the escaping above, so the & in &#13; is kept as written.
                        _comment = _comment.Replace(Environment.NewLine, "&#13;");
                        // /RC holds an XHTML body with one span whose style is built from the
                        // preferences. Size "12" and colour "000000" give font-size:12pt; and
                        // color:#000000;. Only the comment text is escaped; the preference values
                        // are inserted as read.
                        string _strDhtml = "<?xml version=\"1.0\"?>" +
                            "<body><p dir=\"ltr\">" +
                            "<span dir=\"ltr\" style=\"" + fontUnderline +
                                    "font-size:" + fontsize + "pt;" +
                                    "text-align:left;" +
                                    "color:" + "#" + fontcolor + ";" +
                                    "font-weight:" + fontstyle2 + ";" +
                                    "font-style:" + fontstyle1 + ";" +
                                    "font-name:" + fontName + "\">" + _comment + "</span></p></body>";


                        _commentsAnnot.Put(PdfName.RC, new PdfString(_strDhtml, PdfObject.TEXT_UNICODE));

                        // /MK /R takes the page rotation as well, matching /Rotate set above.
                        _commentsAnnot.MKRotation = rotation;
                        // The note goes to the page number parsed from the combo item's text.
                        _stamper.AddAnnotation(_commentsAnnot, int.Parse(cmntPageNo));


                        System.Threading.Thread.Sleep(500);


                        // Closing the stamper writes the update into the buffer, and closing the
                        // reader releases the file before the overwrite.
                        if (_stamper != null) {
                            _stamper.Close();
                        }

                        if (_reader != null) {
                            _reader.Close();
                        }



                        try {
                            // When _signPanel is set, there is an extra half-second pause before
                            // the file is replaced.
                            if (_signPanel) {
                                System.Threading.Thread.Sleep(500);
                            }

                            if (File.Exists(_pdfFile)) {

                                GC.Collect();

                                GC.WaitForPendingFinalizers();
                            }

                            // A failed write shows the comment-update error and returns false. The
                            // finally block still closes the reader and the stamper.
                            File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        }
                        catch {
                            MessageBox.Show(ResourceSigner.Main_MSG_Update_CommentsError,
                                ResourceSigner.Common_IxsaliaSigner,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return false;
                        }

                        this.SetCursorPosition();


                    }
                }
                else if (result == DialogResult.Cancel) {
                    // Cancel returns false. Any other non-OK result falls through to true without
                    // touching the file.
                    return false;
                }
                return true;
            } 
            catch (Exception ex) {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                // This runs on every exit, including early returns and the dialog paths that never
                // opened a reader in this call.
                if (_stamper != null) {
                    _stamper.Close();
                }

                if (_reader != null) {
                    _reader.Close();
                }
            }
        }

        #endregion
    }
}
