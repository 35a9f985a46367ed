/*
 * Dialog that edits the properties of a PDF radio button and, through Add Another, builds a group
 * of buttons that share one field name. The caller sets the file, page, password, mode and
 * location properties before showing it. On load the form either shows an existing button
 * read-only (ShowProperties), or opens the PDF with iTextSharp, reads the page size and signature
 * state, and proposes the first free "Radio Button N" name. Each button in the group is kept in
 * _radioBtnList as one string of eight fields joined by _endSeperator: name, tooltip, export
 * value, default flag, x, y, width and height; entry 0 is the button edited directly in this form.
 * OK and Add Another both run validateInputData first, then merge the text boxes into that list
 * and check export values against the list and the PDF's existing appearance states. The caller
 * reads the results back through the public properties and RadioBtnList, and the PdfReader opened
 * here is closed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using iTextSharp.text.pdf;
using System.Collections;
using System.Text;

namespace SignTool
{
    public partial class frmRadioButtonProp : Form
    {
        /// <summary>
        /// All state is supplied through the properties after construction and is first read in the
        /// Load handler, so the constructor does nothing with the PDF.
        /// </summary>
        public frmRadioButtonProp()
        {
            InitializeComponent();
        }

        #region Properties
        
        /// <summary>
        /// Group field name. In create mode OK copies it from txtName; in properties mode it is
        /// only shown, read-only.
        /// </summary>
        public string RadioBtnName
        {
            get { return _radioBtnName; }
            set { _radioBtnName = value; }
        }
        /// <summary>
        /// Page number passed to GetPageSizeWithRotation in create mode; iTextSharp numbers pages
        /// from 1.
        /// </summary>
        public int PageNo
        {
            set { _pageNo = value; }
        }

        public string RadioBtnToolTip
        {
            get { return _radioBtnToolTip; }
            set { _radioBtnToolTip = value; }
        }

        /// <summary>
        /// Export value of the button edited in this form; in create mode OK copies it from
        /// txtExportValue.
        /// </summary>
        public string RadioBtnExportValue
        {
            get { return _radioBtnExportValue; }
            set { _radioBtnExportValue = value; }
        }

        /// <summary>
        /// Default state of the button edited here; OK sets it from chkDefault after the list has
        /// been reconciled.
        /// </summary>
        public bool RadioBtnCheckedState
        {
            get { return _radioBtnCheckedState; }
            set { _radioBtnCheckedState = value; }
        }

        /// <summary>
        /// Read only in properties mode when SecuredDoc is set and the field is neither locked nor
        /// signed: true leaves the location boxes editable, false makes them read-only.
        /// </summary>
        public bool AnyExceptExtractPage
        {
            set { _anyExceptExtractPages = value; }
        }

        /// <summary>
        /// Path opened with PdfReader in the Load handler and opened again in GetRadioButtonsCount.
        /// </summary>
        public string PDFFileName
        {
            set { _pdfFileName = value; }
        }

        /// <summary>
        /// Encoded as ASCII bytes and passed as the PdfReader password when SecurewithOpenPwd is
        /// true; the ASCII encoder turns any non-ASCII character into a question mark.
        /// </summary>
        public string strOwnerPassword
        {
            set { _ownerPwd = value; }
        }

        public bool SecurewithOpenPwd
        {
            set { _secureWithOpenPwd = value; }
        }

        /// <summary>
        /// True shows an existing button's properties read-only with a single OK button; false is
        /// create mode, which opens the PDF and builds new records.
        /// </summary>
        public bool ShowProperties
        {
            set { _showProperties = value; }
        }

        /// <summary>
        /// Returns the form's own list object, so the caller sees every record added by OK and Add
        /// Another; each entry holds the eight fields named in the overview, split with
        /// _endSeperator.
        /// </summary>
        public List<string> RadioBtnList
        {
            get { return _radioBtnList; }
        }

        /// <summary>
        /// Location and size are kept as strings. Load parses them with float.Parse, so all four
        /// must hold numbers in the current culture's format before the form is shown; OK in
        /// designer mode writes back the rounded values.
        /// </summary>
        public string FieldXPosition
        {
            get { return _xPos; }
            set { _xPos = value; }
        }

        public string FieldYPosition
        {
            get { return _yPos; }
            set { _yPos = value; }
        }

        public string FieldWidth
        {
            get { return _width; }
            set { _width = value; }
        }

        public string FieldHeight
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Used by validateInputData as the page's right limit; in create mode Load replaces it
        /// with the width read from the PDF.
        /// </summary>
        public float PageWidth
        {
            set { _pageWidth = value; }
        }

        public float PageHeight
        {
            set { _pageHeight = value; }
        }

        /// <summary>
        /// In properties mode a locked field keeps all four location boxes read-only, whatever the
        /// signed, secured or designer flags say.
        /// </summary>
        public bool FieldLocked
        {
            set { _locked = value; }
        }

        /// <summary>
        /// btnOK_Click does its work only when this is true; otherwise OK just closes the form with
        /// its DialogResult.
        /// </summary>
        public bool DesignerMode
        {
            set { _designerMode = value; }
        }

        /// <summary>
        /// In create mode Load overwrites this from the PDF's signature names, so the caller's
        /// value matters only in properties mode.
        /// </summary>
        public bool SignedDoc
        {
            set { _signedDoc = value; }
        }

        public bool SecuredDoc
        {
            set { _securedDoc = value; }
        }
        #endregion

        #region Events

        /// <summary>
        /// Load fills the location boxes for both modes, then branches: properties mode sets
        /// read-only state, create mode opens the PDF and proposes a name.
        /// </summary>
        private void frmRadioButtonProp_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();

            // Negative coordinates are clamped to 0 before display; width and height are not
            // clamped.
            if (float.Parse(_xPos) < 0)
            {
                _xPos = "0";
            }
            if (float.Parse(_yPos) < 0)
            {
                _yPos = "0";
            }

            // Math.Round works on the value widened to double and sends ties to the even integer:
            // "12.6" shows as 13, "12.5" as 12 and "13.5" as 14.
            txtXPosition.Text = (Math.Round(float.Parse(_xPos))).ToString();
            txtYPosition.Text = (Math.Round(float.Parse(_yPos))).ToString();
            txtWidth.Text = (Math.Round(float.Parse(_width))).ToString();
            txtHeight.Text = (Math.Round(float.Parse(_height))).ToString();

            // Properties mode: the general and option fields are filled and locked, and only the
            // location boxes can become editable, depending on the flags below.
            if (_showProperties)
            {
                txtName.Text = _radioBtnName;
                txtTooltip.Text = _radioBtnToolTip;
                txtExportValue.Text = _radioBtnExportValue;
                chkDefault.Checked = _radioBtnCheckedState;
                txtName.Enabled = false;
                txtTooltip.Enabled = false;
                txtExportValue.Enabled = false;
                chkDefault.Enabled = false;
                // With Cancel and Add Another hidden, OK moves into Cancel's place so the single
                // remaining button sits at the right.
                btnOK.Location = btnCancel.Location;
                btnCancel.Visible = false;
                btnAddAnother.Visible = false;

                // Precedence is locked, then signed, then secured, then designer mode; the first
                // flag that holds decides whether the location boxes are editable.
                if (_locked)
                {
                    txtXPosition.Enabled = false;
                    txtYPosition.Enabled = false;
                    txtWidth.Enabled = false;
                    txtHeight.Enabled = false;
                }
                else
                {
                    if (_signedDoc)
                    {
                        EnableFields(false);
                    }
                    else if (_securedDoc)
                    {
                        if (!_anyExceptExtractPages)
                        {
                            EnableFields(false);
                        }
                        else
                        {
                            EnableFields(true);
                        }
                    }
                    else
                    {
                        EnableFields(_designerMode);
                    }
                }
            }
            else
            {
                // Create mode: every general and option control is editable and a PdfReader is
                // opened for name, export and page checks.
                txtName.Enabled = true;
                txtTooltip.Enabled = true;
                txtExportValue.Enabled = true;
                chkDefault.Enabled = true;

                // A document with an open password is read with the owner password supplied by the
                // caller; otherwise the file opens without one.
                if (_secureWithOpenPwd)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    _reader = new PdfReader(_pdfFileName, encoding.GetBytes(_ownerPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFileName);
                }
                // The rotated page size is used so width and height match the page as displayed;
                // these replace any values set through PageWidth and PageHeight.
                iTextSharp.text.Rectangle pageSize = _reader.GetPageSizeWithRotation(_pageNo);
                _pageWidth = pageSize.Width;
                _pageHeight = pageSize.Height;

                // Any signature field in the document marks it as signed for the rest of this
                // form's life.
                if (_reader.AcroFields.GetSignatureNames().Count > 0)
                {
                    _signedDoc = true;
                }
                else
                {
                    _signedDoc = false;
                }

                // Names are tried as "Radio Button 1", "Radio Button 2", and so on until
                // CheckFieldExists returns 0; if fields named 1 and 2 exist, the loop stops at
                // "Radio Button 3".
                int j = 1;
                _fieldName = "Radio Button " + j.ToString();
                while (CheckFieldExists(_fieldName) != 0)
                {
                    j = j + 1;
                    _fieldName = "Radio Button " + j.ToString();
                }
                txtName.Text = _fieldName;
                // Caret goes to the end of the proposed name so the user can edit or replace it at
                // once.
                txtName.Select(txtName.Text.Length, 0);
                txtName.Focus();
                // "Yes" is the proposed export value for a new button; validateInputData also
                // falls back to it when the box is left empty.
                txtExportValue.Text = "Yes";
                // A fresh form starts outside the add-another sequence, so the first OK or Add
                // Another click creates the record for this button.
                _addAnother = false;
            }
        }
        /// <summary>
        /// To localize the control text according to current Culture Info
        /// </summary> 
        private void SetCultureInfoControls()
        {
            // Each label keeps its trailing colon (and the name's asterisk) after localization,
            // since only the base text comes from the resources.
            tabPropGeneral.Text = ResourceSigner.Common_General;
            lblTooltip.Text = ResourceSigner.Common_ToolTip + ":";
            lblName.Text =ResourceSigner.Common_Name + "*:";
            tabPropOptions.Text =ResourceSigner.Common_Options ;
            chkDefault.Text = ResourceSigner.Common_ChkDefault;
            lblExportValue.Text = ResourceSigner.Common_ExportValue +":" ;
            tabLocation.Text = ResourceSigner.Common_Location;
            lblHeight.Text =ResourceSigner.Common_Height +":";
            lblWidth.Text =ResourceSigner.Common_Width + ":";
            lblYPosition.Text =ResourceSigner.Common_YPosition + ":";
            lblXPosition.Text = ResourceSigner.Common_XPosition + ":";
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnAddAnother.Text = ResourceSigner.Common_AddAnother;
            this.Text = ResourceSigner.RadiobtnProp_Title;

            //To align the controls with respect to spanish culture info
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                // The name label takes the tooltip label's bounds so both text boxes start 3
                // pixels after one shared right edge; the export value box shifts 35 pixels right,
                // the check box 20, and the form and tab control widen by 20 to make room.
                lblName.AutoSize = false ;
                lblName.SetBounds(lblTooltip.Location.X, lblName.Location.Y, lblTooltip.Width, lblTooltip.Height);
                txtName.Left = lblName.Right + 3;
                txtTooltip.Left = lblTooltip.Right + 3;

                lblExportValue.Width = lblExportValue.Width + 30;
                txtExportValue.SetBounds(txtExportValue.Location.X + 35, txtExportValue.Location.Y, txtExportValue.Width, txtExportValue.Height);
                chkDefault.SetBounds(chkDefault.Location.X + 20, chkDefault.Location.Y, chkDefault.Width, chkDefault.Height);
                this.Width = this.Width + 20 ;
                tabProp.Width = tabProp.Width + 20;
            }
        }

        /// <summary>
        /// Runs only in designer mode. WinForms copies the button's DialogResult.OK to the form
        /// before raising Click, so each early exit that sets DialogResult to None keeps the dialog
        /// open instead of closing it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_designerMode)
            {
                try
                {
                    // On a failed check validateInputData has already shown a message and set
                    // DialogResult to None; execution then falls through to re-enable the location
                    // boxes.
                    if (validateInputData())
                    {
                        // Validated text may hold decimals, so each value is rounded before it is
                        // stored.
                        txtXPosition.Text = (Math.Round(float.Parse(txtXPosition.Text))).ToString();
                        txtYPosition.Text = (Math.Round(float.Parse(txtYPosition.Text))).ToString();
                        txtWidth.Text = (Math.Round(float.Parse(txtWidth.Text))).ToString();
                        txtHeight.Text = (Math.Round(float.Parse(txtHeight.Text))).ToString();

                        // Radio buttons are made square using the smaller side: width 20 and
                        // height 15 become 15 and 15. The second test can only fire when the
                        // height was the larger side.
                        if (float.Parse(txtWidth.Text) > float.Parse(txtHeight.Text))
                        {
                            txtWidth.Text = txtHeight.Text;
                        }
                        if (float.Parse(txtHeight.Text) > float.Parse(txtWidth.Text))
                        {
                            txtHeight.Text = txtWidth.Text;
                        }

                        // The stored strings are the rounded, squared values, which the caller
                        // reads back through the Field properties.
                        _xPos = txtXPosition.Text.Trim();
                        _yPos = txtYPosition.Text.Trim();
                        _width = txtWidth.Text.Trim();
                        _height = txtHeight.Text.Trim();

                        // Only create mode updates the record list; in properties mode OK just
                        // stores the location.
                        if (!_showProperties)
                        {
                            _radioBtnName = txtName.Text.Trim();
                            _radioBtnToolTip = txtTooltip.Text.Trim();
                            _radioBtnExportValue = txtExportValue.Text.Trim();
                            if (chkDefault.Checked)
                            {
                                _radioBtnCheckedState = true;
                            }
                            else
                            {
                                _radioBtnCheckedState = false;
                            }


                            // GetRadioButtonsCount reopens the PDF and counts the widgets already
                            // saved under the name in txtName.
                            int fieldCount = GetRadioButtonsCount();

                            // Skipped once Add Another has run, because that path already created
                            // the record for this button.
                            if (!_addAnother)
                            {
                                // When the PDF has no widget under this name, the user confirms
                                // through frmMessageBox; choosing Cancel keeps the form open with
                                // nothing changed.
                                if (fieldCount == 0)
                                {
                                    frmMessageBox dlg = new frmMessageBox();
                                    dlg.mMessage = ResourceSigner.RadiobtnProp_Dlg_message1 + txtName.Text.Trim() + ResourceSigner.RadiobtnProp_Dlg_message2;
                                    dlg.mContinue = ResourceSigner.Common_AltContinue;
                                    dlg.mCancel = ResourceSigner.Common_AltCancel2;
                                    DialogResult result = DialogResult.None;
                                    result = dlg.ShowDialog();
                                    if (result == DialogResult.Cancel)
                                    {
                                        this.DialogResult = DialogResult.None;
                                        return;
                                    }
                                }
                                _radioBtnValues = string.Empty;

                                if (_radioBtnList.Count > 0)
                                {
                                    String[] valueList = _radioBtnList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                                }
                                else
                                {
                                    // A lone button gets a record built from the boxes, in the
                                    // order name, tooltip, export, default, x, y, width, height.
                                    _radioBtnValues = txtName.Text.Trim() + _endSeperator + txtTooltip.Text.Trim() + _endSeperator + txtExportValue.Text.Trim() + _endSeperator + chkDefault.Checked.ToString() + _endSeperator + txtXPosition.Text.Trim() + _endSeperator + txtYPosition.Text.Trim() + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim();
                                    _radioBtnList.Add(_radioBtnValues);
                                }
                            }

                            // Entry 0 is split once here, before any rewrite, and the later
                            // rebuilds of entry 0 take their unchanged fields from this array.
                            string[] updateValueList = _radioBtnList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);

                            // When the export value of entry 0 changed, it must not equal the
                            // export of any other button in the group; a clash shows the known
                            // exports and sends the user back to the Options tab.
                            if (updateValueList[2] != txtExportValue.Text)
                            {
                                for (int i = 1; i <= _radioBtnList.Count - 1; i++)
                                {
                                    String[] updatelist = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                                    if (updatelist[2] == txtExportValue.Text)
                                    {
                                       
                                        DialogResult result = DialogResult.None;
                                        string strexports = (RadioButtonExports());
                                       
                                        result = MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1  + strexports + "." +  ResourceSigner.RadioButton_MSG_DuplicateName2,ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                        if (result == DialogResult.OK)
                                        {
                                            tabProp.SelectedTab = tabPropOptions;
                                            txtExportValue.Select(txtExportValue.Text.Length, 0);
                                            txtExportValue.Focus();
                                            this.DialogResult = DialogResult.None;
                                            return;
                                        }
                                    }
                                }
                                // Entry 0 is rebuilt with the new export value and its other seven
                                // fields unchanged.
                                _radioBtnList[0] = updateValueList[0] + _endSeperator + updateValueList[1] + _endSeperator + txtExportValue.Text + _endSeperator + updateValueList[3] + _endSeperator + updateValueList[4] + _endSeperator + updateValueList[5] + _endSeperator + updateValueList[6] + _endSeperator + updateValueList[7];
                            }
                            // If the rounded location or size differs from entry 0, entry 0 is
                            // rebuilt from the fields read above plus the four location boxes.
                            if ((updateValueList[4] != txtXPosition.Text) || (updateValueList[5] != txtYPosition.Text) || (updateValueList[6] != txtWidth.Text) || (updateValueList[7] != txtHeight.Text))
                            {
                                _radioBtnList[0] = updateValueList[0] + _endSeperator + updateValueList[1] + _endSeperator + updateValueList[2] + _endSeperator + updateValueList[3] + _endSeperator + txtXPosition.Text.Trim() + _endSeperator + txtYPosition.Text.Trim() + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim();
                            }
                            // Entry 0 is marked default only if no other record is already "True";
                            // concatenating the bool true writes its ToString text "True".
                            bool check = false;
                            if (chkDefault.Checked == true)
                            {
                                string[] val = RadioBtnList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                                for (int i = 1; i <= RadioBtnList.Count - 1; i++)
                                {
                                    String[] list = RadioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                                    if (list[3] == "True")
                                    {
                                        check = true;
                                    }
                                }
                                if (check == false)
                                {
                                    RadioBtnList[0] = val[0] + _endSeperator + val[1] + _endSeperator + val[2] + _endSeperator + true + _endSeperator + val[4] + _endSeperator + val[5] + _endSeperator + val[6] + _endSeperator + val[7];
                                }
                            }

                            // A non-empty tooltip is copied into every record, so the whole group
                            // shares one tooltip; an empty box leaves the stored tooltips as they
                            // are.
                            if (string.IsNullOrEmpty(txtTooltip.Text) == false)
                            {
                                for (int i = 0; i < _radioBtnList.Count; i++)
                                {
                                    String[] tooltipList = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                                    if (tooltipList[1] == "" || tooltipList[1] != txtTooltip.Text)
                                    {

                                        _radioBtnList[i] = tooltipList[0] + _endSeperator + txtTooltip.Text + _endSeperator + tooltipList[2] + _endSeperator + tooltipList[3] + _endSeperator + tooltipList[4] + _endSeperator + tooltipList[5] + _endSeperator + tooltipList[6] + _endSeperator + tooltipList[7];
                                    }

                                }
                            }

                            // Set again after the list edits so the property the caller reads
                            // matches the check box.
                            if (chkDefault.Checked == true)
                            {
                                _radioBtnCheckedState = true;
                            }
                            else
                            {
                                _radioBtnCheckedState = false;
                            }
                            // Default flags are settled first, then each record is renamed if the
                            // name stored in entry 0 before this click differs from txtName, and
                            // last _exportList is rebuilt from the finished list.
                            GetFinalRadioButtonList();
                            DynamicFieldNameChanges(updateValueList[0]);
                            _exportList = ExportValuesList();
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The location boxes are re-enabled after every designer-mode OK, including
                    // one whose validation failed.
                    txtXPosition.Enabled = true;
                    txtYPosition.Enabled = true;
                    txtWidth.Enabled = true;
                    txtHeight.Enabled = true;
                }
                catch (Exception ex)
                {
                    // Any exception, such as a failed number parse, is reported with its message.
                    MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close keeps the button's DialogResult.Cancel; the FormClosing handler then closes
            // the reader.
            Close();
        }

        private void frmRadioButtonProp_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, including return from the child RadioButtonGroup dialog,
            // so focus always lands at the end of the name.
            txtName.Select(txtName.Text.Length, 0);
            txtName.Focus();
        }

        private void txtExportValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits and control keys such as Backspace are accepted, so a typed
            // export value cannot contain the comma used to join export lists.
            if ((!char.IsLetterOrDigit(e.KeyChar)) && (!char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        private void frmRadioButtonProp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The reader may be null in properties mode, where no PDF is opened.
            if (_reader != null)
            {
                _reader.Close();
            }
        }
        /// <summary>
        /// Validates this button, then opens RadioButtonGroup to place one more button of the same
        /// group; on OK, records for this button (first time only) and the new one are appended to
        /// _radioBtnList.
        /// </summary>
        private void btnAddAnother_Click(object sender, EventArgs e)
        {
            if (validateInputData() == true)
            {
                // Same duplicate check as OK: a changed export for entry 0 must not match the
                // export of any later record.
                if (_radioBtnList.Count > 0)
                {
                    String[] valueList = _radioBtnList[0].Split(new string[] { _endSeperator },StringSplitOptions.None);
                    if (valueList[2] != txtExportValue.Text)
                    {
                        for (int i = 1; i <= _radioBtnList.Count - 1; i++)
                        {
                            String[] updatelist = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                            if (updatelist[2] == txtExportValue.Text)
                            {
                                DialogResult dupResult = DialogResult.None;
                                string strexports = (RadioButtonExports());
                                
                                dupResult = MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1 + strexports + "." + ResourceSigner.RadioButton_MSG_DuplicateName2, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                if (dupResult == DialogResult.OK)
                                {
                                    tabProp.SelectedTab = tabPropOptions;
                                    txtExportValue.Select(txtExportValue.Text.Length, 0);
                                    txtExportValue.Focus();
                                    this.DialogResult = DialogResult.None;
                                    return;
                                }
                            }
                        }
                    }
                }

                // First click of a sequence: the location is rounded and squared as in OK, and the
                // position is kept for this button's record.
                if (!_addAnother)
                {
                    txtXPosition.Text = (Math.Round(float.Parse(txtXPosition.Text))).ToString();
                    txtYPosition.Text = (Math.Round(float.Parse(txtYPosition.Text))).ToString();
                    txtWidth.Text = (Math.Round(float.Parse(txtWidth.Text))).ToString();
                    txtHeight.Text = (Math.Round(float.Parse(txtHeight.Text))).ToString();

                    if (float.Parse(txtWidth.Text) > float.Parse(txtHeight.Text))
                    {
                        txtWidth.Text = txtHeight.Text;
                    }
                    if (float.Parse(txtHeight.Text) > float.Parse(txtWidth.Text))
                    {
                        txtHeight.Text = txtWidth.Text;
                    }

                    _xPosition = string.Empty;
                    _yPosition = string.Empty;
                    _xPosition = txtXPosition.Text.Trim();
                    _yPosition = txtYPosition.Text.Trim();
                    _radioBtnValues = string.Empty;
                }

                // The list handed to the child dialog first brings entry 0 up to the current
                // export value, then collects every record's export: records with exports Yes and
                // A after the box changes to No give No, A.
                if (_radioBtnList.Count > 0)
                {
                    _exportValueList.Clear();
                    String[] valueList = _radioBtnList[0].Split(new string[] { _endSeperator },StringSplitOptions.None);
                    if (valueList[2] != txtExportValue.Text)
                    {
                        _radioBtnList[0] = valueList[0] + _endSeperator + valueList[1] + _endSeperator + txtExportValue.Text + _endSeperator + valueList[3] + _endSeperator + valueList[4] + _endSeperator + valueList[5] + _endSeperator + valueList[6] + _endSeperator + valueList[7];
                    }
                    for (int j = 0; j < _radioBtnList.Count; j++)
                    {
                        String[] valueList1 = _radioBtnList[j].Split(new string[] { _endSeperator },StringSplitOptions.None);
                        _exportValueList.Add(valueList1[2]);
                    }
                }

                else if (_radioBtnList.Count == 0)
                {
                    _exportValueList.Clear();
                    _exportValueList.Add(txtExportValue.Text.Trim());
                }
                // Once records exist, the child dialog starts from the rounded position of the
                // most recently added button.
                if (_radioBtnList.Count > 0)
                {
                    String[] valueList = _radioBtnList[_radioBtnList.Count - 1].Split(new string[] { _endSeperator },StringSplitOptions.None);
                    _xPosition = (Math.Round(float.Parse(valueList[4]))).ToString();
                    _yPosition = (Math.Round(float.Parse(valueList[5]))).ToString();
                }

                // The child dialog shares this form's reader, page size, group name and size; it
                // returns its own position, size, export value and default flag.
                RadioButtonGroup radioFieldProp = new RadioButtonGroup();
                radioFieldProp.FieldXPosition = _xPosition;
                radioFieldProp.FieldYPosition = _yPosition;
                radioFieldProp.FieldWidth = txtWidth.Text.Trim();
                radioFieldProp.FieldHeight = txtHeight.Text.Trim();
                radioFieldProp.PageHeight = _pageHeight;
                radioFieldProp.PageWidth = _pageWidth;
                radioFieldProp.FieldName = txtName.Text.Trim();
                radioFieldProp.Reader = _reader;
                radioFieldProp.ExportValueList = _exportValueList;
                RadioButtonExports();
                // The child receives the combined, duplicate-free exports from this form's records
                // and from the PDF's existing appearance states.
                radioFieldProp.RadiobuttonExportList = RadioButtonExports();

                DialogResult result = radioFieldProp.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // A non-empty list means this button's record already exists, so it must not
                    // be added again.
                    if (_radioBtnList.Count > 0)
                    {
                        _addAnother = true;
                    }

                    // First successful Add Another: this button's record is appended using the
                    // position saved above, before the new button's record.
                    if (!_addAnother)
                    {
                        _radioBtnValues = string.Empty;
                        _radioBtnValues = txtName.Text.Trim() + _endSeperator + txtTooltip.Text.Trim() + _endSeperator + txtExportValue.Text.Trim() + _endSeperator + chkDefault.Checked.ToString() + _endSeperator + _xPosition + _endSeperator + _yPosition + _endSeperator + txtWidth.Text.Trim() + _endSeperator + txtHeight.Text.Trim();
                        _radioBtnList.Add(_radioBtnValues);
                    }

                    bool check = false;
                    // From here on the form is in an add-another sequence, so later clicks skip
                    // the rounding block and OK skips the first-button handling.
                    _addAnother = true;
                    _xPosition = string.Empty;
                    _yPosition = string.Empty;
                    // The next button's position comes from the child dialog and is used for its
                    // record below.
                    _xPosition = radioFieldProp.FieldXPosition;
                    _yPosition = radioFieldProp.FieldYPosition;
                    _radioBtnValues = string.Empty;
                    // A duplicate export from the child shows the known exports and returns
                    // without adding the child's record; any record for this button added above
                    // stays.
                    if (IsRadioButtonExportExist(radioFieldProp.ExportValue))
                    {
                        DialogResult result1 = DialogResult.None;
                        string strRadiobuttonexports = (RadioButtonExports());
                        
                                 result1 =MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1 + strRadiobuttonexports + "'."+ ResourceSigner.RadioButton_MSG_DuplicateName2, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Question);
                        if (result1 == DialogResult.OK)
                        {
                            tabProp.SelectedTab = tabPropOptions;
                            txtExportValue.Select(txtExportValue.Text.Length, 0);
                            txtExportValue.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }

                    // A child marked as default clears the default flag on every existing record
                    // and unchecks chkDefault, leaving the new record the only one flagged "True".
                    ChangeRadioList(radioFieldProp.CheckByDefault);
                    if (radioFieldProp.CheckByDefault == true)
                    {
                        check = true;
                        chkDefault.Checked = false;
                    }
                    // The new record takes the group name and tooltip from this form and the
                    // export value, size and position from the child dialog.
                    _radioBtnValues = txtName.Text.Trim() + _endSeperator + txtTooltip.Text.Trim() + _endSeperator + radioFieldProp.ExportValue + _endSeperator + check + _endSeperator + _xPosition + _endSeperator + _yPosition + _endSeperator + radioFieldProp.FieldWidth + _endSeperator + radioFieldProp.FieldHeight;
                    _radioBtnList.Add(_radioBtnValues);
                }
                else
                {
                    // Cancelling the child resets the sequence flag; with records present, the
                    // next accepted child sets it back to true.
                    _addAnother = false;
                }
            }
            // With more than one record the positions live in the list, so the location boxes are
            // locked; this runs even when validation failed.
            if (_radioBtnList.Count > 1)
            {
                txtXPosition.Enabled = false;
                txtYPosition.Enabled = false;
                txtWidth.Enabled = false;
                txtHeight.Enabled = false;
            }
        }

        /// <summary>
        /// Allows digits, the dot and control keys, and limits input to two decimal places.
        /// </summary>
        private void txtAny_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            else
            {
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                }
            }
            // Once the text holds a dot with two or more digits after it, further keys are refused
            // unless some text is selected: "12.3" accepts one more digit, "12.34" accepts none.
            TextBox tb = (TextBox)sender;
            string inputVal = tb.Text;
            if (inputVal.IndexOf(".") != -1)
            {
                string postPoint = inputVal.Substring(inputVal.IndexOf(".") + 1);
                if (postPoint.Length >= 2)
                {
                    if (tb.SelectionLength == 0)
                        e.Handled = true;
                }
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Renames every record to the current txtName text when it differs from the name passed
        /// in, which OK takes from entry 0 before its edits.
        /// </summary>
        private void DynamicFieldNameChanges(String rdoFieldName)
        {

            if (rdoFieldName != txtName.Text)
            {
                for (int i = 0; i <= _radioBtnList.Count - 1; i++)
                {
                    String[] list = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    _radioBtnList[i] = txtName.Text + _endSeperator + list[1] + _endSeperator + list[2] + _endSeperator + list[3] + _endSeperator + list[4] + _endSeperator + list[5] + _endSeperator + list[6] + _endSeperator + list[7];
                }
            }
        }

        /// <summary>
        /// Sets the enabled state of all four location boxes together.
        /// </summary>
        private void EnableFields(bool Enabled)
        {
            txtXPosition.Enabled = Enabled;
            txtYPosition.Enabled = Enabled;
            txtWidth.Enabled = Enabled;
            txtHeight.Enabled = Enabled;

        }

        /// <summary>
        /// float.TryParse uses the current culture, the same rules float.Parse uses later, so text
        /// accepted here will not throw in the later conversions.
        /// </summary>
        private bool IsFloat(string input)
        {       
             float dummyOut = 0;
             bool success = float.TryParse(input, out dummyOut);              
             return success;         
        }

        // Check whether a field names already exists while creating a field 
        // Returns 
        // 0 - field doesnt exists, 1 - button with name exists , 2 - fields exists with Same Name
        private int CheckFieldExists(string fieldName)
        {
            try
            {
                // Every field in the document is compared by full name, exactly and
                // case-sensitively; the first match decides between 1 for a radio field and 2 for
                // any other type.
                AcroFields af = _reader.AcroFields;
                foreach (KeyValuePair<string, AcroFields.Item> de in af.Fields)
                {
                    if (af.GetFieldType(de.Key.ToString()) == AcroFields.FIELD_TYPE_RADIOBUTTON)
                    {
                        if (fieldName == de.Key.ToString())
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (fieldName == de.Key.ToString())
                        {
                            return 2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error the form is closed and 3 is returned, a code outside the 0 to 2
                // listed above.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, "ixsaLia Forms Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return 3;

            }
            return 0;
        }

        /// <summary>
        /// Returns true when the PDF's radio field named as in txtName already has an on-state
        /// whose export value equals the text in txtExportValue.
        /// </summary>
        private bool CheckExportValueExist()
        {
            try
            {

                AcroFields af = _reader.AcroFields;
                foreach (KeyValuePair<string, AcroFields.Item> de in af.Fields)
                {
                    // Only the radio field whose name equals the trimmed group name is inspected;
                    // every other field is skipped.
                    if (af.GetFieldType(de.Key.ToString()) == AcroFields.FIELD_TYPE_RADIOBUTTON && txtName.Text.Trim() == de.Key.ToString())
                    {
                        IList<FieldPosition> fieldPositions = af.GetFieldPositions5(de.Key.ToString());
                        if (fieldPositions.Count > 0)
                        {
                            for (int widgetIndex = 0; widgetIndex < fieldPositions.Count; widgetIndex++)
                            {
                                AcroFields.Item fd = af.GetFieldItem(de.Key.ToString());
                                string states;
                                if (fd != null)
                                {
                                    PdfDictionary dic = null;
                                    // With several widgets, GetValue gives the merged dictionary
                                    // for that widget; with one, the widget dictionary is read
                                    // directly.
                                    if (fieldPositions.Count > 1)
                                        dic = fd.GetValue(widgetIndex);
                                    else
                                        dic = fd.GetWidget(widgetIndex);
                                    if (dic != null)
                                    {
                                        // A dictionary with /Kids holds its buttons as children;
                                        // each child's normal appearance keys are the names of its
                                        // on and off states.
                                        if (dic.Get(PdfName.KIDS) != null)
                                        {
                                            PdfArray kids = dic.GetAsArray(PdfName.KIDS);
                                            if (kids != null)
                                            {
                                                for (int j = 0; j < kids.Size; ++j)
                                                {
                                                    PdfDictionary kid = kids.GetAsDict(j);
                                                    if (kid != null)
                                                    {
                                                        PdfDictionary kid1 = kid.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                                        foreach (PdfName name in kid1.Keys)
                                                        {
                                                            if (name.ToString() != "/Off")
                                                            {
                                                                states = string.Empty;
                                                                states = name.ToString();
                                                                // When the field has an /Opt array, a numeric state
                                                                // name is an index into it: state "/1" is compared
                                                                // with the text of opts[1].
                                                                PdfArray opts = dic.GetAsArray(PdfName.OPT);
                                                                if (opts != null)
                                                                {
                                                                    int cvt;
                                                                    if (!int.TryParse(states.Substring(1), out cvt))
                                                                        continue; // Searching for /OPT links in radio button kids dictionaries.
                                                                    string op = opts[System.Convert.ToInt32(states.Substring(1))].ToString();
                                                                    if (op == txtExportValue.Text.Trim())
                                                                        return true;
                                                                }
                                                                else if (states.Substring(1) == txtExportValue.Text.Trim())
                                                                {
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    widgetIndex++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without kids, the widget's own appearance states are
                                            // read and compared without their leading slash: state
                                            // "/Yes" matches export "Yes".
                                            PdfDictionary kid1 = dic.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                            foreach (PdfName name in kid1.Keys)
                                            {
                                                if (name.ToString() != "/Off")
                                                {
                                                    states = string.Empty;
                                                    states = name.ToString();
                                                    if (states.Substring(1) == txtExportValue.Text.Trim())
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
                return false;
            }
            catch (Exception ex)
            {
                // An error counts as "no duplicate", so validation goes on.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, "ixsaLia Forms Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Builds a comma-separated list of the export values the PDF already holds for the radio
        /// field named in txtName; returns an empty string when the field has no appearance states.
        /// </summary>
        string GetExportValues()
        {
            string checkedvalue = string.Empty;
            try
            {
                
                string[] states = _reader.AcroFields.GetAppearanceStates(txtName.Text.Trim());
                if (states != null)
                {
                    for (int k = 0; k < states.Length; ++k)
                    {
                        // GetAppearanceStates gives names without the slash, so the off state
                        // appears as "Off" and is skipped.
                        if (states[k] != "Off")
                        {

                            int val;
                            AcroFields.Item itm = _reader.AcroFields.GetFieldItem(txtName.Text.Trim());
                            if (itm != null)
                            {
                                PdfDictionary dic = itm.GetWidget(0);
                                if (dic != null)
                                {
                                    PdfDictionary dic2 = null;
                                    // The /Opt array sits on the first widget's parent; when
                                    // present it holds the real export values behind numeric state
                                    // names.
                                    dic2 = dic.GetAsDict(PdfName.PARENT);
                                    if (dic2 != null)
                                    {
                                        PdfArray opts = dic2.GetAsArray(PdfName.OPT);
                                        if (opts != null)
                                        {
                                            // With /Opt present, only a numeric state leads to
                                            // reading it; other state names are skipped.
                                            if (!int.TryParse(states[k], out val))
                                                continue;
                                            checkedvalue = string.Empty;
                                            // All /Opt entries are joined with commas, and the
                                            // loop over states then stops because this list covers
                                            // every button.
                                            for (int i = 0; i < opts.Size; i++)
                                            {
                                                if (checkedvalue != opts[i].ToString())
                                                {
                                                    if (checkedvalue == string.Empty)
                                                    {
                                                        checkedvalue = opts[i].ToString();
                                                    }
                                                    else
                                                    {
                                                        checkedvalue = checkedvalue + "," + opts[i].ToString();
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            // Without /Opt the state names are joined directly:
                                            // states Off, A and B give "A,B".
                                            if (checkedvalue == string.Empty)
                                            {
                                                checkedvalue = states[k];
                                            }
                                            else
                                            {
                                                checkedvalue = checkedvalue + "," + states[k];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (checkedvalue == string.Empty)
                                        {
                                            checkedvalue = states[k];
                                        }
                                        else
                                        {
                                            checkedvalue = checkedvalue + "," + states[k];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return checkedvalue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, "ixsaLia Forms Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return checkedvalue;
            }
        }


        /// <summary>
        /// Checks run in a fixed order and the first failure shows a message, selects the tab
        /// holding the bad value, sets DialogResult to None and returns false. In create mode a
        /// pass also trims the name, fills an empty export value with "Yes" and sets _exportList.
        /// </summary>
        private bool validateInputData()
        {

            if ((txtXPosition.Text.Trim()) == string.Empty || (txtYPosition.Text.Trim()) == string.Empty || (txtHeight.Text.Trim()) == string.Empty || (txtWidth.Text.Trim()) == string.Empty)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesEmpty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                tabProp.SelectedTab = tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            else if (!IsFloat(txtXPosition.Text.Trim()) || !IsFloat(txtYPosition.Text.Trim()) || !IsFloat(txtHeight.Text.Trim()) || !IsFloat(txtWidth.Text.Trim()))
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesFormatError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabProp.SelectedTab = tabLocation;
                this.DialogResult = DialogResult.None;
                return false;
            }
            else
            {
                // Coordinates at or past the page edge are reduced by 1 before the limit test, so
                // x may exceed the width by up to 1: with width 612, x 613 passes and x 614 fails.
                float xvalue = float.Parse(txtXPosition.Text);
                if (xvalue >= _pageWidth)
                {
                    xvalue = xvalue - 1;
                }
                float yvalue = float.Parse(txtYPosition.Text);
                if (yvalue >= _pageHeight)
                {
                    yvalue = yvalue - 1;
                }

                
                if (xvalue > _pageWidth)
                {
                    MessageBox.Show(ResourceSigner.Common_MSG_XCordinate_PageLimit, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabProp.SelectedTab = tabLocation;
                    this.DialogResult = DialogResult.None;
                    return false;
                }
                else if (yvalue > _pageHeight)
                {
                    MessageBox.Show(ResourceSigner.Common_MSG_YCordinate_PageLimit, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabProp.SelectedTab = tabLocation;
                    this.DialogResult = DialogResult.None;
                    return false;
                }
                else if (float.Parse(txtWidth.Text) < 5 || float.Parse(txtHeight.Text) < 5)
                {
                    MessageBox.Show(ResourceSigner.RadioButtonProp_MSG_WidthHieght, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tabProp.SelectedTab = tabLocation;
                    this.DialogResult = DialogResult.None;
                    return false;
                }
                else if (txtExportValue.Text.Trim().Length > 30)
                {
                    MessageBox.Show(ResourceSigner.Radiobutton_MSG_ExportValueError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tabProp.SelectedTab = tabPropOptions;
                    this.DialogResult = DialogResult.None;
                    return false;
                }
                else
                {
                    // The button's far corner is estimated with the smaller side, matching the
                    // squaring done later: width 612, x 600 and sides 12 and 15 give 611, which
                    // passes; x 601 gives 612, which fails.
                    float smallest = 0;
                    if (float.Parse(txtHeight.Text.Trim()) > float.Parse(txtWidth.Text.Trim()))
                    {
                        smallest = float.Parse(txtWidth.Text.Trim());
                    }
                    else
                    {
                        smallest = float.Parse(txtHeight.Text.Trim());
                    }
                    float ChkXBound = float.Parse(txtXPosition.Text.Trim()) + smallest;
                    float ChkYBound = float.Parse(txtYPosition.Text.Trim()) + smallest;

                    if (((ChkXBound - 1) >= _pageWidth) || ((ChkYBound - 1) >= _pageHeight))
                    {
                       MessageBox.Show(ResourceSigner.Radiobutton_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return false;
                    }
                    else
                    {

                        // Properties mode stops here, since name and export value cannot be edited
                        // in it.
                        if (_showProperties)
                        {
                            return true;
                        }
                        else
                        {
                            _exportList = string.Empty;
                            txtName.Text = txtName.Text.Trim() ;

                            if (txtName.Text == "")
                            {
                                MessageBox.Show(ResourceSigner.Radiobutton_Name_Empty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                txtName.Clear();
                                tabProp.SelectedTab = tabPropGeneral;
                                txtName.Select(txtName.Text.Length, 0);
                                txtName.Focus();
                                this.DialogResult = DialogResult.None;
                                return false;
                            }
                            else if (txtExportValue.Text.Trim() == "Off")
                            {
                                MessageBox.Show(ResourceSigner.Common_MSG_EportValue_Invalid, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                txtExportValue.Clear();
                                tabProp.SelectedTab = tabPropOptions;
                                txtExportValue.Select(txtExportValue.Text.Length, 0);
                                txtExportValue.Focus();
                                this.DialogResult = DialogResult.None;
                                return false;
                            }

                            // Code 1 means a radio field with this name exists and the user may
                            // choose to add to it; code 2 means another kind of field already has
                            // the name.
                            int tmp = CheckFieldExists(txtName.Text.Trim());
                            if (tmp == 1)
                            {
                                DialogResult result = DialogResult.None;
                                result = MessageBox.Show(ResourceSigner.RadioButtonProp_MSG_Name_Duplicate1 + txtName.Text.Trim() + ResourceSigner.RadioButtonProp_MSG_Name_Duplicate2, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.No)
                                {
                                    tabProp.SelectedTab = tabPropGeneral;
                                    txtName.Select(txtName.Text.Length, 0);
                                    txtName.Focus();
                                    this.DialogResult = DialogResult.None;
                                    return false;
                                }
                            }
                            // The empty-export fallback runs after the "Off" test and before
                            // CheckExportValueExist, so the duplicate check compares "Yes".
                            if (txtExportValue.Text.Trim() == string.Empty)
                            {
                                txtExportValue.Text = "Yes";
                            }
                            if (tmp == 2)
                            {
                                MessageBox.Show(ResourceSigner.Common_MSG_FieldExists, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                txtName.Clear();
                                tabProp.SelectedTab = tabPropGeneral;
                                txtName.Select(txtName.Text.Length, 0);
                                txtName.Focus();
                                this.DialogResult = DialogResult.None;
                                return false;
                            }

                            // The message lists the exports already in use, from the records and
                            // the PDF.
                            if (CheckExportValueExist() == true)
                            {
                                DialogResult result = DialogResult.None;
                                string strexports = (RadioButtonExports());             
                                result = MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1 + strexports +"." +  ResourceSigner.RadioButton_MSG_DuplicateName2, "ixsaLia Forms Designer", MessageBoxButtons.OK, MessageBoxIcon.Question);
                                if (result == DialogResult.OK)
                                {
                                    tabProp.SelectedTab = tabPropOptions;
                                    txtExportValue.Select(txtExportValue.Text.Length, 0);
                                    txtExportValue.Focus();
                                    this.DialogResult = DialogResult.None;
                                    return false;
                                }
                            }

                            // On success _exportList holds the combined exports that the checks
                            // above were made against.
                            _exportList = RadioButtonExports();
                            return true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Joins the records' export values with commas, using the current box text for entry 0. A
        /// later record is skipped only when its export equals that text: exports Yes, A, Yes, B
        /// with "Yes" in the box give "Yes,A,B". An empty list gives an empty string.
        /// </summary>
        private string ExportValuesList()
        {
            string strinput = string.Empty;
            List<string> explist = new List<string>();

            if (_radioBtnList.Count > 0)
            {
                string expvalue = null;
                for (int j = 0; j < _radioBtnList.Count; j++)
                {
                    String[] valueList = _radioBtnList[j].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    // Both branches add the text in txtExportValue, so a pending edit of this
                    // button's export counts before it is saved.
                    if (j == 0)
                    {
                        if (valueList[2] == txtExportValue.Text)
                        {
                            explist.Add(valueList[2]);
                            strinput = strinput + valueList[2];
                        }
                        else
                        {
                            explist.Add(txtExportValue.Text);
                            strinput = strinput + txtExportValue.Text;
                        }
                        expvalue = txtExportValue.Text;
                    }
                    else if (j < explist.Count)
                    {
                        if (explist[j - 1] != valueList[2])
                        {
                            explist.Add(valueList[2]);
                            strinput = strinput + "," + valueList[2];
                        }
                        expvalue = valueList[2];
                    }
                    else
                    {
                        if (expvalue != valueList[2])
                        {
                            explist.Add(valueList[2]);
                            strinput = strinput + "," + valueList[2];
                        }
                    }
                }
            }
            return strinput;
        }

        /// <summary>
        /// Exact, case-sensitive match against the combined export list; it returns false whenever
        /// the record list is empty, even if the PDF already holds states.
        /// </summary>
        private bool IsRadioButtonExportExist(string newExport)
        {
            string exports = RadioButtonExports();
            if (_radioBtnList.Count > 0)
            {
               
                string[] str1 = exports.Split(',');
                if (str1.Count() > 0)
                {
                    for (int t = 0; t < str1.Count(); t++)
                    {
                        if (str1[t] == newExport)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Merges the records' exports with the PDF's existing ones and removes duplicates: "Yes,A"
        /// plus "A,B" gives "Yes,A,B". When both are empty the result is an empty string.
        /// </summary>
        private string RadioButtonExports()
        {
            string strOutput = "";
            string strInput = ExportValuesList();
            string getexports = GetExportValues();

            if (strInput != "")
            {
                if (getexports != "")
                {
                    strInput = strInput + "," + getexports;
                }
                else
                {
                    strInput = strInput + getexports;
                }
            }
            else
            {
                strInput = strInput + getexports;
            }

            // Splitting on commas and Distinct remove repeats across the two sources before the
            // list is joined again.
            string[] strArr2 = strInput.Split(',');
            strArr2 = strArr2.Distinct().ToArray();
            for (int i = 0; i < strArr2.Length; i++)
            {
                if ((i + 1) == strArr2.Length)
                {
                    strOutput = strOutput + strArr2[i];
                }
                else
                {
                    strOutput = strOutput + strArr2[i] + ",";
                }
            }
            return strOutput;
        }

        /// <summary>
        /// Returns how many widgets the PDF holds under the name in txtName, or the number of
        /// records when no positions come back.
        /// </summary>
        private int GetRadioButtonsCount()
        {
            int count = 0;
            try
            {
                // The reader is closed and reopened so the count reflects the file on disk;
                // _reader then refers to the new reader.
                if (_reader != null)
                {
                    _reader.Close();
                }
                if (_secureWithOpenPwd)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    _reader = new PdfReader(_pdfFileName, encoding.GetBytes(_ownerPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFileName);
                }

              
                // Each position entry is one widget of the named field, so the count is the number
                // of buttons already in the document.
                IList<FieldPosition> fieldPositions =
                _reader.AcroFields.GetFieldPositions5(txtName.Text);
                AcroFields.Item item = _reader.AcroFields.GetFieldItem(txtName.Text);

                if (fieldPositions != null)
                {

                    count = fieldPositions.Count;
                }
                else
                {
                    if (_radioBtnList.Count > 0)
                        count = _radioBtnList.Count;
                   
                }
                return count;
            }
            catch (Exception ex)
            {
                // An error shows the message and returns the count reached so far.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, "ixsaLia Forms Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return count;
            }
        }

        /// <summary>
        /// When the new child button is the default, every existing record's default flag is set to
        /// False so the child's record can be the only one that is "True".
        /// </summary>
        private void ChangeRadioList(bool check)
        {
            if (_radioBtnList.Count > 0)
            {
                if (check == true)
                {
                    String[] arr = _radioBtnList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    _radioBtnList[0] = arr[0] + _endSeperator + arr[1] + _endSeperator + arr[2] + _endSeperator + false + _endSeperator + arr[4] + _endSeperator + arr[5] + _endSeperator + arr[6] + _endSeperator + arr[7];
                    for (int j = 1; j <= _radioBtnList.Count - 1; j++)
                    {
                        String[] arr1 = _radioBtnList[j].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        _radioBtnList[j] = arr1[0] + _endSeperator + arr1[1] + _endSeperator + arr1[2] + _endSeperator + false + _endSeperator + arr1[4] + _endSeperator + arr1[5] + _endSeperator + arr1[6] + _endSeperator + arr1[7];
                    }
                }
            }
        }

        /// <summary>
        /// When a child is marked default while chkDefault is off, every record's default flag is
        /// set to False.
        /// </summary>
        private void ChangeChildRadioList(bool childCheck)
        {
            if (_radioBtnList.Count > 0)
            {

                bool check1 = chkDefault.Checked;

                if (childCheck == true && chkDefault.Checked == false)
                {
                    for (int j = 0; j < _radioBtnList.Count; j++)
                    {
                        String[] arr1 = _radioBtnList[j].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        _radioBtnList[j] = arr1[0] + _endSeperator + arr1[1] + _endSeperator + arr1[2] + _endSeperator + false + _endSeperator + arr1[4] + _endSeperator + arr1[5] + _endSeperator + arr1[6] + _endSeperator + arr1[7];
                    }
                }
            }
        }

        /// <summary>
        /// If any record is flagged default and chkDefault is checked, entry 0 becomes the only
        /// default and also takes the current tooltip: flags False, True with the box checked
        /// become True, False. If no record is flagged, nothing changes.
        /// </summary>
        private void GetFinalRadioButtonList()
        {
            bool check = false;
            for (int i = 0; i < _radioBtnList.Count; i++)
            {
                String[] val = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                if (val[3] == "True")
                {
                    check = true;
                }
            }

            if (check == true)
            {
                if (chkDefault.Checked == true)
                {
                    String[] val = _radioBtnList[0].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                    _radioBtnList[0] = val[0] + _endSeperator + txtTooltip.Text + _endSeperator + val[2] + _endSeperator + true + _endSeperator + val[4] + _endSeperator + val[5] + _endSeperator + val[6] + _endSeperator + val[7];
                    for (int i = 1; i <= _radioBtnList.Count - 1; i++)
                    {
                        String[] val2 = _radioBtnList[i].Split(new string[] { _endSeperator }, StringSplitOptions.None);
                        _radioBtnList[i] = val2[0] + _endSeperator + val2[1] + _endSeperator + val2[2] + _endSeperator + false + _endSeperator + val2[4] + _endSeperator + val2[5] + _endSeperator + val2[6] + _endSeperator + val2[7];
                    }
                }
            }
        }
     
        /// <summary>
        /// Refuses the comma key, the separator used when export values are joined into lists.
        /// </summary>
        private void RdoBtnFldInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ',')
                e.Handled = true;
        }
        #endregion
    }
}
