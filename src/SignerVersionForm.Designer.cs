using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using ceTe.DynamicPDF.Rasterizer;
using iTextSharp.text.pdf;

namespace SignTool
{
    public class SignerVersionForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        ToolStrip hTool;
        ToolStrip vTool;

        ToolStripButton vToolSignatureFields;
        ToolStripButton hToolFirstPage;
        ToolStripButton hToolPreviousPage;
        ToolStripButton hToolNextPage;
        ToolStripButton hToolLastPage;

        ToolStripComboBox hToolcmbNavigation;
        ToolStripLabel hToollblPageNo;

        Panel pnlImagePanel;
        Panel pnlSignListPanel;

        PictureBox innerpic;
        string strStrmFilePath;

        TreeView tvSignatureTreeView;

        bool bSignList;
        bool bSignPanel;
        bool bSignListClick;

        float fScreenDPIX;

        float fgX0;
        float fgX1;
        float fgY0;
        float fgY1;

        PdfReader reader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignerVersionForm));

            this.hTool = new System.Windows.Forms.ToolStrip();
            this.hToolFirstPage = new System.Windows.Forms.ToolStripButton();
            this.hToolPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.hToolNextPage = new System.Windows.Forms.ToolStripButton();
            this.hToolLastPage = new System.Windows.Forms.ToolStripButton();
            this.hToolcmbNavigation = new System.Windows.Forms.ToolStripComboBox();
            this.hToollblPageNo = new System.Windows.Forms.ToolStripLabel();
            this.vTool = new System.Windows.Forms.ToolStrip();
            this.vToolSignatureFields = new System.Windows.Forms.ToolStripButton();
            this.hTool.SuspendLayout();
            this.vTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // hTool
            // 
            this.hTool.GripMargin = new System.Windows.Forms.Padding(0);
            this.hTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.hTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.hTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hToolFirstPage,
            this.hToolPreviousPage,
            this.hToolNextPage,
            this.hToolLastPage,
            this.hToolcmbNavigation,
            this.hToollblPageNo});
            this.hTool.Location = new System.Drawing.Point(0, 0);
            this.hTool.Name = "hTool";
            this.hTool.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.hTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.hTool.Size = new System.Drawing.Size(899, 31);
            this.hTool.TabIndex = 2;
            // 
            // hToolFirstPage
            //
            this.hToolFirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolFirstPage.Image = ((System.Drawing.Image)(resources.GetObject("hToolFirstPage.Image")));
            this.hToolFirstPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolFirstPage.Name = "hToolFirstPage";
            this.hToolFirstPage.Size = new System.Drawing.Size(28, 28);
            this.hToolFirstPage.Text = "toolStripButton1";
            this.hToolFirstPage.ToolTipText = "First Page";
            this.hToolFirstPage.Click += new System.EventHandler(this.hToolFirstPage_Click);
            // 
            // hToolPreviousPage
            // 
            this.hToolPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolPreviousPage.Image = global::SignTool.Properties.Resources.Left1;
            this.hToolPreviousPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolPreviousPage.Name = "hToolPreviousPage";
            this.hToolPreviousPage.Size = new System.Drawing.Size(28, 28);
            this.hToolPreviousPage.Text = "toolStripButton1";
            this.hToolPreviousPage.ToolTipText = "Previous Page";
            this.hToolPreviousPage.Click += new System.EventHandler(this.hToolPreviousPage_Click);
            // 
            // hToolNextPage
            // 
            this.hToolNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolNextPage.Image = global::SignTool.Properties.Resources.Right1;
            this.hToolNextPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolNextPage.Name = "hToolNextPage";
            this.hToolNextPage.Size = new System.Drawing.Size(28, 28);
            this.hToolNextPage.Text = "toolStripButton1";
            this.hToolNextPage.ToolTipText = "Next Page";
            this.hToolNextPage.Click += new System.EventHandler(this.hToolNextPage_Click);
            // 
            // hToolLastPage
            // 
            this.hToolLastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolLastPage.Image = global::SignTool.Properties.Resources.Right2;
            this.hToolLastPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolLastPage.Name = "hToolLastPage";
            this.hToolLastPage.Size = new System.Drawing.Size(28, 28);
            this.hToolLastPage.Text = "toolStripButton1";
            this.hToolLastPage.ToolTipText = "Last Page";
            this.hToolLastPage.Click += new System.EventHandler(this.hToolLastPage_Click);
            // 
            // hToolcmbNavigation
            // 
            this.hToolcmbNavigation.AutoSize = false;
            this.hToolcmbNavigation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hToolcmbNavigation.DropDownWidth = 40;
            this.hToolcmbNavigation.Name = "hToolcmbNavigation";
            this.hToolcmbNavigation.Size = new System.Drawing.Size(40, 21);
            this.hToolcmbNavigation.SelectedIndexChanged += new System.EventHandler(this.hToolcmbNavigation_SelectedIndexChanged);
            // 
            // hToollblPageNo
            // 
            this.hToollblPageNo.Name = "hToollblPageNo";
            this.hToollblPageNo.Size = new System.Drawing.Size(44, 28);
            this.hToollblPageNo.Text = "PageNo";
            // 
            // vTool
            // 
            this.vTool.AutoSize = false;
            this.vTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.vTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.vTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.vTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vToolSignatureFields});
            this.vTool.Location = new System.Drawing.Point(0, 31);
            this.vTool.Name = "vTool";
            this.vTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.vTool.Size = new System.Drawing.Size(38, 737);
            this.vTool.TabIndex = 3;
            this.vTool.Text = "toolStrip1";
            // 
            // vToolSignatureFields
            // 
            this.vToolSignatureFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vToolSignatureFields.Image = global::SignTool.Properties.Resources.Signatures;
            this.vToolSignatureFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vToolSignatureFields.Name = "vToolSignatureFields";
            this.vToolSignatureFields.Size = new System.Drawing.Size(36, 28);
            this.vToolSignatureFields.ToolTipText = "Signatures : List of Signed and Unsigned Signatures";
            this.vToolSignatureFields.Click += new System.EventHandler(this.vToolSignatureFields_Click);
            // 
            // SignerVersionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 768);
            this.Controls.Add(this.vTool);
            this.Controls.Add(this.hTool);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignerVersionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SignerVersionForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignerVersionForm_FormClosing);
            this.hTool.ResumeLayout(false);
            this.hTool.PerformLayout();
            this.vTool.ResumeLayout(false);
            this.vTool.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public string StrmFilePath { set { strStrmFilePath = value; } }
        public string SignVerCaption { set { strSignVerCaption = value; } }
        String strSignVerCaption = string.Empty;

        #region Constructor

        public SignerVersionForm()
        {
            bSignList = false;
            InitializeComponent();
        }

        #endregion

        private void SignerVersionForm_Load(object sender, System.EventArgs e)
        {
            this.Text = strSignVerCaption;

            innerpic = new System.Windows.Forms.PictureBox();
            pnlSignListPanel = new System.Windows.Forms.Panel();
            pnlImagePanel = new System.Windows.Forms.Panel();

            pnlImagePanel.BackColor = Color.Gray;

            bSignList = false;

            OpenSignerVersionFile();
        }

        private void OpenSignerVersionFile()
        {
            try
            {
                this.reader = null;
                this.reader = new PdfReader(ReadSignStream());

                int nPageCount = reader.NumberOfPages;
                if (reader != null)
                {
                    reader.Close();
                }

                this.hToolcmbNavigation.Items.Clear();
                for (int i = 1; i <= nPageCount; i++)
                {
                    this.hToolcmbNavigation.Items.Insert(i - 1, i);
                }

                Graphics graphics = this.CreateGraphics();
                try
                {
                    this.fScreenDPIX = graphics.DpiX;
                }
                finally
                {
                    graphics.Dispose();
                }

                this.hToolcmbNavigation.SelectedIndex = 0;

                this.hToollblPageNo.Text = "of " + reader.NumberOfPages;

            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private void DrawImage()
        {
            try
            {
                InputPdf pdf = new InputPdf(ReadSignStream());

                using (PdfRasterizer rasterizer = new PdfRasterizer(pdf))
                {
                    double width = pdf.Pages[this.hToolcmbNavigation.SelectedIndex].Width;
                    double height = pdf.Pages[this.hToolcmbNavigation.SelectedIndex].Height;
                    double widthi = fScreenDPIX * width / 72;
                    double heighti = fScreenDPIX * height / 72;

                    FixedImageSize size = new FixedImageSize((float)widthi, (float)heighti);
                    Bitmap bitmap = rasterizer.Pages[this.hToolcmbNavigation.SelectedIndex].DrawToBitmap(BitmapColorFormat.Format24bppRgb, size);
                    innerpic.Refresh();
                    innerpic.Image = null;

                    this.pnlImagePanel.AutoScroll = false;

                    innerpic.Top = 0;
                    innerpic.Left = 0;

                    innerpic.Image = bitmap;
                    innerpic.Size = innerpic.Image.Size;

                    int nXStart = 0;
                    int nXEnd = 0;
                    int nYStart = 0;
                    int nYEnd = 0;

                    reader = null;
                    reader = new PdfReader(ReadSignStream());

                    reader.GetPageRotation(this.hToolcmbNavigation.SelectedIndex + 1);

                    // highlight the unsigned signature field
                    List<String> al_sUnsignedFields = new List<String>(reader.AcroFields.GetBlankSignatureNames());
                    if (al_sUnsignedFields.Count > 0)
                    {
                        for (int i = 0; i < al_sUnsignedFields.Count; i++)
                        {
                            IList<iTextSharp.text.pdf.FieldPosition> lstFieldPositions = reader.AcroFields.GetFieldPositions5(al_sUnsignedFields[i].ToString());

                            if (lstFieldPositions.Count > 0 && this.hToolcmbNavigation.SelectedIndex + 1 == lstFieldPositions[0].page) // only the fields on the current page
                            {
                                this.hToolcmbNavigation.SelectedIndex = lstFieldPositions[0].page - 1;
                                nXStart = (int)((System.Math.Ceiling(lstFieldPositions[0].position.Left)) * fScreenDPIX) / 72;
                                nYStart = (int)((System.Math.Ceiling(lstFieldPositions[0].position.Bottom)) * fScreenDPIX) / 72;
                                nXEnd = (int)((System.Math.Ceiling(lstFieldPositions[0].position.Right)) * fScreenDPIX) / 72;
                                nYEnd = (int)((System.Math.Ceiling(lstFieldPositions[0].position.Top)) * fScreenDPIX) / 72;

                                Rectangle icRect = new Rectangle(nXStart + 1, innerpic.Height - (nYEnd - nYStart) - nYStart + 1, (nXEnd - nXStart) - 2, (nYEnd - nYStart) - 1);
                                using (Graphics g = Graphics.FromImage(bitmap))
                                {
                                    Brush brush = new SolidBrush(Color.FromArgb(154, 204, 245));
                                    g.FillRectangle(brush, icRect);
                                }
                            }
                        }
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // highlight the signature field selected in the list
                    if (bSignListClick == true)
                    {
                        nXStart = (int)((System.Math.Ceiling(this.fgX0)) * fScreenDPIX) / 72;
                        nYStart = (int)((System.Math.Ceiling(this.fgY0)) * fScreenDPIX) / 72;
                        nXEnd = (int)((System.Math.Ceiling(this.fgX1)) * fScreenDPIX) / 72;
                        nYEnd = (int)((System.Math.Ceiling(this.fgY1)) * fScreenDPIX) / 72;

                        Rectangle rect = new Rectangle(nXStart, innerpic.Height - (nYEnd - nYStart) - nYStart, nXEnd - nXStart, nYEnd - nYStart);
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            Pen rectpen = new Pen(Color.Black, 2);
                            float[] dot = { 2, 2 }; // set up the dashes
                            rectpen.DashPattern = dot; // set the dash patern for the pen
                            g.DrawRectangle(rectpen, rect);
                            rectpen.Dispose();
                        }

                        this.pnlImagePanel.AutoScroll = true;
                        pnlImagePanel.AutoScrollPosition = new Point((pnlImagePanel.HorizontalScroll.Value == 0) ? nXStart : nXEnd, innerpic.Height - nYEnd);

                        bSignListClick = false;
                    }

                    if (bSignList == true)
                    {
                        pnlImagePanel.Location = new System.Drawing.Point(pnlSignListPanel.Width + 30, hTool.Height);
                        pnlImagePanel.Size = new System.Drawing.Size(this.Width - (pnlSignListPanel.Width + 63), (this.Height) - 100);
                        pnlImagePanel.AutoScroll = true;
                        pnlImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    }
                    else
                    {
                        pnlImagePanel.Location = new System.Drawing.Point(vTool.Width, hTool.Height);
                        pnlImagePanel.Size = new System.Drawing.Size(this.Width - 70, (this.Height) - 100);
                        pnlImagePanel.AutoScroll = true;
                        pnlImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    }

                    pnlImagePanel.Controls.Add(innerpic);
                    this.Controls.Add(pnlImagePanel);
                }
                pdf.Dispose();
            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private Stream ReadSignStream()
        {
            Stream istrmReader = null;
            try
            {
                byte[] bpdfReader = ReadFile(strStrmFilePath);
                istrmReader = new MemoryStream(bpdfReader);
                return istrmReader;
            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
        }

        private static byte[] ReadFile(string filePath)
        {
            byte[] buffer;
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                int length = (int)fileStream.Length;  // get file length
                buffer = new byte[length];            // create buffer
                int count;                            // actual number of bytes read
                int sum = 0;                          // total number of bytes read

                // read until Read method returns 0 (end of the stream has been reached)
                while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
                    sum += count;  // sum is a buffer offset for next reading
            }
            finally
            {
                fileStream.Close();
            }

            return buffer;
        }

        private void SignerVersionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (File.Exists(this.strStrmFilePath))
            {
                GC.Collect();
                System.Threading.Thread.Sleep(500);
                File.Delete(this.strStrmFilePath);
                this.strStrmFilePath = string.Empty;
            }
        }

        private void hToolcmbNavigation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (hToolcmbNavigation.Items.Count > 1)
                {
                    if (hToolcmbNavigation.SelectedIndex == 0)
                    {
                        hToolFirstPage.Enabled = false;
                        hToolPreviousPage.Enabled = false;
                        hToolNextPage.Enabled = true;
                        hToolLastPage.Enabled = true;
                    }
                    else if (hToolcmbNavigation.SelectedIndex > 0 && hToolcmbNavigation.SelectedIndex < hToolcmbNavigation.Items.Count - 1)
                    {
                        hToolFirstPage.Enabled = true;
                        hToolPreviousPage.Enabled = true;
                        hToolNextPage.Enabled = true;
                        hToolLastPage.Enabled = true;
                    }
                    else if (hToolcmbNavigation.SelectedIndex == hToolcmbNavigation.Items.Count - 1)
                    {
                        hToolFirstPage.Enabled = true;
                        hToolPreviousPage.Enabled = true;
                        hToolNextPage.Enabled = false;
                        hToolLastPage.Enabled = false;
                    }
                }
                else
                {
                    hToolFirstPage.Enabled = false;
                    hToolPreviousPage.Enabled = false;
                    hToolNextPage.Enabled = false;
                    hToolLastPage.Enabled = false;
                }

                DrawImage();
            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void hToolFirstPage_Click(object sender, System.EventArgs e)
        {
            this.hToolcmbNavigation.SelectedIndex = 0;
        }

        private void hToolPreviousPage_Click(object sender, System.EventArgs e)
        {
            if (this.hToolcmbNavigation.SelectedIndex > 0)
            {
                this.hToolcmbNavigation.SelectedIndex = this.hToolcmbNavigation.SelectedIndex - 1;
            }
        }

        private void hToolNextPage_Click(object sender, System.EventArgs e)
        {
            if (this.hToolcmbNavigation.SelectedIndex < this.hToolcmbNavigation.Items.Count - 1)
            {
                this.hToolcmbNavigation.SelectedIndex = this.hToolcmbNavigation.SelectedIndex + 1;
            }
        }

        private void hToolLastPage_Click(object sender, System.EventArgs e)
        {
            this.hToolcmbNavigation.SelectedIndex = this.hToolcmbNavigation.Items.Count - 1;
        }

        private void vToolSignatureFields_Click(object sender, System.EventArgs e)
        {
            SignaturePanel();
        }

        private void SignaturePanel()
        {
            if (bSignList == true)
            {
                vToolSignatureFields.BackColor = Color.FromKnownColor(KnownColor.Control);
                bSignPanel = false;
                bSignList = false;

                this.Controls.Remove(pnlSignListPanel);

                pnlImagePanel.Location = new System.Drawing.Point(vTool.Width, hTool.Height);
                pnlImagePanel.Size = new System.Drawing.Size(this.Width - 70, (this.Height) - 100);
                pnlImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            else
            {
                vToolSignatureFields.BackColor = Color.White;
                bSignPanel = true;
                bSignList = true;
                DrawSignaturePanel();
                pnlImagePanel.Location = new System.Drawing.Point(pnlSignListPanel.Width + 30, hTool.Height);
                pnlImagePanel.Size = new System.Drawing.Size(this.Width - (pnlSignListPanel.Width + 63), (this.Height) - 100);
                pnlImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        private void DrawSignaturePanel()
        {
            try
            {
                pnlSignListPanel.Controls.Clear();

                LoadListPanel();

                tvSignatureTreeView = new System.Windows.Forms.TreeView();

                reader = null;
                reader = new PdfReader(ReadSignStream());

                // Get all blank Signature Names List
                List<String> al_sUnsignedFields = new List<String>(reader.AcroFields.GetBlankSignatureNames());
                // Get all Signature Names List
                IList<String> al_sSignedFields = new List<String>(reader.AcroFields.GetSignatureNames());

                if (al_sUnsignedFields.Count > 0)
                {
                    TreeNode tnSigsUnsigned = new TreeNode("Unsigned Signature Fields");

                    for (int i = 0; i < al_sUnsignedFields.Count; i++)
                    {
                        IList<iTextSharp.text.pdf.FieldPosition> lstFieldPositions = reader.AcroFields.GetFieldPositions5(al_sUnsignedFields[i].ToString());
                        if (lstFieldPositions.Count > 0)
                        {
                            tnSigsUnsigned.Nodes.Add(new TreeNode(al_sUnsignedFields[i].ToString() + " on Page " + (lstFieldPositions[0].page)));
                        }
                    }
                    tnSigsUnsigned.Expand();
                    tvSignatureTreeView.Nodes.Add(tnSigsUnsigned);
                }

                if (al_sSignedFields.Count > 0)
                {
                    TreeNode tnSigsSigned = new TreeNode("Signatures");

                    for (int i = 0; i < al_sSignedFields.Count; i++)
                    {
                        IList<iTextSharp.text.pdf.FieldPosition> lstFieldPositions = reader.AcroFields.GetFieldPositions5(al_sSignedFields[i].ToString());
                        if (lstFieldPositions.Count > 0)
                        {
                            PdfDictionary pdd = reader.AcroFields.GetSignatureDictionary(al_sSignedFields[i].ToString());
                            PdfString ps = (PdfString)pdd.Get(PdfName.Name);
                            PdfObject pdM = pdd.Get(PdfName.M);
                            string sRetts = (pdM == null) ? string.Empty : pdM.ToString();
                            string s1 = (sRetts.Length >= 22)
                                ? "Time: " + sRetts.Substring(2, 4) + "." + sRetts.Substring(6, 2) + "." + sRetts.Substring(8, 2) + " " + sRetts.Substring(10, 2) + ":" + sRetts.Substring(12, 2) + ":" + sRetts.Substring(14, 2) + " " + sRetts.Substring(16, 3) + ":" + sRetts.Substring(20, 2)
                                : "Time: " + ((sRetts.Length > 2) ? sRetts.Substring(2) : "Unknown");
                            TreeNode tnViewSignature = new TreeNode("View signed version");

                            Font drawFont = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Underline);
                            tnViewSignature.NodeFont = drawFont;

                            if (ps == null)
                            {
                                TreeNode tnNode = new TreeNode(al_sSignedFields[i].ToString() + " on Page " + (lstFieldPositions[0].page));
                                tnNode.Nodes.Add(new TreeNode("Signature Title: Unknown"));
                                tnNode.Nodes.Add(new TreeNode(s1));
                                tnSigsSigned.Nodes.Add(tnNode);
                            }
                            else if (ps.ToString() == "")
                            {
                                TreeNode tnNode = new TreeNode(al_sSignedFields[i].ToString() + " on Page " + (lstFieldPositions[0].page));
                                tnNode.Nodes.Add(new TreeNode("Signature Title: Unknown"));
                                tnNode.Nodes.Add(new TreeNode(s1));
                                tnSigsSigned.Nodes.Add(tnNode);
                            }
                            else
                            {
                                TreeNode tnNode = new TreeNode(al_sSignedFields[i].ToString() + " on Page " + (lstFieldPositions[0].page));
                                tnNode.Nodes.Add(new TreeNode("Signature Title: " + ps.ToString()));
                                tnNode.Nodes.Add(new TreeNode(s1));
                                tnSigsSigned.Nodes.Add(tnNode);
                            }
                        }
                    }
                    tnSigsSigned.Expand();
                    tvSignatureTreeView.Nodes.Add(tnSigsSigned);
                }

                tvSignatureTreeView.Width = pnlSignListPanel.Width;
                tvSignatureTreeView.Height = pnlSignListPanel.Height;
                tvSignatureTreeView.TabIndex = 0;
                tvSignatureTreeView.TabStop = false;
                tvSignatureTreeView.KeyPress += new KeyPressEventHandler(this.SignatureTreeView_KeyPress);
                tvSignatureTreeView.AfterSelect += new TreeViewEventHandler(this.SignatureTreeView_AfterSelect);

                pnlSignListPanel.Controls.Add(tvSignatureTreeView);
                this.Controls.Add(pnlSignListPanel);

                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private void LoadListPanel()
        {
            pnlSignListPanel.BackColor = Color.White;
            pnlSignListPanel.Location = new System.Drawing.Point(vTool.Width, hTool.Height);
            pnlSignListPanel.Size = new System.Drawing.Size(250, (this.Height) - 100);
            pnlSignListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void SignatureTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.fgX0 = 0;
                this.fgX1 = 0;
                this.fgY0 = 0;
                this.fgY1 = 0;
                this.bSignListClick = false;

                string fieldName = string.Empty;
                TreeNode node = this.tvSignatureTreeView.SelectedNode;

                fieldName = node.Text;
                int nPos = 0;

                nPos = fieldName.IndexOf(" on Page ");

                if (nPos != -1)
                {
                    fieldName = fieldName.Substring(0, nPos);
                    fieldName = fieldName.Trim();

                    reader = null;
                    reader = new PdfReader(ReadSignStream());

                    List<String> al_sUnsignedFields = new List<String>(reader.AcroFields.GetBlankSignatureNames());
                    if (al_sUnsignedFields.Count > 0)
                    {
                        for (int i = 0; i < al_sUnsignedFields.Count; i++)
                        {
                            if (fieldName == al_sUnsignedFields[i].ToString())
                            {
                                IList<iTextSharp.text.pdf.FieldPosition> lstFieldPositions = reader.AcroFields.GetFieldPositions5(al_sUnsignedFields[i].ToString());
                                if (lstFieldPositions.Count > 0)
                                {
                                    this.fgX0 = lstFieldPositions[0].position.Left;
                                    this.fgY0 = lstFieldPositions[0].position.Bottom;
                                    this.fgX1 = lstFieldPositions[0].position.Right;
                                    this.fgY1 = lstFieldPositions[0].position.Top;
                                    this.bSignListClick = true;

                                    if (this.hToolcmbNavigation.SelectedIndex == lstFieldPositions[0].page - 1)
                                    {
                                        this.hToolcmbNavigation.SelectedIndex = lstFieldPositions[0].page - 1;
                                        DrawImage();
                                    }
                                    else
                                    {
                                        this.hToolcmbNavigation.SelectedIndex = lstFieldPositions[0].page - 1;
                                    }
                                }
                            }
                        }
                    }

                    List<String> al_sSignedFields = new List<String>(reader.AcroFields.GetSignatureNames());
                    if (al_sSignedFields.Count > 0)
                    {
                        for (int i = 0; i < al_sSignedFields.Count; i++)
                        {
                            if (fieldName == al_sSignedFields[i].ToString())
                            {
                                IList<iTextSharp.text.pdf.FieldPosition> lstFieldPositions = reader.AcroFields.GetFieldPositions5(al_sSignedFields[i].ToString());
                                if (lstFieldPositions.Count > 0)
                                {
                                    this.fgX0 = lstFieldPositions[0].position.Left;
                                    this.fgY0 = lstFieldPositions[0].position.Bottom;
                                    this.fgX1 = lstFieldPositions[0].position.Right;
                                    this.fgY1 = lstFieldPositions[0].position.Top;
                                    this.bSignListClick = true;

                                    if (this.hToolcmbNavigation.SelectedIndex == lstFieldPositions[0].page - 1)
                                    {
                                        this.hToolcmbNavigation.SelectedIndex = lstFieldPositions[0].page - 1;
                                        DrawImage();
                                    }
                                    else
                                    {
                                        this.hToolcmbNavigation.SelectedIndex = lstFieldPositions[0].page - 1;
                                    }
                                }
                            }
                        }
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("ixsaLia Signer is unable to complete this operation. The problem is " + exp.Message, "ixsaLia Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        
        private void SignatureTreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\x9')
            {
                TreeNode tn = tvSignatureTreeView.SelectedNode;

                if (tvSignatureTreeView.SelectedNode != null)
                {
                    if (tn.NextNode != tn.LastNode)
                    {
                        if (tvSignatureTreeView.SelectedNode.NextVisibleNode != null)
                        {
                            if (tn.Level == 1)
                            {
                                if (tn.Nodes.Count > 0)
                                {
                                    if (tn.Index + 1 < tn.Parent.Nodes.Count)
                                    {
                                        tvSignatureTreeView.SelectedNode = tn.Parent.Nodes[tn.Index + 1];
                                    }
                                    else
                                    {
                                        tvSignatureTreeView.SelectedNode = tvSignatureTreeView.TopNode;
                                    }
                                }
                                else
                                {
                                    tvSignatureTreeView.SelectedNode = tvSignatureTreeView.SelectedNode.NextVisibleNode;
                                }
                            }
                            else
                            {
                                tvSignatureTreeView.SelectedNode = tvSignatureTreeView.SelectedNode.NextVisibleNode;
                            }
                        }
                        else
                        {
                            tvSignatureTreeView.SelectedNode = tvSignatureTreeView.TopNode;
                        }
                    }
                    else
                    {
                        tvSignatureTreeView.SelectedNode = tvSignatureTreeView.SelectedNode.NextVisibleNode;
                    }

                    tn.TreeView.Focus();
                }
            }
        }
    }
}
