/*
 * Dialog that asks for a new signature field name and checks it against the fields the PDF already
 * has before accepting it. The caller sets PDFFileName, plus the password fields when the PDF is
 * protected, before showing the dialog. On load it may bring up the on-screen keyboard. OK either
 * keeps the dialog open with a message or replaces PDFFileName with the trimmed name and closes
 * with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace SignTool
{
    /// <summary>
    /// Asks for the name of a new signature field. PDFFileName is the PDF on the way in and the
    /// chosen name on the way out (after OK); a name that the PDF already has is refused.
    /// </summary>
    public class SignForm : Form
    {
        public string PDFFileName;
        public string strOwnerPassword;
        public bool SecurewithOpenPwd;
        public bool _isPrimary = true;
        public bool _usetabletdisplay;
        public bool _tabletPC;

        private Label lblDetails;
        private Label lblField;
        private TextBox txtFieldName;
        private Button btnOK;
        private Button btnCancel;

        public SignForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblDetails = new Label();
            this.lblField = new Label();
            this.txtFieldName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblDetails.AutoSize = true;
            this.lblDetails.Location = new System.Drawing.Point(10, 12);
            this.lblDetails.Text = ResourceSigner.SignForm_Details;
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(10, 44);
            this.lblField.Text = ResourceSigner.SignForm_Field;
            this.txtFieldName.Location = new System.Drawing.Point(100, 41);
            this.txtFieldName.Size = new System.Drawing.Size(220, 21);
            this.txtFieldName.TabIndex = 0;
            this.btnOK.Location = new System.Drawing.Point(80, 78);
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = ResourceSigner.Common_AltOk;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(170, 78);
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = ResourceSigner.Common_AltCancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 116);
            this.Controls.AddRange(new Control[] { this.lblDetails, this.lblField, this.txtFieldName, this.btnOK, this.btnCancel });
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceSigner.SignForm_Title;
            this.Load += new EventHandler(this.SignForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SignForm_Load(object sender, EventArgs e)
        {
            // ShowSoftKeyboard does nothing unless the OnScreenKeyboard setting is "1".
            if (_tabletPC || _usetabletdisplay || !_isPrimary)
            {
                UpdateRegistry.ShowSoftKeyboard(this.Handle);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string fieldName = txtFieldName.Text.Trim();
            if (fieldName == string.Empty)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_SignatureFieldName_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtFieldName.Focus();
                return;
            }
            // When SecurewithOpenPwd is set, the owner password is passed as UTF-8 bytes. The
            // reader is used only to look up the field name and is closed before any message box.
            PdfReader reader = SecurewithOpenPwd ? new PdfReader(PDFFileName, new System.Text.UTF8Encoding().GetBytes(strOwnerPassword)) : new PdfReader(PDFFileName);
            bool exists = reader.AcroFields.GetFieldItem(fieldName) != null;
            reader.Close();
            if (exists)
            {
                MessageBox.Show(ResourceSigner.SignForm_MSG_SignFleidName_Exists1 + fieldName + ResourceSigner.SignForm_MSG_SignFleidName_Exists2, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtFieldName.SelectAll();
                txtFieldName.Focus();
                return;
            }
            // PDFFileName changes only here; Cancel closes through its own DialogResult and leaves
            // the incoming path as it was.
            PDFFileName = fieldName;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
