/*
 * Runs one interactive signing of a PDF signature field. It reads preferences and certificate
 * settings from the registry, loads _pdfFile from disk, and sizes a capture dialog from the
 * field's dimensions. It then signs with a PFX certificate and overwrites the file with the signed
 * bytes. fieldExist chooses the path: an existing field is signed directly, while otherwise a
 * field is first placed from the user-drawn rectangle on the selected page and then signed. Both
 * paths share the form's fields (_pdfDocument, _pdfFile, _mutipleFactor, _stamper, _reader). Each
 * closes _pdfDocument and returns false on any cancel or failure, and the finally block closes the
 * iTextSharp stamper and reader on every exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using ceTe.DynamicPDF.Rasterizer;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Linq;
using System.Management;
using Topaz.MultiPlatformSDK.Embed.PDFDocuments;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Security.Authentication;
using log4net;
using log4net.Config;
using System.Xml.XPath;

namespace SignTool
{
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only after the signed bytes have been written back to _pdfFile. A cancelled
        /// or empty capture returns false silently, and every other failure shows a message box
        /// first. signFldName names the field both when it already exists and when it is created
        /// here. When fieldExist is false, the rectangle _X1, _Y1, _X2, _Y2 and the page selected
        /// in hToolcmbNavigation define the new field.
        /// </summary>
        private bool SignField(string signFldName, bool fieldExist)
        {
            // The outer try covers the registry reads and conversions, the PdfReader construction
            // and the file reads outside the inner try blocks. Anything thrown there lands in the
            // final catch, and the finally block still closes the stamper and reader.
            try
            {

              

                // Runs before any step below reads _pdfFile, so both branches load the file from
                // disk only after this call has returned.
                SaveAllFormFields();
                string signData = string.Empty;
                string certPasswordDecrypted = string.Empty;
                string signFirstName = string.Empty;
                string signLastName = string.Empty;
                string signEmail = string.Empty;
                string pageNumber = string.Empty;
                string signName = string.Empty;
               
                _isSigning = true;
                _innerpic.Cursor = Cursors.WaitCursor;
                UpdateRegistry updReg = new UpdateRegistry();
                Dictionary<string, object> registryValues = updReg.GetRegistryValues();
                string affirmationText = string.Empty;
                string encryptedCertPassword = string.Empty;
                string inkThickness = string.Empty;
                // Registry values are cast or converted directly. A missing key throws
                // KeyNotFoundException, and a non-numeric flag or size throws FormatException.
                // Both end in the outer catch with the completion-error message.
                string signaturePosition = (string)registryValues["SignaturePosition"];
                string signaturePositionFontSize = (string)registryValues["SignaturePositionFontSize"];
                // Boolean preferences are stored as numbers: Convert.ToInt32 followed by
                // Convert.ToBoolean maps 0 to false and any other number to true, so "1" and "2"
                // both give true.
                _signMaxEnlargeFactor = Convert.ToBoolean(Convert.ToInt32(registryValues["MaximumEnlargementFactor"]));
                string maximumEnlargementFactorValue = (string)registryValues["MaximumEnlargementFactorValue"];
                // The ink colour is stored as hex digits without the leading '#', which is added
                // here so ColorTranslator.FromHtml reads it as an HTML colour; for example
                // "FF0000" becomes "#FF0000", pure red.
                Color InkColor = ColorTranslator.FromHtml("#" + registryValues["InkColor"]);
                _signTransparency = Convert.ToBoolean(Convert.ToInt32(registryValues["SignatureTransparency"]));
                inkThickness = (string)registryValues["InkThickness"];
                string minSignaturePoints = (string)registryValues["MinSignaturePoints"];
                string datePrefix = (string)registryValues["DatePrefix"];
                string dateTimeFormat = (string)registryValues["DateTimeFormat"];
                string _certPath = (string)registryValues["CertPath"];
                if (log.IsDebugEnabled)
                {
                    log.Debug("PFX Path :signField:" + _certPath);
                }
                // An empty certificate path stops the call before any document is opened or any
                // dialog shown, because both branches read the PFX from this path to sign.
                if (_certPath == string.Empty)
                {
                    MessageBox.Show(SignTool.ResourceSigner.Main_MSG_CERT_ConfigurationError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                string certPassword = (string)registryValues["CertPassword"];
                // The stored password is decrypted only when the registry holds one. Otherwise
                // certPasswordDecrypted stays empty, and that empty string is what the certificate
                // store receives later.
                if (certPassword != null)
                {
                    certPasswordDecrypted = updReg.DecryptData(certPassword, true);
                }
                _sign = false;
                GetDefaultSignerInfo();
                // Existing-field path: reopen the file, size the capture dialog from the stored
                // field size _signFldWidth × _signFldHeight, sign the named field and overwrite
                // the file.
                if (fieldExist)
                {
                    signData = string.Empty;
                    byte[] pdfData = null;

                    try
                    {
                        // Any document already loaded is closed first, so the instance built below
                        // reflects the current bytes of _pdfFile on disk.
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        byte[] fileBuffer = File.ReadAllBytes(_pdfFile);
                        // Files protected with an open password are loaded with _openPwd; the
                        // plain constructor is used only when _secureWithOpenPwd is false.
                        if (_secureWithOpenPwd)
                        {
                            _pdfDocument = new PDFDocument(fileBuffer, _openPwd);
                        }
                        else
                        {
                            _pdfDocument = new PDFDocument(fileBuffer);
                        }

                        // PDFSign wraps the freshly loaded document. Its Appearance, Signature and
                        // Store settings are filled in below, and Sign is called only after all of
                        // them are set.
                        PDFSign pdfSigner = new PDFSign(_pdfDocument);
                        // Convert.ToInt32 throws FormatException for a font size such as "10.5",
                        // which the catch below reports as a processing error.
                        pdfSigner.FontSize = Convert.ToInt32(signaturePositionFontSize);
                        //add signer name to the bottom of the image
                        pdfSigner.Appearance.ShowSignerName = true;

                        // The field size in points is turned into screen pixels as points × DPI /
                        // 72, since a PDF point is 1/72 inch. For example, a 30-point-high field
                        // at 96 DPI is 30 × 96 / 72 = 40 px. If that falls under
                        // _signFldHeightLimit, or the width fails its limit the same way, the
                        // small-field mapping below is used.
                        if (_screenDPIY * _signFldHeight / 72 < _signFldHeightLimit || _screenDPIX * _signFldWidth / 72 < _signFldWidthLimit)
                        {
                            // In this small-field chain the Item4 ("None") setting is matched by
                            // the first test and gets SignatureWithSignerName, so even a small
                            // field shows the signer name. A preference that matches no item
                            // leaves SignatureImageOption unchanged.
                            if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None"
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item0) //"full details below the signature")
                            {
                                //add all the signature details under the signature image
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetails;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item1)//"full details on the left")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetailsLeft;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item2)//"name only")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item3)//"Reason only")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithText;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureOnly;
                            }
                        }
                        else
                        {
                            // For fields at or above both pixel limits, each preference maps to
                            // its own option, and Item4 gives SignatureOnly.
                            if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item0) //"full details below the signature")
                            {
                                //add all the signature details under the signature image
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetails;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item1)//"full details on the left")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetailsLeft;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item2)//"name only")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item3)//"Reason only")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithText;
                            }
                            else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                            {
                                pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureOnly;
                            }
                        }

                        // ActualWidth and ActualHeight start as the field size in points and end
                        // up as the pixel size handed to the capture dialog.
                        float ActualWidth = _signFldWidth;
                        float ActualHeight = _signFldHeight;
                        float _largeDim = 0;
                        //Our devices are limited to 500x500 image sizes, Max.
                        if (pdfSigner.Appearance.SignatureImageOption == SignatureAppearance.SignatureImageOptions.FullDetailsLeft)
                        {
                            if (ActualWidth > ActualHeight)
                            {
                                _largeDim = ActualWidth;
                                ActualWidth = ActualWidth / 2;

                            }
                            else
                            {
                                _largeDim = ActualHeight;
                                ActualHeight = ActualHeight / 2;

                            }
                        }
                        else if (pdfSigner.Appearance.SignatureImageOption == SignatureAppearance.SignatureImageOptions.SignatureWithText)
                        {
                            if (ActualWidth > (ActualHeight * 3))
                            {
                                _largeDim = ActualWidth;
                                ActualWidth = ActualWidth / 2;

                            }
                            else if (ActualWidth > 500)
                            {
                                _largeDim = ActualWidth;
                            }
                            else if (ActualHeight > 500)
                            {
                                _largeDim = ActualHeight;
                            }
                        }
                        else
                        {
                            // For every other option only a side over 500 points is recorded, with
                            // width tested first: a 600 × 100 field sets _largeDim to 600, while
                            // 300 × 100 leaves it at 0.
                            if (ActualWidth > 500)
                            {
                                _largeDim = ActualWidth;
                            }
                            else if (ActualHeight > 500)
                            {
                                _largeDim = ActualHeight;
                            }
                        }
                        // The multiplier is 2 when the recorded side exceeds 500 and 3 otherwise,
                        // and _mutipleFactor carries it to the capture dialog. A 600 × 100 field
                        // becomes 1200 × 200, and the halved 100 × 60 FullDetailsLeft case becomes
                        // 300 × 180. A side of exactly 500 counts as small, because every test is
                        // a strict greater-than.
                        if (_largeDim > 500)
                        {
                            ActualWidth = ActualWidth * 2;
                            ActualHeight = ActualHeight * 2;
                            _mutipleFactor = 2;
                        }
                        else
                        {
                            ActualWidth = ActualWidth * 3;
                            ActualHeight = ActualHeight * 3;
                            _mutipleFactor = 3;
                        }

                        // The capture pad is sized to 60% of the primary screen's bounds; for
                        // example, 1920 × 1080 gives 1152 × 648. This holds even though
                        // _ScreenNumber and _isPrimary are passed to the pad as well.
                        frmSignatureCapture CapturePad = new frmSignatureCapture();
                        int width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                        CapturePad.Width = (int)(width * .6);
                        CapturePad.Height = (int)(height * .6);
                        CapturePad.clrInk = InkColor;
                        // affirmationText is still the empty string it was given at the top of the
                        // method, since nothing in between assigns it.
                        CapturePad.strAffirmationText = (string)affirmationText;
                        // The int casts truncate the scaled float size: 100.5 × 3 = 301.5 becomes
                        // 301.
                        CapturePad.iImgWidth = (int)ActualWidth;
                        CapturePad.iImgHeight = (int)ActualHeight;
                        CapturePad.bTransparency = _signTransparency;
                        CapturePad.bMaxUpScaleFactorEnabled = _signMaxEnlargeFactor;
                        CapturePad._tabletDisplayName = _tabletDisplayName;
                        CapturePad._tabletDisplaySerialNumber = _tabletDisplaySerialNumber;
                        CapturePad._useTabletDisplay = _useTabletDisplay;
                        CapturePad._gemViewDeviceSupport = _GemviewSupport;
                        CapturePad._OnlyTopazDeviceSupport = _onlyTopazDeviceSupport;
                        // Ink thickness and the minimum point count are registry strings converted
                        // here; text that is not a whole number throws FormatException into the
                        // catch below.
                        CapturePad._inkThickness = Convert.ToInt32(inkThickness);
                        CapturePad._MinSignaturePoints = Convert.ToInt32(minSignaturePoints);
                        CapturePad._ScreenNumber = _ScreenNumber;
                        CapturePad._isPrimary = _isPrimary;
                        CapturePad._mutipleFactor = _mutipleFactor;

                        // float.Parse reads MaximumEnlargementFactorValue using the current
                        // culture's number format.
                        CapturePad.fMaxUpScaleFactor = float.Parse(maximumEnlargementFactorValue);
                        CapturePad._tabletPC = _tabletPC;

                        CapturePad._productMode = _productMode;
                        // ShowDialog blocks until the pad closes. Only Cancel is treated as an
                        // abort, so any other result goes on to read the captured data.
                        DialogResult ret = CapturePad.ShowDialog();

                        if (ret == DialogResult.Cancel)
                        {
                            WriteDebugLog("Signature Capture Cancelled");
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }

                            return false;
                        }

                        WriteDebugLog("invoking GetSignatureData");
                        signData = CapturePad.strSignData;
                        // A pad that closes without Cancel but returns no signature data is
                        // handled like a cancel: the document is closed and false is returned,
                        // with no message shown.
                        if (String.IsNullOrEmpty(signData))
                        {
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }

                            return false;
                        }
                           
                        signFirstName = CapturePad.sFirstName;
                        signLastName = CapturePad.sLastName;
                        signEmail = CapturePad.sEmail;
                        // The rendered signature image arrives as Base64 text. Trim drops
                        // surrounding whitespace before decoding, and malformed Base64 throws
                        // FormatException into the catch below. An empty string skips the image
                        // entirely and leaves Appearance.SignatureImage unset.
                        string ImgData = CapturePad.strSignImageData;

                        if (ImgData != string.Empty)
                        {
                            byte[] imageBytes = Convert.FromBase64String(ImgData.Trim());
                            System.Drawing.Image signatureImage = null;

                            // The stream is left open after Image.FromStream. GDI+ may need
                            // the source stream for the life of the image, so any change here
                            // should be tested with the rendered appearance.
                            Stream mstream = new MemoryStream(imageBytes);
                            signatureImage = System.Drawing.Image.FromStream(mstream);

                            pdfSigner.Appearance.SignatureImage = signatureImage;
                        }
                        signName = string.Empty;
                        // Each name part is trimmed only when it is non-empty. Trimming the joined
                        // signName removes the separator when one half is blank: "" and "Last"
                        // give " Last", which becomes "Last".
                        if (!string.IsNullOrEmpty(signFirstName))
                        {
                            signFirstName = signFirstName.Trim();
                        }
                        if (!string.IsNullOrEmpty(signLastName))
                        {
                            signLastName = signLastName.Trim();
                        }
                        signName = signFirstName + ' ' + signLastName;
                        signName = signName.Trim();

                        // Cached data for the invariant culture is cleared before that culture is
                        // used to format the signing date below.
                        CultureInfo.InvariantCulture.ClearCachedData();

                        WriteDebugLog("Proceeding to Sign the PDF with the generated signature");
                        pdfSigner.Appearance.EnablepDocAppearance = true;
                        // With the Item4 preference the signer name gets a trailing space. Every
                        // other preference uses first and last name joined by one space, without
                        // trimming.
                        if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                        {
                            pdfSigner.Signature.SignerName = signFirstName + ' ' + signLastName + ' ';
                        }
                        else
                        {
                            pdfSigner.Signature.SignerName = signFirstName + ' ' + signLastName;
                        }
                        pdfSigner.Signature.ContactInfo = signEmail;
                        // Reason combines whatever was entered: no name gives just the email, no
                        // email gives just the trimmed name, and both give "First Last, email".
                        // When everything is blank, Reason is the empty email string.
                        if ((signFirstName + ' ' + signLastName).Trim() == string.Empty)
                        {
                            pdfSigner.Signature.Reason = signEmail;
                        }
                        else if (signEmail == string.Empty)
                        {
                            pdfSigner.Signature.Reason = (signFirstName + ' ' + signLastName).Trim();
                        }
                        else
                        {
                            pdfSigner.Signature.Reason = (signFirstName + ' ' + signLastName).Trim() + ", " + signEmail;
                        }

                        // The prefix is prepended verbatim unless it equals the resource's
                        // no-prefix text. Local time is formatted with the invariant culture, so
                        // month and day names do not follow the user's language.
                        if (datePrefix != SignTool.ResourceSigner.Preferences_DatePrefix_No)
                        {
                            pdfSigner.Signature.SignDateTimeFormatted = datePrefix + DateTime.Now.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            pdfSigner.Signature.SignDateTimeFormatted = DateTime.Now.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        }

                        // The PFX is read from _certPath afresh for each signing and paired with
                        // the decrypted password. A missing file throws here and is reported by
                        // the catch below.
                        pdfSigner.Store.StoreType = StoreTypes.PFXFile;
                        pdfSigner.Store.PFXData = File.ReadAllBytes(_certPath);
                        pdfSigner.Store.Password = certPasswordDecrypted;

                        // The raw capture data from the pad goes into a custom dictionary item
                        // attached to the signature, so it is stored in the signed file alongside
                        // the visible image.
                        PDFSignDictionary pdfClass = new PDFSignDictionary();
                        pdfClass.Name = "TopazSignBlob";
                        pdfClass.AddItem("SignatureData", signData);
                        pdfSigner.AddCustomDictionary(pdfClass);

                        pdfData = null;
                        // Sign returns the signed document bytes, or null with the reason
                        // available only as text in ErrorMessage. signData is cleared as soon as
                        // Sign returns.
                        pdfData = pdfSigner.Sign(signFldName);
                        signData = string.Empty;
                        if (pdfData == null)
                        {
                            // Failures are told apart by substring match on ErrorMessage. The
                            // append-mode recovery text and any unrecognised error get the
                            // unexpected-error message, and an out-of-memory text gets the
                            // document-size message. Only the unrecognised case is written to the
                            // debug log.
                            if (pdfSigner.ErrorMessage.Contains("Append mode requires a document without errors even if recovery was possible."))
                            {
                                MessageBox.Show(SignTool.ResourceSigner.Main_MSG_UnexpectedError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (pdfSigner.ErrorMessage.Contains("System.OutOfMemoryException"))
                            {
                                MessageBox.Show(SignTool.ResourceSigner.Main_MSG_PDFDocument_SizeError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("pDoc Signer: SignField :" + DateTime.Now.ToString() + ":" + pdfSigner.ErrorMessage);
                                }
                                MessageBox.Show(SignTool.ResourceSigner.Main_MSG_UnexpectedError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }
                            return false;
                        }
                    }
                    catch (Exception pdfEx)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("pDocSigner : SignField : An error occured during processing of the request. Error is " + pdfEx.Message);
                        }
                        if (pdfEx.Message.Contains("System.OutOfMemoryException"))
                        {
                            MessageBox.Show(SignTool.ResourceSigner.Main_MSG_PDFDocument_SizeError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(SignTool.ResourceSigner.Main_MSG_Request_ProcessError + " " + pdfEx.Message, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        signData = string.Empty;
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }

                    // Writing the result is a separate step with its own message, so a failure
                    // here is reported as an inability to update the signature rather than as a
                    // signing error.
                    try
                    {
                        _innerpic.Cursor = Cursors.Default;
                        // With the signature panel shown, the write is delayed by 500 ms. Forcing
                        // a collection and waiting for finalizers lets unreferenced objects run
                        // their finalizers before the file is overwritten.
                        if (_signPanel)
                        {
                            Thread.Sleep(500);
                        }
                        if (File.Exists(_pdfFile))
                        {
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                        }
                        // WriteAllBytes replaces the whole content of _pdfFile with the signed
                        // bytes returned by Sign.
                        File.WriteAllBytes(_pdfFile, pdfData);
                    }
                    catch
                    {
                        MessageBox.Show(SignTool.ResourceSigner.Main_MSG_Unable_UpdateSignature, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        signData = string.Empty;
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }
                    if (_pdfDocument != null)
                    {
                        _pdfDocument.Close();
                    }

                    // _isDocumentSigned is set only after the signed bytes were written
                    // successfully.
                    _isDocumentSigned = true;
                    SetCursorPosition();

                    // When the sidebar list is on, the signature panel is redrawn and its tab
                    // highlighted. If the attachments panel is showing instead, its attach button
                    // is disabled now that the document carries a signature.
                    if (_signList)
                    {
                        if (_signPanel)
                        {
                            DrawSignaturePanel();
                            vToolAttachments.BackColor = Color.FromKnownColor(KnownColor.Control);
                            vToolSignatureFields.BackColor = Color.White;
                        }
                        else if (_attachPanel)
                        {
                            if (_btnAttach != null)
                            {
                                _btnAttach.Enabled = false;
                            }
                        }
                    }


                }
                else
                {
                    // New-field path. It works on copies of the drawn rectangle so that _X1
                    // through _Y2 keep their values. The copies are shifted by the crop box and
                    // clamped to the page before the field is placed and signed.
                    float tmpX1 = _X1;
                    float tmpX2 = _X2;
                    float tmpY1 = _Y1;
                    float tmpY2 = _Y2;

                    pageNumber = string.Empty;

                    // The reader and stamper live in fields so that the finally block can close
                    // them on any exit, including an exception thrown before their explicit Close
                    // calls.
                    _reader = null;
                    if (_secureWithOpenPwd)
                    {
                        // iTextSharp takes the password as bytes, produced here by _encoding. A
                        // wrong password or an unreadable file throws from this constructor and
                        // lands in the outer catch.
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    }
                    else
                    {
                        _reader = new PdfReader(_pdfFile);
                    }
                    _memoryStream = null;
                    _memoryStream = new MemoryStream();
                    // Combo box indexes start at 0 while PDF pages are numbered from 1, hence the
                    // + 1.
                    _reader.GetPageRotation(hToolcmbNavigation.SelectedIndex + 1);
                    _stamper = null;
                    try
                    {
                        // The '\0' keeps the file's PDF version, and true opens the stamper in
                        // append mode, which writes changes as an incremental update into
                        // _memoryStream. A DocumentException gets the read-error message; anything
                        // else gets the completion error with its text.
                        _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                    }
                    catch (iTextSharp.text.DocumentException)
                    {
                        MessageBox.Show(SignTool.ResourceSigner.Common_MSG_Signer_DocumentReadError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(SignTool.ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }
                    // The signature form field is created against the stamper's writer, the same
                    // stamper that adds it as an annotation further down.
                    PdfFormField signature = PdfFormField.CreateSignature(_stamper.Writer);
                    // The page number is the selected item's text. int.Parse throws
                    // FormatException for non-numeric text, which falls through to the outer
                    // catch.
                    pageNumber = hToolcmbNavigation.SelectedItem.ToString();
                    // GetPageSizeWithRotation reports width and height swapped for pages rotated
                    // by 90 or 270 degrees, so _pageWidth and _pageHeight describe the page as
                    // displayed. The rotation itself is kept for the field's appearance.
                    iTextSharp.text.Rectangle pageSizeModified = _reader.GetPageSizeWithRotation(int.Parse(pageNumber));
                    int pageRotation = _reader.GetPageRotation(int.Parse(pageNumber));
                    float _pageHeight = pageSizeModified.Top - pageSizeModified.Bottom;
                    float _pageWidth = pageSizeModified.Right - pageSizeModified.Left;

                    // X is shifted by the crop box's left edge, and Y by the gap between the page
                    // height and the crop top. For example, a 792-high page with _CropTop 742 adds
                    // 50, so a drawn Y of 100 becomes 150.
                    tmpX1 = tmpX1 + _cropLeft;
                    tmpX2 = tmpX2 + _cropLeft;
                    tmpY1 = tmpY1 + (_pageHeight - _CropTop);
                    tmpY2 = tmpY2 + (_pageHeight - _CropTop);
                    // Only the far corner is clamped: X2 to the page width and Y2 to the page
                    // height. For example, an X2 of 640 on a 612-wide page becomes 612, while X1
                    // and Y1 are left as they are.
                    if (tmpX2 > _pageWidth)
                    {
                        tmpX2 = _pageWidth;
                    }

                    if (tmpY2 > _pageHeight)
                    {
                        tmpY2 = _pageHeight;
                    }

                    iTextSharp.text.Rectangle fieldRectModified = null;
                    // PDF rectangles measure Y upward from the bottom edge, so each Y is
                    // subtracted from the page height. On a 792-high page, tmpY1 150 and tmpY2 210
                    // become 642 and 582.
                    fieldRectModified = new iTextSharp.text.Rectangle((float)tmpX1, (_pageHeight - tmpY1), (float)tmpX2, (_pageHeight - tmpY2));
                    // HIGHLIGHT_INVERT sets how the widget highlights when clicked, and
                    // FLAGS_PRINT makes the widget appear in print. The rotation entry set just
                    // below matches the page rotation, so the field's appearance turns with the
                    // page.
                    signature.SetWidget(fieldRectModified, PdfAnnotation.HIGHLIGHT_INVERT);
                    signature.Flags = PdfAnnotation.FLAGS_PRINT;
                    // Gives the field its default appearance (DA) entry, stored as a UnicodeBig
                    // string.
                    signature.Put(PdfName.DA, new PdfString("/Helv 0 Tf 0 g", "UnicodeBig"));
                    ((PdfAnnotation)signature).MKRotation = pageRotation;
                    // The field name and page bind the annotation to signFldName on the selected
                    // page, and AddAnnotation places it on that same page number.
                    signature.FieldName = signFldName;
                    ((PdfAnnotation)signature).Page = int.Parse(pageNumber);
                    _stamper.AddAnnotation((PdfAnnotation)signature, int.Parse(pageNumber));
                    Thread.Sleep(500);
                    if (_stamper != null)
                    {
                        _stamper.Close();
                    }

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    _memoryStream.Dispose();
                    Thread.Sleep(500);

                    signData = string.Empty;
                    if (_pdfDocument != null)
                    {
                        _pdfDocument.Close();
                    }

                    // The document for signing is built from _pdfFile on disk, opened with the
                    // open password when one is set.
                    byte[] fileBufferNew = File.ReadAllBytes(_pdfFile);
                    if (_secureWithOpenPwd)
                    {
                        _pdfDocument = new PDFDocument(fileBufferNew, _openPwd);
                    }
                    else
                    {
                        _pdfDocument = new PDFDocument(fileBufferNew);
                    }

                    PDFSign pdfSigner = new PDFSign(_pdfDocument);
                    // Same font-size preference as in the existing-field path; a non-numeric value
                    // throws here, outside the inner try, and ends in the outer catch.
                    pdfSigner.FontSize = Convert.ToInt32(signaturePositionFontSize);
                    try
                    {
                        float ActualWidth = 0;
                        float ActualHeight = 0;
                        // The field size comes from the shifted and clamped corners. Both sides
                        // must exceed 1 point, so a simple click, or a rectangle whose X2 or Y2
                        // lies before X1 or Y1, gives a tiny or negative size and the dimension
                        // error.
                        float nWidth = tmpX2 - tmpX1;
                        float nHeight = tmpY2 - tmpY1;

                        if (nWidth > 1 && nHeight > 1)
                        {
                            // Same pixel-threshold mapping as in the existing-field path, but
                            // measured on the drawn rectangle rather than on a stored field size.
                            if (_screenDPIY * nHeight / 72 < _signFldHeightLimit || _screenDPIX * nWidth / 72 < _signFldWidthLimit)
                            {
                                if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item0) //"full details below the signature")
                                {
                                    //add all the signature details under the signature image
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetails;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item1)//"full details on the left")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetailsLeft;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item2)//"name only")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item3)//"Reason only")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithText;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureOnly;
                                }
                            }
                            else
                            {
                                if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item0) //"full details below the signature")
                                {
                                    //add all the signature details under the signature image
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetails;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item1)//"full details on the left")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.FullDetailsLeft;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item2)//"name only")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithSignerName;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item3)//"Reason only")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureWithText;
                                }
                                else if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                                {
                                    pdfSigner.Appearance.SignatureImageOption = SignatureAppearance.SignatureImageOptions.SignatureOnly;
                                }
                            }
                            // Same halving and 2× or 3× scaling as in the existing-field path,
                            // applied to the drawn rectangle's size.
                            ActualWidth = nWidth;
                            ActualHeight = nHeight;
                            float _largeDim = 0;
                            //Our devices are limited to 500x500 image sizes, Max.
                            if (pdfSigner.Appearance.SignatureImageOption == SignatureAppearance.SignatureImageOptions.FullDetailsLeft)
                            {
                                if (ActualWidth > ActualHeight)
                                {
                                    _largeDim = ActualWidth;
                                    ActualWidth = ActualWidth / 2;

                                }
                                else
                                {
                                    _largeDim = ActualHeight;
                                    ActualHeight = ActualHeight / 2;

                                }
                            }
                            else if (pdfSigner.Appearance.SignatureImageOption == SignatureAppearance.SignatureImageOptions.SignatureWithText)
                            {
                                if (ActualWidth > (ActualHeight * 3))
                                {
                                    _largeDim = ActualWidth;
                                    ActualWidth = ActualWidth / 2;

                                }
                                else if (ActualWidth > 500)
                                {
                                    _largeDim = ActualWidth;
                                }
                                else if (ActualHeight > 500)
                                {
                                    _largeDim = ActualHeight;
                                }
                            }
                            else
                            {
                                if (ActualWidth > 500)
                                {
                                    _largeDim = ActualWidth;
                                }
                                else if (ActualHeight > 500)
                                {
                                    _largeDim = ActualHeight;
                                }
                            }
                            if (_largeDim > 500)
                            {
                                ActualWidth = ActualWidth * 2;
                                ActualHeight = ActualHeight * 2;
                                _mutipleFactor = 2;
                            }
                            else
                            {
                                ActualWidth = ActualWidth * 3;
                                ActualHeight = ActualHeight * 3;
                                _mutipleFactor = 3;
                            }
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("pDocSigner : SignField : Signature Width: " + ActualWidth);
                                log.Debug("pDocSigner : SignField : Signature Height: " + ActualHeight);
                            }
                            // A scaled image of 1500 pixels or more on either side is refused. For
                            // example, 800 × 100 with factor 2 gives 1600 wide and is rejected,
                            // while 499 × 100 with factor 3 gives 1497 and passes.
                            if (ActualWidth >= 1500 || ActualHeight >= 1500)
                            {
                                _innerpic.Cursor = Cursors.Default;
                                MessageBox.Show(SignTool.ResourceSigner.ElectricSignature_MSG_Coordinates, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                signData = string.Empty;
                                if (_pdfDocument != null)
                                {
                                    _pdfDocument.Close();
                                }

                                return false;
                            }
                        }
                        else
                        {
                            // Rectangles of 1 point or less on a side, including inverted ones,
                            // end here with the dimension error.
                            _innerpic.Cursor = Cursors.Default;
                            MessageBox.Show(SignTool.ResourceSigner.Main_MSG_Sign_DiamensionsError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }

                            return false;
                        }

                        // Configured like the pad in the existing-field path, from the drawn
                        // rectangle's scaled pixel size and the same registry preferences.
                        frmSignatureCapture CapturePad = new frmSignatureCapture();

                        int width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                        CapturePad.Width = (int)(width * .6);
                        CapturePad.Height = (int)(height * .6);
                        CapturePad.clrInk = InkColor;
                        CapturePad.strAffirmationText = (string)affirmationText;
                        CapturePad.iImgWidth = (int)ActualWidth;
                        CapturePad.iImgHeight = (int)ActualHeight;
                        CapturePad.bTransparency = _signTransparency;

                        CapturePad.bMaxUpScaleFactorEnabled = _signMaxEnlargeFactor;
                        CapturePad.fMaxUpScaleFactor = float.Parse(maximumEnlargementFactorValue);
                        CapturePad._tabletDisplayName = _tabletDisplayName;
                        CapturePad._tabletDisplaySerialNumber = _tabletDisplaySerialNumber;
                        CapturePad._useTabletDisplay = _useTabletDisplay;
                        CapturePad._gemViewDeviceSupport = _GemviewSupport;
                        CapturePad._OnlyTopazDeviceSupport = _onlyTopazDeviceSupport;
                        CapturePad._inkThickness = Convert.ToInt32(inkThickness);
                        CapturePad._MinSignaturePoints = Convert.ToInt32(minSignaturePoints);
                        CapturePad._ScreenNumber = _ScreenNumber;
                        CapturePad._isPrimary = _isPrimary;
                        CapturePad._mutipleFactor = _mutipleFactor;
                        CapturePad._productMode = _productMode;
                        DialogResult ret = CapturePad.ShowDialog();

                        // On Cancel, focus also goes back to the page picture box before false is
                        // returned.
                        if (ret == DialogResult.Cancel)
                        {
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }

                            _innerpic.Focus();
                            return false;
                        }
                        signData = CapturePad.strSignData;
                        // Empty capture data aborts like a cancel, with a debug-log entry and no
                        // message box.
                        if (String.IsNullOrEmpty(signData))
                        {
                            WriteDebugLog("Signature Capture Cancelled");
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }

                            return false;
                        }

                        WriteDebugLog("Get the Signer Name");
                        signFirstName = CapturePad.sFirstName;
                        signLastName = CapturePad.sLastName;
                        signEmail = CapturePad.sEmail;
                        string ImgData = CapturePad.strSignImageData;

                        // Same Base64 handling as in the existing-field path: malformed text
                        // throws into the catch below, and an empty string leaves the appearance
                        // without an image.
                        if (ImgData != string.Empty)
                        {
                            byte[] imageBytes = Convert.FromBase64String(ImgData.Trim());
                            System.Drawing.Image signatureImage = null;

                            Stream mstream = new MemoryStream(imageBytes);
                            signatureImage = System.Drawing.Image.FromStream(mstream);

                            pdfSigner.Appearance.SignatureImage = signatureImage;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reports errors from sizing, showing the pad or decoding the image, with
                        // their message. The signing stage has not started yet, so this method has
                        // not written _pdfFile at this point.
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("pDocSigner : SignField : An error occured during processing of the request. Error is " + ex.Message);
                        }
                        MessageBox.Show(SignTool.ResourceSigner.Main_MSG_Request_ProcessError + " " + ex.Message, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        signData = string.Empty;
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }

                    // Second stage: fill in the signature details, add the field through
                    // PDFSignField, then sign that field.
                    byte[] pdfData = null;
                    try
                    {
                        // Name trimming and joining work exactly as in the existing-field path.
                        signName = string.Empty;
                        if (!string.IsNullOrEmpty(signFirstName))
                        {
                            signFirstName = signFirstName.Trim();
                        }
                        if (!string.IsNullOrEmpty(signLastName))
                        {
                            signLastName = signLastName.Trim();
                        }
                        signName = signFirstName + ' ' + signLastName;
                        signName = signName.Trim();

                        // Cached invariant-culture data is cleared again before the date is
                        // formatted below.
                        CultureInfo.InvariantCulture.ClearCachedData();
                        pdfSigner.Appearance.EnablepDocAppearance = true;
                        // Item4 again gets a trailing space after the signer name, and Reason
                        // follows the same name-or-email rules as in the existing-field path.
                        if (signaturePosition == SignTool.ResourceSigner.Preferences_SignaturePosition_Item4)//"None")
                        {
                            pdfSigner.Signature.SignerName = signFirstName + ' ' + signLastName + ' ';
                        }
                        else
                        {
                            pdfSigner.Signature.SignerName = signFirstName + ' ' + signLastName;
                        }
                        pdfSigner.Signature.ContactInfo = signEmail;
                        if ((signFirstName + ' ' + signLastName).Trim() == string.Empty)
                        {
                            pdfSigner.Signature.Reason = signEmail;
                        }
                        else if (signEmail == string.Empty)
                        {
                            pdfSigner.Signature.Reason = (signFirstName + ' ' + signLastName).Trim();
                        }
                        else
                        {
                            pdfSigner.Signature.Reason = (signFirstName + ' ' + signLastName).Trim() + ", " + signEmail;
                        }

                        // Prefix and invariant-culture date formatting work as in the
                        // existing-field path.
                        if (datePrefix != SignTool.ResourceSigner.Preferences_DatePrefix_No)
                        {
                            pdfSigner.Signature.SignDateTimeFormatted = datePrefix + DateTime.Now.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            pdfSigner.Signature.SignDateTimeFormatted = DateTime.Now.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        }

                        // The raw capture data is stored in the same custom dictionary item as in
                        // the existing-field path.
                        PDFSignDictionary pdfClass = new PDFSignDictionary();
                        pdfClass.Name = "TopazSignBlob";
                        pdfClass.AddItem("SignatureData", signData);
                        pdfSigner.AddCustomDictionary(pdfClass);

                        // PDFSignField receives the crop-shifted X and Y values without the
                        // bottom-up flip used for the iTextSharp rectangle. It also gets the box's
                        // width and height, the field name and the page number parsed from the
                        // combo box text.
                        PDFSignField pdfFormField = new PDFSignField(_pdfDocument);
                        pdfFormField.Metadata.StartingX = tmpX1;
                        pdfFormField.Metadata.StartingY = tmpY1;
                        pdfFormField.Metadata.Width = tmpX2 - tmpX1;
                        pdfFormField.Metadata.Height = tmpY2 - tmpY1;
                        pdfFormField.Metadata.FieldName = signFldName;
                        WriteDebugLog("Set page number for signing.");
                        pdfFormField.Metadata.PageNumber = int.Parse(pageNumber);
                        // Signing goes ahead only when Add reports success. On failure, Add's
                        // ErrorMessage decides between the size message and the internal-error
                        // message with the error text appended.
                        bool isFieldAdded = pdfFormField.Add();

                        if (isFieldAdded)
                        {
                            // The certificate is loaded only once the field exists, and Sign then
                            // targets that newly added field by name.
                            pdfSigner.Store.StoreType = StoreTypes.PFXFile;
                            pdfSigner.Store.PFXData = File.ReadAllBytes(_certPath);
                            pdfSigner.Store.Password = certPasswordDecrypted;
                            pdfData = null;
                            pdfData = pdfSigner.Sign(signFldName);

                            signData = string.Empty;
                            if (pdfData == null)
                            {

                                // Here an out-of-memory text gets the size message, and every
                                // other failure is logged and gets the unexpected-error message.
                                if (pdfSigner.ErrorMessage.Contains("System.OutOfMemoryException"))
                                {
                                    MessageBox.Show(SignTool.ResourceSigner.Main_MSG_PDFDocument_SizeError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("pDocSigner : SignField :" + pdfSigner.ErrorMessage);
                                    }
                                    MessageBox.Show(SignTool.ResourceSigner.Main_MSG_UnexpectedError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                if (_pdfDocument != null)
                                {
                                    _pdfDocument.Close();
                                }
                                return false;
                            }
                        }
                        else
                        {
                            if (pdfFormField.ErrorMessage.Contains("System.OutOfMemoryException"))
                            {
                                MessageBox.Show(SignTool.ResourceSigner.Main_MSG_PDFDocument_SizeError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show(SignTool.ResourceSigner.Main_MSG_InternalError + pdfFormField.ErrorMessage, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("pDocSigner : SignField : " + pdfFormField.ErrorMessage);
                            }
                            signData = string.Empty;
                            if (_pdfDocument != null)
                            {
                                _pdfDocument.Close();
                            }
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Unlike the earlier catches, this one shows ex.ToString() in the message
                        // box, which includes the exception type and stack trace as well as the
                        // message.
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("pDocSigner : SignField : An internal error occurred during signing. Error Message : " + ex.ToString());
                        }
                        if (ex.Message.Contains("System.OutOfMemoryException"))
                        {
                            MessageBox.Show(SignTool.ResourceSigner.Main_MSG_PDFDocument_SizeError, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(SignTool.ResourceSigner.Main_MSG_InternalError + ex.ToString(), SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        signData = string.Empty;
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }

                    try
                    {
                        // Same write step as the existing-field path: pause when the signature
                        // panel is shown, collect and wait for finalizers, then overwrite
                        // _pdfFile.
                        if (_signPanel)
                        {
                            Thread.Sleep(500);
                        }
                        if (File.Exists(_pdfFile))
                        {
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                        }
                        File.WriteAllBytes(_pdfFile, pdfData);
                    }
                    catch
                    {
                        MessageBox.Show(SignTool.ResourceSigner.Main_MSG_Unable_UpdateSignature, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        signData = string.Empty;
                        if (_pdfDocument != null)
                        {
                            _pdfDocument.Close();
                        }

                        return false;
                    }
                    if (_pdfDocument != null)
                    {
                        _pdfDocument.Close();
                    }

                    // Set only after the write succeeded, followed by the same sidebar refresh as
                    // in the existing-field path.
                    _isDocumentSigned = true;
                    SetCursorPosition();
                    if (_signList)
                    {
                        if (_signPanel)
                        {

                            DrawSignaturePanel();
                            vToolAttachments.BackColor = Color.FromKnownColor(KnownColor.Control);
                            vToolSignatureFields.BackColor = Color.White;
                        }
                        else if (_attachPanel)
                        {
                            if (_btnAttach != null)
                            {
                                _btnAttach.Enabled = false;
                            }
                        }
                    }
                }

                // Common success tail, reached by both branches only after their write step has
                // succeeded.
                signData = string.Empty;
                if (_pdfDocument != null)
                {
                    _pdfDocument.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Reached by anything thrown outside the inner try blocks, such as a bad registry
                // value, a failing PdfReader or stamper close, or a non-numeric page number. The
                // user sees the completion-error message with the exception text.
                MessageBox.Show(SignTool.ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, SignTool.ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every return and on every exception, so the iTextSharp stamper and
                // reader held in the fields are closed even when the new-field path exits early.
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

    }
}
