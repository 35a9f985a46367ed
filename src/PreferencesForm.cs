/*
 * Drives the preferences dialog, which loads signature, font, pencil, stamp and text-comment
 * settings, lets the user edit them, and writes them back. PreferencesForm_Load fills the choice
 * lists, reads stored values through UpdateRegistry, and opens the signer XML file under
 * CommonApplicationData. While it does so, the change handlers it fires set _dirty, so it clears
 * the flag at the end. ApplyChanges validates the edits, writes one merged dictionary through
 * SetRegistryValues and then updates the default signer in the XML file; OK runs it only when
 * something changed and keeps the dialog open if it fails. Adding or removing a signer or a static
 * stamp is saved to disk at once, apart from Apply. Dynamic stamp text is measured against its
 * background image to check that it fits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using FontFactory=iTextSharp.text.FontFactory;

namespace SignTool
{
    /// <summary>
    /// Preferences dialog
    /// </summary>
    public partial class PreferencesForm : Form
    {
        /// <summary>
        /// private member declarations
        /// </summary>
        private string _configFilePath = string.Empty;

        /// <summary>
        /// Set by every change handler and by SetFontAttributes, and cleared after a successful
        /// Apply and at the end of Load. btnOK_Click saves only while this is true, so an edit made
        /// without going through one of these handlers is not saved by OK.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// In-memory copy of the signer XML file. Load reads it once; the signer add, remove and
        /// default-signer code then edit it and save it back to _configFilePath. It must therefore
        /// be loaded before any of those handlers runs.
        /// </summary>
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Each method that uses this first reassigns it from _xmlDoc.DocumentElement, because
        /// btnAddSigner_Click reloads the document and the old root element is replaced.
        /// </summary>
        private XmlElement _docElement = null;
        private const string MSG_MINIMUM_SIGNATUREPOINTS_NULL_EMPTY = "Minimum number of points required for valid signature is either not specified or not in a correct format.";
        private const string MSG_MINIMUM_SIGNATUREPOINTS_LIMITS = "Minimum number of points required for valid signature should be in between 1 and 10000.";
        public bool _editTextComment = false;
        private string _manufacturerName = string.Empty;
        private string _modelName = string.Empty;
        private List<string> _regFontCollection = new List<string>();
        /// <summary>
        /// Maps each static stamp name to its image path, as returned by GetStaticStampList.
        /// LoadStampInfo refreshes it, and the add, remove and selection handlers search it by key.
        /// </summary>
        private Dictionary<string, object> Stamplist = new Dictionary<string, object>();
        /// <summary>
        /// Horizontal screen DPI. It stays 96 until Load reads the real value from the form's
        /// Graphics, and checkDynamicStampConfiguration turns it into a line-spacing factor.
        /// </summary>
        public float _screenDPIX = 96f;
        public string _productMode = string.Empty;
        /// <summary>
        /// Class Constructor.
        /// </summary>
        public PreferencesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            _xmlDoc = new XmlDocument();
            // A null resolver stops XmlDocument.Load from fetching any external DTD or entity that
            // the config file refers to.
            _xmlDoc.XmlResolver = null;
            // Takes a snapshot of the font names registered with iTextSharp's FontFactory, once
            // when the dialog is built.
            _regFontCollection = FontFactory.RegisteredFonts.ToList();
        }

        /// <summary>
        /// To apply the font, style attributes
        /// to the sample text
        /// </summary>
        private void SetFontAttributes()
        {
            // Rebuilds the sample text box's font and colour from the three font controls, then
            // marks the dialog dirty. Both the font-type and font-style handlers and the colour
            // button end up here.
            try
            {
                string fontFamily = string.Empty;
                // The list entry "Courier" is swapped for the GDI+ family name Courier New.
                // "Helvetica" and "Times" go to the Font constructor unchanged.
                if (cmbFontType.Text == "Courier")
                {
                    fontFamily = "Courier New";
                }
                else
                {
                    fontFamily = cmbFontType.Text;
                }
                // The style text is compared with the same localized resource strings that
                // cmbFontType_SelectedIndexChanged puts in the list. The sample is always 12 pt,
                // whatever cmbFontSize shows. If no style matches, for example because the style
                // list is empty, the sample keeps its old font.
                if (cmbFontStyle.Text == ResourceSigner.Preferences_FontStyle_Regular)
                    txtSample.Font = new Font(fontFamily,12, FontStyle.Regular);
                else if (cmbFontStyle.Text == ResourceSigner.Preferences_FontStyle_Italic)
                    txtSample.Font = new Font(fontFamily, 12, FontStyle.Italic);
                else if (cmbFontStyle.Text == ResourceSigner.Preferences_FontStyle_Bold)
                    txtSample.Font = new Font(fontFamily, 12, FontStyle.Bold);
                else if (cmbFontStyle.Text == ResourceSigner.Preferences_FontStyle_BoldItalic)
                    txtSample.Font = new Font(fontFamily, 12, (FontStyle.Bold | FontStyle.Italic));

                // txtColor's BackColor holds the chosen font colour, so the sample copies it from
                // there.
                txtSample.ForeColor = txtColor.BackColor;
                // This also runs during Load, which is why Load clears _dirty again at its end.
                _dirty = true;
                btnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                
                // A failure while building the Font is shown to the user, and the sample and dirty
                // flag are left as they were.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        /// <summary>
        /// To apply changes to the configuation file
        /// </summary>
        private bool ApplyChanges()
        {
            // Copies every control value into the dictionary from GetRegistryValues, validates the
            // entries that need it, and writes everything back with a single SetRegistryValues
            // call. Keys this method does not set keep the values that were read. Every validation
            // failure returns false before that write, so nothing is saved and the callers keep
            // the dialog dirty.
            try
            {
                // Writes the colour as six uppercase hex digits RRGGBB with no '#'. For example
                // R=255, G=0, B=128 gives "FF0080". Load adds the '#' back before calling
                // ColorTranslator.FromHtml.
                var fontColor = txtColor.BackColor.R.ToString("X2") + txtColor.BackColor.G.ToString("X2") + txtColor.BackColor.B.ToString("X2");
                if (fontColor == null) { fontColor = "000000"; }
               
                // Pencil line colour, in the same RRGGBB form as the font colour.
                var lineColor = txtPencilColor.BackColor.R.ToString("X2") + txtPencilColor.BackColor.G.ToString("X2") + txtPencilColor.BackColor.B.ToString("X2");
                if (lineColor == null) { lineColor = "000000"; }
               
                // Ink colour for signature capture, in the same RRGGBB form.
                var inkColor = txtInkColor.BackColor.R.ToString("X2") + txtInkColor.BackColor.G.ToString("X2") + txtInkColor.BackColor.B.ToString("X2");
                if (inkColor == null) { inkColor = "0000FF"; }
                
                // Reads the current values first so that settings this dialog does not show are
                // written back unchanged.
                var objRegUpdate = new UpdateRegistry();
                Dictionary<string, object> lstOptions = objRegUpdate.GetRegistryValues();
             
                lstOptions["FontColor"] = fontColor;
                lstOptions["FontSize"] = cmbFontSize.Text;
                lstOptions["FontStyle"] = cmbFontStyle.Text;
                lstOptions["FontName"] = cmbFontType.Text;
                lstOptions["PencilColor"] = lineColor;
                lstOptions["PencilWidth"] = cmbPencilwidth.Text;
                lstOptions["InkThickness"] = cmbInkthickness.Text;
                lstOptions["SignaturePosition"] = cmbSignaturePosition.Text;
                // The spinner's decimal value, which the designer limits to the range 6 to 20.
                lstOptions["SignaturePositionFontSize"] = numUpDownFontSize.Value;
                // Checkbox states are stored as 0 or 1. Load turns them back with Convert.ToInt32
                // followed by Convert.ToBoolean.
                lstOptions["PenDisplay"] = Convert.ToInt32(chkPendisplay.Checked);
                lstOptions["InkColor"] = Convert.ToString(inkColor);
                lstOptions["MaximumEnlargementFactor"] = Convert.ToInt32(chkMaxEnlargeFactor.Checked);
                // The percentage text is stored even when the checkbox is off. It is only checked
                // when the checkbox is on.
                lstOptions["MaximumEnlargementFactorValue"] = txtMaxEnlargeFactorValue.Text;

                // When the limit is enabled, an invalid value clears the box and moves focus to
                // it, so the user can type a new one before Apply is tried again.
                if (chkMaxEnlargeFactor.Checked)
                {
                    if (!ValidateMaxEnlargeFactorValue())
                    {
                        txtMaxEnlargeFactorValue.Clear();
                        txtMaxEnlargeFactorValue.Focus();
                        return false;
                    }

                }

                // Verify input for Minimum number of points required for valid signature is required.
                var signaturePoints = txtSignaturePoints.Text;
                // An empty minimum-points box shows the empty-or-invalid message, moves focus to
                // the box and cancels the save.
                if (string.IsNullOrEmpty(signaturePoints))
                {
                    MessageBox.Show(ResourceSigner.Preferences_Msg_Minimum_SignaturePoints_Null_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtSignaturePoints.Focus();
                    return false;
                }
                else if (!IsNumber(signaturePoints))
                {
                    // Text that Int32.TryParse rejects, such as a value too big for Int32 like
                    // "99999999999", shows the same message as an empty box.
                    MessageBox.Show(ResourceSigner.Preferences_Msg_Minimum_SignaturePoints_Null_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtSignaturePoints.Focus();
                    return false;

                }
                else if (int.Parse(signaturePoints) < 1 || int.Parse(signaturePoints) > 10000)
                {
                    // The allowed range is 1 to 10000 inclusive, so "0" and "10001" end up here.
                    // Unlike the two branches above, this one does not move focus.
                    MessageBox.Show(ResourceSigner.Preferences_Msg_Minimum_SignaturePoints_Limits, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Dynamic-stamp fields are saved only while the Dynamic radio button is selected.
                // Otherwise the previously stored field names and image path are written back
                // unchanged.
                if (radioDynamicStamp.Checked == true)
                {
                    lstOptions["FieldName1"] = txtField1.Text.ToString();
                    lstOptions["FieldName2"] = txtField2.Text.ToString();
                    lstOptions["FieldName3"] = txtField3.Text.ToString();
                    // This is only a first value. When the file exists it is replaced below by the
                    // path of the copied image.
                    lstOptions["BackgroundImagePath"] = txtBackgrondImagePath.Text.ToString(); ;

                    // At least one of the three trimmed field texts, or the image path, must be
                    // non-empty. The path is tested without trimming.
                    if (string.IsNullOrEmpty(txtField1.Text.Trim().ToString()) && string.IsNullOrEmpty(txtField2.Text.Trim().ToString()) && string.IsNullOrEmpty(txtField3.Text.Trim().ToString()) && string.IsNullOrEmpty(txtBackgrondImagePath.Text.ToString()))
                    {
                        MessageBox.Show(ResourceSigner.frmMain_MSG_DynamicStamp_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false; ;
                    }
                    else
                    {
                        // Checks the layout against the background image, or against the default
                        // 400x200 canvas. That method shows its own message, so a false result
                        // here just cancels the save.
                        var result = checkDynamicStampConfiguration();

                        if (result == false)
                        {
                            return false;
                        }
                        else
                        {
                            // checkDynamicStampConfiguration has already rejected a non-empty path
                            // to a missing file, so in practice this is false only when no image
                            // path was given.
                            if (File.Exists(txtBackgrondImagePath.Text) == true)
                            {
                                var imageFileName = Path.GetFileName(txtBackgrondImagePath.Text.ToString());
                                // A fixed Dynamic Stamps folder under CommonApplicationData holds
                                // the one active background image.
                                var imagePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\Dynamic Stamps";
                                // If the folder does not exist, GetFiles below throws, and the
                                // outer catch reports the error.
                                DirectoryInfo imageDirectory = new DirectoryInfo(imagePath);
                                var imageFilePath = imagePath + "\\" + imageFileName;
                                // Skips the copy when the box already holds the copied path, so
                                // applying again without browsing does not delete the very file it
                                // would copy. The comparison is ordinal and case-sensitive.
                                if (txtBackgrondImagePath.Text != imageFilePath)
                                {
                                    // Empties the folder before copying, so only the newly chosen
                                    // image is left in it.
                                    foreach (FileInfo file in imageDirectory.GetFiles())
                                    {
                                        {
                                            // FileInfo.Delete fails on read-only files, so
                                            // read-only files first get Normal attributes and are
                                            // then deleted.
                                            if (file.IsReadOnly == false)
                                                file.Delete();
                                            else if (file.IsReadOnly)
                                            {
                                                file.Attributes = FileAttributes.Normal;
                                                file.Delete();
                                            }
                                        }
                                    }
                                    // Copies with overwrite enabled. This copy is what later
                                    // sessions read.
                                    File.Copy(txtBackgrondImagePath.Text, imagePath + "\\" + imageFileName, true);
                                }
                                // Stores the path of the copy, so the next Load shows that path
                                // and the comparison above then skips the copy.
                                lstOptions["BackgroundImagePath"] = imagePath + "\\" + imageFileName;
                            }
                        }
                    }
                }


                // Written only after the signature-point checks and any dynamic-stamp checks have
                // passed.
                lstOptions["MinSignaturePoints"] = txtSignaturePoints.Text;

                
                // "2" means dynamic and "1" means static. Load tests for "2" and treats any other
                // value as static.
                if (radioDynamicStamp.Checked == true)
                    lstOptions["StampType"] = "2";
                else
                    lstOptions["StampType"] = "1";

              
                // Editable-text-comment setting, stored as 0 or 1.
                lstOptions["TextComment"] = Convert.ToInt32(chkEditComment.Checked);
                // The single place where the collected values are written. Every return before
                // this leaves the store untouched.
                objRegUpdate.SetRegistryValues(lstOptions);
                // The default signer goes to the XML file, not the registry store. It runs after
                // the registry write, and its errors are reported by its own catch without
                // changing this method's true result.
                SetDefaultSigner();

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, such as a failed file copy or a Convert.ToInt32 failure during the
                // enlargement check, are shown to the user. Returning false keeps the OK dialog
                // open.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Tests whether the three dynamic-stamp texts, drawn in Arial 12, fit on the background
        /// image. If no path is given it uses a 400x200 white canvas instead. It fails when the
        /// stacked line heights plus spacing plus a 10 px margin reach the image height, or when
        /// the widest line is more than half the image width. Each failure shows its own message,
        /// with different wording for a custom image and the default canvas.
        /// </summary>
        private bool checkDynamicStampConfiguration()
        {
            System.Drawing.Bitmap myBitmap = null;
            System.Drawing.Bitmap newBitmap = null;
            // Stays at 1 for any DPI that is not listed below, for example 110.
            float factor = 1;
            try
            {
                // Maps the usual Windows DPI settings to a scale. For example 120 DPI gives 1.25,
                // which turns the 40 px three-line spacing into 50.
                if (_screenDPIX == 96.0f)
                {
                    factor = 1.0f;
                }
                else if (_screenDPIX == 120.0f)
                {
                    factor = 1.25f;
                }
                else if (_screenDPIX == 144.0f)
                {
                    factor = 1.5f;
                }
                else if (_screenDPIX == 168.0f)
                {
                    factor = 1.75f;
                }
                else if (_screenDPIX == 192.0f)
                {
                    factor = 2.0f;
                }
                // The measuring font is always Arial 12, whatever the Font tab is set to.
                var font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);

                var isCustomImage = false;
                if (!string.IsNullOrEmpty(txtBackgrondImagePath.Text))
                {
                    if (File.Exists(txtBackgrondImagePath.Text) == true)
                    {

                        isCustomImage = true;
                        // Bitmap.FromFile throws for files that are not images. This method has no
                        // catch, so the exception goes to ApplyChanges' catch.
                        myBitmap = (Bitmap)Bitmap.FromFile(txtBackgrondImagePath.Text);
                        var width = Convert.ToInt32(myBitmap.Width);
                        var height = Convert.ToInt32(myBitmap.Height);

                        // Redraws the image into a new bitmap of the same size and resolution. new
                        // Bitmap(width, height) uses a 32-bit ARGB format, so Graphics.FromImage
                        // below works even when the source has an indexed pixel format, which GDI+
                        // cannot draw on.
                        newBitmap = new Bitmap(width, height);
                        newBitmap.SetResolution(myBitmap.HorizontalResolution, myBitmap.VerticalResolution);
                        using (var gps = Graphics.FromImage(newBitmap))
                        {
                            gps.DrawImage(myBitmap, 0, 0, width, height);
                        }

                        // Disposing the loaded image releases the file lock that FromFile holds.
                        // From here on, myBitmap refers to the redrawn copy.
                        myBitmap.Dispose();
                        myBitmap = newBitmap;
                    }
                    else
                    {
                        // A non-empty path to a file that does not exist is rejected here, before
                        // anything is measured.
                        MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_File_Notexists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    // With no background image, the canvas is 400x200 pixels at 96 DPI filled with
                    // white. That gives a width limit of 200 and a height limit of 200.
                    var width = Convert.ToInt32(400);
                    var height = Convert.ToInt32(200);

                    myBitmap = new Bitmap(width, height);
                    myBitmap.SetResolution(96.0f, 96.0f);
                    var graph = System.Drawing.Graphics.FromImage(myBitmap);

                    var Brush = new System.Drawing.SolidBrush(Color.White);
                    graph.FillRectangle(Brush, 0, 0, myBitmap.Width, myBitmap.Height);
                    graph.Dispose();

                }

                int lineSpacing;
                int TotalHeight;

                // The Graphics is drawn over the chosen bitmap. Its VisibleClipBounds supply the
                // bitmap's width and height used as the limits below.
                var photoGraph = System.Drawing.Graphics.FromImage(myBitmap);
                var size = photoGraph.MeasureString(txtField1.Text, font);
                var height1 = Convert.ToInt32(size.Height);
                var height2 = Convert.ToInt32(photoGraph.MeasureString(txtField2.Text, font).Height);
                var height3 = Convert.ToInt32(photoGraph.MeasureString(txtField3.Text, font).Height);
                // Adds the rounded heights of all three lines. Empty fields are measured as well.
                TotalHeight = height1 + height2 + height3;

                var width1 = photoGraph.MeasureString(txtField1.Text, font).Width;
                var width2 = photoGraph.MeasureString(txtField2.Text, font).Width;
                var width3 = photoGraph.MeasureString(txtField3.Text, font).Width;

                // Takes the widest of the three lines, each truncated to a whole pixel.
                var bWidth = Math.Max((int)width1, Math.Max((int)width2, (int)width3));

                // If all three fields are filled, the spacing is 40 times the factor. If any two
                // are filled, it is 20 times the factor. With one field or none it is 0. For
                // example, two fields at 144 DPI give 20 × 1.5 = 30.
                if (!string.IsNullOrEmpty(txtField1.Text) && !string.IsNullOrEmpty(txtField2.Text) && !string.IsNullOrEmpty(txtField3.Text))
                {
                    lineSpacing = Convert.ToInt32(40 * factor);
                }
                else if ((!string.IsNullOrEmpty(txtField1.Text) && !string.IsNullOrEmpty(txtField2.Text)) ||
                         (!string.IsNullOrEmpty(txtField2.Text) && !string.IsNullOrEmpty(txtField3.Text)) ||
                         (!string.IsNullOrEmpty(txtField1.Text) && !string.IsNullOrEmpty(txtField3.Text)))
                {
                    lineSpacing = Convert.ToInt32(20 * factor);
                }
                else
                {
                    lineSpacing = 0;
                }

                // Example on the default canvas of height 200: three lines of 19 px give 57, plus
                // 40 spacing at 96 DPI and the 10 margin, is 107, which fits. A total text height
                // of 160 would give 210 and fail. Because the test is >=, reaching the image
                // height exactly also fails.
                if (TotalHeight + lineSpacing + 10 >= (int)photoGraph.VisibleClipBounds.Height)
                {
                    if (isCustomImage)
                    {
                        MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_ExceedHeight, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_Exceed_DefaultHeight, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }

                // The widest line may use at most half the image width. On the 400 px canvas, 200
                // is accepted and 201 is rejected.
                if (bWidth > (int)photoGraph.VisibleClipBounds.Width / 2)
                {

                    if (isCustomImage)
                    {
                        MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_ExceedWidth, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_Exceed_DefaultWidth, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }



                // Reached only when both the height test and the width test pass.
                return true;

            }
            finally
            {
                // Runs on every return path, including the early returns after messages, so
                // measuring leaves no bitmap in memory.
                if (myBitmap != null)
                {
                    myBitmap.Dispose();
                }
                if (newBitmap != null)
                {
                    newBitmap.Dispose();
                }
            }

        }

        /// <summary>
        /// To Check the number 
        /// </summary>
        private bool IsNumber(string input)
        {
            // Uses Int32.TryParse with the default integer style, which allows an optional sign
            // and surrounding whitespace. "12" gives true; "1.5" and "" give false. The parsed
            // value itself is not used.
            int result = 0;
            bool isParsed = Int32.TryParse(input, out result);
            return isParsed;
        }

        /// <summary>
        /// To set the current signer information as default
        /// signer
        /// </summary>
        private void SetDefaultSigner()
        {
            // Copies the name and email boxes into the DefaultSigner element of the XML file and
            // saves at once. If the first or last name is blank, the element is removed. Otherwise
            // it is updated or created only when a Signer with the same "First Last" name already
            // exists. It needs _configFilePath from Load and does nothing when that file is
            // absent.
            try
            {

                // A first or last name that is blank after trimming clears the default signer
                // instead of setting it.
                if (txtFirstName.Text.Trim() == string.Empty || txtLastName.Text.Trim() == string.Empty)
                {
                    if (File.Exists(_configFilePath))
                    {
                        _docElement = _xmlDoc.DocumentElement;
                        if (_docElement != null)
                        {
                            var node = _docElement.SelectSingleNode("DefaultSigner");
                            if (node != null)
                            {
                                _docElement.RemoveChild(node);
                                // The removal is saved only if a DefaultSigner element was
                                // actually there.
                                _xmlDoc.Save(_configFilePath);
                            }
                        }
                    }
                    return;
                }
                if (File.Exists(_configFilePath))
                {
                    _docElement = _xmlDoc.DocumentElement;
                    if (_docElement != null)
                    {
                        var blnExists = false;
                        // Compares "First Last" exactly and case-sensitively against the trimmed
                        // boxes, and keeps scanning after a match. A name that was typed but never
                        // added as a signer does not become the default.
                        foreach (XmlNode xmlNode in _docElement.SelectNodes("Signer"))
                        {
                            // A Signer element missing FirstName or LastName makes
                            // SelectSingleNode return null; the resulting exception goes to the
                            // catch below.
                            var fName = xmlNode.SelectSingleNode("FirstName").InnerText + " " +
                                        xmlNode.SelectSingleNode("LastName").InnerText;
                            var newName = txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim();
                            if (fName == newName)
                            {
                                blnExists = true;
                            }
                        }

                        if (blnExists)
                        {
                            // An existing DefaultSigner element has its three children updated in
                            // place.
                            var node = _docElement.SelectSingleNode("DefaultSigner");
                            if (node != null)
                            {
                                node.SelectSingleNode("FirstName").InnerText = txtFirstName.Text.Trim();
                                node.SelectSingleNode("LastName").InnerText = txtLastName.Text.Trim();
                                node.SelectSingleNode("eMail").InnerText = txteMail.Text.Trim();

                                _xmlDoc.Save(_configFilePath);
                            }
                            else
                            {
                                // Otherwise a new DefaultSigner is built, with FirstName, LastName
                                // and eMail children, and appended after the Signer elements under
                                // the root.
                                var strSigner = _xmlDoc.CreateElement("DefaultSigner");
                                var eleFName = _xmlDoc.CreateElement("FirstName");
                                var txtFName = _xmlDoc.CreateTextNode(txtFirstName.Text);
                                eleFName.AppendChild(txtFName);
                                strSigner.AppendChild(eleFName);
                                var eleLName = _xmlDoc.CreateElement("LastName");
                                var txtLName = _xmlDoc.CreateTextNode(txtLastName.Text);
                                eleLName.AppendChild(txtLName);
                                strSigner.AppendChild(eleLName);
                                var elEmail = _xmlDoc.CreateElement("eMail");
                                var txtEmail = _xmlDoc.CreateTextNode(txteMail.Text.Trim());
                                elEmail.AppendChild(txtEmail);
                                strSigner.AppendChild(elEmail);
                                _xmlDoc.DocumentElement.AppendChild(strSigner);
                                _xmlDoc.Save(_configFilePath);

                            }

                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // XML or file errors are shown to the user; ApplyChanges still returns true.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        /// <summary>
        /// To validate the Max enlargement input values
        /// </summary>
        private bool ValidateMaxEnlargeFactorValue()
        {
            // A blank enlargement percentage shows a warning and fails the check.
            if (txtMaxEnlargeFactorValue.Text.Trim() == string.Empty)
            {
                MessageBox.Show(ResourceSigner.Preferences_MSG_EnlargementPercent, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // The range is 0 to 100 inclusive. The designer's MaxLength of 3 and the digit-only
            // key filter limit typed values to 0 to 999, so "150" fails here. Pasted text that is
            // not a number makes Convert.ToInt32 throw, and ApplyChanges' catch reports it.
            if (Convert.ToInt32(txtMaxEnlargeFactorValue.Text) < 0 || Convert.ToInt32(txtMaxEnlargeFactorValue.Text) > 100)
            {
                MessageBox.Show(ResourceSigner.Preferences_MSG_EnlargementPercent, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// To load signer infomation like signer name 
        /// </summary>
        private void LoadSignerInfo()
        {
            // Rebuilds the signer list: a "None" entry first, then one "First Last" entry per
            // Signer element in document order. Because of this, list index i matches the i-th
            // Signer node counted from 1, which cmbSelectSigner_SelectedIndexChanged relies on.
            if (File.Exists(_configFilePath))
            {
                _docElement = _xmlDoc.DocumentElement;
                if (_docElement != null)
                {
                    cmbSelectSigner.Items.Clear();
                    cmbSelectSigner.Items.Add(ResourceSigner.Common_ComboboxItem_None);
                    // Selecting "None" fires the selection handler, which empties the name and
                    // email boxes. Callers that fill those boxes must do so after this call.
                    cmbSelectSigner.SelectedIndex = 0;
                    // A root element with no children leaves only the "None" entry.
                    if (_docElement.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode xmlNode in _docElement.SelectNodes("Signer"))
                        {
                            var fName = xmlNode.SelectSingleNode("FirstName").InnerText + " " + xmlNode.SelectSingleNode("LastName").InnerText;
                            cmbSelectSigner.Items.Add(fName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler to hanlde the form load event
        /// This will set the UI for all the controls
        /// loading configuration values
        /// </summary>
        private void PreferencesForm_Load(object sender, EventArgs e)
        {
            // Localized captions and the culture-specific layout are applied before any values are
            // loaded.
            SetCultureInfoControls();
            using (Graphics currentGraphics = CreateGraphics())
            {
                // The real DPI replaces the default of 96; the dynamic-stamp check uses it for
                // line spacing.
                _screenDPIX = currentGraphics.DpiX;
            }

            try
            {

                // Three fixed font names, which SetFontAttributes and the font-type handler map to
                // GDI+ families.
                cmbFontType.Items.Add("Helvetica");
                cmbFontType.Items.Add("Courier");
                cmbFontType.Items.Add("Times");

                // The resource items are inserted in the order 0, 1, 4, 2, 3, so the list order
                // differs from the resource numbering. The stored value is the caption text, so
                // FindStringExact finds it at any index.
                cmbSignaturePosition.Items.Insert(0, ResourceSigner.Preferences_SignaturePosition_Item0);
                cmbSignaturePosition.Items.Insert(1, ResourceSigner.Preferences_SignaturePosition_Item1);
                cmbSignaturePosition.Items.Insert(2, ResourceSigner.Preferences_SignaturePosition_Item4);
                cmbSignaturePosition.Items.Insert(3, ResourceSigner.Preferences_SignaturePosition_Item2);
                cmbSignaturePosition.Items.Insert(4, ResourceSigner.Preferences_SignaturePosition_Item3);

                // Font sizes start at 6 and go up by 2 for seven entries: 6, 8, 10, 12, 14, 16,
                // 18.
                var intFontSize = 6;
                for (var intFont = 0; intFont < 7; intFont++)
                {
                    cmbFontSize.Items.Insert(intFont, intFontSize.ToString());
                    intFontSize += 2;
                }
                // Pencil width and ink thickness both offer the values 1 to 10.
                for (var i = 0; i < 10; i++)
                {
                    cmbPencilwidth.Items.Insert(i, Convert.ToString(i + 1));
                    cmbInkthickness.Items.Insert(i, Convert.ToString(i + 1));
                }

                var objRegUpdate = new UpdateRegistry();
                Dictionary<string, object> lstRegValues = objRegUpdate.GetRegistryValues();
                // FindStringExact returns -1 when the stored name is not in the list, which leaves
                // nothing selected. Selecting a font fires cmbFontType_SelectedIndexChanged, which
                // fills the style list before the style is set below.
                cmbFontType.SelectedIndex = cmbFontType.FindStringExact((string)lstRegValues["FontName"]);
                cmbFontSize.SelectedIndex = cmbFontSize.FindStringExact((string)lstRegValues["FontSize"]);
                // Colours are stored without '#', so one is added first; for example "FF0080"
                // becomes "#FF0080".
                txtColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#" + lstRegValues["FontColor"]);
                // This must come after the font type so that the style list exists. On a
                // DropDownList combo box, setting Text selects the matching entry, if there is
                // one.
                cmbFontStyle.Text = (string)lstRegValues["FontStyle"];
                cmbSignaturePosition.SelectedIndex = cmbSignaturePosition.FindStringExact((string)lstRegValues["SignaturePosition"]);
                // A stored value outside 6 to 20 makes the spinner throw. The outer catch then
                // ends the load early, and later controls keep their designer values.
                numUpDownFontSize.Value = Convert.ToDecimal(lstRegValues["SignaturePositionFontSize"]);
                // The stored 0 or 1 is turned back into a checkbox state.
                chkPendisplay.Checked = Convert.ToBoolean(Convert.ToInt32(lstRegValues["PenDisplay"]));
                cmbInkthickness.SelectedIndex = cmbInkthickness.FindStringExact((string)lstRegValues["InkThickness"]);
                cmbPencilwidth.SelectedIndex = cmbPencilwidth.FindStringExact((string)lstRegValues["PencilWidth"]);
                txtPencilColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#" + lstRegValues["PencilColor"]);
                // A direct cast, so the stored value must be a string. Any other type throws
                // InvalidCastException, which the catch below reports.
                txtSignaturePoints.Text = (string)lstRegValues["MinSignaturePoints"];
                chkMaxEnlargeFactor.Checked = Convert.ToBoolean(Convert.ToInt32(lstRegValues["MaximumEnlargementFactor"]));
                txtMaxEnlargeFactorValue.Text = (string)lstRegValues["MaximumEnlargementFactorValue"];
                txtInkColor.BackColor = System.Drawing.ColorTranslator.FromHtml("#" + lstRegValues["InkColor"]);


                // The value box is enabled exactly when the checkbox is checked, matching
                // chkMaxEnlargeFactor_CheckedChanged.
                if (chkMaxEnlargeFactor.Checked)
                {
                    txtMaxEnlargeFactorValue.Enabled = true;
                }
                else
                {
                    txtMaxEnlargeFactorValue.Enabled = false;
                }
                txtField1.Text = Convert.ToString(lstRegValues["FieldName1"]);
                txtField2.Text = Convert.ToString(lstRegValues["FieldName2"]);
                txtField3.Text = Convert.ToString(lstRegValues["FieldName3"]);

                // Read-only but enabled: the path can be seen and selected, but it only changes
                // through Browse.
                txtBackgrondImagePath.ReadOnly = true;
                txtBackgrondImagePath.Enabled = true;
                txtBackgrondImagePath.Text = Convert.ToString(lstRegValues["BackgroundImagePath"]);


                // Loads the static stamp name-to-path map from the same store that LoadStampInfo
                // uses.
                Stamplist = objRegUpdate.GetStaticStampList();
                var keysList = Stamplist.Select(item => item.Key).ToList();
                // The name box and Browse button stay locked until "Add New" puts the stamp
                // section into edit mode.
                btncancelStamp.Enabled = false;
                txtStaticStampName.Enabled = false;
                btnStaticStampBrowse.Enabled = false;

                // Setting SelectedIndex to 0 on each pass leaves the first stamp selected and
                // fires cmbSelectStaticStamp_SelectedIndexChanged, which fills the name and path
                // boxes. An empty list leaves nothing selected.
                for (var i = 0; i < keysList.Count; i++)
                {
                    this.cmbSelectStaticStamp.Items.Add(keysList[i]);
                    cmbSelectStaticStamp.SelectedIndex = 0;
                }

                // For a dynamic stamp, Preview is enabled only when some field text or an image
                // path is present.
                if (lstRegValues["StampType"].ToString() == "2")
                {
                    if (!string.IsNullOrEmpty(txtField1.Text) || !string.IsNullOrEmpty(txtField2.Text) || !string.IsNullOrEmpty(txtField3.Text) || !string.IsNullOrEmpty(txtBackgrondImagePath.Text))
                        btnDynamicStampPreview.Enabled = true;
                    else
                        btnDynamicStampPreview.Enabled = false;

                    this.grpStaticStampConfig.Visible = false;
                    this.grpDynamicStampConfig.Visible = true;
                    // Checking Dynamic unchecks Static in the same container, which fires
                    // radioStaticStamp_CheckedChanged.
                    this.radioDynamicStamp.Checked = true;
                }
                else
                {
                    grpStaticStampConfig.Visible = true;
                    grpDynamicStampConfig.Visible = false;
                    // Static is already checked in the designer, so this raises no change event.
                    radioStaticStamp.Checked = true;
                }

                //*** To set the font related attributes
                SetFontAttributes();

                //*** acts as default button for enter key
                AcceptButton = btnOK;

                //*** Signer Info
                cmbSelectSigner.Items.Clear();
                // Puts a "None" entry in place so the selection handler has an item before the
                // config file is read.
                cmbSelectSigner.Items.Add(ResourceSigner.Common_ComboboxItem_None);
                cmbSelectSigner.SelectedIndex = 0;

                // A fixed file under CommonApplicationData. It must be set before LoadSignerInfo
                // and before any signer or default-signer code runs.
                _configFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                _configFilePath += "\\ixsaLia Signer Duo\\ixsaLia Signer\\ixsaLiaSigner.cfg";
                if (File.Exists(_configFilePath))
                {
                    // A parse error is caught here so the rest of the dialog still loads; the user
                    // is told the signer information is corrupted.
                    try
                    { _xmlDoc.Load(_configFilePath); }
                    catch (Exception)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_InfCorrupted, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Rebuilds the signer list; its "None" selection empties the name boxes.
                LoadSignerInfo();

                // The default signer is filled in after the rebuild. Otherwise LoadSignerInfo's
                // "None" selection would blank it again.
                _docElement = _xmlDoc.DocumentElement;
                if (_docElement != null)
                {
                    var defaultSignerInf = _docElement.SelectSingleNode("DefaultSigner");
                    if (defaultSignerInf != null)
                    {
                        txtFirstName.Text = defaultSignerInf.SelectSingleNode("FirstName").InnerText;
                        txtLastName.Text = defaultSignerInf.SelectSingleNode("LastName").InnerText;
                        txteMail.Text = defaultSignerInf.SelectSingleNode("eMail").InnerText;
                        var newName = txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim();
                        // Selecting the matching entry fires the selection handler, which reloads
                        // the same values from the Signer node and enables Remove.
                        foreach (string item in cmbSelectSigner.Items)
                        {
                            if (item == newName)
                                cmbSelectSigner.SelectedItem = newName;
                        }
                    }

                }
                // The editable-text-comment setting, stored as 0 or 1.
                chkEditComment.Checked = Convert.ToBoolean(Convert.ToInt32(lstRegValues["TextComment"]));
                
                // The assignments above fired change handlers that set _dirty. Clearing it here
                // means opening the dialog and pressing OK without edits saves nothing.
                _dirty = false;
                btnApply.Enabled = false;
            }
            catch (Exception ex)
            {                            
                // Any load error is shown, and controls not yet set keep their designer values.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }

        }

        /// <summary>
        /// Replaces the designer captions with ResourceSigner strings for the current culture. For
        /// es-ES it also widens the form and the tab control and moves each input just to the right
        /// of its label, giving the labels in a group a common left edge and width. For other
        /// cultures only the Signature Details group and two text boxes are moved.
        /// </summary>
        private void SetCultureInfoControls()
        {
            this.tabSignerInfo.Text = ResourceSigner.Preferences_tabSignerInfo;
            this.gbSignerInfo.Text = ResourceSigner.Preferences_DefaultSign;
            this.btnRemoveSigner.Text = ResourceSigner.Preferences_AltRemove;
            this.btnAddSigner.Text = ResourceSigner.Common_AltAdd;
            this.lblSelectSigner.Text = ResourceSigner.Common_Selectsigner;
            this.lbleMail.Text = ResourceSigner.Common_Email + ":";
            this.lblLastName.Text = ResourceSigner.Common_LastName + ":";
            this.lblFirstName.Text = ResourceSigner.SignCapture_FirstName + ":";
            this.tabSignatureCapture.Text = ResourceSigner.Common_SignatureCapture;
            this.gbSignatureDrawingOption.Text = ResourceSigner.Preferences_SignatureDrawingOption;
            this.btnInkColor.Text = ResourceSigner.Preferences_Color;
            this.lblInkColor.Text = ResourceSigner.Preferences_InkColor;
            this.gbSignatureDetails.Text = ResourceSigner.Preferences_SignatureDetails;
            this.gbSignatureProcessing.Text = ResourceSigner.Preferences_SignatureProcessing;
            this.lblFntSize.Text = ResourceSigner.Preferences_FontSize + ":";
            this.chkMaxEnlargeFactor.Text = ResourceSigner.Preferences_MaxEnlargeFactor;
            this.lblSignPositionLabel.Text = ResourceSigner.Preferences_SignaturePosition + ":";
            this.chkPendisplay.Text = ResourceSigner.Preferences_Pendisplay;
            this.tabComments.Text = ResourceSigner.Preferences_Font;
            this.commentsbox.Text = ResourceSigner.Preferences_FontOptions;
            this.label1.Text = ResourceSigner.Preferences_FontOptionsApply;
            this.gbFontEffects.Text = ResourceSigner.Preferences_FontEffects;
            this.btnColor.Text = ResourceSigner.Preferences_Color;
            this.gbSample.Text = ResourceSigner.Preferences_Sample;
            this.txtSample.Text = ResourceSigner.Common_IxsaliaSigner;
            this.lblFontStyle.Text = ResourceSigner.Preferences_FontStyle;
            this.lblFontSize.Text = ResourceSigner.Preferences_FontSize;
            this.lblFont.Text = ResourceSigner.Preferences_FontName;
            this.tabPencil.Text = ResourceSigner.Preferences_Pencil;
            this.groupBox1.Text = ResourceSigner.Preferences_PencilDraw;
            this.lblLineWidth.Text = ResourceSigner.Preferences_LineWidth + ":";
            this.btnPencilColor.Text = ResourceSigner.Preferences_Color;
            this.lbllinecolor.Text = ResourceSigner.Preferences_LineColor + ":";
            this.lblSignaturePoints.Text = @ResourceSigner.Preferences_lblMinSignaturePoints;
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.btnCancel.Text = ResourceSigner.Common_AltCancel;
            this.btncancelStamp.Text = ResourceSigner.Common_AltCancel;
            this.btnApply.Text = ResourceSigner.Common_AltApply;
            this.lblInkThickness.Text = ResourceSigner.Preferences_InkThickness + ":";
            this.tabStamp.Text = ResourceSigner.Preferences_Stamp;
            this.lblStampType.Text = ResourceSigner.Preferences_StampType;
            this.radioStaticStamp.Text = ResourceSigner.Preferences_Static;
            this.radioDynamicStamp.Text = ResourceSigner.Preferences_Dynamic;
            btnBrowse.Text = ResourceSigner.Certfrm_Browse;
            this.btnDynamicStampPreview.Text = ResourceSigner.Preferences_Preview;
            this.btnStaticStampPreview.Text = ResourceSigner.Preferences_Preview;
            this.btnAddStaticStamp.Text = ResourceSigner.Preferences_Stamp_AddNew;
            this.btnRemoveStamp.Text = ResourceSigner.Preferences_AltRemove;
            this.lblStaticStampName.Text = ResourceSigner.Preferences_StaticStamp_Name;
            this.lblStaticStampImage.Text = ResourceSigner.Preferences_Staticstamp_Image;
            this.grpDynamicStampConfig.Text = ResourceSigner.preferences_DynamicStamp_Config;
            this.grpStaticStampConfig.Text = ResourceSigner.preferences_StaticStamp_Config;
            this.lblStaticStamp.Text = ResourceSigner.frmStatic_SelectStamp + ":";
            this.btnStaticStampBrowse.Text = ResourceSigner.Certfrm_Browse;
            this.btnBrowse.Text = ResourceSigner.Certfrm_Browse;
            this.lblDynamicConfig.Text = ResourceSigner.Preferences_Dynamicstamp_EnterFields;
            this.lblBackgroundImage.Text = ResourceSigner.Preferences_Dynamicstamp_ImageSelect;
            this.chkEditComment.Text = ResourceSigner.Preferences_TextComment_Editable;
            this.grpTextComment.Text = ResourceSigner.Annotation_Title;
            this.tabTextComment.Text = ResourceSigner.Annotation_Title;
            this.Text = ResourceSigner.Preferences_Title;

            // The culture is compared by name, so only exactly "es-ES" gets the wider layout.
            if (CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                this.lblStaticStampName.Text = this.lblStaticStampName.Text + ":";
                // The tab control and the form both grow by 50 px, so the tab control still fits
                // inside the form.
                tabPreferences.Width = tabPreferences.Width + 50;
                this.Width = this.Width + 50;
                lblLastName.AutoSize = false;
                lblFirstName.AutoSize = false;
                lbleMail.AutoSize = false;
                lblSignPositionLabel.AutoSize = false;
                lblSignPositionLabel.Left = gbSignatureDetails.Left - 5;
                lblSignPositionLabel.Width = cmbSignaturePosition.Left - 15;
                lblSignPositionLabel.Top = gbSignatureDetails.Top + 5;
                lblFntSize.AutoSize = false;
                lblFntSize.Left = gbSignatureDetails.Left - 5;
                lblFntSize.Width = numUpDownFontSize.Left - 15;
                lblFntSize.Top = lblSignPositionLabel.Left + lblSignPositionLabel.Top + 20;
                cmbSignaturePosition.Left = lblSignPositionLabel.Right + 5;
                numUpDownFontSize.Left = lblFntSize.Right + 5;
                // Gives the email and name labels the Select Signer label's X position, width and
                // height, so their text boxes line up in one column.
                lbleMail.SetBounds(lblSelectSigner.Location.X, lbleMail.Location.Y, lblSelectSigner.Width, lblSelectSigner.Height);
                lblLastName.SetBounds(lblSelectSigner.Location.X, lblLastName.Location.Y, lblSelectSigner.Width, lblSelectSigner.Height);
                lblFirstName.SetBounds(lblSelectSigner.Location.X, lblFirstName.Location.Y, lblSelectSigner.Width, lblSelectSigner.Height);
                txtFirstName.Left = lblFirstName.Right + 3;
                txtLastName.Left = lblFirstName.Right + 3;
                cmbSelectSigner.Left = lblSelectSigner.Right + 3;
                txteMail.Left = lbleMail.Right + 3;
                btnAddSigner.SetBounds(txteMail.Location.X, btnAddSigner.Location.Y, btnAddSigner.Width, btnAddSigner.Height);
                btnRemoveSigner.Left = btnAddSigner.Right + 15;

                lbllinecolor.AutoSize = false;
                lbllinecolor.SetBounds(lblLineWidth.Location.X, lbllinecolor.Location.Y, lblLineWidth.Width, lblLineWidth.Height);
                txtPencilColor.Left = lbllinecolor.Right + 3;
                btnPencilColor.Left = txtPencilColor.Right + 10;
                cmbPencilwidth.Left = lblLineWidth.Right + 3;

                lblStaticStamp.AutoSize = false;
                lblStaticStampImage.AutoSize = false;
                lblStaticStamp.SetBounds(lblStaticStampName.Location.X, lblStaticStamp.Location.Y, lblStaticStampName.Width, lblStaticStampName.Height);
                lblStaticStampImage.SetBounds(lblStaticStampName.Location.X, lblStaticStampImage.Location.Y, lblStaticStampName.Width, lblStaticStampName.Height);
                txtStaticStampName.Left = lblStaticStampName.Right + 3;
                cmbSelectStaticStamp.Left = lblStaticStamp.Right + 3;
                btnStaticStampPreview.Left = cmbSelectStaticStamp.Right + 20;
                // The stamp button row starts at one quarter of the stamp-name label's width, and
                // each following button sits 15 px to the right of the one before.
                btnAddStaticStamp.Left = lblStaticStampName.Width / 4;
                btnRemoveStamp.Left = btnAddStaticStamp.Right + 15;
                btncancelStamp.Left = btnRemoveStamp.Right + 15;
                btnStaticStampBrowse.Left = btnStaticStampPreview.Left;
                txtStaticStampPath.Left = btnStaticStampBrowse.Left - 17 - txtStaticStampPath.Width;
                grpStaticStampConfig.Width = btnStaticStampPreview.Right + 25;
                label1.MaximumSize = new Size(commentsbox.Width - 5, 0);
                txtInkColor.Left = lblInkColor.Right + 3;
                txtInkColor.Top = btnInkColor.Top;
                btnInkColor.Left = txtInkColor.Right + 10;
                lblInkThickness.Left = btnInkColor.Right + 10;
                cmbInkthickness.Left = lblInkThickness.Right + 3;
                txtSignaturePoints.Left = lblSignaturePoints.Right + 5;

            }
            else
            {
                // Other cultures keep the designer layout except in the Signature Details group,
                // where the labels' auto size is turned off and the inputs are placed just to the
                // right of their labels.
                lblSignPositionLabel.AutoSize = false;
                lblSignPositionLabel.Left = gbSignatureDetails.Left - 5;
                lblSignPositionLabel.Width = cmbSignaturePosition.Left - 15;
                lblSignPositionLabel.Top = gbSignatureDetails.Top + 5;
                lblFntSize.AutoSize = false;
                lblFntSize.Left = gbSignatureDetails.Left - 5;
                lblFntSize.Width = numUpDownFontSize.Left - 15;
                lblFntSize.Top = lblSignPositionLabel.Left + lblSignPositionLabel.Top + 20;
                cmbSignaturePosition.Left = lblSignPositionLabel.Right + 5;
                numUpDownFontSize.Left = lblFntSize.Right + 5;
                txtMaxEnlargeFactorValue.Left = chkMaxEnlargeFactor.Right + 3;
                txtSignaturePoints.Left = lblSignaturePoints.Right + 3;
            }
        }

        /// <summary>
        /// Event handler for apply button
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The dirty flag and the Apply button are cleared only when the save succeeded. After
            // a failure Apply stays enabled.
            if (ApplyChanges())
            {
                _dirty = false;
                btnApply.Enabled = false;
            }
        }

        /// <summary>
        /// Event Handler for OK button click
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The designer gives OK a DialogResult of OK, so the dialog closes without saving when
            // nothing changed.
            if (_dirty)
            {
                if (!ApplyChanges())
                {
                    // DialogResult.None cancels the close, so the user can correct the rejected
                    // value.
                    DialogResult = DialogResult.None;
                }
            }
        }


        /// <summary>
        /// Event Handler for color button click
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            // The chosen colour is kept in txtColor's BackColor and the sample is refreshed with
            // it.
            var dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtColor.BackColor = dlg.Color;
                SetFontAttributes();
            }

        }

        /// <summary>
        /// Event handler to handle select index changed event
        /// </summary>
        private void cmbFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the style list from the styles GDI+ reports for the chosen family, selects
            // the first one, and refreshes the sample.
            try
            {
                var intIndex = -1;
                var blnNormal = false;

                InstalledFontCollection fntCollection = new InstalledFontCollection();
                FontFamily ff = null;

                cmbFontStyle.Items.Clear();

                // "Courier" is looked up as the Courier New family.
                if (cmbFontType.Text == "Courier")
                {
                    ff = new FontFamily("Courier New");
                }
                else if(fntCollection.Families.ToList().Where(font => font.Name.ToUpper() == "TIMES NEW ROMAN" || font.Name.ToUpper()=="ARIAL").ToList().Count > 0)
                {
                    // Other names are looked up only when Times New Roman or Arial is installed.
                    // Otherwise ff stays null and the style list is left empty.
                    ff = new FontFamily(cmbFontType.Text);
                }

                if (ff != null)
                {
                    // Asks GDI+ which of the four styles the family supports.
                    bool italic = ff.IsStyleAvailable(System.Drawing.FontStyle.Italic);
                    bool bold = ff.IsStyleAvailable(System.Drawing.FontStyle.Bold);
                    blnNormal = ff.IsStyleAvailable(System.Drawing.FontStyle.Regular);
                    bool bolditalic = ff.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);

                    // Available styles are added in the order Regular, Italic, Bold, Bold Italic;
                    // intIndex tracks the next free slot.
                    if (blnNormal == true)
                    {
                        intIndex++;
                        cmbFontStyle.Items.Insert(intIndex, ResourceSigner.Preferences_FontStyle_Regular);
                    }
                    if (italic)
                    {
                        intIndex++;
                        cmbFontStyle.Items.Insert(intIndex, ResourceSigner.Preferences_FontStyle_Italic);
                    }
                    if (bold == true)
                    {
                        intIndex++;
                        cmbFontStyle.Items.Insert(intIndex, ResourceSigner.Preferences_FontStyle_Bold);
                    }
                    if (bolditalic == true)
                    {
                        intIndex++;
                        cmbFontStyle.Items.Insert(intIndex, ResourceSigner.Preferences_FontStyle_BoldItalic);
                    }
                    if (cmbFontStyle.Items.Count > 0)
                    {
                        // Selecting the first style fires cmbFontStyle_SelectedIndexChanged, which
                        // also refreshes the sample.
                        cmbFontStyle.SelectedIndex = 0;
                    }

                    // Refreshes the sample directly as well; this matters when the style list ends
                    // up empty.
                    SetFontAttributes();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Event handler to handle select index changed event
        /// </summary>
        private void cmbFontStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetFontAttributes();
        }

        /// <summary>
        /// Event handler to handle check changed event
        /// </summary>
        private void chkUnderline_CheckedChanged(object sender, EventArgs e)
        {
            SetFontAttributes();
        }

        /// <summary>
        /// Event handler to handle select index changed event
        /// </summary>
        private void cmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only marks the dialog dirty; the sample is always drawn at 12 pt, so it is not
            // refreshed.
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle pencil color button click event
        /// </summary>
        private void btnPencilColor_Click(object sender, EventArgs e)
        {
            // The pencil colour is kept in txtPencilColor's BackColor, and ApplyChanges reads it
            // from there.
            var dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtPencilColor.BackColor = dlg.Color;
                _dirty = true;
                btnApply.Enabled = true;
            }
        }

        /// <summary>
        /// Event handler to handle select index changed event
        /// </summary>
        private void cmbPencilwidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle text changed event
        /// </summary>
        private void txtMaxEnlargeFactorValue_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle check changed event
        /// </summary>
        private void chkTransparency_CheckedChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle select index changed event
        /// </summary>
        private void cmbSignaturePosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
            // The font-size spinner and its label are enabled only for the "below, single line"
            // position, matched against its two literal captions. Every other selection disables
            // them.
            if (cmbSignaturePosition.SelectedItem.ToString() == "Below (single line)" || cmbSignaturePosition.SelectedItem.ToString() == "Abajo (una sola línea)")
            {
                numUpDownFontSize.Enabled = true;
                lblFntSize.Enabled = true;
            }
            else
            {
                numUpDownFontSize.Enabled = false;
                lblFntSize.Enabled = false;
            }

        }

        /// <summary>
        /// Event handler to handle text changed event
        /// </summary>
        private void txtAffirmationText_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle text changed event
        /// </summary>
        private void txtSignFldNamePrefix_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle first name text changed event
        /// </summary>
        private void txtFirstName_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle Last name changed event
        /// </summary>
        private void txtLastName_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle email changed event
        /// </summary>
        private void txteMail_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler for Max Enlarge factor checkbox
        /// </summary>
        private void chkMaxEnlargeFactor_CheckedChanged(object sender, EventArgs e)
        {
            // The percentage box can be edited only while the limit is checked.
            if (chkMaxEnlargeFactor.Checked)
            {
                txtMaxEnlargeFactorValue.Enabled = true;
            }
            else
            {
                txtMaxEnlargeFactorValue.Enabled = false;
            }
            _dirty = true;
            btnApply.Enabled = true;

        }

        /// <summary>
        /// Event handler to handle ink color button click event
        /// </summary>
        private void btnInkColor_Click(object sender, EventArgs e)
        {
            // The ink colour is kept in txtInkColor's BackColor, and ApplyChanges reads it from
            // there.
            var dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtInkColor.BackColor = dlg.Color;
                _dirty = true;
                btnApply.Enabled = true;
            }

        }

        /// <summary>
        /// Event handler to allow only digits in the max enlargement value
        /// </summary>
        private void txtMaxEnlargeFactorValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control characters such as Backspace get through. Any other typed
            // key is marked handled and dropped.
            e.Handled = !char.IsDigit(e.KeyChar) &&
                        !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// To add new signer information in the XML file
        /// </summary>
        private void btnAddSigner_Click(object sender, EventArgs e)
        {
            // Checks that both names are filled, limits the list to 10 signers and rejects
            // duplicate names, then appends a new Signer and saves. It then rewrites the file with
            // the signers sorted by first name and the default signer last. If the file does not
            // exist yet, the document and file are created.
            try
            {
              
                // First and last name are both required; email is optional.
                if (txtFirstName.Text.Trim() == string.Empty)
                {
                    //"First Name is Required"
                    MessageBox.Show(ResourceSigner.Common_MSG_FirstName_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtFirstName.Focus();
                    return;
                }
                if (txtLastName.Text.Trim() == string.Empty)
                {
                    //"Last Name is Required"
                    MessageBox.Show(ResourceSigner.Common_MSG_LastName_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtLastName.Focus();
                    return;
                }
                if (File.Exists(_configFilePath))
                {
                    // The test is Count > 9, so once 10 signers exist any further add is refused.
                    if (_xmlDoc.GetElementsByTagName("Signer").Count > 9)
                    {
                        MessageBox.Show(ResourceSigner.Preferences_MSG_MaxSignerCount, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    _docElement = _xmlDoc.DocumentElement;
                    if (_docElement != null)
                    {
                        // A duplicate means the same trimmed "First Last" text, compared
                        // case-sensitively.
                        foreach (XmlNode xmlNode in _docElement.SelectNodes("Signer"))
                        {
                            var fName = xmlNode.SelectSingleNode("FirstName").InnerText + " " + xmlNode.SelectSingleNode("LastName").InnerText;
                            var newName = txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim();
                            if (fName == newName)
                            {
                                //"Signer already Exists"
                                MessageBox.Show(ResourceSigner.Preferences_MSG_SignInf_Exists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                txtFirstName.Focus();
                                return;
                            }

                        }

                        var strSigner = _xmlDoc.CreateElement("Signer");
                        var eleFName = _xmlDoc.CreateElement("FirstName");
                        var txtFName = _xmlDoc.CreateTextNode(txtFirstName.Text.Trim());
                        eleFName.AppendChild(txtFName);
                        strSigner.AppendChild(eleFName);
                        var eleLName = _xmlDoc.CreateElement("LastName");
                        var txtLName = _xmlDoc.CreateTextNode(txtLastName.Text.Trim());
                        eleLName.AppendChild(txtLName);
                        strSigner.AppendChild(eleLName);
                        var elEmail = _xmlDoc.CreateElement("eMail");
                        var txtEmail = _xmlDoc.CreateTextNode(txteMail.Text.Trim());
                        elEmail.AppendChild(txtEmail);
                        strSigner.AppendChild(elEmail);
                        // The new Signer is appended under the root and saved, so the XElement
                        // load below sees it.
                        _xmlDoc.DocumentElement.AppendChild(strSigner);
                        _xmlDoc.Save(_configFilePath);

                        // Reloads the file with LINQ to XML to sort the Signer elements by
                        // FirstName text. The DefaultSigner element is kept aside and added back
                        // last. RemoveAll also clears the root's attributes and any other child
                        // elements.
                        var xDoc = XElement.Load(_configFilePath);
                        var signers = xDoc.Elements("Signer").OrderBy(firstName => (string)firstName.Element("FirstName")).ToArray();
                        var defaultsigner = xDoc.Element("DefaultSigner"); //Fetching default signer element
                        xDoc.RemoveAll();  //Removing existing contents in the xml
                        foreach (var element in signers)
                        {
                            xDoc.Add(element);
                        }
                        if (defaultsigner != null)
                            xDoc.Add(defaultsigner);
                        xDoc.Save(_configFilePath);
                        // Reloads _xmlDoc so it holds the sorted order. LoadSignerInfo's index
                        // mapping depends on this order.
                        _xmlDoc.Load(_configFilePath);
                    }
                    else
                    {
                        // A file without a root element is reported as corrupted, and nothing is
                        // added.
                        MessageBox.Show(ResourceSigner.Common_MSG_InfCorrupted, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    // Takes the folder part of the config path. This code does not create the
                    // folder; it must already exist.
                    var filePath = _configFilePath.Substring(0, _configFilePath.LastIndexOf("\\"));
                    if (!Directory.Exists(filePath))
                    {
                        MessageBox.Show(ResourceSigner.Preferences_MSG_DirectoryPath, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    // On first use the document is empty, so the ixsaLiaSigner root is created here
                    // and the first Signer goes under it.
                    var ixsaLiaSigner = _xmlDoc.CreateElement("ixsaLiaSigner");
                    _xmlDoc.AppendChild(ixsaLiaSigner);
                    var strSigner = _xmlDoc.CreateElement("Signer");
                    ixsaLiaSigner.AppendChild(strSigner);
                    var eleFName = _xmlDoc.CreateElement("FirstName");
                    var txtFName = _xmlDoc.CreateTextNode(txtFirstName.Text.Trim());
                    eleFName.AppendChild(txtFName);
                    strSigner.AppendChild(eleFName);
                    var eleLName = _xmlDoc.CreateElement("LastName");
                    var txtLName = _xmlDoc.CreateTextNode(txtLastName.Text.Trim());
                    eleLName.AppendChild(txtLName);
                    strSigner.AppendChild(eleLName);
                    var elEmail = _xmlDoc.CreateElement("eMail");
                    var txtEmail = _xmlDoc.CreateTextNode(txteMail.Text.Trim());
                    elEmail.AppendChild(txtEmail);
                    strSigner.AppendChild(elEmail);

                    // Saving creates the file, so later adds take the existing-file branch.
                    _xmlDoc.Save(_configFilePath);
                }
                // Rebuilds the list, which selects "None" and empties the boxes for the next
                // entry.
                LoadSignerInfo();
                MessageBox.Show(ResourceSigner.Preferences_MSG_SignInf_Success, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }

        }

        /// <summary>
        /// To remove selected signer from the XML file
        /// </summary>
        private void btnRemoveSigner_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks for confirmation, then removes the Signer whose "First Last" matches the
                // selected entry. A DefaultSigner for the same person is removed as well. The file
                // is saved at once, without waiting for Apply.
                var strMsgBox = DialogResult.None;
                strMsgBox = MessageBox.Show(ResourceSigner.Preferences_MSG_Signer_Remove, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (strMsgBox == DialogResult.Yes)
                {
                    _docElement = _xmlDoc.DocumentElement;

                    if (_docElement != null)
                    {
                        foreach (XmlNode xmlNode in _docElement.SelectNodes("Signer"))
                        {
                            var fName = xmlNode.SelectSingleNode("FirstName").InnerText + " " + xmlNode.SelectSingleNode("LastName").InnerText;
                            // Compares each node's "First Last" text with the selected list entry.
                            // If nothing is selected, SelectedItem is null and the exception goes
                            // to the catch.
                            if (fName == cmbSelectSigner.SelectedItem.ToString())
                            {
                                xmlNode.ParentNode.RemoveChild(xmlNode);

                                var defaultSigner = _docElement.SelectSingleNode("DefaultSigner");
                                if (defaultSigner != null)
                                {
                                    var defaultsignerInf = defaultSigner.SelectSingleNode("FirstName").InnerText + " " + defaultSigner.SelectSingleNode("LastName").InnerText;
                                    // If the default signer has the same name, it is removed too,
                                    // so the default does not refer to a signer that is no longer
                                    // listed.
                                    if (defaultsignerInf == fName)
                                    {
                                        _docElement.RemoveChild(defaultSigner);
                                    }

                                }
                                // Saved at once; Cancel on the dialog does not undo it.
                                _xmlDoc.Save(_configFilePath);

                                // Rebuilds the list; the "None" selection empties the boxes and
                                // disables Remove.
                                LoadSignerInfo();
                                MessageBox.Show(ResourceSigner.Preferences_MSG_SignerRemove_Success, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }

        }

        /// <summary>
        /// To handle selection change in the signer combobox
        /// </summary>
        private void cmbSelectSigner_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills the name and email boxes from the selected Signer, or empties them when "None"
            // is selected.
            try
            {
                //Make empty all the controls related to signer defiinition
                if (cmbSelectSigner.SelectedItem.ToString() == ResourceSigner.Common_ComboboxItem_None)
                {
                    // Setting the boxes fires their TextChanged handlers, so choosing a signer
                    // marks the dialog dirty and Apply then saves that signer as the default.
                    txtFirstName.Text = null;
                    txtLastName.Text = null;
                    txteMail.Text = null;
                    btnRemoveSigner.Enabled = false;

                }
                else
                {
                    _docElement = _xmlDoc.DocumentElement;

                    if (_docElement != null)
                    {
                        // i starts at 1 because index 0 is "None". Matching both the name and the
                        // node position means a repeated name loads the signer that was actually
                        // picked.
                        var i = 1;

                        foreach (XmlNode xmlNode in _docElement.SelectNodes("Signer"))
                        {
                            var fName = xmlNode.SelectSingleNode("FirstName").InnerText + " " + xmlNode.SelectSingleNode("LastName").InnerText;
                            if (fName == cmbSelectSigner.SelectedItem.ToString() && i == cmbSelectSigner.SelectedIndex)
                            {
                                txtFirstName.Text = xmlNode.SelectSingleNode("FirstName").InnerText;
                                txtLastName.Text = xmlNode.SelectSingleNode("LastName").InnerText;
                                txteMail.Text = xmlNode.SelectSingleNode("eMail").InnerText;
                                btnRemoveSigner.Enabled = true;
                            }
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        /// <summary>
        /// Clean up resources for Geading XML doc. when
        /// this form is closed.
        /// </summary>
        private void PreferencesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drops the XML references and forces a collection and finalizer run when the form
            // closes.
            _xmlDoc = null;
            _docElement = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Event handler to handle check changed event
        /// </summary>
        private void chkSignatureValidate_CheckedChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Event handler to handle ink thickness index changed event
        /// </summary>
        private void cmbPenthickness_SelectedIndexChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void radioStaticStamp_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the configuration group that matches the selected radio button and keeps both
            // buttons consistent. Switching to Static reloads the stamp list.
            if (radioStaticStamp.Checked == false)
            {
                this.grpDynamicStampConfig.Visible = true;
                this.grpStaticStampConfig.Visible = false;
                this.radioDynamicStamp.Checked = true;
            }
            else
            {
                this.grpDynamicStampConfig.Visible = false;
                this.grpStaticStampConfig.Visible = true;
                this.radioStaticStamp.Checked = true;
                // Reloading also selects the first stamp, which fills the name and path boxes.
                LoadStampInfo();
            }

            // Changing the stamp type counts as an edit; ApplyChanges stores it as "1" or "2".
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void txtSignaturePoints_TextChanged(object sender, EventArgs e)
        {
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void txtSignaturePoints_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys are accepted in the signature-points box.
            e.Handled = !char.IsDigit(e.KeyChar) &&
                        !char.IsControl(e.KeyChar);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Lets the user pick a JPG or PNG file as the dynamic-stamp background. Closing the
            // dialog without choosing leaves FileName empty, which clears the path.
            var OF1 = new OpenFileDialog();
            OF1.Filter = "Images (*.JPG;*.PNG;*.JPEG;)|*.JPG;*.PNG;*.JPEG;";
            OF1.Title = "Select an Image file";
            OF1.ShowDialog();
            // The path box shares txtField1_TextChanged with the three field boxes, so this
            // updates the Preview button and the dirty flag.
            txtBackgrondImagePath.Text = OF1.FileName;

            if (!string.IsNullOrEmpty(txtBackgrondImagePath.Text))
            {
                // The image is loaded only to read its pixel size.
                Image img1 = Image.FromFile(txtBackgrondImagePath.Text);
                // An image larger than 600 px in either direction is rejected and the path
                // cleared; 600x600 is accepted and 800x300 is rejected.
                if (img1.Height > 600 || img1.Width > 600)
                {
                    MessageBox.Show(ResourceSigner.Preferences_DynstampImage_Size, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtBackgrondImagePath.Text = string.Empty;
                    return;
                }
                else
                {
                    img1.Dispose();
                }
            }

            _dirty = true;
            btnApply.Enabled = true;
        }

        private void btnDynamicStampPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // The preview uses the current, possibly unsaved, field texts and path. StampType
                // 2 means dynamic.
                var presentStampPreview = new frmStampPreview
                {
                    fieldName1 = txtField1.Text,
                    fieldName2 = txtField2.Text,
                    fieldName3 = txtField3.Text,
                    stampImagePath = txtBackgrondImagePath.Text,
                    StampType = 2,
                    StampName = (string)cmbSelectStaticStamp.SelectedItem
                };
                // Shown modally; nothing from the preview is read back.
                presentStampPreview.ShowDialog();
            }
            catch (Exception ex)
            {
                // Preview errors are shown with just the exception message.
                MessageBox.Show(ex.Message);
            }
        }

        private void txtField1_TextChanged(object sender, EventArgs e)
        {
            // Preview needs at least one non-blank field text or an image path.
            if (string.IsNullOrEmpty(txtField1.Text.Trim()) && string.IsNullOrEmpty(txtField2.Text.Trim()) && string.IsNullOrEmpty(txtField3.Text.Trim()) && string.IsNullOrEmpty(txtBackgrondImagePath.Text.Trim()))
                btnDynamicStampPreview.Enabled = false;
            else
                btnDynamicStampPreview.Enabled = true;
            _dirty = true;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// To add new static stamp in .cfg and xml file
        /// </summary>
        private void btnAddStaticStamp_Click(object sender, EventArgs e)
        {
            //Add new stamp mode
            if (btnAddStaticStamp.Text == ResourceSigner.Preferences_Stamp_AddNew)
            {
                // The button's caption holds the mode. "Add New" enters edit mode: it clears the
                // name and path, unlocks them and Cancel, and locks the stamp selector and
                // Preview. In "Save" mode the entry is checked, the image copied and the stamp
                // added to the XML list.
                cmbSelectStaticStamp.SelectedIndex = 0;
                txtStaticStampName.Text = String.Empty;
                txtStaticStampPath.Text = String.Empty;
                // The caption changes to Save, which sends the next click to the save branch.
                btnAddStaticStamp.Text = ResourceSigner.Main_Save;
                txtStaticStampName.Enabled = true;
                btnStaticStampBrowse.Enabled = true;
                btncancelStamp.Enabled = true;
                cmbSelectStaticStamp.Enabled = false;
                txtStaticStampName.Focus();
                btnRemoveSigner.Enabled = false;
                btnStaticStampPreview.Enabled = false;
            }
            else
            {
                // Names containing a space are refused. The key filter already blocks typed
                // spaces, so this mainly catches pasted text.
                if (txtStaticStampName.Text.Contains(' '))
                {
                    MessageBox.Show(ResourceSigner.Preferences_StaticStamp_NameSpace, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A name that is empty or only whitespace is refused, and focus returns to the
                // name box.
                if (String.IsNullOrEmpty(txtStaticStampName.Text) || txtStaticStampName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(ResourceSigner.Preferences_StaticStamp_NameEmpty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtStaticStampName.Focus();
                    return;
                }
                // An image must be chosen with Browse before saving.
                if (String.IsNullOrEmpty(txtStaticStampPath.Text))
                {
                    MessageBox.Show(ResourceSigner.Preferences_StaticStamp_ImagePath_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnStaticStampBrowse.Focus();
                    return;
                }
                // The duplicate check ignores case, so "Draft" clashes with an existing "DRAFT".
                var getStaticItem = Stamplist.Where(item => item.Key.ToUpper() == txtStaticStampName.Text.Trim().ToUpper().ToString()).ToList();
                if (getStaticItem.Count > 0)
                {
                    MessageBox.Show(ResourceSigner.preferences_StaticStamp_Exists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtStaticStampName.Focus();
                    return;
                }
                var xmlFullPath = string.Empty;
                var destFileName = String.Empty;

                // The culture decides both the image folder and the XML list: es-ES uses the "-ES"
                // folder and es-ES file, and every other culture uses the "-EN" ones.
                if (CultureInfo.CurrentCulture.ToString() == "es-ES")
                {
                    var strExtension = Path.GetExtension(txtStaticStampPath.Text.ToString());
                    // The destination is the folder plus the trimmed name plus the source's
                    // extension. For example, name "Paid" with source "logo.png" gives "Paid.png"
                    // in that folder.
                    destFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\Static Stamps-ES\\" + txtStaticStampName.Text.Trim() + strExtension;
                    if (File.Exists(destFileName))
                    {
                        var attributes = File.GetAttributes(destFileName);

                        // Clears the read-only attribute so the overwriting copy below succeeds.
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            File.SetAttributes(destFileName, attributes & ~FileAttributes.ReadOnly);
                    }
                    // The copy is skipped when the source already is the destination, compared
                    // without case, since a file cannot be copied onto itself.
                    if (!string.Equals(destFileName, txtStaticStampPath.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(txtStaticStampPath.Text, destFileName, true);
                    }

                    xmlFullPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\ixsaLiaSignerPref.es-ES.xml";
                }
                else
                {
                    var strExtension = Path.GetExtension(txtStaticStampPath.Text.ToString());
                    // The same copy steps as above, into the "-EN" folder.
                    destFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\Static Stamps-EN\\" + txtStaticStampName.Text.Trim() + strExtension;
                    if (File.Exists(destFileName))
                    {
                        var attributes = File.GetAttributes(destFileName);
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            File.SetAttributes(destFileName, attributes & ~FileAttributes.ReadOnly);
                    }
                    if (!string.Equals(destFileName, txtStaticStampPath.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(txtStaticStampPath.Text, destFileName, true);
                    }
                    xmlFullPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\ixsaLiaSignerPref.en-US.xml";
                }


                // A separate XmlDocument, with no resolver, for the per-culture preferences file
                // that holds the stamp list.
                var xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(xmlFullPath);
                var docElementSource = xmlDocument.DocumentElement;
                if (docElementSource != null)
                {
                    //Save the stamp information in xml file
                    var node = xmlDocument.SelectSingleNode("ixsaLiaSignerInformation/StaticStampList");
                    // The new element is named "stamp" plus (child count + 1); with two children
                    // already present it becomes "stamp3". Its Name attribute holds the untrimmed
                    // text and its Path attribute the copied file.
                    var nodeChildCount = node.ChildNodes.Count + 1;
                    var childElement = xmlDocument.CreateElement("stamp" + nodeChildCount);
                    childElement.SetAttribute("Name", txtStaticStampName.Text);
                    childElement.SetAttribute("Path", destFileName);
                    node.AppendChild(childElement);
                    xmlDocument.Save(xmlFullPath);
                }
                // Reloads the list from the store so the new stamp appears, then returns the
                // controls to browse mode.
                LoadStampInfo();
                MessageBox.Show(ResourceSigner.Preferences_StaticStamp_Success, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                btnAddStaticStamp.Text = ResourceSigner.Preferences_Stamp_AddNew;
                btncancelStamp.Enabled = false;
                txtStaticStampName.Enabled = false;
                btnStaticStampBrowse.Enabled = false;
                cmbSelectStaticStamp.Enabled = true;
                btnStaticStampPreview.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the stamp combo box, fetches Stamplist again, lists its keys and selects the
        /// first one, which fires the selection handler. If the list is empty, nothing is selected
        /// and the name and path boxes keep their text.
        /// </summary>
        private void LoadStampInfo()
        {
            cmbSelectStaticStamp.Items.Clear();
            var objRegUpdate = new UpdateRegistry();
            Stamplist = objRegUpdate.GetStaticStampList();
            var keysList = Stamplist.Select(item => item.Key).ToList();
            for (var i = 0; i < keysList.Count; i++)
            {
                this.cmbSelectStaticStamp.Items.Add(keysList[i]);
                cmbSelectStaticStamp.SelectedIndex = 0;
            }
        }

        private void btnStaticStampBrowse_Click(object sender, EventArgs e)
        {
            // The same picker and the same 600 px size limit as the dynamic background, but for
            // the static stamp image.
            var OF1 = new OpenFileDialog();
            OF1.Filter = "Images (*.JPG;*.PNG;*.JPEG;)|*.JPG;*.PNG;*.JPEG;";
            OF1.Title = "Select an Image file";
            OF1.ShowDialog();
            txtStaticStampPath.Text = OF1.FileName;

            if (!string.IsNullOrEmpty(txtStaticStampPath.Text))
            {
                var objectImg = Image.FromFile(txtStaticStampPath.Text);
                if (objectImg.Height > 600 || objectImg.Width > 600)
                {
                    MessageBox.Show(ResourceSigner.Preferences_stampImage_Size, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtStaticStampPath.Text = string.Empty;
                    return;
                }
                objectImg.Dispose();
            }
        }

        private void btnRemoveStamp_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, deletes the selected stamp's image file, removes its entry,
            // and saves the remaining list through updateStampList.
            try
            {
                var strMsgBox = DialogResult.None;
                strMsgBox = MessageBox.Show(ResourceSigner.Preferences_MSG_RemoveStamp, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (strMsgBox == DialogResult.Yes)
                {

                    // Finds the entry by an exact, case-sensitive key match. If nothing is
                    // selected, the exception goes to the catch.
                    var getStaticItem = Stamplist.Where(i => i.Key == cmbSelectStaticStamp.SelectedItem.ToString()).ToList();
                    if (getStaticItem.Count > 0)
                    {
                        if (File.Exists(getStaticItem[0].Value.ToString()))
                        {
                            var file = new FileInfo(getStaticItem[0].Value.ToString());
                            // A read-only image is not deleted, and its entry is kept.
                            if (file.IsReadOnly)
                            {
                                MessageBox.Show(ResourceSigner.Preferences_Stampfile_Readonly, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // The file is deleted first and then its entry is dropped from the
                            // dictionary.
                            File.Delete(getStaticItem[0].Value.ToString());
                            //remove from list
                            Stamplist.Remove(getStaticItem[0].Key);
                            
                        }
                        // Saves the dictionary. If the image file was already missing, the entry
                        // stays in it and is saved unchanged.
                        var objRegUpdate = new UpdateRegistry();
                        objRegUpdate.updateStampList(Stamplist);
                    }
                    // Reloads the list in every confirmed case so the combo box matches the store.
                    LoadStampInfo();
                    MessageBox.Show(ResourceSigner.Preferences_StaticStamp_Remove, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbSelectStaticStamp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills the name and path boxes from the dictionary and enables Remove and Preview;
            // when no entry is found it empties the boxes and disables both.
            var getStaticItem = Stamplist.Where(item => item.Key == cmbSelectStaticStamp.SelectedItem.ToString()).ToList();
            if (getStaticItem.Count > 0)
            {
                txtStaticStampName.Text = getStaticItem[0].Key;
                txtStaticStampPath.Text = getStaticItem[0].Value.ToString();
                btnRemoveStamp.Enabled = true;
                btnStaticStampPreview.Enabled = true;
            }
            else
            {
                txtStaticStampName.Text = string.Empty;
                txtStaticStampPath.Text = String.Empty;
                btnRemoveStamp.Enabled = false;
                btnStaticStampPreview.Enabled = false;
            }

            // Stamps named "APPROVED" or "APROBADO", in any case, cannot be removed, and selecting
            // one also leaves add mode.
            if (cmbSelectStaticStamp.SelectedItem.ToString().ToUpper() == "APPROVED" || cmbSelectStaticStamp.SelectedItem.ToString().ToUpper() == "APROBADO")
            {
                btnRemoveStamp.Enabled = false;
                btnAddStaticStamp.Text = ResourceSigner.Preferences_Stamp_AddNew;
                btncancelStamp.Enabled = false;
                txtStaticStampName.Enabled = false;
               
            }
        }

        private void txtStaticStampName_TextChanged(object sender, EventArgs e)
        {
            // Marks the dialog dirty, although stamps themselves are saved by the Save button.
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void btncancelStamp_Click(object sender, EventArgs e)
        {
            // Leaves add mode without saving, locks the name and Browse controls, and reloads the
            // list, which selects the first stamp again.
            btnAddStaticStamp.Text = ResourceSigner.Preferences_Stamp_AddNew;
            txtStaticStampPath.Text = String.Empty;
            txtStaticStampName.Text = string.Empty;
            btncancelStamp.Enabled = false;
            txtStaticStampName.Enabled = false;
            btnStaticStampBrowse.Enabled = false;
            cmbSelectStaticStamp.Enabled = true;
            btnStaticStampPreview.Enabled = true;
            LoadStampInfo();
        }

        private void txtStaticStampName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits and Backspace are accepted, so spaces and punctuation cannot be
            // typed into a stamp name.
            e.Handled = !(char.IsLetter(e.KeyChar) || e.KeyChar == (char)Keys.Back || (char.IsDigit(e.KeyChar)));
        }

        private void chkEditComment_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the dialog dirty; ApplyChanges stores the checkbox as 0 or 1.
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void numUpDownFontSize_ValueChanged(object sender, EventArgs e)
        {
            // Marks the dialog dirty; the value is stored as SignaturePositionFontSize.
            _dirty = true;
            btnApply.Enabled = true;
        }

        private void btnStaticStampPreview_Click(object sender, EventArgs e)
        {
            // Previews the selected static stamp by name; StampType 1 means static.
            var presentStampPreview = new frmStampPreview
            {
                StampType = 1,
                StampName = (string)cmbSelectStaticStamp.SelectedItem
            };
            presentStampPreview.ShowDialog();
        }

    }
}
