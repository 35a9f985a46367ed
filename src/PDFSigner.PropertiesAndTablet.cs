/*
 * Shows property dialogs for combo-box and signature fields of the open PDF, and manages the
 * tablet "recall" window and the on-screen keyboard. The field dialogs read iTextSharp AcroFields
 * data, check the field's placement on the page, and convert PDF bottom-up coordinates into
 * top-based values relative to the crop offsets _cropLeft and _CropTop. GetFontdataFromdictionary
 * turns a field's default appearance string into font name, size, style and colour for
 * ShowComboBoxProperties. GetTabOrder reopens the file through the shared _reader, and adds to the
 * shared _tabIndex counter. DisplayRecallForm builds a small window whose button runs
 * btnrecall_Click, which saves form fields, re-enables menus and moves the main window back across
 * screens.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics;

using iTextSharp.text;
using iTextSharp.text.pdf;


using SigUtil;

using System.Management;
using System.Collections.Generic;

namespace SignTool {
    public partial class PDFSigner : Form {

        /// <summary>
        /// Opens the combo-box property dialog for the list field named in tagData, but only when
        /// one of that field's widget positions encloses the tagged rectangle. Flags, default value
        /// and tooltip are read from the widget and, where missing, from its /Parent. Any
        /// exception, including a malformed tagData, ends in an error message box rather than
        /// propagating.
        /// </summary>
        private void ShowComboBoxProperties(AcroFields acroFlds, string tagData, iTextSharp.text.Rectangle pageRect) {
            try {
                string strLeft = "", strBottom = "", strwidth = "", strheight = "", strFieldName = "";
                String _tooltip = String.Empty;
                bool blnDataExist = false;
                bool _isEditable = false;
                // The one-element array is replaced by the field's option texts before it is used.
                String[] display = new String[1];
                PdfNumber intFlags = null;
                PdfArray rect = null;
                PdfString defaultValue = null;
                // tagData is a semicolon list. Items 2 to 5 hold the tagged rectangle, item 7 the
                // widget index and item 9 the field name. A shorter string throws here, and the
                // catch below reports it in a message box.
                string[] arryData = tagData.Split(';');
                strFieldName = arryData[9];
                string strX = arryData[2];
                string strY1 = arryData[3];
                string strX1 = arryData[4];
                string strY2 = arryData[5];
                // Widget index that GetFontdataFromdictionary uses when the field has more than
                // one position.
                int _kidIndex = Convert.ToInt32(arryData[7]);


                // GetFieldItem gives null for an unknown name, and the method then does nothing.
                AcroFields.Item cbitm = acroFlds.GetFieldItem(strFieldName);
                // One FieldPosition per widget. Its count decides whether the per-widget or the
                // merged appearance string supplies the font.
                IList<FieldPosition> arFgd = acroFlds.GetFieldPositions5(strFieldName);
                if (cbitm != null) {
                    PdfDictionary widPdfDic = cbitm.GetWidget(0);
                    if (widPdfDic != null) {
                        // The merged field-and-widget dictionary for the first widget, used as the
                        // fallback source of the /DA string.
                        PdfDictionary valPdfDic = cbitm.GetValue(0);
                        string _colorName = "";
                        int _existFontSize = 12;
                        string _exitFontFamily = "";
                        string _existfontStyle = "";
                        GetFontdataFromdictionary(ref _colorName, ref _existFontSize, ref _existfontStyle, ref _exitFontFamily, arFgd, valPdfDic, cbitm, false, _kidIndex);
                        // /DV is read from the widget first. It is overwritten just below when the
                        // widget has no /Ff.
                        defaultValue = widPdfDic.GetAsString(PdfName.DV);
                        intFlags = null;
                        intFlags = widPdfDic.GetAsNumber(PdfName.FF);
                        // When the widget carries no /Ff, both the flags and /DV come from the
                        // parent. The parent's /DV replaces the widget's one even when the parent
                        // has none, leaving defaultValue null.
                        if (intFlags == null) {
                            PdfDictionary parentPdfDic = widPdfDic.GetAsDict(PdfName.PARENT);
                            if (parentPdfDic != null) {
                                defaultValue = parentPdfDic.GetAsString(PdfName.DV);
                                intFlags = parentPdfDic.GetAsNumber(PdfName.FF);
                                if (intFlags != null) {
                                    // FF_EDIT is the PDF "Edit" flag bit (262144). For example, Ff
                                    // = 393216 (Combo plus Edit) masks to 262144 and gives true,
                                    // while Ff = 131072 masks to 0 and gives false.
                                    if ((intFlags.IntValue & PdfFormField.FF_EDIT) == PdfFormField.FF_EDIT) { _isEditable = true; }
                                }
                            }

                        }
                        else {
                            if ((intFlags.IntValue & PdfFormField.FF_EDIT) == PdfFormField.FF_EDIT) { _isEditable = true; }
                        }
                        // The tooltip (/TU) is looked up widget-first, then parent, independently
                        // of /Ff. If neither has one, _tooltip stays empty.
                        PdfString _tuValue = widPdfDic.GetAsString(PdfName.TU);
                        if (_tuValue == null) {
                            PdfDictionary parentDict = widPdfDic.GetAsDict(PdfName.PARENT);
                            if (parentDict != null) {
                                _tuValue = parentDict.GetAsString(PdfName.TU);
                                if (_tuValue != null) { _tooltip = _tuValue.ToUnicodeString(); }
                            }
                        }
                        else {
                            _tooltip = _tuValue.ToUnicodeString();
                        }

                        PdfDictionary widgetPdfDic = null;
                        // The loop walks each position index i and tests the dictionary for that
                        // widget against the tagged rectangle.
                        IList<FieldPosition> arFgd1 = acroFlds.GetFieldPositions5(strFieldName);
                        if (arFgd1.Count > 0) {
                            for (int i = 0; i < arFgd1.Count; i++) {
                                widPdfDic = null;
                                // With several positions, GetValue(i) gives the merged dictionary
                                // of widget i. With exactly one position, the raw widget is used.
                                if (arFgd1.Count > 1) {
                                    widPdfDic = cbitm.GetValue(i);
                                }
                                else {
                                    widPdfDic = cbitm.GetWidget(i);
                                }
                                rect = widPdfDic.GetAsArray(PdfName.RECT);

                                // A dictionary without /Rect but with /Kids is a field node. Each
                                // non-null kid triggers the same containment test against position
                                // i.
                                if (rect == null) {
                                    if (widPdfDic.GetAsArray(PdfName.KIDS) != null) {
                                        PdfArray kidsarr = widPdfDic.GetAsArray(PdfName.KIDS);
                                        for (int kids = 0; kids < kidsarr.Size; kids++) {
                                            widgetPdfDic = null;
                                            widgetPdfDic = kidsarr.GetAsDict(kids);
                                            if (widgetPdfDic != null) {
                                                // The tagged rectangle (strX, strY1, strX1, strY2)
                                                // must lie inside this widget position. Both sides
                                                // are truncated to whole points first, so a
                                                // difference below one point still counts as inside.
                                                // The numbers are parsed with _ixsaLiaCulture, so the
                                                // decimal separator does not depend on the machine's
                                                // regional settings.
                                                if ((((Convert.ToInt32((float.Parse(strX, _ixsaLiaCulture)))) >= (Convert.ToInt32(arFgd1[i].position.Left))) && ((Convert.ToInt32(float.Parse(strX1, _ixsaLiaCulture))) <= (Convert.ToInt32(arFgd1[i].position.Right))) && ((Convert.ToInt32(float.Parse(strY2, _ixsaLiaCulture))) <= (Convert.ToInt32(arFgd1[i].position.Top)))) && ((Convert.ToInt32(float.Parse(strY1, _ixsaLiaCulture))) >= (Convert.ToInt32(arFgd1[i].position.Bottom)))) {
                                                    strLeft = string.Empty;
                                                    strBottom = string.Empty;
                                                    strwidth = string.Empty;
                                                    strheight = string.Empty;

                                                    // On a match, the enclosing widget's left, bottom,
                                                    // width and height are kept as strings and parsed
                                                    // again when the dialog is filled.
                                                    strLeft = arFgd1[i].position.Left.ToString();
                                                    strBottom = arFgd1[i].position.Bottom.ToString();
                                                    strwidth = arFgd1[i].position.Width.ToString();
                                                    strheight = arFgd1[i].position.Height.ToString();

                                                    // Setting the flag matters because this break leaves
                                                    // only the kids loop. The check below then also ends
                                                    // the outer loop.
                                                    blnDataExist = true;
                                                    break;
                                                }
                                                i++;
                                            }
                                        }
                                    }
                                }
                                else if ((((Convert.ToInt32((float.Parse(strX, _ixsaLiaCulture)))) >= (Convert.ToInt32(arFgd1[i].position.Left))) && ((Convert.ToInt32(float.Parse(strX1, _ixsaLiaCulture))) <= (Convert.ToInt32(arFgd1[i].position.Right))) && ((Convert.ToInt32(float.Parse(strY2, _ixsaLiaCulture))) <= (Convert.ToInt32(arFgd1[i].position.Top)))) && ((Convert.ToInt32(float.Parse(strY1, _ixsaLiaCulture))) >= (Convert.ToInt32(arFgd1[i].position.Bottom)))) {
                                    strLeft = string.Empty;
                                    strBottom = string.Empty;
                                    strwidth = string.Empty;
                                    strheight = string.Empty;

                                    strLeft = arFgd1[i].position.Left.ToString();
                                    strBottom = arFgd1[i].position.Bottom.ToString();
                                    strwidth = arFgd1[i].position.Width.ToString();
                                    strheight = arFgd1[i].position.Height.ToString();

                                    blnDataExist = true;
                                    break;
                                }
                                // Stops the position loop once a match was found inside the kids
                                // loop.
                                if (blnDataExist) {
                                    break;
                                }
                            }
                        }
                        // With no enclosing position, nothing is shown and nothing is reported.
                        if (blnDataExist) {
                            acroFlds.GetListSelection(strFieldName);
                            // Display texts fill the dialog. The export values read next are
                            // matched against /DV to choose the preselected item.
                            display = acroFlds.GetListOptionDisplay(strFieldName);
                            String[] getExportValues = acroFlds.GetListOptionExport(strFieldName);
                            frmComboBoxProp objComboFrm = new frmComboBoxProp();
                            objComboFrm.ComboBoxName = strFieldName;
                            objComboFrm.tooltip = _tooltip;
                            objComboFrm.EnterText = _isEditable;
                            objComboFrm.ComboBoxItems = display;
                            // X is relative to the crop box's left edge. For example, Left 100
                            // with _cropLeft 0 gives "100".
                            objComboFrm.FieldXPosition = (float.Parse(strLeft, _ixsaLiaCulture) - _cropLeft).ToString();
                            // Turns the bottom-up PDF coordinate into a distance from the top. For
                            // example, page height 792, Top 792, Bottom 0 and _CropTop 792 make
                            // the last term 0. A field with bottom 700 and height 20 then gives
                            // 792 - 720 - 0 = 72.
                            objComboFrm.FieldYPosition = (float)(pageRect.Height - ((float.Parse(strBottom, _ixsaLiaCulture)) + float.Parse(strheight, _ixsaLiaCulture)) - (pageRect.Top - pageRect.Bottom - _CropTop)) + "";
                            objComboFrm.FieldWidth = strwidth;
                            objComboFrm.FieldHeight = strheight;
                            objComboFrm.FontName = _exitFontFamily;
                            objComboFrm.FontSize = _existFontSize;
                            objComboFrm.FontStyle = _existfontStyle;
                            objComboFrm.FontColor = _colorName;
                            // Preselects the first item whose export value equals the /DV text.
                            // Without /DV, or with no match, the dialog keeps its own default
                            // selection.
                            if (defaultValue != null) {
                                for (int i = 0; i < getExportValues.Length; i++) {
                                    if (getExportValues[i] == defaultValue.ToUnicodeString()) {
                                        objComboFrm.SelectedItemIndex = i;
                                        break;
                                    }
                                }
                            }
                            // The dialog opens in property mode, not designer mode. ShowDialog
                            // blocks until it is closed.
                            objComboFrm.ShowProperties = true;
                            objComboFrm.DesignerMode = false;
                            objComboFrm.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        /// <summary>
        /// Shows the signature-field property dialog with the field's lock action and locked-field
        /// list. For XFA forms these come from the template manifest and variables; otherwise they
        /// come from the widget's /Lock dictionary. The dialog appears only when the field sits on
        /// the page currently selected. Exceptions end in an error message box.
        /// </summary>
        private void ShowSignatureProperties(AcroFields acroFlds, string signFldName, iTextSharp.text.Rectangle pageRect) {
            try {
             
                    AcroFields.Item itm = acroFlds.GetFieldItem(signFldName);
                    if (itm != null) {
                        // Widget 0 must exist. In the non-XFA branch it is also where /Lock is
                        // read.
                        PdfDictionary item = itm.GetWidget(0);
                        if (item != null) {

                            string psP = String.Empty;
                            string psigList = string.Empty;
                            
                            if (_xfaform.XfaPresent)
                            {
                                string _use = string.Empty;
                                // Name2Node maps SOM names to template nodes. The signature
                                // field's name must be one of its keys for any lock data to be
                                // found.
                                IDictionary<String, System.Xml.XmlNode> nameNode = ((XfaForm.Xml2Som)_xfaform.TemplateSom).Name2Node;
                                if (nameNode != null && nameNode.ContainsKey(signFldName))
                                {
                                    XmlNode _node = nameNode[signFldName];
                                    if (_node != null)
                                    {
                                        XmlNode _FirstNode = _node.FirstChild;
                                        // Only a first child that is a "ui" element is searched.
                                        // The manifest nodes are looked for among the children of
                                        // that element's first child.
                                        if (_FirstNode.NodeType == XmlNodeType.Element && _FirstNode.LocalName == "ui")
                                        {
                                            foreach (XmlNode _xfaNode in _FirstNode.ChildNodes[0])
                                            {
                                                if (_xfaNode.LocalName == "manifest" && _xfaNode.Attributes != null)
                                                {
                                                    XmlAttribute attr = _xfaNode.Attributes["action"];
                                                    if (attr != null)
                                                    {
                                                        // A slash is prefixed so the value has the same
                                                        // "/Include" form as a PDF name in the non-XFA
                                                        // branch.
                                                        psP = "/" + attr.Value;
                                                    }
                                                    XmlAttribute attr1 = _xfaNode.Attributes["use"];
                                                    if (attr1 != null) { _use = attr1.Value; }                                                    
                                                }
                                            }
                                        }
                                    }
                                    // The comparison is case-insensitive through ToUpper. For
                                    // example, action "include" becomes "/include", which matches
                                    // "/INCLUDE".
                                    if (!String.IsNullOrEmpty(psP) && (psP.ToUpper() == "/INCLUDE" || psP.ToUpper().ToString() == "/EXCLUDE"))
                                    {

                                        // Only the first "variables" element of the XFA document
                                        // is searched.
                                        XmlNodeList xfaVariablesNode = _xfaform.DomDocument.GetElementsByTagName("variables");
                                        if (xfaVariablesNode != null)
                                        {
                                            foreach (XmlNode xfaVariables in xfaVariablesNode[0].ChildNodes)
                                            {
                                                // The variables child whose id equals _use without
                                                // its first character supplies the list. For
                                                // example, a _use of "#lockList" matches id
                                                // "lockList".
                                                if (xfaVariables.Attributes != null && xfaVariables.Attributes["id"] != null && _use.Length > 0 && xfaVariables.Attributes["id"].Value.ToString() == _use.Substring(1))
                                                {
                                                    foreach (XmlNode _xfaLocalFields in xfaVariables.ChildNodes)
                                                    {
                                                        if (psigList == string.Empty)
                                                        {
                                                            psigList = _xfaLocalFields.InnerText.ToString();
                                                        }
                                                        else
                                                        {
                                                            // Inner texts of that child's nodes are joined with
                                                            // commas, giving for example "name,date".
                                                            psigList = psigList + "," + _xfaLocalFields.InnerText.ToString();
                                                        }
                                                    }
                                                }
                                                // Stops at the first variables child that produced a
                                                // non-empty list.
                                                if (!String.IsNullOrEmpty(psigList)) { break; }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a /Lock dictionary on widget 0, both the option and the
                                // list stay empty.
                                PdfDictionary lock1 = item.GetAsDict(PdfName.LOCK);
                                if (lock1 != null)
                                {

                                    iTextSharp.text.pdf.PdfName action = (PdfName)lock1.Get(PdfName.ACTION);

                                    if (action != null)
                                    {
                                        // PdfName text keeps its leading slash, for example
                                        // "/Include". psP keeps any action name, but the list is
                                        // filled only for /Include and /Exclude.
                                        psP = action.ToString();

                                        if (action.ToString() == "/Include")
                                        {
                                            // Each /Fields entry is turned into text with ToString
                                            // and joined with commas.
                                            PdfArray fields1 = (PdfArray)lock1.Get(PdfName.FIELDS);
                                            if (fields1 != null)
                                            {
                                                psigList = string.Empty;
                                                for (int n = 0; n < fields1.Size; n++)
                                                {
                                                    if (psigList == string.Empty)
                                                    {
                                                        psigList = fields1[n].ToString();
                                                    }
                                                    else
                                                    {
                                                        psigList = psigList + "," + fields1[n].ToString();
                                                    }
                                                }
                                            }
                                        }
                                        if (action.ToString() == "/Exclude")
                                        {
                                            PdfArray fields1 = (PdfArray)lock1.Get(PdfName.FIELDS);
                                            if (fields1 != null)
                                            {
                                                psigList = string.Empty;
                                                for (int n = 0; n < fields1.Size; n++)
                                                {
                                                    if (psigList == string.Empty)
                                                    {
                                                        psigList = fields1[n].ToString();
                                                    }
                                                    else
                                                    {
                                                        psigList = psigList + "," + fields1[n].ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            {
                                IList<FieldPosition> sigPos = acroFlds.GetFieldPositions5(signFldName);
                                if (sigPos.Count > 0)
                                {
                                    // The navigation combo index is zero-based while page numbers
                                    // start at 1. For example, index 2 means page 3. The dialog
                                    // appears only when the field's first position is on that
                                    // page.
                                    if (hToolcmbNavigation.SelectedIndex + 1 == sigPos[0].page)
                                    {
                                        frmElecSignatureProp objElecSigProp = new frmElecSignatureProp();
                                        objElecSigProp.SigFieldName = signFldName;
                                        objElecSigProp.SigFieldReadOnlyOption = psP;
                                        objElecSigProp.SigFieldReadOnlyList = psigList;
                                        objElecSigProp.FieldXPosition = (sigPos[0].position.Left - _cropLeft).ToString();
                                        // Bottom plus (Top - Bottom) reduces to Top, so Y is the
                                        // page height minus the field's top minus the crop offset.
                                        // For example, 792 - 650 - 0 = 142.
                                        objElecSigProp.FieldYPosition = (float)(pageRect.Height - ((sigPos[0].position.Bottom) + (sigPos[0].position.Top - sigPos[0].position.Bottom)) - (pageRect.Top - pageRect.Bottom - _CropTop)) + "";
                                        objElecSigProp.FieldWidth = (sigPos[0].position.Right - sigPos[0].position.Left).ToString();
                                        objElecSigProp.FieldHeight = (sigPos[0].position.Top - sigPos[0].position.Bottom).ToString();
                                        objElecSigProp.ShowProperties = true;
                                        objElecSigProp.DesignerMode = false;
                                        objElecSigProp.ShowDialog();
                                    }
                                }
                            }
                        }
                    }

            }
            catch (Exception ex) { MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        /// <summary>
        /// AutoScrollPosition reads back negative offsets but is set with positive ones, so
        /// Math.Abs re-applies the current scroll. For example, a read of (0, -350) is set as (0,
        /// 350). For a signed version the view returns to the top-left instead.
        /// </summary>
        private void SetCurrentScrollPosition() {
            System.Drawing.Point point = this._splitter1.Panel2.AutoScrollPosition;
            if (!_signedVersion) {
                this._splitter1.Panel2.AutoScrollPosition = new System.Drawing.Point(Math.Abs(point.X), Math.Abs(point.Y));
            }
            else {
                this._splitter1.Panel2.AutoScrollPosition = new System.Drawing.Point(0, 0);
            }
        }



        /// <summary>
        /// Runs two UpdateRegistry calls in order, GetAboutRegistryValues and then
        /// GetLicensekeyInfo. Any exception from them is shown in a message box.
        /// </summary>
        private void CheckForExpiry() {
            try {
                //Registry validation
                UpdateRegistry about = new UpdateRegistry();
                about.GetAboutRegistryValues();
                about.GetLicensekeyInfo();
            }
            catch (Exception ex) {
                MessageBox.Show(ResourceSigner.Main_MSG_ErrorMessage + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        

        
       
        /// <summary>
        /// Reopens the PDF and, for each annotation on page pageNo, adds one to _tabIndex when the
        /// annotation's lower-left corner matches the field position at fldCount. It returns the
        /// counter and leaves _reader closed and null.
        /// </summary>
        private int GetTabOrder(int pageNo, IList<FieldPosition> fldPosition, int fldCount) {
            if (_pdfFile != null) {
                // Any reader already held in _reader is closed before a new one is opened. The
                // open password is turned into bytes with _encoding when the file is protected.
                if (_reader != null) { _reader.Close(); }
                _reader = _secureWithOpenPwd ? new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd)) : new PdfReader(_pdfFile);
                PdfDictionary page = _reader.GetPageN(pageNo);

                if (page != null) {
                    PdfArray annt = page.GetAsArray(new PdfName("Annots"));
                    for (int i = 0; i < annt.Size; i++) {
                        PdfDictionary dic = annt.GetAsDict(i);
                        PdfArray rect = dic.GetAsArray(PdfName.RECT);
                        // The (int) casts drop fractions on both sides, so corners of 100.9 and
                        // 100.2 both become 100 and match.
                        int llx = (int)float.Parse("" + rect[0]);
                        int lly = (int)float.Parse("" + rect[1]);
                        if ((((int)fldPosition[fldCount].position.Left) == llx) && (((int)fldPosition[fldCount].position.Bottom) == lly)) {
                            // _tabIndex is not reset here, so repeated calls add to the value left
                            // by earlier calls.
                            _tabIndex++;
                        }
                    }
                }
            }
            // Callers must not expect _reader to stay open after this method.
            _reader.Close();

            _reader = null;
            return _tabIndex;
        }
        /// <summary>
        /// Calls ResetAllFlags first, then only GetLicensekeyInfo. Unlike CheckForExpiry, it does
        /// not call GetAboutRegistryValues.
        /// </summary>
        private void mnuAboutRegister_Click(object sender, EventArgs e) {
            ResetAllFlags();
            //Show Registration
            try {
                UpdateRegistry about = new UpdateRegistry();
                about.GetLicensekeyInfo();
            }
            catch (Exception ex) {
                MessageBox.Show(ResourceSigner.Main_MSG_ErrorMessage + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
       
                
        void WriteDebugLog(string msg) {
           
        }

        #region Tablet Enhancement4

       
        /// <summary>
        /// Handles the recall button. When Gemview support or tablet mode is on, it saves form
        /// fields, closes the recall window, restores menus and tools, moves the main window back
        /// and redraws the open document.
        /// </summary>
        private void btnrecall_Click(object sender, EventArgs e) {
            // The screen is captured first because _frmrecall is closed and set to null further
            // down.
            Screen currScreen = System.Windows.Forms.Screen.FromControl(_frmrecall);
            if (_GemviewSupport || _tabletPC) {
                bool saveDetails = false;
                if (_pdfFile != null) {
                    // When SaveAllFormFields returns true, the document is marked dirty.
                    saveDetails = SaveAllFormFields();

                    if (saveDetails) {
                        SetDirtyFlag();
                    }
                }
                if (_frmrecall != null && _frmrecall.Visible == true) {
                    _frmrecall.Close();
                    _frmrecall = null;
                }
                mnuFile.Enabled = true;
                mnuTools.Enabled = true;
                hToolOpenFile.Enabled = true;
                // Save is enabled only for a dirty document. Otherwise its current state is left
                // unchanged.
                if (_dirty) {
                    hToolSave.Enabled = true;

                }
                Screen[] allScreen = System.Windows.Forms.Screen.AllScreens;
                // The window is switched to Normal with a manual start position so the Left and
                // Top set below apply before it is maximized again.
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                if (currScreen.Primary == true) {
                    this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left;
                    this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top;
                }
                else {
                    int index = 0;
                    for (index = 0; index < allScreen.Length; index++) {
                        if (allScreen[index].Primary == true) {
                            break;
                        }
                    }
                    // With the primary screen at index 0, Left comes from screen 1. Otherwise Left
                    // comes from screen 0, and Top from the primary screen's working area. For
                    // example, with two screens and the primary second, Left comes from screen 0.
                    if (index == 0) {
                        this.Left = allScreen[1].WorkingArea.Left;
                    }
                    else {
                        this.Left = allScreen[0].WorkingArea.Left;
                    }

                    this.Top = allScreen[index].WorkingArea.Top;
                }
                // Maximizing after the move makes the window fill the screen that holds its new
                // position.
                this.WindowState = FormWindowState.Maximized;
                this.Padding = new System.Windows.Forms.Padding(0);

                if (_pdfFile != null) {
                    // For zoom entries 10 and 11 the percentage is recomputed. SetComboBoxText is
                    // queued with BeginInvoke, so it runs after this handler returns.
                    if (hToolcmbZoom.SelectedIndex == 10 || hToolcmbZoom.SelectedIndex == 11) {
                        updateZoomPercentage();
                        this.BeginInvoke(new MethodInvoker(SetComboBoxText));
                    }
                    DrawImage();
                    // After redrawing, the view is scrolled back to the top-left.
                    _splitter1.Panel2.AutoScrollPosition = new System.Drawing.Point(0, 0);
                }
            }
        }
        /// <summary>
        /// With Gemview support, hides the comments window and shows a small fixed window holding
        /// one button wired to btnrecall_Click. The window is placed by screen count and primary
        /// flag. Exceptions are only logged, and only when debug logging is on.
        /// </summary>
        private void DisplayRecallForm(Screen screen) {
            try {
                if (_GemviewSupport) {
                    if (_showCommentsFrm != null) {
                        _showCommentsFrm.Hide();
                    }

                    Screen[] allScreen = System.Windows.Forms.Screen.AllScreens;
                    _frmrecall = new Form();
                    _frmrecall.StartPosition = FormStartPosition.Manual;
                    _frmrecall.Size = new System.Drawing.Size(375, 120);

                    if (screen.Primary) {

                        // Centring uses working-area sizes only, so the position is measured from
                        // the desktop origin. For example, 1920x1040 gives Left (1920-375)/2 = 772
                        // and Top (1040-120)/2 = 460.
                        _frmrecall.Left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - _frmrecall.Width) / 2;
                        _frmrecall.Top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - _frmrecall.Height) / 2;

                    }
                    else if (allScreen.Length > 1) {

                        if (allScreen.Length == 2) {
                            _frmrecall.Left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - _frmrecall.Width) / 2;
                            _frmrecall.Top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - _frmrecall.Height) / 2;
                        }

                        // With three screens both branches below give the same result: screen 0's
                        // width plus half the spare width of screen 1. For example, 1920 +
                        // (1920-375)/2 = 2692.
                        if (allScreen.Length == 3) {
                            int index = 0;
                            for (index = 0; index < allScreen.Length; index++) {
                                if (allScreen[index].Primary == true) {
                                    break;
                                }
                            }

                            if (index == 0) {
                                _frmrecall.Left = allScreen[0].WorkingArea.Width + (allScreen[1].WorkingArea.Width - _frmrecall.Width) / 2;

                            }
                            else {
                                _frmrecall.Left = allScreen[0].WorkingArea.Width + (allScreen[1].WorkingArea.Width - _frmrecall.Width) / 2;
                            }
                        }
                        else if (allScreen.Length == 4) {
                            // With four screens, Left adds the widths of screens 0 and 1, then
                            // centres within screen 2.
                            _frmrecall.Left = allScreen[0].WorkingArea.Width + allScreen[1].WorkingArea.Width + (allScreen[2].WorkingArea.Width - _frmrecall.Width) / 2;
                        }

                        // For two to four screens, Top is centred on screen 1's height. This
                        // replaces the two-screen Top set above.
                        _frmrecall.Top = (allScreen[1].WorkingArea.Height - _frmrecall.Height) / 2;

                    }
                    else {
                        _frmrecall.Left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - _frmrecall.Width) / 2;
                        _frmrecall.Top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - _frmrecall.Height) / 2;
                    }
                    _frmrecall.AutoSize = true;
                    _frmrecall.AutoScaleMode = AutoScaleMode.Dpi;
                    _frmrecall.ControlBox = false;
                    _frmrecall.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                    _frmrecall.ShowInTaskbar = false;
                    _frmrecall.MaximizeBox = false;
                    _frmrecall.Text = "ixsaLia Signer";
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFSigner));
                    _frmrecall.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

                    Button btnrecall = new Button();
                    btnrecall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
                    btnrecall.Size = new System.Drawing.Size(165, 30);
                    btnrecall.Text = ResourceSigner.Button_RecallSigner;
                    btnrecall.AutoSize = true;
                    btnrecall.Click += new System.EventHandler(btnrecall_Click);
                    _frmrecall.Controls.Add(btnrecall);

                    // The button is centred after Show because only then are the AutoSize form's
                    // ClientSize and the button's size final.
                    _frmrecall.Show();
                    btnrecall.Left = (_frmrecall.ClientSize.Width - btnrecall.Width) / 2;
                    btnrecall.Top = (_frmrecall.ClientSize.Height - btnrecall.Height) / 2;
                }
            }
            catch (Exception ex) {

                if (log.IsDebugEnabled) {
                    log.Debug("DisplayRecallForm :: Exception = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Re-centres the sender button inside _frmrecall, so _frmrecall must not be null when it
        /// runs.
        /// </summary>
        private void btnrecall_SizeChanged(object sender, EventArgs e) {
            Button _btn = (Button)sender;
            _btn.Left = (_frmrecall.ClientSize.Width - _btn.Width) / 2;
            _btn.Top = (_frmrecall.ClientSize.Height - _btn.Height) / 2;
        }
        /// <summary>
        /// Screen.FromRectangle returns the screen holding the largest part of the form's bounds.
        /// </summary>
        private Screen FindCurrentMonitor(Form form) {
            return Screen.FromRectangle(new System.Drawing.Rectangle(form.Location, form.Size));
        }
        #endregion

        /// <summary>
        /// Counts the keyboard instances WMI reports and returns true only when there are more than
        /// one. A count of exactly one gives false.
        /// </summary>
        private bool isKeyBoardConnected()
        {
            int _keyboardCount = 0;
            try
            {
               
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Keyboard");

                foreach (ManagementObject queryObj in searcher.Get())
                {
                    _keyboardCount = _keyboardCount + 1;
                }
            }
            catch (ManagementException e)
            {
                // After a ManagementException the count keeps whatever was reached before it.
                // Other exception types are not caught here.
                if (log.IsDebugEnabled)
                {
                    log.Debug("isKeyBoardConnected :: EXCEPTION = " + e.Message);
                }
            }
            if (log.IsDebugEnabled)
            {
                log.Debug("isKeyBoardConnected :: KeyBoard Count " + _keyboardCount.ToString());
            }
            if (_keyboardCount > 1) { return true; } // true means no need to open OSK
            else
            {
                return false;
            }
        }
        /// <summary>
        /// If no process named "osk" runs, starts osk.exe from the system folder. The two Wow64
        /// redirection calls are wrapped around only the start. If the keyboard already runs, a
        /// WM_SYSCOMMAND with command 0xF060 is sent to the window titled "On-Screen Keyboard".
        /// </summary>
        private void StartOSK()
        {
            if (Process.GetProcessesByName("osk").Length < 1)
            {
                IntPtr wow64Value = IntPtr.Zero;
                Wow64DisableWow64FsRedirection(ref wow64Value);
                string systemPath = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
                // The path is built from the system folder, not left to a PATH search.
                string oskPath = Path.Combine(systemPath, "osk.exe");
                Process oskProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = oskPath,
                        WindowStyle = ProcessWindowStyle.Normal
                    }
                };
                oskProcess.Start();
                Wow64RevertWow64FsRedirection(wow64Value);
            }
            else
            {
                Process[] AllProceses = Process.GetProcessesByName("osk");
                IntPtr oskWindow = FindWindow(null, "On-Screen Keyboard");
                // SendNotifyMessage does not wait for the keyboard window to process the message.
                SendNotifyMessage(oskWindow, WM_SYSCOMMAND, (IntPtr)0xF060, (IntPtr)0);
            }

        }
        /// <summary>
        /// The on-screen keyboard starts in two cases. The first is setting "1" with the tablet
        /// display on a non-primary screen under Gemview support, where it starts unconditionally.
        /// The second is tablet mode with setting "1", where it starts only when
        /// isKeyBoardConnected returns false.
        /// </summary>
        private void ShowSoftKeyboard()
        {
            if (!String.IsNullOrEmpty(_oskData) && _oskData =="1" && _useTabletDisplay == true && _isPrimary == false && _GemviewSupport ==true)
            {
                StartOSK();
            }
            else if ((_tabletPC == true) && (_oskData == "1"))
            {
                bool _isKeyBoardConnected = isKeyBoardConnected();
                if (_isKeyBoardConnected == false)
                {
                    StartOSK();
                }
            }
        }

        private void hToolcmbZoom_KeyPress(object sender, KeyPressEventArgs e) {
            // Marking every key press handled stops text being typed into the zoom combo, so only
            // list choices apply.
            e.Handled = true;
        }
        /// <summary>
        /// Uses Int32.TryParse with the current culture. For example, "42" gives true, while
        /// "12.5", "" and values beyond Int32 give false.
        /// </summary>
        private bool IsNumber(string input) {
            int Number = 0;
            bool result = Int32.TryParse(input, out Number);
            return result;
        }
        /// <summary>
        /// Fills the ref arguments from the field's /DA string through GetFontDataProperties. When
        /// no /DA is found, the defaults Helvetica, 12 and Regular are used, and ColorName is left
        /// as passed in.
        /// </summary>
        private void GetFontdataFromdictionary(ref string ColorName, ref int fontsize, ref string ExistfontStyle, ref string fontFamilyname, IList<FieldPosition> fTxtPosition, PdfDictionary item, AcroFields.Item itm, bool _IsCopy, int Index) {
            bool _IfExists = false;
            string[] fontData = null;
            PdfString pdfDAStr = null;
            // With several positions, the /DA of widget Index is tried first, then the merged
            // dictionary's one. With a single position, only the merged dictionary is read.
            if (fTxtPosition.Count > 1) {
                pdfDAStr = itm.GetWidget(Index).GetAsString(PdfName.DA);
                if (pdfDAStr == null) {
                    pdfDAStr = item.GetAsString(PdfName.DA);
                }
                if (pdfDAStr != null) { _IfExists = true; }
                else { _IfExists = false; }
            }
            else {
                pdfDAStr = item.GetAsString(PdfName.DA);
                if (pdfDAStr != null) { _IfExists = true; }
            }


            if (_IfExists == true && pdfDAStr != null) {
                // The /DA string is split on single spaces. For example, "/Helv 10 Tf 0 g" gives
                // "/Helv", "10", "Tf", "0" and "g".
                fontData = pdfDAStr.ToUnicodeString().Split(' ');
                String[] result = GetFontDataProperties(fontData);

                // GetFontDataProperties returns, in order: colour, family, size and style.
                ColorName = result[0].ToString();
                if (_IsCopy == true) {
                    // For a copy, the family is the raw font resource name minus its leading
                    // slash, for example "/Helv" becomes "Helv".
                    fontFamilyname = fontData[0].Substring(1).ToString();
                }
                else {
                    fontFamilyname = result[1].ToString();
                }
                // A size text that is not a whole number, such as "10.5", makes Convert.ToInt32
                // throw, and the exception reaches the caller.
                fontsize = Convert.ToInt32(result[2].ToString());
                ExistfontStyle = result[3].ToString();
            }
            // Without a /DA string, the defaults apply and ColorName keeps the caller's value.
            if (pdfDAStr == null) {
                fontFamilyname = "Helvetica";
                fontsize = 12;
                ExistfontStyle = "Regular";
            }
        }

        
    }
}
