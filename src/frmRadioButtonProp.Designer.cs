using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using iTextSharp.text.pdf;

namespace SignTool
{
    partial class frmRadioButtonProp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRadioButtonProp));

            this.tabProp = new System.Windows.Forms.TabControl();
            this.tabPropGeneral = new System.Windows.Forms.TabPage();
            this.txtTooltip = new System.Windows.Forms.TextBox();
            this.lblTooltip = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tabPropOptions = new System.Windows.Forms.TabPage();
            this.chkDefault = new System.Windows.Forms.CheckBox();
            this.txtExportValue = new System.Windows.Forms.TextBox();
            this.lblExportValue = new System.Windows.Forms.Label();
           
            this.tabLocation = new System.Windows.Forms.TabPage();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtYPosition = new System.Windows.Forms.TextBox();
            this.lblYPosition = new System.Windows.Forms.Label();
            this.txtXPosition = new System.Windows.Forms.TextBox();
            this.lblXPosition = new System.Windows.Forms.Label();


            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAddAnother = new System.Windows.Forms.Button();

            this.tabProp.SuspendLayout();
            this.tabPropGeneral.SuspendLayout();
            this.tabPropOptions.SuspendLayout();
            this.tabLocation.SuspendLayout();
            this.SuspendLayout();

            // tabProp
            this.tabProp.Controls.Add(this.tabPropGeneral);
            this.tabProp.Controls.Add(this.tabPropOptions);
            this.tabProp.Controls.Add(this.tabLocation);
            this.tabProp.Location = new System.Drawing.Point(12, 12);
            this.tabProp.Name = "tabProp";
            this.tabProp.SelectedIndex = 0;
            this.tabProp.Size = new System.Drawing.Size(352, 129);
            this.tabProp.TabIndex = 1;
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
            this.tabPropGeneral.Size = new System.Drawing.Size(344, 103);
            this.tabPropGeneral.TabIndex = 0;
            this.tabPropGeneral.Text = "General";
            this.tabPropGeneral.UseVisualStyleBackColor = true;
            // 
            // txtTooltip
            // 
            this.txtTooltip.Location = new System.Drawing.Point(55, 43);
            this.txtTooltip.Name = "txtTooltip";
            this.txtTooltip.Size = new System.Drawing.Size(270, 21);
            this.txtTooltip.TabIndex = 2;
            // 
            // lblTooltip
            // 
            this.lblTooltip.AutoSize = true;
            this.lblTooltip.Location = new System.Drawing.Point(10, 46);
            this.lblTooltip.Name = "lblTooltip";
            this.lblTooltip.Size = new System.Drawing.Size(43, 13);
            this.lblTooltip.TabIndex = 2;
            this.lblTooltip.Text = "Tooltip:";
            
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(55, 10);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(270, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(11, 13);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(44, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name*:";
            // 
            // tabPropOptions
            // 
            this.tabPropOptions.Controls.Add(this.chkDefault);
            this.tabPropOptions.Controls.Add(this.txtExportValue);
            this.tabPropOptions.Controls.Add(this.lblExportValue);
           
            this.tabPropOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPropOptions.Name = "tabPropOptions";
            this.tabPropOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPropOptions.Size = new System.Drawing.Size(344, 103);
            this.tabPropOptions.TabIndex = 1;
            this.tabPropOptions.Text = "Options";
            this.tabPropOptions.UseVisualStyleBackColor = true;
            // 
            // chkDefault
            // 
            this.chkDefault.AutoSize = true;
            this.chkDefault.Location = new System.Drawing.Point(15, 48);
            this.chkDefault.Name = "chkDefault";
            this.chkDefault.Size = new System.Drawing.Size(119, 17);
            this.chkDefault.TabIndex = 2;
            this.chkDefault.Text = "Checked by default";
            this.chkDefault.UseVisualStyleBackColor = true;
            // 
            // txtExportValue
            // 
            this.txtExportValue.Location = new System.Drawing.Point(91, 13);
            this.txtExportValue.Name = "txtExportValue";
            this.txtExportValue.Size = new System.Drawing.Size(232, 21);
            this.txtExportValue.TabIndex = 1;
            this.txtExportValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExportValue_KeyPress);
            // 
            // lblExportValue
            // 
            this.lblExportValue.AutoSize = true;
            this.lblExportValue.Location = new System.Drawing.Point(15, 16);
            this.lblExportValue.Name = "lblExportValue";
            this.lblExportValue.Size = new System.Drawing.Size(72, 13);
            this.lblExportValue.TabIndex = 2;
            this.lblExportValue.Text = "Export Value:";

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
            this.tabLocation.Size = new System.Drawing.Size(344, 103);
            this.tabLocation.TabIndex = 2;
            this.tabLocation.Text = "Location";
            this.tabLocation.UseVisualStyleBackColor = true;
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(208, 50);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(44, 21);
            this.txtHeight.TabIndex = 10;
            this.txtHeight.Tag = "";
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(163, 53);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(42, 13);
            this.lblHeight.TabIndex = 16;
            this.lblHeight.Text = "Height:"; 
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(208, 20);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(44, 21);
            this.txtWidth.TabIndex = 9;
            this.txtWidth.Tag = "";
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(166, 23);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(39, 13);
            this.lblWidth.TabIndex = 14;
            this.lblWidth.Text = "Width:";
           
            // 
            // txtYPosition
            // 
            this.txtYPosition.Location = new System.Drawing.Point(99, 50);
            this.txtYPosition.Name = "txtYPosition";
            this.txtYPosition.Size = new System.Drawing.Size(44, 21);
            this.txtYPosition.TabIndex = 8;
            this.txtYPosition.Tag = "";
            this.txtYPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblYPosition
            // 
            this.lblYPosition.AutoSize = true;
            this.lblYPosition.Location = new System.Drawing.Point(39, 53);
            this.lblYPosition.Name = "lblYPosition";
            this.lblYPosition.Size = new System.Drawing.Size(58, 13);
            this.lblYPosition.TabIndex = 12;
            this.lblYPosition.Text = "Y-Position:";

            // 
            // txtXPosition
            // 
            this.txtXPosition.Location = new System.Drawing.Point(99, 20);
            this.txtXPosition.Name = "txtXPosition";
            this.txtXPosition.Size = new System.Drawing.Size(44, 21);
            this.txtXPosition.TabIndex = 7;
            this.txtXPosition.Tag = "";
            this.txtXPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAny_KeyPress);
            // 
            // lblXPosition
            // 
            this.lblXPosition.AutoSize = true;
            this.lblXPosition.Location = new System.Drawing.Point(39, 23);
            this.lblXPosition.Name = "lblXPosition";
            this.lblXPosition.Size = new System.Drawing.Size(58, 13);
            this.lblXPosition.TabIndex = 9;
            this.lblXPosition.Text = "X-Position:";
                  
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(262, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(101, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(137, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(101, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAddAnother
            // 
            this.btnAddAnother.Location = new System.Drawing.Point(12, 147);
            this.btnAddAnother.Name = "btnAddAnother";
            this.btnAddAnother.Size = new System.Drawing.Size(101, 28);
            this.btnAddAnother.TabIndex = 3;
            this.btnAddAnother.Text = "&Add Another";
            this.btnAddAnother.UseVisualStyleBackColor = true;
            this.btnAddAnother.Click += new System.EventHandler(this.btnAddAnother_Click);
            // 
            // frmRadioButtonProp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(378, 182);
            this.Controls.Add(this.btnAddAnother);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabProp);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRadioButtonProp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Radio Button Properties";
            this.Load += new System.EventHandler(this.frmRadioButtonProp_Load);
            this.Activated += new System.EventHandler(this.frmRadioButtonProp_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRadioButtonProp_FormClosing);
            this.tabProp.ResumeLayout(false);
            this.tabPropGeneral.ResumeLayout(false);
            this.tabPropGeneral.PerformLayout();
            this.tabPropOptions.ResumeLayout(false);
            this.tabPropOptions.PerformLayout();
            this.tabLocation.ResumeLayout(false);
            this.tabLocation.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TabControl tabProp;
        private TabPage tabPropGeneral;
        private TextBox txtTooltip;
        private Label lblTooltip;
        private TextBox txtName;
        private Label lblName;
        private TabPage tabPropOptions;
        private CheckBox chkDefault;
        private TextBox txtExportValue;
        private Label lblExportValue;
        private Button btnCancel;
        private Button btnOK;
        private TabPage tabLocation;
        private TextBox txtHeight;
        private Label lblHeight;
        private TextBox txtWidth;
        private Label lblWidth;
        private TextBox txtYPosition;
        private Label lblYPosition;
        private TextBox txtXPosition;
        private Label lblXPosition;
        private Button btnAddAnother;

        private string _radioBtnName = string.Empty;
        private string _radioBtnToolTip = string.Empty;
        private string _radioBtnExportValue = string.Empty;
        private string _fieldName = string.Empty;

        private List<string> _radioBtnList = new List<string>();
        private List<string> _exportValueList = new List<string>();
     
        private string _radioBtnValues = string.Empty;
        private string _pdfFileName = string.Empty;
        private bool _locked = false;
        private bool _addAnother = false;
        private string _ownerPwd = string.Empty ;
        private string _xPos = string.Empty ;
        private string _yPos = string.Empty ;
        private string _width = string.Empty;
        private string _height  = string.Empty ;
     
        private bool _secureWithOpenPwd;
        private bool _showProperties;
        private string _xPosition = string.Empty ;
        private string _yPosition = string.Empty;
        private string _exportList = string.Empty;

        private PdfReader _reader;
        private string _endSeperator = "!@#$";
        private bool _radioBtnCheckedState = false;
        private bool _designerMode = false;
        private bool _signedDoc = false;
        private bool _anyExceptExtractPages = false;
        private bool _securedDoc = false;

        private float _pageHeight ;
        private float _pageWidth ;
        int _pageNo;

    }
}
