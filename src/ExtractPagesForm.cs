using System;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Chooses the pages to extract and whether each page goes to a file of its own.
    /// </summary>
    public class ExtractPagesForm : PageRangeForm
    {
        private System.Windows.Forms.CheckBox chkSeparateFile;

        public ExtractPagesForm()
        {
            chkSeparateFile = new System.Windows.Forms.CheckBox();
            chkSeparateFile.AutoSize = true;
            chkSeparateFile.Location = new System.Drawing.Point(16, 75);
            chkSeparateFile.TabIndex = 3;
            chkSeparateFile.Text = ResourceSigner.ExtractPages_CheckExtractPages;
            this.Controls.Add(chkSeparateFile);
            this.Text = ResourceSigner.Common_ExtractPages;
        }

        public bool SeparateFile
        {
            get { return chkSeparateFile.Checked; }
            set { chkSeparateFile.Checked = value; }
        }
    }
}
