/*
 * Edits the properties of a combo-box form field in a PDF: its name, tooltip, list items,
 * custom-text option, position, size and font. The caller sets the write-only properties before
 * showing the dialog, and the Load handler fills the controls from them. When ShowProperties is
 * true, an existing field is shown with its content controls disabled; when false, the PDF is
 * opened with iTextSharp to read the page size and signatures and to propose an unused name. In
 * designer mode, OK validates the entries and stores them in the backing fields, which the caller
 * reads back through the getters. The PdfReader opened for a new field is used for name checks and
 * is closed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.ComponentModel;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;
using SignTool;

namespace SignTool
{
    public class frmComboBoxProp : Form
    {
        #region Data Members

        private IContainer components;
        private TabControl tabProp;
        private TabPage tabPropGeneral;
        private TextBox txtTooltip;
        private Label lblTooltip;
        private TextBox txtName;
        private Label lblName;
        private TabPage tabPropOptions;
        private Label lblItemList;
        private CheckBox chkEnterText;
        private Button btnOK;
        private Label lblItem;
        private ListBox lstItems;
        private TextBox txtItem;
        private Button btnItemAdd;
        private Button btnDown;
        private Button btnUp;
        private Button btnItemDelete;
        private TabPage tabLocation;
        private Label lblXPosition;
        private TextBox txtXPosition;
        private Label lblYPosition;
        private TextBox txtYPosition;
        private Label lblWidth;
        private TextBox txtWidth;
        private Label lblHeight;
        private TextBox txtHeight;
        private Button btnCancel;
        private TabPage tabFont;
        private TextBox txtFontSize;
        private TextBox txtFontName;
        private Label lblfontclr;
        private TextBox txtColor;
        private Button btnColor;
        private ComboBox cmbFontSize;
        private ComboBox cmbFontStyle;
        private Label lblFontStyle;
        private ComboBox cmbFontType;
        private Label lblFontSize;
        private Label lblFont;

        /// <summary>
        /// Path of the PDF that Load opens with PdfReader, only when a new field is being created.
        /// </summary>
        private string _pdfName;
        /// <summary>
        /// Password given to PdfReader as ASCII bytes, only when _secureWithOwnerPassword is true.
        /// </summary>
        private string _ownerPassword;
        private string _cmbBoxName;
        private string _toolTip;
        private string _fieldName;
        private string _fontName;
        private string _fontsyle;
        /// <summary>
        /// Set through SecureWithOpenPassword; it decides whether Load passes _ownerPassword when
        /// it opens the PDF.
        /// </summary>
        private bool _secureWithOwnerPassword;
        private bool _enterText;
        /// <summary>
        /// Chooses between the two Load paths: true shows an existing field with its content
        /// read-only, false prepares a new field and opens the PDF.
        /// </summary>
        private bool _showProperties;
        /// <summary>
        /// btnOK_Click validates and stores values only when this is true. For an existing field in
        /// an unsigned, unsecured document, it also decides whether the location boxes can be
        /// edited.
        /// </summary>
        private bool _designerMode;
        /// <summary>
        /// Set by the caller for an existing field. For a new field, Load overwrites it with
        /// whether the PDF already holds any signature.
        /// </summary>
        private bool _signedDoc;
        /// <summary>
        /// Consulted only for a secured document; when true, the location boxes stay editable.
        /// </summary>
        private bool _anyExceptExtractPages;
        private bool _securedDoc;
        /// <summary>
        /// Index into _cmbBoxItems. It is restored into the list box on Load and taken from the
        /// list box on OK, where -1 means no item is selected.
        /// </summary>
        private int _selItemIndex;
        private int _fontSize;        
        private string[] _cmbBoxItems;
        /// <summary>
        /// Opened only on the new-field path of Load. CheckFieldExists reads it and FormClosing
        /// closes it.
        /// </summary>
        private PdfReader _reader;
        private Boolean _locked;
        /// <summary>
        /// The four location values are kept as strings. Load calls float.Parse on each of them, so
        /// the caller must set all four to parsable numbers before showing the form.
        /// </summary>
        private string _xPos;
        private string _yPos;
        private string _width;
        private string _height = string.Empty;
        /// <summary>
        /// Upper bounds for the position checks in btnOK_Click. They come from the caller, or from
        /// the page itself when a new field is created.
        /// </summary>
        private float _pageHeight; 
        private float _pageWidth;
        /// <summary>
        /// Page whose size GetPageSizeWithRotation reads. iTextSharp numbers pages from 1.
        /// </summary>
        private int _pageNo; 

        #endregion

        #region Methods

        /// <summary>
        /// Standard designer disposal: it releases the component container only when called from
        /// Dispose() rather than from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComboBoxProp));
            this.tabProp = new System.Windows.Forms.TabControl();
            this.tabPropGeneral = new System.Windows.Forms.TabPage();
            this.txtTooltip = new System.Windows.Forms.TextBox();
            this.lblTooltip = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tabPropOptions = new System.Windows.Forms.TabPage();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnItemDelete = new System.Windows.Forms.Button();
            this.btnItemAdd = new System.Windows.Forms.Button();
            this.txtItem = new System.Windows.Forms.TextBox();
            this.lblItem = new System.Windows.Forms.Label();
            this.lstItems = new System.Windows.Forms.ListBox();
            this.chkEnterText = new System.Windows.Forms.CheckBox();
            this.lblItemList = new System.Windows.Forms.Label();
            this.tabLocation = new System.Windows.Forms.TabPage();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtYPosition = new System.Windows.Forms.TextBox();
            this.lblYPosition = new System.Windows.Forms.Label();
            this.txtXPosition = new System.Windows.Forms.TextBox();
            this.lblXPosition = new System.Windows.Forms.Label();
            this.tabFont = new System.Windows.Forms.TabPage();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtFontSize = new System.Windows.Forms.TextBox();
            this.txtFontName = new System.Windows.Forms.TextBox();
            this.lblfontclr = new System.Windows.Forms.Label();
            this.txtColor = new System.Windows.Forms.TextBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.cmbFontSize = new System.Windows.Forms.ComboBox();
            this.cmbFontStyle = new System.Windows.Forms.ComboBox();
            this.lblFontStyle = new System.Windows.Forms.Label();
            this.cmbFontType = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.tabProp.SuspendLayout();
            this.tabPropGeneral.SuspendLayout();
            this.tabPropOptions.SuspendLayout();
            this.tabLocation.SuspendLayout();
            this.tabFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProp
            // 
            this.tabProp.Controls.Add(this.tabPropGeneral);
            this.tabProp.Controls.Add(this.tabPropOptions);
            this.tabProp.Controls.Add(this.tabLocation);
            this.tabProp.Controls.Add(this.tabFont);
            this.tabProp.Location = new System.Drawing.Point(15, 13);
            this.tabProp.Name = "tabProp";
            this.tabProp.SelectedIndex = 0;
            this.tabProp.Size = new System.Drawing.Size(378, 211);
            this.tabProp.TabIndex = 0;
            // 
            // tabPropGeneral
            // 
            this.tabPropGeneral.Controls.Add(this.txtTooltip);
            this.tabPropGeneral.Controls.Add(this.lblTooltip);
            this.tabPropGeneral.Controls.Add(this.txtName);
            this.tabPropGeneral.Controls.Add(this.lblName);
            this.tabPropGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPropGeneral.Name = "tabPropGeneral";
            this.tabPropGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPropGeneral.Size = new System.Drawing.Size(370, 185);
            this.tabPropGeneral.TabIndex = 0;
            this.tabPropGeneral.Text = "General";
            this.tabPropGeneral.UseVisualStyleBackColor = true;
            // 
            // txtTooltip
            // 
            this.txtTooltip.Location = new System.Drawing.Point(59, 59);
            this.txtTooltip.Name = "txtTooltip";
            this.txtTooltip.Size = new System.Drawing.Size(270, 21);
            this.txtTooltip.TabIndex = 2;
            // 
            // lblTooltip
            // 
            this.lblTooltip.AutoSize = true;
            this.lblTooltip.Location = new System.Drawing.Point(10, 62);
            this.lblTooltip.Name = "lblTooltip";
            this.lblTooltip.Size = new System.Drawing.Size(43, 13);
            this.lblTooltip.TabIndex = 2;
            this.lblTooltip.Text = "Tooltip:";
            this.lblTooltip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(59, 29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(270, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(11, 29);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(44, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name*:";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPropOptions
            // 
            this.tabPropOptions.Controls.Add(this.btnDown);
            this.tabPropOptions.Controls.Add(this.btnUp);
            this.tabPropOptions.Controls.Add(this.btnItemDelete);
            this.tabPropOptions.Controls.Add(this.btnItemAdd);
            this.tabPropOptions.Controls.Add(this.txtItem);
            this.tabPropOptions.Controls.Add(this.lblItem);
            this.tabPropOptions.Controls.Add(this.lstItems);
            this.tabPropOptions.Controls.Add(this.chkEnterText);
            this.tabPropOptions.Controls.Add(this.lblItemList);
            this.tabPropOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPropOptions.Name = "tabPropOptions";
            this.tabPropOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPropOptions.Size = new System.Drawing.Size(370, 185);
            this.tabPropOptions.TabIndex = 1;
            this.tabPropOptions.Text = "Options";
            this.tabPropOptions.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Location = new System.Drawing.Point(284, 112);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(60, 22);
            this.btnDown.TabIndex = 10;
            this.btnDown.Text = "Do&wn";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Location = new System.Drawing.Point(284, 82);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(60, 22);
            this.btnUp.TabIndex = 9;
            this.btnUp.Text = "&Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnItemDelete
            // 
            this.btnItemDelete.Enabled = false;
            this.btnItemDelete.Location = new System.Drawing.Point(284, 53);
            this.btnItemDelete.Name = "btnItemDelete";
            this.btnItemDelete.Size = new System.Drawing.Size(60, 22);
            this.btnItemDelete.TabIndex = 8;
            this.btnItemDelete.Text = "&Delete";
            this.btnItemDelete.UseVisualStyleBackColor = true;
            this.btnItemDelete.Click += new System.EventHandler(this.btnItemDelete_Click);
            // 
            // btnItemAdd
            // 
            this.btnItemAdd.Location = new System.Drawing.Point(284, 18);
            this.btnItemAdd.Name = "btnItemAdd";
            this.btnItemAdd.Size = new System.Drawing.Size(60, 22);
            this.btnItemAdd.TabIndex = 6;
            this.btnItemAdd.Text = "&Add";
            this.btnItemAdd.UseVisualStyleBackColor = true;
            this.btnItemAdd.Click += new System.EventHandler(this.btnItemAdd_Click);
            // 
            // txtItem
            // 
            this.txtItem.Location = new System.Drawing.Point(73, 19);
            this.txtItem.Name = "txtItem";
            this.txtItem.Size = new System.Drawing.Size(205, 21);
            this.txtItem.TabIndex = 5;
            this.txtItem.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtItem_KeyUp);
            // 
            // lblItem
            // 
            this.lblItem.AutoSize = true;
            this.lblItem.Location = new System.Drawing.Point(30, 22);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(33, 13);
            this.lblItem.TabIndex = 6;
            this.lblItem.Text = "Item:";
            this.lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lstItems
            // 
            this.lstItems.FormattingEnabled = true;
            this.lstItems.Location = new System.Drawing.Point(74, 53);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new System.Drawing.Size(205, 43);
            this.lstItems.TabIndex = 7;
            this.lstItems.SelectedIndexChanged += new System.EventHandler(this.lstItems_SelectedIndexChanged);
            // 
            // chkEnterText
            // 
            this.chkEnterText.AutoSize = true;
            this.chkEnterText.Location = new System.Drawing.Point(14, 163);
            this.chkEnterText.Name = "chkEnterText";
            this.chkEnterText.Size = new System.Drawing.Size(177, 17);
            this.chkEnterText.TabIndex = 11;
            this.chkEnterText.Text = "Allow user to enter custom text";
            this.chkEnterText.UseVisualStyleBackColor = true;
            // 
            // lblItemList
            // 
            this.lblItemList.AutoSize = true;
            this.lblItemList.Location = new System.Drawing.Point(11, 53);
            this.lblItemList.Name = "lblItemList";
            this.lblItemList.Size = new System.Drawing.Size(52, 13);
            this.lblItemList.TabIndex = 2;
            this.lblItemList.Text = "Item List:";
            this.lblItemList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabLocation
            // 
            this.tabLocation.Controls.Add(this.txtHeight);
            this.tabLocation.Controls.Add(this.lblHeight);
            this.tabLocation.Controls.Add(this.txtWidth);
            this.tabLocation.Controls.Add(this.lblWidth);
            this.tabLocation.Controls.Add(this.txtYPosition);
            this.tabLocation.Controls.Add(this.lblYPosition);
            this.tabLocation.Controls.Add(this.txtXPosition);
            this.tabLocation.Controls.Add(this.lblXPosition);
            this.tabLocation.Location = new System.Drawing.Point(4, 22);
            this.tabLocation.Name = "tabLocation";
            this.tabLocation.Padding = new System.Windows.Forms.Padding(3);
            this.tabLocation.Size = new System.Drawing.Size(370, 185);
            this.tabLocation.TabIndex = 2;
            this.tabLocation.Text = "Location";
            this.tabLocation.UseVisualStyleBackColor = true;
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(218, 84);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(44, 21);
            this.txtHeight.TabIndex = 8;
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(173, 87);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(42, 13);
            this.lblHeight.TabIndex = 20;
            this.lblHeight.Text = "Height:";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(218, 44);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(44, 21);
            this.txtWidth.TabIndex = 7;
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(173, 47);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(39, 13);
            this.lblWidth.TabIndex = 16;
            this.lblWidth.Text = "Width:";
            // 
            // txtYPosition
            // 
            this.txtYPosition.Location = new System.Drawing.Point(97, 84);
            this.txtYPosition.Name = "txtYPosition";
            this.txtYPosition.Size = new System.Drawing.Size(44, 21);
            this.txtYPosition.TabIndex = 6;
            this.txtYPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblYPosition
            // 
            this.lblYPosition.AutoSize = true;
            this.lblYPosition.Location = new System.Drawing.Point(33, 87);
            this.lblYPosition.Name = "lblYPosition";
            this.lblYPosition.Size = new System.Drawing.Size(58, 13);
            this.lblYPosition.TabIndex = 14;
            this.lblYPosition.Text = "Y-Position:";
            // 
            // txtXPosition
            // 
            this.txtXPosition.Location = new System.Drawing.Point(97, 44);
            this.txtXPosition.Name = "txtXPosition";
            this.txtXPosition.Size = new System.Drawing.Size(44, 21);
            this.txtXPosition.TabIndex = 5;
            this.txtXPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblXPosition
            // 
            this.lblXPosition.AutoSize = true;
            this.lblXPosition.Location = new System.Drawing.Point(33, 47);
            this.lblXPosition.Name = "lblXPosition";
            this.lblXPosition.Size = new System.Drawing.Size(58, 13);
            this.lblXPosition.TabIndex = 11;
            this.lblXPosition.Text = "X-Position:";
            // 
            // tabFont
            // 
            this.tabFont.Controls.Add(this.txtFontSize);
            this.tabFont.Controls.Add(this.txtFontName);
            this.tabFont.Controls.Add(this.lblfontclr);
            this.tabFont.Controls.Add(this.txtColor);
            this.tabFont.Controls.Add(this.btnColor);
            this.tabFont.Controls.Add(this.cmbFontSize);
            this.tabFont.Controls.Add(this.cmbFontStyle);
            this.tabFont.Controls.Add(this.lblFontStyle);
            this.tabFont.Controls.Add(this.cmbFontType);
            this.tabFont.Controls.Add(this.lblFontSize);
            this.tabFont.Controls.Add(this.lblFont);
            this.tabFont.Location = new System.Drawing.Point(4, 22);
            this.tabFont.Name = "tabFont";
            this.tabFont.Padding = new System.Windows.Forms.Padding(3);
            this.tabFont.Size = new System.Drawing.Size(370, 185);
            this.tabFont.TabIndex = 3;
            this.tabFont.Text = "Font";
            this.tabFont.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(164, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(101, 28);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(292, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(101, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtFontSize
            // 
            this.txtFontSize.Location = new System.Drawing.Point(256, 40);
            this.txtFontSize.Name = "txtFontSize";
            this.txtFontSize.Size = new System.Drawing.Size(48, 21);
            this.txtFontSize.TabIndex = 29;
            this.txtFontSize.Visible = false;
            // 
            // txtFontName
            // 
            this.txtFontName.Enabled = false;
            this.txtFontName.Location = new System.Drawing.Point(6, 40);
            this.txtFontName.Name = "txtFontName";
            this.txtFontName.Size = new System.Drawing.Size(100, 21);
            this.txtFontName.TabIndex = 21;
            this.txtFontName.Visible = false;
            // 
            // lblfontclr
            // 
            this.lblfontclr.AutoSize = true;
            this.lblfontclr.Location = new System.Drawing.Point(6, 85);
            this.lblfontclr.Name = "lblfontclr";
            this.lblfontclr.Size = new System.Drawing.Size(61, 13);
            this.lblfontclr.TabIndex = 28;
            this.lblfontclr.Text = "Font Color:";
            // 
            // txtColor
            // 
            this.txtColor.Location = new System.Drawing.Point(73, 82);
            this.txtColor.Name = "txtColor";
            this.txtColor.ReadOnly = true;
            this.txtColor.Size = new System.Drawing.Size(47, 21);
            this.txtColor.TabIndex = 20;
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(126, 83);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(49, 20);
            this.btnColor.TabIndex = 22;
            this.btnColor.Text = "Color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSize.FormattingEnabled = true;
            this.cmbFontSize.Location = new System.Drawing.Point(256, 40);
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.Size = new System.Drawing.Size(48, 21);
            this.cmbFontSize.TabIndex = 27;
            // 
            // cmbFontStyle
            // 
            this.cmbFontStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontStyle.FormattingEnabled = true;
            this.cmbFontStyle.Location = new System.Drawing.Point(137, 40);
            this.cmbFontStyle.Name = "cmbFontStyle";
            this.cmbFontStyle.Size = new System.Drawing.Size(100, 21);
            this.cmbFontStyle.TabIndex = 26;
            // 
            // lblFontStyle
            // 
            this.lblFontStyle.AutoSize = true;
            this.lblFontStyle.Location = new System.Drawing.Point(152, 21);
            this.lblFontStyle.Name = "lblFontStyle";
            this.lblFontStyle.Size = new System.Drawing.Size(56, 13);
            this.lblFontStyle.TabIndex = 25;
            this.lblFontStyle.Text = "Font Style";
            // 
            // cmbFontType
            // 
            this.cmbFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontType.FormattingEnabled = true;
            this.cmbFontType.Location = new System.Drawing.Point(6, 40);
            this.cmbFontType.Name = "cmbFontType";
            this.cmbFontType.Size = new System.Drawing.Size(114, 21);
            this.cmbFontType.TabIndex = 24;
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new System.Drawing.Point(253, 22);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(51, 13);
            this.lblFontSize.TabIndex = 23;
            this.lblFontSize.Text = "Font Size";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFont.Location = new System.Drawing.Point(31, 24);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(59, 13);
            this.lblFont.TabIndex = 19;
            this.lblFont.Text = "Font Name";
            // 
            // frmComboBoxProp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(405, 270);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabProp);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;            
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComboBoxProp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Combo Box Properties";
            this.Load += new System.EventHandler(this.frmComboBoxProp_Load);
            this.Activated += new System.EventHandler(this.frmComboBoxProp_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmComboBoxProp_FormClosing);
            this.tabProp.ResumeLayout(false);
            this.tabPropGeneral.ResumeLayout(false);
            this.tabPropGeneral.PerformLayout();
            this.tabPropOptions.ResumeLayout(false);
            this.tabPropOptions.PerformLayout();
            this.tabLocation.ResumeLayout(false);
            this.tabLocation.PerformLayout();
            this.tabFont.ResumeLayout(false);
            this.tabFont.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; it must be set before the form is shown to create a new field, because Load
        /// opens this file.
        /// </summary>
        public string PDFFileName
        {
            set
            {
                _pdfName = value;
            }
        }
        public int PageNo
        {
            set
            {
                _pageNo = value;
            }
        }

        /// <summary>
        /// Write-only; used only when SecureWithOpenPassword is true.
        /// </summary>
        public string ownerpassword
        {
            set
            {
                _ownerPassword = value;
            }
        }

        /// <summary>
        /// Despite its name, this stores into _secureWithOwnerPassword, which makes Load open the
        /// PDF with the owner password.
        /// </summary>
        public bool SecureWithOpenPassword
        {
            set
            {
                _secureWithOwnerPassword = value;
            }
        }

        /// <summary>
        /// Read back by the caller after OK. For a new field it holds the trimmed name from
        /// txtName.
        /// </summary>
        public string ComboBoxName
        {
            get { return _cmbBoxName; }
            set { _cmbBoxName = value; }
        }

        public string tooltip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public bool EnterText
        {
            get { return _enterText; }
            set { _enterText = value; }
        }

        /// <summary>
        /// On OK for a new field it is replaced by a new array that copies the list box in its
        /// displayed order.
        /// </summary>
        public string[] ComboBoxItems
        {
            get { return _cmbBoxItems; }
            set { _cmbBoxItems = value; }
        }

        /// <summary>
        /// Read back after OK. It is -1 when no item in the list is selected.
        /// </summary>
        public int SelectedItemIndex
        {
            get { return _selItemIndex; }
            set { _selItemIndex = value; }
        }

        /// <summary>
        /// Must be set before the form loads, since Load branches on it once.
        /// </summary>
        public bool ShowProperties
        {
            set
            {
                _showProperties = value;
            }
        }

        /// <summary>
        /// Strings holding numbers. After a successful OK in designer mode they hold whole values,
        /// because the text boxes are rounded before they are stored.
        /// </summary>
        public string FieldXPosition
        {
            get
            {
                return _xPos;
            }
            set
            {
                _xPos = value;
            }
        }

        public string FieldYPosition
        {
            get
            {
                return _yPos;
            }
            set
            {
                _yPos = value;
            }
        }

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
        /// Used as the limit for the right edge and x position. For a new field, Load replaces it
        /// with the size read from the page.
        /// </summary>
        public float PageWidth
        {
            set
            {
                _pageWidth = value;
            }
        }

        public float PageHeight
        {
            set
            {
                _pageHeight = value;
            }
        }

        /// <summary>
        /// When true for an existing field, the location boxes are disabled whatever the document
        /// state.
        /// </summary>
        public bool FieldLocked
        {
            set
            {
                _locked = value;
            }
        }

        /// <summary>
        /// Without designer mode, OK performs no checks and stores nothing, and the dialog just
        /// closes with OK.
        /// </summary>
        public bool DesignerMode
        {
            set
            {
                _designerMode = value;
            }
        }

        public bool SignedDoc
        {
            set
            {
                _signedDoc = value;
            }
        }

        /// <summary>
        /// True means the current user is not the owner. The location boxes then stay editable only
        /// when AnyExceptExtractPage is also true.
        /// </summary>
        public bool Securedoc
        {
            set
            {
                _securedDoc = value;
            }
        }

        public bool AnyExceptExtractPage
        {
            set
            {
                _anyExceptExtractPages = value;
            }
        }

        /// <summary>
        /// Load shows the name in the combo when it is Helvetica, Courier or Times, and otherwise
        /// in the disabled text box. The value "Times-Roman" is turned into "Times" with a Regular
        /// style.
        /// </summary>
        public string FontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                _fontName = value;
            }
        }

        /// <summary>
        /// After OK it holds one of "Regular", "Bold", "Bold Italic" or "Italic". Load compares it
        /// in upper case, so "bold" also selects Bold.
        /// </summary>
        public string FontStyle
        {
            get
            {
                return _fontsyle;
            }
            set
            {
                _fontsyle = value;
            }
        }

        /// <summary>
        /// Six hex digits RRGGBB without '#', for example "FF0000" for red. Load adds the '#'
        /// before it calls ColorTranslator.FromHtml.
        /// </summary>
        string _fontColor = string.Empty;
        public string FontColor
        {
            get
            {
                return _fontColor;
            }
            set
            {
                _fontColor = value;
            }
        }

        /// <summary>
        /// Point size. Load can select only the even sizes 6 to 18 in the combo; other values
        /// appear in a disabled text box.
        /// </summary>
        public int FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// To initialize frmComboBoxProp
        /// </summary>
        public frmComboBoxProp()
        {
            //To initalize the components in design within this form
            InitializeComponent();
        }  

        #endregion

        #region Events Handlers

        /// <summary>
        /// To load initial settings to form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmComboBoxProp_Load(object sender, EventArgs e)
        {
            // Font families offered for the field. The first, Helvetica, is the default for a new
            // field.
            cmbFontType.Items.Add("Helvetica");
            cmbFontType.Items.Add("Courier");
            cmbFontType.Items.Add("Times");
            cmbFontType.SelectedIndex = 0;

            // The order of these four entries must match the string array in btnOK_Click, which
            // turns SelectedIndex back into a style name.
            cmbFontStyle.Items.Clear();
            cmbFontStyle.Items.Add(ResourceSigner.Preferences_FontStyle_Regular);
            cmbFontStyle.Items.Add(ResourceSigner.Preferences_FontStyle_Bold);
            cmbFontStyle.Items.Add(ResourceSigner.Preferences_FontStyle_BoldItalic);
            cmbFontStyle.Items.Add(ResourceSigner.Preferences_FontStyle_Italic);
            cmbFontStyle.SelectedIndex = 0;

            // Adds seven sizes starting at 6 and stepping by 2: 6, 8, 10, 12, 14, 16, 18.
            int size = 6;
            for (int indx = 0; indx < 7; indx++)
            {
                cmbFontSize.Items.Insert(indx, size.ToString());
                size += 2;
            }
            // Index 3 is "12", the default size for a new field.
            cmbFontSize.SelectedIndex = 3;

            // Black is the default color. txtColor's background is the only place the chosen color
            // is kept until OK.
            txtColor.BackColor = ColorTranslator.FromHtml("#000000");
            // Runs before the values are loaded, so translated labels and the layout changes for
            // Spanish are in place first.
            SetCultureInfoControls();

            // Negative coordinates are shown as 0. Only the string is changed here; the caller's
            // value is not reread.
            if (float.Parse(_xPos) < 0)
            {
                _xPos = "0";
            }

            if (float.Parse(_yPos) < 0)
            {
                _yPos = "0";
            }

            // Shows whole numbers. Math.Round rounds halves to even, so 12.6 becomes "13" while
            // 12.5 becomes "12".
            txtXPosition.Text = Math.Round(float.Parse(_xPos)).ToString();
            txtYPosition.Text = Math.Round(float.Parse(_yPos)).ToString();
            txtWidth.Text = Math.Round(float.Parse(_width)).ToString();
            txtHeight.Text = Math.Round(float.Parse(_height)).ToString();

            // Maps this font name to the combo's "Times" entry and resets the style to Regular.
            if (FontName == "Times-Roman")
            {
                FontName = "Times";
                FontStyle = "Regular";
            }

            // Existing field: fill the controls from the properties, lock the content controls,
            // then decide whether the location can still be edited.
            if (_showProperties)
            {                
                // A font the combo does not offer is shown in the text box, moved to the combo's
                // position, so the value is still visible.
                if (cmbFontType.Items.Contains(FontName))
                {
                    cmbFontType.Text = FontName;
                    txtFontName.Visible = false;
                }
                else
                {
                    txtFontName.Top = cmbFontType.Top;
                    txtFontName.Text = FontName;
                    txtFontName.Visible = true;
                    cmbFontType.Visible = false;
                }
                txtName.Text = _cmbBoxName;
                txtTooltip.Text = _toolTip;

                // Items keep the caller's order. Setting SelectedIndex also fires
                // lstItems_SelectedIndexChanged, so _selItemIndex must be -1 or a valid index.
                if (_cmbBoxItems != null)
                {
                    for (int index = 0; index < _cmbBoxItems.Length; index++)
                    {
                        lstItems.Items.Add(_cmbBoxItems[index]);
                    }
                    lstItems.SelectedIndex = _selItemIndex;
                }

                // Any style other than the three named ones, including an empty string, falls back
                // to Regular.
                if (FontStyle.ToUpper() == "BOLD")
                {
                    cmbFontStyle.Text = ResourceSigner.Preferences_FontStyle_Bold;
                }
                else if (FontStyle.ToUpper() == "BOLD ITALIC")
                {
                    cmbFontStyle.Text = ResourceSigner.Preferences_FontStyle_BoldItalic;
                }
                else if (FontStyle.ToUpper() == "ITALIC")
                {
                    cmbFontStyle.Text = ResourceSigner.Preferences_FontStyle_Italic;
                }
                else
                {
                    cmbFontStyle.Text = ResourceSigner.Preferences_FontStyle_Regular;
                }

                // For example, FontSize 14 is found and selected in the combo, while FontSize 11
                // goes to the else branch and appears in the disabled text box.
                if (cmbFontSize.Items.Contains(Convert.ToString(FontSize)))
                {
                    if (FontSize != 0)
                        cmbFontSize.SelectedIndex = cmbFontSize.FindStringExact(Convert.ToString(FontSize));
                    txtFontSize.Visible = false;
                }
                else
                {
                    txtFontSize.Top = cmbFontSize.Top;
                    txtFontSize.Text = Convert.ToString(FontSize);
                    txtFontSize.Visible = true;
                    txtFontSize.Enabled = false;
                    cmbFontSize.Visible = false;
                }

                // An empty FontColor keeps the black default set above.
                if (!string.IsNullOrEmpty(FontColor))
                {
                    txtColor.BackColor = ColorTranslator.FromHtml("#" + FontColor);
                }

                chkEnterText.Checked = _enterText;

                // The content of an existing field cannot be changed here. Only the location boxes
                // may stay enabled, depending on the checks that follow.
                this.txtName.Enabled = false;
                this.txtTooltip.Enabled = false;
                this.txtItem.Enabled = false;
                this.lstItems.Enabled = false;
                this.btnItemAdd.Enabled = false;
                this.btnItemDelete.Enabled = false;
                this.btnUp.Enabled = false;
                this.btnDown.Enabled = false;
                this.chkEnterText.Enabled = false;
                this.cmbFontStyle.Enabled = false;
                this.cmbFontType.Enabled = false;
                this.cmbFontSize.Enabled = false;
                this.btnColor.Enabled = false;
                this.txtColor.Enabled = false;
                this.chkEnterText.Enabled = false;
                // OK takes Cancel's position and Cancel is hidden, leaving a single button that
                // closes the dialog.
                this.btnOK.Location = this.btnCancel.Location;
                this.btnCancel.Visible = false;

                // Order of precedence: locked, then signed, then secured (editable only with
                // AnyExceptExtractPage), and otherwise editable only in designer mode.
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
                        this.EnableFields(false);
                    }
                    else
                    {
                        if (_securedDoc) //Not Owner
                        {
                            if (_anyExceptExtractPages)
                            {
                                this.EnableFields(true);
                            }
                            else
                            {
                               this.EnableFields(false);
                            }
                        }
                        else
                        {
                            this.EnableFields(_designerMode);
                        }                                                                                                                         
                    }
                }
            }
            else
            {
                // New field: every content control is enabled before the PDF is opened.
                this.txtName.Enabled = true;
                this.txtTooltip.Enabled = true;
                this.txtItem.Enabled = true;
                this.lstItems.Enabled = true;
                this.btnItemAdd.Enabled = true;
                this.btnItemDelete.Enabled = true;
                this.btnUp.Enabled = true;
                this.btnDown.Enabled = true;
                this.chkEnterText.Enabled = true;

                // The password is turned into ASCII bytes because PdfReader takes it as a byte
                // array.
                if (_secureWithOwnerPassword)
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    _reader = new PdfReader(_pdfName, ascii.GetBytes(_ownerPassword));
                }
                else
                {
                    _reader = new PdfReader(_pdfName);
                }

                // With rotation taken into account, width and height follow the page as it is
                // displayed. For example, a 612 x 792 page rotated by 90 gives 792 x 612.
                iTextSharp.text.Rectangle pageSize = _reader.GetPageSizeWithRotation(_pageNo);
                _pageWidth = pageSize.Width;
                _pageHeight = pageSize.Height;
                // Any existing signature marks the document as signed.
                if (_reader.AcroFields.GetSignatureNames().Count > 0)
                {
                    _signedDoc = true;
                }
                else
                {
                    _signedDoc = false;
                }
                // The name counter starts at 1, so the first proposal is the resource text
                // followed by " 1".
                int x = 1;
                _fieldName = ResourceSigner.ComboboxProp_Combobox + " " + x;

                // Tries the resource name followed by " 1", then " 2", and so on. It keeps the
                // first name that CheckFieldExists reports as 0, meaning no field of any type uses
                // it; a failed check (3) ends the search too.
                int exists = this.CheckFieldExists(_fieldName);
                while (exists == 1 || exists == 2)
                {
                    x++;
                    _fieldName = ResourceSigner.ComboboxProp_Combobox + " " + x;
                    exists = this.CheckFieldExists(_fieldName);
                }
                // The proposed name goes into txtName and gets focus, ready for the user to accept
                // or change it.
                this.txtName.Text = _fieldName;
                this.ActiveControl = txtName;
                // Add stays disabled until txtItem_KeyUp sees text that is not already in the
                // list.
                this.btnItemAdd.Enabled = false;
                // Up, Down and Delete are enabled only when the list already holds items.
                if (lstItems.Items.Count > 0)
                {
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                    btnItemDelete.Enabled = true;
                }
                else
                {
                    this.btnItemAdd.Enabled = false;
                    this.btnUp.Enabled = false;
                    this.btnDown.Enabled = false;
                    this.btnItemDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Replaces the designer's English texts with localized resource strings, including the
        /// form title.
        /// </summary>
        private void SetCultureInfoControls()
        {
            tabPropGeneral.Text = ResourceSigner.Common_General;
            tabFont.Text = ResourceSigner.Preferences_Font;
            lblTooltip.Text = ResourceSigner.Common_ToolTip + ":";
            lblName.Text = ResourceSigner.Common_Name + "*:";
            tabPropOptions.Text = ResourceSigner.Common_Options;
            btnDown.Text = ResourceSigner.Common_AltDown;
            btnUp.Text = ResourceSigner.Common_AltUp;
            btnItemDelete.Text = ResourceSigner.Common_AltDelete;
            btnItemAdd.Text = ResourceSigner.Common_AltAdd;
            lblItem.Text = ResourceSigner.ComboboxProp_Item + ":";
            chkEnterText.Text = ResourceSigner.ComboboxProp_CustomText;
            lblItemList.Text = ResourceSigner.ComboboxProp_ItemList;
            tabLocation.Text = ResourceSigner.Common_Location;
            lblHeight.Text = ResourceSigner.Common_Height + ":";
            lblWidth.Text = ResourceSigner.Common_Width + ":";
            lblYPosition.Text = ResourceSigner.Common_YPosition + ":";
            lblXPosition.Text = ResourceSigner.Common_XPosition + ":";

            lblFont.Text = ResourceSigner.Preferences_FontName;
            lblFontSize.Text = ResourceSigner.Preferences_FontSize;
            lblFontStyle.Text = ResourceSigner.Preferences_FontStyle;
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            lblfontclr.Text = ResourceSigner.FieldProp_Fontcolor;

            this.Text = ResourceSigner.ComboboxProp_Title;
            // Spanish labels are longer. Name and Item are sized like the Tooltip and Item List
            // labels, the boxes and buttons beside them are moved right by 3 pixels past each
            // label, and the tab control and form are each widened by 40 pixels.
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                tabProp.Width = tabProp.Width + 40;
                lblName.AutoSize = false;
                lblName.SetBounds(lblTooltip.Location.X, lblName.Location.Y, lblTooltip.Width, lblTooltip.Height);
                txtName.Left = lblName.Right + 3;
                txtTooltip.Left = lblTooltip.Right + 3;

                lblItem.AutoSize = false;
                lblItem.SetBounds(lblItemList.Location.X, lblItem.Location.Y, lblItemList.Width, lblItemList.Height);
                txtItem.Left = lblItem.Right + 3;
                lstItems.Left = lblItemList.Right + 3;

                btnItemAdd.Left = txtItem.Right + 3;
                btnUp.Left = lstItems.Right + 3;
                btnDown.Left = lstItems.Right + 3;
                btnItemDelete.Left = lstItems.Right + 3;
                btnUp.Left = lstItems.Right + 3;

                lblFont.SetBounds(lblFont.Location.X - 15, lblFont.Location.Y, lblFont.Width, lblFont.Height);
                lblFontStyle.SetBounds(lblFontStyle.Location.X - 15, lblFontStyle.Location.Y, lblFontStyle.Width, lblFontStyle.Height);

                chkEnterText.SetBounds(chkEnterText.Location.X + 40, chkEnterText.Location.Y, chkEnterText.Width, chkEnterText.Height);


                txtColor.Left = lblfontclr.Right + 3;
                btnColor.Left = txtColor.Right + 3;

                this.Width = this.Width + 40;
            }
        }

        /// <summary>
        /// Button add items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemAdd_Click(object sender, EventArgs e)
        {
            // Whitespace-only text is rejected, but non-empty text is added exactly as typed,
            // surrounding spaces included.
            if (txtItem.Text.Trim() == "")
            {
                txtItem.Focus();
                return;
            }
            lstItems.Items.Add(txtItem.Text);
            txtItem.Text = string.Empty;
            btnItemDelete.Enabled = true;
            // Selecting the new last item fires lstItems_SelectedIndexChanged, which sets Up and
            // Down for that position.
            lstItems.SelectedIndex = lstItems.Items.Count - 1;
            txtItem.Focus();
        }

        /// <summary>
        /// To move the current item to up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Hold the index of selected item
            int index = lstItems.SelectedIndex;

            // Validate the index
            if (index < 0)
                return;

            // Hold the selected item
            object holdItem = lstItems.SelectedItem;

            // Move items
            if (index > 0)
            {
                // Delete the item
                lstItems.Items.RemoveAt(index);

                // Insert item at new index
                lstItems.Items.Insert(index - 1, holdItem);

                // Select the moved item
                lstItems.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// To move the current item to down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, EventArgs e)
        {
            // Hold the index of selected item
            int index = lstItems.SelectedIndex;

            // Validate the index
            if (index < 0)
                return;

            // Hold the selected item
            object holdItem = lstItems.SelectedItem;



            // Move items
            if (index < lstItems.Items.Count - 1)
            {
                // Delete the item
                lstItems.Items.RemoveAt(index);

                // Insert item at new index
                lstItems.Items.Insert(index + 1, holdItem);

                // Select the moved item
                lstItems.SelectedIndex = index + 1;
            }

        }

        /// <summary>
        /// To validate all controls for null values and show error message 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Outside designer mode nothing is checked or stored, and btnOK's DialogResult closes
            // the form with OK.
            if (_designerMode)
            {
                try
                {
                    // Setting DialogResult to None on each failed check keeps the dialog open
                    // after the click.
                    if (txtXPosition.Text.Trim() == string.Empty || txtYPosition.Text.Trim() == string.Empty || txtHeight.Text.Trim() == string.Empty || txtWidth.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesEmpty, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // IsFloat parses with the current culture, so the decimal separator accepted
                    // here depends on the user's locale.
                    if (!IsFloat(txtXPosition.Text.Trim()) || !IsFloat(txtYPosition.Text.Trim()) || !IsFloat(txtHeight.Text.Trim()) || !IsFloat(txtWidth.Text.Trim()))
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_Field_CoordinatesFormatError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // A value equal to the page width is moved back by 1 so that the edge itself
                    // passes. For example, on a page 612 wide, x = 612 becomes 611 and passes,
                    // while x = 700 becomes 699 and is rejected below.
                    float xPos = float.Parse(txtXPosition.Text);

                    if (xPos >= _pageWidth)
                        xPos -= 1;

                    float yPos = float.Parse(txtYPosition.Text);
                    if (yPos >= _pageHeight)
                        yPos -= 1;

                    if (xPos > _pageWidth)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_XCoordinate, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    if (yPos > _pageHeight)
                    {
                        MessageBox.Show(ResourceSigner.Common_MSG_YCoordinate, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // The boxes are rounded first; the values checked and stored below are
                    // reparsed from this rounded text, not taken from xPos and yPos.
                    txtXPosition.Text = Math.Round(float.Parse(txtXPosition.Text)).ToString();
                    txtYPosition.Text = Math.Round(float.Parse(txtYPosition.Text)).ToString();
                    txtWidth.Text = Math.Round(float.Parse(txtWidth.Text)).ToString();
                    txtHeight.Text = Math.Round(float.Parse(txtHeight.Text)).ToString();

                    float x = float.Parse(txtXPosition.Text.Trim());
                    float y = float.Parse(txtYPosition.Text.Trim());
                    // width and height here are the far edges, position plus size. For example, x
                    // 100 and width 150 give a right edge of 250.
                    float width = float.Parse(txtXPosition.Text.Trim()) + float.Parse(txtWidth.Text.Trim());
                    float height = float.Parse(txtYPosition.Text.Trim()) + float.Parse(txtHeight.Text.Trim());

                    // An edge exactly on the page border is moved back by 1 and passes the next
                    // check. For example, on a page 612 wide an edge of 612 becomes 611 and is
                    // accepted, while 613 becomes 612 and is rejected.
                    if (width >= _pageWidth)
                        width -= 1;
                    if (height >= _pageHeight)
                        height -= 1;

                    if ((x < 0) || (y < 0) || (width >= _pageWidth) || (height >= _pageHeight))
                    {
                        MessageBox.Show(ResourceSigner.ComboBox_MSG_Coordinates, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // Both sizes must be at least 10, for example a height of 8 is refused.
                    if (float.Parse(txtWidth.Text) < 10 || float.Parse(txtHeight.Text) < 10)
                    {
                        MessageBox.Show(ResourceSigner.ComboxBox_MSG_WidthHieght, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // Height is capped at 150; width has no upper limit apart from the page edge.
                    if (float.Parse(txtHeight.Text) > 150)
                    {
                        MessageBox.Show(ResourceSigner.ComboboxProp_MSG_HieghtError, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        tabProp.SelectedTab = tabLocation;
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    // x and y are stored from the rounded values, and width and height from the
                    // rounded text.
                    _xPos = Convert.ToString(x);
                    _yPos = Convert.ToString(y);
                    _width = txtWidth.Text.Trim();
                    _height = txtHeight.Text.Trim();

                    // The name, items and font are validated and stored only for a new field; an
                    // existing field changes only its location.
                    if (!_showProperties)
                    {
                        txtName.Text = txtName.Text.Trim();

                        if (txtName.Text == "")
                        {
                            MessageBox.Show(ResourceSigner.ComboBox_MSG_Name, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtName.Clear();
                            tabProp.SelectedTab = tabPropGeneral;
                            txtName.Select(txtName.Text.Length, 0);
                            txtName.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }

                        // A new combo box must have at least one item.
                        if (lstItems.Items.Count <= 0)
                        {
                            MessageBox.Show(ResourceSigner.ComboBox_MSG_Items, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtItem.Clear();
                            tabProp.SelectedTab = tabPropOptions;
                            txtItem.Select(txtItem.Text.Length, 0);
                            txtItem.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }

                        // The codes come from CheckFieldExists: 1 means a combo box already has
                        // this name, 2 means another kind of field has it.
                        int isExist = this.CheckFieldExists(txtName.Text.Trim());

                        // A name already used by a combo box is allowed only if the user chooses
                        // Continue. Cancel returns to the name box.
                        if (isExist == 1)
                        {
                            frmMessageBox genericWarning = new frmMessageBox();
                            genericWarning.mMessage = ResourceSigner.Common_MSG_DuplicateName;
                            genericWarning.mContinue = ResourceSigner.Common_AltContinue;
                            genericWarning.mCancel = ResourceSigner.Common_AltCancel2;
                            DialogResult result = DialogResult.None;

                            result = genericWarning.ShowDialog();
                            if (result == DialogResult.Cancel)
                            {
                                tabProp.SelectedTab = tabPropGeneral;
                                txtName.Select(txtName.Text.Length, 0);
                                txtName.Focus();
                                this.DialogResult = DialogResult.None;
                                return;
                            }
                        }

                        // A name already used by a field of another type is always refused, and
                        // the name box is cleared.
                        if (isExist == 2)
                        {
                            MessageBox.Show(ResourceSigner.Common_MSG_FieldExists, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtName.Clear();
                            tabProp.SelectedTab = tabPropGeneral;
                            txtName.Select(txtName.Text.Length, 0);
                            txtName.Focus();
                            this.DialogResult = DialogResult.None;
                            return;
                        }

                        _cmbBoxName = txtName.Text.Trim();
                        _toolTip = txtTooltip.Text.Trim();

                        FontName = cmbFontType.Text;
                        // Turns the style index back into a name. For example, index 2 gives "Bold
                        // Italic", matching the order of the combo items set in Load.
                        FontStyle = new string[] { "Regular", "Bold", "Bold Italic", "Italic" }[cmbFontStyle.SelectedIndex];
                        // The size combo is a drop-down list filled only with whole numbers, so
                        // this conversion receives one of the listed sizes.
                        FontSize = Convert.ToInt32(cmbFontSize.Text);
                        // Each channel is formatted as two upper-case hex digits, for example
                        // RGB(0, 128, 255) becomes "0080FF".
                        FontColor = string.Format("{0:X2}{1:X2}{2:X2}", txtColor.BackColor.R, txtColor.BackColor.G, txtColor.BackColor.B);

                        if (chkEnterText.Checked)
                            _enterText = true;
                        else
                            _enterText = false;

                        // Copies the items in the order shown, which reflects any Up and Down
                        // moves.
                        _cmbBoxItems = new string[lstItems.Items.Count];
                        for (int count = 0; count < lstItems.Items.Count; count++)
                        {
                            _cmbBoxItems[count] = lstItems.Items[count].ToString();
                        }
                        _selItemIndex = lstItems.SelectedIndex;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside the checks is reported with the exception's message
                    // appended to the error text.
                    MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// To close the prperties window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel, so the caller sees Cancel.
            this.Close();
        }

        /// <summary>
        /// To check for duplicate items and to enable/disable add button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtItem_KeyUp(object sender, KeyEventArgs e)
        {
            // An empty box disables Add. Text is treated as a duplicate through FindStringExact,
            // which ignores case, so "red" is blocked when "Red" is already listed.
            if (txtItem.Text == string.Empty)
            {
                btnItemAdd.Enabled = false;
                return;
            }
            int index = lstItems.FindStringExact(txtItem.Text);
            if (index < 0)
            {
                btnItemAdd.Enabled = true;
                return;
            }
            else
            {
                btnItemAdd.Enabled = false;
                return;
            }
        }

        /// <summary>
        /// To enable/disable move up/down buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With one item neither move is possible. Otherwise the first item can only go down,
            // the last only up, and any other item either way.
            if (lstItems.Items.Count == 1)
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
            else if (lstItems.SelectedIndex == 0)
            {
                btnUp.Enabled = false;
                btnDown.Enabled = true;
            }
            else if (lstItems.SelectedIndex == lstItems.Items.Count - 1)
            {
                btnUp.Enabled = true;
                btnDown.Enabled = false;
            }
            else
            {
                btnUp.Enabled = true;
                btnDown.Enabled = true;
            }
        }

        /// <summary>
        ///  To delete the item and to enable/disable move up/down buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemDelete_Click(object sender, EventArgs e)
        {
            // After a removal the last remaining item is selected, or no item once the list is
            // empty.
            if (lstItems.SelectedIndex >= 0)
            {
                lstItems.Items.RemoveAt(lstItems.SelectedIndex);
                lstItems.SelectedIndex = lstItems.Items.Count - 1;
            }

            // An empty list disables every item button. Add comes back through txtItem_KeyUp.
            if (lstItems.Items.Count == 0)
            {
                btnItemAdd.Enabled = false;
                btnItemDelete.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }

        private void frmComboBoxProp_Activated(object sender, EventArgs e)
        {
            // Puts the caret at the end of the name each time the form becomes active, including
            // on return from the color dialog or the duplicate-name prompt.
            this.txtName.Select(this.txtName.Text.Length, 0);
            this.txtName.Focus();
        }

        private void frmComboBoxProp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the PDF that Load opened. For an existing field no reader was opened, so
            // _reader is null.
            if (_reader != null)
            {
                _reader.Close();                
            }
        }

        private void txtAny_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace are always allowed through.
            if (Char.IsControl(e.KeyChar))
                return;

            // Only digits and the period pass; any other character is swallowed.
            if (!Char.IsDigit(e.KeyChar)
                && e.KeyChar != (Char)46 /*period (.)*/)
                e.Handled = true;

            // only allow one decimal point
            TextBox txtBox = (TextBox)sender;

            string text = txtBox.Text;
            // With two or more digits already after the point, further typing is blocked unless
            // text is selected to be replaced. For example, "12.34" accepts no more keys.
            if (text.IndexOf(".") != -1)
            {
                string subText = text.Substring(text.IndexOf(".") + 1);
                if (subText.Length >= 2 && txtBox.SelectionLength == 0)
                    e.Handled = true;

            }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // The chosen color is kept only as txtColor's background; btnOK_Click turns it into
            // hex.
            ColorDialog cdColor = new ColorDialog();
            if (cdColor.ShowDialog() == DialogResult.OK)
            {
                txtColor.BackColor = cdColor.Color;
            }
        }

        /// <summary>
        /// Parses with the current culture and discards the value; only success matters.
        /// </summary>
        private bool IsFloat(string input)
        {
            float f = 0;
            bool isfloat = float.TryParse(input, out f);
            return isfloat;
        }

        /// <summary>
        /// Checks the name with an exact, case-sensitive comparison against every field in _reader.
        /// It returns 1 if a combo box has the name, 2 if another kind of field has it, and 0 if no
        /// field has it. If the lookup throws, it shows the error, closes the form and returns 3.
        /// </summary>
        private int CheckFieldExists(string fieldName)
        {
            try
            {
                AcroFields fields = _reader.AcroFields;

                foreach (KeyValuePair<string, AcroFields.Item> kvp in fields.Fields)
                {
                    if (fields.GetFieldType(kvp.Key.ToString()) == AcroFields.FIELD_TYPE_COMBO)
                    {
                        if (fieldName == kvp.Key.ToString())
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (fieldName == kvp.Key.ToString())
                        {
                            return 2;
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_Designer_Operation_CompleteError + ex.Message, ResourceSigner.Common_ixsaLiaFormsDesigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return 3;
            }
        }

        /// <summary>
        /// Switches only the four location boxes. The content controls are set separately in Load.
        /// </summary>
        private void EnableFields(bool Enabled)
        {
            txtXPosition.Enabled = Enabled;
            txtYPosition.Enabled = Enabled;
            txtWidth.Enabled = Enabled;
            txtHeight.Enabled = Enabled;
        }
        #endregion
    }

}
