namespace SignTool
{
    partial class PreferencesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
            this.tabPreferences = new System.Windows.Forms.TabControl();
            this.tabSignerInfo = new System.Windows.Forms.TabPage();
            this.gbSignerInfo = new System.Windows.Forms.GroupBox();
            this.btnRemoveSigner = new System.Windows.Forms.Button();
            this.btnAddSigner = new System.Windows.Forms.Button();
            this.cmbSelectSigner = new System.Windows.Forms.ComboBox();
            this.lblSelectSigner = new System.Windows.Forms.Label();
            this.txteMail = new System.Windows.Forms.TextBox();
            this.lbleMail = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.tabSignatureCapture = new System.Windows.Forms.TabPage();
            this.chkPendisplay = new System.Windows.Forms.CheckBox();
            this.gbSignatureDetails = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblFntSize = new System.Windows.Forms.Label();
            this.lblSignPositionLabel = new System.Windows.Forms.Label();
            this.cmbSignaturePosition = new System.Windows.Forms.ComboBox();
            this.numUpDownFontSize = new System.Windows.Forms.NumericUpDown();
            this.gbSignatureDrawingOption = new System.Windows.Forms.GroupBox();
            this.txtSignaturePoints = new System.Windows.Forms.TextBox();
            this.lblSignaturePoints = new System.Windows.Forms.Label();
            this.cmbInkthickness = new System.Windows.Forms.ComboBox();
            this.lblInkThickness = new System.Windows.Forms.Label();
            this.btnInkColor = new System.Windows.Forms.Button();
            this.txtInkColor = new System.Windows.Forms.TextBox();
            this.lblInkColor = new System.Windows.Forms.Label();
            this.gbSignatureProcessing = new System.Windows.Forms.GroupBox();
            this.txtMaxEnlargeFactorValue = new System.Windows.Forms.TextBox();
            this.chkMaxEnlargeFactor = new System.Windows.Forms.CheckBox();
            this.tabComments = new System.Windows.Forms.TabPage();
            this.commentsbox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbFontEffects = new System.Windows.Forms.GroupBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.txtColor = new System.Windows.Forms.TextBox();
            this.gbSample = new System.Windows.Forms.GroupBox();
            this.txtSample = new System.Windows.Forms.TextBox();
            this.cmbFontSize = new System.Windows.Forms.ComboBox();
            this.cmbFontStyle = new System.Windows.Forms.ComboBox();
            this.lblFontStyle = new System.Windows.Forms.Label();
            this.cmbFontType = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.tabPencil = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbPencilwidth = new System.Windows.Forms.ComboBox();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.btnPencilColor = new System.Windows.Forms.Button();
            this.txtPencilColor = new System.Windows.Forms.TextBox();
            this.lbllinecolor = new System.Windows.Forms.Label();
            this.tabStamp = new System.Windows.Forms.TabPage();
            this.grpStaticStampConfig = new System.Windows.Forms.GroupBox();
            this.btncancelStamp = new System.Windows.Forms.Button();
            this.btnStaticStampPreview = new System.Windows.Forms.Button();
            this.cmbSelectStaticStamp = new System.Windows.Forms.ComboBox();
            this.lblStaticStamp = new System.Windows.Forms.Label();
            this.btnRemoveStamp = new System.Windows.Forms.Button();
            this.btnAddStaticStamp = new System.Windows.Forms.Button();
            this.txtStaticStampName = new System.Windows.Forms.TextBox();
            this.lblStaticStampName = new System.Windows.Forms.Label();
            this.btnStaticStampBrowse = new System.Windows.Forms.Button();
            this.txtStaticStampPath = new System.Windows.Forms.TextBox();
            this.lblStaticStampImage = new System.Windows.Forms.Label();
            this.grpDynamicStampConfig = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtBackgrondImagePath = new System.Windows.Forms.TextBox();
            this.lblBackgroundImage = new System.Windows.Forms.Label();
            this.btnDynamicStampPreview = new System.Windows.Forms.Button();
            this.lblDynamicConfig = new System.Windows.Forms.Label();
            this.txtField3 = new System.Windows.Forms.TextBox();
            this.txtField2 = new System.Windows.Forms.TextBox();
            this.txtField1 = new System.Windows.Forms.TextBox();
            this.radioDynamicStamp = new System.Windows.Forms.RadioButton();
            this.radioStaticStamp = new System.Windows.Forms.RadioButton();
            this.lblStampType = new System.Windows.Forms.Label();
            this.tabTextComment = new System.Windows.Forms.TabPage();
            this.grpTextComment = new System.Windows.Forms.GroupBox();
            this.chkEditComment = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.tabPreferences.SuspendLayout();
            this.tabSignerInfo.SuspendLayout();
            this.gbSignerInfo.SuspendLayout();
            this.tabSignatureCapture.SuspendLayout();
            this.gbSignatureDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownFontSize)).BeginInit();
            this.gbSignatureDrawingOption.SuspendLayout();
            this.gbSignatureProcessing.SuspendLayout();
            this.tabComments.SuspendLayout();
            this.commentsbox.SuspendLayout();
            this.gbFontEffects.SuspendLayout();
            this.gbSample.SuspendLayout();
            this.tabPencil.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabStamp.SuspendLayout();
            this.grpStaticStampConfig.SuspendLayout();
            this.grpDynamicStampConfig.SuspendLayout();
            this.tabTextComment.SuspendLayout();
            this.grpTextComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPreferences
            // 
            this.tabPreferences.Controls.Add(this.tabSignerInfo);
            this.tabPreferences.Controls.Add(this.tabSignatureCapture);
            this.tabPreferences.Controls.Add(this.tabComments);
            this.tabPreferences.Controls.Add(this.tabPencil);
            this.tabPreferences.Controls.Add(this.tabStamp);
            this.tabPreferences.Controls.Add(this.tabTextComment);
            this.tabPreferences.Location = new System.Drawing.Point(11, 8);
            this.tabPreferences.Name = "tabPreferences";
            this.tabPreferences.SelectedIndex = 0;
            this.tabPreferences.Size = new System.Drawing.Size(486, 283);
            this.tabPreferences.TabIndex = 0;
            // 
            // tabSignerInfo
            // 
            this.tabSignerInfo.Controls.Add(this.gbSignerInfo);
            this.tabSignerInfo.Location = new System.Drawing.Point(4, 22);
            this.tabSignerInfo.Name = "tabSignerInfo";
            this.tabSignerInfo.Size = new System.Drawing.Size(478, 257);
            this.tabSignerInfo.TabIndex = 4;
            this.tabSignerInfo.Text = "Signature Info";
            this.tabSignerInfo.UseVisualStyleBackColor = true;
            // 
            // gbSignerInfo
            // 
            this.gbSignerInfo.Controls.Add(this.btnRemoveSigner);
            this.gbSignerInfo.Controls.Add(this.btnAddSigner);
            this.gbSignerInfo.Controls.Add(this.cmbSelectSigner);
            this.gbSignerInfo.Controls.Add(this.lblSelectSigner);
            this.gbSignerInfo.Controls.Add(this.txteMail);
            this.gbSignerInfo.Controls.Add(this.lbleMail);
            this.gbSignerInfo.Controls.Add(this.txtLastName);
            this.gbSignerInfo.Controls.Add(this.lblLastName);
            this.gbSignerInfo.Controls.Add(this.txtFirstName);
            this.gbSignerInfo.Controls.Add(this.lblFirstName);
            this.gbSignerInfo.Location = new System.Drawing.Point(3, 3);
            this.gbSignerInfo.Name = "gbSignerInfo";
            this.gbSignerInfo.Size = new System.Drawing.Size(423, 212);
            this.gbSignerInfo.TabIndex = 0;
            this.gbSignerInfo.TabStop = false;
            this.gbSignerInfo.Text = "Default Signature Info";
            // 
            // btnRemoveSigner
            // 
            this.btnRemoveSigner.Location = new System.Drawing.Point(215, 128);
            this.btnRemoveSigner.Name = "btnRemoveSigner";
            this.btnRemoveSigner.Size = new System.Drawing.Size(98, 28);
            this.btnRemoveSigner.TabIndex = 7;
            this.btnRemoveSigner.Text = "&Remove";
            this.btnRemoveSigner.UseVisualStyleBackColor = true;
            this.btnRemoveSigner.Click += new System.EventHandler(this.btnRemoveSigner_Click);
            // 
            // btnAddSigner
            // 
            this.btnAddSigner.Location = new System.Drawing.Point(84, 128);
            this.btnAddSigner.Name = "btnAddSigner";
            this.btnAddSigner.Size = new System.Drawing.Size(98, 28);
            this.btnAddSigner.TabIndex = 6;
            this.btnAddSigner.Text = "&Add";
            this.btnAddSigner.UseVisualStyleBackColor = true;
            this.btnAddSigner.Click += new System.EventHandler(this.btnAddSigner_Click);
            // 
            // cmbSelectSigner
            // 
            this.cmbSelectSigner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectSigner.FormattingEnabled = true;
            this.cmbSelectSigner.Location = new System.Drawing.Point(96, 166);
            this.cmbSelectSigner.Name = "cmbSelectSigner";
            this.cmbSelectSigner.Size = new System.Drawing.Size(207, 21);
            this.cmbSelectSigner.TabIndex = 9;
            this.cmbSelectSigner.SelectedIndexChanged += new System.EventHandler(this.cmbSelectSigner_SelectedIndexChanged);
            // 
            // lblSelectSigner
            // 
            this.lblSelectSigner.AutoSize = true;
            this.lblSelectSigner.Location = new System.Drawing.Point(18, 168);
            this.lblSelectSigner.Name = "lblSelectSigner";
            this.lblSelectSigner.Size = new System.Drawing.Size(73, 13);
            this.lblSelectSigner.TabIndex = 8;
            this.lblSelectSigner.Text = "Select Signer:";
            this.lblSelectSigner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txteMail
            // 
            this.txteMail.Location = new System.Drawing.Point(96, 100);
            this.txteMail.MaxLength = 50;
            this.txteMail.Name = "txteMail";
            this.txteMail.Size = new System.Drawing.Size(207, 21);
            this.txteMail.TabIndex = 5;
            this.txteMail.TextChanged += new System.EventHandler(this.txteMail_TextChanged);
            // 
            // lbleMail
            // 
            this.lbleMail.AutoSize = true;
            this.lbleMail.Location = new System.Drawing.Point(54, 104);
            this.lbleMail.Name = "lbleMail";
            this.lbleMail.Size = new System.Drawing.Size(35, 13);
            this.lbleMail.TabIndex = 4;
            this.lbleMail.Text = "Email:";
            this.lbleMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(96, 68);
            this.txtLastName.MaxLength = 30;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(207, 21);
            this.txtLastName.TabIndex = 3;
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Location = new System.Drawing.Point(29, 71);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(61, 13);
            this.lblLastName.TabIndex = 2;
            this.lblLastName.Text = "Last Name:";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(96, 33);
            this.txtFirstName.MaxLength = 30;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(207, 21);
            this.txtFirstName.TabIndex = 1;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(16, 36);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(75, 13);
            this.lblFirstName.TabIndex = 0;
            this.lblFirstName.Text = "First Name(s):";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabSignatureCapture
            // 
            this.tabSignatureCapture.Controls.Add(this.chkPendisplay);
            this.tabSignatureCapture.Controls.Add(this.gbSignatureDetails);
            this.tabSignatureCapture.Controls.Add(this.gbSignatureDrawingOption);
            this.tabSignatureCapture.Controls.Add(this.gbSignatureProcessing);
            this.tabSignatureCapture.Location = new System.Drawing.Point(4, 22);
            this.tabSignatureCapture.Name = "tabSignatureCapture";
            this.tabSignatureCapture.Size = new System.Drawing.Size(478, 257);
            this.tabSignatureCapture.TabIndex = 3;
            this.tabSignatureCapture.Text = "Signature Capture";
            this.tabSignatureCapture.UseVisualStyleBackColor = true;
            // 
            // chkPendisplay
            // 
            this.chkPendisplay.AutoSize = true;
            this.chkPendisplay.Location = new System.Drawing.Point(326, 111);
            this.chkPendisplay.Name = "chkPendisplay";
            this.chkPendisplay.Size = new System.Drawing.Size(116, 17);
            this.chkPendisplay.TabIndex = 15;
            this.chkPendisplay.Text = "Enable Pen Display";
            this.chkPendisplay.UseVisualStyleBackColor = true;
            this.chkPendisplay.Visible = false;
            // 
            // gbSignatureDetails
            // 
            this.gbSignatureDetails.Controls.Add(this.label2);
            this.gbSignatureDetails.Controls.Add(this.lblFntSize);
            this.gbSignatureDetails.Controls.Add(this.lblSignPositionLabel);
            this.gbSignatureDetails.Controls.Add(this.cmbSignaturePosition);
            this.gbSignatureDetails.Controls.Add(this.numUpDownFontSize);
            this.gbSignatureDetails.Location = new System.Drawing.Point(12, 15);
            this.gbSignatureDetails.Name = "gbSignatureDetails";
            this.gbSignatureDetails.Size = new System.Drawing.Size(430, 75);
            this.gbSignatureDetails.TabIndex = 3;
            this.gbSignatureDetails.TabStop = false;
            this.gbSignatureDetails.Text = "Signature Details";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 24;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.Visible = false;
            // 
            // lblFntSize
            // 
            this.lblFntSize.AutoSize = true;
            this.lblFntSize.Location = new System.Drawing.Point(141, 47);
            this.lblFntSize.Name = "lblFntSize";
            this.lblFntSize.Size = new System.Drawing.Size(55, 13);
            this.lblFntSize.TabIndex = 23;
            this.lblFntSize.Text = "Font Size:";
            this.lblFntSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSignPositionLabel
            // 
            this.lblSignPositionLabel.AutoSize = true;
            this.lblSignPositionLabel.Location = new System.Drawing.Point(64, 22);
            this.lblSignPositionLabel.Name = "lblSignPositionLabel";
            this.lblSignPositionLabel.Size = new System.Drawing.Size(135, 13);
            this.lblSignPositionLabel.TabIndex = 22;
            this.lblSignPositionLabel.Text = "Signature Details Position: ";
            this.lblSignPositionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbSignaturePosition
            // 
            this.cmbSignaturePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSignaturePosition.FormattingEnabled = true;
            this.cmbSignaturePosition.Location = new System.Drawing.Point(202, 19);
            this.cmbSignaturePosition.Name = "cmbSignaturePosition";
            this.cmbSignaturePosition.Size = new System.Drawing.Size(135, 21);
            this.cmbSignaturePosition.TabIndex = 11;
            this.cmbSignaturePosition.SelectedIndexChanged += new System.EventHandler(this.cmbSignaturePosition_SelectedIndexChanged);
            // 
            // numUpDownFontSize
            // 
            this.numUpDownFontSize.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
            this.numUpDownFontSize.Location = new System.Drawing.Point(202, 45);
            this.numUpDownFontSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUpDownFontSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numUpDownFontSize.Name = "numUpDownFontSize";
            this.numUpDownFontSize.ReadOnly = true;
            this.numUpDownFontSize.Size = new System.Drawing.Size(35, 21);
            this.numUpDownFontSize.TabIndex = 21;
            this.numUpDownFontSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numUpDownFontSize.ValueChanged += new System.EventHandler(this.numUpDownFontSize_ValueChanged);
            // 
            // gbSignatureDrawingOption
            // 
            this.gbSignatureDrawingOption.Controls.Add(this.txtSignaturePoints);
            this.gbSignatureDrawingOption.Controls.Add(this.lblSignaturePoints);
            this.gbSignatureDrawingOption.Controls.Add(this.cmbInkthickness);
            this.gbSignatureDrawingOption.Controls.Add(this.lblInkThickness);
            this.gbSignatureDrawingOption.Controls.Add(this.btnInkColor);
            this.gbSignatureDrawingOption.Controls.Add(this.txtInkColor);
            this.gbSignatureDrawingOption.Controls.Add(this.lblInkColor);
            this.gbSignatureDrawingOption.Location = new System.Drawing.Point(12, 147);
            this.gbSignatureDrawingOption.Name = "gbSignatureDrawingOption";
            this.gbSignatureDrawingOption.Size = new System.Drawing.Size(430, 92);
            this.gbSignatureDrawingOption.TabIndex = 14;
            this.gbSignatureDrawingOption.TabStop = false;
            this.gbSignatureDrawingOption.Text = "Signature Drawing Options";
            // 
            // txtSignaturePoints
            // 
            this.txtSignaturePoints.Location = new System.Drawing.Point(298, 62);
            this.txtSignaturePoints.Name = "txtSignaturePoints";
            this.txtSignaturePoints.Size = new System.Drawing.Size(71, 21);
            this.txtSignaturePoints.TabIndex = 14;
            this.txtSignaturePoints.TextChanged += new System.EventHandler(this.txtSignaturePoints_TextChanged);
            this.txtSignaturePoints.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSignaturePoints_KeyPress);
            // 
            // lblSignaturePoints
            // 
            this.lblSignaturePoints.AutoSize = true;
            this.lblSignaturePoints.Location = new System.Drawing.Point(12, 64);
            this.lblSignaturePoints.Name = "lblSignaturePoints";
            this.lblSignaturePoints.Size = new System.Drawing.Size(277, 13);
            this.lblSignaturePoints.TabIndex = 13;
            this.lblSignaturePoints.Text = "Minimum number of points required for a valid signature:";
            // 
            // cmbInkthickness
            // 
            this.cmbInkthickness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInkthickness.FormattingEnabled = true;
            this.cmbInkthickness.Location = new System.Drawing.Point(276, 21);
            this.cmbInkthickness.Name = "cmbInkthickness";
            this.cmbInkthickness.Size = new System.Drawing.Size(42, 21);
            this.cmbInkthickness.TabIndex = 12;
            this.cmbInkthickness.SelectedIndexChanged += new System.EventHandler(this.cmbPenthickness_SelectedIndexChanged);
            // 
            // lblInkThickness
            // 
            this.lblInkThickness.AutoSize = true;
            this.lblInkThickness.Location = new System.Drawing.Point(195, 23);
            this.lblInkThickness.Name = "lblInkThickness";
            this.lblInkThickness.Size = new System.Drawing.Size(75, 13);
            this.lblInkThickness.TabIndex = 3;
            this.lblInkThickness.Text = "Ink Thickness:";
            // 
            // btnInkColor
            // 
            this.btnInkColor.Location = new System.Drawing.Point(119, 21);
            this.btnInkColor.Name = "btnInkColor";
            this.btnInkColor.Size = new System.Drawing.Size(49, 20);
            this.btnInkColor.TabIndex = 2;
            this.btnInkColor.Text = "Color";
            this.btnInkColor.UseVisualStyleBackColor = true;
            this.btnInkColor.Click += new System.EventHandler(this.btnInkColor_Click);
            // 
            // txtInkColor
            // 
            this.txtInkColor.Location = new System.Drawing.Point(70, 21);
            this.txtInkColor.Name = "txtInkColor";
            this.txtInkColor.ReadOnly = true;
            this.txtInkColor.Size = new System.Drawing.Size(40, 21);
            this.txtInkColor.TabIndex = 1;
            // 
            // lblInkColor
            // 
            this.lblInkColor.AutoSize = true;
            this.lblInkColor.Location = new System.Drawing.Point(12, 23);
            this.lblInkColor.Name = "lblInkColor";
            this.lblInkColor.Size = new System.Drawing.Size(54, 13);
            this.lblInkColor.TabIndex = 0;
            this.lblInkColor.Text = "Ink Color:";
            // 
            // gbSignatureProcessing
            // 
            this.gbSignatureProcessing.Controls.Add(this.txtMaxEnlargeFactorValue);
            this.gbSignatureProcessing.Controls.Add(this.chkMaxEnlargeFactor);
            this.gbSignatureProcessing.Location = new System.Drawing.Point(12, 94);
            this.gbSignatureProcessing.Name = "gbSignatureProcessing";
            this.gbSignatureProcessing.Size = new System.Drawing.Size(280, 50);
            this.gbSignatureProcessing.TabIndex = 13;
            this.gbSignatureProcessing.TabStop = false;
            this.gbSignatureProcessing.Text = "Signature Processing";
            // 
            // txtMaxEnlargeFactorValue
            // 
            this.txtMaxEnlargeFactorValue.Location = new System.Drawing.Point(198, 17);
            this.txtMaxEnlargeFactorValue.MaxLength = 3;
            this.txtMaxEnlargeFactorValue.Name = "txtMaxEnlargeFactorValue";
            this.txtMaxEnlargeFactorValue.Size = new System.Drawing.Size(27, 21);
            this.txtMaxEnlargeFactorValue.TabIndex = 2;
            this.txtMaxEnlargeFactorValue.Text = "0";
            this.txtMaxEnlargeFactorValue.TextChanged += new System.EventHandler(this.txtMaxEnlargeFactorValue_TextChanged);
            this.txtMaxEnlargeFactorValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMaxEnlargeFactorValue_KeyPress);
            // 
            // chkMaxEnlargeFactor
            // 
            this.chkMaxEnlargeFactor.AutoSize = true;
            this.chkMaxEnlargeFactor.Location = new System.Drawing.Point(6, 19);
            this.chkMaxEnlargeFactor.Name = "chkMaxEnlargeFactor";
            this.chkMaxEnlargeFactor.Size = new System.Drawing.Size(191, 17);
            this.chkMaxEnlargeFactor.TabIndex = 1;
            this.chkMaxEnlargeFactor.Text = "Maximum Enlargement Percentage";
            this.chkMaxEnlargeFactor.UseVisualStyleBackColor = true;
            this.chkMaxEnlargeFactor.CheckedChanged += new System.EventHandler(this.chkMaxEnlargeFactor_CheckedChanged);
            // 
            // tabComments
            // 
            this.tabComments.BackColor = System.Drawing.Color.Transparent;
            this.tabComments.Controls.Add(this.commentsbox);
            this.tabComments.Location = new System.Drawing.Point(4, 22);
            this.tabComments.Name = "tabComments";
            this.tabComments.Padding = new System.Windows.Forms.Padding(3);
            this.tabComments.Size = new System.Drawing.Size(478, 257);
            this.tabComments.TabIndex = 1;
            this.tabComments.Text = "Font";
            this.tabComments.UseVisualStyleBackColor = true;
            // 
            // commentsbox
            // 
            this.commentsbox.Controls.Add(this.label1);
            this.commentsbox.Controls.Add(this.gbFontEffects);
            this.commentsbox.Controls.Add(this.gbSample);
            this.commentsbox.Controls.Add(this.cmbFontSize);
            this.commentsbox.Controls.Add(this.cmbFontStyle);
            this.commentsbox.Controls.Add(this.lblFontStyle);
            this.commentsbox.Controls.Add(this.cmbFontType);
            this.commentsbox.Controls.Add(this.lblFontSize);
            this.commentsbox.Controls.Add(this.lblFont);
            this.commentsbox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commentsbox.Location = new System.Drawing.Point(3, 3);
            this.commentsbox.Name = "commentsbox";
            this.commentsbox.Size = new System.Drawing.Size(455, 179);
            this.commentsbox.TabIndex = 0;
            this.commentsbox.TabStop = false;
            this.commentsbox.Text = "Font Options";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 150);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(372, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "* These font options apply to entries displayed in form fields and comments.";
            // 
            // gbFontEffects
            // 
            this.gbFontEffects.Controls.Add(this.btnColor);
            this.gbFontEffects.Controls.Add(this.txtColor);
            this.gbFontEffects.Location = new System.Drawing.Point(6, 62);
            this.gbFontEffects.Name = "gbFontEffects";
            this.gbFontEffects.Size = new System.Drawing.Size(170, 69);
            this.gbFontEffects.TabIndex = 15;
            this.gbFontEffects.TabStop = false;
            this.gbFontEffects.Text = "Font Effects";
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(66, 33);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(49, 20);
            this.btnColor.TabIndex = 2;
            this.btnColor.Text = "Color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtColor
            // 
            this.txtColor.Location = new System.Drawing.Point(15, 33);
            this.txtColor.Name = "txtColor";
            this.txtColor.ReadOnly = true;
            this.txtColor.Size = new System.Drawing.Size(47, 21);
            this.txtColor.TabIndex = 1;
            // 
            // gbSample
            // 
            this.gbSample.Controls.Add(this.txtSample);
            this.gbSample.Location = new System.Drawing.Point(197, 64);
            this.gbSample.Name = "gbSample";
            this.gbSample.Size = new System.Drawing.Size(196, 65);
            this.gbSample.TabIndex = 14;
            this.gbSample.TabStop = false;
            this.gbSample.Text = "Sample";
            // 
            // txtSample
            // 
            this.txtSample.BackColor = System.Drawing.SystemColors.Control;
            this.txtSample.Location = new System.Drawing.Point(13, 20);
            this.txtSample.Multiline = true;
            this.txtSample.Name = "txtSample";
            this.txtSample.ReadOnly = true;
            this.txtSample.Size = new System.Drawing.Size(172, 32);
            this.txtSample.TabIndex = 0;
            this.txtSample.Text = "ixsaLia Signer";
            this.txtSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSize.FormattingEnabled = true;
            this.cmbFontSize.Location = new System.Drawing.Point(316, 35);
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.Size = new System.Drawing.Size(48, 21);
            this.cmbFontSize.TabIndex = 13;
            this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbFontSize_SelectedIndexChanged);
            // 
            // cmbFontStyle
            // 
            this.cmbFontStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontStyle.FormattingEnabled = true;
            this.cmbFontStyle.Location = new System.Drawing.Point(200, 35);
            this.cmbFontStyle.Name = "cmbFontStyle";
            this.cmbFontStyle.Size = new System.Drawing.Size(81, 21);
            this.cmbFontStyle.TabIndex = 12;
            this.cmbFontStyle.SelectedIndexChanged += new System.EventHandler(this.cmbFontStyle_SelectedIndexChanged);
            // 
            // lblFontStyle
            // 
            this.lblFontStyle.AutoSize = true;
            this.lblFontStyle.Location = new System.Drawing.Point(200, 16);
            this.lblFontStyle.Name = "lblFontStyle";
            this.lblFontStyle.Size = new System.Drawing.Size(56, 13);
            this.lblFontStyle.TabIndex = 11;
            this.lblFontStyle.Text = "Font Style";
            // 
            // cmbFontType
            // 
            this.cmbFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontType.FormattingEnabled = true;
            this.cmbFontType.Location = new System.Drawing.Point(3, 35);
            this.cmbFontType.Name = "cmbFontType";
            this.cmbFontType.Size = new System.Drawing.Size(174, 21);
            this.cmbFontType.TabIndex = 10;
            this.cmbFontType.SelectedIndexChanged += new System.EventHandler(this.cmbFontType_SelectedIndexChanged);
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new System.Drawing.Point(316, 16);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(51, 13);
            this.lblFontSize.TabIndex = 8;
            this.lblFontSize.Text = "Font Size";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFont.Location = new System.Drawing.Point(3, 16);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(59, 13);
            this.lblFont.TabIndex = 0;
            this.lblFont.Text = "Font Name";
            // 
            // tabPencil
            // 
            this.tabPencil.Controls.Add(this.groupBox1);
            this.tabPencil.Location = new System.Drawing.Point(4, 22);
            this.tabPencil.Name = "tabPencil";
            this.tabPencil.Size = new System.Drawing.Size(478, 257);
            this.tabPencil.TabIndex = 2;
            this.tabPencil.Text = "Pencil";
            this.tabPencil.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbPencilwidth);
            this.groupBox1.Controls.Add(this.lblLineWidth);
            this.groupBox1.Controls.Add(this.btnPencilColor);
            this.groupBox1.Controls.Add(this.txtPencilColor);
            this.groupBox1.Controls.Add(this.lbllinecolor);
            this.groupBox1.Location = new System.Drawing.Point(8, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(389, 155);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Pencil Drawing Options";
            // 
            // cmbPencilwidth
            // 
            this.cmbPencilwidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPencilwidth.FormattingEnabled = true;
            this.cmbPencilwidth.Location = new System.Drawing.Point(79, 63);
            this.cmbPencilwidth.Name = "cmbPencilwidth";
            this.cmbPencilwidth.Size = new System.Drawing.Size(40, 21);
            this.cmbPencilwidth.TabIndex = 4;
            this.cmbPencilwidth.SelectedIndexChanged += new System.EventHandler(this.cmbPencilwidth_SelectedIndexChanged);
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.AutoSize = true;
            this.lblLineWidth.Location = new System.Drawing.Point(11, 64);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.Size = new System.Drawing.Size(61, 13);
            this.lblLineWidth.TabIndex = 3;
            this.lblLineWidth.Text = "Line Width:";
            // 
            // btnPencilColor
            // 
            this.btnPencilColor.Location = new System.Drawing.Point(134, 22);
            this.btnPencilColor.Name = "btnPencilColor";
            this.btnPencilColor.Size = new System.Drawing.Size(49, 20);
            this.btnPencilColor.TabIndex = 2;
            this.btnPencilColor.Text = "Color";
            this.btnPencilColor.UseVisualStyleBackColor = true;
            this.btnPencilColor.Click += new System.EventHandler(this.btnPencilColor_Click);
            // 
            // txtPencilColor
            // 
            this.txtPencilColor.Location = new System.Drawing.Point(76, 22);
            this.txtPencilColor.Name = "txtPencilColor";
            this.txtPencilColor.ReadOnly = true;
            this.txtPencilColor.Size = new System.Drawing.Size(49, 21);
            this.txtPencilColor.TabIndex = 1;
            // 
            // lbllinecolor
            // 
            this.lbllinecolor.AutoSize = true;
            this.lbllinecolor.Location = new System.Drawing.Point(11, 25);
            this.lbllinecolor.Name = "lbllinecolor";
            this.lbllinecolor.Size = new System.Drawing.Size(58, 13);
            this.lbllinecolor.TabIndex = 0;
            this.lbllinecolor.Text = "Line Color:";
            // 
            // tabStamp
            // 
            this.tabStamp.Controls.Add(this.grpStaticStampConfig);
            this.tabStamp.Controls.Add(this.grpDynamicStampConfig);
            this.tabStamp.Controls.Add(this.radioDynamicStamp);
            this.tabStamp.Controls.Add(this.radioStaticStamp);
            this.tabStamp.Controls.Add(this.lblStampType);
            this.tabStamp.Location = new System.Drawing.Point(4, 22);
            this.tabStamp.Name = "tabStamp";
            this.tabStamp.Padding = new System.Windows.Forms.Padding(3);
            this.tabStamp.Size = new System.Drawing.Size(478, 257);
            this.tabStamp.TabIndex = 6;
            this.tabStamp.Text = "Stamp";
            this.tabStamp.UseVisualStyleBackColor = true;
            // 
            // grpStaticStampConfig
            // 
            this.grpStaticStampConfig.Controls.Add(this.btncancelStamp);
            this.grpStaticStampConfig.Controls.Add(this.btnStaticStampPreview);
            this.grpStaticStampConfig.Controls.Add(this.cmbSelectStaticStamp);
            this.grpStaticStampConfig.Controls.Add(this.lblStaticStamp);
            this.grpStaticStampConfig.Controls.Add(this.btnRemoveStamp);
            this.grpStaticStampConfig.Controls.Add(this.btnAddStaticStamp);
            this.grpStaticStampConfig.Controls.Add(this.txtStaticStampName);
            this.grpStaticStampConfig.Controls.Add(this.lblStaticStampName);
            this.grpStaticStampConfig.Controls.Add(this.btnStaticStampBrowse);
            this.grpStaticStampConfig.Controls.Add(this.txtStaticStampPath);
            this.grpStaticStampConfig.Controls.Add(this.lblStaticStampImage);
            this.grpStaticStampConfig.Location = new System.Drawing.Point(41, 55);
            this.grpStaticStampConfig.Name = "grpStaticStampConfig";
            this.grpStaticStampConfig.Size = new System.Drawing.Size(406, 185);
            this.grpStaticStampConfig.TabIndex = 8;
            this.grpStaticStampConfig.TabStop = false;
            this.grpStaticStampConfig.Text = "Static Stamp Configuration";
            this.grpStaticStampConfig.Visible = false;
            // 
            // btncancelStamp
            // 
            this.btncancelStamp.Location = new System.Drawing.Point(244, 143);
            this.btncancelStamp.Name = "btncancelStamp";
            this.btncancelStamp.Size = new System.Drawing.Size(98, 28);
            this.btncancelStamp.TabIndex = 20;
            this.btncancelStamp.Text = "Cancel";
            this.btncancelStamp.UseVisualStyleBackColor = true;
            this.btncancelStamp.Click += new System.EventHandler(this.btncancelStamp_Click);
            // 
            // btnStaticStampPreview
            // 
            this.btnStaticStampPreview.Location = new System.Drawing.Point(291, 25);
            this.btnStaticStampPreview.Name = "btnStaticStampPreview";
            this.btnStaticStampPreview.Size = new System.Drawing.Size(75, 23);
            this.btnStaticStampPreview.TabIndex = 14;
            this.btnStaticStampPreview.Text = "Preview";
            this.btnStaticStampPreview.UseVisualStyleBackColor = true;
            this.btnStaticStampPreview.Click += new System.EventHandler(this.btnStaticStampPreview_Click);
            // 
            // cmbSelectStaticStamp
            // 
            this.cmbSelectStaticStamp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectStaticStamp.FormattingEnabled = true;
            this.cmbSelectStaticStamp.Location = new System.Drawing.Point(142, 27);
            this.cmbSelectStaticStamp.Name = "cmbSelectStaticStamp";
            this.cmbSelectStaticStamp.Size = new System.Drawing.Size(121, 21);
            this.cmbSelectStaticStamp.TabIndex = 13;
            this.cmbSelectStaticStamp.SelectedIndexChanged += new System.EventHandler(this.cmbSelectStaticStamp_SelectedIndexChanged);
            // 
            // lblStaticStamp
            // 
            this.lblStaticStamp.AutoSize = true;
            this.lblStaticStamp.Location = new System.Drawing.Point(31, 30);
            this.lblStaticStamp.Name = "lblStaticStamp";
            this.lblStaticStamp.Size = new System.Drawing.Size(101, 13);
            this.lblStaticStamp.TabIndex = 12;
            this.lblStaticStamp.Text = "Select static stamp:";
            this.lblStaticStamp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnRemoveStamp
            // 
            this.btnRemoveStamp.Location = new System.Drawing.Point(131, 143);
            this.btnRemoveStamp.Name = "btnRemoveStamp";
            this.btnRemoveStamp.Size = new System.Drawing.Size(98, 28);
            this.btnRemoveStamp.TabIndex = 19;
            this.btnRemoveStamp.Text = "&Remove";
            this.btnRemoveStamp.UseVisualStyleBackColor = true;
            this.btnRemoveStamp.Click += new System.EventHandler(this.btnRemoveStamp_Click);
            // 
            // btnAddStaticStamp
            // 
            this.btnAddStaticStamp.Location = new System.Drawing.Point(18, 143);
            this.btnAddStaticStamp.Name = "btnAddStaticStamp";
            this.btnAddStaticStamp.Size = new System.Drawing.Size(98, 28);
            this.btnAddStaticStamp.TabIndex = 18;
            this.btnAddStaticStamp.Text = "&Add New";
            this.btnAddStaticStamp.UseVisualStyleBackColor = true;
            this.btnAddStaticStamp.Click += new System.EventHandler(this.btnAddStaticStamp_Click);
            // 
            // txtStaticStampName
            // 
            this.txtStaticStampName.Location = new System.Drawing.Point(142, 60);
            this.txtStaticStampName.MaxLength = 20;
            this.txtStaticStampName.Name = "txtStaticStampName";
            this.txtStaticStampName.Size = new System.Drawing.Size(121, 21);
            this.txtStaticStampName.TabIndex = 15;
            this.txtStaticStampName.TextChanged += new System.EventHandler(this.txtStaticStampName_TextChanged);
            this.txtStaticStampName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStaticStampName_KeyPress);
            // 
            // lblStaticStampName
            // 
            this.lblStaticStampName.AutoSize = true;
            this.lblStaticStampName.Location = new System.Drawing.Point(7, 60);
            this.lblStaticStampName.Name = "lblStaticStampName";
            this.lblStaticStampName.Size = new System.Drawing.Size(127, 13);
            this.lblStaticStampName.TabIndex = 8;
            this.lblStaticStampName.Text = "Enter static stamp name:";
            this.lblStaticStampName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnStaticStampBrowse
            // 
            this.btnStaticStampBrowse.Location = new System.Drawing.Point(291, 106);
            this.btnStaticStampBrowse.Name = "btnStaticStampBrowse";
            this.btnStaticStampBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnStaticStampBrowse.TabIndex = 17;
            this.btnStaticStampBrowse.Text = "Browse";
            this.btnStaticStampBrowse.UseVisualStyleBackColor = true;
            this.btnStaticStampBrowse.Click += new System.EventHandler(this.btnStaticStampBrowse_Click);
            // 
            // txtStaticStampPath
            // 
            this.txtStaticStampPath.Location = new System.Drawing.Point(18, 106);
            this.txtStaticStampPath.Name = "txtStaticStampPath";
            this.txtStaticStampPath.ReadOnly = true;
            this.txtStaticStampPath.Size = new System.Drawing.Size(253, 21);
            this.txtStaticStampPath.TabIndex = 16;
            // 
            // lblStaticStampImage
            // 
            this.lblStaticStampImage.AutoSize = true;
            this.lblStaticStampImage.Location = new System.Drawing.Point(6, 86);
            this.lblStaticStampImage.Name = "lblStaticStampImage";
            this.lblStaticStampImage.Size = new System.Drawing.Size(154, 13);
            this.lblStaticStampImage.TabIndex = 5;
            this.lblStaticStampImage.Text = "Select the  Static Stamp Image";
            this.lblStaticStampImage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpDynamicStampConfig
            // 
            this.grpDynamicStampConfig.Controls.Add(this.btnBrowse);
            this.grpDynamicStampConfig.Controls.Add(this.txtBackgrondImagePath);
            this.grpDynamicStampConfig.Controls.Add(this.lblBackgroundImage);
            this.grpDynamicStampConfig.Controls.Add(this.btnDynamicStampPreview);
            this.grpDynamicStampConfig.Controls.Add(this.lblDynamicConfig);
            this.grpDynamicStampConfig.Controls.Add(this.txtField3);
            this.grpDynamicStampConfig.Controls.Add(this.txtField2);
            this.grpDynamicStampConfig.Controls.Add(this.txtField1);
            this.grpDynamicStampConfig.Location = new System.Drawing.Point(41, 55);
            this.grpDynamicStampConfig.Name = "grpDynamicStampConfig";
            this.grpDynamicStampConfig.Size = new System.Drawing.Size(400, 179);
            this.grpDynamicStampConfig.TabIndex = 9;
            this.grpDynamicStampConfig.TabStop = false;
            this.grpDynamicStampConfig.Text = "Dynamic Stamp Configuration";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(291, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtBackgrondImagePath
            // 
            this.txtBackgrondImagePath.Enabled = false;
            this.txtBackgrondImagePath.Location = new System.Drawing.Point(17, 34);
            this.txtBackgrondImagePath.Name = "txtBackgrondImagePath";
            this.txtBackgrondImagePath.Size = new System.Drawing.Size(253, 21);
            this.txtBackgrondImagePath.TabIndex = 6;
            this.txtBackgrondImagePath.TextChanged += new System.EventHandler(this.txtField1_TextChanged);
            // 
            // lblBackgroundImage
            // 
            this.lblBackgroundImage.AutoSize = true;
            this.lblBackgroundImage.Location = new System.Drawing.Point(14, 17);
            this.lblBackgroundImage.Name = "lblBackgroundImage";
            this.lblBackgroundImage.Size = new System.Drawing.Size(232, 13);
            this.lblBackgroundImage.TabIndex = 5;
            this.lblBackgroundImage.Text = "Select the background image of dynamic stamp";
            // 
            // btnDynamicStampPreview
            // 
            this.btnDynamicStampPreview.Location = new System.Drawing.Point(291, 119);
            this.btnDynamicStampPreview.Name = "btnDynamicStampPreview";
            this.btnDynamicStampPreview.Size = new System.Drawing.Size(75, 23);
            this.btnDynamicStampPreview.TabIndex = 12;
            this.btnDynamicStampPreview.Text = "Preview";
            this.btnDynamicStampPreview.UseVisualStyleBackColor = true;
            this.btnDynamicStampPreview.Click += new System.EventHandler(this.btnDynamicStampPreview_Click);
            // 
            // lblDynamicConfig
            // 
            this.lblDynamicConfig.AutoSize = true;
            this.lblDynamicConfig.Location = new System.Drawing.Point(15, 67);
            this.lblDynamicConfig.Name = "lblDynamicConfig";
            this.lblDynamicConfig.Size = new System.Drawing.Size(214, 13);
            this.lblDynamicConfig.TabIndex = 3;
            this.lblDynamicConfig.Text = "Enter the fields to display in dynamic stamp";
            // 
            // txtField3
            // 
            this.txtField3.Location = new System.Drawing.Point(85, 148);
            this.txtField3.MaxLength = 15;
            this.txtField3.Name = "txtField3";
            this.txtField3.Size = new System.Drawing.Size(185, 21);
            this.txtField3.TabIndex = 11;
            this.txtField3.TextChanged += new System.EventHandler(this.txtField1_TextChanged);
            // 
            // txtField2
            // 
            this.txtField2.Location = new System.Drawing.Point(85, 121);
            this.txtField2.MaxLength = 15;
            this.txtField2.Name = "txtField2";
            this.txtField2.Size = new System.Drawing.Size(185, 21);
            this.txtField2.TabIndex = 9;
            this.txtField2.TextChanged += new System.EventHandler(this.txtField1_TextChanged);
            // 
            // txtField1
            // 
            this.txtField1.Location = new System.Drawing.Point(85, 94);
            this.txtField1.MaxLength = 15;
            this.txtField1.Name = "txtField1";
            this.txtField1.Size = new System.Drawing.Size(185, 21);
            this.txtField1.TabIndex = 8;
            this.txtField1.TextChanged += new System.EventHandler(this.txtField1_TextChanged);
            // 
            // radioDynamicStamp
            // 
            this.radioDynamicStamp.AutoSize = true;
            this.radioDynamicStamp.Location = new System.Drawing.Point(183, 23);
            this.radioDynamicStamp.Name = "radioDynamicStamp";
            this.radioDynamicStamp.Size = new System.Drawing.Size(65, 17);
            this.radioDynamicStamp.TabIndex = 8;
            this.radioDynamicStamp.Text = "Dynamic";
            this.radioDynamicStamp.UseVisualStyleBackColor = true;
            // 
            // radioStaticStamp
            // 
            this.radioStaticStamp.AutoSize = true;
            this.radioStaticStamp.Checked = true;
            this.radioStaticStamp.Location = new System.Drawing.Point(112, 23);
            this.radioStaticStamp.Name = "radioStaticStamp";
            this.radioStaticStamp.Size = new System.Drawing.Size(52, 17);
            this.radioStaticStamp.TabIndex = 7;
            this.radioStaticStamp.TabStop = true;
            this.radioStaticStamp.Text = "Static";
            this.radioStaticStamp.UseVisualStyleBackColor = true;
            this.radioStaticStamp.CheckedChanged += new System.EventHandler(this.radioStaticStamp_CheckedChanged);
            // 
            // lblStampType
            // 
            this.lblStampType.AutoSize = true;
            this.lblStampType.Location = new System.Drawing.Point(38, 25);
            this.lblStampType.Name = "lblStampType";
            this.lblStampType.Size = new System.Drawing.Size(68, 13);
            this.lblStampType.TabIndex = 6;
            this.lblStampType.Text = "Stamp Type:";
            // 
            // tabTextComment
            // 
            this.tabTextComment.Controls.Add(this.grpTextComment);
            this.tabTextComment.Location = new System.Drawing.Point(4, 22);
            this.tabTextComment.Name = "tabTextComment";
            this.tabTextComment.Padding = new System.Windows.Forms.Padding(3);
            this.tabTextComment.Size = new System.Drawing.Size(478, 257);
            this.tabTextComment.TabIndex = 7;
            this.tabTextComment.Text = "Text Comment";
            this.tabTextComment.UseVisualStyleBackColor = true;
            // 
            // grpTextComment
            // 
            this.grpTextComment.Controls.Add(this.chkEditComment);
            this.grpTextComment.Location = new System.Drawing.Point(20, 23);
            this.grpTextComment.Name = "grpTextComment";
            this.grpTextComment.Size = new System.Drawing.Size(340, 71);
            this.grpTextComment.TabIndex = 4;
            this.grpTextComment.TabStop = false;
            this.grpTextComment.Text = "Text Comment";
            // 
            // chkEditComment
            // 
            this.chkEditComment.AutoSize = true;
            this.chkEditComment.Location = new System.Drawing.Point(17, 37);
            this.chkEditComment.Name = "chkEditComment";
            this.chkEditComment.Size = new System.Drawing.Size(246, 17);
            this.chkEditComment.TabIndex = 0;
            this.chkEditComment.Text = "Make text comments in the document editable";
            this.chkEditComment.UseVisualStyleBackColor = true;
            this.chkEditComment.CheckedChanged += new System.EventHandler(this.chkEditComment_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(67, 304);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(98, 26);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(221, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(375, 304);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(98, 26);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(509, 342);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabPreferences);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ixsaLia Signer Preferences";
            this.Load += new System.EventHandler(this.PreferencesForm_Load);
            this.tabPreferences.ResumeLayout(false);
            this.tabSignerInfo.ResumeLayout(false);
            this.gbSignerInfo.ResumeLayout(false);
            this.gbSignerInfo.PerformLayout();
            this.tabSignatureCapture.ResumeLayout(false);
            this.tabSignatureCapture.PerformLayout();
            this.gbSignatureDetails.ResumeLayout(false);
            this.gbSignatureDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownFontSize)).EndInit();
            this.gbSignatureDrawingOption.ResumeLayout(false);
            this.gbSignatureDrawingOption.PerformLayout();
            this.gbSignatureProcessing.ResumeLayout(false);
            this.gbSignatureProcessing.PerformLayout();
            this.tabComments.ResumeLayout(false);
            this.commentsbox.ResumeLayout(false);
            this.commentsbox.PerformLayout();
            this.gbFontEffects.ResumeLayout(false);
            this.gbFontEffects.PerformLayout();
            this.gbSample.ResumeLayout(false);
            this.gbSample.PerformLayout();
            this.tabPencil.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabStamp.ResumeLayout(false);
            this.tabStamp.PerformLayout();
            this.grpStaticStampConfig.ResumeLayout(false);
            this.grpStaticStampConfig.PerformLayout();
            this.grpDynamicStampConfig.ResumeLayout(false);
            this.grpDynamicStampConfig.PerformLayout();
            this.tabTextComment.ResumeLayout(false);
            this.grpTextComment.ResumeLayout(false);
            this.grpTextComment.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabPreferences;
        private System.Windows.Forms.TabPage tabComments;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.GroupBox commentsbox;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Label lblFontSize;
        private System.Windows.Forms.ComboBox cmbFontType;
        private System.Windows.Forms.Label lblFontStyle;
        private System.Windows.Forms.ComboBox cmbFontStyle;
        private System.Windows.Forms.ComboBox cmbFontSize;
        private System.Windows.Forms.GroupBox gbSample;
        private System.Windows.Forms.TextBox txtSample;
        private System.Windows.Forms.GroupBox gbFontEffects;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.TextBox txtColor;
        private System.Windows.Forms.TabPage tabPencil;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtPencilColor;
        private System.Windows.Forms.Label lbllinecolor;
        private System.Windows.Forms.Button btnPencilColor;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.ComboBox cmbPencilwidth;
        private System.Windows.Forms.TabPage tabSignatureCapture;
        private System.Windows.Forms.TabPage tabSignerInfo;
        private System.Windows.Forms.GroupBox gbSignerInfo;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.Label lbleMail;
        private System.Windows.Forms.TextBox txteMail;
        private System.Windows.Forms.GroupBox gbSignatureDrawingOption;
        private System.Windows.Forms.Button btnInkColor;
        private System.Windows.Forms.TextBox txtInkColor;
        private System.Windows.Forms.Label lblInkColor;
        private System.Windows.Forms.GroupBox gbSignatureProcessing;
        private System.Windows.Forms.TextBox txtMaxEnlargeFactorValue;
        private System.Windows.Forms.CheckBox chkMaxEnlargeFactor;
        private System.Windows.Forms.ComboBox cmbSignaturePosition;
        private System.Windows.Forms.ComboBox cmbSelectSigner;
        private System.Windows.Forms.Label lblSelectSigner;
        private System.Windows.Forms.Button btnRemoveSigner;
        private System.Windows.Forms.Button btnAddSigner;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInkThickness;
        private System.Windows.Forms.ComboBox cmbInkthickness;
        private System.Windows.Forms.GroupBox gbSignatureDetails;
        private System.Windows.Forms.TabPage tabStamp;
        private System.Windows.Forms.TextBox txtSignaturePoints;
        private System.Windows.Forms.Label lblSignaturePoints;
        private System.Windows.Forms.CheckBox chkPendisplay;
        private System.Windows.Forms.GroupBox grpStaticStampConfig;
        private System.Windows.Forms.Button btncancelStamp;
        private System.Windows.Forms.Button btnStaticStampPreview;
        private System.Windows.Forms.ComboBox cmbSelectStaticStamp;
        private System.Windows.Forms.Label lblStaticStamp;
        private System.Windows.Forms.Button btnRemoveStamp;
        private System.Windows.Forms.Button btnAddStaticStamp;
        private System.Windows.Forms.TextBox txtStaticStampName;
        private System.Windows.Forms.Label lblStaticStampName;
        private System.Windows.Forms.TextBox txtStaticStampPath;
        private System.Windows.Forms.Label lblStaticStampImage;
        private System.Windows.Forms.GroupBox grpDynamicStampConfig;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtBackgrondImagePath;
        private System.Windows.Forms.Label lblBackgroundImage;
        private System.Windows.Forms.Button btnDynamicStampPreview;
        private System.Windows.Forms.Label lblDynamicConfig;
        private System.Windows.Forms.TextBox txtField3;
        private System.Windows.Forms.TextBox txtField2;
        private System.Windows.Forms.TextBox txtField1;
        private System.Windows.Forms.RadioButton radioDynamicStamp;
        private System.Windows.Forms.RadioButton radioStaticStamp;
        private System.Windows.Forms.Label lblStampType;
        private System.Windows.Forms.TabPage tabTextComment;
        private System.Windows.Forms.GroupBox grpTextComment;
        private System.Windows.Forms.CheckBox chkEditComment;
        protected internal System.Windows.Forms.NumericUpDown numUpDownFontSize;
        private System.Windows.Forms.Label lblFntSize;
        private System.Windows.Forms.Label lblSignPositionLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnStaticStampBrowse;
    }
}
