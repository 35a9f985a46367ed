/*
 * Collects the placement and export value for adding one more radio button next to a previously
 * placed button of an existing PDF radio field. Before showing the dialog, the caller supplies the
 * last button's position and size as strings, the page size, the field name, a PdfReader, the
 * export values already in use and the list text for messages. On load the distance defaults to
 * twice the registry grid size. OK validates the input, checks the export value against the PDF
 * field and the caller's list, then moves X or Y one button plus the distance in the chosen
 * direction. Every rejected check sets DialogResult to None, so the dialog stays open; after OK
 * the caller reads the updated position, ExportValue and CheckByDefault.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using System.Linq;

namespace SignTool
{
    public partial class RadioButtonGroup : Form
    {
        /// <summary>
        /// Position and size are kept as strings and parsed with float.Parse on OK, so they must be
        /// numeric in the current culture. On success, _xPos or _yPos is overwritten with the new
        /// button's coordinate.
        /// </summary>
        private string _xPos;
        private string _yPos;
        private string _width;
        private string _height;
        /// <summary>
        /// Stays empty until every OK check passes, so ExportValue reads empty after a cancelled or
        /// rejected dialog.
        /// </summary>
        private string _exportValue = string.Empty;
        private string _fieldName;
        /// <summary>
        /// Page bounds are used only by the Right and Below checks; Left and Above are only kept at
        /// 1 or more.
        /// </summary>
        private float _pageHeight;
        private float _pageWidth;
        private bool _checkbyDefault;
        /// <summary>
        /// Export values already used by the group's buttons. OK compares the entered value with
        /// each entry, and a one-entry list changes how the duplicate message is built.
        /// </summary>
        private List<string> _exportValueList = new List<string>();
        /// <summary>
        /// Must be set before OK is pressed, since both PDF lookups read its AcroFields.
        /// </summary>
        private PdfReader _reader;
        frmRadioButtonProp _prop = new frmRadioButtonProp();
        /// <summary>
        /// List text shown in the PDF-duplicate message unless the caller's list has exactly one
        /// entry.
        /// </summary>
        private string _exportList = string.Empty;

        public RadioButtonGroup() { InitializeComponent();}

        /// <summary>
        /// Read back by the caller after OK to get the new button's top-left position; width and
        /// height are only read here.
        /// </summary>
        public string FieldXPosition { get { return _xPos; } set { this._xPos = value; } }
        public string FieldYPosition { get { return _yPos; } set { this._yPos = value; } }
        public string FieldWidth { get { return _width; } set { this._width = value; } }
        public string FieldHeight { get { return _height; } set { this._height = value; } }
        
        /// <summary>
        /// Write-only bounds for the Right and Below overflow checks.
        /// </summary>
        public float PageWidth { set { this._pageWidth = value; } }
        public float PageHeight { set { this._pageHeight = value; } }

        public string FieldName { get { return _fieldName; } set { this._fieldName = value; } }
        public string ExportValue {get {return _exportValue; }}

        public bool CheckByDefault { get { return _checkbyDefault; } set { _checkbyDefault = value; } }

        /// <summary>
        /// Write-only inputs; the dialog never changes the reader or the two lists.
        /// </summary>
        public PdfReader Reader { set { _reader = value; } }
        public List<string> ExportValueList { set { _exportValueList = value; } }
        public string RadiobuttonExportList { set { _exportList = value; } }

        /// <summary>
        /// Runs the localisation first, because it clears and refills cmbDirection; selecting index
        /// 0 afterwards makes the first direction (Below) the default. Doing it the other way round
        /// would leave no item selected.
        /// </summary>
        private void frmRadioButtonGroup_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();
            cmbDirection.SelectedIndex = 0;
            // The distance box starts at twice the grid size, for example 10 for a grid size of 5.
            txtDistance.Text = GetGridSize().ToString();
        }

        private void SetCultureInfoControls()
        {
            // Replaces the designer texts with localised resource strings; the label suffixes "*:"
            // and ":" are appended here, not stored in the resources.
            chkDefault.Text = ResourceSigner.Common_ChkDefault;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            btnOK.Text = ResourceSigner.Common_AltOk;
            lblExportValue.Text = ResourceSigner.Common_ExportValue + "*:";
            lblPixels.Text = ResourceSigner.CheckboxGroup_Pixels;
            lblDistance.Text = ResourceSigner.Radiobtngroup_Distance + ":";
            // The four items must stay in this order: btnOK_Click maps index 0 to Below, 1 to
            // Right, 2 to Above and 3 to Left.
            cmbDirection.Items.Clear();
            cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item0);
            cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item1);
            cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item2);
            cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item3);
            lblDirection.Text = ResourceSigner.CheckboxGroup_Direction;
            lblRadioBtnPosition.Text = ResourceSigner.Radiobtngroup_Position;
            this.Text = ResourceSigner.Radiobtngroup_Title;
        }
        
        #region ButtonClickEvents

        /// <summary>
        /// btnOK carries DialogResult.OK, so the form closes after this handler unless a check sets
        /// DialogResult to None, which every rejection below does before returning.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string value = string.Empty;

                // An empty or all-space distance is rejected before any parsing, and the box is
                // cleared so the user starts fresh.
                if (txtDistance.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(ResourceSigner.RadioButtonGroup_MSG_Distance_Empty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    txtDistance.Clear();
                    txtDistance.Focus();
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Export values longer than 30 characters after trimming are rejected; the caret
                // goes to the end of the text for editing.
                if (txtExportValue.Text.Trim().Length > 30)
                {
                    MessageBox.Show(ResourceSigner.Radiobutton_MSG_ExportValueError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtExportValue.Select(txtExportValue.Text.Length, 0);
                    txtExportValue.Focus();
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // An empty export value needs confirmation. Cancel returns to editing, and
                // continuing lets the value default to "Yes" below.
                if (txtExportValue.Text == "")
                {
                    frmMessageBox msg = new frmMessageBox();
                    msg.mMessage = ResourceSigner.CheckBoxGroup_MSG_ExportValue_Empty;
                    msg.mContinue = ResourceSigner.Common_AltOk;
                    msg.mCancel = ResourceSigner.Common_AltCancel;
                    DialogResult result = DialogResult.None;
                    result = msg.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        txtExportValue.Select(txtExportValue.Text.Length, 0);
                        txtExportValue.Focus();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }

                //Check exportVaue valid or not
                if (txtExportValue.Text.Trim() == "Off")
                {
                    // "Off" is the PDF name for a button's off state, so it cannot serve as an
                    // export value.
                    MessageBox.Show(ResourceSigner.Common_MSG_EportValue_Invalid, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtExportValue.Select(txtExportValue.Text.Length, 0);
                    txtExportValue.Focus();
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // The same "Yes" default is assumed by CheckExportValueExist when the text box is
                // empty, so both checks compare the same value.
                if (txtExportValue.Text == "")
                {
                    value = "Yes";
                }
                else
                {
                    value = txtExportValue.Text.Trim();
                }

                // The first duplicate check looks at the appearance states already stored in the
                // PDF for this field.
                if (CheckExportValueExist())
                {
                    DialogResult result = DialogResult.None;
                    string strExportList = string.Empty;
                    // The message starts from the caller's list text. When the caller knows only
                    // one value, the list is rebuilt from the PDF's export values (or the new
                    // value) plus that entry; for example, PDF values "A,B" and list ["C"] give
                    // "A,B,C".
                    strExportList += _exportList;
                    if (_exportValueList.Count == 1)
                    {
                        string strExportValues = GetExportValues();
                        if (strExportValues != string.Empty)
                        {
                            strExportList = strExportValues + "," + _exportValueList[0];
                        }
                        else
                        {
                            strExportList = value + "," + _exportValueList[0];
                        }
                    }
                    // Acknowledging the message keeps the dialog open with the caret at the end of
                    // the export value.
                    result = MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1 + "'" + strExportList + "'." + ResourceSigner.RadioButton_MSG_DuplicateName2, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        txtExportValue.Select(txtExportValue.Text.Length, 0);
                        txtExportValue.Focus();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }

                // The second duplicate check compares the value with each entry the caller passed
                // in; on the first match it reports and returns.
                for (int count = 0; count < _exportValueList.Count; count++)
                {
                    if (_exportValueList[count] == value)
                    {
                        DialogResult result = DialogResult.None;
                        string strExportList = string.Empty;
                        // Builds the message list by joining the caller's entries with commas, so
                        // ["A","B"] gives "A,B". PDF export values, when present, are put in
                        // front, so "X" gives "X,A,B".
                        if (_exportValueList.Count == 1)
                        {
                            strExportList = _exportValueList[count];
                        }
                        else
                        {
                            for (int i = 0; i < _exportValueList.Count; i++)
                            {
                                if (i == _exportValueList.Count - 1)
                                {
                                    strExportList += _exportValueList[i];
                                }
                                else
                                {
                                    strExportList = strExportList + _exportValueList[i] + ",";
                                }
                            }
                        }
                        string strExportValues = GetExportValues();
                        if (strExportValues != string.Empty)
                        {
                            strExportList = strExportValues + "," + strExportList;
                        }
                        result = MessageBox.Show(ResourceSigner.RadioButton_MSG_DuplicateName1 + "'" + strExportList + "'." + ResourceSigner.RadioButton_MSG_DuplicateName2, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Question);
                        // Both branches keep the dialog open, so any duplicate blocks OK whatever
                        // the message result.
                        if (result == DialogResult.OK)
                        {
                            txtExportValue.Select(txtExportValue.Text.Length, 0);
                            txtExportValue.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                        else
                        {
                            txtExportValue.Select(txtExportValue.Text.Length, 0);
                            txtExportValue.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }
                
                // Left: the new x is x − (distance + width); for x=200, width=20 and distance=10
                // it becomes 170. Results below 1 are rejected.
                if (cmbDirection.SelectedIndex == 3)//left
                {
                    float leftPos = (float.Parse(_xPos) - (float.Parse(txtDistance.Text) + float.Parse(_width)));
                    if (leftPos < 1)
                    {
                        MessageBox.Show(ResourceSigner.Radiobutton_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    _xPos = leftPos.ToString();
                }
                else if (cmbDirection.SelectedIndex == 2)
                {
                    // Above: y − height − distance; for y=100, height=20 and distance=10 it
                    // becomes 70. Y grows downward here, since Below adds to it.
                    float aboveYPos = float.Parse(_yPos) - float.Parse(_height) - float.Parse(txtDistance.Text);
                    if (aboveYPos < 1)
                    {
                        MessageBox.Show(ResourceSigner.Radiobutton_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    _yPos = (float.Parse(_yPos) - float.Parse(_height) - float.Parse(txtDistance.Text.Trim())).ToString();
                }
                else if (cmbDirection.SelectedIndex == 1)
                {
                    // Right: the check uses the new button's far edge, x + width + distance +
                    // width. For x=100, width=20 and distance=10 it tests 150 against the page
                    // width but stores 130.
                    float xpos = float.Parse(_xPos) + float.Parse(_width) + float.Parse(txtDistance.Text.Trim()) + float.Parse(_width);

                    if (xpos > _pageWidth)
                    {
                        MessageBox.Show(ResourceSigner.Radiobutton_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    _xPos = (float.Parse(_xPos) + float.Parse(_width) + float.Parse(txtDistance.Text.Trim())).ToString();
                }
                else if (cmbDirection.SelectedIndex == 0)//below
                {
                    // Below: like Right but on y and height. For y=100, height=20 and distance=10
                    // it tests 150 against the page height and stores 130.
                    float ypos = float.Parse(_yPos) + float.Parse(_height) + float.Parse(txtDistance.Text.Trim()) + float.Parse(_height);

                    if (ypos > _pageHeight)
                    {
                        MessageBox.Show(ResourceSigner.Radiobutton_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    _yPos = (float.Parse(_yPos) + float.Parse(_height) + float.Parse(txtDistance.Text.Trim())).ToString();
                }

                // The export value and default flag are stored only after the position update
                // succeeds, so a rejected move leaves both unchanged.
                _exportValue = value;
                if (chkDefault.Checked)
                {
                    _checkbyDefault = true;
                }
                else
                {
                    _checkbyDefault = false;
                }
            }
            catch (Exception ex)
            {
                // Parse failures in the position strings or the distance end up here; the message
                // includes the exception text and the dialog stays open.
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.DialogResult = DialogResult.None;
            }
        }

        #endregion ButtonClickEvents

        #region TextBoxKeyPressEvents

        /// <summary>
        /// Lets through only letters, digits and control keys such as Backspace, so typed spaces
        /// and punctuation never reach the export value. Only typed keys are filtered this way.
        /// </summary>
        private void txtExportValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Allows digits and a decimal point, with at most two digits after the point. The check
        /// looks at the text before the key is applied.
        /// </summary>
        private void txtDistance_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar)) // Check whether the keypress is a control character.
            {
                return;
            }
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.') // Check whether the keypress is not a number or a decimal point.
            {
                e.Handled = true;
            }
            string strText = txtDistance.Text;
            // Once two digits follow the point, any further key is blocked while nothing is
            // selected, wherever the caret is. For example, with "12.50" typing a digit before the
            // point is refused too, while selecting text first allows replacing it.
            if (strText.IndexOf(".") != -1)
            {
                string strDecimal = strText.Substring(strText.IndexOf(".") + 1);
                if (strDecimal.Length >= 2 && txtDistance.SelectionLength == 0)
                {
                    e.Handled = true;
                }
            }
        }

        #endregion TextBoxKeyPressEvents

        #region Functions

        /// <summary>
        /// Reads the "Grid Size" setting through UpdateRegistry and doubles it. A missing key or a
        /// non-integer value throws, and nothing here catches it.
        /// </summary>
        private int GetGridSize()
        {
            UpdateRegistry update = new UpdateRegistry();
            Dictionary<string, object> registryValueDictionary = update.GetRegistryValues();
            return 2 * int.Parse(registryValueDictionary["Grid Size"].ToString());
        }

        /// <summary>
        /// Returns true when the entered export value (or "Yes" if the box is empty) already names
        /// an on state of the radio field called _fieldName. It scans every field, and for the
        /// match walks each widget position and its normal-appearance keys other than /Off. On any
        /// exception it shows the message and returns false, so OK carries on as if no duplicate
        /// exists.
        /// </summary>
        private bool CheckExportValueExist()
        {
            try
            {
                AcroFields fields = _reader.AcroFields;

                foreach (KeyValuePair<string, AcroFields.Item> kvp in fields.Fields)
                {
                    if (fields.GetFieldType(kvp.Key.ToString()) == AcroFields.FIELD_TYPE_RADIOBUTTON)
                    {
                        if (_fieldName == kvp.Key.ToString())
                        {
                            // The number of positions drives the loop. With several positions, the
                            // merged dictionary from GetValue(i) is used; with one, the widget
                            // itself.
                            IList<FieldPosition> fieldPositionsList = fields.GetFieldPositions5(kvp.Key.ToString());
                            if (fieldPositionsList.Count > 0)
                            {
                                for (int i = 0; i < fieldPositionsList.Count; i++)
                                {
                                    AcroFields.Item item = fields.GetFieldItem(kvp.Key.ToString());
                                    string strAppearanceState = string.Empty;
                                    string strValue = string.Empty;
                                    // The compared value is worked out the same way as in
                                    // btnOK_Click: trimmed text, or "Yes" when empty.
                                    if (txtExportValue.Text.Trim() != string.Empty)
                                    {
                                        strValue = txtExportValue.Text.Trim();
                                    }
                                    else
                                    {
                                        strValue = "Yes";
                                    }
                                    
                                    if (item != null)
                                    {
                                        PdfDictionary widget = null;
                                        if (fieldPositionsList.Count > 1)
                                        {
                                            widget = item.GetValue(i);
                                        }
                                        else
                                        {
                                            widget = item.GetWidget(i);
                                        }
                                        if (widget != null)
                                        {
                                            // A widget with Kids is checked kid by kid through
                                            // each kid's /AP /N keys; one without is checked
                                            // through its own /AP /N keys.
                                            if (widget.Get(PdfName.KIDS) != null)
                                            {
                                                PdfArray kids = widget.GetAsArray(PdfName.KIDS);
                                                if (kids != null)
                                                {
                                                    for (int kidsCount = 0; kidsCount < kids.Size; kidsCount++)
                                                    {
                                                        PdfDictionary kidObj = kids.GetAsDict(kidsCount);
                                                        if (kidObj != null)
                                                        {
                                                            // PdfName.ToString returns the name with its leading
                                                            // slash, hence the "/Off" comparison and the
                                                            // Substring(1) calls below.
                                                            PdfDictionary krN = kidObj.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                                            foreach (PdfName key in krN.Keys)
                                                            {
                                                                if (key.ToString() != "/Off")
                                                                {
                                                                    strAppearanceState = string.Empty;
                                                                    strAppearanceState = key.ToString();
                                                                    int number;
                                                                    // A numeric state name is an index into the widget's
                                                                    // /Opt array. For example, "/1" with /Opt ["A","B"]
                                                                    // compares "B" with the value. A non-numeric name is
                                                                    // compared directly.
                                                                    if (int.TryParse(strAppearanceState.Substring(1), out number))
                                                                    {
                                                                        PdfArray ss = widget.GetAsArray(PdfName.OPT);
                                                                        if (ss != null)
                                                                        {
                                                                            string strOptValue = ss[Convert.ToInt32(strAppearanceState.Substring(1))].ToString();
                                                                            if (strOptValue == strValue)
                                                                            {
                                                                                return true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Without an /Opt array a numeric state cannot be
                                                                            // resolved, so the key is skipped.
                                                                            continue;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (strAppearanceState.Substring(1) == strValue)
                                                                        {
                                                                            return true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Each kid also advances the outer position index i,
                                                        // so one kid consumes one position as well as one
                                                        // loop step here.
                                                        i++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A single widget's state names are compared
                                                // directly, with no /Opt lookup.
                                                PdfDictionary krN = widget.GetAsDict(PdfName.AP).GetAsDict(PdfName.N);
                                                foreach (PdfName key in krN.Keys)
                                                {
                                                    if (key.ToString() != "/Off")
                                                    {
                                                        strAppearanceState = string.Empty;
                                                        strAppearanceState = key.ToString();
                                                        if (strAppearanceState.Substring(1) == strValue)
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
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Builds a comma-separated list of the field's existing export values for the duplicate
        /// messages. It returns empty when the field has no appearance states or only "Off". On an
        /// exception it shows a message without details and returns what was built so far.
        /// </summary>
        private string GetExportValues()
        {
            string strExportValues = string.Empty;
            try
            {
                string[] states = _reader.AcroFields.GetAppearanceStates(_fieldName);
                if (states != null)
                {
                    for (int k = 0; k < states.Length; k++)
                    {
                        // "Off" is the PDF off state and never an export value.
                        if (states[k] == "Off")
                        {
                            continue;
                        }

                        int number;
                        AcroFields.Item item = _reader.AcroFields.GetFieldItem(_fieldName);
                        if (item != null)
                        {
                            PdfDictionary widget1 = item.GetWidget(0);
                            if (widget1 != null)
                            {
                                PdfDictionary kidsDictColl = null;
                                // Export values live on the parent of the first widget. Without a
                                // parent nothing is added for this state.
                                kidsDictColl = widget1.GetAsDict(PdfName.PARENT);
                                if (kidsDictColl != null)
                                {
                                    PdfArray optValuesArray = kidsDictColl.GetAsArray(PdfName.OPT);
                                    if (optValuesArray != null)
                                    {
                                        // With an /Opt array, only numeric state names lead to it;
                                        // non-numeric ones are skipped.
                                        if (!int.TryParse(states[k], out number))
                                        {
                                            continue;
                                        }
                                        strExportValues = string.Empty;
                                        // Lists every /Opt entry, skipping one only when it equals
                                        // the whole string built so far. So ["A","A","B"] gives
                                        // "A,B", while ["A","B","A"] gives "A,B,A". The break then
                                        // ends the loop after the first numeric state.
                                        for (int arrayCount = 0; arrayCount < optValuesArray.Size; arrayCount++)
                                        {
                                            if (strExportValues != optValuesArray[arrayCount].ToString())
                                            {
                                                if (strExportValues == string.Empty)
                                                {
                                                    strExportValues = optValuesArray[arrayCount].ToString();
                                                }
                                                else
                                                {
                                                    strExportValues = strExportValues + "," + optValuesArray[arrayCount].ToString();
                                                }
                                            }
                                        }
                                        break;
                                    }
                                    // Without /Opt the state names themselves are the export
                                    // values, so states ["Off","Yes","No"] give "Yes,No".
                                    if (strExportValues == string.Empty)
                                    {
                                        strExportValues = states[k];
                                    }
                                    else
                                    {
                                        strExportValues = strExportValues + "," + states[k];
                                    }
                                }
                            }
                        }
                    }
                }
                return strExportValues;
            }
            catch (Exception)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return strExportValues;
            }
        }

        #endregion Functions
    }
}
