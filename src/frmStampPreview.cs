/*
 * Previews a stamp image in a picture box that zooms to fit. The caller fills the public fields
 * before showing the form. On Load, StampType 2 renders the dynamic stamp through the static
 * DrawDynamicStamp. Any other value looks StampName up in the static stamp list read through
 * UpdateRegistry and shows a copy of that file's image. A missing file shows an error box and
 * leaves the picture empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SignTool
{
    /// <summary>
    /// Preview of a stamp for Preferences: StampType 1 shows the static stamp StampName, 2 the
    /// dynamic stamp (fieldName1-3 over stampImagePath) as AddStampAnnot places it.
    /// </summary>
    public class frmStampPreview : Form
    {
        public string fieldName1;
        public string fieldName2;
        public string fieldName3;
        public string stampImagePath;
        public string StampName;
        public int StampType;

        private PictureBox picStamp;

        public frmStampPreview()
        {
            this.picStamp = new PictureBox();
            this.picStamp.Dock = DockStyle.Fill;
            this.picStamp.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.picStamp);
            this.ClientSize = new Size(420, 220);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmStampPreview_Load);
        }

        private void frmStampPreview_Load(object sender, EventArgs e)
        {
            this.Text = ResourceSigner.frmStampPreview_Text;
            if (StampType == 2)
            {
                // An empty path is allowed and yields the plain white background; only a path that
                // is given but absent stops the preview.
                if (!string.IsNullOrEmpty(stampImagePath) && !File.Exists(stampImagePath))
                {
                    MessageBox.Show(ResourceSigner.Stamp_MSG_DynStmp_File_Notexists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                picStamp.Image = DrawDynamicStamp(fieldName1, fieldName2, fieldName3, stampImagePath);
                return;
            }
            object path;
            Dictionary<string, object> stamps = new UpdateRegistry().GetStaticStampList();
            // A null StampName, a name not in the list and a listed file that no longer exists all
            // give the same error. Convert.ToString turns a null stored value into an empty
            // string, which File.Exists rejects.
            if (StampName == null || !stamps.TryGetValue(StampName, out path) || !File.Exists(Convert.ToString(path)))
            {
                MessageBox.Show(ResourceSigner.Stamp_MSG_ImageFile_NotExists, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Image.FromFile keeps its file locked until the image is disposed, so a bitmap copy
            // is shown and the loaded image is released at the end of the using block.
            using (Image image = Image.FromFile(Convert.ToString(path)))
            {
                picStamp.Image = new Bitmap(image);
            }
        }

        /// <summary>
        /// The dynamic stamp: the non-empty fields in 12 pt Arial, centred over the background image
        /// (or a white 400×200 area) 20 px apart, the layout PreferencesForm checks the fields against.
        /// </summary>
        public static Bitmap DrawDynamicStamp(string field1, string field2, string field3, string backgroundPath)
        {
            Bitmap stamp;
            if (!string.IsNullOrEmpty(backgroundPath))
            {
                using (Image background = Image.FromFile(backgroundPath))
                {
                    stamp = new Bitmap(background.Width, background.Height);
                    // Graphics created from this bitmap take its resolution, so the 12 pt text
                    // below scales with it: the em is 16 px at 96 dpi but 50 px at 300 dpi.
                    stamp.SetResolution(background.HorizontalResolution, background.VerticalResolution);
                    using (Graphics g = Graphics.FromImage(stamp))
                    {
                        g.DrawImage(background, 0, 0, background.Width, background.Height);
                    }
                }
            }
            else
            {
                stamp = new Bitmap(400, 200);
                stamp.SetResolution(96f, 96f);
                using (Graphics g = Graphics.FromImage(stamp))
                {
                    g.Clear(Color.White);
                }
            }
            List<string> lines = new List<string>();
            foreach (string field in new string[] { field1, field2, field3 })
            {
                if (!string.IsNullOrEmpty(field))
                {
                    lines.Add(field);
                }
            }
            using (Graphics g = Graphics.FromImage(stamp))
            using (Font font = new Font("Arial", 12, FontStyle.Regular))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                float total = 20 * Math.Max(0, lines.Count - 1);
                foreach (string line in lines)
                {
                    total += g.MeasureString(line, font).Height;
                }
                float top = (stamp.Height - total) / 2;
                foreach (string line in lines)
                {
                    SizeF size = g.MeasureString(line, font);
                    // Each line is centred on its own width, and top then advances by the same
                    // height plus gap that went into total.
                    g.DrawString(line, font, Brushes.Black, (stamp.Width - size.Width) / 2, top);
                    top += size.Height + 20;
                }
            }
            return stamp;
        }
    }
}
