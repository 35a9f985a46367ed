/*
 * Builds Windows Forms controls over the check box, radio button, list box and combo box widgets
 * of the PDF form on the page being shown, tracks edits to them and writes changed values back
 * into the document. ReadFieldControls reads each widget's merged dictionary and appearance
 * states, places a control scaled from PDF points to page-image pixels, and stores the field's
 * data in a semicolon-separated Tag that always ends with the field name. It also records the
 * value read from the document in _controlInfolist. The event handlers compare control values
 * against that dictionary through FieldValueChanged to set dirty flags, and SaveAllFormFields
 * repeats the comparison over every control on _innerpic before stamping the changes into the
 * working copy. The properties menu takes the field name from the last Tag segment to pick which
 * properties dialog to open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace SignTool
{
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        /// <summary>
        /// One tooltip shared by all form field controls; txtBox_MouseEnter shows the field's
        /// tooltip text through it.
        /// </summary>
        private ToolTip _fieldToolTip = new ToolTip();

        #region Read Form Field Controls

        /// <summary>
        /// The four Read* wrappers differ only in the field type they pass, which picks the control
        /// kind and the tag layout in ReadFieldControls.
        /// </summary>
        private void ReadCheckBox(AcroFields acroFlds, string fldName)
        {
            ReadFieldControls(acroFlds, fldName, AcroFields.FIELD_TYPE_CHECKBOX);
        }

        private void ReadRadioButton(AcroFields acroFlds, string fldName)
        {
            ReadFieldControls(acroFlds, fldName, AcroFields.FIELD_TYPE_RADIOBUTTON);
        }

        private void ReadListBox(AcroFields acroFlds, string fldName)
        {
            ReadFieldControls(acroFlds, fldName, AcroFields.FIELD_TYPE_LIST);
        }

        private void ReadComboBox(AcroFields acroFlds, string fldName)
        {
            ReadFieldControls(acroFlds, fldName, AcroFields.FIELD_TYPE_COMBO);
        }

        /// <summary>
        /// Creates a control over each widget of the field on the current page, as ReadTextBox does for text
        /// boxes. Tags: check box "/export;tooltip;left;bottom;right;top;kid;name", radio button
        /// "/export;tooltip;Radio;left;bottom;right;top;kid;name", list box
        /// "ListBox;tooltip;left;bottom;right;top;multi;kid;name", combo box
        /// "ComboBox;tooltip;left;bottom;right;top;edit;kid;page;name" (the layouts the Show*Properties methods read).
        /// </summary>
        private void ReadFieldControls(AcroFields acroFlds, string fldName, int fldType)
        {
            try
            {
                // Index i is used both for the positions list and for the item's merged
                // dictionaries and widgets, and it is stored in the tag as the kid index.
                IList<FieldPosition> fldPositions = acroFlds.GetFieldPositions5(fldName);
                AcroFields.Item fld = acroFlds.GetFieldItem(fldName);
                // An unknown field or one without positions gets no control and no
                // _controlInfolist entry.
                if (fldPositions == null || fld == null)
                {
                    return;
                }
                // Becomes true once a widget of this field has written a value to
                // _controlInfolist, so that later unchecked boxes in the same group don't
                // overwrite a ticked one.
                bool registered = false;
                for (int i = 0; i < fldPositions.Count; i++)
                {
                    // The navigation index is zero-based and PDF page numbers start at 1, so
                    // SelectedIndex 0 matches widgets on page 1; widgets on other pages are
                    // skipped.
                    if (hToolcmbNavigation.SelectedIndex + 1 != fldPositions[i].page)
                    {
                        continue;
                    }
                    PdfDictionary merged = fld.GetMerged(i);
                    PdfNumber fldFlag = merged.GetAsNumber(PdfName.FF);
                    // A missing /Ff entry means no flags are set.
                    int flags = fldFlag == null ? 0 : fldFlag.IntValue;
                    // Read-only fields get no control, as in ReadTextBox.
                    if ((flags & PdfFormField.FF_READ_ONLY) != 0)
                    {
                        continue;
                    }
                    PdfString toolTipStr = merged.GetAsString(PdfName.TU);
                    // An absent /TU gives an empty tooltip, which txtBox_MouseEnter does not show.
                    string toolTip = toolTipStr == null ? string.Empty : toolTipStr.ToUnicodeString();
                    iTextSharp.text.Rectangle pos = fldPositions[i].position;
                    // For example, Left 36, Bottom 700, Right 136 and Top 720 give
                    // "36;700;136;720".
                    string rect = pos.Left + ";" + pos.Bottom + ";" + pos.Right + ";" + pos.Top;
                    Control ctrl;
                    object value;
                    if (fldType == AcroFields.FIELD_TYPE_CHECKBOX || fldType == AcroFields.FIELD_TYPE_RADIOBUTTON)
                    {
                        CheckBox chkBox = new CheckBox();
                        // This default is kept when the widget has no appearance state other than
                        // Off.
                        string export = "/Off";
                        PdfDictionary widget = fld.GetWidget(i);
                        PdfDictionary apDic = widget.GetAsDict(PdfName.AP);
                        PdfDictionary normalAp = apDic == null ? null : apDic.GetAsDict(PdfName.N);
                        if (normalAp != null)
                        {
                            // The last non-Off key wins; with the usual single on-state, that key
                            // is the widget's export value.
                            foreach (PdfName state in normalAp.Keys)
                            {
                                if (!PdfName.Off.Equals(state))
                                {
                                    // The export value as the document names it, without the name's # escapes.
                                    export = "/" + PdfName.DecodeName(state.ToString());
                                }
                            }
                        }
                        PdfName curState = widget.GetAsName(PdfName.As);
                        // Both names are decoded before they are compared, so /AS /Yes against an
                        // on-state /Yes ticks the box.
                        chkBox.Checked = curState != null && "/" + PdfName.DecodeName(curState.ToString()) == export;
                        chkBox.CheckAlign = ContentAlignment.MiddleCenter;
                        // For example, export "/Yes", tooltip "Agree", kid 0 and field "terms"
                        // give "/Yes;Agree;36;700;136;720;0;terms"; a radio button inserts "Radio"
                        // as the third segment, which chkBoxField_Click tests.
                        chkBox.Tag = export + ";" + toolTip + ";" + (fldType == AcroFields.FIELD_TYPE_RADIOBUTTON ? "Radio;" : "") + rect + ";" + i + ";" + fldName;
                        chkBox.Click += new EventHandler(this.chkBoxField_Click);
                        // The recorded value drops the leading slash, for example "Yes", and
                        // SaveAllFormFields derives its value in the same form.
                        value = chkBox.Checked ? export.Substring(1) : "Off";
                        ctrl = chkBox;
                    }
                    else
                    {
                        // With no export list, the display texts serve as export values, so the
                        // current selection can still be matched.
                        string[] display = acroFlds.GetListOptionDisplay(fldName) ?? new string[0];
                        string[] exports = acroFlds.GetListOptionExport(fldName) ?? display;
                        if (fldType == AcroFields.FIELD_TYPE_LIST)
                        {
                            ListBox lstBox = new ListBox();
                            lstBox.IntegralHeight = false;
                            // This is a form-level field, overwritten for each list widget read.
                            _lstMultiSelect = (flags & PdfFormField.FF_MULTISELECT) != 0;
                            lstBox.SelectionMode = _lstMultiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
                            lstBox.Items.AddRange(display);
                            string[] selection = acroFlds.GetListSelection(fldName) ?? new string[0];
                            // The loop is bounded by both arrays so that option lists of different
                            // lengths never index past either one.
                            for (int item = 0; item < exports.Length && item < display.Length; item++)
                            {
                                // The selection holds export values, and a match selects the
                                // display item at the same position.
                                if (Array.IndexOf(selection, exports[item]) >= 0)
                                {
                                    lstBox.SetSelected(item, true);
                                }
                            }
                            // The multi-select flag goes into the tag as "True" or "False".
                            lstBox.Tag = "ListBox;" + toolTip + ";" + rect + ";" + _lstMultiSelect + ";" + i + ";" + fldName;
                            // The handler is attached after the initial selection, so filling the
                            // box does not mark the document dirty.
                            lstBox.SelectedIndexChanged += new EventHandler(this.lstBoxField_SelectedIndexChanged);
                            // A list box value is its selected indices joined by commas, for
                            // example "0,2"; the handlers and SaveAllFormFields compare in this
                            // same form.
                            value = GetListBoxValue(lstBox);
                            ctrl = lstBox;
                        }
                        else
                        {
                            ComboBox cmbBox = new ComboBox();
                            bool editable = (flags & PdfFormField.FF_EDIT) != 0;
                            cmbBox.DropDownStyle = editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                            cmbBox.Items.AddRange(display);
                            string curValue = acroFlds.GetField(fldName);
                            // The stored value is an export value, so its position gives the
                            // display text to select; when it is unlisted, only an editable combo
                            // shows it as free text, and otherwise the combo starts unselected
                            // with empty Text.
                            int index = Array.IndexOf(exports, curValue);
                            if (index >= 0 && index < display.Length)
                            {
                                cmbBox.SelectedIndex = index;
                            }
                            else if (editable)
                            {
                                cmbBox.Text = curValue;
                            }
                            // Unlike the other layouts, the combo tag also carries the page number
                            // just before the field name.
                            cmbBox.Tag = "ComboBox;" + toolTip + ";" + rect + ";" + editable + ";" + i + ";" + fldPositions[i].page + ";" + fldName;
                            cmbBox.SelectedIndexChanged += new EventHandler(this.cmbBoxField_Changed);
                            cmbBox.TextChanged += new EventHandler(this.cmbBoxField_Changed);
                            // The displayed text is recorded, since cmbBoxField_Changed and
                            // SaveAllFormFields compare Text.
                            value = cmbBox.Text;
                            ctrl = cmbBox;
                        }
                        PdfString fontValue = merged.GetAsString(PdfName.DA);
                        // Without /DA, Helvetica at 12 is assumed; the string is split on single
                        // spaces into operator tokens.
                        string[] fontArray = fontValue == null ? new string[] { "/Helv", "12" } : fontValue.ToUnicodeString().Split(' ');
                        // Element 0 of GetFontDataProperties is the colour name derived from the
                        // rg or g operator.
                        ApplyExistingFontDetails(ctrl, fontArray, GetFontDataProperties(fontArray)[0]);
                    }
                    ctrl.BackColor = SystemColors.Window;
                    // When form editing is not allowed, the controls are shown disabled.
                    ctrl.Enabled = _secureOptions.EditFormFields;
                    ctrl.TabIndex = GetTabOrder(fldPositions[i].page, fldPositions, i);
                    // Same scaling as CreateTextBoxControl: PDF points to page-image pixels.
                    float cropBottom, cropLeft;
                    CalculateCropValuesWithRotation(out cropBottom, out cropLeft);
                    // Example: a 1224 px image of a 612 pt page with Left 36 and cropLeft 0 gives
                    // 1224 * 36 / 612 = 72 px; the division is on integers, so fractions are
                    // dropped.
                    ctrl.Left = (int)(curPageWidth * (pos.Left - cropLeft)) / (int)_pdfPageWidth;
                    // PDF y grows upward from the bottom and control y grows downward, so the
                    // distance is taken from the page top; for example a 792 pt page on a 1584 px
                    // image with Top 720 gives 1584 * 72 / 792 = 144 px.
                    ctrl.Top = (int)(curPageHeight * (_pdfPageHeight - (pos.Top - cropBottom))) / (int)_pdfPageHeight;
                    ctrl.Width = (int)(curPageWidth * pos.Width) / (int)_pdfPageWidth;
                    ctrl.Height = (int)(curPageHeight * pos.Height) / (int)_pdfPageHeight;
                    ctrl.MouseDown += new MouseEventHandler(this.txtBox_MouseDown);
                    ctrl.MouseEnter += new EventHandler(this.txtBox_MouseEnter);
                    ctrl.GotFocus += new EventHandler(this.txtBox_GotFocus);
                    // A check box or radio group keeps the export value of its ticked widget.
                    if (!(ctrl is CheckBox) || ((CheckBox)ctrl).Checked || !registered)
                    {
                        _controlInfolist[fldName] = value;
                    }
                    registered = true;
                    // Controls live on _innerpic, which SaveAllFormFields scans to collect values.
                    _innerpic.Controls.Add(ctrl);
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining widgets of this field, but controls already
                // added stay on the page.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + e.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies a /DA font ("/Helv", "12", "Tf", ...) and colour to the control, scaled to the page image like
        /// SetFontStyles. Size 0 (auto) is shown as 12.
        /// </summary>
        private void ApplyExistingFontDetails(Control ctrl, string[] fontdetails, string colorName)
        {
            // Tf operands come before the operator, so "/Helv 12 Tf" puts the font name two tokens
            // and the size one token before it; without Tf, the first two tokens are used.
            int tfIndex = Array.IndexOf(fontdetails, "Tf");
            string fontName = tfIndex >= 2 ? fontdetails[tfIndex - 2] : fontdetails[0];
            float fontSize = 0f;
            // A size that fails to parse stays 0 and then becomes 12.
            float.TryParse(tfIndex >= 2 ? fontdetails[tfIndex - 1] : fontdetails[1], NumberStyles.Float, _ixsaLiaCulture, out fontSize);
            if (fontSize <= 0)
            {
                fontSize = 12f;
            }
            string[] winFont = UpdateRegistry.GetWindowsEquivalentFont(fontName);
            // The second entry is parsed as a FontStyle name, and Enum.Parse also accepts a
            // combined form such as "Bold, Italic".
            System.Drawing.FontStyle style = winFont == null ? System.Drawing.FontStyle.Regular : (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), winFont[1]);
            // The PDF size is scaled by the ratio of image DPI to screen DPI so that the text
            // matches the zoomed page image; for example, 12 with 144 and 96 gives 18.
            fontSize = fontSize * _imageDPI / _screenDPIX;
            ctrl.Font = new System.Drawing.Font(winFont == null ? "Arial" : winFont[0], fontSize, style);
            if (!String.IsNullOrEmpty(colorName))
            {
                ctrl.ForeColor = ColorTranslator.FromHtml("#" + colorName);
            }
        }

        /// <summary>
        /// Splits /DA tokens into colour (ARGB hex as Color.Name gives it), font family (Helvetica, Times, Courier
        /// or the resource name), whole size and style (Regular, Bold, Italic, Bold Italic).
        /// </summary>
        private string[] GetFontDataProperties(string[] fontData)
        {
            // The defaults of black, Helvetica, 12 and Regular hold for any part the /DA string
            // lacks.
            string colorName = Color.FromArgb(0, 0, 0).Name;
            string fontFamily = "Helvetica";
            string fontSize = "12";
            string fontStyle = "Regular";
            int tfIndex = Array.IndexOf(fontData, "Tf");
            if (tfIndex >= 2)
            {
                string fontName = fontData[tfIndex - 2].TrimStart('/');
                // Unlike ApplyExistingFontDetails, this parse throws on a bad size; Math.Round
                // rounds halves to even, so "10.5" gives "10" and "11.5" gives "12".
                fontSize = Math.Round(float.Parse(fontData[tfIndex - 1], _ixsaLiaCulture)).ToString();
                string[] winFont = UpdateRegistry.GetWindowsEquivalentFont(fontName);
                if (winFont == null)
                {
                    fontFamily = fontName;
                }
                else
                {
                    // The Windows family is mapped back to a standard PDF family name, and any
                    // family other than Arial or Courier New is reported as Times.
                    fontFamily = winFont[0] == "Arial" ? "Helvetica" : winFont[0] == "Courier New" ? "Courier" : "Times";
                    // Removing commas turns "Bold, Italic" into "Bold Italic".
                    fontStyle = winFont[1].Replace(",", "");
                }
            }
            int rgIndex = Array.IndexOf(fontData, "rg");
            int gIndex = Array.IndexOf(fontData, "g");
            // An RGB colour takes precedence over grey; for example "0 0 1 rg" gives blue (0, 0,
            // 255).
            if (rgIndex >= 3)
            {
                colorName = Color.FromArgb(ToColorByte(fontData[rgIndex - 3]), ToColorByte(fontData[rgIndex - 2]), ToColorByte(fontData[rgIndex - 1])).Name;
            }
            else if (gIndex >= 1)
            {
                // For example, "0.5 g" gives 0.5 * 255 = 127.5, which Convert.ToInt32 rounds to
                // even, so the grey is 128.
                int gray = ToColorByte(fontData[gIndex - 1]);
                colorName = Color.FromArgb(gray, gray, gray).Name;
            }
            return new string[] { colorName, fontFamily, fontSize, fontStyle };
        }

        private int ToColorByte(string component)
        {
            // Scales a 0 to 1 PDF colour component to 0 to 255, rounding halves to even; a
            // component outside 0 to 1 makes Color.FromArgb throw.
            return Convert.ToInt32(float.Parse(component, _ixsaLiaCulture) * 255);
        }

        #endregion Read Form Field Controls

        #region Form Field Control Events

        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            // With editing not allowed, every key is swallowed, so the text cannot change.
            if (!_secureOptions.EditFormFields)
            {
                e.SuppressKeyPress = true;
                return;
            }
            // Every form box is multiline; a single-line field moves on with Enter instead of breaking the line.
            if (e.KeyCode == Keys.Enter && txtBox.Tag.ToString().StartsWith("Singleline;"))
            {
                e.SuppressKeyPress = true;
                _innerpic.SelectNextControl(txtBox, true, true, false, true);
                return;
            }
            // The first non-Tab key marks the document dirty once; _textBoxDirty stops later keys
            // from repeating the call.
            if (e.KeyCode != Keys.Tab && !_textBoxDirty)
            {
                _textBoxDirty = true;
                SetDirtyFlag();
            }
        }

        private void txtBox_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string[] tagData = ctrl.Tag.ToString().Split(';');
            // Segment 1 holds the tooltip in every tag layout; it is shown just below the control
            // for 3000 ms.
            if (tagData.Length > 1 && tagData[1] != string.Empty)
            {
                _fieldToolTip.Show(tagData[1], ctrl, 0, ctrl.Height, 3000);
            }
        }

        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            // This catches edits made without keys, such as pasting, by comparing the final text
            // with the recorded value.
            if (FieldValueChanged((Control)sender, ((Control)sender).Text))
            {
                _textBoxDirty = true;
                SetDirtyFlag();
            }
        }

        /// <summary>
        /// True when the value differs from the one read from the document for the field named last in the tag.
        /// </summary>
        private bool FieldValueChanged(Control ctrl, object value)
        {
            string tag = ctrl.Tag.ToString();
            object oldValue;
            // A field without a recorded value never counts as changed; object.Equals compares the
            // stored and current strings by value.
            return _controlInfolist.TryGetValue(tag.Substring(tag.LastIndexOf(';') + 1), out oldValue) && !Equals(oldValue, value);
        }

        /// <summary>
        /// A right-click on a form field control offers Properties, as txtBoxShowTextAnnotation_MouseDown offers
        /// Delete for text comments.
        /// </summary>
        private void txtBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The on-screen keyboard is minimised first so that it does not sit over the menu.
                if (_GemviewSupport || _tabletPC)
                    MinimizeSoftKeyboard();
                try
                {
                    Control ctrl = (Control)sender;
                    if (ctrl is ComboBox)
                    {
                        // Mono drops the list down on any button; it would cover the menu.
                        ((ComboBox)ctrl).DroppedDown = false;
                    }
                    // The same menu serves text comments, so Delete is hidden here and the
                    // control's tag travels on the Properties item to
                    // contextMnuProperties_clicked.
                    _deleteMnu.Visible = false;
                    _rClickProperties.Visible = true;
                    _rClickProperties.Tag = ctrl.Tag.ToString();
                    _contextProperties.Show(ctrl, e.Location);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void chkBoxField_Click(object sender, EventArgs e)
        {
            CheckBox chkBox = (CheckBox)sender;
            // Segment 2 is "Radio" only in radio tags; in a check box tag it is the left
            // coordinate.
            if (chkBox.Tag.ToString().Split(';')[2] == "Radio")
            {
                // A radio button stays on when clicked again.
                chkBox.Checked = true;
                _radioBtnDirty = true;
            }
            else
            {
                _chkBoxDirty = true;
            }
            // Unlike the list and combo handlers, a click marks the document dirty without
            // comparing against the recorded value.
            SetDirtyFlag();
            CheckBoxClicked(chkBox);
        }

        private void lstBoxField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FieldValueChanged((Control)sender, GetListBoxValue((ListBox)sender)))
            {
                _listBoxDirty = true;
                SetDirtyFlag();
            }
        }

        private void cmbBoxField_Changed(object sender, EventArgs e)
        {
            if (FieldValueChanged((Control)sender, ((Control)sender).Text))
            {
                _comboBoxDirty = true;
                SetDirtyFlag();
            }
        }

        private string GetListBoxValue(ListBox lstBox)
        {
            // An empty selection gives an empty string.
            int[] indices = new int[lstBox.SelectedIndices.Count];
            lstBox.SelectedIndices.CopyTo(indices, 0);
            return string.Join(",", Array.ConvertAll(indices, i => i.ToString()));
        }

        #endregion Form Field Control Events

        #region Save Form Fields

        /// <summary>
        /// Writes every form field control value that differs from the value read from the document
        /// (_controlInfolist) into the working copy _pdfFile, in append mode. Returns true if anything was written.
        /// </summary>
        private bool SaveAllFormFields()
        {
            // Without a working copy or a page surface holding controls, nothing is saved.
            if (_pdfFile == null || _innerpic == null)
            {
                return false;
            }
            Dictionary<string, Control> changed = new Dictionary<string, Control>();
            Dictionary<string, object> newValues = new Dictionary<string, object>();
            foreach (Control ctrl in _innerpic.Controls)
            {
                // Controls without tags are skipped.
                if (ctrl.Tag == null)
                {
                    continue;
                }
                string[] tagData = ctrl.Tag.ToString().Split(';');
                string fldName = tagData[tagData.Length - 1];
                object value;
                if (ctrl is TextBox)
                {
                    // Form text boxes only; text comment boxes carry a shorter tag.
                    if ((tagData[0] != "Multiline" && tagData[0] != "Singleline") || tagData.Length < 10)
                        continue;
                    value = ctrl.Text;
                }
                else if (ctrl is CheckBox)
                {
                    // One value per field: the export value of its ticked widget, else Off.
                    value = "Off";
                    foreach (Control other in _innerpic.Controls)
                    {
                        if (other is CheckBox && ((CheckBox)other).Checked && other.Tag.ToString().EndsWith(";" + fldName))
                            value = other.Tag.ToString().Substring(1, other.Tag.ToString().IndexOf(';') - 1);
                    }
                }
                else if (ctrl is ListBox)
                {
                    value = GetListBoxValue((ListBox)ctrl);
                }
                else if (ctrl is ComboBox)
                {
                    value = ctrl.Text;
                }
                else
                {
                    continue;
                }
                // Results are keyed by field name, so a field with several widgets is written
                // once, using the last changed control found.
                if (!FieldValueChanged(ctrl, value))
                {
                    continue;
                }
                newValues[fldName] = value;
                changed[fldName] = ctrl;
            }
            if (changed.Count == 0)
            {
                return false;
            }
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The final true opens the stamper in append mode, so changes are added as an
                    // incremental update after the existing revisions; '\0' keeps the header
                    // version as read.
                    PdfStamper stamper = new PdfStamper(reader, memoryStream, '\0', true);
                    AcroFields af = stamper.AcroFields;
                    foreach (KeyValuePair<string, Control> kvp in changed)
                    {
                        // Every collected value is a string, so the cast holds.
                        string value = (string)newValues[kvp.Key];
                        if (kvp.Value is ListBox)
                        {
                            string[] exports = af.GetListOptionExport(kvp.Key);
                            List<string> selection = new List<string>();
                            PdfArray values = new PdfArray();
                            // Selected positions are mapped to export values, which are written
                            // both to the selection and to /V.
                            foreach (int index in ((ListBox)kvp.Value).SelectedIndices)
                            {
                                selection.Add(exports[index]);
                                values.Add(new PdfString(exports[index], PdfObject.TEXT_UNICODE));
                            }
                            af.SetListSelection(kvp.Key, selection.ToArray());
                            // The package's SetListSelection writes /I only; /V gets the export value(s) as well.
                            af.GetFieldItem(kvp.Key).WriteToAll(PdfName.V, values.Size == 1 ? values[0] : values, AcroFields.Item.WRITE_VALUE | AcroFields.Item.WRITE_MERGED);
                        }
                        else if (kvp.Value is ComboBox)
                        {
                            string[] exports = af.GetListOptionExport(kvp.Key);
                            // The display text finds its position; a listed entry is saved with
                            // its export value and shows the display text, and free text from an
                            // editable combo is saved as it is.
                            int index = ((ComboBox)kvp.Value).FindStringExact(value);
                            if (exports != null && index >= 0 && index < exports.Length)
                                af.SetField(kvp.Key, exports[index], value);
                            else
                                af.SetField(kvp.Key, value);
                        }
                        else
                        {
                            // Line breaks go back as the CR that CreateTextBoxControl turned into CRLF.
                            af.SetField(kvp.Key, value.Replace("\r\n", "\r"));
                        }
                        // The recorded value moves to the saved one, so a second save skips this
                        // field and the handlers compare against the new state.
                        _controlInfolist[kvp.Key] = newValues[kvp.Key];
                    }
                    // The stamper is closed before the bytes are taken, because closing completes
                    // the output; the file is overwritten only after the reader is closed.
                    stamper.Close();
                    reader.Close();
                    File.WriteAllBytes(_pdfFile, memoryStream.ToArray());
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Main_MSG_Release_FormFieldsError + " " + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure nothing is written to _pdfFile and false is returned.
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion Save Form Fields

        #region Properties Context Menu

        private void contextMnuProperties_clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is hidden first so that it does not stay open behind a dialog.
            _contextProperties.Hide();
            if (e.ClickedItem == _deleteMnu)
            {
                // Delete is shown only for text comments, and its tag names the annotation to
                // remove.
                DeleteAnnotation(_deleteMnu.Tag.ToString());
                return;
            }
            // Other items, or Properties with no tag, do nothing.
            if (e.ClickedItem != _rClickProperties || _rClickProperties.Tag == null)
            {
                return;
            }
            PdfReader reader = null;
            try
            {
                reader = OpenWorkingCopy();
                AcroFields af = reader.AcroFields;
                string tagData = _rClickProperties.Tag.ToString();
                // The rotated page size of the page being shown is handed to the dialog.
                iTextSharp.text.Rectangle pageRect = reader.GetPageSizeWithRotation(hToolcmbNavigation.SelectedIndex + 1);
                // The field name after the last ';' picks the dialog; field types not listed, such
                // as push buttons or signatures, open nothing.
                switch (af.GetFieldType(tagData.Substring(tagData.LastIndexOf(';') + 1)))
                {
                    case AcroFields.FIELD_TYPE_TEXT:
                        ShowTextBoxProperties(af, tagData, pageRect);
                        break;
                    case AcroFields.FIELD_TYPE_CHECKBOX:
                        ShowCheckBoxProperties(af, tagData, pageRect);
                        break;
                    case AcroFields.FIELD_TYPE_RADIOBUTTON:
                        ShowRadioButtonProperties(af, tagData, pageRect);
                        break;
                    case AcroFields.FIELD_TYPE_LIST:
                        ShowListBoxProperties(af, tagData, pageRect);
                        break;
                    case AcroFields.FIELD_TYPE_COMBO:
                        ShowComboBoxProperties(af, tagData, pageRect);
                        break;
                }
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

        #endregion Properties Context Menu
    }
}
