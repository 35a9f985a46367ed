/*
 * Handles PDF signature fields in the viewer form. It arms placement of a new signature field,
 * signs a blank field that a click lands on, stores the signing certificate choice and reads the
 * default signer details. After signing it switches off editing tools, limited further by any
 * certifying DocMDP level. It also verifies signatures, shows their details or the revision each
 * one covers in a separate window, and fills a side tree of unsigned and signed fields. Every PDF
 * read goes through OpenWorkingCopy, which opens a new PdfReader that the caller closes, so no
 * reader is kept between calls. Click positions are picture-box pixels, compared with PDF points
 * through the crop offsets and page sizes held in form fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using iTextSharp.text.pdf;

namespace SignTool
{
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// Arms signature placement: the next drag on the page places a new signature field.
        /// </summary>
        private void hToolSign_Click(object sender, EventArgs e)
        {
            ArmAnnotationTool(Cursors.Cross);
            _sign = true;
        }

        private PdfReader OpenWorkingCopy()
        {
            // Each call opens a new reader on _pdfFile that the caller owns and must close. The
            // open password is turned into bytes with _encoding only when _secureWithOpenPwd is
            // set.
            return _secureWithOpenPwd ? new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd)) : new PdfReader(_pdfFile);
        }

        /// <summary>
        /// True when the working copy already has a field of that name.
        /// </summary>
        private bool CheckFieldExists(string fieldName)
        {
            PdfReader reader = OpenWorkingCopy();
            try
            {
                // GetFieldItem returns null for an unknown name, so any field of that name counts,
                // whether or not it is a signature field.
                return reader.AcroFields.GetFieldItem(fieldName) != null;
            }
            finally
            {
                // The reader is closed even when the lookup throws, and the exception still
                // reaches the caller.
                reader.Close();
            }
        }

        /// <summary>
        /// A click (_X1, _Y1) inside a blank, not read-only signature field of the shown page signs
        /// that field. Returns true when such a field was hit.
        /// </summary>
        private bool SignExistingSignatureField()
        {
            // fieldName stays null unless a hit is found, and an exception while reading also
            // leaves it null, so the method then returns false.
            string fieldName = null;
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                // Only blank (unsigned) signature fields are candidates, so a field that is
                // already signed is never picked here.
                foreach (string name in reader.AcroFields.GetBlankSignatureNames())
                {
                    // Only the first widget position (pos[0]) is tested, so a field with several
                    // widgets can be hit only through its first one.
                    IList<FieldPosition> pos = reader.AcroFields.GetFieldPositions5(name);
                    // The page test compares a zero-based combo index with the one-based
                    // FieldPosition page. X is compared with the rectangle shifted left by
                    // _cropLeft. Y is flipped because picture-box y grows downward while PDF y
                    // grows upward. For example, _picBoxHeight 800, _Y1 100 and _cropBottom 0 give
                    // 700, which must lie between Bottom and Top. Read-only fields are skipped.
                    if (pos.Count > 0 && hToolcmbNavigation.SelectedIndex + 1 == pos[0].page
                        && _X1 <= pos[0].position.Right - _cropLeft && _X1 >= pos[0].position.Left - _cropLeft
                        && _picBoxHeight - _Y1 + _cropBottom <= pos[0].position.Top && _picBoxHeight - _Y1 + _cropBottom >= pos[0].position.Bottom
                        && !SignFieldReadOnly(reader, name))
                    {
                        fieldName = name;
                        // The size of the hit field is kept in form fields rather than passed on,
                        // and it is set before SignField runs.
                        _signFldWidth = pos[0].position.Width;
                        _signFldHeight = pos[0].position.Height;
                        // The first matching field wins, so of two overlapping fields the later
                        // one in the list is ignored.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are only logged at debug level and then swallowed, so the click is
                // treated as missing every field.
                if (log.IsDebugEnabled)
                {
                    log.Debug("SignExistingSignatureField :: Exception = " + ex.Message);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Returns false both when no field was hit and when _secureOptions.Signing forbids
            // signing, so the click is reported as not handled.
            if (fieldName == null || !_secureOptions.Signing)
            {
                return false;
            }
            // Only a successful SignField marks the document dirty and signed and applies the
            // signed-document restrictions.
            if (SignField(fieldName, true))
            {
                SetDirtyFlag();
                _isDocumentSigned = true;
                PermissionsForSignedDocuments();
            }
            // Whether or not signing succeeded, signing mode ends, the cursor is reset and true is
            // returned, because a field was hit.
            _isSigning = false;
            _innerpic.Cursor = Cursors.Default;
            _innerpic.Paint += new PaintEventHandler(_innerpic_Paint2);
            _innerpic.Refresh();
            return true;
        }

        /// <summary>
        /// File > Select Certificate for Signing: stores the PFX path and its encrypted password.
        /// </summary>
        private void mnuFileCertPfxPath_Click(object sender, EventArgs e)
        {
            try
            {
                ResetAllFlags();
                UpdateRegistry updReg = new UpdateRegistry();
                CertificateForm certForm = new CertificateForm();
                // The stored path pre-fills the dialog, but the stored password is not read back
                // into it.
                certForm.CertificatePath = (string)updReg.GetRegistryValues()["CertPath"];
                // On Cancel the registry values are left as they were.
                if (certForm.ShowDialog(this) == DialogResult.OK)
                {
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    values["CertPath"] = certForm.CertificatePath;
                    // The password is written only in the form returned by EncryptData, while the
                    // path is stored as typed.
                    values["CertPassword"] = updReg.EncryptData(certForm.CertificatePassword);
                    updReg.SetRegistryValues(values);
                }
                certForm.Dispose();
            }
            catch (Exception ex)
            {
                // Failures are shown to the user in a message box, not logged.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the default signer that Preferences saved into _signerFirstName/_signerLastName/_signerEmail.
        /// </summary>
        private void GetDefaultSignerInfo()
        {
            // All three values are reset first, so a missing file or node, or an exception, leaves
            // them empty rather than holding older values.
            _signerFirstName = _signerLastName = _signerEmail = string.Empty;
            try
            {
                // The file lives under the common application data folder, so every user on the
                // machine reads the same default signer.
                string configFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\ixsaLiaSigner.cfg";
                if (!File.Exists(configFile))
                {
                    return;
                }
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFile);
                // A missing root element and a missing DefaultSigner node both leave the empty
                // values in place.
                XmlNode defaultSigner = xmlDoc.DocumentElement == null ? null : xmlDoc.DocumentElement.SelectSingleNode("DefaultSigner");
                if (defaultSigner != null)
                {
                    // A missing child node makes SelectSingleNode return null, and reading
                    // InnerText then throws. Fields assigned before that point keep their values.
                    // For example, with FirstName present and LastName missing, the first name is
                    // kept and the last name and email stay empty.
                    _signerFirstName = defaultSigner.SelectSingleNode("FirstName").InnerText;
                    _signerLastName = defaultSigner.SelectSingleNode("LastName").InnerText;
                    _signerEmail = defaultSigner.SelectSingleNode("eMail").InnerText;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetDefaultSignerInfo :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// After signing: anything that rewrites the whole file (page tools, securing, deleting
        /// marks, attachments) would break the signature and is switched off. A certifying
        /// signature's DocMDP level also limits annotations (levels 1, 2) and form filling (level 1).
        /// </summary>
        private void PermissionsForSignedDocuments()
        {
            // Level 0 stands for no certifying signature found, or a failed read, and adds no
            // annotation or filling limits.
            int level = 0;
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                // The chain followed is Catalog /Perms /DocMDP, then /Reference, then
                // /TransformParams /P. Each step is null-checked, so an uncertified document
                // leaves the level at 0.
                PdfDictionary perms = reader.Catalog.GetAsDict(PdfName.Perms);
                PdfDictionary docMdp = perms == null ? null : perms.GetAsDict(PdfName.Docmdp);
                PdfArray reference = docMdp == null ? null : docMdp.GetAsArray(PdfName.Reference);
                // Only the first reference entry is read. If that entry is not a dictionary, the
                // exception is caught and the level stays 0.
                PdfDictionary transform = reference == null || reference.Size == 0 ? null : reference.GetAsDict(0).GetAsDict(PdfName.Transformparams);
                if (transform != null && transform.GetAsNumber(PdfName.P) != null)
                {
                    level = transform.GetAsNumber(PdfName.P).IntValue;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PermissionsForSignedDocuments :: Exception = " + ex.Message);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Levels 0 and 3 allow annotations, and every level except 1 allows form filling. For
            // example, level 2 turns off the comment, pencil, stamp and text tools but leaves form
            // fields and signing on. Any other value, such as 4, blocks annotations and allows
            // filling.
            bool annotations = level == 0 || level == 3;
            bool filling = level != 1;
            // These whole-file operations are switched off at every level, because each would
            // rewrite the signed file.
            _secureOptions.EnableDelete = false;
            _secureOptions.HToolDeleteSickyComment = false;
            _secureOptions.HToolErase = false;
            _secureOptions.MnuToolsDeletePages = false;
            _secureOptions.MnuToolsInsertPages = false;
            _secureOptions.MnuToolsReplacePages = false;
            _secureOptions.MnuFileSecureDoc = false;
            _secureOptions.AttachButton = false;
            // Using &= can only turn a permission off, so a tool that was already disabled stays
            // disabled.
            _secureOptions.HToolComments &= annotations;
            _secureOptions.HToolPencil &= annotations;
            _secureOptions.HToolStamp &= annotations;
            _secureOptions.HToolTextAnnotation &= annotations;
            _secureOptions.EditFormFields &= filling;
            // Further signing follows the filling rule, so level 1 blocks adding signatures.
            _secureOptions.HToolSign &= filling;
            _secureOptions.Signing &= filling;
            // The page and securing menu items are disabled directly, in addition to their option
            // flags.
            mnuToolsDeletePages.Enabled = mnuToolsInsertPages.Enabled = mnuToolsReplacePages.Enabled = mnuFileSecureDoc.Enabled = false;
            hToolComments.Enabled &= annotations;
            hToolPencil.Enabled &= annotations;
            hToolStamp.Enabled &= annotations;
            hToolTextAnnotation.Enabled &= annotations;
            hToolSign.Enabled &= filling;
            // The attach button may not have been created yet, hence the null check.
            if (_btnAttach != null)
            {
                _btnAttach.Enabled = false;
            }
        }

        /// <summary>
        /// 1 invalid, 2 valid and the document unchanged since, 3 valid with later changes, -1 unknown.
        /// </summary>
        private int VerifySignatureStatus(PdfReader reader, string signFieldName)
        {
            try
            {
                // VerifySignature builds the PKCS#7 object from the field's signature, and Verify
                // checks its digest and signature value.
                PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(signFieldName);
                if (!pkcs7.Verify())
                {
                    return 1;
                }
                // A valid signature that covers the whole file gives 2. A valid one followed by
                // later appended revisions gives 3.
                return reader.AcroFields.SignatureCoversWholeDocument(signFieldName) ? 2 : 3;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("VerifySignatureStatus :: Exception = " + ex.Message);
                }
                // Any exception gives -1, for example an unknown field name or a blank field whose
                // VerifySignature result is null.
                return -1;
            }
        }

        /// <summary>
        /// The signature menu: Validate, Signed version and Properties of the field in _rClickSigProperties.Tag.
        /// </summary>
        private void contextMnuStrip_clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The field name comes from the Tag of the Properties item and serves all three menu
            // items.
            string fieldName = (string)_rClickSigProperties.Tag;
            // The menu is hidden before any dialog or window opens.
            _contextMnuStrip.Hide();
            if (e.ClickedItem == _validateMnu)
            {
                ShowVerificationDetails(fieldName);
            }
            else if (e.ClickedItem == _signedVersionMnu)
            {
                ShowSignedVersion(fieldName);
            }
            else if (e.ClickedItem == _rClickSigProperties)
            {
                PdfReader reader = null;
                try
                {
                    reader = OpenWorkingCopy();
                    // The reader stays open while properties are shown, because the AcroFields
                    // passed belong to it, and it is closed only after ShowSignatureProperties
                    // returns.
                    ShowSignatureProperties(reader.AcroFields, fieldName, _pageRect);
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
                }
            }
        }

        /// <summary>
        /// A left click on a validity mark drawn by SetValidityIcons opens that signature's details.
        /// </summary>
        private void ShowVerificationDetailsFromValidityIcon(int x, int y)
        {
            string fieldName = null;
            PdfReader reader = null;
            try
            {
                // Hit testing runs only when the file exists and the SignatureValidation registry
                // value is "1". A missing value throws, and the exception is logged below.
                if (!File.Exists(_pdfFile) || new UpdateRegistry().GetRegistryValues()["SignatureValidation"].ToString() != "1")
                {
                    return;
                }
                reader = OpenWorkingCopy();
                // cropTopGap is the distance in points between the page top and the crop top.
                // cropOffset turns that gap plus the bottom crop into image pixels at _imageDPI,
                // using 72 points per inch. For example, DPI 144, gap 10 and _cropBottom 20 give
                // 20 + 40 = 60 pixels.
                float cropTopGap = _pageRect.Height - _CropTop;
                int cropOffset = (int)((_imageDPI * cropTopGap) / 72) + (int)((_imageDPI * _cropBottom) / 72);
                foreach (string name in reader.AcroFields.GetSignatureNames())
                {
                    IList<FieldPosition> pos = reader.AcroFields.GetFieldPositions5(name);
                    if (pos.Count > 0 && hToolcmbNavigation.SelectedIndex + 1 == pos[0].page)
                    {
                        // Field edges are scaled from points to displayed pixels by curPageWidth
                        // over _pdfPageWidth, and the page size is truncated before the integer
                        // division. For example, curPageWidth 1224, _pdfPageWidth 612 and Left 100
                        // with no crop give 200.
                        int x0 = (int)Math.Ceiling(curPageWidth * (pos[0].position.Left - _cropLeft)) / (int)_pdfPageWidth;
                        int y0 = (int)Math.Ceiling(curPageHeight * (pos[0].position.Bottom + cropTopGap)) / (int)_pdfPageHeight;
                        int y1 = (int)Math.Ceiling(curPageHeight * (pos[0].position.Top + cropTopGap)) / (int)_pdfPageHeight;
                        // Since (y1 - y0) + y0 equals y1, the icon top is _innerpic.Height - y1 +
                        // cropOffset. The box has the fixed icon size, so only the icon area at
                        // the field's top-left is clickable, not the whole field.
                        System.Drawing.Rectangle icon = new System.Drawing.Rectangle(x0, _innerpic.Height - (y1 - y0) - y0 + cropOffset, _verifyIconWidth, _verifyIconHeight);
                        if (icon.Contains(x, y))
                        {
                            // The loop does not stop on a hit, so when icons overlap the last
                            // matching signature wins.
                            fieldName = name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ShowVerificationDetailsFromValidityIcon :: Exception = " + ex.Message);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // The details dialog opens only after the reader has been closed.
            if (fieldName != null)
            {
                ShowVerificationDetails(fieldName);
            }
        }

        /// <summary>
        /// Verifies one signature and shows VerificationDetailsForm with its result, signer and certificate.
        /// </summary>
        private void ShowVerificationDetails(string fieldName)
        {
            PdfReader reader = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                reader = OpenWorkingCopy();
                // The signature is verified twice, once here for the status code and again on the
                // next line to get the signer and certificate data.
                int status = VerifySignatureStatus(reader, fieldName);
                PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(fieldName);
                PdfDictionary sigDict = reader.AcroFields.GetSignatureDictionary(fieldName);
                // The /Name entry is optional and becomes empty when absent.
                string signerName = sigDict.GetAsString(PdfName.Name) == null ? string.Empty : sigDict.GetAsString(PdfName.Name).ToUnicodeString().Trim();
                // The signing certificate is re-created from its DER encoding as an
                // X509Certificate2 so that the .NET name, key and thumbprint accessors can be
                // used.
                X509Certificate2 cert = new X509Certificate2(pkcs7.SigningCertificate.GetEncoded());
                VerificationDetailsForm details = new VerificationDetailsForm();
                details.SignedDate = pkcs7.SignDate.ToString();
                details.VerifiedDate = DateTime.Now.ToString();
                // Only statuses 2 and 3 show a valid message; 1 and -1 both show the invalid text.
                details.ValidityInfo = status == 2 ? ResourceSigner.Main_SignatureValid_SignNotAltered : status == 3 ? ResourceSigner.Main_SignatureValid_DocModified : ResourceSigner.Main_SignatureInvalid;
                // The name is split at the last space, so "A B C" gives first name "A B" and last
                // name "C". A name without a space goes wholly into the first name.
                int split = signerName.LastIndexOf(' ');
                details.FirstName = split < 0 ? signerName : signerName.Substring(0, split);
                details.LastName = split < 0 ? string.Empty : signerName.Substring(split + 1);
                details.eMail = sigDict.GetAsString(PdfName.Contactinfo) == null ? string.Empty : sigDict.GetAsString(PdfName.Contactinfo).ToUnicodeString();
                // GetNameInfo with false reads the subject's simple name, and with true reads the
                // issuer's.
                details.IssuedTo = cert.GetNameInfo(X509NameType.SimpleName, false);
                details.Issuer = cert.GetNameInfo(X509NameType.SimpleName, true);
                details.ValidFrom = cert.NotBefore.ToString();
                details.ValidTo = cert.NotAfter.ToString();
                details.SerialNo = cert.SerialNumber;
                details.VersionNo = cert.Version.ToString();
                details.PublicKeyAlgorithm = cert.PublicKey.Oid.FriendlyName;
                details.PublicKeyData = cert.GetPublicKeyString();
                details.SignatureAlgorithm = cert.SignatureAlgorithm.FriendlyName;
                details.RawCertificateData = cert.GetRawCertDataString();
                details.Thumbprint = cert.Thumbprint;
                // The reader is closed before the modal dialog so the file is not held open while
                // it shows. Nulling it keeps the finally block from closing it a second time.
                reader.Close();
                reader = null;
                Cursor.Current = Cursors.Default;
                details.ShowDialog(this);
                details.Dispose();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Extracts the revision that the signature covers to a temp file and shows it in a
        /// signed-version window; the file is deleted when that window closes.
        /// </summary>
        private void ShowSignedVersion(string fieldName)
        {
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                // The temp name joins the original file name with the current tick count, so
                // opening the same revision twice does not overwrite an open copy.
                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(_orgPDFFile) + "_" + DateTime.Now.Ticks + ".pdf");
                // ExtractRevision yields the file bytes only up to the end of the revision that
                // this signature signed.
                using (Stream revision = reader.AcroFields.ExtractRevision(fieldName))
                using (FileStream output = new FileStream(tempFile, FileMode.Create))
                {
                    // The package's revision stream returns a negative count at its end, so CopyTo can't be used.
                    byte[] buffer = new byte[8192];
                    int count;
                    while ((count = revision.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                    }
                }
                // The reader is closed before the new window loads the temp file.
                reader.Close();
                reader = null;
                // The revision opens in another instance of this same form. Its settings are
                // assigned before Show, and the product mode and primary flag are copied from this
                // window.
                PDFSigner signedVersion = new PDFSigner();
                signedVersion._orgPDFFile = tempFile;
                signedVersion._signedVersion = true;
                signedVersion._deleteOnClose = true;
                signedVersion._signedVersionCaption = ResourceSigner.Main_ContextMenu_SignedVersion + " - " + fieldName;
                signedVersion._productMode = _productMode;
                signedVersion._isPrimary = _isPrimary;
                signedVersion.Show();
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
            }
        }

        /// <summary>
        /// The Signatures button: shows or hides the tree of signature fields on the left.
        /// </summary>
        private void SignaturePanel()
        {
            // Toggles the panel. Closing it removes the tree and collapses Panel1.
            if (_signPanel)
            {
                _signPanel = false;
                _signList = false;
                vToolSignatureFields.BackColor = Color.FromKnownColor(KnownColor.Control);
                _splitter1.Panel1.Controls.Clear();
                _splitter1.Panel1Collapsed = true;
            }
            else
            {
                _signPanel = true;
                _signList = true;
                // Opening the signature panel clears the attachments panel state and button
                // colour, because both panels use Panel1.
                _attachPanel = false;
                vToolAttachments.BackColor = Color.FromKnownColor(KnownColor.Control);
                vToolSignatureFields.BackColor = Color.White;
                _splitter1.Panel1Collapsed = false;
                DrawSignaturePanel();
            }
        }

        /// <summary>
        /// Fills the signature tree: the unsigned fields, and the signatures with signer and time.
        /// </summary>
        private void DrawSignaturePanel()
        {
            PdfReader reader = null;
            try
            {
                // A new TreeView replaces any earlier one on each call, so if the file is missing
                // the panel shows an empty tree.
                _splitter1.Panel1.Controls.Clear();
                _tvSignatureTreeView = new TreeView();
                _tvSignatureTreeView.Dock = DockStyle.Fill;
                _tvSignatureTreeView.TabStop = false;
                _splitter1.Panel1.Controls.Add(_tvSignatureTreeView);
                if (!File.Exists(_pdfFile))
                {
                    return;
                }
                reader = OpenWorkingCopy();
                AcroFields fields = reader.AcroFields;
                TreeNode unsignedNode = new TreeNode(ResourceSigner.Main_Treenode_UnsignedSignature);
                // Each blank field is listed with the page of its first widget, and fields without
                // positions are skipped. Tag holds the field name that AfterSelect reads.
                foreach (string name in fields.GetBlankSignatureNames())
                {
                    IList<FieldPosition> pos = fields.GetFieldPositions5(name);
                    if (pos.Count > 0)
                    {
                        unsignedNode.Nodes.Add(new TreeNode(name + " " + ResourceSigner.Main_Tree_Onpage + " " + pos[0].page) { Tag = name });
                    }
                }
                TreeNode signedNode = new TreeNode(ResourceSigner.Main_Tree_SignTitle);
                foreach (string name in fields.GetSignatureNames())
                {
                    IList<FieldPosition> pos = fields.GetFieldPositions5(name);
                    if (pos.Count > 0)
                    {
                        PdfDictionary sigDict = fields.GetSignatureDictionary(name);
                        PdfString signer = sigDict.GetAsString(PdfName.Name);
                        PdfString time = sigDict.GetAsString(PdfName.M);
                        TreeNode node = new TreeNode(name + " " + ResourceSigner.Main_Tree_Onpage + " " + pos[0].page) { Tag = name };
                        // The signer comes from /Name, and a blank or missing name shows the
                        // unknown-signer text.
                        node.Nodes.Add(signer == null || signer.ToUnicodeString().Trim() == string.Empty ? ResourceSigner.Main_Tree_SignTitleUnknown : ResourceSigner.Main_Tree_Signedby + ": " + signer.ToUnicodeString().Trim());
                        if (time != null)
                        {
                            // The /M entry is decoded from PDF date syntax with PdfDate.Decode,
                            // and the time line is left out when /M is missing.
                            node.Nodes.Add(ResourceSigner.Main_Tree_Time + ": " + PdfDate.Decode(time.ToString()).ToString());
                        }
                        // Both field nodes and this child carry the field name in Tag, so Name
                        // "SignedVersion" marks this one. The signer and time children are plain
                        // strings without a Tag, so selecting them does nothing.
                        TreeNode viewNode = new TreeNode(ResourceSigner.Main_Tree_ViewSignedVersion) { Tag = name, Name = "SignedVersion" };
                        viewNode.NodeFont = new Font(_tvSignatureTreeView.Font, FontStyle.Underline);
                        node.Nodes.Add(viewNode);
                        signedNode.Nodes.Add(node);
                    }
                }
                // Group nodes are added only when they have children, so a document without
                // signature fields shows an empty tree.
                if (unsignedNode.Nodes.Count > 0)
                {
                    _tvSignatureTreeView.Nodes.Add(unsignedNode);
                }
                if (signedNode.Nodes.Count > 0)
                {
                    _tvSignatureTreeView.Nodes.Add(signedNode);
                }
                _tvSignatureTreeView.ExpandAll();
                // Each rebuild creates a new tree, so the handler is attached once per tree.
                _tvSignatureTreeView.AfterSelect += new TreeViewEventHandler(SignatureTreeView_AfterSelect);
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
            }
        }

        /// <summary>
        /// Choosing a field goes to its page and outlines it through SelectField; choosing
        /// "View Signed Version" opens that revision.
        /// </summary>
        private void SignatureTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Group nodes and plain information children have no string Tag and are ignored.
            string fieldName = e.Node.Tag as string;
            if (fieldName == null)
            {
                return;
            }
            if (e.Node.Name == "SignedVersion")
            {
                ShowSignedVersion(fieldName);
                return;
            }
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                IList<FieldPosition> pos = reader.AcroFields.GetFieldPositions5(fieldName);
                // The reader is closed as soon as the positions are read, before any navigation
                // runs.
                reader.Close();
                reader = null;
                if (pos.Count == 0)
                {
                    return;
                }
                // The first widget's rectangle is kept in PDF points in the _g fields for the
                // field outline.
                _gX0 = pos[0].position.Left;
                _gY0 = pos[0].position.Bottom;
                _gX1 = pos[0].position.Right;
                _gY1 = pos[0].position.Top;
                // _listClick is set before navigating and checked again afterwards, so SelectField
                // runs only if it is still set once the page change is done.
                _listClick = true;
                // The page is one-based and the combo index zero-based. If the field is on the
                // shown page, only SetCursorPosition is called instead of changing pages.
                if (hToolcmbNavigation.SelectedIndex != pos[0].page - 1)
                {
                    hToolcmbNavigation.SelectedIndex = pos[0].page - 1;
                }
                else
                {
                    SetCursorPosition();
                }
                if (_listClick)
                {
                    SelectField();
                }
                // Invalidate queues a repaint so that the outline is drawn.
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
            }
        }
    }
}
