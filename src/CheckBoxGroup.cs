/*
 * Dialog that places a new check box next to a previous one, plus a nested struct of boolean
 * option flags inside PDFSigner. The caller passes the previous box's position and size as strings
 * through FieldXPosition, FieldYPosition, FieldWidth and FieldHeight, and the page size through
 * PageWidth and PageHeight, then shows the dialog. On load the dialog sets its localized texts,
 * selects the first direction and fills in a default distance taken from the registry grid size.
 * On OK it checks the inputs, moves either X or Y by the previous size plus the distance and
 * checks the result against the page. It then stores the export value and the default-checked flag
 * for the caller to read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Resources;
using ceTe.DynamicPDF.Rasterizer;

using System.Management;
using System.Runtime.InteropServices.ComTypes;

using System.Security.Principal;
using System.Xml.Serialization;

using SigUtil;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Plain value type whose fields are all flags named after toolbar items, menu items and
        /// actions; a default instance has every flag false.
        /// </summary>
        public struct SecureOptions
        {
            public bool HToolSign;
            public bool HToolSave;
            public bool VToolSignatureFields;
            public bool HToolFirstPage;
            public bool HToolPreviousPage;
            public bool HToolNextPage;
            public bool HToolLastPage;
            public bool HToolZoomOut;
            public bool HToolZoomIn;
            public bool HToolcmbNavigation;
            public bool HToolcmbZoom;
            public bool HToolComments;
            public bool HToolStamp;
            public bool HToolTextAnnotation;
            public bool HToolPencil;
            public bool HToolErase;
            public bool HToollblPageNo;
            public bool VToolAttachments;
            public bool VToolPrint;
            public bool MnuFileSave;
            public bool MnuFileSaveAs;
            public bool MnuFilePrint;
            public bool MnuFileClose;
            public bool MnuFileCertPfxPath;
            public bool MnuToolsExtractPages;
            public bool MnuToolsInsertPages;
            public bool MnuToolsDeletePages;
            public bool MnuToolsReplacePages;
            public bool MnuFileSecureDoc;
            public bool AttachButton;
            public bool DeleteButton;
            public bool Signing;
            public bool MnuFileRecentFile;
            public bool MnuFileOpen;
            public bool MnuToolsPreferences;
            public bool EditFormFields;
            public bool MnuFilePrintPreview;
            public bool VToolPrintPreview;

            public bool HToolDeleteSickyComment;
            public bool EnableDelete;

            public bool MnuSendAsAttachment;
        }
    }

    public class CheckBoxGroup : Form
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.GroupBox gbCheckBoxPosition;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.TextBox txtExportValue;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label lblExportValue;
    private System.Windows.Forms.Label lblPixels;
    private System.Windows.Forms.TextBox txtDistance;
    private System.Windows.Forms.Label lblDistance;
    private System.Windows.Forms.Label lblDirection;
    private System.Windows.Forms.Label lblCheckBoxPosition;
    private System.Windows.Forms.CheckBox chkDefault;
    private System.Windows.Forms.ComboBox cmbDirection;
    /// <summary>
    /// Position and size are kept as text and parsed with float.Parse only when OK is clicked, so
    /// unset or non-numeric values fail at that point rather than when assigned.
    /// </summary>
    private string _xPos;
    private string _yPos;
    private string _width;
    private string _height;
    /// <summary>
    /// Page size defaults to 0 when never set, and is read only by the bound checks for the Right
    /// and Below directions.
    /// </summary>
    private float _fPageHeight;
    private float _fPageWidth;
    private bool _checkbyDefault;

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Windows Designer Generated Code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckBoxGroup));
        this.gbCheckBoxPosition = new System.Windows.Forms.GroupBox();
        this.chkDefault = new System.Windows.Forms.CheckBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.txtExportValue = new System.Windows.Forms.TextBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.lblExportValue = new System.Windows.Forms.Label();
        this.lblPixels = new System.Windows.Forms.Label();
        this.txtDistance = new System.Windows.Forms.TextBox();
        this.lblDistance = new System.Windows.Forms.Label();
        this.cmbDirection = new System.Windows.Forms.ComboBox();
        this.lblDirection = new System.Windows.Forms.Label();
        this.lblCheckBoxPosition = new System.Windows.Forms.Label();
        this.gbCheckBoxPosition.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbCheckBoxPosition
        // 
        this.gbCheckBoxPosition.Controls.Add(this.chkDefault);
        this.gbCheckBoxPosition.Controls.Add(this.btnCancel);
        this.gbCheckBoxPosition.Controls.Add(this.txtExportValue);
        this.gbCheckBoxPosition.Controls.Add(this.btnOK);
        this.gbCheckBoxPosition.Controls.Add(this.lblExportValue);
        this.gbCheckBoxPosition.Controls.Add(this.lblPixels);
        this.gbCheckBoxPosition.Controls.Add(this.txtDistance);
        this.gbCheckBoxPosition.Controls.Add(this.lblDistance);
        this.gbCheckBoxPosition.Controls.Add(this.cmbDirection);
        this.gbCheckBoxPosition.Controls.Add(this.lblDirection);
        this.gbCheckBoxPosition.Controls.Add(this.lblCheckBoxPosition);
        this.gbCheckBoxPosition.Location = new System.Drawing.Point(4, -4);
        this.gbCheckBoxPosition.Name = "gbCheckBoxPosition";
        this.gbCheckBoxPosition.Size = new System.Drawing.Size(382, 190);
        this.gbCheckBoxPosition.TabIndex = 0;
        this.gbCheckBoxPosition.TabStop = false;
        // 
        // chkDefault
        // 
        this.chkDefault.AutoSize = true;
        this.chkDefault.Location = new System.Drawing.Point(8, 125);
        this.chkDefault.Name = "chkDefault";
        this.chkDefault.Size = new System.Drawing.Size(119, 17);
        this.chkDefault.TabIndex = 4;
        this.chkDefault.Text = "Checked by default";
        this.chkDefault.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(275, 156);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(101, 28);
        this.btnCancel.TabIndex = 6;
        this.btnCancel.Text = "&Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // txtExportValue
        // 
        this.txtExportValue.Location = new System.Drawing.Point(86, 88);
        this.txtExportValue.Name = "txtExportValue";
        this.txtExportValue.Size = new System.Drawing.Size(228, 21);
        this.txtExportValue.TabIndex = 3;
        this.txtExportValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExportValue_KeyPress);
        // 
        // btnOK
        // 
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(152, 156);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(101, 28);
        this.btnOK.TabIndex = 5;
        this.btnOK.Text = "&OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // lblExportValue
        // 
        this.lblExportValue.AutoSize = true;
        this.lblExportValue.Location = new System.Drawing.Point(8, 92);
        this.lblExportValue.Name = "lblExportValue";
        this.lblExportValue.Size = new System.Drawing.Size(78, 13);
        this.lblExportValue.TabIndex = 17;
        this.lblExportValue.Text = "Export Value*:";
        // 
        // lblPixels
        // 
        this.lblPixels.AutoSize = true;
        this.lblPixels.Location = new System.Drawing.Point(321, 61);
        this.lblPixels.Name = "lblPixels";
        this.lblPixels.Size = new System.Drawing.Size(34, 13);
        this.lblPixels.TabIndex = 16;
        this.lblPixels.Text = "Pixels";
        // 
        // txtDistance
        // 
        this.txtDistance.Location = new System.Drawing.Point(251, 57);
        this.txtDistance.Name = "txtDistance";
        this.txtDistance.Size = new System.Drawing.Size(64, 21);
        this.txtDistance.TabIndex = 2;
        this.txtDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDistance_KeyPress);
        // 
        // lblDistance
        // 
        this.lblDistance.AutoSize = true;
        this.lblDistance.Location = new System.Drawing.Point(8, 61);
        this.lblDistance.Name = "lblDistance";
        this.lblDistance.Size = new System.Drawing.Size(236, 13);
        this.lblDistance.TabIndex = 14;
        this.lblDistance.Text = "Distance from the previous Check box selected:";
        // 
        // cmbDirection
        // 
        this.cmbDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbDirection.FormattingEnabled = true;
        this.cmbDirection.Items.AddRange(new object[] {
            "Below",
            "Right",
            "Above ",
            "Left"});
        this.cmbDirection.Location = new System.Drawing.Point(66, 31);
        this.cmbDirection.Name = "cmbDirection";
        this.cmbDirection.Size = new System.Drawing.Size(65, 21);
        this.cmbDirection.TabIndex = 1;
        // 
        // lblDirection
        // 
        this.lblDirection.AutoSize = true;
        this.lblDirection.Location = new System.Drawing.Point(8, 34);
        this.lblDirection.Name = "lblDirection";
        this.lblDirection.Size = new System.Drawing.Size(53, 13);
        this.lblDirection.TabIndex = 11;
        this.lblDirection.Text = "Direction:";
        // 
        // lblCheckBoxPosition
        // 
        this.lblCheckBoxPosition.AutoSize = true;
        this.lblCheckBoxPosition.Location = new System.Drawing.Point(8, 10);
        this.lblCheckBoxPosition.Name = "lblCheckBoxPosition";
        this.lblCheckBoxPosition.Size = new System.Drawing.Size(265, 13);
        this.lblCheckBoxPosition.TabIndex = 9;
        this.lblCheckBoxPosition.Text = "Check box position with respect to previous selection.";
        // 
        // CheckBoxGroup
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(395, 191);
        this.Controls.Add(this.gbCheckBoxPosition);
        this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "CheckBoxGroup";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "New Check Box Details";
        this.Load += new System.EventHandler(this.frmCheckBoxGroup_Load);
        this.gbCheckBoxPosition.ResumeLayout(false);
        this.gbCheckBoxPosition.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion

    #region Member Variables
    /// <summary>
    /// Starts empty, so ExportValue stays empty unless an OK click gets through every check.
    /// </summary>
    private string _exportValue = string.Empty;
    #endregion

    public CheckBoxGroup()
    {
        InitializeComponent();
    }

    #region Public Properties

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
    /// Write-only; the value is used only by the right-edge check in btnOK_Click.
    /// </summary>
    public float PageWidth
    {
        set { _fPageWidth = value; }
    }

    public float PageHeight
    {
        set { _fPageHeight = value; }
    }

    /// <summary>
    /// Read-only for callers; it is assigned only at the end of a successful OK click.
    /// </summary>
    public string ExportValue
    {
        get { return _exportValue; }
    }

    public bool CheckByDefault
    {
        get { return _checkbyDefault; }
        set { _checkbyDefault = value; }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// btnOK carries DialogResult.OK, so the form closes as soon as this handler returns; each
    /// failed check sets DialogResult to None so the dialog stays open for correction.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        try
        {
            string strExportValue = string.Empty;

            // A blank distance is refused before any parsing, so the user gets a message here
            // instead of the generic error from the catch block.
            if (txtDistance.Text.Trim() == string.Empty)
            {
                MessageBox.Show(ResourceSigner.CheckBoxGroup_MSG_Distance_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtDistance.Clear();
                txtDistance.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // Export values longer than 30 characters after trimming are refused, and the caret is
            // placed at the end of the text for editing.
            if (txtExportValue.Text.Trim().Length > 30)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_CheckExport, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtExportValue.Select(txtExportValue.Text.Length, 0);
                txtExportValue.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // An empty export value is allowed only after confirmation; Cancel in the confirmation
            // dialog returns to editing, and any other result falls through to the default value
            // below.
            if (txtExportValue.Text.Trim() == string.Empty)
            {
                frmMessageBox obj = new frmMessageBox();
                obj.mMessage = ResourceSigner.CheckBoxGroup_MSG_ExportValue_Empty;
                obj.mContinue = ResourceSigner.Common_AltOk;
                obj.mCancel = ResourceSigner.Common_AltCancel;
                DialogResult dr = DialogResult.None;
                dr = obj.ShowDialog();
                if (dr == DialogResult.Cancel)
                {
                    txtExportValue.Select(txtExportValue.Text.Length, 0);
                    txtExportValue.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // PDF uses the name Off for a check box's unchecked appearance state, so it cannot
            // also be used as the checked export value.
            if (txtExportValue.Text.Trim() == "Off")
            {
                MessageBox.Show(ResourceSigner.Common_MSG_EportValue_Invalid, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtExportValue.Select(txtExportValue.Text.Length, 0);
                txtExportValue.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // Only a text box that is truly empty gets the default export value Yes; otherwise the
            // trimmed text is used.
            if (txtExportValue.Text == string.Empty)
            {
                strExportValue = "Yes";
            }
            else
            {
                strExportValue = txtExportValue.Text.Trim();
            }

            // The direction indexes follow the item order set in SetCultureInfoControls. Index 3
            // moves left by the width plus the distance: x=100, width=20, distance=10 gives 70.
            // Any result below 1 is refused.
            if (cmbDirection.SelectedIndex == 3)
            {
                float temp = float.Parse(_xPos) - (float.Parse(txtDistance.Text) + float.Parse(_width));
                if (temp < 1)
                {
                    MessageBox.Show(ResourceSigner.CheckBox_MSG_Coordinates, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.None;
                    return;
                }
                _xPos = temp.ToString();
            }
            else
            {
                // Index 2 lowers Y by the height plus the distance: y=200, height=15, distance=10
                // gives 175. A result below 1 is refused and Y is left unchanged.
                if (cmbDirection.SelectedIndex == 2)
                {

                    float ftemp = float.Parse(_yPos) - float.Parse(_height) - float.Parse(txtDistance.Text);
                    if (ftemp < 1)
                    {
                        MessageBox.Show(ResourceSigner.CheckBox_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        DialogResult = DialogResult.None;
                        return;
                    }

                    _yPos = (float.Parse(_yPos) - float.Parse(_height) - float.Parse(txtDistance.Text.Trim())).ToString();
                }
                else if (cmbDirection.SelectedIndex == 1)
                {
                    // The new X is x+width+distance, and the check adds one more width so that the
                    // new box's far edge must fit. For example, x=100, width=20 and distance=10
                    // give X 130 and an edge of 150, which must not exceed PageWidth.
                    float boundryCheckPoint = float.Parse(_xPos) + float.Parse(_width) + float.Parse(txtDistance.Text.Trim()) + float.Parse(_width);
                    if (boundryCheckPoint > _fPageWidth)
                    {
                        MessageBox.Show(ResourceSigner.CheckBox_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        DialogResult = DialogResult.None;
                        return;
                    }
                    _xPos = (float.Parse(_xPos) + float.Parse(_width) + float.Parse(txtDistance.Text.Trim())).ToString();
                }
                else if (cmbDirection.SelectedIndex == 0)
                {
                    // Same rule on the vertical axis: the new Y is y+height+distance, and the new
                    // box's far edge, one more height beyond that, must not exceed PageHeight.
                    float boundryCheckPoint = float.Parse(_yPos) + float.Parse(_height) + float.Parse(txtDistance.Text.Trim()) + float.Parse(_height);
                    if (boundryCheckPoint > _fPageHeight)
                    {
                        MessageBox.Show(ResourceSigner.CheckBox_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        DialogResult = DialogResult.None;
                        return;
                    }
                    _yPos = (float.Parse(_yPos) + float.Parse(_height) + float.Parse(txtDistance.Text.Trim())).ToString();
                }
            }

            // This point is reached only when every check above passed, so the stored values
            // always go with an updated position.
            _exportValue = strExportValue;
            if (chkDefault.Checked)
            {
                CheckByDefault = true;
            }
            else
            {
                CheckByDefault = false;
            }

        }
        catch (Exception ex)
        {
            // Parse failures, such as unset position strings or a distance that is not a number,
            // end here; the message is shown and the dialog stays open.
            MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = DialogResult.None;
        }
    }

    /// <summary>
    /// SetCultureInfoControls clears and refills the direction list, so SelectedIndex must be set
    /// after it or the selection would be lost.
    /// </summary>
    private void frmCheckBoxGroup_Load(object sender, EventArgs e)
    {
        SetCultureInfoControls();
        cmbDirection.SelectedIndex = 0;
        // The default distance is twice the configured grid size; see GetGridSize.
        txtDistance.Text = GetGridSize().ToString();
    }

    /// <summary>
    /// Replaces the designer texts with resource strings. The four direction items must stay in
    /// this order because btnOK_Click acts on indexes 0 to 3.
    /// </summary>
    private void SetCultureInfoControls()
    {
        chkDefault.Text = ResourceSigner.Common_ChkDefault;
        btnCancel.Text = ResourceSigner.Common_AltCancel;
        btnOK.Text = ResourceSigner.Common_AltOk;
        lblExportValue.Text = ResourceSigner.Common_ExportValue + "*:";
        lblPixels.Text = ResourceSigner.CheckboxGroup_Pixels;
        lblDistance.Text = ResourceSigner.CheckboxGroup_Distance + ":";
        lblDirection.Text = ResourceSigner.CheckboxGroup_Direction + ":";
        lblCheckBoxPosition.Text = ResourceSigner.CheckboxGroup_Position;
        cmbDirection.Items.Clear();
        cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item0);
        cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item1);
        cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item2);
        cmbDirection.Items.Add(ResourceSigner.Common_Direction_Item3);
        this.Text = ResourceSigner.CheckboxGroup_Title;
    }

    /// <summary>
    /// Drops every typed character that is not a letter, digit or control key, so spaces and
    /// punctuation never reach the export value through typing.
    /// </summary>
    private void txtExportValue_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (!Char.IsLetterOrDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
        { 
            e.Handled = true; 
        }
    }

    /// <summary>
    /// Control keys such as Backspace always pass. Other keys must be a digit or a dot.
    /// </summary>
    private void txtDistance_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (Char.IsControl(e.KeyChar))
        {
            return;
        }
        if ((!Char.IsDigit(e.KeyChar)) && (e.KeyChar != '.'))
        {
            e.Handled = true;
        }

        // The decimal limit looks at the whole current text, not at the caret position. Once
        // "12.50" is entered, any further non-control key is refused, wherever the caret is.
        string text = txtDistance.Text;
        if (text.IndexOf(".") != -1)
        {
            string decimals = text.Substring(text.IndexOf(".") + 1);
            if (decimals.Length >= 2)
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Reads the settings dictionary through UpdateRegistry and doubles the integer stored under
    /// "Grid Size", so 5 becomes 10. A missing key or a non-integer value throws here, inside the
    /// Load handler.
    /// </summary>
    private int GetGridSize()
    {
        UpdateRegistry updReg = new UpdateRegistry();
        Dictionary<string, object> htable = updReg.GetRegistryValues();
        return 2 * int.Parse(htable["Grid Size"].ToString());
    }
#endregion
}
}
