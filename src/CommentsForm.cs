/*
 * Shows a modal text box for one note. On OK, the text is stored in PDFComments and DialogResult
 * is set to OK, but only if the text is not blank. Cancel leaves _comments as it was. On load, the
 * form takes its title from _title, so a subclass can change _title and _emptyMessage before
 * showing it. The load handler may also open the on-screen keyboard, depending on flags the caller
 * sets.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Text entry of a sticky note. OK with an empty note is refused; PDFComments holds the note.
    /// </summary>
    public class CommentsForm : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The caller sets these before showing the form. They are read only in CommentsForm_Load,
        /// to decide whether to show the soft keyboard.
        /// </summary>
        public bool _isPrimary = true;
        public bool _usetabletdisplay;
        public bool _tabletPC;
        public string _oskValue = string.Empty;

        private string _comments;
        // TextAnnotationForm is this dialog with its own title and empty-text message.
        protected string _title = ResourceSigner.ShowComment_StickyNote;
        protected string _emptyMessage = ResourceSigner.CommentForm_MSG_StickyNote_Empty;
        private TextBox txtComments;
        private Button btnOK;
        private Button btnCancel;

        public CommentsForm()
        {
            InitializeComponent();
        }

        /// <summary>The note text after OK; null when the dialog was cancelled.</summary>
        public string PDFComments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        private void InitializeComponent()
        {
            this.txtComments = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtComments.Location = new System.Drawing.Point(8, 8);
            this.txtComments.Multiline = true;
            this.txtComments.AcceptsReturn = true;
            this.txtComments.ScrollBars = ScrollBars.Vertical;
            this.txtComments.Size = new System.Drawing.Size(300, 120);
            this.txtComments.TabIndex = 0;
            this.btnOK.Location = new System.Drawing.Point(120, 136);
            this.btnOK.Size = new System.Drawing.Size(90, 26);
            this.btnOK.TabIndex = 1;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(218, 136);
            this.btnCancel.Size = new System.Drawing.Size(90, 26);
            this.btnCancel.TabIndex = 2;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(316, 170);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.CommentsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CommentsForm_Load(object sender, EventArgs e)
        {
            this.Text = _title;
            btnOK.Text = ResourceSigner.Common_Ok;
            btnCancel.Text = ResourceSigner.Common_Cancel;
            try
            {
                // The keyboard opens on a tablet PC, on a tablet display that is not the primary
                // screen, or when _oskValue is "1".
                if (_tabletPC || (_usetabletdisplay && !_isPrimary) || _oskValue == "1")
                {
                    UpdateRegistry.ShowSoftKeyboard(this.Handle);
                }
            }
            catch (Exception ex)
            {
                // A failure to show the keyboard is only logged at debug level, and the dialog
                // still opens.
                if (log.IsDebugEnabled)
                {
                    log.Debug("CommentsForm load :: EXCEPTION = " + ex.Message);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Text made only of whitespace is refused. Accepted text is stored untrimmed, so
            // leading spaces and line breaks are kept.
            if (txtComments.Text.Trim().Length == 0)
            {
                MessageBox.Show(_emptyMessage, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtComments.Focus();
                return;
            }
            _comments = txtComments.Text;
            // btnOK has no DialogResult of its own, so only this line closes the modal dialog. The
            // early return above keeps it open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
