/*
 * A signature dialog that fills a signer combo box from an XML config file, sizes itself to the
 * working area of a chosen screen, drives the capture1 pad control from StartSign to
 * CloseConnection, and returns its results through public fields. frmSignatureCapture_Load reads
 * the public configuration fields, so they must be set before the form loads.
 * ChangeFormDisplaySetting lays out the controls at load and again whenever Windows reports a
 * display settings change. OK copies the signature data, the image string and the signer text into
 * the output fields through CompleteSign; Cancel, or OK with no signature, ends with
 * DialogResult.Cancel. Focus and mouse handlers show or hide a soft keyboard on tablet setups, and
 * FormClosing ends the pad connection and kills osk processes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using pDoc.SigCapture;
using Microsoft.Win32;
using System.Diagnostics;

namespace SignTool
{
    /// <summary>
    /// Summary description for frmSignatureCapture.
    /// </summary>
    public class frmSignatureCapture : Form
    {
        #region private Constants

        private const string MSG_MINIMUM_SIGNATURE_POINTS = "The signature does not have enough points to be valid. Please sign again.";

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbSignatureInformation;
        private System.Windows.Forms.TextBox txteMail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.ComboBox cmbSelectSigner;
        private System.Windows.Forms.Label lblSelectSigner;
        private System.Windows.Forms.Label lblStatus;
        /// <summary>
        /// The pad control that every device call goes through: GetDeviceInfo and StartSign at
        /// load, ClearSign, GetSignatureData and GetSignatureImage from the buttons, and
        /// CloseConnection on OK without a signature, on Cancel and when the form closes.
        /// </summary>
        private pDoc.SigCapture.Capture capture1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region private Variables

        /// <summary>
        /// Full path of the signer config file, built in frmSignatureCapture_Load under the common
        /// application data folder.
        /// </summary>
        private string _configFilePath = string.Empty;
        /// <summary>
        /// Holds the loaded config. Both LoadSignerInfo and cmbSelectSigner_SelectedIndexChanged
        /// read it, so the combo box entries and the nodes found on selection come from the same
        /// document.
        /// </summary>
        private XmlDocument _xmlDoc = null;
        private XmlElement _docElement = null;

        #endregion

        #region Global private Variables

        //public variables
        public System.Drawing.Color clrInk = Color.Black;
        /// <summary>
        /// Public fields are the form's interface. Load and CompleteSign read the configuration
        /// fields. CompleteSign writes strSignData, strSignImageData, sFirstName, sLastName and
        /// sEmail, and Cancel clears strSignData.
        /// </summary>
        public bool bTransparency;
        public bool bMaxUpScaleFactorEnabled;
        /// <summary>
        /// Passed to GetSignatureImage together with bMaxUpScaleFactorEnabled. The flag and the
        /// factor go through as a pair.
        /// </summary>
        public float fMaxUpScaleFactor;
        /// <summary>
        /// Requested output size of the signature image. It is passed straight to GetSignatureImage
        /// in CompleteSign.
        /// </summary>
        public int iImgWidth;
        public int iImgHeight;
        public bool isPenDisplayConnected;
        public bool _gemViewDeviceSupport;
        /// <summary>
        /// When true, lblStatus is hidden at load. The focus handlers also skip their first branch,
        /// so only the _tabletPC check can reach the keyboard calls.
        /// </summary>
        public bool _OnlyTopazDeviceSupport;
        public int iScreenNumber;      //For tablet PC with multiple monitor and doc display in tablet
        /// <summary>
        /// The caller's value is handed to capture1.UseTabletDisplay. Load then replaces it from
        /// the detected pad name, and the new value drives layout, the screen choice and the soft
        /// keyboard handlers. capture1 keeps the caller's value.
        /// </summary>
        public bool _useTabletDisplay;           //For wacom devices
        /// <summary>
        /// Applied to capture1.AffirmationText only when not empty, so the control's own value
        /// stays otherwise.
        /// </summary>
        public string strAffirmationText = string.Empty;
        public string strSignData = string.Empty;
        public string strSignImageData = string.Empty;
        public string sFirstName = string.Empty;
        public string sLastName = string.Empty;
        public string sEmail = string.Empty;
        /// <summary>
        /// Index into Screen.AllScreens. It is used only when the tablet display is in use and more
        /// than one screen exists, so it must be a valid index then. It is also passed to
        /// UpdateRegistry.checkDisplayConnected.
        /// </summary>
        public int _ScreenNumber = 0;
        public string strOrientationMode = string.Empty;
        /// <summary>
        /// Handed to capture1.MinSigPoints before StartSign.
        /// </summary>
        public int _MinSignaturePoints = 0;
        /// <summary>
        /// Base ink thickness set before signing. CompleteSign may scale it by _mutipleFactor.
        /// </summary>
        public int _inkThickness = 0;
        /// <summary>
        /// When false, the focus, mouse and closing handlers act as though the tablet display were
        /// in use.
        /// </summary>
        public bool _isPrimary = true;
        /// <summary>
        /// Zero leaves the thickness unchanged. Otherwise CompleteSign multiplies it before the
        /// data is read, e.g. thickness 2 with factor 3 gives 6. Convert.ToInt16 throws if the
        /// product exceeds 32767.
        /// </summary>
        public int _mutipleFactor = 0;
        public string _tabletDisplayName = string.Empty;
        public string _tabletDisplaySerialNumber = string.Empty;
        /// <summary>
        /// Read once from WPF's SystemParameters when the form is constructed, not at each check.
        /// </summary>
        public bool _tabletPC = System.Windows.SystemParameters.IsTabletPC;
        public string _productMode = string.Empty;
        #endregion

        public frmSignatureCapture()
        {
            // The XmlResolver is cleared before any Load call, so the config file's external DTDs
            // or entities are not fetched when it is parsed.
            _xmlDoc = new XmlDocument();
            _xmlDoc.XmlResolver = null;
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal. components is null unless the designer created
            // non-control components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The positions and sizes here only hold until ChangeFormDisplaySetting
        /// recomputes them in Load. The DialogResult on btnOK and btnCancel, and AcceptButton =
        /// btnOK, make Enter and the buttons end the dialog. Wiring
        /// cmbSelectSigner.SelectedIndexChanged here means later SelectedIndex assignments in Load
        /// already run that handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignatureCapture));
            this.gbSignatureInformation = new System.Windows.Forms.GroupBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.capture1 = new pDoc.SigCapture.Capture();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmbSelectSigner = new System.Windows.Forms.ComboBox();
            this.lblSelectSigner = new System.Windows.Forms.Label();
            this.txteMail = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.gbSignatureInformation.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSignatureInformation
            // 
            this.gbSignatureInformation.Controls.Add(this.pnlButtons);
            this.gbSignatureInformation.Controls.Add(this.capture1);
            this.gbSignatureInformation.Controls.Add(this.lblStatus);
            this.gbSignatureInformation.Controls.Add(this.cmbSelectSigner);
            this.gbSignatureInformation.Controls.Add(this.lblSelectSigner);
            this.gbSignatureInformation.Controls.Add(this.txteMail);
            this.gbSignatureInformation.Controls.Add(this.lblEmail);
            this.gbSignatureInformation.Controls.Add(this.txtLastName);
            this.gbSignatureInformation.Controls.Add(this.lblLastName);
            this.gbSignatureInformation.Controls.Add(this.txtFirstName);
            this.gbSignatureInformation.Controls.Add(this.lblFirstName);
            this.gbSignatureInformation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSignatureInformation.Location = new System.Drawing.Point(2, 5);
            this.gbSignatureInformation.Name = "gbSignatureInformation";
            this.gbSignatureInformation.Size = new System.Drawing.Size(485, 415);
            this.gbSignatureInformation.TabIndex = 0;
            this.gbSignatureInformation.TabStop = false;
            this.gbSignatureInformation.Text = "Signature Information";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnClear);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Location = new System.Drawing.Point(16, 355);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(436, 46);
            this.pnlButtons.TabIndex = 15;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(165, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(106, 35);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(35, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(106, 35);
            this.btnClear.TabIndex = 16;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(295, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 35);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // capture1
            // 
            this.capture1.BackColor = System.Drawing.Color.White;
            this.capture1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.capture1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.capture1.Location = new System.Drawing.Point(13, 157);
            this.capture1.Name = "capture1";
            this.capture1.Size = new System.Drawing.Size(440, 200);
            this.capture1.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblStatus.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStatus.Location = new System.Drawing.Point(10, 123);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(410, 25);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "Signature Pad initialized properly. Start signing...";
            // 
            // cmbSelectSigner
            // 
            this.cmbSelectSigner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectSigner.FormattingEnabled = true;
            this.cmbSelectSigner.Location = new System.Drawing.Point(84, 93);
            this.cmbSelectSigner.Name = "cmbSelectSigner";
            this.cmbSelectSigner.Size = new System.Drawing.Size(369, 21);
            this.cmbSelectSigner.TabIndex = 7;
            this.cmbSelectSigner.SelectedIndexChanged += new System.EventHandler(this.cmbSelectSigner_SelectedIndexChanged);
            // 
            // lblSelectSigner
            // 
            this.lblSelectSigner.AutoSize = true;
            this.lblSelectSigner.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectSigner.Location = new System.Drawing.Point(10, 96);
            this.lblSelectSigner.Name = "lblSelectSigner";
            this.lblSelectSigner.Size = new System.Drawing.Size(73, 13);
            this.lblSelectSigner.TabIndex = 6;
            this.lblSelectSigner.Text = "Select Signer:";
            // 
            // txteMail
            // 
            this.txteMail.Location = new System.Drawing.Point(84, 58);
            this.txteMail.MaxLength = 50;
            this.txteMail.Name = "txteMail";
            this.txteMail.Size = new System.Drawing.Size(369, 21);
            this.txteMail.TabIndex = 5;
            this.txteMail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtFirstName_MouseDown);
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new System.Drawing.Point(10, 60);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(35, 13);
            this.lblEmail.TabIndex = 4;
            this.lblEmail.Text = "Email:";
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(303, 21);
            this.txtLastName.MaxLength = 30;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(150, 21);
            this.txtLastName.TabIndex = 3;
            this.txtLastName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtFirstName_MouseDown);
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastName.Location = new System.Drawing.Point(240, 25);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(61, 13);
            this.lblLastName.TabIndex = 2;
            this.lblLastName.Text = "Last Name:";
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(84, 23);
            this.txtFirstName.MaxLength = 30;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(150, 21);
            this.txtFirstName.TabIndex = 2;
            this.txtFirstName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtFirstName_MouseDown);
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstName.Location = new System.Drawing.Point(10, 26);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(75, 13);
            this.lblFirstName.TabIndex = 0;
            this.lblFirstName.Text = "First Name(s):";
            // 
            // frmSignatureCapture
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(489, 427);
            this.Controls.Add(this.gbSignatureInformation);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSignatureCapture";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signature Capture";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSignatureCapture_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSignatureCapture_FormClosing);
            this.Resize += new System.EventHandler(this.frmSignatureCapture_Resize);
            this.gbSignatureInformation.ResumeLayout(false);
            this.gbSignatureInformation.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region private Methods
        /// <summary>
        /// This method is used to fill the combo box with the signer info available in the compplete XML
        /// </summary>
        private void LoadSignerInfo()
        {
            string optionText;
            // Cached in the field for reuse by the selection handler. It is null when the document
            // was never loaded.
            _docElement = _xmlDoc.DocumentElement;

            if (_docElement != null)
            {
                if (_docElement.ChildNodes.Count > 0)
                {
                    //populating the combo box with the available signers details
                    foreach (XmlNode node in _docElement.SelectNodes("Signer"))
                    {
                        // The combo text is "FirstName LastName". A Signer node missing either
                        // child makes SelectSingleNode return null and InnerText throw. The Load
                        // catch then reports the file as corrupted, and the entries added so far
                        // remain.
                        optionText = node.SelectSingleNode("FirstName").InnerText + " " + node.SelectSingleNode("LastName").InnerText;
                        cmbSelectSigner.Items.Add(optionText);
                    } //foreach (XmlNode node in _docElement.SelectNodes("Signer"))
                } //if (_docElement.ChildNodes.Count > 0)

                // An optional preset shown in the text boxes and selected in the combo box when
                // one of the Signer entries has the same name.
                XmlNode defaultSigner = _docElement.SelectSingleNode("DefaultSigner");

                if (defaultSigner != null)
                {
                    txtFirstName.Text = null;
                    txtLastName.Text = null;
                    txteMail.Text = null;

                    //populating the default signers text box variables
                    txtFirstName.Text = defaultSigner.SelectSingleNode("FirstName").InnerText;
                    txtLastName.Text = defaultSigner.SelectSingleNode("LastName").InnerText;
                    // A DefaultSigner without an eMail child throws here and is reported through
                    // the Load catch.
                    txteMail.Text = defaultSigner.SelectSingleNode("eMail").InnerText;

                    //setting the default signers index, so that by default, default signer will be populated
                    XmlNodeList signerList = _docElement.SelectNodes("Signer");
                    // Compares full names. Each match assigns SelectedIndex, so with duplicate
                    // names the last matching Signer wins. Every assignment raises
                    // SelectedIndexChanged, which refills the text boxes from that Signer node,
                    // including its eMail, and so can replace the DefaultSigner email set above.
                    for (int signerIndex = 0; signerIndex < signerList.Count; signerIndex++)
                    {
                        // Signer i sits at combo index i + 1 because index 0 holds the None entry
                        // added in Load before this runs.
                        string signerName = signerList.Item(signerIndex).SelectSingleNode("FirstName").InnerText + " " + signerList.Item(signerIndex).SelectSingleNode("LastName").InnerText;
                        string defaultSignerName = defaultSigner.SelectSingleNode("FirstName").InnerText + " " + defaultSigner.SelectSingleNode("LastName").InnerText;

                        //if the default signer text is same as that of the combo box item, 
                        //then set the combo box index to that corresponding item
                        if (signerName == defaultSignerName)
                        {
                            //incrementing to 1 since at o there will be a foo item
                            cmbSelectSigner.SelectedIndex = signerIndex + 1;
                        }
                    }
                } //if (defaultSigner != null)
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// This event consists of capture SDK and script SDK function calls to handle the actions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSignatureCapture_Load(object sender, System.EventArgs e)
        {

            #region to get size of firstname

            // GotFocus is not exposed in the designer, so the keyboard focus handlers are attached
            // here at load.
            txtFirstName.GotFocus += new EventHandler(this.txtFirstName_GotFocus);
            txtLastName.GotFocus += new EventHandler(this.txtFirstName_GotFocus);
            txteMail.GotFocus += new EventHandler(this.txtFirstName_GotFocus);
            capture1.GotFocus += new EventHandler(this.capture1_GotFocus);
            txtFirstName.MouseDown += new MouseEventHandler(txtFirstName_MouseDown);
            cmbSelectSigner.GotFocus += new EventHandler(this.cmbSelectSigner_GotFocus);
            btnClear.GotFocus += new EventHandler(this.btnClear_GotFocus);
            #endregion

            //Set the values to the UI as per the culture info
            SetCultureInfoControls();

            iScreenNumber = 0;
            Cursor.Current = Cursors.WaitCursor;
            // A static system event. FormClosing detaches it again so the closed form is not kept
            // alive or laid out again.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(displaySettingsChanged);

            // Setting SelectedIndex to 0 raises SelectedIndexChanged with None selected, which
            // empties the three text boxes before any config is loaded.
            cmbSelectSigner.Items.Clear();
            cmbSelectSigner.Items.Add(ResourceSigner.Common_ComboboxItem_None);
            cmbSelectSigner.SelectedIndex = 0;  //by default the none will be selected

            _configFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The signer list that PreferencesForm writes. Without the file the combo holds only
            // None and the text boxes stay empty.
            _configFilePath = _configFilePath + @"\ixsaLia Signer Duo\ixsaLia Signer\ixsaLiaSigner.cfg";

            // With no file, the combo box holds only None. A parse or node error shows the
            // corrupted-file message, and loading then continues to device setup.
            if (File.Exists(_configFilePath))
            {
                try
                {
                    _xmlDoc.Load(_configFilePath);
                    LoadSignerInfo();
                }
                catch (Exception)
                {
                    MessageBox.Show(ResourceSigner.Common_MSG_InfCorrupted, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Topaz support

            if (_OnlyTopazDeviceSupport)
            {
                lblStatus.Visible = false;
            }
            else
            {
                lblStatus.Visible = true;
            }

            // Tablet Support for wacom & for tablet device

            if (_gemViewDeviceSupport || _tabletPC)
            {

                capture1.UseTabletDisplay = _useTabletDisplay;

                capture1.TabletDisplayName = _tabletDisplayName;
                capture1.TabletDisplaySerialNumber = _tabletDisplaySerialNumber;

                // Only a name with the prefix tested below gets the connection check. Other names
                // go straight to device detection.
                if (!string.IsNullOrEmpty(_tabletDisplayName))
                {
                    if (_tabletDisplayName.StartsWith("GemView"))
                    {
                        bool _DeviceConnected;
                        // If the named display is not connected on _ScreenNumber, the form reports
                        // it and closes before the pad is queried. FormClosing still runs.
                        _DeviceConnected = UpdateRegistry.checkDisplayConnected(_tabletDisplayName, _ScreenNumber);
                        if (_DeviceConnected == false)
                        {
                            MessageBox.Show(ResourceSigner.Main_MSG_TabletDisplay_Support, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Close();
                            return;
                        }
                    }
                }

                Cursor.Current = Cursors.WaitCursor;

            }
            //Set  the device
            capture1.GetDeviceInfo();

            // An empty pad name means no device was found. Closing here skips StartSign, though
            // FormClosing still calls CloseConnection.
            if (capture1.PadName == String.Empty)
            {
                MessageBox.Show(ResourceSigner.SignatureCapture_MSG_PadIntialized_Error, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
                return;
            }

            // If connected device is gemview wacom pen tablet
            if (capture1.PadName.Contains("GemView") || capture1.PadName.Contains("ViewSonic") || capture1.PadName.Contains("Wacom"))
            {
                _useTabletDisplay = true;
            }
            else
            {
                _useTabletDisplay = false;
            }

            // Only pads detected as tablet displays on a tablet-capable setup get the chosen
            // tablet screen. Every other case lays out on the screen currently holding the form.
            if (_gemViewDeviceSupport || _tabletPC)
            {               //For tablet PC with single monitor
                if (_useTabletDisplay) //connected device is tablet device with tablet display
                {
                    ChangeFormDisplaySetting(true);
                }
                else
                {
                    ChangeFormDisplaySetting(false);
                }
            }
            else
            {
                ChangeFormDisplaySetting(false);
            }

            // Ink colour, affirmation, smoothing, viewer handle, thickness and minimum points are
            // all set before StartSign, so they apply from the first stroke.
            capture1.InkColor = clrInk;

            if (strAffirmationText != string.Empty)
            {
                capture1.AffirmationText = strAffirmationText;
            }


            // Set extra point in last thickness to imporve visulation of signature
            capture1.EnableSmoothing = true;
            //Set no if, default non tranparenct signature
            capture1.SigViewer = System.IntPtr.Zero;

            // Both conversions keep the int values. InkThickness throws if _inkThickness is
            // outside the Int16 range.
            capture1.InkThickness = Convert.ToInt16(_inkThickness);
            capture1.MinSigPoints = Convert.ToInt32(_MinSignaturePoints);

            // Start signing
            capture1.StartSign();
        }

        private void btnClear_GotFocus(object sender, EventArgs e)
        {
            // The early return keeps the tablet PC branch below from making a second call when
            // both conditions hold. A tablet PC with _OnlyTopazDeviceSupport still reaches that
            // branch.
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                if (_OnlyTopazDeviceSupport != true)
                {
                    UpdateRegistry.MinimizeSoftKeyboard(false);
                    return;
                }
            }
            if (_tabletPC == true)
            {
                UpdateRegistry.MinimizeSoftKeyboard(false);
            }

        }
        private void cmbSelectSigner_GotFocus(object sender, EventArgs e)
        {

            // Same rule as btnClear_GotFocus: one minimize call under the tablet display or
            // non-primary conditions, otherwise one on a tablet PC.
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                if (_OnlyTopazDeviceSupport != true)
                {
                    UpdateRegistry.MinimizeSoftKeyboard(false);
                    return;
                }
            }
            if (_tabletPC == true)
            {
                UpdateRegistry.MinimizeSoftKeyboard(false);
            }

        }
        private void capture1_GotFocus(object sender, EventArgs e)
        {

            // Same rule as the other non-text focus handlers. FormClosing focuses capture1, so
            // this can also run during closing.
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                if (_OnlyTopazDeviceSupport != true)
                {
                    UpdateRegistry.MinimizeSoftKeyboard(false);
                    return;
                }
            }
            if (_tabletPC == true)
            {
                UpdateRegistry.MinimizeSoftKeyboard(false);
            }
        }
        private void txtFirstName_GotFocus(object sender, EventArgs e)
        {
            // Focus on a text box shows the keyboard only on the tablet display or a non-primary
            // display with _OnlyTopazDeviceSupport off. Unlike txtFirstName_MouseDown, a tablet PC
            // alone does not trigger it.
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                if (_OnlyTopazDeviceSupport != true)
                {
                    UpdateRegistry.ShowSoftKeyboard(this.Handle);
                }
            }
        }
        /// <summary>
        /// Change the form resolution if multiple display setting and rotation is enabled in registry and connected device is 
        ///  gemview replacement tablet device and wacom pen tablet komodo.
        /// </summary>
        // Added to support multiple identical GemView devices and Wacom Devices
        private void ChangeFormDisplaySetting(bool TabletConnected)
        {
            // Works in the coordinates of a screen's working area, which excludes the taskbar. Top
            // and Left are kept so the final centring is placed on the correct monitor.
            int FormWidth = 0, FormHeight = 0, screenTop = 0, screenLeft = 0;
            if (!TabletConnected)
            {
                // For the non-tablet path, the form stays on whichever screen currently holds it.
                Screen screen = Screen.FromControl(this);
                FormWidth = screen.WorkingArea.Width;
                FormHeight = screen.WorkingArea.Height;
                screenTop = screen.WorkingArea.Top;
                screenLeft = screen.WorkingArea.Left;
            }
            else
            {                             // Tablet device
                int _screenNumber = 0;
                // Falls back to Screen.AllScreens[0] with a single screen or without the tablet
                // display. That entry is not guaranteed to be the primary screen.
                if (_useTabletDisplay && Screen.AllScreens.Length > 1)      //No error check requried, only for tablet device check
                {
                    _screenNumber = _ScreenNumber;
                }

                FormWidth = Screen.AllScreens[_screenNumber].WorkingArea.Width;
                FormHeight = Screen.AllScreens[_screenNumber].WorkingArea.Height;
                screenTop = Screen.AllScreens[_screenNumber].WorkingArea.Top;
                screenLeft = Screen.AllScreens[_screenNumber].WorkingArea.Left;
            }

            bool bFormsClonable = false;
            // A taller working area means portrait. Only the width is set there, and the height
            // comes from the content below. E.g. 1080x1880 gives width 972, while a landscape area
            // of 1920x1040 gives 1728x936.
            if (FormHeight > FormWidth)
            {
                //For portrait mode or rotate 90 formsclonable is to be set as true
                bFormsClonable = true;
                //Now resize the form and its control in 90% of screen width
                this.Width = FormWidth * 90 / 100;
            }
            else
            {
                bFormsClonable = false;
                //Now resize the form and its control in 90% of screen width
                this.Width = FormWidth * 90 / 100;
                this.Height = FormHeight * 90 / 100;
            }

            // Everything after this is derived from the new client width. E.g. a group box 1700
            // wide gives capture1 1680. With label widths 75 and 61, combinedWidth is 1680-15-136
            // = 1529 and each name box is 764.
            gbSignatureInformation.Width = this.ClientSize.Width - 20;
            gbSignatureInformation.Left = 10;
            capture1.Width = gbSignatureInformation.Width - 20;
            int combinedWidth = (capture1.Width - 15 - (lblFirstName.Width + lblLastName.Width));
            txtFirstName.Width = combinedWidth / 2;
            txtLastName.Width = combinedWidth / 2;
            txtFirstName.Left = lblFirstName.Right + 5;
            lblLastName.Left = txtFirstName.Right + 5;
            txtLastName.Left = lblLastName.Right + 5;

            // The rows stack downward from the first-name row with 5-pixel gaps: email, then
            // signer, then status, then the pad.
            lblEmail.Top = txtFirstName.Bottom + 5;
            txteMail.Top = txtFirstName.Bottom + 5;
            txteMail.Left = txtFirstName.Left;
            txteMail.Width = txtFirstName.Width;

            cmbSelectSigner.Top = txteMail.Bottom + 5;
            cmbSelectSigner.Left = txtFirstName.Left;
            cmbSelectSigner.Width = txtFirstName.Width;
            lblSelectSigner.Top = cmbSelectSigner.Top;

            lblStatus.Top = cmbSelectSigner.Bottom + 5;
            // AutoSize is turned on before lblStatus.Bottom is read, so the pad sits below the
            // label's resized height.
            lblStatus.AutoSize = true;
            capture1.Top = lblStatus.Bottom + 5;
            capture1.Left = lblFirstName.Left;


            // In portrait the pad is 16:9, e.g. width 900 gives height 506. The group box and form
            // then grow to fit the buttons below it.
            if (bFormsClonable)        //for potrait mode/ GemView rotate 90
            {
                //resize the capture pad 16:9 ratio
                capture1.Height = capture1.Width * 9 / 16;

                //Relocate the capture pad,scroll window and button pad

                pnlButtons.Top = capture1.Bottom + 10;
                // Buttons are centred against the form's outer width, not the group box.
                pnlButtons.Left = (this.Width - pnlButtons.Width) / 2;
                //Now resize the Signature control
                gbSignatureInformation.Height = gbSignatureInformation.Top + pnlButtons.Top + pnlButtons.Height;
                // The 45 pixels on top of the group box bottom leave room for the caption and
                // borders in the outer height.
                this.Height = gbSignatureInformation.Top + gbSignatureInformation.Height + 45;
            }
            else
            {
                //Now resize the Signature control
                gbSignatureInformation.Height = this.ClientSize.Height - 20;
                // Relocate the scroll window and pad
                pnlButtons.Top = gbSignatureInformation.Bottom - pnlButtons.Height - 10;
                pnlButtons.Left = (this.Width - pnlButtons.Width) / 2;
                // In landscape the pad takes whatever height is left between the status label and
                // the buttons, with a 20-pixel margin.
                capture1.Height = pnlButtons.Top - lblStatus.Bottom - 20;
            }

            //Now align the form center
            int top = ((FormHeight - this.Height) / 2);
            // Centring uses the working area size, offset by its origin. E.g. FormHeight 936 and
            // Height 800 on a screen with Top 0 gives Top 68.
            this.Top = screenTop + top;
            int left = ((FormWidth - this.Width) / 2);
            this.Left = screenLeft + left;
        }

        /// <summary>
        /// Sets the text to the control based on culture info
        /// </summary>
        private void SetCultureInfoControls()
        {
            //Title
            gbSignatureInformation.Text = ResourceSigner.SignCapture_Title;

            //Buttons
            this.btnOK.Text = ResourceSigner.Common_Ok;
            // Every visible caption is replaced from ResourceSigner before the layout is computed,
            // because ChangeFormDisplaySetting measures the label widths.
            this.btnClear.Text = ResourceSigner.Common_Clear;
            this.btnCancel.Text = ResourceSigner.Common_Cancel;
            //Labels
            lblStatus.Text = ResourceSigner.SignCapture_StartSign;
            this.lblSelectSigner.Text = ResourceSigner.Common_Selectsigner;
            this.lblEmail.Text = ResourceSigner.Common_Email + ":";
            this.lblLastName.Text = ResourceSigner.Common_LastName + ":";
            this.lblFirstName.Text = ResourceSigner.SignCapture_FirstName + ":";
            this.Text = ResourceSigner.Common_SignatureCapture;
        }
        #endregion

        #region helper Events
        /// <summary>
        /// This event is to handle the display chage event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void displaySettingsChanged(object sender, EventArgs e)
        {
            // Applies the same screen choice as Load, using the _useTabletDisplay value Load
            // derived from the pad name.
            if (_gemViewDeviceSupport || _tabletPC)
            {          //For tablet PC with Signeleeor multiple monitor
                if (_useTabletDisplay)
                {
                    ChangeFormDisplaySetting(true);
                    return;
                }
                ChangeFormDisplaySetting(false);
                return;
            }
            ChangeFormDisplaySetting(false);
        }

        /// <summary>
        /// Invoked when the signer selection is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSelectSigner_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selection is matched by text. A signer whose "First Last" equals the None text
                // is treated as None. An exception, such as a missing child node, is shown in the
                // catch below.
                if (cmbSelectSigner.SelectedItem.ToString() == ResourceSigner.Common_ComboboxItem_None)
                {
                    txtFirstName.Text = null;
                    txtLastName.Text = null;
                    txteMail.Text = null;
                }
                else
                {
                    _docElement = _xmlDoc.DocumentElement;
                    if (_docElement != null)
                    {
                        // Starts at 1 because combo index 0 is None. The text and position checks
                        // together pick the right node even when two signers share a name.
                        int index = 1;
                        string optionText;
                        foreach (XmlNode node in _docElement.SelectNodes("Signer"))
                        {
                            optionText = node.SelectSingleNode("FirstName").InnerText + " " + node.SelectSingleNode("LastName").InnerText;
                            if (optionText == cmbSelectSigner.SelectedItem.ToString() && index == cmbSelectSigner.SelectedIndex)
                            {
                                txtFirstName.Text = node.SelectSingleNode("FirstName").InnerText;
                                txtLastName.Text = node.SelectSingleNode("LastName").InnerText;
                                txteMail.Text = node.SelectSingleNode("eMail").InnerText;
                            }
                            index++;
                        } //foreach (XmlNode node in _docElement.SelectNodes("Signer"))
                    } //if (_docElement != null)
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, "pDoc Signer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Buttons Events
        /// <summary>
        /// Clears the signature on the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(System.Object sender, System.EventArgs e)
        {
            // Only the pad's strokes are cleared. The signer text boxes keep their values.
            capture1.ClearSign();
        }
        /// <summary>
        /// Frees the resources used and sets the data to null
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            //Free all the resources
            btnCancel.Enabled = false;
            btnOK.Enabled = false;
            // The connection ends before the dialog closes. strSignData is emptied so a caller
            // reading it after Cancel gets no stale data.
            capture1.CloseConnection();
            strSignData = string.Empty;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Check if the signature is present on the device and then does all the operations and sets the sigmanture data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            // Both buttons are disabled before the pad is queried, so another click cannot start a
            // second completion or cancel.
            btnOK.Enabled = false;
            btnCancel.Enabled = false;

            bool bIsSignature = capture1.IsSignature;
            if (bIsSignature)
            {
                // On success CompleteSign sets DialogResult.OK, which ends the dialog without an
                // explicit Close.
                CompleteSign();
                return;
            }
            // Without a signature the connection is ended before the error box is shown, and the
            // dialog returns Cancel.
            capture1.CloseConnection();
            //Set the result property 
            ShowMessage(ResourceSigner.SignatureCapture_MSG_Points_Error, true);
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Completes the signature signing and sets the signature data into the variables
        /// </summary>
        private void CompleteSign()
        {
            // Thickness is scaled before the data and image are read, so both use the scaled
            // value. The value set in Load is not restored.
            if (_mutipleFactor != 0)
            {
                capture1.InkThickness = Convert.ToInt16(_inkThickness * _mutipleFactor);
            }
            // The signer names and email are attached to the signature before GetSignatureData, so
            // they travel with the data. The fourth argument is always empty here.
            capture1.SetSignatureInfo(txtFirstName.Text, txtLastName.Text, txteMail.Text, string.Empty);
            strSignData = capture1.GetSignatureData();
            //Get Base64 Image data
            strSignImageData = capture1.GetSignatureImage(2, Color.White, iImgWidth, iImgHeight, true, bTransparency, bMaxUpScaleFactorEnabled, fMaxUpScaleFactor);

            // The output fields are copied from the text boxes at completion, so later edits or
            // closing have no effect on them.
            sFirstName = txtFirstName.Text;
            sLastName = txtLastName.Text;
            sEmail = txteMail.Text;

            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Shows the message
        /// </summary>
        /// <param name="message">The info that has to be shown</param>
        /// <param name="isError">is error</param>
        private void ShowMessage(string message, bool isError)
        {
            // Any exception from MessageBox.Show is swallowed, so showing the message never stops
            // the caller's close sequence.
            try
            {
                if (isError)
                {
                    MessageBox.Show(message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }

        }

        private void frmSignatureCapture_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Focusing capture1 can raise capture1_GotFocus and its keyboard minimize before the
            // connection ends. This runs on every close path, including the Close calls made
            // during Load.
            capture1.Focus();
            capture1.CloseConnection();
            // A new delegate for the same method and target removes the one added in Load, because
            // delegates compare by target and method.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(displaySettingsChanged);
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                // On the tablet display path every osk process is killed and the method returns.
                // When none exist, it falls through to the tablet PC check, which loops over an
                // empty list.
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (Process p in Process.GetProcessesByName("osk"))
                    {
                        p.Kill();
                    }
                    return;
                }
            }
            if (_tabletPC == true)
            {
                foreach (Process p in Process.GetProcessesByName("osk"))
                {
                    p.Kill();
                }
            }

        }

        private void frmSignatureCapture_Resize(object sender, EventArgs e)
        {

        }

        private void txtFirstName_MouseDown(object sender, MouseEventArgs e)
        {
            // Unlike txtFirstName_GotFocus, a mouse press shows the keyboard regardless of
            // _OnlyTopazDeviceSupport, and also on a plain tablet PC.
            if (_useTabletDisplay == true || _isPrimary == false)      // if tablet device with tablet display or connected display is not primary
            {
                UpdateRegistry.ShowSoftKeyboard(this.Handle);
            }
            else
            {
                if (_tabletPC == true)
                {
                    UpdateRegistry.ShowSoftKeyboard(this.Handle);
                }
            }
        }
        #endregion
    }
}
