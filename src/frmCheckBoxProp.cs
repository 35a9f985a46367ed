/*
 * Shows a dialog for one PDF check box field, either to create new check boxes or to show an
 * existing one. Load fills the form: in properties mode it shows caller-supplied values read-only
 * and decides which geometry boxes can be edited; otherwise it opens the PDF with iTextSharp,
 * reads the page size and signatures, and proposes an unused field name. Add Another and OK check
 * the input and build _checkBoxList, which holds each check box as one string of nine delimited
 * fields. Add Another appends group members through a CheckBoxGroup dialog. OK brings name,
 * tooltip, export value, position and default-checked state into line across the records and
 * exposes them through CheckBoxList and the getters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using iTextSharp.text.pdf;
using System.Globalization;

namespace SignTool
{
    public partial class frmCheckBoxProp : Form
    {
        #region Private Variables
        /// <summary>
        /// Name, tooltip, export value and checked state are handed in by the caller for properties
        /// mode; btnOK_Click overwrites them from the form only outside that mode.
        /// </summary>
        string _chkBoxName = string.Empty;
        string _height = string.Empty;
        string _chkBoxToolTip = string.Empty;
        string _chkBoxExportValue = string.Empty;
        string _fieldName = string.Empty;
        /// <summary>
        /// _xPos, _yPos and _width start as null and _height as an empty string, yet Load passes
        /// all four to float.Parse, so each must be set through its Field* property before the form
        /// loads or Load throws.
        /// </summary>
        string _xPos;
        string _yPos;
        string _width;
        /// <summary>
        /// One string per check box with fields in the order name, tooltip, export value, checked
        /// state, X, Y, width, height, default checked, joined by _endSeperator; the checked fields
        /// hold bool text True or False, and index 0 is the reference record the methods below
        /// compare the others against.
        /// </summary>
        List<string> _checkBoxList = new List<string>();
        string _checkBoxValues = string.Empty;              
        string _pdfFileName = string.Empty;
        string _ownerPwd = string.Empty;
        /// <summary>
        /// Seed position passed to and returned from the CheckBoxGroup dialog; it keeps its value
        /// between Add Another clicks, so each later box starts from where the previous dialog left
        /// off.
        /// </summary>
        string xPos = string.Empty;
        string yPos = string.Empty;
        /// <summary>
        /// Delimiter between the nine fields; every Split uses StringSplitOptions.None, so an empty
        /// field such as a blank tooltip keeps its slot and indexes 0 to 8 stay aligned.
        /// </summary>
        string _endSeperator = "!@#$";
        /// <summary>
        /// Set when a CheckBoxGroup dialog returns OK and cleared when one is cancelled;
        /// btnOK_Click uses it to pick the single or grouped update path, and btnAddAnother_Click
        /// uses it to skip seeding record 0 again.
        /// </summary>
        bool _addAnother;
        bool _secureWithOpenPwd;
        /// <summary>
        /// Opened in Load only when creating a new field and used by CheckFieldExists and
        /// CheckExportValueExist; in properties mode it stays null, and the FormClosing handler
        /// closes it when set.
        /// </summary>
        PdfReader _reader;
        /// <summary>
        /// In properties mode a locked field has its geometry boxes disabled before any other rule
        /// is considered.
        /// </summary>
        bool _locked;
        bool _chkBoxCheckedState;
        bool _showProperties;
        bool _designerMode;
        /// <summary>
        /// Supplied by the caller in properties mode; in new-field mode Load replaces it according
        /// to whether the PDF has any signature fields.
        /// </summary>
        bool _signedDoc;
        bool _anyExceptExtractPages;
        /// <summary>
        /// Secured documents allow geometry edits in properties mode only when
        /// _anyExceptExtractPages is also true.
        /// </summary>
        bool _securedDoc;
        /// <summary>
        /// Page bounds used by validateInputData; the caller provides them for properties mode, and
        /// Load overwrites them with the rotated page size when creating a field.
        /// </summary>
        float _pageHeight;
        float _pageWidth;
        /// <summary>
        /// Page number given to GetPageSizeWithRotation, which counts pages from 1 in iTextSharp.
        /// </summary>
        int _pageNo;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public frmCheckBoxProp()
        {
            // Only builds the controls; every value the form works with arrives through the
            // properties below and must be set before the form is shown.
            InitializeComponent();
        }
        #endregion Constructors

        #region Public Methods

        #region properties
        /// <summary>
        /// Get or Set CheckBox Name
        /// </summary>
        public string ChkBoxName
        {
            // In properties mode this holds the existing name to display; after OK outside that
            // mode it holds the trimmed name from txtName.
            get { return _chkBoxName; }
            set { _chkBoxName = value; }
        }

        /// <summary>
        /// Set Page No
        /// </summary>
        public int PageNo
        {
            // Page whose size Load reads; it is used only when creating a new field.
            set { _pageNo = value; }
        }
        
        /// <summary>
        /// To Get or Set CheckBox ToolTip
        /// </summary>
        public string ChkBoxToolTip
        {
            get { return _chkBoxToolTip; }
            set { _chkBoxToolTip = value; }
        }

        /// <summary>
        /// To Get or Set CheckBox Export Value
        /// </summary>
        public string ChkBoxExportValue
        {
            get { return _chkBoxExportValue; }
            set { _chkBoxExportValue = value; }
        }

        /// <summary>
        /// To Get or Set CheckBox Checked State
        /// </summary>
        public bool ChkBoxCheckedState
        {
            get { return _chkBoxCheckedState; }
            set { _chkBoxCheckedState = value; }
        }

        /// <summary>
        /// Set PDF File Name
        /// </summary>
        public string PDFFileName
        {
            // Path that Load opens with PdfReader when not in properties mode.
            set { _pdfFileName = value; }
        }

        /// <summary>
        /// Set Owner Password
        /// </summary>
        public string strOwnerPassword
        {
            // Load encodes this as ASCII bytes and passes it to PdfReader as the password when
            // SecurewithOpenPwd is true.
            set { _ownerPwd = value; }
        }

        /// <summary>
        /// To Set PDF Secured with open password  or not
        /// </summary>
        public bool SecurewithOpenPwd
        {
            set { _secureWithOpenPwd = value; }
        }
        
        /// <summary>
        /// Set To show checkbox properties or not
        /// </summary>
        public bool ShowProperties
        {
            // True shows an existing check box: Load fills and disables the name, tooltip, export
            // and default controls, and btnOK_Click stores only the geometry.
            set { _showProperties = value; }
        }

        /// <summary>
        /// Get CheckBox List
        /// </summary>
        public List<string> CheckBoxList
        {
            // Returns the list object itself, so the caller sees the records exactly as
            // btnOK_Click and btnAddAnother_Click left them.
            get { return _checkBoxList; }
        }

        /// <summary>
        /// To Set Field X-Position
        /// </summary>
        public string FieldXPosition
        {
            // Positions and sizes are kept as text; Load parses and rounds them for display, and
            // btnOK_Click writes the rounded values back.
            get { return _xPos; }
            set  { _xPos = value; }
        }

        /// <summary>
        /// To Set Field Y-Position
        /// </summary>
        public string FieldYPosition
        {
            get { return _yPos; }
            set { _yPos = value; }
        }

        /// <summary>
        /// To Set Field Width
        /// </summary>
        public string FieldWidth
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// To Set Field Height
        /// </summary>
        public string FieldHeight
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// To Set Page Width
        /// </summary>
        public float PageWidth
        {
            set { _pageWidth = value; }
        }

        /// <summary>
        /// To Set Page Height
        /// </summary>
        public float PageHeight
        {
            set { _pageHeight = value; }
        }

        /// <summary>
        /// To Set Field Locked(true) or not
        /// </summary>
        public bool FieldLocked
        {
            // In properties mode, true disables the four geometry boxes regardless of the signed,
            // secured or designer settings.
            set { _locked = value; }
        }

        /// <summary>
        /// To set designer mode
        /// </summary>
        public bool DesignerMode
        {
            // Gates btnOK_Click: outside designer mode OK closes the form without validating or
            // storing anything, and in properties mode it decides whether geometry can be edited
            // when no earlier rule applies.
            set { _designerMode = value; }
        }

        /// <summary>
        /// To Set Document Signed or not
        /// </summary>
        public bool SignedDoc
        {
            set { _signedDoc = value; }
        }
        
        /// <summary>
        /// Document Secured or not
        /// </summary>
        public bool Securedoc
        {
            // Checked in properties mode only after the locked and signed rules have not applied.
            set { _securedDoc = value; }
        }

        /// <summary>
        /// To Set AnyExceptPage extraction permission(true) or not
        /// </summary>
        public bool AnyExceptExtractPage
        {
            set { _anyExceptExtractPages = value; }
        }
        #endregion

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// To Activate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCheckBoxProp_Load(object sender, EventArgs e)
        {
            // Localized captions and the Spanish layout changes are applied before any values are
            // filled in.
            SetCultureInfoControls();

            // Negative positions are clamped to 0 before display, so an X of -3.2 is shown as 0.
            if (float.Parse(_xPos) < 0)
            {
                _xPos = "0";
            }

            if (float.Parse(_yPos) < 0)
            {
                _yPos = "0";
            }

            // Math.Round on these values rounds halves to even, so 12.5 shows as 12 and 13.5 as
            // 14; the backing fields keep their unrounded text until OK stores the rounded form
            // values.
            txtXPosition.Text = Math.Round(float.Parse(_xPos)).ToString();
            txtYPosition.Text = Math.Round(float.Parse(_yPos)).ToString();
            txtWidth.Text = Math.Round(float.Parse(_width)).ToString();
            txtHeight.Text = Math.Round(float.Parse(_height)).ToString();

            // Properties mode: the existing field's name, tooltip, export value and default state
            // are shown but cannot be edited.
            if (_showProperties)
            {
                txtName.Text = _chkBoxName;
                txtTooltip.Text = _chkBoxToolTip;
                txtExportValue.Text = _chkBoxExportValue;
                chkDefault.Checked = _chkBoxCheckedState;
                txtName.Enabled = false;
                txtTooltip.Enabled = false;
                txtExportValue.Enabled = false;
                chkDefault.Enabled = false;

                // OK moves into Cancel's place, leaving it as the only button.
                btnOK.Location = btnCancel.Location;
                btnCancel.Visible = false;
                btnAddAnother.Visible = false;

                // Whether the geometry boxes can be edited follows the first rule that applies:
                // locked field, then signed document, then secured document (editable only with
                // the extraction permission flag), otherwise designer mode.
                if (_locked)
                {
                    txtXPosition.Enabled = false;
                    txtYPosition.Enabled = false;
                    txtWidth.Enabled = false;
                    txtHeight.Enabled = false;
                }
                else if (_signedDoc)
                {
                    EnableFields(false);
                }
                else if (_securedDoc)
                {
                    if (_anyExceptExtractPages)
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
                    // A document that is neither signed nor secured follows designer mode, so
                    // geometry can be edited only while designing.
                    EnableFields(_designerMode);
                }
            }
            else
            {
                txtName.Enabled = true;
                txtTooltip.Enabled = true;
                txtExportValue.Enabled = true;
                chkDefault.Enabled = true;

                // New-field mode: the PDF is opened here so that page size, signatures and
                // existing field names can be read, and the reader stays open until the form
                // closes.
                if (_secureWithOpenPwd)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    // The stored owner password is passed to PdfReader as the password bytes,
                    // encoded as ASCII.
                    _reader = new PdfReader(_pdfFileName, encoding.GetBytes(_ownerPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFileName);
                }

                // The rotated page size replaces any page bounds the caller set, so validation
                // measures against the page as displayed.
                iTextSharp.text.Rectangle pg = _reader.GetPageSizeWithRotation(_pageNo);

                _pageWidth = pg.Width;
                _pageHeight = pg.Height;

                // Any signature name in the document marks it as signed, replacing the caller's
                // value.
                if (_reader.AcroFields.GetSignatureNames().Count>0)
                {
                    _signedDoc = true;
                }
                else
                {
                    _signedDoc = false;
                }

                // Candidate names are the resource prefix followed by 1, 2, 3 and so on; the loop
                // stops at the first candidate for which CheckFieldExists returns 0, so if the
                // prefix with 1 and with 2 already name fields, the proposal ends in 3.
                int j = 1;                

                _fieldName = ResourceSigner.CheckboxProp_Checkbox + j.ToString();

                while (CheckFieldExists(_fieldName) != 0)
                {
                    j++;
                    _fieldName = ResourceSigner.CheckboxProp_Checkbox + j.ToString();
                }
                txtName.Text = _fieldName;

                //To Focus at the end of the content in the Name
                this.ActiveControl = txtName;

                // Default export value for a new box; validateInputData falls back to the same
                // value when the box is left empty.
                txtExportValue.Text = "Yes";
            }
        }

        /// <summary>
        /// To set Culture Info Controls
        /// </summary>
        private void SetCultureInfoControls()
        {
            // Checkbox Props tabpage General controls
            tabPropGeneral.Text = ResourceSigner.Common_General;
            // Captions get a colon appended, and the name label an asterisk marking the name as
            // required.
            lblTooltip.Text = ResourceSigner.Common_ToolTip + ":";
            lblName.Text = ResourceSigner.Common_Name + "*:";

            // Checkbox Props tabpage Options controls
            tabPropOptions.Text = ResourceSigner.Common_Options;
            chkDefault.Text = ResourceSigner.Common_ChkDefault;
            lblExportValue.Text = ResourceSigner.Common_ExportValue + ":";
           
            // Checkbox Props tabpage location controls
            tabLocation.Text = ResourceSigner.Common_Location;
            lblHeight.Text = ResourceSigner.Common_Height + ":";
            lblWidth.Text = ResourceSigner.Common_Width + ":";
            lblYPosition.Text = ResourceSigner.Common_YPosition + ":";
            lblXPosition.Text = ResourceSigner.Common_XPosition + ":";

            // Buttons controls
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnAddAnother.Text = ResourceSigner.Common_AddAnother;
           
            //form lable
            this.Text = ResourceSigner.Checkboxprop_Title;

            //For Spanish Language
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                // For es-ES the tab control and the form grow by 40 pixels, and the name label
                // takes the tooltip label's bounds, so both text boxes start 3 pixels to the right
                // of labels of equal width.
                tabProp.Width = tabProp.Width + 40;
                this.Width = this.Width + 40;

                lblName.AutoSize = false;
                lblName.SetBounds(lblTooltip.Location.X, lblName.Location.Y, lblTooltip.Width, lblTooltip.Height);

                txtName.Left = lblName.Right + 3;
                txtTooltip.Left = lblTooltip.Right + 3;

                // The export label widens, and its text box and the default check box shift right
                // to leave room for the longer captions.
                lblExportValue.Width = lblExportValue.Width + 40;

                txtExportValue.SetBounds(txtExportValue.Location.X + 35, txtExportValue.Location.Y, txtExportValue.Width, txtExportValue.Height);
                chkDefault.SetBounds(chkDefault.Location.X + 20, chkDefault.Location.Y, chkDefault.Width, chkDefault.Height);
            }
        }

        /// <summary>
        /// To Accept the Data and Make the changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {

            //For designer mode
            //If Form has Add Another clicked , it should be checked ...(do the actions not in add mode) 
            //using designer mode retrive from caller form event
            if ((_designerMode) && (this.validateInputData()))
            {
                // Runs only in designer mode and only if validateInputData passes; when validation
                // fails it has set DialogResult to None, which overrides the OK result the button
                // assigned and keeps the dialog open.
                string[] _arrayChkBoxList;
                bool _parenChk;
               
                // Geometry is rounded to whole numbers, with halves going to even, before it is
                // compared and stored.
                txtXPosition.Text = Math.Round(float.Parse(txtXPosition.Text)).ToString();                
                txtYPosition.Text = Math.Round(float.Parse(txtYPosition.Text)).ToString();
                txtWidth.Text = Math.Round(float.Parse(txtWidth.Text)).ToString();
                txtHeight.Text = Math.Round(float.Parse(txtHeight.Text)).ToString();

                // Forces a square of the smaller side: if width exceeds height, width takes the
                // height, and the second test then fires only when height was the larger; so 20 by
                // 12 becomes 12 by 12 and 10 by 15 becomes 10 by 10.
                if (float.Parse(txtWidth.Text) > float.Parse(txtHeight.Text))
                {
                    txtWidth.Text = txtHeight.Text;
                }
                if (float.Parse(txtHeight.Text) > float.Parse(txtWidth.Text))
                {
                    txtHeight.Text = txtWidth.Text;
                }

                // Geometry is stored in every designer-mode case, properties mode included.
                _xPos = txtXPosition.Text.Trim();
                _yPos = txtYPosition.Text.Trim();
                _width = txtWidth.Text.Trim();
                _height = txtHeight.Text.Trim();

                //To check signature properties, don't assign any other properties
                //else contiue with remaining
                if (_showProperties)
                {
                    // Properties mode stops here, which skips the name, tooltip, export value and
                    // list updates and also the re-enabling of the geometry boxes at the end.
                    return;
                }
                _chkBoxName = txtName.Text.Trim();
                _chkBoxToolTip = txtTooltip.Text.Trim();
                _chkBoxExportValue = txtExportValue.Text.Trim();
               
                if (chkDefault.Checked)
                {
                    _chkBoxCheckedState = true;
                }
                else
                {
                    _chkBoxCheckedState = false;
                }
               
                //For single Checkbox
                if (!_addAnother)
                {
                    // Single box: with no record yet, one is built from the form; with an existing
                    // record only its export value is replaced here, while its position and
                    // checked fields stay as stored.
                    _checkBoxValues = string.Empty;
                    if (_checkBoxList.Count > 0)
                    {                       
                        _arrayChkBoxList = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        if (_arrayChkBoxList[2] != txtExportValue.Text)
                        {
                             _checkBoxList[0] = _arrayChkBoxList[0] + _endSeperator + _arrayChkBoxList[1] + _endSeperator + this.txtExportValue.Text + _endSeperator + _arrayChkBoxList[3] + _endSeperator + _arrayChkBoxList[4] + _endSeperator + _arrayChkBoxList[5] + _endSeperator + _arrayChkBoxList[6] + _endSeperator + _arrayChkBoxList[7] + _endSeperator + _arrayChkBoxList[8];                            
                        }        
                    }
                    else
                    {
                        //ChkBoxName + !@# + ChkBoxToolTip + !@# + ChkBoxExportValue + !@# + ChkBoxChkBoxCheckedState + !@# + X-Position + !@# + Y-Position + !@# + FieldWidth + !@# + FieldHeight + !@# + DefaultChecked
                        _checkBoxValues = txtName.Text.Trim() + _endSeperator + this.txtTooltip.Text.Trim() + _endSeperator + this.txtExportValue.Text.Trim() + _endSeperator + this.chkDefault.Checked.ToString() + _endSeperator + txtXPosition.Text + _endSeperator + txtYPosition.Text + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim() + _endSeperator + chkDefault.Checked;
                        // Fields 3 and 8 both start from chkDefault, and bool concatenation writes
                        // them as True or False, the text later steps compare against.
                        _checkBoxList.Add(_checkBoxValues);                       
                    }
                }
                //For grouped Checkbox   
                else
                {
                    //A group has more than 1 Checkbox
                    //Only Edit the first one
                    _arrayChkBoxList = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    
                    // Grouped boxes: only record 0, the box edited in this form, changes here; its
                    // checked field takes the check box state, but only when the export value also
                    // changed, because both are written in the same rebuild.
                    _parenChk = false;
                    if (chkDefault.Checked)
                    {
                        _parenChk = true;
                    }
                    else
                    {
                        _parenChk = false;
                    }
                    
                    if (_arrayChkBoxList[2] != txtExportValue.Text)
                    {
                        _checkBoxList[0] = _arrayChkBoxList[0] + _endSeperator + _arrayChkBoxList[1] + _endSeperator + this.txtExportValue.Text + _endSeperator + _parenChk + _endSeperator + _arrayChkBoxList[4] + _endSeperator + _arrayChkBoxList[5] + _endSeperator + _arrayChkBoxList[6] + _endSeperator +  _arrayChkBoxList[7] + _endSeperator + _arrayChkBoxList[8];                        
                    }
                    
                    //checking position changes and resetting
                    _arrayChkBoxList = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    // The record is split again so that the position test sees the export change
                    // just made; any difference in X, Y, width or height rewrites record 0's
                    // geometry with the trimmed form values.
                    if (_arrayChkBoxList[4] != txtXPosition.Text || _arrayChkBoxList[5] != txtYPosition.Text || _arrayChkBoxList[6] != txtWidth.Text || _arrayChkBoxList[7] != txtHeight.Text)
                    {
                        _checkBoxList[0] = _arrayChkBoxList[0] + _endSeperator + _arrayChkBoxList[1] + _endSeperator + _arrayChkBoxList[2] + _endSeperator + _arrayChkBoxList[3] + _endSeperator + txtXPosition.Text.Trim() + _endSeperator + txtYPosition.Text.Trim() + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim() + _endSeperator + _arrayChkBoxList[8];                       
                    }
                }
               
                //for changing tooltip for all Checkboxes
                //If an item's ToolTip is empty or differs, set it to the new ToolTip
                if (!string.IsNullOrEmpty(txtTooltip.Text))
                {
                    // A non-empty tooltip is copied into every record whose tooltip differs, so
                    // all boxes of a group share it; an empty tooltip box leaves the stored
                    // tooltips as they are.
                    for (int i = 0; i < _checkBoxList.Count; i++)
                    {             
                        _arrayChkBoxList = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        if ((_arrayChkBoxList[1] == "") || (_arrayChkBoxList[1] != txtTooltip.Text))
                        {
                            _checkBoxList[i] = _arrayChkBoxList[0] + _endSeperator + this.txtTooltip.Text + _endSeperator + _arrayChkBoxList[2] + _endSeperator + _arrayChkBoxList[3] + _endSeperator + _arrayChkBoxList[4] + _endSeperator + _arrayChkBoxList[5] + _endSeperator + _arrayChkBoxList[6] + _endSeperator + _arrayChkBoxList[7] + _endSeperator + _arrayChkBoxList[8];                           
                        }
                    }
                }
                
                //To apply a changed checkbox name to all checkboxes of the group
                DynamicFieldNameChanges();

                // Runs after the names are brought into line and only changes states when the
                // default box is ticked.
                GetFinalCheckBoxList();
            }
                                   
            // Re-enables the geometry boxes after OK, undoing the disabling that
            // btnAddAnother_Click applies once the list has more than one record.
            txtXPosition.Enabled = true;
            txtYPosition.Enabled = true;
            txtWidth.Enabled = true;
            txtHeight.Enabled = true;
        }

        /// <summary>
        /// To close the Form 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel, so closing this way leaves the dialog
            // result as Cancel.
            this.Close();
        }

        /// <summary>
        /// To focus 'name' during load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCheckBoxProp_Activated(object sender, EventArgs e)
        {
            // Puts the caret after the proposed name each time the form is activated.
            txtName.Select(txtName.Text.Length, 0);
            txtName.Focus();
        }

        /// <summary>
        /// To accept only alphanumerals
        /// </summary>
        private void txtExportValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits and control keys such as Backspace get through, so spaces and
            // punctuation never reach an export value.
            if (!(Char.IsLetterOrDigit(e.KeyChar)) && !(Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// To close the Reader
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCheckBoxProp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // _reader is opened only in new-field mode, so it may be null here.
            if (_reader != null)
            {
                _reader.Close();
            }
        }

        /// <summary>
        /// To add multiple checkbox fields in a group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddAnother_Click(object sender, EventArgs e)
        {
            // Each click validates the current form first; a failed validation skips the group
            // dialog but still runs the disabling test at the end.
            if (validateInputData())
            {                
                CheckBoxGroup _chkBoxGroup;
                string[] _chkBoxList;
                string[] _chkBoxListArray;
                int i;
                string[] _arrayChkBoxList;
               
                // Before group mode starts, geometry is rounded and squared as in btnOK_Click, and
                // the seed position for the next box is chosen.
                if (!_addAnother)
                {
                    txtXPosition.Text = Math.Round(float.Parse(txtXPosition.Text)).ToString();
                    txtYPosition.Text = Math.Round(float.Parse(txtYPosition.Text)).ToString();
                    txtWidth.Text = Math.Round(float.Parse(txtWidth.Text)).ToString();
                    txtHeight.Text = Math.Round(float.Parse(txtHeight.Text)).ToString();

                    if (float.Parse(txtWidth.Text) > float.Parse(txtHeight.Text))
                    {
                        txtWidth.Text = txtHeight.Text;
                    }
                    if (float.Parse(txtHeight.Text) > float.Parse(txtWidth.Text))
                    {
                        txtHeight.Text = txtWidth.Text;
                    }

                    xPos = string.Empty;
                    yPos = string.Empty;

                    // With no records the seed is the form's own position; otherwise it is the
                    // rounded position of the last record, so a last record at 100.4, 200.6 seeds
                    // 100, 201.
                    if (_checkBoxList.Count == 0)
                    {                        
                        xPos = txtXPosition.Text.Trim();
                        yPos = txtYPosition.Text.Trim();
                    }
                    else
                    {
                        _chkBoxListArray = _checkBoxList[_checkBoxList.Count - 1].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        xPos = Math.Round(float.Parse(_chkBoxListArray[4])).ToString();
                        yPos = Math.Round(float.Parse(_chkBoxListArray[5])).ToString();
                    }
                    _checkBoxValues = string.Empty;

                    // Record 0 is created from the form only when the list is empty; a record that
                    // already exists is kept unchanged.
                    if (_checkBoxList.Count == 0)
                    {
                        _checkBoxValues = txtName.Text.Trim() + _endSeperator + this.txtTooltip.Text.Trim() + _endSeperator + this.txtExportValue.Text.Trim() + _endSeperator + this.chkDefault.Checked.ToString() + _endSeperator + xPos + _endSeperator + yPos + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim() + _endSeperator + chkDefault.Checked;
                        _checkBoxList.Add(_checkBoxValues);
                    }
                }

                // The dialog gets the seed position, the current size and the page bounds; on
                // later clicks the seed is the position the previous dialog returned.
                _chkBoxGroup = new CheckBoxGroup();
                _chkBoxGroup.FieldXPosition = xPos;
                _chkBoxGroup.FieldYPosition = yPos;
                _chkBoxGroup.FieldWidth = txtWidth.Text.Trim();
                _chkBoxGroup.FieldHeight = txtHeight.Text.Trim();
                _chkBoxGroup.PageHeight = _pageHeight;
                _chkBoxGroup.PageWidth = _pageWidth;               

                if (_chkBoxGroup.ShowDialog() == DialogResult.OK)
                {
                    // A confirmed dialog puts the form into group mode and appends one record for
                    // the new box, with name and tooltip from this form and export value, default
                    // state, position and size from the dialog.
                    _addAnother = true;
                    xPos = string.Empty;
                    yPos = string.Empty;
                    xPos = _chkBoxGroup.FieldXPosition;
                    yPos = _chkBoxGroup.FieldYPosition;
                    _checkBoxValues = string.Empty;

                    //ChkBoxName + !@# + ChkBoxToolTip + !@# + ChkBoxExportValue + !@# + ChkBoxChkBoxCheckedState + !@# + X-Position + !@# + Y-Position + !@# + FieldWidth + !@# + FieldHeight + !@# + DefaultChecked
                    _checkBoxValues = txtName.Text.Trim() + _endSeperator + this.txtTooltip.Text.Trim() + _endSeperator + _chkBoxGroup.ExportValue + _endSeperator + _chkBoxGroup.CheckByDefault + _endSeperator + xPos + _endSeperator + yPos + _endSeperator + _chkBoxGroup.FieldWidth + _endSeperator + _chkBoxGroup.FieldHeight + _endSeperator + _chkBoxGroup.CheckByDefault;

                    _checkBoxList.Add(_checkBoxValues);
                    
                    // Record 0 is captured before the loops below rewrite any record; its export
                    // value decides whether chkDefault ends up ticked.
                    _chkBoxList = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    
                    // When the new box is checked by default, every record sharing its export
                    // value becomes checked and every other record unchecked; chkDefault follows
                    // the last record visited, so with records Yes and B and a new Yes it goes
                    // true, false, true and ends ticked.
                    if (_chkBoxGroup.CheckByDefault)
                    {
                        for (i = 0; i < _checkBoxList.Count; i++)
                        {
                            _arrayChkBoxList = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);

                            // Records are matched on field 2, the export value; the new record
                            // always matches because its export value came from the dialog.
                            if (_chkBoxGroup.ExportValue == _arrayChkBoxList[2])
                            {
                                //First Checkbox considered
                                //sets true to (1)new checkbox 
                                //and first checkbox value(0) has new exportvalue
                                if (_chkBoxList[2] == _chkBoxGroup.ExportValue && _arrayChkBoxList[2] == _chkBoxGroup.ExportValue)
                                {
                                    this.chkDefault.Checked = true;                                   
                                }
                                _checkBoxList[i] = _arrayChkBoxList[0] + _endSeperator + _arrayChkBoxList[1] + _endSeperator + _arrayChkBoxList[2] + _endSeperator + _chkBoxGroup.CheckByDefault + _endSeperator + _arrayChkBoxList[4] + _endSeperator + _arrayChkBoxList[5] + _endSeperator + _arrayChkBoxList[6] + _endSeperator + _arrayChkBoxList[7] + _endSeperator + _chkBoxGroup.CheckByDefault;
                            }
                            else
                            {
                                _checkBoxList[i] = _arrayChkBoxList[0] + _endSeperator + _arrayChkBoxList[1] + _endSeperator + _arrayChkBoxList[2] + _endSeperator + false + _endSeperator + _arrayChkBoxList[4] + _endSeperator + _arrayChkBoxList[5] + _endSeperator + _arrayChkBoxList[6] + _endSeperator + _arrayChkBoxList[7] + _endSeperator + false;
                                this.chkDefault.Checked = false;
                            }
                        }
                    }
                    else
                    {
                        //CheckByDefault False

                        for (i = 0; i < _checkBoxList.Count; i++)
                        {
                            
                            _chkBoxListArray = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);

                            // Not checked by default: a record that has the new box's export value
                            // and is marked checked in both fields is cleared, other checked
                            // records stay checked and tick chkDefault when they share record 0's
                            // export value, and all remaining records are written unchecked.
                            if (_chkBoxGroup.ExportValue == _chkBoxListArray[2] && _chkBoxListArray[3] == "True" && _chkBoxListArray[8] =="True")
                            {
                                _checkBoxList[i] = _chkBoxListArray[0] + _endSeperator + _chkBoxListArray[1] + _endSeperator + _chkBoxListArray[2] + _endSeperator + _chkBoxGroup.CheckByDefault + _endSeperator + _chkBoxListArray[4] + _endSeperator + _chkBoxListArray[5] + _endSeperator + _chkBoxListArray[6] + _endSeperator + _chkBoxListArray[7] + _endSeperator + _chkBoxGroup.CheckByDefault;
                                if (!(_chkBoxGroup.CheckByDefault))
                                {
                                    chkDefault.Checked = false;
                                }
                            }
                            else if (_chkBoxListArray[3] == "True")
                            {
                                // Both checked fields are written as true, even when field 8 was
                                // previously False.
                                _checkBoxList[i] = _chkBoxListArray[0] + _endSeperator + _chkBoxListArray[1] + _endSeperator + _chkBoxListArray[2] + _endSeperator + true + _endSeperator + _chkBoxListArray[4] + _endSeperator + _chkBoxListArray[5] + _endSeperator + _chkBoxListArray[6] + _endSeperator + _chkBoxListArray[7] + _endSeperator + true;
                                if (_chkBoxList[2] == _chkBoxListArray[2])
                                {
                                    this.chkDefault.Checked = true;
                                }
                            }
                            else
                            {
                                // The newly appended record has False in both fields, so it ends
                                // up here; its export value equals the dialog's, so it leaves
                                // chkDefault alone.
                                _checkBoxList[i] = _chkBoxListArray[0] + _endSeperator + _chkBoxListArray[1] + _endSeperator + _chkBoxListArray[2] + _endSeperator + false + _endSeperator + _chkBoxListArray[4] + _endSeperator + _chkBoxListArray[5] + _endSeperator + _chkBoxListArray[6] + _endSeperator + _chkBoxListArray[7] + _endSeperator + false;
                                if (_chkBoxListArray[2] != _chkBoxGroup.ExportValue)
                                {
                                    this.chkDefault.Checked = false;
                                }
                            }
                            
                        }
                                             
                   
                    }
                }
                else
                {
                    // A cancelled dialog turns group mode off but keeps every record added so far.
                    _addAnother = false;
                }                    
            }
            
            // With two or more records the geometry boxes are disabled until OK re-enables them.
            if (_checkBoxList.Count > 1)
            {
                txtXPosition.Enabled = false;
                txtYPosition.Enabled = false;
                txtWidth.Enabled = false;
                txtHeight.Enabled = false;
            }
        }

        /// <summary>
        /// To accept onlydigits
        /// </summary>
        private void txtAny_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace always pass, before the digit and decimal tests run.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            // Anything other than a digit or '.' is rejected; the decimal test below still runs
            // but can only reject further.
            if (!Char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            //To find number of decimals should be less than 2
            TextBox txt = (TextBox)sender;
            string txtValue = txt.Text;
            // Once the text has two or more characters after its first '.', further keys are
            // refused unless some text is selected, wherever the caret is: with 12.34, typing 5 is
            // refused, but selecting 34 first allows it.
            if (txtValue.IndexOf(".") != -1)
            {
                string k = txtValue.Substring(txtValue.IndexOf(".") + 1);
                if (k.Length >= 2)
                {
                    // if selection length is zero than its an error.
                    if (txt.SelectionLength == 0)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// To Handle ','
        /// </summary>
        private void ChkBoxInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows commas typed into whichever control this handler is attached to.
            if (e.KeyChar == ',')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// To enable or disable fields
        /// </summary>
        private void EnableFields(bool Enabled)
        {
            // Switches all four geometry boxes together; the name, tooltip and export controls are
            // left unchanged.
            txtXPosition.Enabled = Enabled;
            txtYPosition.Enabled = Enabled;
            txtWidth.Enabled = Enabled;
            txtHeight.Enabled = Enabled;
        }
        
        /// <summary>
        /// to check if is Float
        /// </summary>
        private bool IsFloat(string input)
        {            
            Single sValue;
            Boolean isValid;
            // TryParse uses the current culture, the same culture the float.Parse calls after
            // validation rely on.
            isValid = Single.TryParse(input, out sValue);
            return isValid;
        }

        /// <summary>
        /// To Check if the Field exists in source pdf or not.
        /// 0 if it does not exist
        /// 1 if exists with buttonType
        /// 2 if exists with differnt fieldType
        /// 3 on error
        /// </summary>
        private int CheckFieldExists(string fieldName)
        {
            AcroFields fields;
            int returnValue;
            
            try
            {
                // Every field of the PDF is scanned, and the first one whose name equals fieldName
                // decides the result: 1 if it has the button field type, 2 for any other type, and
                // 0 when no name matches.
                fields = _reader.AcroFields;

                foreach (KeyValuePair<string, AcroFields.Item> kvp in fields.Fields)
                {
                    if (fields.GetFieldType(kvp.Key.ToString()) == AcroFields.FIELD_TYPE_BUTTON)
                    {
                        if (fieldName == kvp.Key.ToString())
                        {
                            returnValue = 1;
                            return returnValue;
                        }
                    }
                    else
                    {
                        if (fieldName == kvp.Key.ToString())
                        {
                            returnValue = 2;
                            return returnValue;
                        }
                    }
                }
                returnValue = 0;
                return returnValue;
            }
            catch (Exception ex)
            {
                // Any exception is reported, the form is asked to close and 3 is returned.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                returnValue = 3;
                return returnValue;
            }
            
        }

        /// <summary>
        /// check whether Export value exist or not
        /// </summary>
        /// <returns></returns>
        private bool CheckExportValueExist()
        {
            AcroFields fields;
            IList<FieldPosition> fieldPositions;
            int k;
            AcroFields.Item itemTmp;
            string expValueTmp;
            PdfDictionary apTmp;
            PdfArray kids;
            PdfDictionary kidTmp;
            int i;
            PdfDictionary normalTmp = null;
            try
            {
                // Looks for a button field with the name in txtName and reports whether any of its
                // widgets already has an on-state appearance named like the trimmed export value.
                fields = _reader.AcroFields;

                foreach (KeyValuePair<string, AcroFields.Item> kvp in fields.Fields)
                {
                    if (fields.GetFieldType(kvp.Key.ToString()) == AcroFields.FIELD_TYPE_BUTTON)
                    {
                        if (txtName.Text.Trim() == kvp.Key.ToString())
                        {
                            // GetFieldPositions5 gives one entry per widget, and its count decides
                            // how each widget's dictionary is fetched.
                            fieldPositions = fields.GetFieldPositions5(kvp.Key.ToString());
                            if (fieldPositions.Count > 0)
                            {
                                for (k = 0; k < fieldPositions.Count; k++)
                                {
                                    itemTmp = fields.GetFieldItem(kvp.Key.ToString());
                                    expValueTmp = string.Empty;
                                    if (itemTmp != null)
                                    {                                        
                                        apTmp = null;
                                        // With several widgets the k-th value dictionary is used;
                                        // with a single widget, the widget dictionary itself.
                                        if (fieldPositions.Count > 1)
                                        {
                                            apTmp = itemTmp.GetValue(k);                                            
                                        }
                                        else
                                        {
                                            apTmp = itemTmp.GetWidget(k);                                            
                                        }
                                        if (apTmp != null)
                                        {
                                            // A dictionary with /Kids is searched child by child;
                                            // otherwise its own /AP /N entry is read.
                                            if (apTmp.Get(PdfName.KIDS) != null)
                                            {
                                                kids = apTmp.GetAsArray(PdfName.KIDS);
                                                if (kids != null)
                                                {
                                                    for (i = 0; i < kids.Size; i++)
                                                    {
                                                        kidTmp = kids.GetAsDict(i);
                                                        if (kidTmp != null)
                                                        {
                                                            // Keys of the normal appearance dictionary name the
                                                            // appearance states; every key other than /Off
                                                            // counts as an on state, and Substring(1) drops the
                                                            // leading slash of the PdfName text so that /Yes
                                                            // compares equal to Yes.
                                                            normalTmp = kidTmp.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                                            foreach (PdfName pdfName in normalTmp.Keys)
                                                            {
                                                                if (pdfName.ToString() != "/Off")
                                                                {
                                                                    expValueTmp = string.Empty;
                                                                    expValueTmp = pdfName.ToString();
                                                                    if (expValueTmp.Substring(1) == txtExportValue.Text.Trim())
                                                                    {
                                                                        return true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        k++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                normalTmp = apTmp.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                                foreach (PdfName pdfName in normalTmp.Keys)
                                                {
                                                    if (pdfName.ToString() != "/Off")
                                                    {
                                                        expValueTmp = string.Empty;
                                                        expValueTmp = pdfName.ToString();
                                                        if (expValueTmp.Substring(1) == txtExportValue.Text.Trim())
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // Errors are shown and count as no match, so validation carries on.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// To check if all the input data are valid
        /// </summary>
        private bool validateInputData()
        {
            //Empty Checkings
            if ((txtXPosition.Text.Trim() == string.Empty) || (txtYPosition.Text.Trim() == string.Empty) || (txtHeight.Text.Trim() == string.Empty) || (txtWidth.Text.Trim() == string.Empty))
            {
                // Each failure shows a message, switches to the tab holding the bad input and sets
                // DialogResult to None, so an OK click does not close the dialog.
                MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesEmpty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            
            //X-Postion, Y-Position, Width , height Must be Digit
            if (!IsFloat(txtXPosition.Text.Trim()) || !IsFloat(txtYPosition.Text.Trim()) || !IsFloat(txtHeight.Text.Trim()) || !IsFloat(txtWidth.Text.Trim()))
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesFormatError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            
            // These locals shadow the fields _xPos, _yPos and _height, which stay untouched. A
            // coordinate at or past the page edge is first reduced by 1: on a page 612 wide, X 612
            // becomes 611 and passes, 613 becomes 612 and still passes, and only 614 or more is
            // rejected.
            float _xPos = float.Parse(txtXPosition.Text);
            if (_xPos >= _pageWidth)
{            	
            	_xPos=_xPos-1;
            }                

            float _yPos = float.Parse(txtYPosition.Text);
             if (_yPos >= _pageHeight)
{            	
            	_yPos=_yPos-1;
            }        
            //X-Position, Y-Position must fit in a particular page of the pdf data
            if (_xPos > _pageWidth)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_XCoordinate, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
                       
            if (_yPos > _pageHeight)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_YCoordinate, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            
            // _maxWidth takes the smaller of width and height, the side the box will be squared
            // to.
            float _maxWidth = 0;
            // Get the min height or width of the checkbox to be used in calculation to check whether with the x and y pos inside page or not.
            if (float.Parse(txtHeight.Text.Trim()) > float.Parse(txtWidth.Text.Trim()))
            {
            	_maxWidth= float.Parse(txtWidth.Text.Trim());
            }
            else
            {
            	_maxWidth = float.Parse(txtHeight.Text.Trim());
            }
            // Checkbox with width and height must be fit into a particular page of the pdf data
            float _wid = float.Parse(txtXPosition.Text.Trim()) + _maxWidth;
            // The fit test adds that side to the coordinates as typed: on a page 612 wide, X 600
            // with side 12 gives 612, and 611 is under 612 so it passes, while X 601 gives 613 and
            // is rejected.
            float _height = float.Parse(txtYPosition.Text.Trim()) + _maxWidth;

            if (((_wid - 1) >= _pageWidth) || ((_height - 1) >= _pageHeight))
            {
                MessageBox.Show(ResourceSigner.CheckBox_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
          
            //Width and Height should be atleast 5
            if (float.Parse(txtWidth.Text) < 5 || float.Parse(txtHeight.Text) < 5)
            {
                // Sides under 5, such as 4.5, are rejected; this runs after the fit test, so an
                // oversized box is reported before a tiny one.
                MessageBox.Show(ResourceSigner.CheckBox_MSG_WidthHieght, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabProp.SelectedTab = this.tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            
            //Checkbox Export value max length check
            if (txtExportValue.Text.Trim().Length > 30)
            {
                // Export values longer than 30 characters after trimming are rejected.
                MessageBox.Show(ResourceSigner.Common_MSG_CheckExport, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabProp.SelectedTab = this.tabPropOptions;
                this.DialogResult = DialogResult.None;
                return false;
            }

            //Only If signing mode... name can be null -- no name changes
            if (_showProperties)
            {
                // Properties mode edits only geometry, so the name and export value checks end
                // here.
                return true;
            }

            // The trimmed name is written back, so later comparisons and the stored record see it
            // without surrounding spaces.
            txtName.Text = txtName.Text.Trim();

            //Name Checking
            if (txtName.Text == "")
            {                                
                    MessageBox.Show(ResourceSigner.CheckBox_MSG_Name_Empty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtName.Clear();
                    tabProp.SelectedTab = tabPropGeneral;
                    txtName.Select(txtName.Text.Length, 0);
                    txtName.Focus();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return false;                                    
            }
                                  
            if (txtExportValue.Text.Trim() == string.Empty)
            {
                // A blank export value becomes Yes instead of failing validation.
                txtExportValue.Text = "Yes";
            }
            
            // Off is refused because CheckExportValueExist treats an appearance named Off as the
            // off state when reading existing export values.
            if (txtExportValue.Text.Trim() == "Off")
            {
                MessageBox.Show(ResourceSigner.Common_MSG_EportValue_Invalid, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtExportValue.Clear();
                this.tabProp.SelectedTab = this.tabPropOptions;
                txtExportValue.Select(txtExportValue.Text.Length, 0);
                txtExportValue.Focus();
                this.DialogResult = DialogResult.None;
                return false;
            }
            
            //Checbox button field can't be as checkbox and/or radio button type are unique in pdf
            int fieldType = CheckFieldExists(txtName.Text.Trim());
            
            // Same name as an existing button field: the user gets a continue or cancel choice
            // only when that field already has this export value; continuing, or a new export
            // value, accepts the name.
            if (fieldType == 1)
            {                
                if (CheckExportValueExist())
                {
                    frmMessageBox _messageBox = new frmMessageBox();
                    _messageBox.mMessage = ResourceSigner.Common_MSG_DuplicateName;
                    _messageBox.mContinue = ResourceSigner.Common_AltContinue;
                    _messageBox.mCancel = ResourceSigner.Common_AltCancel2;
                    DialogResult _dialogResult = DialogResult.None;
                    _dialogResult = _messageBox.ShowDialog();
                    if (_dialogResult == DialogResult.Cancel)
                    {                    
                        tabProp.SelectedTab = tabPropGeneral;
                        txtName.Select(txtName.Text.Length, 0);
                        txtName.Focus();
                        this.DialogResult = DialogResult.None;
                        return false;
                    }
                }                    
            }

            if (fieldType == 2)
            {
                // A field of another type with this name blocks the name, so the text box is
                // cleared and focus returns to it.
                MessageBox.Show(ResourceSigner.Common_MSG_FieldExists, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtName.Clear();
                tabProp.SelectedTab = tabPropGeneral;
                txtName.Select(txtName.Text.Length, 0);
                txtName.Focus();
                this.DialogResult = DialogResult.None;
                return false;
            }                           
            return true;
        }

        /// <summary>
        /// To get final CheckBoxList 
        /// </summary>
        private void GetFinalCheckBoxList()
        {
            // A ticked default box marks every record with record 0's export value as checked in
            // both checked fields and all others as unchecked, so exports Yes, A, Yes become True,
            // False, True; when it is unticked, the states btnAddAnother_Click set stay.
            if (chkDefault.Checked)
            {
                string[] _parentCheck = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);

               

                for (int i = 0; i < _checkBoxList.Count; i++)
                {
                    string[] _boxList = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    if (_boxList[2] ==  _parentCheck[2])
                    {
                        _checkBoxList[i] = _boxList[0] + _endSeperator + _boxList[1] + _endSeperator + _boxList[2] + _endSeperator + true + _endSeperator + _boxList[4] + _endSeperator + _boxList[5] + _endSeperator + _boxList[6] + _endSeperator + _boxList[7] + _endSeperator + true;
                    }
                    else
                    {
                        _checkBoxList[i] = _boxList[0] + _endSeperator + _boxList[1] + _endSeperator + _boxList[2] + _endSeperator + false + _endSeperator + _boxList[4] + _endSeperator + _boxList[5] + _endSeperator + _boxList[6] + _endSeperator + _boxList[7] + _endSeperator + false;
                    }
                }                
            }            
        }

        /// <summary>
        /// checkbox list for multiple checkbox group
        /// </summary>
        private void ChildCheckBoxList(bool parentCheck, string parentExport)
        {
            // Rewrites checked states relative to record 0 according to parentCheck; parentExport
            // is not read.
            string _forChildCheckBox = null;

            string[] _parentCheck = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);

            // A lone record gets parentCheck in field 3 and True in field 8.
            if (_checkBoxList.Count == 1)
            {
                _forChildCheckBox = _parentCheck[0] + _endSeperator + _parentCheck[1] + _endSeperator + _parentCheck[2] + _endSeperator + parentCheck + _endSeperator + _parentCheck[4] + _endSeperator + _parentCheck[5] + _endSeperator + _parentCheck[6] + _endSeperator + _parentCheck[7] + _endSeperator + true;
                _checkBoxList[0] = _forChildCheckBox;
            }

            // Only index 1 is inspected, because the loop breaks on its first pass with i above 0;
            // if record 1's field 8 is True, record 0's field 8 becomes False.
            for (int i = 0; i < _checkBoxList.Count; i++)
            {
                string[] _boxList = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                if (i > 0)
                {
                    if (_boxList[8] == "True")
                    {
                        _forChildCheckBox = _parentCheck[0] + _endSeperator + _parentCheck[1] + _endSeperator + _parentCheck[2] + _endSeperator + parentCheck + _endSeperator + _parentCheck[4] + _endSeperator + _parentCheck[5] + _endSeperator + _parentCheck[6] + _endSeperator + _parentCheck[7] + _endSeperator + false;
                        _checkBoxList[0] = _forChildCheckBox;
                    }
                    break;
                }
            }

            // When parentCheck is true, record 0 is checked and each later record is checked
            // exactly when its export value equals record 0's; when it is false, later records
            // keep their states.
            if (parentCheck)
            {
                _forChildCheckBox = _parentCheck[0] + _endSeperator + _parentCheck[1] + _endSeperator + _parentCheck[2] + _endSeperator + parentCheck + _endSeperator + _parentCheck[4] + _endSeperator + _parentCheck[5] + _endSeperator + _parentCheck[6] + _endSeperator + _parentCheck[7] + _endSeperator + parentCheck;
                _checkBoxList[0] = _forChildCheckBox;
                for (int i = 1; i <= _checkBoxList.Count - 1; i++)
                {
                    string[] _boxList = _checkBoxList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    if (_parentCheck[2] == _boxList[2])
                    {
                        _forChildCheckBox = _boxList[0] + _endSeperator + _boxList[1] + _endSeperator + _boxList[2] + _endSeperator + true + _endSeperator + _boxList[4] + _endSeperator + _boxList[5] + _endSeperator + _boxList[6] + _endSeperator + _boxList[7] + _endSeperator + true;
                        _checkBoxList[i] = _forChildCheckBox;
                    }
                    else
                    {
                        _forChildCheckBox = _boxList[0] + _endSeperator + _boxList[1] + _endSeperator + _boxList[2] + _endSeperator + false + _endSeperator + _boxList[4] + _endSeperator + _boxList[5] + _endSeperator + _boxList[6] + _endSeperator + _boxList[7] + _endSeperator + false;
                        _checkBoxList[i] = _forChildCheckBox;
                    }
                }
                
            }

        }

        /// <summary>
        /// To make dynamic changes to the field name
        /// </summary>
        private void DynamicFieldNameChanges()
        {
            // If the form's name differs from record 0's, every record is renamed, so all boxes of
            // a group carry one field name; the other eight fields are copied unchanged.
            string[] _parentCheck = _checkBoxList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
            string _parentBoxName = _parentCheck[0];
            if ((_parentBoxName) != (txtName.Text))
            {
                for (int j = 0; j < _checkBoxList.Count; j++)
                {
                    string[] _boxList = _checkBoxList[j].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    _checkBoxList[j] = txtName.Text + _endSeperator + _boxList[1] + _endSeperator + _boxList[2] + _endSeperator + _boxList[3] + _endSeperator + _boxList[4] + _endSeperator + _boxList[5] + _endSeperator + _boxList[6] + _endSeperator + _boxList[7] + _endSeperator + _boxList[8];
                }
            }
        }

        #endregion Private Methods
    }
}
