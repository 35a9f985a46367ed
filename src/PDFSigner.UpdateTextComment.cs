/*
 * Rewrites one free-text comment inside the PDF on disk after the user edits its on-screen text
 * box, and keeps grouped check boxes on the page overlay mutually exclusive. UpdateTextAnnotation
 * reopens _pdfFile with a PdfReader (using _openPwd when _secureWithOpenPwd is set) and stamps
 * changes into an in-memory copy through _stamper. It finds the FreeText annotation whose creation
 * date matches the text box. It then replaces that annotation's plain contents, rich-text body,
 * rectangle and normal appearance, mapping the box from screen pixels to PDF units for the page
 * rotation, and writes the stamped bytes back over the same file. CheckBoxClicked works only on
 * the controls inside _innerpic, using the ';'-separated Tag of each check box to find its group.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Linq;
using System.Drawing.Drawing2D;
using ceTe.DynamicPDF.Rasterizer;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using iTextSharp.text;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
namespace SignTool
{
    #region class PDFSigner

    public partial class PDFSigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true once the stamped copy has been written back, even when no annotation
        /// matched. Returns false after showing a message box when the stamper cannot be created,
        /// the page has no annotations, or any exception is caught. creationDate must equal the
        /// annotation's /CreationDate text exactly. txtBoxRect holds the box in screen pixels, with
        /// Right and Top added to Left and Bottom as width and height. curTextBox supplies the Tag
        /// page field and must be named TextAnnotUpdated for any edit to be made. The form fields
        /// _reader, _memoryStream and _stamper are replaced here.
        /// </summary>
        private bool UpdateTextAnnotation(string creationDate, string content,
                                          iTextSharp.text.pdf.PdfRectangle txtBoxRect,
                                          System.Windows.Forms.TextBox curTextBox)
        {
            try
            {
                // _reader is nulled first, so if opening throws, the finally block does not close
                // a reader left over from an earlier call.
                _reader = null;
                if (_secureWithOpenPwd)
                {
                    // The open password is turned into bytes through _encoding before PdfReader
                    // checks it against the document.
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                }
                _memoryStream = null;
                // The stamper writes the whole edited document into this stream. The bytes are
                // copied to _pdfFile only after the stamper is closed, and the using block
                // disposes the stream at the end.
                using (_memoryStream = new System.IO.MemoryStream())
                {
                    _stamper = null;
                    // A DocumentException from the stamper is reported as a read error, and any
                    // other failure shows the operation error with its message. Both paths return
                    // false before anything is written to disk.
                    try
                    {
                        _stamper = new iTextSharp.text.pdf.PdfStamper(_reader, _memoryStream);
                    }
                    catch (iTextSharp.text.DocumentException)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Signer_DocumentReadError, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    iTextSharp.text.pdf.PdfDictionary p = null;

                    // annotGenuine = 1 means additional comment box added by user with different orientationPage                    
                    string[] s = curTextBox.Tag.ToString().Split(';');
                    // Field index 8 of the Tag is a 1-based page number, so the Tag needs at least
                    // nine ';'-separated fields or the index throws into the outer catch. Zero
                    // means the page chosen in hToolcmbNavigation, whose 0-based index gets +1
                    // because GetPageN counts from 1.
                    int annotGenuine = int.Parse(s[8].ToString());
                    if (annotGenuine != 0)
                    {
                        p = _reader.GetPageN(annotGenuine);
                    }
                    else
                    {
                        p = _reader.GetPageN(hToolcmbNavigation.SelectedIndex + 1);//selected freetext page number
                    }
                    // Rotation and rotated page size are always taken from the navigation page,
                    // even when annotGenuine picked a different page for the annotation lookup.
                    int selectedPageRotation = _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);
                    iTextSharp.text.Rectangle pageSize = _reader.GetPageSizeWithRotation(hToolcmbNavigation.SelectedIndex + 1);
                    // Height and width of the page as displayed, with rotation applied. They act
                    // as upper limits when the new rectangle's edges are clamped below.
                    float selectedDocumentHeight = pageSize.Top - pageSize.Bottom;
                    float selectedDocumentWidth = pageSize.Right - pageSize.Left;

                    iTextSharp.text.pdf.PdfArray arr = p.GetAsArray(iTextSharp.text.pdf.PdfName.ANNOTS);

                    // With no /Annots array, or an empty one, there is nothing to update. Stamper
                    // and reader are closed, false is returned, and the file on disk is left
                    // unchanged.
                    if ((arr == null) || arr.Length == 0)
                    {
                        if (_stamper != null)
                        {
                            _stamper.Close();
                        }
                        if (_reader != null)
                        {
                            _reader.Close();
                        }
                        return false;
                    }

                    foreach (iTextSharp.text.pdf.PdfObject pdfobj in arr.ArrayList)
                    {

                        // GetPdfObject resolves each array entry, which may be an indirect
                        // reference, to the annotation dictionary itself.
                        iTextSharp.text.pdf.PdfDictionary annot = (iTextSharp.text.pdf.PdfDictionary)
                                                                  iTextSharp.text.pdf.PdfReader.GetPdfObject(pdfobj);

                        // Only FreeText annotations are examined. An entry without /Subtype makes
                        // Get return null, so the Equals call throws into the outer catch.
                        if (annot.Get(iTextSharp.text.pdf.PdfName.SUBTYPE).Equals(iTextSharp.text.pdf.PdfName.FREETEXT))
                        {
                            iTextSharp.text.pdf.PdfString creationDateString = annot.GetAsString(iTextSharp.text.pdf.PdfName.CREATIONDATE);
                            string creationDatePdfVal = string.Empty;
                            if (creationDateString != null)
                            {
                                // The date is read as Unicode text so it can be compared as a
                                // plain string with the creationDate argument.
                                creationDatePdfVal = creationDateString.ToUnicodeString();
                            }

                            // Only the first FreeText annotation passing both tests is edited,
                            // because the loop breaks after it. If none passes, nothing changes,
                            // but the stamped copy is still written back and true is returned.
                            if ((creationDate == creationDatePdfVal) && curTextBox.Name == "TextAnnotUpdated")
                            {
                                // All textBoxes creationDate is same, so update properties only for textBox selected
                                string newContent = content.Replace("\r\n", "\r");
                                // newContent has CRLF pairs collapsed to single CR. It is stored
                                // as /Contents in UTF-16 big-endian ("UnicodeBig"), and the same
                                // CR-separated text is later split into appearance lines.
                                annot.Put(iTextSharp.text.pdf.PdfName.CONTENTS, new iTextSharp.text.pdf.PdfString(newContent.ToString(),
                                                                                  "UnicodeBig"));

                                // Update DA
                                int fontStyle = 0;
                                // These strings feed the rich-text style and the appearance font.
                                // fontStyleWeb becomes the CSS font-style, fontStyleNormal the CSS
                                // font-weight, and fontStyleToken an optional underline
                                // declaration. When the values come from /DS, all three stay empty
                                // and fontStyle stays 0.
                                string fontName = string.Empty;
                                string fontsize = string.Empty;
                                string fontColor = string.Empty;
                                string fontStyleWeb = string.Empty;
                                string fontStyleNormal = string.Empty;
                                string fontStyleToken = string.Empty;

                                // /DS is the FreeText default style string. A non-empty one is
                                // parsed for font name, size and colour. An empty or missing one
                                // falls back to the saved preferences read through UpdateRegistry.
                                iTextSharp.text.pdf.PdfString DS = (iTextSharp.text.pdf.PdfString)annot.Get(iTextSharp.text.pdf.PdfName.DS);
                                if (DS != null)
                                {
                                    string DSString = DS.ToUnicodeString();
                                    if (DSString != string.Empty)
                                    {
                                        string[] tokens = DSString.Split(';');
                                        string[] stylefontTokens = tokens[0].Split(':');
                                        // Given a first token such as "font: Helvetica 12pt",
                                        // splitting on ':' yields " Helvetica 12pt". The name is
                                        // everything before the last space (" Helvetica", trimmed
                                        // later), and the size is what follows ("12pt"), with the
                                        // last two characters cut to leave "12". A token without
                                        // ':' or a space makes these calls throw.
                                        fontName = stylefontTokens[1].Substring(0, stylefontTokens[1].LastIndexOf(" "));
                                        fontsize = stylefontTokens[1].Substring(stylefontTokens[1].LastIndexOf(" ") + 1);
                                        fontsize = fontsize.Substring(0, (fontsize.Length - 2));
                                        string cssString = tokens[tokens.Length - 1];
                                        // The colour is the text after the first '#' in the last
                                        // ';'-token, e.g. " color:#FF0000" gives "FF0000", and '#'
                                        // is added back wherever it is used. Without a '#',
                                        // IndexOf gives -1 and the whole token is kept.
                                        fontColor = cssString.Substring(cssString.IndexOf('#') + 1);
                                    }
                                    else
                                    {
                                        // The preferences dictionary must contain FontName,
                                        // FontSize, FontColor, FontStyle and FontUnderline, or the
                                        // indexer throws into the outer catch.
                                        UpdateRegistry fontRegistry = new UpdateRegistry();
                                        Dictionary<string, object> registryFont = fontRegistry.GetRegistryValues();
                                        fontName = (string)registryFont["FontName"];
                                        fontsize = (string)registryFont["FontSize"];
                                        fontColor = (string)registryFont["FontColor"];
                                        string fontStyleRead = (string)registryFont["FontStyle"];

                                        // The stored style name is compared with the localized
                                        // resource labels. Each branch sets the CSS style and
                                        // weight and the iText flag (0 normal, 1 bold, 2 italic, 3
                                        // bold italic), and appends the style words to the
                                        // lower-cased name, e.g. Arial with Bold gives "arial
                                        // bold". An unrecognized label is treated as regular.
                                        if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Regular)
                                        {
                                            fontStyleWeb = "normal";
                                            fontStyleNormal = "normal";
                                            fontStyle = 0;
                                            fontName = fontName.ToLower();
                                        }
                                        else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Italic)
                                        {
                                            fontStyleWeb = "italic";
                                            fontStyleNormal = "normal";
                                            fontStyle = 2;
                                            fontName = fontName.ToLower() + " italic";
                                        }
                                        else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Bold)
                                        {
                                            fontStyleWeb = "normal";
                                            fontStyleNormal = "bold";
                                            fontStyle = 1;
                                            fontName = fontName.ToLower() + " bold";
                                        }
                                        else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_BoldItalic)
                                        {
                                            fontStyleWeb = "italic";
                                            fontStyleNormal = "bold";
                                            fontStyle = 3;
                                            fontName = fontName.ToLower() + " bold italic";
                                        }
                                        else
                                        {
                                            fontStyleWeb = "normal";
                                            fontStyleNormal = "normal";
                                            fontStyle = 0;
                                            fontName = fontName.ToLower();
                                        }

                                        // FontUnderline is stored as a number. Any non-zero value
                                        // puts the underline declaration in front of the generated
                                        // CSS. Zero sets the token to null, which string
                                        // concatenation later treats as empty.
                                        if (Convert.ToBoolean(Convert.ToInt32(registryFont["FontUnderline"])))
                                        {
                                            fontStyleToken = "text-decoration:underline;";
                                        }
                                        else
                                        {
                                            fontStyleToken = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same preference fallback and style mapping as the empty-/DS
                                    // case, used when the annotation has no /DS at all. A change
                                    // to one copy is not reflected in the other.
                                    UpdateRegistry fontRegistry = new UpdateRegistry();
                                    Dictionary<string, object> registryFont = fontRegistry.GetRegistryValues();
                                    fontName = (string)registryFont["FontName"];
                                    fontsize = (string)registryFont["FontSize"];
                                    fontColor = (string)registryFont["FontColor"];
                                    string fontStyleRead = (string)registryFont["FontStyle"];

                                    if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Regular)
                                    {
                                        fontStyleWeb = "normal";
                                        fontStyleNormal = "normal";
                                        fontStyle = 0;
                                        fontName = fontName.ToLower();
                                    }
                                    else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Italic)
                                    {
                                        fontStyleWeb = "italic";
                                        fontStyleNormal = "normal";
                                        fontStyle = 2;
                                        fontName = fontName.ToLower() + " italic";
                                    }
                                    else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_Bold)
                                    {
                                        fontStyleWeb = "normal";
                                        fontStyleNormal = "bold";
                                        fontStyle = 1;
                                        fontName = fontName.ToLower() + " bold";
                                    }
                                    else if (fontStyleRead == ResourceSigner.Preferences_FontStyle_BoldItalic)
                                    {
                                        fontStyleWeb = "italic";
                                        fontStyleNormal = "bold";
                                        fontStyle = 3;
                                        fontName = fontName.ToLower() + " bold italic";
                                    }
                                    else
                                    {
                                        fontStyleWeb = "normal";
                                        fontStyleNormal = "normal";
                                        fontStyle = 0;
                                        fontName = fontName.ToLower();
                                    }

                                    if (Convert.ToBoolean(Convert.ToInt32(registryFont["FontUnderline"])))
                                    {
                                        fontStyleToken = "text-decoration:underline;";
                                    }
                                    else
                                    {
                                        fontStyleToken = null;
                                    }
                                }

                                // Leading and trailing spaces are removed, which matters on the
                                // /DS path, where the parsed name starts with the space after ':'.
                                fontName = fontName.TrimEnd().TrimStart();

                                // The measured pixel size of the full text is used below to grow
                                // the rectangle when the text does not fit the box the user drew.
                                // fontsize is parsed with _ixsaLiaCulture, so a decimal separator
                                // must match that culture.
                                Size textBoxSize = TextRenderer.MeasureText(newContent, new System.Drawing.Font(fontName, float.Parse(fontsize, _ixsaLiaCulture)));

                                // Working edges of the new rectangle in PDF units. In the
                                // rotation-0 case, rTop ends up as the lower y and rBottom as the
                                // upper y, because screen y grows downward and is flipped against
                                // _innerpic.Height.
                                float rLeft = 0;
                                float rTop = 0;
                                float rRight = 0;
                                float rBottom = 0;

                                // Page height minus _CropTop. The 90- and 180-degree branches
                                // shift y by this amount, while the 0- and 270-degree branches
                                // shift by _cropBottom.
                                float pdfYOffset = selectedDocumentHeight - _CropTop;

                                iTextSharp.text.Rectangle newRect = null;

                                // Selects the screen-to-PDF mapping by page rotation. Any other
                                // rotation value leaves newRect null, and an exception follows no
                                // later than when the appearance reads newRect.Width, ending in
                                // the outer catch.
                                if (selectedPageRotation == 0)
                                {
                                    rLeft = 0;
                                    rTop = 0;
                                    rRight = 0;
                                    rBottom = 0;

                                    // Screen x is scaled by _pdfPageWidth / curPageWidth, and
                                    // Right is added to Left as a width. For example, Left 100 and
                                    // Right 50, with a 612-unit page shown 1224 pixels wide, give
                                    // rLeft 50 and rRight 75.
                                    rLeft = ((float)(txtBoxRect.Left * _pdfPageWidth) / ((float)curPageWidth));
                                    rRight = ((float)((txtBoxRect.Left + txtBoxRect.Right) * _pdfPageWidth) / (float)curPageWidth);
                                    // y is flipped against _innerpic.Height and scaled by
                                    // _pdfPageHeight / curPageHeight. With _innerpic.Height 1584,
                                    // a 792-unit page shown 1584 pixels high, Bottom 200 and Top
                                    // 40: rTop is (1584 - 240) * 0.5 = 672 and rBottom is (1584 -
                                    // 200) * 0.5 = 692.
                                    rTop = ((float)((_innerpic.Height - (txtBoxRect.Bottom + txtBoxRect.Top)) * _pdfPageHeight) / (float)curPageHeight);
                                    rBottom = ((float)((_innerpic.Height - txtBoxRect.Bottom) * _pdfPageHeight) / (float)curPageHeight);

                                    // The measured text size is converted to PDF units with the
                                    // same ratios, so it can be compared with the drawn box.
                                    float textboxPdfHeight = (float)((float)textBoxSize.Height * _pdfPageHeight / (float)curPageHeight);
                                    float textboxPdfWidth = (float)((float)textBoxSize.Width * _pdfPageWidth / (float)curPageWidth);

                                    // A text taller than the box lowers the bottom edge by the
                                    // full text height, not just the shortfall, stopping at 0. In
                                    // the example, a 30-unit text height moves rTop from 672 to
                                    // 642.
                                    if (textboxPdfHeight > (rBottom - rTop))
                                    {
                                        rTop = rTop - textboxPdfHeight;
                                        if (rTop < 0)
                                        {
                                            rTop = 0;
                                        }
                                    }

                                    // A box narrower than the text is widened from its left edge.
                                    // A 40-unit-wide text in the 25-unit example box moves rRight
                                    // from 75 to 90.
                                    if (textboxPdfWidth > (rRight - rLeft))
                                    {
                                        rRight = rLeft + textboxPdfWidth;
                                    }

                                    // cropped values
                                    rLeft = rLeft + _cropLeft;
                                    rRight = rRight + _cropLeft;

                                    // y moves by _cropBottom, matching the x shift by _cropLeft
                                    // just above, so the rectangle lands in full-page coordinates.
                                    rTop = rTop + _cropBottom;
                                    rBottom = rBottom + _cropBottom;

                                    // make the values to fit within pdf page
                                    if (rRight > selectedDocumentWidth)
                                    {
                                        rRight = selectedDocumentWidth;
                                    }

                                    // Only the upper edges are clamped to the page size. The
                                    // lower-left corner is limited only by the earlier clamp of
                                    // rTop at 0.
                                    if (rBottom > selectedDocumentHeight)
                                    {
                                        rBottom = selectedDocumentHeight;
                                    }

                                    // iText's Rectangle takes lower-left x, lower-left y,
                                    // upper-right x and upper-right y, which is why rTop comes
                                    // second here.
                                    newRect = new iTextSharp.text.Rectangle(rLeft, rTop, rRight, rBottom);
                                }
                                else if (selectedPageRotation == 90)
                                {
                                    rLeft = 0;
                                    rTop = 0;
                                    rRight = 0;
                                    rBottom = 0;

                                    rLeft = ((float)(txtBoxRect.Left * _pdfPageWidth) / ((float)curPageWidth));
                                    rRight = ((float)((txtBoxRect.Left + txtBoxRect.Right) * _pdfPageWidth) / (float)curPageWidth);
                                    // On a 90-degree page the screen y is not flipped. rTop is
                                    // Bottom + Top scaled and rBottom is Bottom scaled, so rTop is
                                    // the larger value, while x uses the same scaling as the
                                    // unrotated case.
                                    rTop = ((float)((txtBoxRect.Bottom + txtBoxRect.Top) * _pdfPageHeight) / (float)curPageHeight);
                                    rBottom = ((float)(txtBoxRect.Bottom * _pdfPageHeight) / (float)curPageHeight);

                                    float textboxPdfHeight1 = (float)((float)textBoxSize.Height * _pdfPageHeight / (float)curPageHeight);
                                    float textboxPdfWidth1 = (float)((float)textBoxSize.Width * _pdfPageWidth / (float)curPageWidth);

                                    // A text taller than rTop - rBottom raises rTop by the whole
                                    // text height. A wider text adds its width to rRight itself,
                                    // so the box grows by the full text width.
                                    if (textboxPdfHeight1 > (rTop - rBottom))
                                    {
                                        rTop = rTop + textboxPdfHeight1;
                                    }

                                    if (textboxPdfWidth1 > (rRight - rLeft))
                                    {
                                        rRight = rRight + textboxPdfWidth1;
                                    }

                                    // cropped values
                                    rLeft = rLeft + _cropLeft;
                                    rRight = rRight + _cropLeft;

                                    // y is shifted by pdfYOffset instead of _cropBottom, and only
                                    // rRight and rTop are clamped.
                                    rTop = rTop + pdfYOffset;
                                    rBottom = rBottom + pdfYOffset;

                                    // make the values to fit within pdf page
                                    if (rRight > selectedDocumentWidth)
                                    {
                                        rRight = selectedDocumentWidth;
                                    }

                                    if (rTop > selectedDocumentHeight)
                                    {
                                        rTop = selectedDocumentHeight;
                                    }

                                    // The axes are swapped for the rotated page. The y values
                                    // rBottom..rTop become the x range and the x values
                                    // rLeft..rRight become the y range, in lower-left/upper-right
                                    // order.
                                    newRect = new iTextSharp.text.Rectangle(rBottom, rLeft, rTop, rRight);
                                }
                                else if (selectedPageRotation == 180)
                                {
                                    rLeft = 0;
                                    rTop = 0;
                                    rRight = 0;
                                    rBottom = 0;

                                    // At 180 degrees x is mirrored against _innerpic.Width with
                                    // one extra pixel, so rLeft is the larger x. Width 1224, Left
                                    // 100, Right 50 and a 0.5 scale give rLeft (1125 * 0.5) =
                                    // 562.5 and rRight (1075 * 0.5) = 537.5.
                                    rLeft = ((float)((_innerpic.Width - txtBoxRect.Left + 1f) * _pdfPageWidth) / ((float)curPageWidth));
                                    rRight = ((float)((_innerpic.Width - (txtBoxRect.Left + txtBoxRect.Right) + 1f) * _pdfPageWidth) / (float)curPageWidth);
                                    rTop = ((float)((txtBoxRect.Bottom + txtBoxRect.Top) * _pdfPageHeight) / (float)curPageHeight);
                                    rBottom = ((float)(txtBoxRect.Bottom * _pdfPageHeight) / (float)curPageHeight);

                                    float textboxPdfHeight1 = (float)((float)textBoxSize.Height * _pdfPageHeight / (float)curPageHeight);
                                    float textboxPdfWidth1 = (float)((float)textBoxSize.Width * _pdfPageWidth / (float)curPageWidth);

                                    if ((textboxPdfHeight1) > (rTop - rBottom))
                                    {
                                        rTop = rTop + (textboxPdfHeight1);
                                    }

                                    // Because rLeft is the larger value here, the available width
                                    // is rLeft - rRight, and a wider text pushes rRight down by
                                    // the full text width.
                                    if (textboxPdfWidth1 > (rLeft - rRight))
                                    {
                                        rRight = rRight - textboxPdfWidth1;
                                    }

                                    // cropped values: x counts back from the right edge of the crop box
                                    rLeft = rLeft + _cropRight;
                                    rRight = rRight + _cropRight;

                                    // y is shifted by pdfYOffset, and afterwards only rLeft and
                                    // rTop, the upper edges, are clamped to the page.
                                    rBottom = rBottom + pdfYOffset;
                                    rTop = rTop + pdfYOffset;

                                    if (rLeft > selectedDocumentWidth)
                                    {
                                        rLeft = selectedDocumentWidth;
                                    }

                                    if (rTop > selectedDocumentHeight)
                                    {
                                        rTop = selectedDocumentHeight;
                                    }

                                    // rRight and rBottom form the lower-left corner and rLeft and
                                    // rTop the upper-right, matching the mirrored x.
                                    newRect = new iTextSharp.text.Rectangle(rRight, rBottom, rLeft, rTop);
                                }
                                else if (selectedPageRotation == 270)
                                {
                                    rLeft = 0;
                                    rTop = 0;
                                    rRight = 0;
                                    rBottom = 0;

                                    // At 270 degrees x is mirrored against _innerpic.Width without
                                    // the extra pixel used at 180, and y is flipped against
                                    // _innerpic.Height as in the unrotated case, so rLeft > rRight
                                    // and rBottom > rTop.
                                    rLeft = ((float)((_innerpic.Width - txtBoxRect.Left) * _pdfPageWidth) / ((float)curPageWidth));
                                    rRight = ((float)((_innerpic.Width - (txtBoxRect.Left + txtBoxRect.Right)) * _pdfPageWidth) / (float)curPageWidth);
                                    rTop = ((float)((_innerpic.Height - (txtBoxRect.Bottom + txtBoxRect.Top)) * _pdfPageHeight) / (float)curPageHeight);
                                    rBottom = ((float)((_innerpic.Height - txtBoxRect.Bottom) * _pdfPageHeight) / (float)curPageHeight);

                                    float textboxPdfHeight1 = (float)((float)textBoxSize.Height * _pdfPageHeight / (float)curPageHeight);
                                    float textboxPdfWidth1 = (float)((float)textBoxSize.Width * _pdfPageWidth / (float)curPageWidth);

                                    // Growth follows the mirrored edges. A taller text lowers rTop
                                    // by its height and a wider one lowers rRight by its width,
                                    // with no clamp at 0 in this branch.
                                    if ((textboxPdfHeight1) > (rBottom - rTop))
                                    {
                                        rTop = rTop - textboxPdfHeight1;
                                    }

                                    if (textboxPdfWidth1 > (rLeft - rRight))
                                    {
                                        rRight = rRight - textboxPdfWidth1;
                                    }

                                    // cropped values
                                    rLeft = rLeft + _cropRight;
                                    rRight = rRight + _cropRight;

                                    // y moves by _cropBottom after x moved by _cropRight. Then the
                                    // upper edges rBottom and rLeft are clamped to the page.
                                    rTop = rTop + _cropBottom;
                                    rBottom = rBottom + _cropBottom;

                                    // make the values to fit within pdf page
                                    if (rBottom > selectedDocumentHeight)
                                    {
                                        rBottom = selectedDocumentHeight;
                                    }

                                    if (rLeft > selectedDocumentWidth)
                                    {
                                        rLeft = selectedDocumentWidth;
                                    }

                                    // Axes are swapped again: rTop..rBottom becomes the x range
                                    // and rRight..rLeft the y range.
                                    newRect = new iTextSharp.text.Rectangle(rTop, rRight, rBottom, rLeft);
                                }

                                // The new /Rect replaces the old one, and the appearance stream
                                // below is sized and positioned from the same newRect.
                                annot.Put(iTextSharp.text.pdf.PdfName.RECT, new iTextSharp.text.pdf.PdfRectangle(newRect));
                                #region "RC formatting"
                                // & is escaped first so the entities added by the next two
                                // replacements are not escaped again, e.g. "a<b & c" becomes
                                // "a&lt;b &amp; c". CRLF becomes the XML character reference for
                                // CR, which the next step uses as the line separator.
                                content = content.Replace("&", "&amp;");
                                content = content.Replace("<", "&lt;");
                                content = content.Replace(">", "&gt;");
                                content = content.Replace("\r\n", "&#13;");

                                // When the annotation already has /RC, its header up to the first
                                // <p is kept and only the paragraphs are replaced, so the existing
                                // body style survives. Without /RC, a full XHTML body is generated
                                // from the font values resolved above.
                                iTextSharp.text.pdf.PdfString annotRCVal = (iTextSharp.text.pdf.PdfString)(annot.Get(iTextSharp.text.pdf.PdfName.RC));
                                string rcVal = string.Empty;
                                if (annotRCVal != null)
                                {
                                    if (content.Contains("&#13;"))
                                    {
                                        // Each line becomes its own paragraph with a span naming
                                        // the font, and every paragraph, the last included, ends
                                        // with the CR reference. "one\r\ntwo" therefore yields two
                                        // paragraphs.
                                        string[] conts = content.Split(new string[] { "&#13;" }, StringSplitOptions.None);
                                        if (conts.Length > 0)
                                        {
                                            content = string.Empty;
                                            for (int tab = 0; tab < conts.Length; tab++)
                                            {
                                                content = content + "<p dir=\"ltr\"><span style=\" font-family:" + fontName + "\">" + conts[tab] + "&#13;</span></p>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        content = "<p dir=\"ltr\"><span style=\"font-family:" + fontName + "\">" + content + "</span></p>";
                                    }

                                    rcVal = annotRCVal.ToUnicodeString();
                                    // If the stored /RC has no "<p", IndexOf returns -1, Substring
                                    // throws, and the outer catch reports the error and returns
                                    // false. The rebuilt value closes with </body>, so anything
                                    // after the old paragraphs is dropped.
                                    string rcUnicodeString = rcVal.Substring(0, rcVal.IndexOf("<p"));
                                    rcVal = string.Empty;
                                    rcVal = rcUnicodeString + content + "</body>";
                                }
                                else
                                {
                                    if (content.Contains("&#13;"))
                                    {
                                        string[] conts = content.Split(new string[] { "&#13;" }, StringSplitOptions.None);
                                        if (conts.Length > 0)
                                        {
                                            content = string.Empty;
                                            for (int tab = 0; tab < conts.Length; tab++)
                                            {
                                                // Without an existing /RC, the paragraphs carry no
                                                // span, because the font is given once in the body
                                                // style instead.
                                                content = content + "<p dir=\"ltr\">" + conts[tab] + "&#13;</p>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        content = "<p dir=\"ltr\">" + content + "</p>";
                                    }
                                    // The body style combines the optional underline token, the
                                    // size in pt, the colour after '#', the weight from
                                    // fontStyleNormal and the style from fontStyleWeb. With
                                    // /DS-derived values, weight and style are left empty.
                                    rcVal = "<?xml version=\"1.0\"?><body xmlns='http://www.w3.org/1999/xhtml' xmlns:xfa='http://www.xfa.org/schema/xfa-data/1.0/' xfa:APIVersion='Acrobat:8.0.0' xfa:spec='2.0.2' style=\"" + fontStyleToken + "font-size:" + fontsize + "pt;text-align:left;color:#" + fontColor + ";font-weight:" + fontStyleNormal + ";font-style:" + fontStyleWeb + ";font-stretch:normal;font-family:" + fontName + ";\">" + content + "</body>";
                                }
                                // /RC is stored as UTF-16 big-endian text, like /Contents.
                                annot.Put(iTextSharp.text.pdf.PdfName.RC, new iTextSharp.text.pdf.PdfString(rcVal.ToString(), "UnicodeBig"));
                                #endregion

                                // AP 

                                System.Drawing.Color fColor = System.Drawing.ColorTranslator.FromHtml("#" + fontColor);
                                // The colour string must be something ColorTranslator.FromHtml
                                // accepts once '#' is added. The appearance is a form XObject
                                // created through the stamper's writer with the width and height
                                // of newRect.
                                iTextSharp.text.pdf.PdfAppearance blu = iTextSharp.text.pdf.PdfAppearance.CreateAppearance(_stamper.Writer, newRect.Width, newRect.Height);
                                blu.SaveState();
                                // The rectangle path followed by Clip and NewPath makes newRect
                                // the clipping area for the text without painting an outline.
                                blu.Rectangle(newRect);

                                // All four rotation branches set the same bounding box and matrix.
                                // The box is given in page coordinates, and the matrix translates
                                // by -Left and -Bottom so its lower-left corner maps to the form
                                // origin.
                                if (selectedPageRotation == 0)
                                {
                                    blu.BoundingBox = newRect;
                                    blu.SetMatrix(1, 0, 0, 1, -newRect.Left, -newRect.Bottom);
                                }
                                else if (selectedPageRotation == 90)
                                {
                                    blu.BoundingBox = newRect;
                                    blu.SetMatrix(1, 0, 0, 1, -newRect.Left, -newRect.Bottom);
                                }
                                else if (selectedPageRotation == 180)
                                {
                                    blu.BoundingBox = newRect;
                                    blu.SetMatrix(1, 0, 0, 1, -newRect.Left, -newRect.Bottom);
                                }
                                else if (selectedPageRotation == 270)
                                {
                                    blu.BoundingBox = newRect;
                                    blu.SetMatrix(1, 0, 0, 1, -newRect.Left, -newRect.Bottom);
                                }

                                blu.Clip();
                                blu.NewPath();
                                blu.BeginText();
                                // The font size is parsed with _ixsaLiaCulture here and at every
                                // line step. fontStyle adds the iText bold/italic flags, and
                                // fColor is used for the text fill.
                                iTextSharp.text.Font fontNew = FontFactory.GetFont(fontName, float.Parse(fontsize, _ixsaLiaCulture), fontStyle, new iTextSharp.text.BaseColor(fColor));
                                // GetCalculatedBaseFont(false) provides the BaseFont that
                                // SetFontAndSize needs.
                                BaseFont bfDynamic = fontNew.GetCalculatedBaseFont(false);
                                blu.SetFontAndSize(bfDynamic, float.Parse(fontsize, _ixsaLiaCulture));
                                blu.SetColorFill(new iTextSharp.text.BaseColor(fColor));

                                // Per rotation, ConcatCTM turns the drawing by 0, 90, 180 or 270
                                // degrees. Each CR-separated line of newContent gets its own
                                // baseline, and the line step is exactly the font size.
                                if (selectedPageRotation == 0)
                                {
                                    blu.ConcatCTM(1, 0, 0, 1, 0, 0);
                                    string[] conts = newContent.Split('\r');
                                    for (int tab = 0; tab < conts.Length; tab++)
                                    {
                                        if (tab == 0)
                                        {
                                            // The first MoveText places the baseline 2 units in
                                            // from the left and one font size below the top. Top
                                            // 700 and size 12 give y 688, and each later relative
                                            // move goes 12 lower (676, 664).
                                            blu.MoveText(newRect.Left + 2, newRect.Top - (float.Parse(fontsize, _ixsaLiaCulture)));
                                            blu.ShowText(conts[tab]);
                                        }
                                        else
                                        {
                                            blu.MoveText(0, -(float.Parse(fontsize, _ixsaLiaCulture)));
                                            blu.ShowText(conts[tab]);
                                        }
                                    }
                                }
                                else if (selectedPageRotation == 90)
                                {
                                    blu.ConcatCTM(0, 1, -1, 0, 0, 0);
                                    string[] conts = newContent.Split('\r');
                                    for (int tab = 0; tab < conts.Length; tab++)
                                    {
                                        if (tab == 0)
                                        {
                                            // With matrix (0,1,-1,0) a point (x, y) is drawn at
                                            // (-y, x). The first baseline lands at x =
                                            // newRect.Left + size and y = newRect.Bottom + 2, and
                                            // each (0, -size) step moves the next line right by
                                            // one font size.
                                            blu.MoveText(newRect.Bottom + 2, -(newRect.Left + float.Parse(fontsize, _ixsaLiaCulture)));
                                            blu.ShowText(conts[tab]);
                                        }
                                        else
                                        {
                                            blu.MoveText(0, -(float.Parse(fontsize, _ixsaLiaCulture)));
                                            blu.ShowText(conts[tab]);
                                        }
                                    }
                                }
                                else if (selectedPageRotation == 180)
                                {
                                    blu.ConcatCTM(-1, 0, 0, -1, 0, 0);
                                    string[] conts = newContent.Split('\r');
                                    for (int tab = 0; tab < conts.Length; tab++)
                                    {
                                        if (tab == 0)
                                        {
                                            // The half-turn draws (x, y) at (-x, -y). The first
                                            // baseline goes to x = newRect.Right - 2 and y =
                                            // newRect.Bottom + size, and each further line moves
                                            // up by one font size.
                                            blu.MoveText(-(newRect.Right - 2), -(newRect.Bottom + float.Parse(fontsize, _ixsaLiaCulture)));
                                            blu.ShowText(conts[tab]);
                                        }
                                        else
                                        {
                                            blu.MoveText(0, -float.Parse(fontsize, _ixsaLiaCulture));
                                            blu.ShowText(conts[tab]);
                                        }
                                    }
                                }
                                else if (selectedPageRotation == 270)
                                {
                                    blu.ConcatCTM(0, -1, 1, 0, 0, 0);
                                    string[] conts = newContent.Split('\r');
                                    for (int tab = 0; tab < conts.Length; tab++)
                                    {
                                        if (tab == 0)
                                        {
                                            // With (0,-1,1,0) a point (x, y) is drawn at (y, -x).
                                            // The first baseline lands at x = newRect.Right - size
                                            // and y = newRect.Top - 2, and each further line moves
                                            // left by one font size.
                                            blu.MoveText(-(newRect.Top - 2), newRect.Right - float.Parse(fontsize, _ixsaLiaCulture));
                                            blu.ShowText(conts[tab]);
                                        }
                                        else
                                        {
                                            blu.MoveText(0, -float.Parse(fontsize, _ixsaLiaCulture));
                                            blu.ShowText(conts[tab]);
                                        }
                                    }
                                }

                                // EndText and RestoreState close the text object and the SaveState
                                // opened at the start, so the graphics state stays balanced.
                                blu.EndText();
                                blu.RestoreState();

                                // An existing /AP dictionary is reused, so other appearance
                                // entries in it are kept. Only /N, the normal appearance, is
                                // pointed at the new form.
                                iTextSharp.text.pdf.PdfDictionary apDict = (iTextSharp.text.pdf.PdfDictionary)(annot.Get(iTextSharp.text.pdf.PdfName.AP));
                                if (apDict == null)
                                {
                                    apDict = new iTextSharp.text.pdf.PdfDictionary();
                                }
                                apDict.Put(iTextSharp.text.pdf.PdfName.N, blu.IndirectReference);
                                annot.Put(iTextSharp.text.pdf.PdfName.AP, apDict);

                                // Stops after the first matching annotation.
                                break;
                            }
                        }
                    }

                    // After a fixed half-second pause, the stamper is closed, which finishes
                    // writing the edited PDF into _memoryStream. The reader is closed next, and
                    // only then are the bytes copied out; MemoryStream.ToArray still works after
                    // the stream is closed.
                    System.Threading.Thread.Sleep(500);
                    if (_stamper != null)
                    {
                        _stamper.Close();
                    }
                    if (_reader != null)
                    {
                        _reader.Close();
                    }
                    // The original file is overwritten in place. If the write fails, the outer
                    // catch reports it and false is returned.
                    System.IO.File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                }

                // After a successful rewrite, the current page number is reset to 1.
                _currentPageNumber = 1;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including those that already closed the stamper and reader.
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

        /// <summary>
        /// Makes check boxes that share a group key behave like radio buttons and copies the
        /// clicked state onto boxes with the same field name. In each Tag, the text before the
        /// first ';' is the field name and the text after the last ';' is the group key. With tags
        /// "OptA;...;Grp" and "OptB;...;Grp", checking OptA checks all OptA boxes and clears OptB
        /// ones; boxes with other group keys are untouched.
        /// </summary>
        private void CheckBoxClicked(System.Windows.Forms.CheckBox cb)
        {
            try
            {
                string formFieldNameWithSubfield = cb.Tag.ToString().Substring(cb.Tag.ToString().LastIndexOf(';') + 1);
                // A Tag without ';' makes IndexOf return -1 and Substring(0, -1) throw, and a null
                // Tag throws on ToString. Both end in the catch and its message box.
                string fieldName = cb.Tag.ToString().Substring(0, cb.Tag.ToString().IndexOf(';'));

                // All controls of _innerpic are scanned, and cb is among them, so it passes the
                // same-field test and gets its CheckState set to match its Checked value.
                for (int index = 0; index < _innerpic.Controls.Count; index++)
                {
                    if (_innerpic.Controls[index] is CheckBox)
                    {
                        CheckBox checkBox = (CheckBox)_innerpic.Controls[index];
                        string existingFormFieldWithSubField = checkBox.Tag.ToString().Substring(checkBox.Tag.ToString().LastIndexOf(';') + 1);
                        string existingFieldName = checkBox.Tag.ToString().Substring(0, checkBox.Tag.ToString().IndexOf(';'));

                        if (formFieldNameWithSubfield == existingFormFieldWithSubField)
                        {
                            if (fieldName == existingFieldName)
                            {
                                checkBox.Checked = cb.Checked;
                                if (cb.Checked)
                                {
                                    cb.CheckState = CheckState.Checked;
                                }
                                else
                                {
                                    cb.CheckState = CheckState.Unchecked;
                                }
                            }
                            else
                            {
                                // Any checked box of a different field in the same group is
                                // cleared, whether cb was just checked or unchecked.
                                if (checkBox.Checked)
                                {
                                    checkBox.Checked = false;
                                    checkBox.CheckState = CheckState.Unchecked;
                                }
                            }
                        }
                    }
                }

                // SetCurrentScrollPosition is called only while _chkBoxDirty is set.
                if (_chkBoxDirty)
                {
                    SetCurrentScrollPosition();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a malformed Tag on another check box, is shown to the
                // user. Boxes already updated earlier in the loop keep their new state.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    #endregion
}
