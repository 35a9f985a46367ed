using System;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Chooses the pages to delete; at least one page must remain, and the deletion is confirmed.
    /// </summary>
    public class DeletePagesForm : PageRangeForm
    {
        public DeletePagesForm()
        {
            this.Text = ResourceSigner.DeletePages_Title;
        }

        protected override bool ConfirmRange(int fromPage, int toPage)
        {
            if (fromPage == 1 && toPage == PageCount)
            {
                Refuse(ResourceSigner.Common_MSG_PageRange, txtFrom);
                return false;
            }
            string message = (fromPage == toPage) ? ResourceSigner.Common_MSG_DeletePage : ResourceSigner.Common_MSG_DeletePages;
            return MessageBox.Show(message, MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
