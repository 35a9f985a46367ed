/*
 * Shows and edits the properties of one signature box field on a PDF page: its name, a read-only
 * rule for other fields once it is signed, and its position and size. A caller sets the write-only
 * properties, shows the form modally, and reads results back through the get accessors after OK.
 * Load either fills the controls from the given values in view mode, or opens the PDF with
 * PdfReader in insert mode to learn the page size and the existing field names. btnOK_Click checks
 * the location and name against that page size and reader, and FormClosing closes the reader.
 */
using System;
using System.Windows.Forms;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace SignTool
{
    public partial class frmElecSignatureProp : Form
    {
        /// <summary>
        /// Path of the PDF opened in Load when ShowProperties is false, with _ownerPwd used as the
        /// password when _secureWithOpenPwd is set.
        /// </summary>
        private string _pdfFileName = string.Empty;
        private string _ownerPwd = string.Empty;
        /// <summary>
        /// Page number passed to GetPageSizeWithRotation; iText numbers pages from 1.
        /// </summary>
        private int _pageNo = 0;
        private bool _secureWithOpenPwd = false;
        /// <summary>
        /// True selects view mode: Load shows the stored values with the name and options disabled,
        /// no PDF is opened, and OK only re-checks the location.
        /// </summary>
        private bool _showProperties = false;
        private string _fieldName = string.Empty;
        private string _fieldTooltip = string.Empty;
        /// <summary>
        /// In view mode Load looks for "/All", "/Exclude" or "/Include" in any case; any other
        /// value shows as the first item.
        /// </summary>
        private string _fieldReadOnlyOption = string.Empty;
        /// <summary>
        /// Comma-separated field names, in the form built by btnSelectFields_Click.
        /// </summary>
        private string _fieldReadOnlyList = string.Empty;
        private bool _signedDoc = false;
        private bool _anyExceptExtractPages = false;
        private bool _securedDoc = false;

        /// <summary>
        /// When set in insert mode, Load makes the name unique by appending a counter.
        /// </summary>
        private bool _autoInsert = false;
        private bool _locked = false;
        private bool _designerMode = false;
        /// <summary>
        /// Position and size travel as strings; Load parses them with float.Parse, so they must
        /// hold numeric text before the form is shown.
        /// </summary>
        private string _xPos;
        private string _yPos;
        private string _width;
        private string _height = string.Empty;
        /// <summary>
        /// Page bounds for the OK check; Load overwrites them from the PDF in insert mode, while
        /// view mode relies on the PageWidth and PageHeight setters.
        /// </summary>
        private float _pageHeight = 0;
        private float _pageWidth = 0;
        /// <summary>
        /// Opened only in insert mode and closed in FormClosing; CheckFieldExists and
        /// btnSelectFields_Click read its field list, so both depend on insert mode.
        /// </summary>
        private PdfReader _reader = null;


        public frmElecSignatureProp()
        {         
            InitializeComponent();
        }

        #region Default Form events

        /// <summary>
        /// Runs once when the form is first shown, after the caller's setters. It fills the
        /// location tab in both modes, then branches on _showProperties. Any exception, such as
        /// from parsing a null position or opening the PDF, is shown in a message box and the
        /// remaining steps are skipped, leaving the form open with partly filled controls.
        /// </summary>
        private void frmElecSignatureProp_Load(object sender, EventArgs e)
        {
            // Runs first so the combo's localized items exist before SelectedIndex is set below.
            SetCultureInfoControls();
            try
            {               
                
                // Negative coordinates are clamped to zero before display, so the form never
                // starts with a value the OK check rejects as below zero.
                if (float.Parse(_xPos) < 0)
                    _xPos = "0";
               
                if (float.Parse(_yPos) < 0)
                    _yPos = "0";


                // Math.Round on the parsed float takes the double overload, which rounds midpoints
                // to even: 12.5 shows as 12 and 13.5 as 14.
                txtXPosition.Text = Math.Round(float.Parse(this._xPos)).ToString();
                txtYPosition.Text = Math.Round(float.Parse(this._yPos)).ToString();
                txtWidth.Text = Math.Round(float.Parse(this._width)).ToString();
                txtHeight.Text = Math.Round(float.Parse(this._height)).ToString();
                

                if (_showProperties)
                {
                    txtName.Text = this._fieldName;

                    // Maps the stored token onto the fixed item order from SetCultureInfoControls:
                    // index 1 all fields, 2 all except the list, 3 just the list, 0 none.
                    if (this._fieldReadOnlyOption.ToUpper().ToString() == "/ALL")
                    {
                        cmbReadOnlyOption.SelectedIndex = 1;
                    }
                    else if (this._fieldReadOnlyOption.ToUpper().ToString() == "/EXCLUDE")
                    {
                        cmbReadOnlyOption.SelectedIndex = 2;
                    }
                    else if (this._fieldReadOnlyOption.ToUpper().ToString() == "/INCLUDE")
                    {
                        cmbReadOnlyOption.SelectedIndex = 3;
                    }
                    else
                    {
                        cmbReadOnlyOption.SelectedIndex = 0;
                    }

                    // Set after SelectedIndex because the SelectedIndexChanged handler clears this
                    // text box; reversing the order would wipe the list.
                    txtSelectedFields.Text = this._fieldReadOnlyList;

                    //Controls related to general settings tab page
                    this.txtName.Enabled = false;

                    //Controls related to options tab page
                    this.cmbReadOnlyOption.Enabled = false;
                    // Also has to follow the SelectedIndex assignment, since the handler enables
                    // this button for index 2 or 3.
                    this.btnSelectFields.Enabled = false;

                    // With Cancel hidden, OK moves into its place and is the only button left.
                    this.btnOK.Location = this.btnCancel.Location;
                    this.btnCancel.Visible = false;

                    // Decides whether the location stays editable: a locked field or a signed
                    // document freezes it; a secured document allows it only when
                    // _anyExceptExtractPages is set; otherwise it follows _designerMode.
                    if (this._locked)
                    {
                        txtXPosition.Enabled = false;
                        txtYPosition.Enabled = false;
                        txtWidth.Enabled = false;
                        txtHeight.Enabled = false;
                    }
                    else
                    {
                        if (this._signedDoc)
                        {
                            EnableFields(false);
                        }
                        else
                        {
                            if (this._securedDoc)
                            {
                                if (this._anyExceptExtractPages)
                                {
                                    EnableFields(true);
                                }
                                else
                                {
                                    EnableFields(false);
                                }
                            }
                            else
                            {
                                EnableFields(_designerMode);
                            }
                        }
                    }                   
                }
                else
                {
                    this.txtName.Enabled = true;                    
                    this.cmbReadOnlyOption.Enabled = true;
                    btnSelectFields.Enabled = true;                    

                    // Insert mode opens the PDF here so the page size and existing field names are
                    // available for the checks in OK and auto-naming.
                    if (this._secureWithOpenPwd)
                    {
                        ASCIIEncoding e1 = new ASCIIEncoding();
                        // The owner password is turned into ASCII bytes and given to PdfReader as
                        // the password.
                        this._reader = new PdfReader(this._pdfFileName, e1.GetBytes(this._ownerPwd));
                    }
                    else
                    {
                        this._reader = new PdfReader(this._pdfFileName);
                    }

                    // The size with rotation swaps width and height for pages turned 90 or 270
                    // degrees, so the bounds match the page as displayed.
                    Rectangle pSize = this._reader.GetPageSizeWithRotation(this._pageNo);

                    this._pageWidth = pSize.Width;
                    this._pageHeight = pSize.Height;
                                        
                    // Builds a unique name from the base name and a counter from 1: base
                    // "Signature" tries "Signature 1", then "Signature 2" while that name exists;
                    // an empty base tries "1", "2" and so on.
                    if (_autoInsert)
                    {
                        string tstr = _fieldName;
                        int cnt = 1;

                        if (_fieldName == String.Empty)
                        {
                            tstr = cnt.ToString();
                        }
                        else
                        {
                            tstr = _fieldName + " " + cnt.ToString();
                        }

                        // Stops when CheckFieldExists returns false, which it also does after
                        // reporting an error.
                        while (CheckFieldExists(tstr))
                        {
                            cnt++;
                            if (_fieldName == String.Empty)
                            {
                                tstr = cnt.ToString();
                            }
                            else
                            {
                                tstr = _fieldName + " " + cnt.ToString();
                            }
                        }
                        _fieldName = tstr;
                    }                   
                    // Setting the index raises the handler, which disables the select button and
                    // clears the list again, so the enable at the top of this branch does not last
                    // until option 2 or 3 is picked.
                    cmbReadOnlyOption.SelectedIndex = 0;
                    txtName.Text = _fieldName;
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves and widens controls for the Spanish culture to fit longer labels, then replaces
        /// every caption and the four combo items with text from ResourceSigner. The combo items
        /// must keep this order because Load and cmbReadOnlyOption_SelectedIndexChanged rely on
        /// index values 0 to 3.
        /// </summary>
        private void SetCultureInfoControls()
        {
            // Compares the culture name, so only exactly es-ES gets the wider layout; other
            // Spanish cultures keep the designer sizes.
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                this.lblName.Width = this.lblName.Width + 16;
                this.txtName.SetBounds(this.txtName.Location.X + 16, this.txtName.Location.Y, this.txtName.Width, this.txtName.Height);
                this.lblTooltip.Width = this.lblTooltip.Width + 16;
                this.txtTooltip.SetBounds(this.txtTooltip.Location.X + 16, this.txtTooltip.Location.Y, this.txtTooltip.Width, this.txtTooltip.Height);

                this.lblMark.Width = this.lblMark.Width + 16;
                // The combo shifts 50 pixels and grows 40, moving its right edge from 330 to 420,
                // which fits inside the Options tab once it is 60 pixels wider below.
                this.cmbReadOnlyOption.SetBounds(this.cmbReadOnlyOption.Location.X + 50, this.cmbReadOnlyOption.Location.Y, this.cmbReadOnlyOption.Width + 40, this.cmbReadOnlyOption.Height);
                this.txtSelectedFields.SetBounds(this.txtSelectedFields.Location.X + 16, this.txtSelectedFields.Location.Y, this.txtSelectedFields.Width, this.txtSelectedFields.Height);
                this.btnSelectFields.SetBounds(this.btnSelectFields.Location.X + 20, this.btnSelectFields.Location.Y, this.btnSelectFields.Width, this.btnSelectFields.Height);

                this.tabProp.Width = this.tabProp.Width + 60;
                this.tabPropOptions.Width = this.tabPropOptions.Width + 60;
                this.Width += 60;               
            }

            this.tabPropGeneral.Text = ResourceSigner.Common_General;
            this.lblTooltip.Text = ResourceSigner.Common_ToolTip + ":";
            this.lblName.Text = ResourceSigner.Common_Name + "*:";
            this.tabPropOptions.Text = ResourceSigner.Common_Options;
            this.btnSelectFields.Text = ResourceSigner.ElectricSignBox_AltSelect;
            // Clearing drops the selection to -1, so the SelectedIndex assignment in Load raises
            // SelectedIndexChanged.
            this.cmbReadOnlyOption.Items.Clear();
            this.cmbReadOnlyOption.Items.Add(ResourceSigner.Common_ComboboxItem_None);
            this.cmbReadOnlyOption.Items.Add(ResourceSigner.ElectricSignature_ReadOnlyOption_Item1);
            this.cmbReadOnlyOption.Items.Add(ResourceSigner.ElectricSignature_ReadOnlyOption_Item2);
            this.cmbReadOnlyOption.Items.Add(ResourceSigner.ElectricSignature_ReadOnlyOption_Item3);
            this.lblMark.Text = ResourceSigner.ElectricSignBox_Mark + ":";
            this.tabLocation.Text = ResourceSigner.Common_Location;
            this.lblHeight.Text = ResourceSigner.Common_Height + ":";
            this.lblWidth.Text = ResourceSigner.Common_Width + ":";
            this.lblYPosition.Text = ResourceSigner.Common_YPosition + ":";
            this.lblXPosition.Text = ResourceSigner.Common_XPosition + ":";
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.btnCancel.Text = ResourceSigner.Common_AltCancel;          
            this.Text = ResourceSigner.ElectricSignBox_Title;
        }

        /// <summary>
        /// Because btnOK's DialogResult is OK, the form already holds OK when this runs; each
        /// failed check sets DialogResult back to None to keep the form open and switches to the
        /// tab with the bad input. Outside designer mode nothing is checked or stored and the
        /// dialog closes with OK. In view mode only the location is checked and saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this._designerMode)
            {
                try
                {
                    // Checks run in order: empty, not a number, outside the page, smaller than 15;
                    // the first failure stops the rest.
                    if (this.txtXPosition.Text.Trim() == string.Empty || this.txtYPosition.Text.Trim() == string.Empty || this.txtHeight.Text.Trim() == string.Empty || this.txtWidth.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesEmpty, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.tabProp.SelectedTab = this.tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    // IsFloat and float.Parse both use the current culture's number format, so
                    // text that passes here also parses below.
                    if (!IsFloat(this.txtXPosition.Text.Trim()) || !IsFloat(this.txtYPosition.Text.Trim()) || !IsFloat(this.txtHeight.Text.Trim()) || !IsFloat(this.txtWidth.Text.Trim()))
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesFormatError, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.tabProp.SelectedTab = this.tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // Values are rounded and written back before the bounds check, so the check
                    // and the stored results both use whole numbers.
                    txtXPosition.Text = Math.Round(float.Parse(txtXPosition.Text)).ToString();
                    txtYPosition.Text = Math.Round(float.Parse(txtYPosition.Text)).ToString();
                    txtWidth.Text = Math.Round(float.Parse(txtWidth.Text)).ToString();
                    txtHeight.Text = Math.Round(float.Parse(txtHeight.Text)).ToString();

                    float llx, lly, urx, ury;

                    llx = float.Parse(this.txtXPosition.Text.Trim());
                    lly = float.Parse(this.txtYPosition.Text.Trim());

                    // The upper-right corner is position plus size, in the same units as the page
                    // size.
                    urx = (float.Parse(this.txtXPosition.Text.Trim()) + float.Parse(this.txtWidth.Text.Trim()));
                    ury = (float.Parse(this.txtYPosition.Text.Trim()) + float.Parse(this.txtHeight.Text.Trim()));

                    // Allows up to 3 units of overlap at the right or top edge: page width 612, x
                    // 500 and width 112 give 612, reduced to 609 and accepted; width 115 gives
                    // 615, reduced to 612 and still rejected.
                    if (urx >= _pageWidth)
                        urx = urx - 3;
                    if (ury >= _pageHeight)
                        ury = ury - 3;

                    if (llx < 0 || lly < 0 || urx >= _pageWidth || ury >= _pageHeight)
                    {
                        MessageBox.Show(ResourceSigner.ElectricSignature_MSG_Coordinates, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.tabProp.SelectedTab = this.tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // Width or height under 15 is rejected, and only after the page bounds have
                    // passed.
                    if (float.Parse(txtWidth.Text) < 15 || float.Parse(txtHeight.Text) < 15)
                    {
                        MessageBox.Show(ResourceSigner.ElectricSignature_MSG_Field_WidthHieght, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.tabProp.SelectedTab = this.tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // llx holds the rounded value, so _xPos gets whole-number text, as _width does
                    // from the rounded text box.
                    this._xPos = llx.ToString();
                    this._yPos = lly.ToString();
                    this._width = txtWidth.Text.Trim();
                    this._height = txtHeight.Text.Trim();

                    // View mode stops here; the form still closes with OK because DialogResult was
                    // not reset, and the name and options keep their values.
                    if (this._showProperties == true)
                    {
                        return;
                    }

                    txtName.Text = txtName.Text.Trim();

                    if (txtName.Text == "")
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_SignatureFieldName_Empty, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.txtName.Clear();
                        this.tabProp.SelectedTab = tabPropGeneral;
                        this.txtName.Select(txtName.Text.Length, 0);
                        this.txtName.Focus();
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // Compares the trimmed name with the existing field names exactly, including
                    // case.
                    if (CheckFieldExists(txtName.Text.Trim()))
                    {
                        MessageBox.Show(ResourceSigner.SignForm_MSG_SignFleidName_Exists1 + "'" + txtName.Text + "'" + ResourceSigner.SignForm_MSG_SignFleidName_Exists2, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.tabProp.SelectedTab = tabPropGeneral;
                        this.txtName.Select(txtName.Text.Length, 0);
                        this.txtName.Focus();
                        DialogResult = DialogResult.None;
                        return;
                    }

                    this._fieldName = this.txtName.Text;
                    this._fieldTooltip = this.txtTooltip.Text;
                    // Stores the combo's displayed text, which comes from the resource strings set
                    // in SetCultureInfoControls.
                    this._fieldReadOnlyOption = this.cmbReadOnlyOption.Text;
                    this._fieldReadOnlyList = this.txtSelectedFields.Text;
                    // Closing ends the modal dialog with the OK result the button already set.
                    this.Close();
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Copies the names of every field in the open PDF into an array, lets the user pick some
        /// in frmFieldSelect, and writes the picks into the text box as a comma-separated list with
        /// no spaces, such as "Name,Date". Cancelling that dialog leaves the text box as it was and
        /// clears only _fieldReadOnlyList. It needs _reader, which exists only in insert mode;
        /// otherwise the exception is shown in a message box.
        /// </summary>
        private void btnSelectFields_Click(object sender, EventArgs e)
        {
            try
            {
                int siglen = this._reader.AcroFields.Fields.Count;
                // Sized to the field count so each key gets one slot, filled in the dictionary's
                // enumeration order.
                string[] fieldList = new string[siglen];
                AcroFields panel = this._reader.AcroFields;
                int cnt1 = 0;

                foreach (System.Collections.Generic.KeyValuePair<string, AcroFields.Item> kvp in panel.Fields)
                {
                    fieldList[cnt1] = kvp.Key;
                    cnt1++;
                }

                using (frmFieldSelect fSelect = new frmFieldSelect())
                {
                    fSelect.FieldList = fieldList;
                    if (fSelect.ShowDialog() == DialogResult.OK)
                    {
                        this.txtSelectedFields.Text = string.Empty;
                        for (int i = 0; i < fSelect.SelectedFieldList.Length; i++)
                        {
                            if (this.txtSelectedFields.Text == string.Empty)
                            {
                                this.txtSelectedFields.Text = fSelect.SelectedFieldList[i];
                            }
                            else
                            {
                                this.txtSelectedFields.Text = this.txtSelectedFields.Text + "," + fSelect.SelectedFieldList[i];
                            }
                        }
                    }
                    else
                    {
                        this._fieldReadOnlyList = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_pDocFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Only "All fields except these" (index 2) and "Just these fields" (index 3) take a field
        /// list, so the select button is enabled just for them; any change of option clears the
        /// previous list.
        /// </summary>
        private void cmbReadOnlyOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbReadOnlyOption.SelectedIndex == 2 || cmbReadOnlyOption.SelectedIndex == 3)
            {
                this.btnSelectFields.Enabled = true;
                this.txtSelectedFields.Text = string.Empty;
            }
            else
            {
                this.btnSelectFields.Enabled = false;
                this.txtSelectedFields.Text = string.Empty;
            }
        }

        /// <summary>
        /// Runs on every activation, including the return from frmFieldSelect, putting the caret at
        /// the end of the name.
        /// </summary>
        private void frmElecSignatureProp_Activated(object sender, EventArgs e)
        {
            this.txtName.Select(txtName.Text.Length, 0);
            this.txtName.Focus();
        }

        /// <summary>
        /// Releases the PdfReader opened in Load, however the form is closed.
        /// </summary>
        private void frmElecSignatureProp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._reader != null)
            {
                this._reader.Close();
            }
        }
        #endregion

        #region Set Properties

        /// <summary>
        /// Input properties are write-only; only the name, tooltip, read-only option and list, and
        /// the four location values can be read back after the dialog closes.
        /// </summary>
        public string PDFFileName
        {
            set
            {
                this._pdfFileName = value;
            }
        }

        public int PageNo
        {
            set
            {
                this._pageNo = value;
            }
        }

        public string strOwnerPassword
        {
            set
            {
                this._ownerPwd = value;
            }
        }

        public Boolean SecurewithOpenPwd
        {
            set
            {
                this._secureWithOpenPwd = value;
            }
        }

        /// <summary>
        /// Base name for auto-insert or the shown name in view mode; after OK in insert mode, the
        /// trimmed name that passed the checks.
        /// </summary>
        public string SigFieldName
        {
            get
            {
                return this._fieldName;
            }
            set
            {
                this._fieldName = value;
            }
        }

        public string SigFieldTooltip
        {
            get
            {
                return this._fieldTooltip;
            }
            set
            {
                this._fieldTooltip = value;
            }
        }

        public string SigFieldReadOnlyOption
        {
            get
            {
                return this._fieldReadOnlyOption;
            }
            set
            {
                this._fieldReadOnlyOption = value;
            }
        }

        public string SigFieldReadOnlyList
        {
            get
            {
                return this._fieldReadOnlyList;
            }
            set
            {
                this._fieldReadOnlyList = value;
            }
        }

        public Boolean AutoInsert
        {
            set
            {
                this._autoInsert = value;
            }
        }

        public Boolean ShowProperties
        {
            set
            {
                this._showProperties = value;
            }
        }

        /// <summary>
        /// Numeric text in; after OK, rounded whole-number text out.
        /// </summary>
        public string FieldXPosition
        {
            get
            {
                return this._xPos;
            }
            set
            {
                this._xPos = value;
            }
        }

        public string FieldYPosition
        {
            get
            {
                return this._yPos;
            }
            set
            {
                this._yPos = value;
            }
        }

        public string FieldWidth
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
            }
        }

        public string FieldHeight
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
            }
        }

        /// <summary>
        /// Serves as the page bound in view mode only; insert mode replaces it with the size read
        /// from the PDF in Load.
        /// </summary>
        public float PageWidth
        {
            set
            {
                this._pageWidth = value;
            }
        }
        
        public float PageHeight
        {
            set
            {
                this._pageHeight = value;
            }
        }

        /// <summary>
        /// In view mode, true disables the location fields whatever the other document flags say.
        /// </summary>
        public Boolean FieldLocked
        {
            set
            {
                this._locked = value;
            }
        }

        /// <summary>
        /// btnOK_Click checks and saves values only when this is true.
        /// </summary>
        public Boolean DesignerMode
        {
            set
            {
                this._designerMode = value;
            }
        }

        public Boolean SignedDoc
        {
            set
            {
                this._signedDoc = value;
            }
        }

        public Boolean Securedoc
        {
            set
            {
                this._securedDoc = value;
            }
        }

        /// <summary>
        /// Consulted only when Securedoc is set and the document is not signed.
        /// </summary>
        public Boolean AnyExceptExtractPage
        {
            set
            {
                this._anyExceptExtractPages = value;
            }
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Handles KeyPress for the four location boxes: control keys, digits and '.' pass, and
        /// typing is blocked once the text already has two characters after a dot, unless some text
        /// is selected. With "12.34", typing 5 is blocked; with "34" selected it replaces them.
        /// </summary>
        private void txtAny_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace return early so editing keys are never blocked.
            if (Char.IsControl(e.KeyChar))
                return;

            // Other characters are marked handled but the method goes on; the decimal check below
            // can only block further.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;

            TextBox tb = (TextBox)sender;
            string oldtext = tb.Text;

            // Counts the characters after the first dot in the current text: "7.25" has two, so a
            // new digit is blocked.
            if (oldtext.IndexOf(".") != -1)
            {
                string changedString = oldtext.Substring(oldtext.IndexOf(".") + 1);

                if (changedString.Length >= 2)
                {
                    if (tb.SelectionLength == 0)        //If the Char is not Replaced then only Handle the Key Press Event
                        e.Handled = true;
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Enables or disables the four location text boxes together; the name and option controls
        /// are left unchanged.
        /// </summary>
        private void EnableFields(bool Enabled)
        {
            txtXPosition.Enabled = Enabled;
            txtYPosition.Enabled = Enabled;
            txtWidth.Enabled = Enabled;
            txtHeight.Enabled = Enabled;
        }

        /// <summary>
        /// Uses the current culture's float format, as the float.Parse calls do; the parsed value
        /// is discarded.
        /// </summary>
        private bool IsFloat(string input)
        {
            float f = 0;
            bool res = float.TryParse(input, out f);
            return res;
        }

        /// <summary>
        /// Searches the open PDF's field names for an exact, case-sensitive match. On an error,
        /// such as when no reader was opened, it reports the exception, closes the form and returns
        /// false.
        /// </summary>
        private bool CheckFieldExists(string fieldName)
        {
            try
            {
                AcroFields panel = this._reader.AcroFields;

                foreach (System.Collections.Generic.KeyValuePair<string, AcroFields.Item> kvp in panel.Fields)
                {
                    if (fieldName == kvp.Key.ToString())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_Designer_Operation_CompleteError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return false;
            }
        }
        #endregion
    }
}
