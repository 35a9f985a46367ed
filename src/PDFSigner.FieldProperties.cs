/*
 * Opens read-only property dialogs for text box, check box, radio button and list box form fields.
 * Each method splits a semicolon-separated tag into edge coordinates and a field name, then finds
 * the field through iTextSharp AcroFields. It reads inherited attributes from the first widget or
 * its /Parent. It then searches the field's positions for one whose rectangle contains the tagged
 * rectangle. The matched rectangle is converted to an offset from the crop box's left and top, and
 * the dialog is filled in and shown. All four methods share the _ixsaLiaCulture, _cropLeft and
 * _CropTop fields, and the radio method also uses _xfaform. The text and list box methods take
 * their font data from GetFontdataFromdictionary.
 */
#define EnableforAll
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SignTool
{
	#region "Import field data Methods"

    public partial class PDFSigner
    {
        /// <summary>
        /// Shows the text box properties.
        /// </summary>
        /// <param name="acroFlds">The acro flds.</param>
        /// <param name="tagData">The tag data.</param>
        /// <param name="pageRect">The page rect.</param>
        private void ShowTextBoxProperties(AcroFields acroFlds, string tagData, Rectangle pageRect)
        {
            // The attributes are read first and the matching position is searched after. The
            // dialog needs both, so the dialog code comes last and runs only after both succeed.
            try
            {
                // These four font locals start empty or zero and are filled only through the ref
                // arguments of GetFontdataFromdictionary. Whatever that call leaves unset reaches
                // the dialog as an empty string or size 0.
                string strTxtFldFontColor = string.Empty;
                string strfieldName = string.Empty;
                int intTxtFldFontSize = 0;
                string strTxtFldFontStyle = string.Empty;
                string strTxtFldFontName = string.Empty;
                // blnMultiline stays false unless the multiline flag bit is found on the widget
                // or, failing that, on its direct parent.
                bool blnMultiline = false;
                // This flag has two jobs. It stops the position search once a rectangle matches,
                // and it decides whether any dialog is shown at all.
                bool blnTxtFldShowProperties = false;
                string toolTip = string.Empty;
                string strDefaultValue = string.Empty;

                // These strings are filled from the matched FieldPosition and parsed back to
                // floats when the dialog is filled in. They are only parsed when a match set the
                // flag, so the empty start values are never parsed.
                string fieldXpos = string.Empty;
                string fieldYpos = string.Empty;
                string fieldWidth = string.Empty;
                string fieldHeight = string.Empty;

                // The tag layout for a text box is as follows. [2] is the left edge, [3] the
                // bottom, [4] the right edge and [5] the top, all in PDF points. [7] is the widget
                // index, [8] the alignment and [9] the field name. A shorter tag throws
                // IndexOutOfRangeException, which ends in the error message box.
                string[] sData = tagData.Split(';');
                // tagData is reused to hold the left edge from here on. The containment tests
                // parse it as that coordinate.
                tagData = sData[2];
                // fieldYoriginal holds the bottom edge of the tagged rectangle. In the containment
                // test it must be at least the position's Bottom.
                string fieldYoriginal = sData[3];
                string fieldRight = sData[4];
                string fieldTop = sData[5];

                // The same name serves for the item lookup, both position lookups, and the
                // dialog's name field.
                string fieldName = sData[9];
                // A non-numeric index throws FormatException, which the catch turns into the error
                // message box. The index is passed only to the font helper and plays no part in
                // position matching.
                int kidIndex = Convert.ToInt32(sData[7]);
                // The alignment number is handed to the dialog as parsed, with no range check
                // here.
                int intAlignment =Convert.ToInt32(sData[8]);


                // An unknown name returns null, and the method then does nothing.
                AcroFields.Item fieldItems = acroFlds.GetFieldItem(fieldName);
                // This list feeds the font helper. The matching loop below makes the same call
                // again and keeps its own copy in positions.
                IList<FieldPosition> fieldPositions = acroFlds.GetFieldPositions5(fieldName);

                // fldArray serves only to test whether a dictionary has a /Rect entry. Its
                // contents are never read.
                PdfArray fldArray = null;
                if (fieldItems != null)
                {
                    // Widget 0, the field's first widget, supplies the flags, tooltip and default
                    // value even when the tag points at a later widget. A field with no widgets
                    // yields null here and nothing is shown.
                    PdfDictionary pdfDic = fieldItems.GetWidget(0);
                    if (pdfDic != null)
                    {
                        // This is the merged dictionary of the first widget, with field and widget
                        // entries combined. It is passed to the font helper together with the
                        // field item.
                        PdfDictionary pfValue = fieldItems.GetValue(0);

                        // Font colour, size, style and name are filled through the ref arguments.
                        // The widget index from the tag is handed in as well.
                        this.GetFontdataFromdictionary(ref strTxtFldFontColor, ref intTxtFldFontSize, ref strTxtFldFontStyle,
                            ref strTxtFldFontName, fieldPositions, pfValue, fieldItems, false, kidIndex);
                        // The widget's own Ff is preferred. The parent is consulted only when this
                        // returns null.
                        PdfNumber flags = pdfDic.GetAsNumber(PdfName.FF);
                        PdfDictionary pdfDicper;
                        // Ff, TU and DV are inheritable field attributes. When the widget
                        // dictionary lacks them, they are read from its /Parent field dictionary.
                        // Only one level up is checked.
                        if (flags == null)
                        {
                            // When Ff is missing on both the widget and its parent, blnMultiline
                            // keeps its false default.
                            pdfDicper = pdfDic.GetAsDict(PdfName.PARENT);
                            if (pdfDicper != null)
                            {
                                flags = pdfDicper.GetAsNumber(PdfName.FF);
                                if (flags != null)
                                {
                                    // Bit value 4096 is field flag bit 13, Multiline, for text
                                    // fields in the PDF field flags (Ff) entry.
                                    if ((flags.IntValue & 4096) == 4096)
                                    {
                                        blnMultiline = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The same 4096 mask is applied when the widget carries its own Ff.
                            if ((flags.IntValue & 4096) == 4096)
                            {
                                blnMultiline = true;
                            }
                        }
                        // The tooltip (TU) follows the same widget-then-parent lookup as the
                        // flags. When neither has a string entry, toolTip stays empty.
                        PdfString toolTips = pdfDic.GetAsString(PdfName.TU);
                        PdfDictionary toolTipd;
                        if (toolTips == null)
                        {
                            toolTipd = pdfDic.GetAsDict(PdfName.PARENT);
                            if (toolTipd != null)
                            {
                                toolTips = toolTipd.GetAsString(PdfName.TU);
                                if (toolTips != null)
                                {
                                    // ToUnicodeString decodes the PDF text string, so a tooltip
                                    // stored as UTF-16 with a byte order mark still reaches the
                                    // dialog as readable text.
                                    toolTip = toolTips.ToUnicodeString();
                                }
                            }
                        }
                        else
                        {
                            toolTip = toolTips.ToUnicodeString();
                        }
                        // GetAsString returns null when /DV is absent or is not a PDF string. In
                        // both cases the parent is tried next, and the default value stays empty
                        // if that fails too.
                        PdfString defValue = pdfDic.GetAsString(PdfName.DV);
                        PdfDictionary defValued;
                        if (defValue == null)
                        {
                            defValued = pdfDic.GetAsDict(PdfName.PARENT);
                            if (defValued != null)
                            {
                                defValue = defValued.GetAsString(PdfName.DV);
                                if (defValue != null)
                                {
                                    strDefaultValue = defValue.ToUnicodeString();
                                }
                            }
                        }
                        else
                        {
                            strDefaultValue = defValue.ToUnicodeString();
                        }

                        PdfDictionary widget = null;
                        // Each FieldPosition pairs a page number with a rectangle in PDF points.
                        // The loop compares the tagged rectangle with these rectangles only and
                        // ignores the page.
                        IList<FieldPosition> positions = acroFlds.GetFieldPositions5(fieldName);
                        // With an empty position list the loop is skipped, the flag stays false
                        // and no dialog opens.
                        if (positions.Count > 0)
                        {
                            for (int i = 0; i < positions.Count; i++)
                            {   
                                // pdfDic is reassigned here, so from this point it no longer
                                // refers to the widget the attributes were read from.
                                pdfDic = null;
                                // When the field has several widgets, each merged value dictionary
                                // is read by index. With a single widget, the widget dictionary
                                // itself is used.
                                if (positions.Count > 1)
                                {
                                    // The index i is used both for positions and for the item's
                                    // value list, which assumes the two lists share the same order
                                    // and length.
                                    pdfDic = fieldItems.GetValue(i);
                                }
                                else
                                {
                                    // With exactly one position, i can only be 0 here, so this is
                                    // always the first widget.
                                    pdfDic = fieldItems.GetWidget(i);
                                }
                                // A dictionary with no /Rect is a field node rather than a widget.
                                // Its /Kids are walked instead, but matching still uses
                                // positions[i], not the kid's own rectangle.
                                fldArray = pdfDic.GetAsArray(PdfName.RECT);
                                // A widget normally has a /Rect. Only a dictionary without one
                                // goes down the /Kids branch, and a dictionary with neither /Rect
                                // nor /Kids is passed over without a test.
                                if (fldArray == null)
                                {
                                    if (pdfDic.GetAsArray(PdfName.KIDS) != null)
                                    {
                                        PdfArray kids = pdfDic.GetAsArray(PdfName.KIDS);
                                        // The kid loop runs at most kids.Size times. Both the kid
                                        // loop and the outer loop share the index i, as noted
                                        // below.
                                        for (int KidNum = 0; KidNum < kids.Size; KidNum++)
                                        {
                                            widget = null;
                                            // GetAsDict returns null for an entry that does not
                                            // resolve to a dictionary. Such kids are skipped
                                            // without touching i.
                                            widget = (PdfDictionary)kids.GetAsDict(KidNum);
                                            if (widget != null)
                                            {
                                                // The containment test below requires the tagged
                                                // rectangle to sit inside this widget's rectangle:
                                                // its left edge (left comes from tagData after the
                                                // split), right, top and bottom must all fall within
                                                // the position. Each float is passed through
                                                // Convert.ToInt32, which rounds to the nearest
                                                // integer and sends halves to the even neighbour, so
                                                // 100.4 gives 100, 100.5 gives 100 and 101.5 gives
                                                // 102. That gives about half a point of tolerance on
                                                // each edge.
                                                if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                                        Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                                {

                                                    fieldXpos = string.Empty;
                                                    fieldXpos = string.Empty;
                                                    fieldHeight = string.Empty;
                                                    fieldWidth = string.Empty;
                                                    // Left and Bottom are kept as strings and parsed
                                                    // again when the dialog is filled in. Width and
                                                    // Height are passed to the dialog as the strings
                                                    // made here.
                                                    fieldXpos = positions[i].position.Left.ToString();
                                                    fieldYpos = positions[i].position.Bottom.ToString();
                                                    fieldWidth = positions[i].position.Width.ToString();
                                                    fieldHeight = positions[i].position.Height.ToString();

                                                    
                                                    blnTxtFldShowProperties = true;
                                                    
                                                    // This break leaves only the kid loop. The flag
                                                    // check after the if/else then leaves the position
                                                    // loop, so the first matching position wins.
                                                    break;
                                                }
                                                // This advances the outer position index as well as
                                                // the kid loop, so each kid that does not match
                                                // moves the comparison on to the next entry in
                                                // positions. An index past the end throws, and the
                                                // exception reaches the catch at the bottom of the
                                                // method.
                                                i++;
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    // In the widget branch the test is the same four-edge
                                    // containment against positions[i], with the same integer
                                    // rounding on every edge.
                                    if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                           Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                    {

                                        fieldXpos = string.Empty;
                                        fieldYpos = string.Empty;
                                        fieldHeight = string.Empty;
                                        fieldWidth = string.Empty;
                                        // As in the kid branch, the left, bottom, width and height
                                        // of the matched rectangle are what the dialog receives.
                                        fieldXpos = positions[i].position.Left.ToString();
                                        fieldYpos = positions[i].position.Bottom.ToString();
                                        fieldWidth = positions[i].position.Width.ToString();
                                        fieldHeight = positions[i].position.Height.ToString();

                                        blnTxtFldShowProperties = true;
                                        // Here a single break leaves the position loop directly,
                                        // and the flag check below then has nothing further to
                                        // stop.
                                        break;
                                    }
                                }
                                // This check ends the outer loop after a match in the kid branch,
                                // whose break only left the inner loop.
                                if (blnTxtFldShowProperties == true)
                                {
                                    break;
                                }
                            }
                        }
                        // The dialog opens only when a widget matched the tagged rectangle.
                        // Otherwise the method returns silently with nothing shown.
                        if (blnTxtFldShowProperties == true)
                        {
                         
                            // A new form is made on every call. Nothing from a previous call
                            // carries over.
                            frmTextFieldProp frmTxtFldProp = new frmTextFieldProp();
                            frmTxtFldProp.TxtFldName = fieldName;
                            frmTxtFldProp.TxtFldToolTip = toolTip;
                            frmTxtFldProp.TxtFldDefaultValue = strDefaultValue;
                            frmTxtFldProp.Multiline = blnMultiline;
                            // The x offset is measured from the crop box left edge rather than the
                            // media box, so a field at 150 with _cropLeft 36 shows as 114.
                            frmTxtFldProp.FieldXPosition = (float.Parse(fieldXpos, _ixsaLiaCulture) - _cropLeft).ToString();
                            // This converts from PDF space, where y grows upward from the bottom,
                            // to the dialog's offset measured from the top. The top edge is
                            // fieldYpos + fieldHeight. For example, with pageRect.Height 792, Top
                            // 792, Bottom 0, _CropTop 792, fieldYpos 700 and fieldHeight 20: 792 -
                            // 720 - (792 - 0 - 792) = 72.
                            frmTxtFldProp.FieldYPosition = (pageRect.Height - (float.Parse(fieldYpos, _ixsaLiaCulture) +
                                                            float.Parse(fieldHeight, _ixsaLiaCulture)) - (pageRect.Top - pageRect.Bottom - _CropTop)).ToString();
                            // Width and height are not shifted by the crop box, because a size
                            // does not depend on the origin.
                            frmTxtFldProp.FieldWidth = fieldWidth;
                            frmTxtFldProp.FieldHeight = fieldHeight;
                            // All four dialogs are opened with ShowProperties set to true and
                            // DesignerMode set to false.
                            frmTxtFldProp.ShowProperties = true;
                            frmTxtFldProp.TxtFldFontColor = strTxtFldFontColor;
                            frmTxtFldProp.TxtFldFontStyle = strTxtFldFontStyle;
                            frmTxtFldProp.TxtFldFontSize = intTxtFldFontSize;
                            frmTxtFldProp.TxtFldFontName = strTxtFldFontName;
                            frmTxtFldProp.TxtFldAlignMent = intAlignment;
                            frmTxtFldProp.DesignerMode = false;
                            // ShowDialog blocks until the form closes, and its DialogResult is
                            // discarded. This method writes nothing from the dialog back to the
                            // PDF.
                            frmTxtFldProp.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse, index or library failure above ends here as a single message box, and
                // no dialog is opened.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the check box properties.
        /// </summary>
        /// <param name="acroFlds">The acro flds.</param>
        /// <param name="tagData">The tag data.</param>
        /// <param name="pageRect">The page rect.</param>
        private void ShowCheckBoxProperties(AcroFields acroFlds, string tagData, Rectangle pageRect)
        {
            // Any exception from parsing, indexing or the library is turned into one message box
            // by the catch at the end.
            try
            {


                // The checked state stays false unless a /DV is found on the widget or its parent
                // and the rules below mark it as on.
                bool CheckBoxState = false;
                bool blnChbShowProperties = false;
                string cboxfieldXpos = string.Empty;
                string cboxfieldYpos = string.Empty;
                string cboxfieldWidth = string.Empty;
                string cboxfieldHeight = string.Empty;
                string toolTip = string.Empty;
                // As in the text box method, fldArray only tests for a /Rect entry.
                PdfArray fldArray = null;

                // The tag layout for a check box is as follows. [0] is the export value with its
                // leading name slash, [2]..[5] are the left, bottom, right and top edges, and [7]
                // is the field name.
                string[] sData = tagData.Split(';');
                // strCBoxValue keeps its leading slash at this point, so it can be compared
                // directly with the parent's /DV name, whose string form also starts with a slash.
                string strCBoxValue = sData[0];
                tagData = sData[2];
                string fieldYoriginal = sData[3];
                string fieldRight = sData[4];
                string fieldTop = sData[5];

                // The check box tag has no widget index or alignment. The field name sits at [7],
                // two places earlier than in the text box tag.
                string fieldName = sData[7];
                AcroFields.Item fieldItems = acroFlds.GetFieldItem(fieldName);
                if (fieldItems != null)
                {
                    // As in the text box method, attributes are read from the first widget and its
                    // direct parent only.
                    PdfDictionary pdfDic = fieldItems.GetWidget(0);
                    if (pdfDic != null)
                    {
                        PdfObject defaultState = null;


                        // Get returns the raw object whatever its type. Only its string form is
                        // compared below.
                        defaultState = pdfDic.Get(PdfName.DV);

                        if (defaultState != null)
                        {
                            // PdfName.ToString keeps the leading slash, so the off state compares
                            // as "/Off". Any other default value on the widget itself counts as
                            // checked.
                            if ((defaultState.ToString() == "/Off") || (defaultState.ToString() == string.Empty))
                            {
                                // An empty string form also counts as unchecked, not only the off
                                // name.
                                CheckBoxState = false;
                            }
                            else
                            {
                                CheckBoxState = true;
                            }
                        }
                        else
                        {
                            // The parent's /DV is consulted only when the widget itself has none.
                            PdfDictionary pp = pdfDic.GetAsDict(PdfName.PARENT);
                            if (pp != null)
                            {
                                defaultState = pp.Get(PdfName.DV);
                                if (defaultState != null)
                                {
                                    // On the parent the off name and the empty string still mean
                                    // unchecked.
                                    if ((defaultState.ToString() == "/Off") || (defaultState.ToString() == string.Empty))
                                    {
                                        CheckBoxState = false;
                                    }
                                    else if (strCBoxValue == defaultState.ToString())
                                    {
                                        // On the parent, the box counts as checked only when the
                                        // default equals this box's own export value. For example,
                                        // tag value "/Yes" with /DV /Yes gives true, while /DV /No
                                        // gives false.
                                        CheckBoxState = true;
                                    }
                                    else
                                    {
                                        // A parent default that names another box's state leaves
                                        // this box unchecked.
                                        CheckBoxState = false;
                                    }


                                }
                            }
                        }
                        // The tooltip uses the same widget-then-parent lookup as in the text box
                        // method.
                        PdfString toolTips = pdfDic.GetAsString(PdfName.TU);
                        if (toolTips == null)
                        {
                            PdfDictionary toolTipd = pdfDic.GetAsDict(PdfName.PARENT);
                            if (toolTipd != null)
                            {
                                toolTips = toolTipd.GetAsString(PdfName.TU);
                                if (toolTips != null)
                                {
                                    toolTip = toolTips.ToUnicodeString();
                                }
                            }
                        }
                        else
                        {
                            toolTip = toolTips.ToUnicodeString();
                        }


                        PdfDictionary widget = null;
                        // Matching runs over the same list of positions and uses the same
                        // containment test as in the text box method.
                        IList<FieldPosition> positions = acroFlds.GetFieldPositions5(fieldName);
                        if (positions.Count > 0)
                        {
                            // The search stops at the first position that contains the tagged
                            // rectangle.
                            for (int i = 0; i < positions.Count; i++)
                            {
                                pdfDic = null;
                                if (positions.Count > 1)
                                {
                                    pdfDic = fieldItems.GetValue(i);
                                }
                                else
                                {
                                    pdfDic = fieldItems.GetWidget(i);
                                }
                                fldArray = pdfDic.GetAsArray(PdfName.RECT);
                                if (fldArray == null)
                                {
                                    if (pdfDic.GetAsArray(PdfName.KIDS) != null)
                                    {
                                        PdfArray kids = pdfDic.GetAsArray(PdfName.KIDS);
                                        for (int KidNum = 0; KidNum < kids.Size; KidNum++)
                                        {
                                            widget = null;
                                            widget = (PdfDictionary)kids.GetAsDict(KidNum);
                                            if (widget != null)
                                            {
                                                // The flag is cleared before each test, so it is
                                                // true only right after a successful match.
                                                blnChbShowProperties = false;
                                                if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                                        Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                                {

                                                    cboxfieldXpos = string.Empty;
                                                    cboxfieldYpos = string.Empty;
                                                    cboxfieldHeight = string.Empty;
                                                    cboxfieldWidth = string.Empty;
                                                    cboxfieldXpos = positions[i].position.Left.ToString();
                                                    cboxfieldYpos = positions[i].position.Bottom.ToString();
                                                    cboxfieldWidth = positions[i].position.Width.ToString();
                                                    cboxfieldHeight = positions[i].position.Height.ToString();



                                                    blnChbShowProperties = true;
                                                    break;
                                                }
                                                // The outer index moves on after each kid that does
                                                // not match, just as in the text box method.
                                                i++;
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    // The flag is cleared again here before the test on the
                                    // widget's own rectangle.
                                    blnChbShowProperties = false;
                                    if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                           Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                    {

                                        cboxfieldXpos = string.Empty;
                                        cboxfieldYpos = string.Empty;
                                        cboxfieldHeight = string.Empty;
                                        cboxfieldWidth = string.Empty;
                                        cboxfieldXpos = positions[i].position.Left.ToString();
                                        cboxfieldYpos = positions[i].position.Bottom.ToString();
                                        cboxfieldWidth = positions[i].position.Width.ToString();
                                        cboxfieldHeight = positions[i].position.Height.ToString();

                                        blnChbShowProperties = true;
                                        break;
                                    }
                                }
                                if (blnChbShowProperties == true)
                                {
                                    break;
                                }
                            }
                        }
                        // No dialog is shown unless a position matched.
                        if (blnChbShowProperties == true)
                        {
                            frmCheckBoxProp frmChkBoxProp = new frmCheckBoxProp();
                            frmChkBoxProp.ChkBoxName = fieldName;
                            frmChkBoxProp.ChkBoxToolTip = toolTip;
                            // Substring(1) drops the leading slash, so "/Yes" becomes "Yes". An
                            // empty tag value leaves the dialog's export value at its own default.
                            if (strCBoxValue != string.Empty)
                                frmChkBoxProp.ChkBoxExportValue = strCBoxValue.Substring(1);
                            // The checked state passed here is the default value that was
                            // resolved, not the field's current value.
                            frmChkBoxProp.ChkBoxCheckedState = CheckBoxState;
                            // Both coordinates use the same crop box conversion as in the text box
                            // method.
                            frmChkBoxProp.FieldXPosition = (float.Parse(cboxfieldXpos, _ixsaLiaCulture) - _cropLeft).ToString();
                            frmChkBoxProp.FieldYPosition = (pageRect.Height - (float.Parse(cboxfieldYpos, _ixsaLiaCulture) +
                                                            float.Parse(cboxfieldHeight, _ixsaLiaCulture)) - (pageRect.Top - pageRect.Bottom - _CropTop)).ToString();
                            frmChkBoxProp.FieldWidth = cboxfieldWidth;
                            frmChkBoxProp.FieldHeight = cboxfieldHeight;
                            frmChkBoxProp.ShowProperties = true;
                            frmChkBoxProp.DesignerMode = false;

                            // The dialog is modal, and its result is not read.
                            frmChkBoxProp.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The single catch ends every failure in this method with one error message box
                // and no dialog.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Shows the radio button properties.
        /// </summary>
        /// <param name="acroFlds">The acro flds.</param>
        /// <param name="tagData">The tag data.</param>
        /// <param name="pageRect">The page rect.</param>
        private void ShowRadioButtonProperties(AcroFields acroFlds, string tagData, Rectangle pageRect)
        {
            // The radio button tag is parsed and resolved inside this one try, so any failure ends
            // in the message box at the end.
            try
            {
                // These flag and value names match the check box method and play the same roles,
                // now applied to a radio button.
                bool CheckBoxState = false;
                bool blnChbShowProperties = false;
                string strCBoxValue = string.Empty;
                // exportValue keeps the slash-free value from the tag even after strCBoxValue is
                // replaced by an /Opt entry. The default state check compares against exportValue.
                string exportValue = string.Empty;

                string cboxfieldXpos = string.Empty;
                string cboxfieldYpos = string.Empty;
                string cboxfieldWidth = string.Empty;
                string cboxfieldHeight = string.Empty;
                string toolTip = string.Empty;
                PdfArray fldArray = null;

                // The tag layout for a radio button is shifted by one from the check box. [0] is
                // the export value with its slash, [3]..[6] are the left, bottom, right and top
                // edges, and [8] is the field name.
                string[] data = tagData.Split(';');
                // The field name sits one place later than in the check box tag, because every
                // field after [0] is shifted by one.
                string fieldName = data[8];

                // Here the left edge has its own variable instead of reusing tagData as the other
                // three methods do.
                string fieldLeft = data[3];
                string fieldYoriginal = data[4];
                string fieldRight = data[5];
                string fieldTop = data[6];
                // [0] is read before the slash is removed, so an empty tag value leaves both
                // strCBoxValue and exportValue empty.
                strCBoxValue = data[0];
                if (strCBoxValue != string.Empty)
                {
                    // exportValue is the export value without its slash. The parent default value
                    // state test below compares against it after dropping that value's own slash
                    // and # escapes.
                    strCBoxValue = strCBoxValue.Substring(1);
                    // Keeping exportValue here lets the Opt lookup change strCBoxValue without
                    // affecting the checked-state test.
                    exportValue = strCBoxValue;
                }
                AcroFields.Item fieldItems = acroFlds.GetFieldItem(fieldName);
                if (fieldItems != null)
                {
                    PdfDictionary pdfDic = fieldItems.GetWidget(0);
                    if (pdfDic != null)
                    {
                        // The parent is the radio group's field dictionary, which holds the /Opt
                        // array when there is one.
                        PdfDictionary pd = null;
                        pd = pdfDic.GetAsDict(PdfName.PARENT);

                        int k;
                        // A purely numeric export value is treated as an index into the /Opt
                        // array, which lists the real export values. For example, "1" selects the
                        // Opt[1] entry. An index past the array throws and ends in the message
                        // box.
                        if (pd != null && strCBoxValue != string.Empty && int.TryParse(strCBoxValue, out k))
                        {
                            PdfArray apR = pd.GetAsArray(PdfName.OPT);
                            if (apR != null)
                            {
                                // An entry taken from /Opt replaces the numeric value, so the
                                // dialog shows the real export value rather than its index.
                                strCBoxValue = apR[(int)(Convert.ToInt32(strCBoxValue))].ToString();
                            }
                            else
                            {
                                // Without a parent /Opt, the widget's own /Opt is consulted, but
                                // only when the document carries an XFA form.
                                if (this._xfaform.XfaPresent)
                                {
                                    // This path runs only when the parent has no /Opt and the
                                    // document carries an XFA form. Otherwise the numeric value
                                    // stays as it is.
                                    PdfArray apRa = pdfDic.GetAsArray(PdfName.OPT);
                                    if (apRa != null)
                                    {
                                        strCBoxValue = apRa[(int)(Convert.ToInt32(strCBoxValue))].ToString();
                                    }
                                }
                            }
                        }

                        // The default state is read with the same widget-then-parent order as for
                        // check boxes.
                        PdfObject defaultState = null;


                        // A /DV on the widget itself, other than off or empty, marks the button as
                        // checked without comparing export values.
                        defaultState = pdfDic.Get(PdfName.DV);
                        if (defaultState != null)
                        {
                            if ((defaultState.ToString() == "/Off") || (defaultState.ToString() == string.Empty))
                            {
                                CheckBoxState = false;
                            }
                            else
                            {
                                CheckBoxState = true;
                            }
                        }
                        else
                        {
                            // For a radio group the parent usually carries /DV, naming the chosen
                            // button's state.
                            PdfDictionary pp = pdfDic.GetAsDict(PdfName.PARENT);
                            if (pp != null)
                            {
                                defaultState = pp.Get(PdfName.DV);
                                if (defaultState != null)
                                {
                                    // The off name and the empty string mean no button of the
                                    // group is selected by default.
                                    if ((defaultState.ToString() == "/Off") || (defaultState.ToString() == string.Empty))
                                    {
                                        CheckBoxState = false;
                                    }
                                    else if (exportValue == PdfName.DecodeName(defaultState.ToString()))
                                    {
                                        // DecodeName drops the slash and resolves # escapes, so
                                        // /DV /Choice#201 decodes to "Choice 1" and matches an
                                        // exportValue of "Choice 1".
                                        CheckBoxState = true;
                                    }
                                    else
                                    {
                                        // A default naming a sibling button leaves this button
                                        // unchecked.
                                        CheckBoxState = false;
                                    }


                                }
                            }
                        }
                        // The tooltip comes from the widget or, failing that, from the group's
                        // dictionary.
                        PdfString toolTips = pdfDic.GetAsString(PdfName.TU);
                        if (toolTips == null)
                        {
                            PdfDictionary toolTipd = pdfDic.GetAsDict(PdfName.PARENT);
                            if (toolTipd != null)
                            {
                                toolTips = toolTipd.GetAsString(PdfName.TU);
                                if (toolTips != null)
                                {
                                    toolTip = toolTips.ToUnicodeString();
                                }
                            }
                        }
                        else
                        {
                            toolTip = toolTips.ToUnicodeString();
                        }




                        PdfDictionary widget = null;
                        // Every button of the group usually has its own position. The containment
                        // test picks the one the tag describes.
                        IList<FieldPosition> positions = acroFlds.GetFieldPositions5(fieldName);
                        if (positions.Count > 0)
                        {
                            for (int i = 0; i < positions.Count; i++)
                            {
                                pdfDic = null;
                                if (positions.Count > 1)
                                {
                                    pdfDic = fieldItems.GetValue(i);
                                }
                                else
                                {
                                    pdfDic = fieldItems.GetWidget(i);
                                }
                                fldArray = pdfDic.GetAsArray(PdfName.RECT);
                                if (fldArray == null)
                                {
                                    if (pdfDic.GetAsArray(PdfName.KIDS) != null)
                                    {
                                        PdfArray kids = pdfDic.GetAsArray(PdfName.KIDS);
                                        for (int KidNum = 0; KidNum < kids.Size; KidNum++)
                                        {
                                            widget = null;
                                            widget = (PdfDictionary)kids.GetAsDict(KidNum);
                                            if (widget != null)
                                            {
                                                // The flag is cleared before each kid test, as in
                                                // the check box method.
                                                blnChbShowProperties = false;
                                                if (Convert.ToInt32(float.Parse(fieldLeft, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                                        Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                                {

                                                    cboxfieldXpos = string.Empty;
                                                    cboxfieldYpos = string.Empty;
                                                    cboxfieldHeight = string.Empty;
                                                    cboxfieldWidth = string.Empty;
                                                    cboxfieldXpos = positions[i].position.Left.ToString();
                                                    cboxfieldYpos = positions[i].position.Bottom.ToString();
                                                    cboxfieldWidth = positions[i].position.Width.ToString();
                                                    cboxfieldHeight = positions[i].position.Height.ToString();

                                                    blnChbShowProperties = true;
                                                    break;
                                                }
                                                // The outer index advances after each kid that does
                                                // not match, as in the other methods.
                                                i++;
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    // The test on the widget's own rectangle uses fieldLeft as its
                                    // left edge.
                                    blnChbShowProperties = false;
                                    if (Convert.ToInt32(float.Parse(fieldLeft, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                           Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                    {

                                        cboxfieldXpos = string.Empty;
                                        cboxfieldYpos = string.Empty;
                                        cboxfieldHeight = string.Empty;
                                        cboxfieldWidth = string.Empty;
                                        cboxfieldXpos = positions[i].position.Left.ToString();
                                        cboxfieldYpos = positions[i].position.Bottom.ToString();
                                        cboxfieldWidth = positions[i].position.Width.ToString();
                                        cboxfieldHeight = positions[i].position.Height.ToString();

                                        blnChbShowProperties = true;
                                        break;
                                    }
                                }
                                if (blnChbShowProperties == true)
                                {
                                    break;
                                }
                            }
                        }
                        // No dialog opens unless one of the group's rectangles contained the
                        // tagged one.
                        if (blnChbShowProperties == true)
                        {
                            frmRadioButtonProp frmRdoBtnProp = new frmRadioButtonProp();

                            // The dialog receives the group name from the tag, not the per-button
                            // value.
                            frmRdoBtnProp.RadioBtnName = fieldName;
                            frmRdoBtnProp.RadioBtnToolTip = toolTip;
                            // The export value is either the /Opt entry found by index or the
                            // slash-free tag value.
                            frmRdoBtnProp.RadioBtnExportValue = strCBoxValue;
                            // The state passed here is the default value that was resolved, not
                            // the current selection.
                            frmRdoBtnProp.RadioBtnCheckedState = CheckBoxState;
                            // The same crop box conversion is used as in the other three methods.
                            frmRdoBtnProp.FieldXPosition = (float.Parse(cboxfieldXpos, _ixsaLiaCulture) - _cropLeft).ToString();
                            frmRdoBtnProp.FieldYPosition = (pageRect.Height - (float.Parse(cboxfieldYpos, _ixsaLiaCulture) + float.Parse(cboxfieldHeight, _ixsaLiaCulture)) - (pageRect.Top - pageRect.Bottom - _CropTop)).ToString();
                            frmRdoBtnProp.FieldWidth = cboxfieldWidth;
                            frmRdoBtnProp.FieldHeight = cboxfieldHeight;
                            frmRdoBtnProp.ShowProperties = true;
                            frmRdoBtnProp.DesignerMode = false;

                            // The modal result is ignored, so nothing flows back into the form
                            // fields.
                            frmRdoBtnProp.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in this method ends in the shared error message box.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the list box properties.
        /// </summary>
        /// <param name="acroFlds">The acro flds.</param>
        /// <param name="tagData">The tag data.</param>
        /// <param name="pageRect">The page rect.</param>
        private void ShowListBoxProperties(AcroFields acroFlds, string tagData, Rectangle pageRect)
        {
            
            // Any failure while reading the list box or its options ends in the message box at the
            // end.
            try
            {

                // As for text boxes, the font values start empty or zero and are filled through
                // the font helper's ref arguments.
                string strTxtFldFontColor = string.Empty;
                string strfieldName = string.Empty;
                int intTxtFldFontSize = 0;
                string strTxtFldFontStyle = string.Empty;
                string strTxtFldFontName = string.Empty;
                // blnMultiSelect stays false unless the MultiSelect bit is found on the widget or
                // its parent.
                bool blnMultiSelect = false;
                bool blnTxtFldShowProperties = false;
                string toolTip = string.Empty;
                string strDefaultValue = string.Empty;

                string fieldXpos = string.Empty;
                string fieldYpos = string.Empty;
                string fieldWidth = string.Empty;
                string fieldHeight = string.Empty;
                // flags and defValue are declared at the top because both are set on more than one
                // branch below.
                PdfNumber flags = null;
                PdfArray fldArray = null;
                PdfString defValue = null;
                // The tag layout for a list box is as follows. [2]..[5] are the left, bottom,
                // right and top edges, [7] is the widget index and [8] is the field name.
                string[] sData = tagData.Split(';');
                // The list box tag puts the field name at [8], one place before the text box tag,
                // because the list box tag has no alignment entry.
                string fieldName = sData[8];
                tagData = sData[2];
                string fieldYoriginal = sData[3];
                string fieldRight = sData[4];
                string fieldTop = sData[5];

                // As with text boxes, this index only reaches the font helper.
                int kidIndex = Convert.ToInt32(sData[7]);

                // An unknown field name gives null and the method shows nothing.
                AcroFields.Item fieldItems = acroFlds.GetFieldItem(fieldName);
                IList<FieldPosition> fieldPositions = acroFlds.GetFieldPositions5(fieldName);

                if (fieldItems != null)
                {
                    PdfDictionary pdfDic = fieldItems.GetWidget(0);
                    if (pdfDic != null)
                    {

                        // The merged dictionary of the first widget feeds the font helper, just as
                        // for text boxes.
                        PdfDictionary pfValue = fieldItems.GetValue(0);
                        this.GetFontdataFromdictionary(ref strTxtFldFontColor, ref intTxtFldFontSize, ref strTxtFldFontStyle,
                            ref strTxtFldFontName, fieldPositions, pfValue, fieldItems, false, kidIndex);
                        // The widget's own default value is read first. The parent branch below
                        // can replace it.
                        defValue = pdfDic.GetAsString(PdfName.DV);
                        flags = pdfDic.GetAsNumber(PdfName.FF);
                        PdfDictionary pdfDicper;
                        if (flags == null)
                        {
                            pdfDicper = pdfDic.GetAsDict(PdfName.PARENT);
                            if (pdfDicper != null)
                            {
                                // The default value is taken from the parent only when the widget
                                // has no Ff of its own. A widget carrying Ff keeps whatever /DV it
                                // has, possibly null.
                                defValue = pdfDicper.GetAsString(PdfName.DV);
                                flags = null;
                                // This parent Ff read is the only source of flags when the widget
                                // has no Ff of its own.
                                flags = pdfDicper.GetAsNumber(PdfName.FF);
                                if (flags != null)
                                {
                                    // MultiSelect, a flag of choice fields, feeds MultipleSelection.
                                    if ((flags.IntValue & PdfFormField.FF_MULTISELECT) != 0)
                                    {
                                        blnMultiSelect = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The MultiSelect bit is checked on the widget's own flags in the same
                            // way.
                            if ((flags.IntValue & PdfFormField.FF_MULTISELECT) != 0)
                            {
                                blnMultiSelect = true;
                            }
                        }

                        // The tooltip lookup follows the same widget-then-parent order as in the
                        // other methods.
                        PdfString toolTips = pdfDic.GetAsString(PdfName.TU);
                        if (toolTips == null)
                        {
                            PdfDictionary toolTipd = pdfDic.GetAsDict(PdfName.PARENT);
                            if (toolTipd != null)
                            {
                                toolTips = toolTipd.GetAsString(PdfName.TU);
                                if (toolTips != null)
                                {
                                    toolTip = toolTips.ToUnicodeString();
                                }
                            }
                        }
                        else
                        {
                            toolTip = toolTips.ToUnicodeString();
                        }

                        PdfDictionary widget = null;
                        // Matching uses a fresh position list, while fieldPositions above went
                        // only to the font helper.
                        IList<FieldPosition> positions = acroFlds.GetFieldPositions5(fieldName);
                        if (positions.Count > 0)
                        {
                            for (int i = 0; i < positions.Count; i++)
                            {
                                // As in the other methods, dictionaries are taken by index when
                                // the field has more than one position.
                                pdfDic = null;
                                if (positions.Count > 1)
                                {
                                    pdfDic = fieldItems.GetValue(i);
                                }
                                else
                                {
                                    pdfDic = fieldItems.GetWidget(i);
                                }
                                fldArray = pdfDic.GetAsArray(PdfName.RECT);
                                if (fldArray == null)
                                {
                                    if (pdfDic.GetAsArray(PdfName.KIDS) != null)
                                    {
                                        PdfArray kids = pdfDic.GetAsArray(PdfName.KIDS);
                                        for (int KidNum = 0; KidNum < kids.Size; KidNum++)
                                        {
                                            widget = null;
                                            widget = (PdfDictionary)kids.GetAsDict(KidNum);
                                            if (widget != null)
                                            {
                                                // This is the same four-edge containment test, with
                                                // tagData holding the left edge.
                                                if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                                        Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                                {

                                                    fieldXpos = string.Empty;
                                                    fieldYpos = string.Empty;
                                                    fieldWidth = string.Empty;
                                                    fieldHeight = string.Empty;
                                                    fieldXpos = positions[i].position.Left.ToString();
                                                    fieldYpos = positions[i].position.Bottom.ToString();
                                                    fieldWidth = positions[i].position.Width.ToString();
                                                    fieldHeight = positions[i].position.Height.ToString();



                                                    blnTxtFldShowProperties = true;
                                                    break;
                                                }
                                                // The outer index advances after each kid that does
                                                // not match, as in the text box method.
                                                i++;
                                            }


                                        }
                                    }
                                }
                                else
                                {
                                    // The widget's own rectangle is tested directly when it has a
                                    // /Rect.
                                    if (Convert.ToInt32(float.Parse(tagData, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Left) && Convert.ToInt32(float.Parse(fieldRight, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Right) &&
                                           Convert.ToInt32(float.Parse(fieldTop, _ixsaLiaCulture)) <= Convert.ToInt32(positions[i].position.Top) && Convert.ToInt32(float.Parse(fieldYoriginal, _ixsaLiaCulture)) >= Convert.ToInt32(positions[i].position.Bottom))
                                    {

                                        fieldXpos = string.Empty;
                                        fieldYpos = string.Empty;
                                        fieldWidth = string.Empty;
                                        fieldHeight = string.Empty;

                                        fieldXpos = positions[i].position.Left.ToString();
                                        fieldYpos = positions[i].position.Bottom.ToString();
                                        fieldWidth = positions[i].position.Width.ToString();
                                        fieldHeight = positions[i].position.Height.ToString();

                                        // This break leaves the position loop at once, and the
                                        // flag then gates the dialog.
                                        blnTxtFldShowProperties = true;
                                        break;
                                    }
                                }
                                if (blnTxtFldShowProperties == true)
                                {
                                    break;
                                }
                            }
                        }

                        // The option arrays are read only after a match, so an unmatched tag never
                        // reads them.
                        if (blnTxtFldShowProperties == true)
                        {
                            acroFlds.GetListSelection(fieldName);
                            // The display and export arrays are aligned by index, so an index
                            // found in the export list names the same row in the display list.
                            string[] strDisplayItems = acroFlds.GetListOptionDisplay(fieldName);
                            string[] strExportItems = acroFlds.GetListOptionExport(fieldName);
                            
                            frmListBoxProp frmListBoxProp = new frmListBoxProp();
                            frmListBoxProp.ListBoxName = fieldName;
                            frmListBoxProp.tooltip = toolTip;
                            frmListBoxProp.MultipleSelection = blnMultiSelect;
                            // Only the display texts go to the dialog. The export values serve
                            // only to locate the default row.
                            frmListBoxProp.ListItems = strDisplayItems;
                            // The position uses the same crop box conversion as the text box
                            // dialog.
                            frmListBoxProp.FieldXPosition = (float.Parse(fieldXpos, _ixsaLiaCulture) - _cropLeft).ToString();
                            frmListBoxProp.FieldYPosition = (pageRect.Height - (float.Parse(fieldYpos, _ixsaLiaCulture) +
                                                            float.Parse(fieldHeight, _ixsaLiaCulture)) - (pageRect.Top - pageRect.Bottom - _CropTop)).ToString();
                            frmListBoxProp.FieldWidth = fieldWidth;
                            frmListBoxProp.FieldHeight = fieldHeight;
                            frmListBoxProp.ShowProperties = true;

                            frmListBoxProp.DesignerMode = false;

                            // The font values come from the helper call made before the position
                            // search.
                            frmListBoxProp.FontName = strTxtFldFontName;
                            frmListBoxProp.FontSize = intTxtFldFontSize;
                            frmListBoxProp.FontStyle = strTxtFldFontStyle;
                            frmListBoxProp.FontColor = strTxtFldFontColor;
                            
                            // The preselected row is found by matching the default value against
                            // export values, not display texts. When nothing matches,
                            // SelectedItemIndex is left unset.
                            if (defValue != null)
                            {

                                for (int i = 0; i < strExportItems.Length; i++)
                                {
                                    if (strExportItems[i] == defValue.ToUnicodeString())
                                    {
                                        frmListBoxProp.SelectedItemIndex = i;
                                        break;
                                    }
                                }
                            }
                            // ShowDialog runs after every property is set, including any
                            // preselected index, and its result is not read.
                            frmListBoxProp.ShowDialog();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading the list, its options or its position ends here in the
                // shared error message box.
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    #endregion
}
