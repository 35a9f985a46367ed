/*
 * Lays editable WinForms text boxes over the rendered page in _innerpic for the page chosen in
 * hToolcmbNavigation, one for each FreeText annotation (ShowTextAnnotation) and one for each
 * AcroForm text-field widget (ReadFormFields, then ReadTextBox, then CreateTextBoxControl). Each
 * reading method opens its own PdfReader on _pdfFile, using the open password when
 * _secureWithOpenPwd is set, and closes it in a finally block. PDF point coordinates become pixels
 * by scaling with curPageWidth/_pdfPageWidth and curPageHeight/_pdfPageHeight, after the crop box
 * offsets for the page rotation are removed. GetCropValuesWithRotation fills the crop fields that
 * ShowTextAnnotation reads, so they must be current for the page first. Fonts come from the /DA
 * string through ApplyExistingFontDetails, or from registry preferences through SetFontStyles.
 * Each box's Tag holds a semicolon-separated description, and _controlInfolist maps field names to
 * their text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using iTextSharp.text.pdf;
using iTextSharp.text.xml.xmp;
using iTextSharp.text;

using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Collections.Generic;

using System.Xml.Linq;

namespace SignTool
{
    /// <summary>
    /// PDF Signer Form has been introduced to Capture Signature
    /// </summary>
    public partial class PDFSigner : Form
    {

        #region PrivateMethods

        #region ShowTextAnnotation

        /// <summary>
        /// This method is used to Show the signed Text Annotation features with comment
        /// </summary>
        private void ShowTextAnnotation()
        {
            // The shared _reader field is cleared first, so that if the PdfReader constructor
            // throws, the finally block has nothing stale to close.
            _reader = null;//Create an object to the PDF document

            try
            {

                //Check whether the document secured
                if (_secureWithOpenPwd)
                {
                    // The open password is turned into bytes with _encoding, which must match the
                    // encoding the password was set with, or the reader constructor throws and the
                    // catch reports it.
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                //Get the rotation Degree of the document
                iTextSharp.text.Rectangle rect = _reader.GetPageSizeWithRotation(hToolcmbNavigation.SelectedIndex + 1);

                // The page dictionary and rotation are read while the reader is open. The combo
                // box index is zero-based and PDF pages are one-based, hence the + 1.
                PdfDictionary pg = _reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1);
                Int32 rotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);

                //Calculate the Cropbox values to show the FormFields in signer viewer(SigPdf)
                float _cropTop = rect.Height - _CropTop;

                // Converts crop offsets from points (72 per inch) to image pixels at _imageDPI.
                // For example, _imageDPI 150 and _cropLeft 36 give 150 * 36 / 72 = 75 pixels.
                // _cropTop here is the local page height minus the _CropTop field, not the field
                // itself.
                float cropleft = (_imageDPI * (float)(_cropLeft) / 72);
                float cropRight = (_imageDPI * (float)(_cropRight) / 72);
                float cropOldTop = (_imageDPI * (float)(_cropTop) / 72);
                float cropOldBottom = (_imageDPI * (float)_cropBottom / 72);
                // The reader is closed once the geometry is known. The finally block closes it
                // again.
                if (_reader != null)
                {
                    _reader.Close();
                }

                #region READ TEXT ANNOTATIONS

                // A page with no /Annots array, or an empty one, returns here, and no annotation
                // boxes are added.
                PdfArray fldArr = pg.GetAsArray(PdfName.ANNOTS);
                if (fldArr == null || fldArr.Length == 0)
                {
                    return;
                }

                // Each annotation is resolved from its reference. Only the FreeText subtype gets a
                // text box, and other subtypes are passed over.
                foreach (PdfObject fldobj in fldArr.ArrayList)
                {
                    //create dictionary object for image form fields.
                    PdfDictionary annot = (PdfDictionary)PdfReader.GetPdfObject(fldobj);
                    if (((PdfName)annot.Get(PdfName.SUBTYPE)).Equals(PdfName.FREETEXT))
                    {
                        //Calculating fields positions. A /Rect may name any two opposite corners
                        // (one dragged on a 90 degree page is stored as [urx ury llx lly]), so it
                        // is ordered first.
                        PdfArray fldpositions = new PdfRectangle(PdfReader.GetNormalizedRectangle(annot.GetAsArray(PdfName.RECT)));

                        // The four positions stay 0 for any rotation other than 0, 90, 180 or 270,
                        // which would give a zero-sized box at the origin.
                        float fldPosleft = 0, fldPosTop = 0, fldPosRight = 0, fldPosBottom = 0;

                        if (rotation == 0)
                        {

                            // For an unrotated page the normalized rectangle is [llx lly urx ury].
                            // x = (llx - cropLeft) * curPageWidth / _pdfPageWidth; for example,
                            // llx 100, crop 0, 1275 px wide and 612 pt wide gives 208.3. The y
                            // values are scaled the same way but are still measured from the
                            // bottom.
                            fldPosleft = (((float.Parse(fldpositions.ArrayList[0].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);

                            fldPosRight = (((float.Parse(fldpositions.ArrayList[2].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);

                            fldPosTop = (((float.Parse(fldpositions.ArrayList[1].ToString(), _ixsaLiaCulture) + _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);

                            fldPosBottom = ((float.Parse(fldpositions.ArrayList[3].ToString(), _ixsaLiaCulture) + _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight;
                        }
                        else if (rotation == 90)
                        {

                            // At 90 degrees the page axes are swapped, so the horizontal pixel
                            // positions come from the y entries (1 and 3) and the vertical ones
                            // from the x entries (0 and 2).
                            fldPosleft = (((float.Parse((fldpositions.ArrayList[1]).ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosTop = (((float.Parse(fldpositions.ArrayList[0].ToString(), _ixsaLiaCulture) - _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);

                            fldPosRight = (((float.Parse(fldpositions.ArrayList[3].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosBottom = (((float.Parse(fldpositions.ArrayList[2].ToString(), _ixsaLiaCulture) - _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);


                        }
                        else if (rotation == 180)
                        {
                            // At 180 degrees the entries keep their order. The mirroring is done
                            // when the box is placed, by subtracting from the width of _innerpic.
                            fldPosleft = (((float.Parse((fldpositions.ArrayList[0]).ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosTop = (((float.Parse(fldpositions.ArrayList[1].ToString(), _ixsaLiaCulture) - _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);

                            fldPosRight = (((float.Parse(fldpositions.ArrayList[2].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosBottom = (((float.Parse(fldpositions.ArrayList[3].ToString(), _ixsaLiaCulture) - _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);


                        }
                        else if (rotation == 270)
                        {
                            // At 270 degrees the axes are swapped as at 90. The vertical values
                            // are also shifted by the bottom crop and the local top crop before
                            // scaling.
                            fldPosleft = (((float.Parse(fldpositions.ArrayList[1].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosTop = (((float.Parse(fldpositions.ArrayList[0].ToString(), _ixsaLiaCulture) - _cropBottom + _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);

                            fldPosRight = (((float.Parse(fldpositions.ArrayList[3].ToString(), _ixsaLiaCulture) - _cropLeft) * (float)curPageWidth) / (float)_pdfPageWidth);
                            fldPosBottom = (((float.Parse(fldpositions.ArrayList[2].ToString(), _ixsaLiaCulture) - _cropBottom + _cropTop) * (float)curPageHeight) / (float)_pdfPageHeight);


                        }

                        //Get ToolTip working
                        PdfString contents = annot.GetAsString(PdfName.CONTENTS);

                        // The annotation's /Contents text becomes the box text. It stays empty
                        // when the entry is missing.
                        string toolTip = string.Empty;
                        if (contents != null)
                        {
                            toolTip = contents.ToUnicodeString();

                        }

                        //Get Shared details
                        PdfString modifiedOn = annot.GetAsString(PdfName.CREATIONDATE);

                        // The /CreationDate string is kept unparsed and later stored as the eighth
                        // field of the Tag.
                        string customDetails = string.Empty;
                        if (modifiedOn != null)
                        {
                            customDetails = modifiedOn.ToUnicodeString();

                        }

                        // The txtBoxShowTextAnnotation field is replaced for each annotation, so
                        // after the loop it refers to the last box created. Every box gets the
                        // same context menu and handlers.
                        txtBoxShowTextAnnotation = new TextBox();
                        txtBoxShowTextAnnotation.ContextMenuStrip = _contextProperties;
                        txtBoxShowTextAnnotation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBoxShowTextAnnotation_MouseDown);
                        txtBoxShowTextAnnotation.KeyDown += new KeyEventHandler(this.textAnnot_KeyDown);
                        txtBoxShowTextAnnotation.GotFocus += new EventHandler(this.txtBoxShowTextAnnotation_GotFocus);

                        // Editable only when neither the signed version nor a signed document is
                        // shown, text annotations are enabled, annotations may be rewritten as
                        // deleting does (UpdateTextAnnotation rewrites the whole file) and
                        // _editTextComment is set.
                        if (!_signedVersion)
                        {
                            if (!_isDocumentSigned && _secureOptions.HToolTextAnnotation && _secureOptions.EnableDelete)
                            {
                                if (_editTextComment)
                                {
                                    txtBoxShowTextAnnotation.ReadOnly = false;
                                }
                                else
                                {
                                    txtBoxShowTextAnnotation.ReadOnly = true;
                                }
                            }
                            else
                            {
                                txtBoxShowTextAnnotation.ReadOnly = true;
                            }
                        }
                        else
                            txtBoxShowTextAnnotation.ReadOnly = true;

                        // Multiline lets the box keep the annotation's height, and having no
                        // border keeps it from covering the rendered page outline.
                        txtBoxShowTextAnnotation.Multiline = true;
                        txtBoxShowTextAnnotation.BorderStyle = BorderStyle.None;
                        txtBoxShowTextAnnotation.Visible = true;

                        // Line breaks are normalized to CRLF for the TextBox. "a\rb" becomes
                        // "a\r\nb", and "a\r\nb" first becomes "a\r\n\nb" and then collapses back
                        // to "a\r\nb".
                        if (toolTip != string.Empty)
                        {
                            toolTip = toolTip.Replace("\r", "\r\n");
                            toolTip = toolTip.Replace("\n\n", "\n");
                        }
                        txtBoxShowTextAnnotation.Text = toolTip;
                        txtBoxShowTextAnnotation.ImeMode = System.Windows.Forms.ImeMode.On;


                        // Unrotated: the pixel y is flipped, because PDF y grows upward, by
                        // subtracting the scaled upper edge from the height of _innerpic plus the
                        // crop pixels. Each box is moved 1 px up and left and made 2 px larger to
                        // leave a margin.
                        if (rotation == 0)
                        {
                            txtBoxShowTextAnnotation.Left = (int)fldPosleft-1;
                            txtBoxShowTextAnnotation.Top = _innerpic.Height + (int)(cropOldTop) - (int)fldPosBottom -1 + (int)cropOldBottom;
                            txtBoxShowTextAnnotation.Width = (int)(fldPosRight - fldPosleft) + 2;
                            txtBoxShowTextAnnotation.Height = (int)(fldPosBottom - fldPosTop)+2;

                        }
                        else if (rotation == 90)
                        {
                            // At 90 degrees the scaled values already run top-down in pixel space
                            // and are used directly.
                            txtBoxShowTextAnnotation.Left = (int)fldPosleft-1;
                            txtBoxShowTextAnnotation.Top = (int)fldPosTop-1;
                            txtBoxShowTextAnnotation.Width = (int)(fldPosRight - fldPosleft) + 2;
                            txtBoxShowTextAnnotation.Height = (int)(fldPosBottom - fldPosTop) + 2;

                        }
                        else if (rotation == 180)
                        {
                            // At 180 degrees x is mirrored: the left edge is the width of
                            // _innerpic minus the scaled right edge, corrected by the left and
                            // right crop pixels.
                            txtBoxShowTextAnnotation.Left = _innerpic.Width - (int)fldPosRight -1 - (int)(cropleft) + (int)cropRight;
                            txtBoxShowTextAnnotation.Top = (int)fldPosTop -1;
                            txtBoxShowTextAnnotation.Width = (int)(fldPosRight - fldPosleft) + 2;
                            txtBoxShowTextAnnotation.Height = (int)(fldPosBottom - fldPosTop) + 2;

                        }
                        else if (rotation == 270)
                        {
                            // At 270 degrees x and y are both mirrored against the size of
                            // _innerpic, with the crop pixels added back.
                            txtBoxShowTextAnnotation.Left = _innerpic.Width - (int)(cropleft) - (int)fldPosRight-1 + (int)cropRight;
                            txtBoxShowTextAnnotation.Top = _innerpic.Height - (int)fldPosBottom - 1+ (int)cropOldTop;
                            txtBoxShowTextAnnotation.Width = (int)(fldPosRight - fldPosleft) + 2;
                            txtBoxShowTextAnnotation.Height = (int)(fldPosBottom - fldPosTop) + 2; ;

                        }
                        string commentInfo = string.Empty;
                        // Tag layout is "Multiline;Text
                        // Comment;left;top;width;height;True;creationDate;page", with pixel values
                        // and a one-based page. The delete menu item receives this string in the
                        // MouseDown handler.
                        commentInfo = "Multiline;Text Comment;" + txtBoxShowTextAnnotation.Left + ";" + txtBoxShowTextAnnotation.Top + ";" + txtBoxShowTextAnnotation.Width + ";" + txtBoxShowTextAnnotation.Height + ";" + "True;" + customDetails + ";" + (hToolcmbNavigation.SelectedIndex + 1);
                        txtBoxShowTextAnnotation.Tag = commentInfo;
                        // /RC holds the rich-text body. It is only loaded to check that it is
                        // well-formed XML; a malformed body throws, the catch reports it, and the
                        // remaining annotations are skipped.
                        PdfString rc = (PdfString)annot.Get(PdfName.RC);
                        if (rc != null)
                        {

                            string content = rc.ToUnicodeString();
                            MemoryStream stms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content));
                            XmlDocument document = new XmlDocument();
                            // With no resolver, loading the rich text fetches no external DTDs or
                            // entities.
                            document.XmlResolver = null;
                            document.Load((Stream)stms);
                            PdfString defaultStyle = (PdfString)annot.Get(PdfName.DS);
                            PdfString fonttoBeused = annot.GetAsString(PdfName.DA);

                            string colorname = string.Empty;
                            if (fonttoBeused != null)
                            {
                                string tempfonttoBeused = string.Empty;

                                // The default-appearance string is parsed by hand. From "/Helv 12
                                // Tf 0 0 1 rg", the text after the first '/' is "Helv 12 Tf 0 0 1
                                // rg".
                                if (fonttoBeused.ToUnicodeString().Contains<char>('/'))
                                {
                                    tempfonttoBeused = fonttoBeused.ToUnicodeString().Split(('/'))[1];
                                }
                                string[] fonttoBeddetails = fonttoBeused.ToUnicodeString().Split((' '));

                                // The three tokens before "rg" are RGB components in 0..1. Scaled
                                // by 255, "0 0 1" gives (0, 0, 255), whose Color.Name is the ARGB
                                // hex "ff0000ff".
                                int rgindex = Array.IndexOf(fonttoBeddetails, "rg");

                                if (rgindex > -1)
                                {
                                    float r, g, b;

                                    r = (float.Parse((fonttoBeddetails[rgindex - 3]).ToString(), _ixsaLiaCulture) * 255);
                                    g = (float.Parse((fonttoBeddetails[rgindex - 2]).ToString(), _ixsaLiaCulture) * 255);
                                    b = (float.Parse((fonttoBeddetails[rgindex - 1]).ToString(), _ixsaLiaCulture) * 255);
                                    colorname = (System.Drawing.Color.FromArgb(Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b))).Name;
                                }

                                // With no '/' in /DA the split yields a single empty token, so the
                                // "/" written into it is never used, because the empty check below
                                // routes to SetFontStyles.
                                string[] fontdetails = tempfonttoBeused.Split((' '));

                                // The '/' removed by the earlier split is put back, so the font
                                // name is passed as "/Helv", as PDF writes it.
                                fontdetails[0] = "/" + fontdetails[0];

                                if (!System.String.IsNullOrEmpty(tempfonttoBeused))
                                    ApplyExistingFontDetails(txtBoxShowTextAnnotation, fontdetails, colorname);
                                else
                                    SetFontStyles(txtBoxShowTextAnnotation);
                            }
                            else
                            {
                                SetFontStyles(txtBoxShowTextAnnotation);
                            }
                            // A white background is set only for annotations that carry /RC. Those
                            // without it keep the TextBox default.
                            txtBoxShowTextAnnotation.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                        }
                        // The box is added to the page picture for every FreeText annotation,
                        // whether or not it has rich text.
                        _innerpic.Controls.Add(txtBoxShowTextAnnotation);
                    }
                }

                #endregion ReadFields
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-numeric coordinate or a bad colour token, is shown
                // once, and the annotations not yet processed are not added.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                //close the object of PdfReader
                if (_reader != null)
                {
                    _reader.Close();
                }


            }
        }
        /// <summary>
        /// Nothing is done when an annotation box gains focus.
        /// </summary>
        private void txtBoxShowTextAnnotation_GotFocus(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Right-click offers deletion of the annotation, and any other button may bring up the
        /// soft keyboard, both only while the document is unsigned and deleting is enabled.
        /// </summary>
        private void txtBoxShowTextAnnotation_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The soft keyboard is hidden before the context menu opens on either touch setup.
                if (_GemviewSupport)
                    MinimizeSoftKeyboard();
                else if (_tabletPC)
                    MinimizeSoftKeyboard();
                // The delete item is shown only for an unsigned, unsigned-version document with
                // deleting enabled. It receives the box's Tag so the handler knows which
                // annotation to remove.
                if (!_signedVersion && !_isDocumentSigned && _secureOptions.EnableDelete)

                {
                    try
                    {
                        TextBox txt = (TextBox)sender;
                        // Only the delete item is made visible, so the shared menu shows no
                        // property entries for annotations.
                        _rClickProperties.Visible = false;
                        _deleteMnu.Visible = true;
                        _deleteMnu.Tag = txt.Tag.ToString();
                        _contextProperties.Show(txt, new System.Drawing.Point(e.X, e.Y));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                else
                {
                    // When deleting is not allowed, both menu items are hidden.
                    _rClickProperties.Visible = false;
                    _deleteMnu.Visible = false;
                }
            }
            else
            {
                // On Gemview hardware the keyboard is shown only when _isPrimary is false. On a
                // tablet PC it is shown regardless of _isPrimary.
                if (_GemviewSupport && !_isPrimary && !_signedVersion && !_isDocumentSigned && _secureOptions.EnableDelete)
                {
                    ShowSoftKeyboard();
                }
                else if (_tabletPC && !_signedVersion && !_isDocumentSigned && _secureOptions.EnableDelete)
                {
                    ShowSoftKeyboard();
                }
            }
        }
        /// <summary>
        /// Grows the annotation box so its text fits, and never shrinks it. It always works on the
        /// txtBoxShowTextAnnotation field, which is the last box created, not on sender.
        /// </summary>
        private void txtBoxShowTextAnnotation_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The measuring font uses only name and size, so bold or italic is not counted in
                // the measured size.
                System.Drawing.Font stringFont = new System.Drawing.Font(txtBoxShowTextAnnotation.Font.Name, txtBoxShowTextAnnotation.Font.Size);
                Size stringSize = TextRenderer.MeasureText(txtBoxShowTextAnnotation.Text, stringFont);
                // Width and height are checked separately, so a box can grow in one direction
                // only.
                if (stringSize.Width > txtBoxShowTextAnnotation.Width)
                {
                    txtBoxShowTextAnnotation.Width = stringSize.Width;
                }
                if (stringSize.Height > txtBoxShowTextAnnotation.Height)
                {
                    txtBoxShowTextAnnotation.Height = stringSize.Height;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This method is used to Read Form fields After loading PDF file
        /// </summary>
        private void ReadFormFields()
        {
            // No field boxes are made for the signed version.
            if (_signedVersion)
            {
                return;
            }
            // Cleared first so that a failed open leaves nothing for the finally block to close.
            _reader = null;//Create an object to the PDF document
            try
            {
                //Check whether the document secured
                if (_secureWithOpenPwd)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                //This object is used to read form fields
                AcroFields af = _reader.AcroFields;

                //Iterate thru each field name
                foreach (KeyValuePair<string, AcroFields.Item> fldKey in af.Fields)
                {
                    //Textbox field is available
                    if (af.GetFieldType(fldKey.Key.ToString()) == AcroFields.FIELD_TYPE_TEXT)
                    {
                        // The field type is looked up again for each branch. Every field name
                        // matches at most one type, so at most one reader method runs for it.
                        ReadTextBox(af, fldKey.Key.ToString());
                    }

                    //Checkbox field is available
                    if (af.GetFieldType(fldKey.Key.ToString()) == AcroFields.FIELD_TYPE_CHECKBOX)
                    {
                        ReadCheckBox(af, fldKey.Key.ToString());
                    }

                    //Radiobutton field is available
                    if (af.GetFieldType(fldKey.Key.ToString()) == AcroFields.FIELD_TYPE_RADIOBUTTON)
                    {
                        ReadRadioButton(af, fldKey.Key.ToString());
                    }

                    //Listbox field is available
                    if (af.GetFieldType(fldKey.Key.ToString()) == AcroFields.FIELD_TYPE_LIST)
                    {
                        ReadListBox(af, fldKey.Key.ToString());
                    }

                    //Combobox field is available
                    if (af.GetFieldType(fldKey.Key.ToString()) == AcroFields.FIELD_TYPE_COMBO)
                    {
                        ReadComboBox(af, fldKey.Key.ToString());

                    }


                }



                // Both containers are refreshed after all boxes are added, so they are painted
                // once, and focus returns to the page picture.
                _splitter1.Panel1.Refresh();



                _innerpic.Refresh();
                _innerpic.Focus();
                // The reader is closed here and again in finally.
                if (_reader != null)
                {
                    _reader.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                //close the object of PdfReader
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }
        #endregion ReadFormFields()


        /// <summary>
        /// Turns the crop box into left, top, bottom and right offsets as seen on the rotated page,
        /// stored in the crop fields that ShowTextAnnotation reads. _cropRight is assigned only for
        /// 180 and 270 and keeps its earlier value otherwise.
        /// </summary>
        private void GetCropValuesWithRotation()
        {
            //get the Rotation 
            if (_pageRotation == 90)
            {
                // At 90 degrees the crop box's bottom becomes the visible left margin, and its
                // left and right edges, measured from the page height, become the top and bottom.
                _cropLeft = _CropBox.Bottom;
                _CropTop = _pageRect.Height - _CropBox.Left;
                _cropBottom = _pageRect.Height - _CropBox.Right;


            }
            else if (_pageRotation == 270)
            {
                // At 270 degrees the offsets are taken from the opposite sides. For example, page
                // width 612 and CropBox.Top 600 give _cropLeft 12.
                _cropLeft = _pageRect.Width - _CropBox.Top;
                _CropTop = _CropBox.Right;
                _cropBottom = _CropBox.Left;
                _cropRight = _CropBox.Bottom;
            }
            else if (_pageRotation == 180)
            {
                // At 180 degrees every side swaps with its opposite. Page width 612 and
                // CropBox.Right 600 give _cropLeft 12.
                _cropLeft = _pageRect.Width - _CropBox.Right;
                _CropTop = _pageRect.Height - _CropBox.Bottom;
                _cropBottom = _pageRect.Height - _CropBox.Top;
                _cropRight = _CropBox.Left;
            }
            else
            {
                // Unrotated pages, and any rotation not matched above, use the crop box edges
                // directly.
                _cropLeft = _CropBox.Left;
                _CropTop = _CropBox.Top;
                _cropBottom = _CropBox.Bottom;
            }
        }
        #region Read Textbox

        /// <summary>
        ///  This method is used to Read Textbox from the PDF 
        /// </summary>
        /// <param name="acroFlds"></param>
        /// <param name="txtFldName"></param>
        private void ReadTextBox(AcroFields acroFlds, string txtFldName)
        {
            // These defaults are declared once for the whole field, so alignment, multiline and
            // font values set for one widget carry into the next widget of the same field unless
            // they are overwritten.
            try
            {
                //Set the default values
                Boolean multiLine = false;
                Boolean fontDataExists = false;
                string[] fontArray = null;
                int alignment = 0;


                //Read the field positions where Textbox is available
                IList<FieldPosition> fldPositions = acroFlds.GetFieldPositions5(txtFldName);
                // Each widget position is checked, and a box is made only for widgets on the page
                // currently shown.
                if (fldPositions.Count > 0)
                {
                    //Iterate thru the number of copies of fields
                    for (int i = 0; i < fldPositions.Count; i++)
                    {
                        //Page Number has been attained for each field
                        if (hToolcmbNavigation.SelectedIndex + 1 == fldPositions[i].page)
                        {
                            //Create PdfDictionaray Object for each field
                            AcroFields.Item fld = acroFlds.GetFieldItem(txtFldName);
                            string toolTip = string.Empty;
                            string colorName = string.Empty;
                            //Start - Code for Pdf Fields
                            if (fld != null)
                            {
                                PdfDictionary pdfDic = null;
                                if (fldPositions.Count > 1)
                                {
                                    // A field with several widgets uses the merged value
                                    // dictionary for index i. A single widget uses its own widget
                                    // dictionary.
                                    pdfDic = fld.GetValue(i);
                                }
                                else
                                {
                                    // With one widget, i is 0 here.
                                    pdfDic = fld.GetWidget(i);
                                }


                                if (pdfDic != null)
                                {
                                    PdfNumber quadVal = null;
                                    PdfString fontValue = null;
                                    if (fldPositions.Count > 1)
                                    {

                                        // With several widgets, /Q (alignment) and /DA are looked
                                        // up on the widget first and then on the merged
                                        // dictionary.
                                        quadVal = fld.GetWidget(i).GetAsNumber(PdfName.Q);
                                        if (quadVal != null)
                                        {
                                            alignment = quadVal.IntValue;
                                        }
                                        if (quadVal == null)
                                        {
                                            quadVal = (PdfNumber)pdfDic.GetAsNumber(PdfName.Q);
                                            if (quadVal != null)
                                            {
                                                alignment = quadVal.IntValue;
                                            }
                                        }
                                        // The widget's own /DA takes precedence over the
                                        // field-level one.
                                        fontValue = (PdfString)fld.GetWidget(i).GetAsString(PdfName.DA);


                                        if (fontValue == null)
                                        {
                                            fontValue = (PdfString)pdfDic.GetAsString(PdfName.DA);
                                        }
                                        if (fontValue != null)
                                        {
                                            fontDataExists = true;
                                        }
                                        else
                                        {
                                            fontDataExists = false;
                                        }

                                    }
                                    else
                                    {
                                        quadVal = (PdfNumber)pdfDic.GetAsNumber(PdfName.Q);
                                        if (quadVal != null)
                                        {
                                            alignment = quadVal.IntValue;
                                        }
                                        fontValue = (PdfString)pdfDic.GetAsString(PdfName.DA);
                                        if (fontValue != null)
                                        {
                                            fontDataExists = true;
                                        }
                                    }

                                    // The /DA string is split on spaces and kept whole. fontArray
                                    // is passed on as is, with its leading font token intact.
                                    if (fontDataExists && fontValue != null)
                                    {
                                        // The colour is derived from the three operands before
                                        // "rg" exactly as for annotations: "1 0 0 rg" gives (255,
                                        // 0, 0), named "ffff0000".
                                        fontArray = fontValue.ToUnicodeString().Split((' '));
                                        int rgindex = Array.IndexOf(fontArray, "rg");

                                        if (rgindex > -1)
                                        {
                                            float r, g, b;

                                            r = (float.Parse((fontArray[rgindex - 3]).ToString(), _ixsaLiaCulture) * 255);
                                            g = (float.Parse((fontArray[rgindex - 2]).ToString(), _ixsaLiaCulture) * 255);
                                            b = (float.Parse((fontArray[rgindex - 1]).ToString(), _ixsaLiaCulture) * 255);
                                            colorName = (System.Drawing.Color.FromArgb(Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b))).Name;
                                        }

                                    }

                                    // No DA anywhere: defaults to Helv 12 in ARGB "ff000000",
                                    // opaque black. fontDataExists is forced true so
                                    // ApplyExistingFontDetails is used.
                                    if (!fontDataExists)
                                    {
                                        fontArray = new string[2];
                                        fontArray[0] = "/Helv";
                                        fontArray[1] = "12";
                                        colorName = "ff000000";
                                        fontDataExists = true;
                                    }



                                    // /Ff field flags are read from the widget, or from /Parent
                                    // when the widget has none. _tabIndex advances only when a
                                    // parent dictionary exists.
                                    PdfNumber fldFlag = pdfDic.GetAsNumber(PdfName.FF);
                                    if (fldFlag == null)
                                    {
                                        PdfDictionary fldPar = pdfDic.GetAsDict(PdfName.PARENT);
                                        if (fldPar != null)
                                        {
                                            quadVal = (PdfNumber)fldPar.GetAsNumber(PdfName.Q);
                                            if (quadVal != null)
                                            {
                                                alignment = quadVal.IntValue;
                                            }
                                            // FF_READ_ONLY is bit 1. Ff 1 or 4097 makes (flags &
                                            // 1) == 1, and the widget is skipped by continue, so
                                            // no box is created.
                                            _tabIndex += 1;
                                            fldFlag = (PdfNumber)fldPar.GetAsNumber(PdfName.FF);
                                            if (fldFlag != null)
                                            {
                                                //Read only Field
                                                if ((fldFlag.IntValue & PdfFormField.FF_READ_ONLY) == 1)
                                                {
                                                    continue;
                                                }

                                                //Multiline 
                                                if ((fldFlag.IntValue & PdfFormField.FF_MULTILINE) == PdfFormField.FF_MULTILINE)
                                                {
                                                    multiLine = true;

                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        //Read only Field
                                        if ((fldFlag.IntValue & PdfFormField.FF_READ_ONLY) == 1)
                                        {
                                            continue;
                                        }

                                        //Multiline 
                                        if ((fldFlag.IntValue & PdfFormField.FF_MULTILINE) == PdfFormField.FF_MULTILINE)
                                        {
                                            multiLine = true;

                                        }


                                    }

                                    // The /TU tooltip is taken from the widget or else from its
                                    // parent. It stays empty when neither has one.
                                    PdfString toolTipValue = pdfDic.GetAsString(PdfName.TU);
                                    if (toolTipValue == null)
                                    {

                                        PdfDictionary fldPar = pdfDic.GetAsDict(PdfName.PARENT);
                                        if (fldPar != null)
                                        {
                                            toolTipValue = fldPar.GetAsString(PdfName.TU);
                                            if (toolTipValue != null)
                                            {
                                                toolTip = toolTipValue.ToUnicodeString();
                                            }

                                        }
                                    }
                                    else
                                    {
                                        toolTip = toolTipValue.ToUnicodeString();
                                    }

                                }
                            }
                            // The box is built from the field's current value and the widget
                            // rectangle in points. i is passed as KidIndex and ends up in the Tag.
                            CreateTextBoxControl(txtFldName, acroFlds.GetField(txtFldName), fldPositions[i].position,
                                                    multiLine, toolTip, _tabIndex, fontDataExists, fontArray, colorName, alignment, i);
                            //End - Create Control

                        }
                    }
                }

            }



            catch (Exception e)
            {
                // A failure is reported and ends work on this field only. ReadFormFields moves on
                // to the next field name.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// Applies the font name, size, style and colour stored in the registry preferences to the given control
        /// </summary>
        /// <param name="txtBox"></param>
        private void SetFontStyles(System.Windows.Forms.Control txtBox)
        {

            // Fills in a font from the stored preferences. Keys that are missing leave the empty
            // name, zero size, empty style or no colour.
            string familyNameCode = string.Empty;
            string colorCode = string.Empty;
            float fontSize = 0f;
            string fontStyle = string.Empty;
            UpdateRegistry reg = new UpdateRegistry();
            Dictionary<string, object> item = reg.GetRegistryValues();
            if (item != null)
            {
                if (item.ContainsKey("FontName"))
                {
                    familyNameCode = item["FontName"].ToString();
                }
                if (item.ContainsKey("FontSize"))
                {
                    // The stored size is scaled from image DPI to screen DPI. For example, 12 with
                    // _imageDPI 150 and DpiX 96 gives 18.75.
                    fontSize = float.Parse(item["FontSize"].ToString());
                    fontSize = fontSize * _imageDPI / (_innerpic.CreateGraphics().DpiX);
                }
                if (item.ContainsKey("FontStyle"))
                {
                    fontStyle = item["FontStyle"].ToString();
                }
                if (item.ContainsKey("FontColor"))
                {
                    colorCode = item["FontColor"].ToString();
                }
                if (item.ContainsKey("FontUnderline"))
                {
                    int.Parse(item["FontUnderline"].ToString());
                }


                System.Drawing.FontFamily family = null;

                // The PDF name "Courier" is mapped to the Windows face "Courier New". Any other
                // name is passed to FontFamily as it is.
                if (familyNameCode == "Courier")
                {
                    family = new System.Drawing.FontFamily("Courier New");
                }
                else
                {
                    family = new System.Drawing.FontFamily(familyNameCode);
                }
                if (family == null)
                {
                    family = new System.Drawing.FontFamily("Arial");
                }
                // The style is matched against the localized preference strings. Any other value,
                // including empty, gives Regular.
                if (fontStyle == ResourceSigner.Preferences_FontStyle_Italic)
                {
                    txtBox.Font = new System.Drawing.Font(family.Name, fontSize, System.Drawing.FontStyle.Italic);
                }
                else
                    if (fontStyle == ResourceSigner.Preferences_FontStyle_Bold)
                {
                    txtBox.Font = new System.Drawing.Font(family.Name, fontSize, System.Drawing.FontStyle.Bold);
                }
                else
                        if (fontStyle == ResourceSigner.Preferences_FontStyle_BoldItalic)
                {
                    txtBox.Font = new System.Drawing.Font(family.Name, fontSize, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
                }
                else
                    txtBox.Font = new System.Drawing.Font(family.Name, fontSize, System.Drawing.FontStyle.Regular);

                // The colour is stored as hex without '#', so it is prefixed before
                // ColorTranslator.FromHtml.
                if (!String.IsNullOrEmpty(colorCode))
                {
                    txtBox.ForeColor = System.Drawing.ColorTranslator.FromHtml("#" + colorCode);
                }
            }
        }

        #endregion Textbox
        #region Create Controls

        /// <summary>
        /// This method is used to Create Control objects for Form fields
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="text"></param>
        /// <param name="fldPosition"></param>
        /// <param name="multiLine"></param>
        private TextBox CreateTextBoxControl(string fieldName, string text, iTextSharp.text.Rectangle fldPosition, Boolean multiLine, string toolTip, int tabIndex, Boolean fontDataExists, string[] fontdetails, string colorName, int aligment, int KidIndex)
        {
            // Creates one positioned, tagged text box for a field widget and records its value in
            // _controlInfolist. The box is returned even when setup fails partway.
            TextBox createtxtBox = new TextBox();
            // The box goes on the page as it is made: Mono lays its text out again when it is sized
            // only once it is there, and would otherwise keep the line breaks of its default width.
            _innerpic.Controls.Add(createtxtBox);
            try
            {
                string txtTag = string.Empty;
                // The tab index comes from ReadTextBox's running _tabIndex counter.
                createtxtBox.TabIndex = tabIndex;

                createtxtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);//Key down event
                createtxtBox.MouseEnter += new System.EventHandler(this.txtBox_MouseEnter);//Mouse enter event
                createtxtBox.LostFocus += new System.EventHandler(this.txtBox_LostFocus);//Lost Focus 
                createtxtBox.GotFocus += new System.EventHandler(this.txtBox_GotFocus);//Got Focus 
                createtxtBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtBox_MouseDown);//Mouse Down Event

                //This will be set for making the Form Fields can be filled in New Viewer which applied for PDF with Normal Viewer
                float _cropBottom;
                float _cropLeft;
                // These locals hide the crop fields of the same name, so this method uses the crop
                // values from CalculateCropValuesWithRotation, not those from
                // GetCropValuesWithRotation.
                CalculateCropValuesWithRotation(out _cropBottom, out _cropLeft);
                // The widget position is moved into the crop box's frame before it is scaled.
                float top = fldPosition.Top - _cropBottom;
                float left = fldPosition.Left - _cropLeft;

                //Control is created
                createtxtBox.Visible = true;
                createtxtBox.ImeMode = System.Windows.Forms.ImeMode.On;

                //Set the location for textbox
                int sLeft = (int)((curPageWidth) * (left)) / (int)(_pdfPageWidth);
                // sTop below is the vertical pixel position. Y is flipped because PDF counts up
                // from the bottom. Integer division truncates. Example: curPageHeight 1650,
                // _pdfPageHeight 792, top 700 gives 1650 * 92 / 792 = 191; curPageWidth 1275,
                // _pdfPageWidth 612, left 100 gives 208 for sLeft.
                int sTop = (int)((curPageHeight) * ((_pdfPageHeight) - (top))) / (int)(_pdfPageHeight);
                // Width and height scale with the same ratios. Integer division truncates: a 200
                // pt width at 1275 px over 612 pt gives 255000 / 612 = 416.
                int width = (int)((curPageWidth) * (fldPosition.Width)) / (int)(_pdfPageWidth);
                int height = (int)((curPageHeight) * (fldPosition.Height)) / (int)(_pdfPageHeight);
                // With DA data the font comes from fontdetails; otherwise the registry preferences
                // are used.
                if (fontDataExists)
                {
                    ApplyExistingFontDetails(createtxtBox, fontdetails, colorName);
                }
                else
                {
                    SetFontStyles(createtxtBox);
                }

                // The derived colour is applied again after the font is set, so a /DA colour takes
                // precedence.
                if (!String.IsNullOrEmpty(colorName))
                {
                    createtxtBox.ForeColor = System.Drawing.ColorTranslator.FromHtml("#" + colorName);
                }

                // Tag layout is
                // "Multiline|Singleline;tooltip;left;bottom;right;top;fontDataExists;KidIndex;alignment;fieldName",
                // with the rectangle in PDF points, not pixels.
                if (multiLine)
                {

                    createtxtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                    txtTag += "Multiline;" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right + ";" + fldPosition.Top + ";" + fontDataExists + ";" + KidIndex + ";" + aligment + ";" + fieldName;
                }
                else
                {
                    createtxtBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
                    txtTag += "Singleline;" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right + ";" + fldPosition.Top + ";" + fontDataExists + ";" + KidIndex + ";" + aligment + ";" + fieldName;
                }
                createtxtBox.Tag = txtTag;
                // Multiline is always on, because a single-line WinForms TextBox keeps its height
                // fixed to the font. Only the scrollbars mark the field's real multiline flag.
                createtxtBox.Multiline = true;
                // Same newline normalization as for annotations: a lone CR and CRLF both end as
                // CRLF.
                text = text.Replace("\r", "\r\n");
                text = text.Replace("\n\n", "\n");
                createtxtBox.Text = text;
                // A 2 px margin on each side keeps the widget border visible around the box.
                createtxtBox.Left = sLeft - 2;
                createtxtBox.Top = sTop - 2;
                createtxtBox.Width = width + 4;
                createtxtBox.Height = height + 4;

                // /Q values: 0 is left and 1 is center. Any other value, not only 2, gives right
                // alignment.
                if (aligment == 0)
                {
                    createtxtBox.TextAlign = HorizontalAlignment.Left;
                }
                else if (aligment == 1)
                {
                    createtxtBox.TextAlign = HorizontalAlignment.Center;
                }
                else
                {
                    createtxtBox.TextAlign = HorizontalAlignment.Right;
                }

                // Turns off the keyboard shortcuts and the built-in context menu of the box (Mono
                // shows its own menu unless it is taken off).
                createtxtBox.ShortcutsEnabled = false;
                createtxtBox.ContextMenu = null;

                // CheckControlExists already overwrites an existing entry when it returns true, so
                // the assignment below repeats it. A new name is added once.
                _CheckControlExists = CheckControlExists(fieldName, createtxtBox.Text);
                if (!_CheckControlExists)
                    _controlInfolist.Add(fieldName, createtxtBox.Text);
                else
                    _controlInfolist[fieldName] = createtxtBox.Text;
                return createtxtBox;

            }
            catch (Exception e)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The partly set-up box is returned and stays on _innerpic, because it was added
                // before the try.
                return createtxtBox;
            }


        }


        /// <summary>
        /// Computes the bottom and left crop offsets for the current rotation from _ActualPageWidth
        /// and _ActualPageHeight, not from _pageRect. For example, at 90 degrees, a height of 792
        /// and CropBox.Right 780 give a bottom of 12.
        /// </summary>
        private void CalculateCropValuesWithRotation(out float _cropBottom, out float _cropLeft)
        {
            // Both outputs start at zero, and each branch below then assigns both of them.
            _cropBottom = 0; _cropLeft = 0;
            // Rotations other than 90, 180 and 270 fall to the last branch and use the crop box's
            // own bottom and left.
            if (_pageRotation == 90)
            {
                _cropBottom = _ActualPageHeight - _CropBox.Right;
                _cropLeft = _CropBox.Bottom;

            }
            else
                if (_pageRotation == 180)
            {
                _cropBottom = _ActualPageHeight - _CropBox.Top;

                _cropLeft = _ActualPageWidth - _CropBox.Right;
            }
            else
                    if (_pageRotation == 270)
            {
                _cropBottom = _CropBox.Left;
                _cropLeft = _ActualPageWidth - _CropBox.Top;
            }

            else
            {
                _cropBottom = _CropBox.Bottom;

                _cropLeft = _CropBox.Left;
            }
        }

        #endregion Create Control

        #region Control Events
        /// <summary>
        /// This method is used to show the soft keyboard when a textbox gets focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBox_GotFocus(object sender, EventArgs e)
        {
            // Only Gemview hardware reacts to focus, and only when _isPrimary is false. Tablet PCs
            // show the keyboard from the mouse-down handler instead.
            if (_GemviewSupport)
            {
                if (!_isPrimary)
                    ShowSoftKeyboard();
            }
        }

        /// <summary>
        /// This method is used to Check whether field is already added or not with value
        /// </summary>
        /// <param name="controlName"></param>
        /// <param name="controlData"></param>
        /// <returns></returns>
        private bool CheckControlExists(string controlName, object controlData)
        {
            // Scans every entry for an exact key match. It also writes controlData into an
            // existing entry, so a true result means the value has already been updated.
            List<KeyValuePair<string, object>> lstFields = _controlInfolist.Where(i => i.Key == controlName).ToList();

            // At most one entry can match, because the keys of _controlInfolist are added only
            // once.
            if (lstFields.Count > 0)
            {
                _controlInfolist[controlName] = controlData;
                return true;

            }
            else
                return false;
        }



        #endregion Control Events


        #endregion Private Methods
    }
}
