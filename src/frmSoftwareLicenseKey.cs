/*
 * Shows the license key stored on this machine, works out and shows when it expires, and lets the
 * user enter and register a new key. On load, the layout is adjusted for the current culture and
 * localized text is applied. Then the stored key is read through UpdateRegistry and
 * checkLicenseKeyExpiration asks the KSMain COM object for its application record. The Update
 * button trims and length-checks the typed key, validates it with CheckProduct, and registers it
 * online with InstallAndRegister if it is not yet registered. On success it stores the key in the
 * registry and reruns checkLicenseKeyExpiration. _licenseUpdateSuccess records the outcome so the
 * caller can read it after the dialog closes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using System.Globalization;

namespace SignTool
{
    public class frmSoftwareLicenseKey : Form
    {

        //Define log instance
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //Error messages
        private const string ERROR_MSG_LICENSE_KEY_NULL_EMPTY = "Failed to update the application. License key should not be null or empty.";
        private const string ERROR_MSG_WRONG_LICENSE_KEY = "You have entered an invalid license key. The length of the license key should be 29 characters with -s";

        /// <summary>
        /// Check wheather license is updated or not and display messages
        /// "0"- License key updation is sucess
        /// "1"-Not modified;
        /// "2"-License key updation is failed.
        /// </summary>
        public string _licenseUpdateSuccess = "1";

        public frmSoftwareLicenseKey()
        {
            // Builds the controls and hooks up the Load and Click handlers, so it must run before
            // any code touches a control.
            InitializeComponent();
        }

        /// <summary>
        /// Display the license key information of PdocSigner.
        /// </summary>
        private void frmSoftwareLicenseKey_Load(object sender, EventArgs e)
        {
            // Runs before the key is shown, so the label positions and localized captions are
            // final before checkLicenseKeyExpiration hides or resizes anything.
            SetCultureInfoControls();
            UpdateRegistry ur = new UpdateRegistry();
            // The key read here is both shown and passed on; checkLicenseKeyExpiration may then
            // blank the expiry label or collapse the form depending on what the COM object reports
            // for it.
            string strCDKey = ur.GetLicensekeyInfo();
            // Display License Key Info:
            lblCurrentkeyInfo.Text = strCDKey.ToString();

            //check for license key Expiartion
            checkLicenseKeyExpiration(strCDKey);
        }

        #region"Methods"

        /// <summary>
        /// Widens the layout for Spanish and then applies resource strings for every culture.
        /// Worked example with the designer values: the group grows from 535 to 595, the expiry
        /// label moves from X 188 to 248, the text box and current-key label follow it to 248, and
        /// Update moves from 448 to 508, so the 252-wide box ends at 500 and stays clear of the
        /// button.
        /// </summary>
        private void SetCultureInfoControls()
        {
            //if culture info changed according to languages resize controls
            if (CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                this.Width = this.Width + 60;
                grpLicense.Width = grpLicense.Width + 60;
                lblCurrentExpiryDate.SetBounds(lblCurrentExpiryDate.Location.X + 60, lblCurrentExpiryDate.Location.Y,
                                                     lblCurrentExpiryDate.Width, lblCurrentExpiryDate.Height);

                // Reads the expiry label's X after it has already been shifted, so this line and
                // the next must stay after the SetBounds call above or the three value columns
                // stop lining up.
                txtLicenseKey.SetBounds(lblCurrentExpiryDate.Location.X, txtLicenseKey.Location.Y, txtLicenseKey.Width,
                                        txtLicenseKey.Height);

                lblCurrentkeyInfo.SetBounds(lblCurrentExpiryDate.Location.X, lblCurrentkeyInfo.Location.Y,
                                            lblCurrentkeyInfo.Width, lblCurrentkeyInfo.Height);
                btnUpdate.SetBounds(btnUpdate.Location.X + 60, btnUpdate.Location.Y, btnUpdate.Width, btnUpdate.Height);
                // Recenters Close against the width that was just increased, not the designer
                // width.
                btnClose.Left = (this.Width - btnClose.Width) / 2;
            }


            // These captions are assigned outside the culture check, so they replace the designer
            // text in every culture.
            this.Text = ResourceSigner.LicenseKey_Frmname;
            lblnewLicenseKey.Text = ResourceSigner.LicenseKey_New;
            lblLicensekeyExpiry.Text = ResourceSigner.LicenseKey_ExpiryDate;
            lblInfo.Text = ResourceSigner.LicenseKey_Note;
            lblCurrentkey.Text = ResourceSigner.LicenseKey_CurrentLicenseKey;

            grpLicense.Text = ResourceSigner.LicenseKey_LicenseKey;
            btnClose.Text = ResourceSigner.Main_AltClose;
            btnUpdate.Text = ResourceSigner.LicenseKey_Update;
        }


        //This function will call INTERSIGNLib's KSMainClass to read the application info of the license key and display its expiration date.
        private void checkLicenseKeyExpiration(string strCDKey)
        {
            // Unlike the Update handler, no ProductID is set before GetApplication here.
            INTERSIGNLib.KSMain oKSMain = new INTERSIGNLib.KSMainClass();
            INTERSIGNLib.Application objApp = null;
            // With a null or empty key nothing on the form changes, so the expiry label keeps its
            // designer text, which is empty.
            if (!string.IsNullOrEmpty(strCDKey))
            {

                lblCurrentkeyInfo.Text = strCDKey;
                if (log.IsDebugEnabled)
                {
                    log.Debug("HOMESCREEN :: frmSoftwareLicenseKey :: checkLicenseKeyExpiration :: Before calling GetApplication");
                }
                // GetApplication fills objApp through its out parameter; if it stays null, the
                // method leaves the expiry label untouched.
                oKSMain.GetApplication(strCDKey, out objApp);

                if (objApp != null)
                {
                    string strInstallDate = objApp.InstallDate;
                    string strEvntPriad = objApp.TrialPeriod.ToString();
                    // For an unregistered key the expiry is blanked and the trial-period branches
                    // are skipped entirely.
                    if (!objApp.Registered)
                    {
                        lblCurrentExpiryDate.Text = string.Empty;
                        return;
                    }
                    // A positive TrialPeriod is a day count added to the install date. For
                    // example, an install date of 10/01 in a given year with a period of 30 gives
                    // 9 February of that year.
                    if (objApp.TrialPeriod > 0)
                    {
                        var provider = new DateTimeFormatInfo();
                        provider.ShortDatePattern = "dd/MM/yyyy";
                        // Parsing uses a day/month/year short-date pattern. Text that cannot be
                        // parsed makes Convert.ToDateTime throw a FormatException; when this runs
                        // from btnUpdate_Click, that handler's catch block absorbs it.
                        DateTime dt_InstllDate = System.Convert.ToDateTime(strInstallDate, provider);

                        // TrialPeriod goes through the string built earlier and comes back as a
                        // double, because AddDays takes a double.
                        double totalDays = System.Convert.ToDouble(strEvntPriad);
                        DateTime exprDate = dt_InstllDate.AddDays(totalDays);
                        // The format string starts with a space, so the text begins with one. The
                        // month name follows the current culture, because no format provider is
                        // passed.
                        lblCurrentExpiryDate.Text = string.Format("{0: MMMM d, yyyy}", exprDate);
                    }
                    else if (objApp.TrialPeriod == 0)
                    {
                        // A zero TrialPeriod shows the localized "never" text and hides every
                        // control used for entering a new key, then shrinks the layout. With the
                        // designer values (expiry label Top 70, Height 16, group Top 11), the
                        // group becomes 96 high, Close moves to 117, and the client height becomes
                        // 117 + 23 + 20 = 160.
                        lblCurrentExpiryDate.Text = ResourceSigner.LicenseKey_NEVER;
                        lblCurrentkeyInfo.Text = strCDKey;
                        lblnewLicenseKey.Visible = false;
                        txtLicenseKey.Visible = false;
                        btnUpdate.Visible = false;
                        lblInfo.Visible = false;
                        grpLicense.Height = lblCurrentExpiryDate.Top + lblCurrentExpiryDate.Height + 10;
                        btnClose.Top = grpLicense.Top + grpLicense.Height + 10;
                        // The width is taken from the form's outer Width while the height is
                        // computed from the controls.
                        ClientSize = new System.Drawing.Size(this.Width, btnClose.Top + btnClose.Height + 20);
                    }
                    else
                    {
                        // A negative TrialPeriod changes only the key label and leaves the expiry
                        // text as it was.
                        lblCurrentkeyInfo.Text = strCDKey;
                    }
                }
            }
        }

        #endregion

        #region"Update Button Click Event"
        /// <summary>
        /// On clicking update button, user entered licencse key is tried to validate and updates accordingly
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Every failure inside this handler ends in the catch below. The exception is only
            // written to the debug log and no message is shown to the user.
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: In UpdateKey");
                }
                string strCDKey = txtLicenseKey.Text;

                // Whitespace is trimmed before both checks, so a key padded with spaces still
                // passes the 29-character test.
                strCDKey = strCDKey.Trim();
                //check weather license key is empty
                if (string.IsNullOrEmpty(strCDKey))
                {
                    MessageBox.Show(ResourceSigner.LicenseKey_MSG_ERR_EMPTY, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //check weather license key is wrong
                if (strCDKey.Length != 29)
                {
                    // Only the length is checked locally; which characters are allowed and how the
                    // key is split into fields is left to CheckProduct, whose codes 17 and 45
                    // report those problems.
                    MessageBox.Show(ResourceSigner.LicenseKey_MSG_ERR_LENGTH, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: Before callin KSMain");
                }
                // A new COM object is created on every click, and ProductID must be set on it
                // before CheckProduct runs.
                INTERSIGNLib.KSMain oKSMain = new INTERSIGNLib.KSMainClass();
                //set valid product id to check the license key
                oKSMain.ProductID = 3;//3 for PdocSigner

                //Convert the license key to upper case--> constraint
                strCDKey = strCDKey.ToUpper();
                // Filled in only when a COM call returns a non-zero code, and then shown in a
                // message box.
                string strErrMsg = string.Empty;
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: Before calling CheckProduct");
                }
                //validate the entered License key
                int liRet = oKSMain.CheckProduct(strCDKey);

                if (log.IsDebugEnabled)
                {
                    log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: CheckProduct result = " + liRet.ToString());
                }
                //Get the Error code and Display the ResponseText to the user
                if (liRet != 0)
                {

                    // Codes not listed here fall through to the generic unknown-error message.
                    switch (liRet)
                    {
                        case 1:
                            strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_pDocSigner;
                            break;
                        case 7: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field1;
                            break;
                        case 8: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field2;
                            break;
                        case 9: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field3;
                            break;
                        case 10: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field4;
                            break;
                        case 11: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_LastField;
                            break;
                        case 17: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_CHAR_LEN;
                            break;
                        case 45: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_INVALID_CHAR;
                            break;
                        default: strErrMsg = ResourceSigner.LicenseKey_MSG_UNKNOWN_ERR;
                            break;
                    }
                    MessageBox.Show(strErrMsg, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    oKSMain = null;
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: Update CD Key failed. Hence return.");
                    }
                    return;
                }
                //when the license key is valid
                else
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: Before calling IsRegistered.");
                    }
                    // A key that is already registered skips the online registration step and goes
                    // straight to storing the key.
                    if (!oKSMain.IsRegistered(strCDKey))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: IsRegistered failed for the CDKey");
                        }
                        liRet = 0;
                        // set customer information
                        //<MANDATORY> = >Company Name, Full Name, Email 
                        //<OPTIONAL> = >Street,City,State/Province,Zip/Postal Code,Country,Work Phone,Mobile Phone,Fax,Proof_of_Use
                        oKSMain.SetCustDetails(" ", " ", " ", " ", " ", " ", " ", " ", string.Empty, string.Empty, " ");
                        //Assumption : This is a valid CDKey which needs to b registered by calling InstallAndRegister.
                        liRet = oKSMain.InstallAndRegister(strCDKey, "http://license-registration.example/LicenseKey/Registration.aspx");
                        if (liRet != 0)
                        {
                            // Codes 13 and 14 share one message, and so do 23, 24 and 30. Any
                            // unlisted code reuses the authentication-failure text.
                            switch (liRet)
                            {
                                case 0:
                                    strErrMsg = ResourceSigner.LicenseKey_Msg_Register;
                                    break;
                                case 7: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field1;
                                    break;
                                case 8: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field2;
                                    break;
                                case 9: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field3;
                                    break;
                                case 10: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_Field4;
                                    break;
                                case 11: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_LastField;
                                    break;
                                case 13:
                                case 14: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_AUTH;
                                    break;
                                case 16: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_INVALID;
                                    break;
                                case 19: strErrMsg = ResourceSigner.LicenseKey_MSG_ERROR_MACHINEKEY;
                                    break;
                                case 20: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_INVALIDKEY;
                                    break;
                                case 21: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_INF;
                                    break;
                                case 23:
                                case 24:
                                case 30:
                                    strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_AUTHFAILS; break;
                                case 55: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_MAX;
                                    break;
                                default: strErrMsg = ResourceSigner.LicenseKey_MSG_ERR_AUTHFAILS;
                                    break;
                            }
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: " + strErrMsg);
                            }
                        }
                        //if the License key is  valid 
                        if (liRet == 0)
                        {
                            // The status is set to "0" before the registry write and the expiry
                            // refresh, so it stays "0" even if one of those throws.
                            _licenseUpdateSuccess = "0";
                            UpdateRegistry ur = new UpdateRegistry();
                            ur.UpdateLicenseKey(strCDKey.ToString());
                            // Refreshing after the registry write updates the expiry label, and
                            // may collapse the form if the new key has no trial period.
                            checkLicenseKeyExpiration(strCDKey.ToString());
                            MessageBox.Show(ResourceSigner.LicenseKey_Msg_Success, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        //if the license key is not valid
                        else
                        {
                            // Returning here skips clearing the text box, so the rejected key
                            // stays in place for the user to correct.
                            _licenseUpdateSuccess = "2";
                            MessageBox.Show(strErrMsg, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Reached only on the successful registration path; the accepted key moves
                        // from the input box to the current-key label.
                        txtLicenseKey.Text = "";
                        lblCurrentkeyInfo.Text = strCDKey;
                    }
                    //in case the license key is valid and registered
                    else
                    {
                        // Same steps as a successful registration, except that the status is set
                        // only after checkLicenseKeyExpiration returns. An exception there
                        // therefore leaves the status at its earlier value.
                        UpdateRegistry ur = new UpdateRegistry();
                        ur.UpdateLicenseKey(strCDKey.ToString());
                        checkLicenseKeyExpiration(strCDKey.ToString());
                        _licenseUpdateSuccess = "0";
                        MessageBox.Show(ResourceSigner.LicenseKey_Msg_Success, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtLicenseKey.Text = "";
                        lblCurrentkeyInfo.Text = strCDKey;
                    }
                    oKSMain = null;
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: UpdateKey :: Update CD Key failed. Hence return.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDOCSIGNER :: frmSoftwareLicenseKey :: btnUpdate :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region"To close the form"
        /// <summary>
        /// Closes the form
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing returns control to the caller, which can then read _licenseUpdateSuccess.
            this.Close();
        }

        /// <summary>
        /// base.Dispose also disposes the child controls added to this form's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are created and added to the group and the form,
        /// then resumed. Positions here are the starting values that SetCultureInfoControls and
        /// checkLicenseKeyExpiration change at run time. DPI autoscaling based on 96 dpi resizes
        /// the dialog on other screen settings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSoftwareLicenseKey));
            this.grpLicense = new System.Windows.Forms.GroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblnewLicenseKey = new System.Windows.Forms.Label();
            this.lblCurrentExpiryDate = new System.Windows.Forms.Label();
            this.lblLicensekeyExpiry = new System.Windows.Forms.Label();
            this.lblCurrentkeyInfo = new System.Windows.Forms.Label();
            this.lblCurrentkey = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLicense
            // 
            this.grpLicense.Controls.Add(this.lblInfo);
            this.grpLicense.Controls.Add(this.btnUpdate);
            this.grpLicense.Controls.Add(this.txtLicenseKey);
            this.grpLicense.Controls.Add(this.lblnewLicenseKey);
            this.grpLicense.Controls.Add(this.lblCurrentExpiryDate);
            this.grpLicense.Controls.Add(this.lblLicensekeyExpiry);
            this.grpLicense.Controls.Add(this.lblCurrentkeyInfo);
            this.grpLicense.Controls.Add(this.lblCurrentkey);
            this.grpLicense.Font = new System.Drawing.Font("Tahoma", 9.45F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLicense.Location = new System.Drawing.Point(11, 10);
            this.grpLicense.Name = "grpLicense";
            this.grpLicense.Size = new System.Drawing.Size(535, 173);
            this.grpLicense.TabIndex = 0;
            this.grpLicense.TabStop = false;
            this.grpLicense.Text = "License Key";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(6, 145);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(344, 13);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "*You need to be connected to the internet to update the License Key.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.Location = new System.Drawing.Point(448, 104);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(188, 104);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(252, 23);
            this.txtLicenseKey.TabIndex = 3;
            // 
            // lblnewLicenseKey
            // 
            this.lblnewLicenseKey.AutoSize = true;
            this.lblnewLicenseKey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblnewLicenseKey.Location = new System.Drawing.Point(9, 104);
            this.lblnewLicenseKey.Name = "lblnewLicenseKey";
            this.lblnewLicenseKey.Size = new System.Drawing.Size(121, 13);
            this.lblnewLicenseKey.TabIndex = 4;
            this.lblnewLicenseKey.Text = "Enter new license key*:";
            // 
            // lblCurrentExpiryDate
            // 
            this.lblCurrentExpiryDate.AutoSize = true;
            this.lblCurrentExpiryDate.Location = new System.Drawing.Point(188, 70);
            this.lblCurrentExpiryDate.Name = "lblCurrentExpiryDate";
            this.lblCurrentExpiryDate.Size = new System.Drawing.Size(0, 16);
            this.lblCurrentExpiryDate.TabIndex = 2;
            // 
            // lblLicensekeyExpiry
            // 
            this.lblLicensekeyExpiry.AutoSize = true;
            this.lblLicensekeyExpiry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicensekeyExpiry.Location = new System.Drawing.Point(6, 72);
            this.lblLicensekeyExpiry.Name = "lblLicensekeyExpiry";
            this.lblLicensekeyExpiry.Size = new System.Drawing.Size(179, 13);
            this.lblLicensekeyExpiry.TabIndex = 2;
            this.lblLicensekeyExpiry.Text = "Current license key expiration date:";
            // 
            // lblCurrentkeyInfo
            // 
            this.lblCurrentkeyInfo.AutoSize = true;
            this.lblCurrentkeyInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentkeyInfo.Location = new System.Drawing.Point(188, 36);
            this.lblCurrentkeyInfo.Name = "lblCurrentkeyInfo";
            this.lblCurrentkeyInfo.Size = new System.Drawing.Size(43, 14);
            this.lblCurrentkeyInfo.TabIndex = 1;
            this.lblCurrentkeyInfo.Text = "label2";
            // 
            // lblCurrentkey
            // 
            this.lblCurrentkey.AutoSize = true;
            this.lblCurrentkey.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentkey.Location = new System.Drawing.Point(6, 37);
            this.lblCurrentkey.Name = "lblCurrentkey";
            this.lblCurrentkey.Size = new System.Drawing.Size(107, 13);
            this.lblCurrentkey.TabIndex = 0;
            this.lblCurrentkey.Text = "Current license  Key:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(242, 197);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSoftwareLicenseKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(558, 231);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpLicense);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSoftwareLicenseKey";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Software License Key";
            this.Load += new System.EventHandler(this.frmSoftwareLicenseKey_Load);
            this.grpLicense.ResumeLayout(false);
            this.grpLicense.PerformLayout();
            this.ResumeLayout(false);
        }


        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the key, expiry and entry controls, so those controls' Location values are
        /// relative to the group, not the form.
        /// </summary>
        private System.Windows.Forms.GroupBox grpLicense;
        private System.Windows.Forms.Label lblCurrentkey;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label lblCurrentkeyInfo;
        private System.Windows.Forms.Label lblnewLicenseKey;
        private System.Windows.Forms.Label lblCurrentExpiryDate;
        private System.Windows.Forms.Label lblLicensekeyExpiry;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblInfo;
        #endregion
    }
}
