/*
 * A modal Windows Forms dialog that collects an optional open password, a mandatory permissions
 * password, and printing and change permission levels for securing a document. The caller sets
 * FileName and MessageCaption, shows the dialog, and then reads the passwords and the two
 * permission indexes through the properties. On load, the labels and combo items are replaced with
 * localized text from ResourceSigner, and default selections are set. The OK handler checks the
 * passwords and asks for confirmation before the dialog is allowed to close with OK.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Reflection;
using System.Windows.Forms;

namespace SignTool
{
    public class SecureDocForm : Form
    {
        #region Fields...

        /// <summary>
        /// Disposed only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GroupBox groupBoxSecureDoc;
        private Label lblUserPassword;
        private TextBox txtOpenPassword;
        private Button btnOK;
        private Button btnCancel;
        private TextBox txtPermissionsPassword;
        private Label lblOwnerPassword;
        private Label lblPassword;
        private Label lblSecureOptions;
        private ComboBox cmbPrintingAllowed;
        private Label lblPrintingAllowed;
        private ComboBox cmbChangesAllowed;
        private Label lblChangesAllowed;

        private string _openPwd;
        private string _permissionsPwd;
        private string _fileName;
        /// <summary>
        /// Holds the selected index of cmbPrintingAllowed, where 0 means none and 1 means printing
        /// is allowed. It stays 0 until btnOK_Click runs.
        /// </summary>
        private int _printPermission;
        /// <summary>
        /// Holds the selected index of cmbChangesAllowed, from 0 to 4 in the order of its items. It
        /// is set only in btnOK_Click.
        /// </summary>
        private int _changePermission;
        private string _messageCaption;
        /// <summary>
        /// Read once when the form is created. It decides whether Load shows the soft keyboard and
        /// whether OK kills osk processes.
        /// </summary>
        public bool _tabletPC = System.Windows.SystemParameters.IsTabletPC;

        #endregion

        #region constructor / destructor

        public SecureDocForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text set here is replaced at Load by SetCultureInfoControls. btnOK has DialogResult
        /// OK, so a click closes the form unless the handler resets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureDocForm));
            this.groupBoxSecureDoc = new System.Windows.Forms.GroupBox();
            this.cmbChangesAllowed = new System.Windows.Forms.ComboBox();
            this.lblChangesAllowed = new System.Windows.Forms.Label();
            this.cmbPrintingAllowed = new System.Windows.Forms.ComboBox();
            this.lblPrintingAllowed = new System.Windows.Forms.Label();
            this.lblSecureOptions = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtOpenPassword = new System.Windows.Forms.TextBox();
            this.lblUserPassword = new System.Windows.Forms.Label();
            this.txtPermissionsPassword = new System.Windows.Forms.TextBox();
            this.lblOwnerPassword = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.groupBoxSecureDoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSecureDoc
            // 
            this.groupBoxSecureDoc.Controls.Add(this.cmbChangesAllowed);
            this.groupBoxSecureDoc.Controls.Add(this.lblChangesAllowed);
            this.groupBoxSecureDoc.Controls.Add(this.cmbPrintingAllowed);
            this.groupBoxSecureDoc.Controls.Add(this.lblPrintingAllowed);
            this.groupBoxSecureDoc.Controls.Add(this.lblSecureOptions);
            this.groupBoxSecureDoc.Controls.Add(this.btnCancel);
            this.groupBoxSecureDoc.Controls.Add(this.btnOK);
            this.groupBoxSecureDoc.Controls.Add(this.txtOpenPassword);
            this.groupBoxSecureDoc.Controls.Add(this.lblUserPassword);
            this.groupBoxSecureDoc.Controls.Add(this.txtPermissionsPassword);
            this.groupBoxSecureDoc.Controls.Add(this.lblOwnerPassword);
            this.groupBoxSecureDoc.Controls.Add(this.lblPassword);
            this.groupBoxSecureDoc.Location = new System.Drawing.Point(2, -4);
            this.groupBoxSecureDoc.Name = "groupBoxSecureDoc";
            this.groupBoxSecureDoc.Size = new System.Drawing.Size(545, 244);
            this.groupBoxSecureDoc.TabIndex = 0;
            this.groupBoxSecureDoc.TabStop = false;
            // 
            // cmbChangesAllowed
            // 
            this.cmbChangesAllowed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChangesAllowed.FormattingEnabled = true;
            this.cmbChangesAllowed.Items.AddRange(new object[] {
            "None",
            "Existing field signing and form fields filling",
            "Existing field signing,form fields filling,comments,pencil drawing and attachments",
            "Insertion and deletion of pages",
            "All allowed except extract pages"});
            this.cmbChangesAllowed.Location = new System.Drawing.Point(97, 149);
            this.cmbChangesAllowed.Name = "cmbChangesAllowed";
            this.cmbChangesAllowed.Size = new System.Drawing.Size(445, 21);
            this.cmbChangesAllowed.TabIndex = 11;
            // 
            // lblChangesAllowed
            // 
            this.lblChangesAllowed.AutoSize = true;
            this.lblChangesAllowed.Location = new System.Drawing.Point(4, 152);
            this.lblChangesAllowed.Name = "lblChangesAllowed";
            this.lblChangesAllowed.Size = new System.Drawing.Size(93, 13);
            this.lblChangesAllowed.TabIndex = 10;
            this.lblChangesAllowed.Text = "Changes Allowed:";
            // 
            // cmbPrintingAllowed
            // 
            this.cmbPrintingAllowed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrintingAllowed.FormattingEnabled = true;
            this.cmbPrintingAllowed.Items.AddRange(new object[] {
            "None",
            "Allow Printing"});
            this.cmbPrintingAllowed.Location = new System.Drawing.Point(97, 116);
            this.cmbPrintingAllowed.Name = "cmbPrintingAllowed";
            this.cmbPrintingAllowed.Size = new System.Drawing.Size(445, 21);
            this.cmbPrintingAllowed.TabIndex = 9;
            // 
            // lblPrintingAllowed
            // 
            this.lblPrintingAllowed.AutoSize = true;
            this.lblPrintingAllowed.Location = new System.Drawing.Point(4, 116);
            this.lblPrintingAllowed.Name = "lblPrintingAllowed";
            this.lblPrintingAllowed.Size = new System.Drawing.Size(87, 13);
            this.lblPrintingAllowed.TabIndex = 8;
            this.lblPrintingAllowed.Text = "Printing Allowed:";
            // 
            // lblSecureOptions
            // 
            this.lblSecureOptions.AutoSize = true;
            this.lblSecureOptions.Location = new System.Drawing.Point(4, 91);
            this.lblSecureOptions.Name = "lblSecureOptions";
            this.lblSecureOptions.Size = new System.Drawing.Size(261, 13);
            this.lblSecureOptions.TabIndex = 7;
            this.lblSecureOptions.Text = "Select the operations allowed for secured documents";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(279, 207);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 207);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(98, 28);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtOpenPassword
            // 
            this.txtOpenPassword.Location = new System.Drawing.Point(125, 17);
            this.txtOpenPassword.Name = "txtOpenPassword";
            this.txtOpenPassword.Size = new System.Drawing.Size(193, 21);
            this.txtOpenPassword.TabIndex = 1;
            this.txtOpenPassword.UseSystemPasswordChar = true;
            // 
            // lblUserPassword
            // 
            this.lblUserPassword.AutoSize = true;
            this.lblUserPassword.Location = new System.Drawing.Point(38, 20);
            this.lblUserPassword.Name = "lblUserPassword";
            this.lblUserPassword.Size = new System.Drawing.Size(86, 13);
            this.lblUserPassword.TabIndex = 5;
            this.lblUserPassword.Text = "Open Password:";
            // 
            // txtPermissionsPassword
            // 
            this.txtPermissionsPassword.Location = new System.Drawing.Point(125, 51);
            this.txtPermissionsPassword.Name = "txtPermissionsPassword";
            this.txtPermissionsPassword.Size = new System.Drawing.Size(193, 21);
            this.txtPermissionsPassword.TabIndex = 2;
            this.txtPermissionsPassword.UseSystemPasswordChar = true;
            // 
            // lblOwnerPassword
            // 
            this.lblOwnerPassword.AutoSize = true;
            this.lblOwnerPassword.Location = new System.Drawing.Point(3, 56);
            this.lblOwnerPassword.Name = "lblOwnerPassword";
            this.lblOwnerPassword.Size = new System.Drawing.Size(121, 13);
            this.lblOwnerPassword.TabIndex = 4;
            this.lblOwnerPassword.Text = "Permissions Password*:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(4, 183);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(424, 13);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "*Note: Open Password is optional but Permissions Password is mandatory.";
            // 
            // SecureDocForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(549, 246);
            this.Controls.Add(this.groupBoxSecureDoc);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecureDocForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Secure Document";
            this.Load += new System.EventHandler(this.SecureDocForm_Load);
            this.Activated += new System.EventHandler(this.SecureDocForm_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SecureDocForm_KeyDown);
            this.groupBoxSecureDoc.ResumeLayout(false);
            this.groupBoxSecureDoc.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties

        public string OpenPwd
        {
            get { return this._openPwd; }
            set { this._openPwd = value; }
        }

        public string PermissionsPwd
        {
            get { return this._permissionsPwd; }
            set { this._permissionsPwd = value; }
        }

        public string FileName
        {
            get { return this._fileName; }
            set { this._fileName = value; }
        }

        /// <summary>
        /// Returns a combo index, not a flag value. Reordering the combo items changes what callers
        /// receive.
        /// </summary>
        public int PrintPermissions
        {
            get { return this._printPermission; }
        }

        /// <summary>
        /// Returns the index into the change combo, from 0 to 4, in the same order as the items
        /// added in SetCultureInfoControls.
        /// </summary>
        public int ChangePermissions
        {
            get { return this._changePermission; }
        }

        public string MessageCaption
        {
            get { return this._messageCaption; }
            set { this._messageCaption = value; }
        }
        #endregion

        #region Events

        private void SecureDocForm_Load(object sender, EventArgs e)
        {
            // A failure to show the soft keyboard is logged at debug level and swallowed, so the
            // dialog still opens.
            try
            {
                if (_tabletPC)
                {
                    UpdateRegistry.ShowSoftKeyboard(this.Handle);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SecureDocForm load :: EXCEPTION = " + ex.Message);
                }
            }

            // This must run before SelectedIndex is set, because it clears and refills both
            // combos, and clearing them drops any selection.
            SetCultureInfoControls();
            txtOpenPassword.Focus();
            // The defaults are no printing (index 0) and the third change option (index 2).
            this.cmbPrintingAllowed.SelectedIndex = 0;
            this.cmbChangesAllowed.SelectedIndex = 2;
        }

        /// <summary>
        /// set cultureInfo language control text
        /// </summary>
        private void SetCultureInfoControls()
        {
            this.lblChangesAllowed.Text = ResourceSigner.SecureDoc_ChangesAllowed + ":";
            this.lblPrintingAllowed.Text = ResourceSigner.SecureDoc_PrintingAllowed + ":";
            this.lblSecureOptions.Text = ResourceSigner.SecureDoc_Operations;
            this.btnCancel.Text = ResourceSigner.Common_AltCancel;
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.lblUserPassword.Text = ResourceSigner.Common_OpenPassword + ":";
            this.lblOwnerPassword.Text = ResourceSigner.SecureDoc_PermissionsPassword + "*:";
            this.lblPassword.Text = ResourceSigner.SecureDoc_Note;
            this.Text = ResourceSigner.Common_SecureDoc;

            // The items are refilled in the same count and order as the designer list, so the
            // stored indexes mean the same thing in every language.
            this.cmbChangesAllowed.Items.Clear();
            this.cmbChangesAllowed.Items.AddRange(new object[] {ResourceSigner.Common_ComboboxItem_None,
                                                                ResourceSigner.SecureDoc_ChangesAllowed_Item1,
                                                                ResourceSigner.SecureDoc_ChangesAllowed_Item2,
                                                                ResourceSigner.SecureDoc_ChangesAllowed_Item3,
                                                                ResourceSigner.SecureDoc_ChangesAllowed_Item4});

            this.cmbPrintingAllowed.Items.Clear();
            this.cmbPrintingAllowed.Items.Add(ResourceSigner.Common_ComboboxItem_None);
            this.cmbPrintingAllowed.Items.Add(ResourceSigner.SecureDoc_PrintingAllowed_Item1);

            // For es-ES only, the form and group box grow by 70 pixels. Each shorter label then
            // takes the position and size of its longer partner, and its input is moved to start 3
            // pixels to the right. For example, both text boxes start at lblOwnerPassword.Right +
            // 3.
            if (CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                this.groupBoxSecureDoc.Width = this.groupBoxSecureDoc.Width + 70;
                this.Width = this.Width + 70;


                this.lblUserPassword.AutoSize = false;
                this.lblUserPassword.SetBounds(this.lblOwnerPassword.Location.X,
                                               this.lblUserPassword.Location.Y,
                                               this.lblOwnerPassword.Width,
                                               this.lblOwnerPassword.Height);

                this.txtPermissionsPassword.Left = this.lblOwnerPassword.Right + 3;
                this.txtOpenPassword.Left = this.lblUserPassword.Right + 3;

                this.lblChangesAllowed.AutoSize = false;
                this.lblChangesAllowed.SetBounds(this.lblPrintingAllowed.Location.X,
                                                 this.lblChangesAllowed.Location.Y,
                                                 this.lblPrintingAllowed.Width,
                                                 this.lblPrintingAllowed.Height);

                this.cmbChangesAllowed.Left = this.lblChangesAllowed.Right + 3;
                this.cmbPrintingAllowed.Left = this.lblPrintingAllowed.Right + 3;                
            }
        }



        /// <summary>
        /// OK button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trimmed text is written back, so a password made only of spaces counts as empty in
            // the checks below.
            txtOpenPassword.Text = txtOpenPassword.Text.Trim();
            txtPermissionsPassword.Text = txtPermissionsPassword.Text.Trim();

            // The first check rejects the case where both passwords are empty. Setting
            // DialogResult to None cancels the close that btnOK's DialogResult of OK would
            // otherwise cause.
            if (txtOpenPassword.Text == string.Empty && txtPermissionsPassword.Text == string.Empty)
            {
                MessageBox.Show(ResourceSigner.SecureDoc_MSG_SecurityPasswords, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOpenPassword.Clear();
                txtOpenPassword.Select(txtOpenPassword.Text.Length, 0);
                txtOpenPassword.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }

            // The second check rejects an open password that is identical to the permissions
            // password.
            if (txtOpenPassword.Text != string.Empty &&
                txtPermissionsPassword.Text != string.Empty &&
                txtOpenPassword.Text == txtPermissionsPassword.Text)
            {
                MessageBox.Show(ResourceSigner.SecureDoc_MSG_PasswordDuplicate, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = DialogResult.None;
                return;
            }

            // The third check is reached only when the open password is filled. It enforces that
            // the permissions password is mandatory.
            if (txtPermissionsPassword.Text == string.Empty)
            {
                MessageBox.Show(ResourceSigner.SecureDoc_MSG_PermissionsPassword_Empty, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtPermissionsPassword.Clear();
                txtPermissionsPassword.Select(txtPermissionsPassword.Text.Length, 0);
                txtPermissionsPassword.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            DialogResult msgResult = DialogResult.None;
            // The confirmation names the file from FileName. Yes lets the dialog close with OK,
            // and No keeps it open.
            msgResult = MessageBox.Show(ResourceSigner.SecureDoc_MSG_SecureDoc1 + " ' " + this.FileName + " ' " + ResourceSigner.SecureDoc_MSG_SecureDoc2, _messageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (msgResult == System.Windows.Forms.DialogResult.Yes)
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            else
                this.DialogResult = System.Windows.Forms.DialogResult.None;


            // The values are copied into the fields so the caller can read them after ShowDialog
            // returns.
            this.OpenPwd = txtOpenPassword.Text;
            this.PermissionsPwd = txtPermissionsPassword.Text;
            this._printPermission = this.cmbPrintingAllowed.SelectedIndex;
            this._changePermission = this.cmbChangesAllowed.SelectedIndex;

            // On a tablet PC, every running process named osk is killed.
            if (_tabletPC)
            {
                Process[] p = Process.GetProcessesByName("osk");
                foreach (Process process in p)
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// Close Window on Escape KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecureDocForm_KeyDown(object sender, KeyEventArgs e)
        {
            // When Close is called on a modal form, ShowDialog returns Cancel.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        /// <summary>
        /// After Window Activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecureDocForm_Activated(object sender, EventArgs e)
        {
            // The caret is placed at the end of the open password box each time the window is
            // activated.
            txtOpenPassword.Select(txtOpenPassword.Text.Length, 0);
            txtOpenPassword.Focus();
        }
        #endregion

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
