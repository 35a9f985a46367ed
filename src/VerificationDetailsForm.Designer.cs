namespace SignTool
{
    partial class VerificationDetailsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabSigProps;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtValidityInfo;
        private System.Windows.Forms.Label lblValidity;
        private System.Windows.Forms.TextBox txtVerifiedDate;
        private System.Windows.Forms.Label lblVerified;
        private System.Windows.Forms.Label lblSigned;
        private System.Windows.Forms.TextBox txtSignedDate;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox txtemail;
        private System.Windows.Forms.Label lbleMail;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txtPublicKeyData;
        private System.Windows.Forms.TextBox txtRawCertificateData;
        private System.Windows.Forms.Label lblRawCertificateData;
        private System.Windows.Forms.Label lblSignatureAlgorithm;
        private System.Windows.Forms.TextBox txtSignatureAlgorithm;
        private System.Windows.Forms.Label lblPublicKeyData;
        private System.Windows.Forms.Label lblPublicKeyAlgorithm;
        private System.Windows.Forms.TextBox txtPublicKeyAlgorithm;
        private System.Windows.Forms.Label lblVersionNo;
        private System.Windows.Forms.TextBox txtVersionNo;
        private System.Windows.Forms.Label lblSerialNo;
        private System.Windows.Forms.TextBox txtSerialNo;
        private System.Windows.Forms.TextBox txtThumbprint;
        private System.Windows.Forms.Label lblThumbprint;
        private System.Windows.Forms.Label lblValidTo;
        private System.Windows.Forms.TextBox txtValidTo;
        private System.Windows.Forms.Label lblValidFrom;
        private System.Windows.Forms.TextBox txtValidFrom;
        private System.Windows.Forms.Label lblIssuer;
        private System.Windows.Forms.TextBox txtIssuer;
        private System.Windows.Forms.Label lblIssuedTo;
        private System.Windows.Forms.TextBox txtIssuedTo;
        public  string SignedDate
        {
            set { txtSignedDate.Text = value; }
        }
        public string VerifiedDate
        {
            set { txtVerifiedDate.Text = value; }
        }
        public string ValidityInfo
        {
            set { txtValidityInfo.Text = value; }
        }
        public string IssuedTo
        {
            set { txtIssuedTo.Text = value; }
        }
        public string Issuer
        {
            set { txtIssuer.Text = value; }
        }

        public string Thumbprint
        {
            set { _strThumbPrint = value; }
        }
        public string ValidFrom
        {
            set { txtValidFrom.Text = value; }
        }
        public string ValidTo
        {
            set { txtValidTo.Text = value; }
        }
        public string SerialNo
        {
            set { txtSerialNo.Text = value; }
        }
        public  string VersionNo
        {
            set { txtVersionNo.Text = value; }
        }
        public string PublicKeyAlgorithm
        {
            set { txtPublicKeyAlgorithm.Text = value; }
        }
        private string _strPublicKeyData = string.Empty;
        public string PublicKeyData
        {
            set { _strPublicKeyData = value; }
        }
        public string SignatureAlgorithm
        {
            set { txtSignatureAlgorithm.Text = value; }
        }
        private string _strRawCertificateData = string.Empty;
        public string RawCertificateData
        {
            set { _strRawCertificateData = value; }
        }
        public string FirstName
        {
            set { txtFirstName.Text = value; }
        }
        public  string LastName
        {
            set { txtLastName.Text = value; }
        }
        public  string eMail
        {
            set { txtemail.Text = value; }
        }
        private string _strThumbPrint = string.Empty;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerificationDetailsForm));
            this.tabSigProps = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtValidityInfo = new System.Windows.Forms.TextBox();
            this.lblValidity = new System.Windows.Forms.Label();
            this.txtVerifiedDate = new System.Windows.Forms.TextBox();
            this.lblVerified = new System.Windows.Forms.Label();
            this.lblSigned = new System.Windows.Forms.Label();
            this.txtSignedDate = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtemail = new System.Windows.Forms.TextBox();
            this.lbleMail = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.txtPublicKeyData = new System.Windows.Forms.TextBox();
            this.txtRawCertificateData = new System.Windows.Forms.TextBox();
            this.lblRawCertificateData = new System.Windows.Forms.Label();
            this.lblSignatureAlgorithm = new System.Windows.Forms.Label();
            this.txtSignatureAlgorithm = new System.Windows.Forms.TextBox();
            this.lblPublicKeyData = new System.Windows.Forms.Label();
            this.lblPublicKeyAlgorithm = new System.Windows.Forms.Label();
            this.txtPublicKeyAlgorithm = new System.Windows.Forms.TextBox();
            this.lblVersionNo = new System.Windows.Forms.Label();
            this.txtVersionNo = new System.Windows.Forms.TextBox();
            this.lblSerialNo = new System.Windows.Forms.Label();
            this.txtSerialNo = new System.Windows.Forms.TextBox();
            this.txtThumbprint = new System.Windows.Forms.TextBox();
            this.lblThumbprint = new System.Windows.Forms.Label();
            this.lblValidTo = new System.Windows.Forms.Label();
            this.txtValidTo = new System.Windows.Forms.TextBox();
            this.lblValidFrom = new System.Windows.Forms.Label();
            this.txtValidFrom = new System.Windows.Forms.TextBox();
            this.lblIssuer = new System.Windows.Forms.Label();
            this.txtIssuer = new System.Windows.Forms.TextBox();
            this.lblIssuedTo = new System.Windows.Forms.Label();
            this.txtIssuedTo = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabSigProps.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSigProps
            // 
            this.tabSigProps.Controls.Add(this.tabPage1);
            this.tabSigProps.Controls.Add(this.tabPage2);
            this.tabSigProps.Controls.Add(this.tabPage3);
            this.tabSigProps.Location = new System.Drawing.Point(11, 10);
            this.tabSigProps.Name = "tabSigProps";
            this.tabSigProps.SelectedIndex = 0;
            this.tabSigProps.Size = new System.Drawing.Size(577, 310);
            this.tabSigProps.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtValidityInfo);
            this.tabPage1.Controls.Add(this.lblValidity);
            this.tabPage1.Controls.Add(this.txtVerifiedDate);
            this.tabPage1.Controls.Add(this.lblVerified);
            this.tabPage1.Controls.Add(this.lblSigned);
            this.tabPage1.Controls.Add(this.txtSignedDate);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(547, 284);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Verification Details";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtValidityInfo
            // 
            this.txtValidityInfo.Location = new System.Drawing.Point(91, 84);
            this.txtValidityInfo.Multiline = true;
            this.txtValidityInfo.Name = "txtValidityInfo";
            this.txtValidityInfo.ReadOnly = true;
            this.txtValidityInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtValidityInfo.Size = new System.Drawing.Size(208, 58);
            this.txtValidityInfo.TabIndex = 12;
            // 
            // lblValidity
            // 
            this.lblValidity.AutoSize = true;
            this.lblValidity.Location = new System.Drawing.Point(40, 88);
            this.lblValidity.Name = "lblValidity";
            this.lblValidity.Size = new System.Drawing.Size(45, 13);
            this.lblValidity.TabIndex = 13;
            this.lblValidity.Text = "Validity:";
            this.lblValidity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVerifiedDate
            // 
            this.txtVerifiedDate.Location = new System.Drawing.Point(91, 57);
            this.txtVerifiedDate.Name = "txtVerifiedDate";
            this.txtVerifiedDate.ReadOnly = true;
            this.txtVerifiedDate.Size = new System.Drawing.Size(208, 21);
            this.txtVerifiedDate.TabIndex = 11;
            // 
            // lblVerified
            // 
            this.lblVerified.AutoSize = true;
            this.lblVerified.Location = new System.Drawing.Point(38, 62);
            this.lblVerified.Name = "lblVerified";
            this.lblVerified.Size = new System.Drawing.Size(47, 13);
            this.lblVerified.TabIndex = 10;
            this.lblVerified.Text = "Verified:";
            this.lblVerified.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSigned
            // 
            this.lblSigned.AutoSize = true;
            this.lblSigned.Location = new System.Drawing.Point(42, 35);
            this.lblSigned.Name = "lblSigned";
            this.lblSigned.Size = new System.Drawing.Size(43, 13);
            this.lblSigned.TabIndex = 9;
            this.lblSigned.Text = "Signed:";
            this.lblSigned.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSignedDate
            // 
            this.txtSignedDate.Location = new System.Drawing.Point(91, 30);
            this.txtSignedDate.Name = "txtSignedDate";
            this.txtSignedDate.ReadOnly = true;
            this.txtSignedDate.Size = new System.Drawing.Size(208, 21);
            this.txtSignedDate.TabIndex = 8;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtemail);
            this.tabPage2.Controls.Add(this.lbleMail);
            this.tabPage2.Controls.Add(this.txtLastName);
            this.tabPage2.Controls.Add(this.lblLastName);
            this.tabPage2.Controls.Add(this.txtFirstName);
            this.tabPage2.Controls.Add(this.lblFirstName);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(547, 284);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Signer Details";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtemail
            // 
            this.txtemail.Location = new System.Drawing.Point(104, 82);
            this.txtemail.Name = "txtemail";
            this.txtemail.ReadOnly = true;
            this.txtemail.Size = new System.Drawing.Size(227, 21);
            this.txtemail.TabIndex = 43;
            // 
            // lbleMail
            // 
            this.lbleMail.AutoSize = true;
            this.lbleMail.Location = new System.Drawing.Point(63, 82);
            this.lbleMail.Name = "lbleMail";
            this.lbleMail.Size = new System.Drawing.Size(35, 13);
            this.lbleMail.TabIndex = 42;
            this.lbleMail.Text = "Email:";
            this.lbleMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(104, 55);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.ReadOnly = true;
            this.txtLastName.Size = new System.Drawing.Size(227, 21);
            this.txtLastName.TabIndex = 41;
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Location = new System.Drawing.Point(36, 55);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(61, 13);
            this.lblLastName.TabIndex = 40;
            this.lblLastName.Text = "Last Name:";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(104, 28);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.ReadOnly = true;
            this.txtFirstName.Size = new System.Drawing.Size(227, 21);
            this.txtFirstName.TabIndex = 39;
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(35, 31);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(62, 13);
            this.lblFirstName.TabIndex = 38;
            this.lblFirstName.Text = "First Name:";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.txtPublicKeyData);
            this.tabPage3.Controls.Add(this.txtRawCertificateData);
            this.tabPage3.Controls.Add(this.lblRawCertificateData);
            this.tabPage3.Controls.Add(this.lblSignatureAlgorithm);
            this.tabPage3.Controls.Add(this.txtSignatureAlgorithm);
            this.tabPage3.Controls.Add(this.lblPublicKeyData);
            this.tabPage3.Controls.Add(this.lblPublicKeyAlgorithm);
            this.tabPage3.Controls.Add(this.txtPublicKeyAlgorithm);
            this.tabPage3.Controls.Add(this.lblVersionNo);
            this.tabPage3.Controls.Add(this.txtVersionNo);
            this.tabPage3.Controls.Add(this.lblSerialNo);
            this.tabPage3.Controls.Add(this.txtSerialNo);
            this.tabPage3.Controls.Add(this.txtThumbprint);
            this.tabPage3.Controls.Add(this.lblThumbprint);
            this.tabPage3.Controls.Add(this.lblValidTo);
            this.tabPage3.Controls.Add(this.txtValidTo);
            this.tabPage3.Controls.Add(this.lblValidFrom);
            this.tabPage3.Controls.Add(this.txtValidFrom);
            this.tabPage3.Controls.Add(this.lblIssuer);
            this.tabPage3.Controls.Add(this.txtIssuer);
            this.tabPage3.Controls.Add(this.lblIssuedTo);
            this.tabPage3.Controls.Add(this.txtIssuedTo);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(569, 284);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Certificate Details";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // txtPublicKeyData
            // 
            this.txtPublicKeyData.Location = new System.Drawing.Point(337, 34);
            this.txtPublicKeyData.Multiline = true;
            this.txtPublicKeyData.Name = "txtPublicKeyData";
            this.txtPublicKeyData.ReadOnly = true;
            this.txtPublicKeyData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPublicKeyData.Size = new System.Drawing.Size(220, 37);
            this.txtPublicKeyData.TabIndex = 37;
            // 
            // txtRawCertificateData
            // 
            this.txtRawCertificateData.Location = new System.Drawing.Point(337, 135);
            this.txtRawCertificateData.Multiline = true;
            this.txtRawCertificateData.Name = "txtRawCertificateData";
            this.txtRawCertificateData.ReadOnly = true;
            this.txtRawCertificateData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRawCertificateData.Size = new System.Drawing.Size(220, 38);
            this.txtRawCertificateData.TabIndex = 41;
            // 
            // lblRawCertificateData
            // 
            this.lblRawCertificateData.AutoSize = true;
            this.lblRawCertificateData.Location = new System.Drawing.Point(337, 115);
            this.lblRawCertificateData.Name = "lblRawCertificateData";
            this.lblRawCertificateData.Size = new System.Drawing.Size(111, 13);
            this.lblRawCertificateData.TabIndex = 42;
            this.lblRawCertificateData.Text = "Raw Certificate Data:";
            // 
            // lblSignatureAlgorithm
            // 
            this.lblSignatureAlgorithm.AutoSize = true;
            this.lblSignatureAlgorithm.Location = new System.Drawing.Point(5, 253);
            this.lblSignatureAlgorithm.Name = "lblSignatureAlgorithm";
            this.lblSignatureAlgorithm.Size = new System.Drawing.Size(105, 13);
            this.lblSignatureAlgorithm.TabIndex = 39;
            this.lblSignatureAlgorithm.Text = "Signature Algorithm:";
            this.lblSignatureAlgorithm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSignatureAlgorithm
            // 
            this.txtSignatureAlgorithm.Location = new System.Drawing.Point(117, 249);
            this.txtSignatureAlgorithm.Name = "txtSignatureAlgorithm";
            this.txtSignatureAlgorithm.ReadOnly = true;
            this.txtSignatureAlgorithm.Size = new System.Drawing.Size(180, 21);
            this.txtSignatureAlgorithm.TabIndex = 40;
            // 
            // lblPublicKeyData
            // 
            this.lblPublicKeyData.AutoSize = true;
            this.lblPublicKeyData.Location = new System.Drawing.Point(337, 15);
            this.lblPublicKeyData.Name = "lblPublicKeyData";
            this.lblPublicKeyData.Size = new System.Drawing.Size(85, 13);
            this.lblPublicKeyData.TabIndex = 38;
            this.lblPublicKeyData.Text = "Public Key Data:";
            // 
            // lblPublicKeyAlgorithm
            // 
            this.lblPublicKeyAlgorithm.AutoSize = true;
            this.lblPublicKeyAlgorithm.Location = new System.Drawing.Point(3, 219);
            this.lblPublicKeyAlgorithm.Name = "lblPublicKeyAlgorithm";
            this.lblPublicKeyAlgorithm.Size = new System.Drawing.Size(107, 13);
            this.lblPublicKeyAlgorithm.TabIndex = 36;
            this.lblPublicKeyAlgorithm.Text = "Public Key Algorithm:";
            this.lblPublicKeyAlgorithm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPublicKeyAlgorithm
            // 
            this.txtPublicKeyAlgorithm.Location = new System.Drawing.Point(117, 216);
            this.txtPublicKeyAlgorithm.Name = "txtPublicKeyAlgorithm";
            this.txtPublicKeyAlgorithm.ReadOnly = true;
            this.txtPublicKeyAlgorithm.Size = new System.Drawing.Size(180, 21);
            this.txtPublicKeyAlgorithm.TabIndex = 35;
            // 
            // lblVersionNo
            // 
            this.lblVersionNo.AutoSize = true;
            this.lblVersionNo.Location = new System.Drawing.Point(48, 181);
            this.lblVersionNo.Name = "lblVersionNo";
            this.lblVersionNo.Size = new System.Drawing.Size(62, 13);
            this.lblVersionNo.TabIndex = 33;
            this.lblVersionNo.Text = "Version No:";
            this.lblVersionNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVersionNo
            // 
            this.txtVersionNo.Location = new System.Drawing.Point(117, 183);
            this.txtVersionNo.Name = "txtVersionNo";
            this.txtVersionNo.ReadOnly = true;
            this.txtVersionNo.Size = new System.Drawing.Size(74, 21);
            this.txtVersionNo.TabIndex = 34;
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.AutoSize = true;
            this.lblSerialNo.Location = new System.Drawing.Point(57, 146);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Size = new System.Drawing.Size(53, 13);
            this.lblSerialNo.TabIndex = 31;
            this.lblSerialNo.Text = "Serial No:";
            this.lblSerialNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSerialNo
            // 
            this.txtSerialNo.Location = new System.Drawing.Point(117, 150);
            this.txtSerialNo.Name = "txtSerialNo";
            this.txtSerialNo.ReadOnly = true;
            this.txtSerialNo.Size = new System.Drawing.Size(180, 21);
            this.txtSerialNo.TabIndex = 32;
            // 
            // txtThumbprint
            // 
            this.txtThumbprint.Location = new System.Drawing.Point(337, 237);
            this.txtThumbprint.Multiline = true;
            this.txtThumbprint.Name = "txtThumbprint";
            this.txtThumbprint.ReadOnly = true;
            this.txtThumbprint.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtThumbprint.Size = new System.Drawing.Size(220, 33);
            this.txtThumbprint.TabIndex = 23;
            // 
            // lblThumbprint
            // 
            this.lblThumbprint.AutoSize = true;
            this.lblThumbprint.Location = new System.Drawing.Point(337, 215);
            this.lblThumbprint.Name = "lblThumbprint";
            this.lblThumbprint.Size = new System.Drawing.Size(65, 13);
            this.lblThumbprint.TabIndex = 24;
            this.lblThumbprint.Text = "Thumbprint:";
            // 
            // lblValidTo
            // 
            this.lblValidTo.AutoSize = true;
            this.lblValidTo.Location = new System.Drawing.Point(62, 115);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Size = new System.Drawing.Size(48, 13);
            this.lblValidTo.TabIndex = 28;
            this.lblValidTo.Text = "Valid To:";
            this.lblValidTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtValidTo
            // 
            this.txtValidTo.Location = new System.Drawing.Point(117, 117);
            this.txtValidTo.Name = "txtValidTo";
            this.txtValidTo.ReadOnly = true;
            this.txtValidTo.Size = new System.Drawing.Size(180, 21);
            this.txtValidTo.TabIndex = 27;
            // 
            // lblValidFrom
            // 
            this.lblValidFrom.AutoSize = true;
            this.lblValidFrom.Location = new System.Drawing.Point(50, 85);
            this.lblValidFrom.Name = "lblValidFrom";
            this.lblValidFrom.Size = new System.Drawing.Size(60, 13);
            this.lblValidFrom.TabIndex = 26;
            this.lblValidFrom.Text = "Valid From:";
            this.lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtValidFrom
            // 
            this.txtValidFrom.Location = new System.Drawing.Point(117, 84);
            this.txtValidFrom.Name = "txtValidFrom";
            this.txtValidFrom.ReadOnly = true;
            this.txtValidFrom.Size = new System.Drawing.Size(180, 21);
            this.txtValidFrom.TabIndex = 25;
            // 
            // lblIssuer
            // 
            this.lblIssuer.AutoSize = true;
            this.lblIssuer.Location = new System.Drawing.Point(69, 50);
            this.lblIssuer.Name = "lblIssuer";
            this.lblIssuer.Size = new System.Drawing.Size(41, 13);
            this.lblIssuer.TabIndex = 22;
            this.lblIssuer.Text = "Issuer:";
            this.lblIssuer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtIssuer
            // 
            this.txtIssuer.Location = new System.Drawing.Point(117, 51);
            this.txtIssuer.Name = "txtIssuer";
            this.txtIssuer.ReadOnly = true;
            this.txtIssuer.Size = new System.Drawing.Size(180, 21);
            this.txtIssuer.TabIndex = 21;
            // 
            // lblIssuedTo
            // 
            this.lblIssuedTo.AutoSize = true;
            this.lblIssuedTo.Location = new System.Drawing.Point(52, 18);
            this.lblIssuedTo.Name = "lblIssuedTo";
            this.lblIssuedTo.Size = new System.Drawing.Size(58, 13);
            this.lblIssuedTo.TabIndex = 19;
            this.lblIssuedTo.Text = "Issued To:";
            this.lblIssuedTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtIssuedTo
            // 
            this.txtIssuedTo.Location = new System.Drawing.Point(117, 18);
            this.txtIssuedTo.Name = "txtIssuedTo";
            this.txtIssuedTo.ReadOnly = true;
            this.txtIssuedTo.Size = new System.Drawing.Size(180, 21);
            this.txtIssuedTo.TabIndex = 20;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(462, 325);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 27);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // VerificationDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(600, 361);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabSigProps);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VerificationDetailsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signature Properties";
            this.Load += new System.EventHandler(VerificationDetailsForm_Load);
            this.tabSigProps.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnOK;
    }
}
