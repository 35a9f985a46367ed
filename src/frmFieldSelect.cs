/*
 * Dialog that lists the given field names as check boxes and returns the ticked ones. The caller
 * sets FieldList before showing it, because the items are added during Load. Select All and
 * Deselect All share one handler. OK's click handler fills SelectedFieldList before the button's
 * DialogResult closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Checklist of form fields: FieldList in; on OK, SelectedFieldList holds the ticked names.
    /// </summary>
    public class frmFieldSelect : Form
    {
        private Label lblMark;
        private CheckedListBox chkLstFields;
        private Button btnSelectAll;
        private Button btnDeselectAll;
        private Button btnOK;
        private Button btnCancel;

        public string[] FieldList { get; set; }
        public string[] SelectedFieldList { get; set; }

        public frmFieldSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMark = new Label();
            this.chkLstFields = new CheckedListBox();
            this.btnSelectAll = new Button();
            this.btnDeselectAll = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMark.AutoSize = true;
            this.lblMark.Location = new Point(12, 12);
            this.lblMark.Name = "lblMark";
            this.chkLstFields.CheckOnClick = true;
            this.chkLstFields.IntegralHeight = false;
            this.chkLstFields.Location = new Point(15, 32);
            this.chkLstFields.Name = "chkLstFields";
            this.chkLstFields.Size = new Size(250, 200);
            this.chkLstFields.TabIndex = 0;
            this.btnSelectAll.Location = new Point(275, 32);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new Size(101, 28);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
            this.btnDeselectAll.Location = new Point(275, 66);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new Size(101, 28);
            this.btnDeselectAll.TabIndex = 2;
            this.btnDeselectAll.UseVisualStyleBackColor = true;
            this.btnDeselectAll.Click += new EventHandler(this.btnSelectAll_Click);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(164, 245);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(101, 28);
            this.btnOK.TabIndex = 3;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(275, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(101, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(390, 285);
            this.Controls.AddRange(new Control[] { this.lblMark, this.chkLstFields, this.btnSelectAll, this.btnDeselectAll, this.btnOK, this.btnCancel });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFieldSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.frmFieldSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmFieldSelect_Load(object sender, EventArgs e)
        {
            this.Text = ResourceSigner.FieldSelect_Title;
            lblMark.Text = ResourceSigner.FieldSelect_Mark;
            btnSelectAll.Text = ResourceSigner.FieldSelect_AltSelectAll;
            btnDeselectAll.Text = ResourceSigner.FieldSelect_AltDeselectAll;
            btnOK.Text = ResourceSigner.Common_AltOk;
            btnCancel.Text = ResourceSigner.Common_AltCancel;
            if (FieldList != null)
            {
                chkLstFields.Items.AddRange(FieldList);
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < chkLstFields.Items.Count; index++)
            {
                // The clicked button decides: only btnSelectAll checks, so Deselect All unchecks
                // every item.
                chkLstFields.SetItemChecked(index, sender == btnSelectAll);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Names come out in list order. With nothing ticked the result is an empty array, and
            // after Cancel the property keeps whatever it held before.
            SelectedFieldList = new string[chkLstFields.CheckedItems.Count];
            chkLstFields.CheckedItems.CopyTo(SelectedFieldList, 0);
        }
    }
}
