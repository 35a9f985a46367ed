/*
 * A modal dialog that shows a list box field's settings on four tabs. The caller fills the public
 * properties, including the write-only ShowProperties and DesignerMode flags, and then shows the
 * form. The Load handler reads all of these, so they must be set before the form is shown. Load
 * first swaps the designer captions for resource strings, then copies the values into the
 * controls. In view mode it disables the editors. OK and Cancel close the form through their
 * DialogResult, and they are also wired to Enter and Esc by AcceptButton and CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Properties of a list box (General, Options, Location and Font tabs), the sibling of frmComboBoxProp.
    /// With ShowProperties set it shows the field read-only; the location stays editable in DesignerMode.
    /// </summary>
    public class frmListBoxProp : Form
    {
        #region Data Members

        private IContainer components = null;
        private TabControl tabProp;
        private TabPage tabPropGeneral;
        private TabPage tabPropOptions;
        private TabPage tabLocation;
        private TabPage tabFont;
        private Label lblName;
        private TextBox txtName;
        private Label lblTooltip;
        private TextBox txtTooltip;
        private Label lblItemList;
        private ListBox lstItems;
        private CheckBox chkMultipleSelection;
        private Label lblXPosition;
        private TextBox txtXPosition;
        private Label lblYPosition;
        private TextBox txtYPosition;
        private Label lblWidth;
        private TextBox txtWidth;
        private Label lblHeight;
        private TextBox txtHeight;
        private Label lblFont;
        private TextBox txtFontName;
        private Label lblFontStyle;
        private TextBox txtFontStyle;
        private Label lblFontSize;
        private TextBox txtFontSize;
        private Label lblfontclr;
        private TextBox txtColor;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Read only in the Load handler, so changing ShowProperties or DesignerMode after the form
        /// has loaded has no effect.
        /// </summary>
        private bool _showProperties;
        private bool _designerMode;

        #endregion

        #region Properties

        public string ListBoxName { get; set; }
        public string tooltip { get; set; }
        public string[] ListItems { get; set; }
        /// <summary>
        /// -1 means no item is selected. Load applies the index only when it falls inside
        /// ListItems.
        /// </summary>
        public int SelectedItemIndex { get; set; } = -1;
        public bool MultipleSelection { get; set; }
        /// <summary>
        /// These position and size strings are parsed with float.Parse under the current culture. A
        /// null or non-numeric value makes Load throw.
        /// </summary>
        public string FieldXPosition { get; set; }
        public string FieldYPosition { get; set; }
        public string FieldWidth { get; set; }
        public string FieldHeight { get; set; }
        public string FontColor { get; set; }
        public string FontStyle { get; set; }
        /// <summary>
        /// Shown as text via Convert.ToString, so 10 appears as "10".
        /// </summary>
        public int FontSize { get; set; }
        public string FontName { get; set; }
        public bool ShowProperties { set { _showProperties = value; } }
        public bool DesignerMode { set { _designerMode = value; } }

        #endregion

        #region Constructor

        public frmListBoxProp()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the designer component container along with the form.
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
            this.tabProp = new TabControl();
            this.tabPropGeneral = new TabPage();
            this.tabPropOptions = new TabPage();
            this.tabLocation = new TabPage();
            this.tabFont = new TabPage();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblTooltip = new Label();
            this.txtTooltip = new TextBox();
            this.lblItemList = new Label();
            this.lstItems = new ListBox();
            this.chkMultipleSelection = new CheckBox();
            this.lblXPosition = new Label();
            this.txtXPosition = new TextBox();
            this.lblYPosition = new Label();
            this.txtYPosition = new TextBox();
            this.lblWidth = new Label();
            this.txtWidth = new TextBox();
            this.lblHeight = new Label();
            this.txtHeight = new TextBox();
            this.lblFont = new Label();
            this.txtFontName = new TextBox();
            this.lblFontStyle = new Label();
            this.txtFontStyle = new TextBox();
            this.lblFontSize = new Label();
            this.txtFontSize = new TextBox();
            this.lblfontclr = new Label();
            this.txtColor = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.tabProp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProp
            // 
            this.tabProp.Controls.AddRange(new Control[] { this.tabPropGeneral, this.tabPropOptions, this.tabLocation, this.tabFont });
            this.tabProp.Location = new Point(15, 13);
            this.tabProp.Name = "tabProp";
            this.tabProp.Size = new Size(378, 211);
            this.tabProp.TabIndex = 0;
            // 
            // tabPropGeneral
            // 
            this.tabPropGeneral.Controls.AddRange(new Control[] { this.lblName, this.txtName, this.lblTooltip, this.txtTooltip });
            this.tabPropGeneral.Name = "tabPropGeneral";
            this.tabPropGeneral.Text = "General";
            this.tabPropGeneral.UseVisualStyleBackColor = true;
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(11, 32);
            this.lblName.Text = "Name*:";
            this.txtName.Location = new Point(59, 29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(270, 21);
            this.lblTooltip.AutoSize = true;
            this.lblTooltip.Location = new Point(10, 62);
            this.lblTooltip.Text = "Tooltip:";
            this.txtTooltip.Location = new Point(59, 59);
            this.txtTooltip.Name = "txtTooltip";
            this.txtTooltip.Size = new Size(270, 21);
            // 
            // tabPropOptions
            // 
            this.tabPropOptions.Controls.AddRange(new Control[] { this.lblItemList, this.lstItems, this.chkMultipleSelection });
            this.tabPropOptions.Name = "tabPropOptions";
            this.tabPropOptions.Text = "Options";
            this.tabPropOptions.UseVisualStyleBackColor = true;
            this.lblItemList.AutoSize = true;
            this.lblItemList.Location = new Point(11, 22);
            this.lblItemList.Text = "Item List:";
            this.lstItems.IntegralHeight = false;
            this.lstItems.Location = new Point(74, 19);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new Size(205, 120);
            this.chkMultipleSelection.AutoSize = true;
            this.chkMultipleSelection.Location = new Point(14, 155);
            this.chkMultipleSelection.Name = "chkMultipleSelection";
            this.chkMultipleSelection.Text = "Multiple selection";
            this.chkMultipleSelection.UseVisualStyleBackColor = true;
            // 
            // tabLocation
            // 
            this.tabLocation.Controls.AddRange(new Control[] { this.lblXPosition, this.txtXPosition, this.lblYPosition, this.txtYPosition, this.lblWidth, this.txtWidth, this.lblHeight, this.txtHeight });
            this.tabLocation.Name = "tabLocation";
            this.tabLocation.Text = "Location";
            this.tabLocation.UseVisualStyleBackColor = true;
            this.lblXPosition.AutoSize = true;
            this.lblXPosition.Location = new Point(33, 47);
            this.lblXPosition.Text = "X-Position:";
            this.txtXPosition.Location = new Point(97, 44);
            this.txtXPosition.Name = "txtXPosition";
            this.txtXPosition.Size = new Size(44, 21);
            this.lblYPosition.AutoSize = true;
            this.lblYPosition.Location = new Point(33, 87);
            this.lblYPosition.Text = "Y-Position:";
            this.txtYPosition.Location = new Point(97, 84);
            this.txtYPosition.Name = "txtYPosition";
            this.txtYPosition.Size = new Size(44, 21);
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new Point(173, 47);
            this.lblWidth.Text = "Width:";
            this.txtWidth.Location = new Point(218, 44);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new Size(44, 21);
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new Point(173, 87);
            this.lblHeight.Text = "Height:";
            this.txtHeight.Location = new Point(218, 84);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new Size(44, 21);
            // 
            // tabFont
            // 
            this.tabFont.Controls.AddRange(new Control[] { this.lblFont, this.txtFontName, this.lblFontStyle, this.txtFontStyle, this.lblFontSize, this.txtFontSize, this.lblfontclr, this.txtColor });
            this.tabFont.Name = "tabFont";
            this.tabFont.Text = "Font";
            this.tabFont.UseVisualStyleBackColor = true;
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new Point(31, 24);
            this.lblFont.Text = "Font Name";
            this.txtFontName.Location = new Point(6, 40);
            this.txtFontName.Name = "txtFontName";
            this.txtFontName.Size = new Size(114, 21);
            this.lblFontStyle.AutoSize = true;
            this.lblFontStyle.Location = new Point(152, 21);
            this.lblFontStyle.Text = "Font Style";
            this.txtFontStyle.Location = new Point(137, 40);
            this.txtFontStyle.Name = "txtFontStyle";
            this.txtFontStyle.Size = new Size(100, 21);
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new Point(253, 22);
            this.lblFontSize.Text = "Font Size";
            this.txtFontSize.Location = new Point(256, 40);
            this.txtFontSize.Name = "txtFontSize";
            this.txtFontSize.Size = new Size(48, 21);
            this.lblfontclr.AutoSize = true;
            this.lblfontclr.Location = new Point(6, 85);
            this.lblfontclr.Text = "Font Color:";
            this.txtColor.Location = new Point(73, 82);
            this.txtColor.Name = "txtColor";
            this.txtColor.ReadOnly = true;
            this.txtColor.Size = new Size(47, 21);
            // 
            // btnOK, btnCancel
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(164, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(101, 28);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(292, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(101, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmListBoxProp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(405, 270);
            this.Controls.AddRange(new Control[] { this.btnCancel, this.btnOK, this.tabProp });
            this.Font = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListBoxProp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "List Box Properties";
            this.Load += new EventHandler(this.frmListBoxProp_Load);
            this.tabProp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void frmListBoxProp_Load(object sender, EventArgs e)
        {
            SetCultureInfoControls();
            // Negative coordinates are clamped to 0 before rounding, so "-3.6" shows as 0.
            // Math.Round rounds halves to even, so "12.5" shows as 12 and "13.5" as 14.
            txtXPosition.Text = Math.Round(Math.Max(0, float.Parse(FieldXPosition))).ToString();
            txtYPosition.Text = Math.Round(Math.Max(0, float.Parse(FieldYPosition))).ToString();
            // Width and height are only rounded, not clamped, so a negative value is shown as it
            // is.
            txtWidth.Text = Math.Round(float.Parse(FieldWidth)).ToString();
            txtHeight.Text = Math.Round(float.Parse(FieldHeight)).ToString();
            txtName.Text = ListBoxName;
            txtTooltip.Text = tooltip;
            if (ListItems != null)
            {
                // Items are appended to the list, which starts empty because Load runs once per
                // form.
                lstItems.Items.AddRange(ListItems);
                // The bounds check keeps the SelectedIndex setter from throwing on an index from a
                // longer, older item list.
                if (SelectedItemIndex >= 0 && SelectedItemIndex < ListItems.Length)
                {
                    lstItems.SelectedIndex = SelectedItemIndex;
                }
            }
            chkMultipleSelection.Checked = MultipleSelection;
            txtFontName.Text = FontName;
            txtFontStyle.Text = FontStyle;
            txtFontSize.Text = Convert.ToString(FontSize);
            if (!string.IsNullOrEmpty(FontColor))
            {
                // FontColor holds a hex colour without the leading '#'.
                txtColor.BackColor = ColorTranslator.FromHtml("#" + FontColor);
            }
            if (_showProperties)
            {
                // txtColor is disabled as well, even though it is already read-only, so its colour
                // swatch reads as inactive too.
                foreach (Control ctrl in new Control[] { txtName, txtTooltip, lstItems, chkMultipleSelection, txtFontName, txtFontStyle, txtFontSize, txtColor })
                {
                    ctrl.Enabled = false;
                }
                // As in the sibling dialogs, OK takes Cancel's place and only the location follows designer mode.
                btnOK.Location = btnCancel.Location;
                btnCancel.Visible = false;
                // Outside designer mode all four location boxes are disabled as well, and every
                // field becomes view-only.
                txtXPosition.Enabled = txtYPosition.Enabled = txtWidth.Enabled = txtHeight.Enabled = _designerMode;
            }
        }

        private void SetCultureInfoControls()
        {
            // Replaces every designer caption. The colon suffixes are added here and are not part
            // of the resource strings used.
            tabPropGeneral.Text = ResourceSigner.Common_General;
            tabPropOptions.Text = ResourceSigner.Common_Options;
            tabLocation.Text = ResourceSigner.Common_Location;
            tabFont.Text = ResourceSigner.Preferences_Font;
            lblName.Text = ResourceSigner.Common_Name + "*:";
            lblTooltip.Text = ResourceSigner.Common_ToolTip + ":";
            lblItemList.Text = ResourceSigner.ComboboxProp_ItemList;
            chkMultipleSelection.Text = ResourceSigner.ListboxProp_Multiple;
            lblXPosition.Text = ResourceSigner.Common_XPosition + ":";
            lblYPosition.Text = ResourceSigner.Common_YPosition + ":";
            lblWidth.Text = ResourceSigner.Common_Width + ":";
            lblHeight.Text = ResourceSigner.Common_Height + ":";
            lblFont.Text = ResourceSigner.Preferences_FontName;
            lblFontStyle.Text = ResourceSigner.Preferences_FontStyle;
            lblFontSize.Text = ResourceSigner.Preferences_FontSize;
            lblfontclr.Text = ResourceSigner.FieldProp_Fontcolor;
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            this.Text = ResourceSigner.ListboxProp_Title;
        }

        #endregion
    }
}
