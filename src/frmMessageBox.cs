/*
 * Shows a fixed-size warning dialog whose message and two captions come from mMessage, mContinue
 * and mCancel. The Load handler copies them into the controls, so they must be set before the form
 * is shown. When the form is shown modally, Enter closes it as OK and Esc as Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Two-button warning: the first button (mContinue) returns DialogResult.OK, the second (mCancel)
    /// DialogResult.Cancel.
    /// </summary>
    public class frmMessageBox : Form
    {
        private PictureBox picIcon;
        private Label lblMessage;
        private Button btnContinue;
        private Button btnCancel;

        public string mMessage { get; set; }
        public string mContinue { get; set; }
        public string mCancel { get; set; }

        public frmMessageBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.lblMessage = new Label();
            this.btnContinue = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.picIcon.Image = SystemIcons.Warning.ToBitmap();
            this.picIcon.Location = new Point(15, 15);
            this.picIcon.Size = new Size(32, 32);
            this.lblMessage.Location = new Point(60, 15);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(300, 60);
            this.btnContinue.DialogResult = DialogResult.OK;
            this.btnContinue.Location = new Point(152, 85);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(101, 28);
            this.btnContinue.TabIndex = 0;
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(262, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(101, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnContinue;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(375, 125);
            this.Controls.AddRange(new Control[] { this.picIcon, this.lblMessage, this.btnContinue, this.btnCancel });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.frmMessageBox_Load);
            this.ResumeLayout(false);
        }

        private void frmMessageBox_Load(object sender, EventArgs e)
        {
            this.Text = ResourceSigner.MessageBox_Title;
            lblMessage.Text = mMessage;
            btnContinue.Text = mContinue;
            btnCancel.Text = mCancel;
        }
    }
}
