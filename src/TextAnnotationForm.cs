using System;
using System.Reflection;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Text entry of a text comment. OK with empty text is refused; TextAnnotation holds the text.
    /// </summary>
    public class TextAnnotationForm : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool _isPrimary = true;
        public bool _usetabletdisplay;
        public bool _tabletPC;

        private string _textAnnotation;
        private TextBox txtAnnotation;
        private Button btnOK;
        private Button btnCancel;

        public TextAnnotationForm()
        {
            InitializeComponent();
        }

        /// <summary>The comment text after OK; null when the dialog was cancelled.</summary>
        public string TextAnnotation
        {
            get { return _textAnnotation; }
            set { _textAnnotation = value; }
        }

        private void InitializeComponent()
        {
            this.txtAnnotation = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtAnnotation.Location = new System.Drawing.Point(8, 8);
            this.txtAnnotation.Multiline = true;
            this.txtAnnotation.AcceptsReturn = true;
            this.txtAnnotation.ScrollBars = ScrollBars.Vertical;
            this.txtAnnotation.Size = new System.Drawing.Size(300, 120);
            this.txtAnnotation.TabIndex = 0;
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
            this.Controls.Add(this.txtAnnotation);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.TextAnnotationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void TextAnnotationForm_Load(object sender, EventArgs e)
        {
            this.Text = ResourceSigner.Annotation_Title;
            btnOK.Text = ResourceSigner.Common_Ok;
            btnCancel.Text = ResourceSigner.Common_Cancel;
            try
            {
                if (_tabletPC || (_usetabletdisplay && !_isPrimary))
                {
                    UpdateRegistry.ShowSoftKeyboard(this.Handle);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("TextAnnotationForm load :: EXCEPTION = " + ex.Message);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtAnnotation.Text.Trim().Length == 0)
            {
                MessageBox.Show(ResourceSigner.Annotation_MSG_TextComment_Empty, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtAnnotation.Focus();
                return;
            }
            _textAnnotation = txtAnnotation.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
