/*
 * Runs a modal dialog that collects a page range in an original document and a start page in a
 * replacement document, then returns OK only after the input is checked and the user confirms.
 * Before showing the form, the caller sets OrgPageCount, ReplacePageCount, OrgFileName,
 * ReplaceFileName and MessageCaption, because the Load handler and the checks read them. The three
 * text boxes each recompute a preview label of the last replacement page as the user types. The OK
 * click parses the boxes into OrgFromPage, OrgToPage and ReplaceFromPage, which the caller reads
 * once the dialog has returned OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ceTe.DynamicPDF.Rasterizer;

namespace SignTool
{
    // ixsaLia.Signer4.0 - Replace Page Form - Start

    public class ReplacePagesForm : System.Windows.Forms.Form
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The components container is disposed only when called through Dispose() and only if it
        /// was created; the base form then releases the controls it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox groupBoxReplacePages;
        private System.Windows.Forms.GroupBox groupboxOriginal;
        private System.Windows.Forms.TextBox txtFromOriginal;
        private System.Windows.Forms.Label lblReplacePages;
        private System.Windows.Forms.TextBox txtToOriginal;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblPageNoOriginal;
        private System.Windows.Forms.Label lblOriginalFileName;
        private System.Windows.Forms.GroupBox groupBoxReplacement;
        private System.Windows.Forms.Label lblwithpages;
        private System.Windows.Forms.TextBox txtPageReplacement;
        private System.Windows.Forms.Label lblReplacementFileName;
        private System.Windows.Forms.Label lblReplaceTo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblPageReplace;
        private System.Windows.Forms.Label lblPageNoReplacement;
        /// <summary>
        /// Page numbers here are 1-based. The From/To values for the original and ReplaceFromPage
        /// are written by btnOK_Click after parsing, and the two counts are the upper bounds used
        /// by the checks and the preview.
        /// </summary>
        private int iOrgFrom;
        private int iOrgTo;
        /// <summary>
        /// If this is left at 0, every OK attempt fails the end-page check, since OrgToPage must
        /// already be at least 1.
        /// </summary>
        private int iOrgCount;
        private int iReplaceFrom;
        private int iReplaceTo;
        /// <summary>
        /// Bounds both the replacement start page and the computed last replacement page in the
        /// preview handlers.
        /// </summary>
        private int iReplaceCount;
        private string strOrgFileName;
        private string strReplaceFileName;
        private string _messageCaption;

        /// <summary>
        /// The captions set here are placeholders; SetCultureInfoControls and the Load handler
        /// replace them. btnOK carries DialogResult.OK and btnCancel is the CancelButton, so Esc
        /// closes the dialog with Cancel without running any checks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplacePagesForm));
            this.groupBoxReplacePages = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBoxReplacement = new System.Windows.Forms.GroupBox();
            this.lblPageNoReplacement = new System.Windows.Forms.Label();
            this.lblPageReplace = new System.Windows.Forms.Label();
            this.lblReplacementFileName = new System.Windows.Forms.Label();
            this.lblReplaceTo = new System.Windows.Forms.Label();
            this.txtPageReplacement = new System.Windows.Forms.TextBox();
            this.lblwithpages = new System.Windows.Forms.Label();
            this.groupboxOriginal = new System.Windows.Forms.GroupBox();
            this.lblOriginalFileName = new System.Windows.Forms.Label();
            this.lblPageNoOriginal = new System.Windows.Forms.Label();
            this.txtToOriginal = new System.Windows.Forms.TextBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtFromOriginal = new System.Windows.Forms.TextBox();
            this.lblReplacePages = new System.Windows.Forms.Label();
            this.groupBoxReplacePages.SuspendLayout();
            this.groupBoxReplacement.SuspendLayout();
            this.groupboxOriginal.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxReplacePages
            // 
            this.groupBoxReplacePages.Controls.Add(this.btnCancel);
            this.groupBoxReplacePages.Controls.Add(this.btnOK);
            this.groupBoxReplacePages.Controls.Add(this.groupBoxReplacement);
            this.groupBoxReplacePages.Controls.Add(this.groupboxOriginal);
            this.groupBoxReplacePages.Location = new System.Drawing.Point(5, 0);
            this.groupBoxReplacePages.Name = "groupBoxReplacePages";
            this.groupBoxReplacePages.Size = new System.Drawing.Size(405, 223);
            this.groupBoxReplacePages.TabIndex = 0;
            this.groupBoxReplacePages.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(265, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 28); ;
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(147, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(98, 28); ;
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // groupBoxReplacement
            //
            this.groupBoxReplacement.Controls.Add(this.lblPageNoReplacement);
            this.groupBoxReplacement.Controls.Add(this.lblPageReplace);
            this.groupBoxReplacement.Controls.Add(this.lblReplacementFileName);
            this.groupBoxReplacement.Controls.Add(this.lblReplaceTo);
            this.groupBoxReplacement.Controls.Add(this.txtPageReplacement);
            this.groupBoxReplacement.Controls.Add(this.lblwithpages);
            this.groupBoxReplacement.Location = new System.Drawing.Point(8, 102);
            this.groupBoxReplacement.Name = "groupBoxReplacement";
            this.groupBoxReplacement.Size = new System.Drawing.Size(388, 80);
            this.groupBoxReplacement.TabIndex = 1;
            this.groupBoxReplacement.TabStop = false;
            this.groupBoxReplacement.Text = "Replacement";
            // 
            // lblPageNoReplacement
            // 
            this.lblPageNoReplacement.AutoSize = true;
            this.lblPageNoReplacement.Location = new System.Drawing.Point(176, 28);
            this.lblPageNoReplacement.Name = "lblPageNoReplacement";
            this.lblPageNoReplacement.Size = new System.Drawing.Size(17, 13);
            this.lblPageNoReplacement.TabIndex = 5;
            this.lblPageNoReplacement.Text = "of";
            // 
            // lblPageReplace
            // 
            this.lblPageReplace.AutoSize = true;
            this.lblPageReplace.Location = new System.Drawing.Point(159, 28);
            this.lblPageReplace.Name = "lblPageReplace";
            this.lblPageReplace.Size = new System.Drawing.Size(13, 13);
            this.lblPageReplace.TabIndex = 4;
            this.lblPageReplace.Text = "1";
            // 
            // lblReplacementFileName
            // 
            this.lblReplacementFileName.AutoSize = true;
            this.lblReplacementFileName.Location = new System.Drawing.Point(14, 53);
            this.lblReplacementFileName.Name = "lblReplacementFileName";
            this.lblReplacementFileName.Size = new System.Drawing.Size(31, 13);
            this.lblReplacementFileName.TabIndex = 3;
            this.lblReplacementFileName.Text = "From";
            // 
            // lblReplaceTo
            // 
            this.lblReplaceTo.AutoSize = true;
            this.lblReplaceTo.Location = new System.Drawing.Point(132, 28);
            this.lblReplaceTo.Name = "lblReplaceTo";
            this.lblReplaceTo.Size = new System.Drawing.Size(23, 13);
            this.lblReplaceTo.TabIndex = 2;
            this.lblReplaceTo.Text = "To:";
            // 
            // txtPageReplacement
            // 
            this.txtPageReplacement.Location = new System.Drawing.Point(90, 24);
            this.txtPageReplacement.Name = "txtPageReplacement";
            this.txtPageReplacement.Size = new System.Drawing.Size(33, 21);
            this.txtPageReplacement.TabIndex = 1;
            this.txtPageReplacement.TextChanged += new System.EventHandler(this.txtPageReplacement_TextChanged);
            // 
            // lblwithpages
            // 
            this.lblwithpages.AutoSize = true;
            this.lblwithpages.Location = new System.Drawing.Point(11, 25);
            this.lblwithpages.Name = "lblwithpages";
            this.lblwithpages.Size = new System.Drawing.Size(65, 13);
            this.lblwithpages.TabIndex = 0;
            this.lblwithpages.Text = "With Pages:";
            // 
            // groupboxOriginal
            // 
            this.groupboxOriginal.Controls.Add(this.lblOriginalFileName);
            this.groupboxOriginal.Controls.Add(this.lblPageNoOriginal);
            this.groupboxOriginal.Controls.Add(this.txtToOriginal);
            this.groupboxOriginal.Controls.Add(this.lblTo);
            this.groupboxOriginal.Controls.Add(this.txtFromOriginal);
            this.groupboxOriginal.Controls.Add(this.lblReplacePages);
            this.groupboxOriginal.Location = new System.Drawing.Point(7, 17);
            this.groupboxOriginal.Name = "groupboxOriginal";
            this.groupboxOriginal.Size = new System.Drawing.Size(388, 80);
            this.groupboxOriginal.TabIndex = 0;
            this.groupboxOriginal.TabStop = false;
            this.groupboxOriginal.Text = "Original";
            // 
            // lblOriginalFileName
            // 
            this.lblOriginalFileName.AutoSize = true;
            this.lblOriginalFileName.Location = new System.Drawing.Point(15, 52);
            this.lblOriginalFileName.Name = "lblOriginalFileName";
            this.lblOriginalFileName.Size = new System.Drawing.Size(15, 13);
            this.lblOriginalFileName.TabIndex = 5;
            this.lblOriginalFileName.Text = "in";
            // 
            // lblPageNoOriginal
            // 
            this.lblPageNoOriginal.AutoSize = true;
            this.lblPageNoOriginal.Location = new System.Drawing.Point(206, 25);
            this.lblPageNoOriginal.Name = "lblPageNoOriginal";
            this.lblPageNoOriginal.Size = new System.Drawing.Size(17, 13);
            this.lblPageNoOriginal.TabIndex = 4;
            this.lblPageNoOriginal.Text = "of";
            // 
            // txtToOriginal
            // 
            this.txtToOriginal.Location = new System.Drawing.Point(166, 21);
            this.txtToOriginal.Name = "txtToOriginal";
            this.txtToOriginal.Size = new System.Drawing.Size(33, 21);
            this.txtToOriginal.TabIndex = 3;
            this.txtToOriginal.TextChanged += new System.EventHandler(this.txtToOriginal_TextChanged);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(141, 24);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(23, 13);
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "To:";
            // 
            // txtFromOriginal
            // 
            this.txtFromOriginal.Location = new System.Drawing.Point(101, 20);
            this.txtFromOriginal.Name = "txtFromOriginal";
            this.txtFromOriginal.Size = new System.Drawing.Size(33, 21);
            this.txtFromOriginal.TabIndex = 1;
            this.txtFromOriginal.TextChanged += new System.EventHandler(this.txtFromOriginal_TextChanged);
            // 
            // lblReplacePages
            // 
            this.lblReplacePages.AutoSize = true;
            this.lblReplacePages.Location = new System.Drawing.Point(12, 22);
            this.lblReplacePages.Name = "lblReplacePages";
            this.lblReplacePages.Size = new System.Drawing.Size(81, 13);
            this.lblReplacePages.TabIndex = 0;
            this.lblReplacePages.Text = "Replace Pages:";
            // 
            // ReplacePagesForm
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(417, 231);
            this.Controls.Add(this.groupBoxReplacePages);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplacePagesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Replace Pages";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ReplacePagesForm_Load);
            this.groupBoxReplacePages.ResumeLayout(false);
            this.groupBoxReplacement.ResumeLayout(false);
            this.groupBoxReplacement.PerformLayout();
            this.groupboxOriginal.ResumeLayout(false);
            this.groupboxOriginal.PerformLayout();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Only builds the controls; the page counts and file names must be assigned through the
        /// properties before the form loads.
        /// </summary>
        public ReplacePagesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Written by btnOK_Click even if a later check then keeps the dialog open, so callers
        /// should read it only after an OK result.
        /// </summary>
        public int OrgFromPage
        {
            get
            {
                return iOrgFrom;
            }
            set
            {
                iOrgFrom = value;
            }
        }
        public int OrgToPage
        {
            get
            {
                return iOrgTo;
            }
            set
            {
                iOrgTo = value;
            }
        }
        /// <summary>
        /// Shown as "of N" on load and used as the maximum allowed OrgToPage.
        /// </summary>
        public int OrgPageCount
        {
            get
            {
                return iOrgCount;
            }
            set
            {
                iOrgCount = value;
            }
        }
        public int ReplaceFromPage
        {
            get
            {
                return iReplaceFrom;
            }
            set
            {
                iReplaceFrom = value;
            }
        }
        public int ReplaceToPage
        {
            get
            {
                return iReplaceTo;
            }
            set
            {
                iReplaceTo = value;
            }
        }

        public int ReplacePageCount
        {
            get
            {
                return iReplaceCount;
            }
            set
            {
                iReplaceCount = value;
            }
        }
        /// <summary>
        /// Shown in single quotes after the localized "in" text when the form loads.
        /// </summary>
        public string OrgFileName
        {
            get
            {
                return strOrgFileName;
            }
            set
            {
                strOrgFileName = value;
            }

        }
        public string ReplaceFileName
        {
            get
            {
                return strReplaceFileName;
            }
            set
            {
                strReplaceFileName = value;
            }
        }

        /// <summary>
        /// Used as the title of every message box this form shows.
        /// </summary>
        public string MessageCaption
        {
            get
            {
                return _messageCaption;
            }
            set
            {
                _messageCaption = value;
            }
        }
        /// <summary>
        /// The localized texts must be set before the values are filled in, because
        /// SetCultureInfoControls writes bare captions into the same labels that the next lines
        /// extend with counts and file names.
        /// </summary>
        private void ReplacePagesForm_Load(object sender, System.EventArgs e)
        {
            SetCultureInfoControls();

            // Setting these texts fires the TextChanged handlers in order. From "1" with To still
            // empty throws inside the handler, so the preview shows "???". To "1" with the
            // replacement box empty also gives "???". The replacement box set to "1" finally shows
            // "1" when ReplacePageCount is at least 1.
            txtFromOriginal.Text = "1";
            txtToOriginal.Text = "1";
            // For example, OrgPageCount 12 gives the localized "of" followed by " 12".
            lblPageNoOriginal.Text = ResourceSigner.Common_of + " " + OrgPageCount;
            lblOriginalFileName.Text = ResourceSigner.ReplacePages_in + "  '" + OrgFileName + "'";
            txtPageReplacement.Text = "1";
            lblPageNoReplacement.Text = ResourceSigner.Common_of + " " + ReplacePageCount;
            lblReplacementFileName.Text = ResourceSigner.ReplacePages_from + " '" + ReplaceFileName + "'";
            // Enter now runs btnOK_Click, so typed values go through the same checks as a mouse
            // click.
            AcceptButton = btnOK;
        }
        /// <summary>
        /// The culture name is compared exactly, so only es-ES triggers the 20-pixel shift. The
        /// widened label pushes the From box, the To label, the To box and the "of" label right by
        /// the same amount so they do not overlap the longer caption.
        /// </summary>
        private void SetCultureInfoControls()
        {
            if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "es-ES")
            {
                lblReplacePages.Width = lblReplacePages.Width + 20; //"Replace Pages:" label size increase
                txtFromOriginal.SetBounds(txtFromOriginal.Location.X + 20, txtFromOriginal.Location.Y, txtFromOriginal.Width, txtFromOriginal.Height); //Shifting "From text box" to right to get space for "Pages:" label size
                lblTo.SetBounds(lblTo.Location.X + 20, lblTo.Location.Y, lblTo.Width, lblTo.Height); //the location of the To: label changed to get space for "Pages:" label size
                txtToOriginal.SetBounds(txtToOriginal.Location.X + 20, txtToOriginal.Location.Y, txtToOriginal.Width, txtToOriginal.Height); //the location of the To: text box changed to get space for "Pages:" label size
                lblPageNoOriginal.SetBounds(lblPageNoOriginal.Location.X + 20, lblPageNoOriginal.Location.Y, lblPageNoOriginal.Width, lblPageNoOriginal.Height); // the location of the static x.x pages label text changed to get space for "Pages:" label size
            }

            btnCancel.Text = ResourceSigner.Common_AltCancel;
            btnOK.Text = ResourceSigner.Common_AltOk;

            groupBoxReplacement.Text = ResourceSigner.ReplacePages_Replacement;
            lblPageNoReplacement.Text = ResourceSigner.Common_of;
            lblReplacementFileName.Text = ResourceSigner.Common_From;
            lblReplaceTo.Text = ResourceSigner.Common_To + ":";
            lblwithpages.Text = ResourceSigner.ReplacePages_WithPages + ":";
            groupboxOriginal.Text = ResourceSigner.ReplacePages_Original;
            lblOriginalFileName.Text = ResourceSigner.ReplacePages_in;
            lblPageNoOriginal.Text = ResourceSigner.Common_of;
            lblTo.Text = ResourceSigner.Common_To + ":";
            lblReplacePages.Text = ResourceSigner.Common_ReplacePages + ":";
            this.Text = ResourceSigner.Common_ReplacePages;
        }

        /// <summary>
        /// The checks run in a fixed order: empty boxes, integer parsing, start not after end,
        /// pages at least 1, pages within the counts, then a Yes/No confirmation. The first failure
        /// shows a message and stops.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            txtFromOriginal.Text = txtFromOriginal.Text.Trim();
            txtToOriginal.Text = txtToOriginal.Text.Trim();
            txtPageReplacement.Text = txtPageReplacement.Text.Trim();

            // The text was trimmed above, so a box holding only spaces counts as empty here.
            if (txtFromOriginal.Text == "")
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Empty, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The button's DialogResult.OK is applied to the form before this Click handler
                // runs. Resetting it to None is what keeps the dialog open after a failed check.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtFromOriginal.Select(txtFromOriginal.Text.Length, 0);
                txtFromOriginal.Focus();
                return;
            }
            if (txtToOriginal.Text == "")
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Empty, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtToOriginal.Select(txtToOriginal.Text.Length, 0);
                txtToOriginal.Focus();
                return;
            }
            if (txtPageReplacement.Text == "")
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Empty, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtPageReplacement.Select(txtPageReplacement.Text.Length, 0);
                txtPageReplacement.Focus();
                return;
            }
            try
            {
                // int.Parse throws on non-digit text or on values outside the int range, for
                // example "3a" or "99999999999". The catch clears the box so the user can retype
                // it.
                OrgFromPage = int.Parse(txtFromOriginal.Text);
            }
            catch
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Integer, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtFromOriginal.Clear();
                txtFromOriginal.Select(txtFromOriginal.Text.Length, 0);
                txtFromOriginal.Focus();
                return;
            }
            try
            {
                OrgToPage = int.Parse(txtToOriginal.Text);
            }
            catch
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Integer, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtToOriginal.Clear();
                txtToOriginal.Select(txtToOriginal.Text.Length, 0);
                txtToOriginal.Focus();
                return;
            }
            try
            {
                ReplaceFromPage = int.Parse(txtPageReplacement.Text);
            }
            catch
            {
                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Integer, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                txtPageReplacement.Clear();
                txtPageReplacement.Select(txtPageReplacement.Text.Length, 0);
                txtPageReplacement.Focus();
                return;
            }
            // This runs before the lower-bound check, so "5 to 0" reports the start/end order
            // message rather than the invalid page number message.
            if (OrgFromPage > OrgToPage)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_StrtEndPageNum_Error, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            if (OrgFromPage < 1 || OrgToPage < 1 || ReplaceFromPage < 1)
            {

                MessageBox.Show(ResourceSigner.Common_MSG_PageNo_Error, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // Only the end of the original range and the start of the replacement are compared
            // with the caller-supplied counts.
            if (OrgToPage > OrgPageCount || ReplaceFromPage > ReplacePageCount)
            {
                MessageBox.Show(ResourceSigner.Common_MSG_END_PageNoError, _messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            DialogResult _resultt = System.Windows.Forms.DialogResult.None;

            // A one-page range asks about a single page. Otherwise the question shows the range,
            // using the literal word " to " between the trimmed box texts.
            if (OrgFromPage == OrgToPage)
            {
                _resultt = MessageBox.Show(ResourceSigner.ReplacePage_MSG_ReplacePage + " " + txtToOriginal.Text + " ?", _messageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                _resultt = MessageBox.Show(ResourceSigner.ReplacePage_MSG_ReplacePages + " " + txtFromOriginal.Text + " to " + txtToOriginal.Text + " ?", _messageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            // Yes closes the dialog with OK. No keeps it open with the entered values intact so
            // they can be edited.
            if (_resultt == System.Windows.Forms.DialogResult.Yes)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

        }
        /// <summary>
        /// Recomputes the preview of the last replacement page. Any text that does not parse,
        /// including an empty box, ends in the catch and shows "???".
        /// </summary>
        private void txtFromOriginal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Parsed only so that non-numeric input in this box jumps straight to "???".
                int toint = int.Parse(txtFromOriginal.Text.Trim());
                // The texts are compared as strings, so "3" and "03" take the range branch even
                // though both name page 3.
                if (txtFromOriginal.Text.Trim() == txtToOriginal.Text.Trim())
                {
                    // In the single-page case, the last replacement page is the start page itself,
                    // provided it is within ReplacePageCount.
                    int replaceint = int.Parse(txtPageReplacement.Text.Trim());
                    if (replaceint > ReplacePageCount)
                    {
                        lblPageReplace.Text = "???";
                    }
                    else
                    {
                        lblPageReplace.Text = txtPageReplacement.Text.Trim();
                    }
                }
                else
                {
                    // A reversed range, or an end past the original page count, cannot be
                    // previewed.
                    if ((int.Parse(txtFromOriginal.Text.Trim()) > int.Parse(txtToOriginal.Text.Trim())) || (int.Parse(txtToOriginal.Text.Trim()) > OrgPageCount))
                    {
                        lblPageReplace.Text = "???";
                    }
                    else if ((int.Parse(txtPageReplacement.Text.Trim()) > ReplacePageCount) || (int.Parse(txtPageReplacement.Text.Trim()) < 1) || (int.Parse(txtFromOriginal.Text.Trim()) < 1))
                    {
                        lblPageReplace.Text = "???";
                    }
                    else
                    {
                        // The last replacement page is the start plus the width of the original
                        // range. For example, originals 3 to 5 with replacement start 2 give 5 - 3
                        // + 2 = 4. With ReplacePageCount 3, that result shows "???".
                        int result = int.Parse(txtToOriginal.Text.Trim()) - int.Parse(txtFromOriginal.Text.Trim()) + int.Parse(txtPageReplacement.Text.Trim());

                        if ((result > ReplacePageCount) || (result < 1))
                        {
                            lblPageReplace.Text = "???";
                        }
                        else
                        {
                            lblPageReplace.Text = result.ToString();
                        }
                    }
                }
            }
            catch
            {
                lblPageReplace.Text = "???";
            }

        }
        /// <summary>
        /// Does the same preview calculation as txtFromOriginal_TextChanged, triggered by edits to
        /// the To box. It first parses this box so that bad input here shows "???".
        /// </summary>
        private void txtToOriginal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                int toint = int.Parse(txtToOriginal.Text.Trim());
                if (txtFromOriginal.Text.Trim() == txtToOriginal.Text.Trim())
                {

                    int replaceint = int.Parse(txtPageReplacement.Text.Trim());

                    if (replaceint > ReplacePageCount)
                    {

                        lblPageReplace.Text = "???";
                    }

                    else
                    {

                        lblPageReplace.Text = txtPageReplacement.Text.Trim();

                    }
                }
                else
                {

                    if ((int.Parse(txtFromOriginal.Text.Trim()) > int.Parse(txtToOriginal.Text.Trim())) || (int.Parse(txtToOriginal.Text.Trim()) > OrgPageCount))
                    {

                        lblPageReplace.Text = "???";
                    }
                    else if ((int.Parse(txtPageReplacement.Text.Trim()) > ReplacePageCount) || (int.Parse(txtPageReplacement.Text.Trim()) < 1) || (int.Parse(txtFromOriginal.Text.Trim()) < 1))
                    {

                        lblPageReplace.Text = "???";
                    }
                    else
                    {

                        int result = int.Parse(txtToOriginal.Text.Trim()) - int.Parse(txtFromOriginal.Text.Trim()) + int.Parse(txtPageReplacement.Text.Trim());

                        if ((result > ReplacePageCount) || (result < 1))
                        {

                            lblPageReplace.Text = "???";
                        }
                        else
                        {

                            lblPageReplace.Text = result.ToString();
                        }
                    }
                }
            }
            catch
            {
                lblPageReplace.Text = "???";
            }

        }
        /// <summary>
        /// Does the same preview calculation, triggered by edits to the replacement start box, with
        /// an extra lower-bound check at the end.
        /// </summary>
        private void txtPageReplacement_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                int replace = int.Parse(txtPageReplacement.Text.Trim());
                // As in the other handlers, equal trimmed From and To texts are treated as a
                // single-page replacement.
                if (txtFromOriginal.Text.Trim() == txtToOriginal.Text.Trim())
                {
                    if (replace > ReplacePageCount)
                    {
                        lblPageReplace.Text = "???";
                    }

                    else
                    {

                        lblPageReplace.Text = txtPageReplacement.Text.Trim();

                    }
                }
                else
                {

                    if ((int.Parse(txtFromOriginal.Text.Trim()) > int.Parse(txtToOriginal.Text.Trim())) || (int.Parse(txtToOriginal.Text.Trim()) > OrgPageCount))
                    {

                        lblPageReplace.Text = "???";
                    }
                    else if ((int.Parse(txtPageReplacement.Text.Trim()) > ReplacePageCount) || (int.Parse(txtPageReplacement.Text.Trim()) < 1) || (int.Parse(txtFromOriginal.Text.Trim()) < 1))
                    {

                        lblPageReplace.Text = "???";
                    }
                    else
                    {

                        // Example: originals 1 to 4 with replacement start 7 give 4 - 1 + 7 = 10.
                        // That is shown only if ReplacePageCount is at least 10.
                        int result = int.Parse(txtToOriginal.Text.Trim()) - int.Parse(txtFromOriginal.Text.Trim()) + int.Parse(txtPageReplacement.Text.Trim());

                        if ((result > ReplacePageCount) || (result < 1))
                        {

                            lblPageReplace.Text = "???";
                        }
                        else
                        {

                            lblPageReplace.Text = result.ToString();
                        }
                    }
                }
                // Runs after either branch and overrides the label for a start below 1. This
                // covers the single-page branch, which checks only the upper bound, so an entry of
                // "0" shows "???" instead of "0".
                if (int.Parse(txtPageReplacement.Text.Trim()) < 1)
                {

                    lblPageReplace.Text = "???";
                }
            }
            catch
            {
                lblPageReplace.Text = "???";
            }
        }
    }
    // ixsaLia.Signer4.0 - Replace Page Form - End
}
