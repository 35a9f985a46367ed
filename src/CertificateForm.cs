/*
 * Collects the path and password of a PFX file and lets the dialog close with OK only after that
 * file loads as an X509Certificate2 that has a private key. Browse fills the path box from a file
 * dialog, and btnOK_Click runs the checks. btnOK has no DialogResult of its own, so a failed check
 * simply returns and the dialog stays open. Callers read CertificatePath and CertificatePassword
 * after ShowDialog returns OK.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// File > Select Certificate for Signing: a PFX file and its password. OK only when the file
    /// opens with that password and holds a private key.
    /// </summary>
    public class CertificateForm : Form
    {
        private Label lblCertificatePath;
        private TextBox txtCertificatePath;
        private Button btnBrowse;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public CertificateForm()
        {
            InitializeComponent();
        }

        public string CertificatePath
        {
            // Trimmed, so a path made only of spaces counts as empty in btnOK_Click.
            get { return txtCertificatePath.Text.Trim(); }
            set { txtCertificatePath.Text = value; }
        }

        public string CertificatePassword
        {
            // Returned exactly as typed, without the trimming that CertificatePath gets.
            get { return txtPassword.Text; }
        }

        private void InitializeComponent()
        {
            this.lblCertificatePath = new Label();
            this.txtCertificatePath = new TextBox();
            this.btnBrowse = new Button();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblCertificatePath.AutoSize = true;
            this.lblCertificatePath.Location = new System.Drawing.Point(10, 18);
            this.lblCertificatePath.Text = ResourceSigner.Certfrm_CertificatePath;
            this.txtCertificatePath.Location = new System.Drawing.Point(120, 15);
            this.txtCertificatePath.Size = new System.Drawing.Size(250, 21);
            this.txtCertificatePath.TabIndex = 0;
            this.btnBrowse.Location = new System.Drawing.Point(376, 13);
            this.btnBrowse.Size = new System.Drawing.Size(80, 24);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = ResourceSigner.Certfrm_Browse;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(10, 52);
            this.lblPassword.Text = ResourceSigner.Certfrm_Password;
            this.txtPassword.Location = new System.Drawing.Point(120, 49);
            this.txtPassword.Size = new System.Drawing.Size(250, 21);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new System.Drawing.Point(150, 88);
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 88);
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = ResourceSigner.Common_AltCancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(468, 126);
            this.Controls.AddRange(new Control[] { this.lblCertificatePath, this.txtCertificatePath, this.btnBrowse, this.lblPassword, this.txtPassword, this.btnOK, this.btnCancel });
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceSigner.Certfrm_Title;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = ResourceSigner.CertFrm_OpenFile_PFXTitle;
                dialog.Filter = ResourceSigner.Main_PFXFiles + "|*.pfx";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtCertificatePath.Text = dialog.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (CertificatePath == string.Empty)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PFXFilePath_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtCertificatePath.Focus();
                return;
            }
            try
            {
                // Loading the file with the password is itself the password check. The certificate
                // object is used only for HasPrivateKey.
                X509Certificate2 cert = new X509Certificate2(CertificatePath, CertificatePassword);
                if (!cert.HasPrivateKey)
                {
                    MessageBox.Show(ResourceSigner.Cert_MSG_CertificateSigning, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                // Only these four exception types are caught. For example, a wrong password or
                // damaged file raises CryptographicException, and a bad path raises
                // ArgumentException. Any other exception leaves this handler.
                MessageBox.Show(ResourceSigner.Common_MSG_Certificate_Invalid, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only after every check has passed. Setting DialogResult is what reports OK
            // to the caller of ShowDialog.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
