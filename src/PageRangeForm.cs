/*
 * A modal dialog collects a 1-based page range and hands it back through FromPage and ToPage. The
 * caller sets PageCount and MessageCaption before showing it. On load, the labels take localized
 * text and the boxes are pre-filled with 1 and PageCount. Clicking OK trims both entries and
 * checks them in a fixed order, then runs the overridable ConfirmRange hook. Only after all of
 * that passes are the properties written and the dialog closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// From/To page dialog shared by Extract Pages and Delete Pages (layout and checks follow
    /// ReplacePagesForm).
    /// </summary>
    public class PageRangeForm : System.Windows.Forms.Form
    {
        protected System.Windows.Forms.GroupBox groupBoxPages;
        protected System.Windows.Forms.Label lblFrom;
        protected System.Windows.Forms.TextBox txtFrom;
        protected System.Windows.Forms.Label lblTo;
        protected System.Windows.Forms.TextBox txtTo;
        protected System.Windows.Forms.Label lblPageNo;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Button btnCancel;
        private int iFrom;
        private int iTo;
        private int iCount;
        private string _messageCaption;

        public PageRangeForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.groupBoxPages = new System.Windows.Forms.GroupBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.lblPageNo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxPages.SuspendLayout();
            this.SuspendLayout();
            this.groupBoxPages.Controls.Add(this.lblFrom);
            this.groupBoxPages.Controls.Add(this.txtFrom);
            this.groupBoxPages.Controls.Add(this.lblTo);
            this.groupBoxPages.Controls.Add(this.txtTo);
            this.groupBoxPages.Controls.Add(this.lblPageNo);
            this.groupBoxPages.Location = new System.Drawing.Point(8, 5);
            this.groupBoxPages.Size = new System.Drawing.Size(300, 60);
            this.groupBoxPages.TabIndex = 0;
            this.groupBoxPages.TabStop = false;
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(10, 25);
            this.txtFrom.Location = new System.Drawing.Point(60, 21);
            this.txtFrom.Size = new System.Drawing.Size(40, 21);
            this.txtFrom.TabIndex = 1;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(110, 25);
            this.txtTo.Location = new System.Drawing.Point(145, 21);
            this.txtTo.Size = new System.Drawing.Size(40, 21);
            this.txtTo.TabIndex = 2;
            this.lblPageNo.AutoSize = true;
            this.lblPageNo.Location = new System.Drawing.Point(195, 25);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 105);
            this.btnOK.Size = new System.Drawing.Size(90, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(215, 105);
            this.btnCancel.Size = new System.Drawing.Size(90, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(316, 140);
            this.Controls.Add(this.groupBoxPages);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PageRangeForm_Load);
            this.groupBoxPages.ResumeLayout(false);
            this.groupBoxPages.PerformLayout();
            this.ResumeLayout(false);
        }

        public string MessageCaption
        {
            get { return _messageCaption; }
            set { _messageCaption = value; }
        }
        /// <summary>
        /// Upper bound for ToPage; it must be set by the caller before the dialog is shown.
        /// </summary>
        public int PageCount
        {
            get { return iCount; }
            set { iCount = value; }
        }
        /// <summary>
        /// 1-based; written by btnOK_Click only after every check has passed.
        /// </summary>
        public int FromPage
        {
            get { return iFrom; }
            set { iFrom = value; }
        }
        public int ToPage
        {
            get { return iTo; }
            set { iTo = value; }
        }

        private void PageRangeForm_Load(object sender, System.EventArgs e)
        {
            lblFrom.Text = ResourceSigner.Common_From + ":";
            lblTo.Text = ResourceSigner.Common_To + ":";
            // PageCount is read here at load time, so setting it after the dialog is shown won't
            // update the label or the default To value.
            lblPageNo.Text = ResourceSigner.Common_of + " " + PageCount.ToString();
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            txtFrom.Text = "1";
            txtTo.Text = PageCount.ToString();
        }

        /// <summary>
        /// Shows the message and keeps the dialog open.
        /// </summary>
        protected void Refuse(string message, TextBox box)
        {
            MessageBox.Show(message, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // btnOK carries DialogResult.OK, so without this reset any refused click would still
            // close the dialog.
            this.DialogResult = System.Windows.Forms.DialogResult.None;
            if (box != null)
            {
                // This puts the caret after the existing text; for a box cleared by a failed
                // parse, the length is 0.
                box.Select(box.Text.Length, 0);
                box.Focus();
            }
        }

        /// <summary>
        /// Runs after the range checks have passed; returning false keeps the dialog open.
        /// </summary>
        protected virtual bool ConfirmRange(int fromPage, int toPage)
        {
            return true;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            int fromPage;
            int toPage;
            // The trimmed text is written back so that the user sees exactly what was validated,
            // for example " 3 " becomes "3".
            txtFrom.Text = txtFrom.Text.Trim();
            txtTo.Text = txtTo.Text.Trim();
            if (txtFrom.Text == "")
            {
                Refuse(ResourceSigner.Common_MSG_PageNo_Empty, txtFrom);
                return;
            }
            if (txtTo.Text == "")
            {
                Refuse(ResourceSigner.Common_MSG_PageNo_Empty, txtTo);
                return;
            }
            // TryParse fails on non-digits and on values outside the int range, such as
            // "99999999999". The box is cleared before focus returns to it.
            if (!int.TryParse(txtFrom.Text, out fromPage))
            {
                txtFrom.Clear();
                Refuse(ResourceSigner.Common_MSG_PageNo_Integer, txtFrom);
                return;
            }
            if (!int.TryParse(txtTo.Text, out toPage))
            {
                txtTo.Clear();
                Refuse(ResourceSigner.Common_MSG_PageNo_Integer, txtTo);
                return;
            }
            // Order is checked before the bounds. With PageCount 0, the defaults From 1 and To 0
            // fail here. With PageCount 10 and a range of 3 to 12, the range passes this check and
            // the next one, and is refused on txtTo by the upper-bound check.
            if (fromPage > toPage)
            {
                Refuse(ResourceSigner.Common_MSG_StrtEndPageNum_Error, txtFrom);
                return;
            }
            if (fromPage < 1)
            {
                Refuse(ResourceSigner.Common_MSG_PageNo_Error, txtFrom);
                return;
            }
            if (toPage > PageCount)
            {
                Refuse(ResourceSigner.Common_MSG_END_PageNoError, txtTo);
                return;
            }
            // This mirrors Refuse's reset without showing a message, so any prompt is left to the
            // override.
            if (!ConfirmRange(fromPage, toPage))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            // A refused or cancelled dialog leaves these properties unchanged from their previous
            // values.
            FromPage = fromPage;
            ToPage = toPage;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
