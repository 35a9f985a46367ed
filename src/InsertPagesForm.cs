/*
 * Asks where the pages of another file should be inserted: before or after the first page, the
 * last page, or a page number the user types. The caller sets FileNames, PageCount and
 * MessageCaption before showing the form; the load handler builds the labels and defaults from
 * them. btnOK_Click validates the choice and turns it into a 1-based PageNumber and the bLocation
 * flag. The caller reads both after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Chooses where the pages of another file are inserted: before or after the first page, the
    /// last page or a given page.
    /// </summary>
    public class InsertPagesForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblInsertFile;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.GroupBox groupBoxLocation;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.GroupBox groupBoxPage;
        private System.Windows.Forms.RadioButton rdoFirst;
        private System.Windows.Forms.RadioButton rdoLast;
        private System.Windows.Forms.RadioButton rdoPage;
        private System.Windows.Forms.TextBox txtPageNo;
        private System.Windows.Forms.Label lblPageNo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// These back the public properties. iPageCount is both the answer for Last and the upper
        /// bound for a typed page number.
        /// </summary>
        private int iPageNumber;
        private int iPageCount;
        private bool _after;
        private string strFileNames;
        private string _messageCaption;

        public InsertPagesForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInsertFile = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.groupBoxPage = new System.Windows.Forms.GroupBox();
            this.rdoFirst = new System.Windows.Forms.RadioButton();
            this.rdoLast = new System.Windows.Forms.RadioButton();
            this.rdoPage = new System.Windows.Forms.RadioButton();
            this.txtPageNo = new System.Windows.Forms.TextBox();
            this.lblPageNo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxLocation.SuspendLayout();
            this.groupBoxPage.SuspendLayout();
            this.SuspendLayout();
            this.lblInsertFile.AutoSize = true;
            this.lblInsertFile.Location = new System.Drawing.Point(12, 12);
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(90, 12);
            this.groupBoxLocation.Controls.Add(this.cmbLocation);
            this.groupBoxLocation.Location = new System.Drawing.Point(8, 35);
            this.groupBoxLocation.Size = new System.Drawing.Size(300, 50);
            this.groupBoxLocation.TabStop = false;
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(12, 18);
            this.cmbLocation.Size = new System.Drawing.Size(120, 21);
            this.cmbLocation.TabIndex = 1;
            this.groupBoxPage.Controls.Add(this.rdoFirst);
            this.groupBoxPage.Controls.Add(this.rdoLast);
            this.groupBoxPage.Controls.Add(this.rdoPage);
            this.groupBoxPage.Controls.Add(this.txtPageNo);
            this.groupBoxPage.Controls.Add(this.lblPageNo);
            this.groupBoxPage.Location = new System.Drawing.Point(8, 90);
            this.groupBoxPage.Size = new System.Drawing.Size(300, 95);
            this.groupBoxPage.TabStop = false;
            this.rdoFirst.AutoSize = true;
            this.rdoFirst.Location = new System.Drawing.Point(12, 18);
            this.rdoFirst.TabIndex = 2;
            this.rdoLast.AutoSize = true;
            this.rdoLast.Location = new System.Drawing.Point(12, 41);
            this.rdoLast.TabIndex = 3;
            this.rdoPage.AutoSize = true;
            this.rdoPage.Location = new System.Drawing.Point(12, 64);
            this.rdoPage.TabIndex = 4;
            this.rdoPage.CheckedChanged += new System.EventHandler(this.rdoPage_CheckedChanged);
            this.txtPageNo.Location = new System.Drawing.Point(90, 62);
            this.txtPageNo.Size = new System.Drawing.Size(40, 21);
            this.txtPageNo.TabIndex = 5;
            this.lblPageNo.AutoSize = true;
            this.lblPageNo.Location = new System.Drawing.Point(140, 66);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 195);
            this.btnOK.Size = new System.Drawing.Size(90, 28);
            this.btnOK.TabIndex = 6;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(215, 195);
            this.btnCancel.Size = new System.Drawing.Size(90, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(316, 230);
            this.Controls.Add(this.lblInsertFile);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.groupBoxLocation);
            this.Controls.Add(this.groupBoxPage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InsertPagesForm_Load);
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxPage.ResumeLayout(false);
            this.groupBoxPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public string MessageCaption
        {
            get { return _messageCaption; }
            set { _messageCaption = value; }
        }
        /// <summary>
        /// Name of the file whose pages are inserted, shown in the dialog.
        /// </summary>
        public string FileNames
        {
            get { return strFileNames; }
            set { strFileNames = value; }
        }
        public int PageCount
        {
            get { return iPageCount; }
            set { iPageCount = value; }
        }
        /// <summary>
        /// 1-based page the pages go before or after; written by btnOK_Click.
        /// </summary>
        public int PageNumber
        {
            get { return iPageNumber; }
            set { iPageNumber = value; }
        }
        /// <summary>
        /// True inserts after PageNumber, false before it.
        /// </summary>
        public bool bLocation
        {
            get { return _after; }
            set { _after = value; }
        }

        private void InsertPagesForm_Load(object sender, System.EventArgs e)
        {
            this.Text = ResourceSigner.Main_InsertPages;
            lblInsertFile.Text = ResourceSigner.InsertPages_InsertFile;
            lblFileName.Text = strFileNames;
            // Moves the file name just past the caption label, whose width depends on the text set
            // above.
            lblFileName.Left = lblInsertFile.Right + 5;
            groupBoxLocation.Text = ResourceSigner.Common_Location;
            groupBoxPage.Text = ResourceSigner.InsertPages_Page;
            // Item 0 is Before and item 1 After, so the index is the bLocation value.
            cmbLocation.Items.Insert(0, ResourceSigner.InsertPages_Location_Item0);
            cmbLocation.Items.Insert(1, ResourceSigner.InsertPages_Location_Item1);
            // After is the default position, so Last with After appends at the end of the
            // document.
            cmbLocation.SelectedIndex = 1;
            rdoFirst.Text = ResourceSigner.InsertPages_First;
            rdoLast.Text = ResourceSigner.InsertPages_Last;
            rdoPage.Text = ResourceSigner.InsertPages_Page;
            // Shows the page count beside the page box. This is the same bound that btnOK_Click
            // enforces.
            lblPageNo.Text = ResourceSigner.Common_of + " " + iPageCount.ToString();
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            rdoLast.Checked = true;
            // The page box starts disabled because Last is checked. rdoPage_CheckedChanged keeps
            // it enabled only while Page is chosen.
            txtPageNo.Enabled = false;
        }

        private void rdoPage_CheckedChanged(object sender, System.EventArgs e)
        {
            txtPageNo.Enabled = rdoPage.Checked;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Starts from the Last answer. Example: with 12 pages, choosing Last and After gives
            // PageNumber 12 and bLocation true.
            int pageNo = iPageCount;
            if (rdoFirst.Checked)
            {
                pageNo = 1;
            }
            else if (rdoPage.Checked)
            {
                // The trimmed text is written back, so the box shows exactly what was checked.
                txtPageNo.Text = txtPageNo.Text.Trim();
                string message = null;
                if (txtPageNo.Text == "")
                {
                    message = ResourceSigner.Common_MSG_PageNo_Empty;
                }
                else if (!int.TryParse(txtPageNo.Text, out pageNo))
                {
                    // TryParse failed, for example on "3a" or a number too large for an int.
                    // pageNo is then 0, but this path returns before using it.
                    message = ResourceSigner.Common_MSG_PageNo_Integer;
                }
                else if (pageNo < 1 || pageNo > iPageCount)
                {
                    // The number is outside 1..iPageCount, for example 0 or 13 in a 12-page file.
                    message = ResourceSigner.InsertPages_MSG_Total_PageNo_Error;
                }
                if (message != null)
                {
                    MessageBox.Show(message, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // btnOK's own DialogResult.OK was applied before this handler ran. Resetting
                    // it to None keeps the dialog open so the user can correct the number.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    txtPageNo.Focus();
                    return;
                }
            }
            // Both First and Last skip the text box, so a stray value typed there is ignored.
            PageNumber = pageNo;
            bLocation = (cmbLocation.SelectedIndex == 1);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
