using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SignTool.Properties;
using log4net.Config;

namespace SignTool
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Registry key under HKEY-relative SOFTWARE path where the recent file list is kept; it is
        /// static, so every form instance shares the same list.
        /// </summary>
        public static string strRflRegKey = @"SOFTWARE\ixsaLia Signer\Signer\RecentFileList";
        public static string _oskData = String.Empty;
        public static bool _licenseRequired = false;
        public static List<string> _SupportedFontList = new List<string>();

        /// <summary>
        /// Static flags default to false, so these features stay off until something sets them.
        /// </summary>
        public static bool _GVSupport = false;
        public static bool _UseTabletDisplay = false;

        /// <summary>
        /// Logger is named after the declaring type, found by reflection at class load.
        /// </summary>
        private static readonly log4net.ILog log =
             log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This method is used to create the main form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFSigner));
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileCertPfxPath = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSecureDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSendAsAttachment = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileRecentFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsManipulatePages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsExtractPages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsDeletePages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsInsertPages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsReplacePages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ptrinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.hTool = new System.Windows.Forms.ToolStrip();
            this.hToolOpenFile = new System.Windows.Forms.ToolStripButton();
            this.hToolSave = new System.Windows.Forms.ToolStripButton();
            this.hToolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.hToolSign = new System.Windows.Forms.ToolStripButton();
            this.hToolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.hToolComments = new System.Windows.Forms.ToolStripButton();
            this.hToolTextAnnotation = new System.Windows.Forms.ToolStripButton();
            this.hToolPencil = new System.Windows.Forms.ToolStripButton();
            this.hToolStamp = new System.Windows.Forms.ToolStripButton();
            this.hToolSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.hToolFirstPage = new System.Windows.Forms.ToolStripButton();
            this.hToolPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.hToolNextPage = new System.Windows.Forms.ToolStripButton();
            this.hToolLastPage = new System.Windows.Forms.ToolStripButton();
            this.hToolcmbNavigation = new System.Windows.Forms.ToolStripComboBox();
            this.hToollblPageNo = new System.Windows.Forms.ToolStripLabel();
            this.hToolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.hToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.hToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.hToolcmbZoom = new System.Windows.Forms.ToolStripComboBox();
            this.vTool = new System.Windows.Forms.ToolStrip();
            this.vToolPrint = new System.Windows.Forms.ToolStripButton();
            this.vToolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.vToolPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.vToolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vToolSignatureFields = new System.Windows.Forms.ToolStripButton();
            this.vToolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.vToolAttachments = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1.SuspendLayout();
            this.hTool.SuspendLayout();
            this.vTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileCertPfxPath,
            this.mnuFileSecureDoc,
            this.mnuFileSendAsAttachment,
            this.mnuFileClose,
            this.mnuFilePrint,
            this.mnuFilePrintPreview,
            this.mnuFileSeparator1,
            this.mnuFileRecentFile,
            this.mnuFileSeparator2,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Image = Resource1.Open;
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Size = new System.Drawing.Size(232, 22);
            this.mnuFileOpen.Text = "&Open...";
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Image = Resource1.Save;
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.Size = new System.Drawing.Size(232, 22);
            this.mnuFileSave.Text = "&Save";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.Size = new System.Drawing.Size(232, 22);
            this.mnuFileSaveAs.Text = "Save &As...";
            this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
            // 
            // mnuFileCertPfxPath
            // 
            this.mnuFileCertPfxPath.Name = "mnuFileCertPfxPath";
            this.mnuFileCertPfxPath.Size = new System.Drawing.Size(232, 22);
            this.mnuFileCertPfxPath.Text = "Select Certificate for Signing...";
            this.mnuFileCertPfxPath.Click += new System.EventHandler(this.mnuFileCertPfxPath_Click);
            // 
            // mnuFileSecureDoc
            // 
            this.mnuFileSecureDoc.Image = Resource1.Lock;
            this.mnuFileSecureDoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSecureDoc.Name = "mnuFileSecureDoc";
            this.mnuFileSecureDoc.Size = new System.Drawing.Size(232, 22);
            this.mnuFileSecureDoc.Text = "Secure Document";
            this.mnuFileSecureDoc.Click += new System.EventHandler(this.mnuFileSecureDoc_Click);
            // 
            // mnuFileSendAsAttachment
            // 
            this.mnuFileSendAsAttachment.Name = "mnuFileSendAsAttachment";
            this.mnuFileSendAsAttachment.Size = new System.Drawing.Size(232, 22);
            this.mnuFileSendAsAttachment.Text = "Send As Attachment";
            this.mnuFileSendAsAttachment.Click += new System.EventHandler(this.mnuFileSendAsAttachment_Click);
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Name = "mnuFileClose";
            this.mnuFileClose.Size = new System.Drawing.Size(232, 22);
            this.mnuFileClose.Text = "&Close";
            this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Image = Resource1.Print;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.Size = new System.Drawing.Size(232, 22);
            this.mnuFilePrint.Text = "&Print...";
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Image = Resource1.PrintPreview;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(232, 22);
            this.mnuFilePrintPreview.Text = "Print Previe&w";
            this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
            // 
            // mnuFileSeparator1
            // 
            this.mnuFileSeparator1.Name = "mnuFileSeparator1";
            this.mnuFileSeparator1.Size = new System.Drawing.Size(229, 6);
            // 
            // mnuFileRecentFile
            // 
            this.mnuFileRecentFile.Name = "mnuFileRecentFile";
            this.mnuFileRecentFile.Size = new System.Drawing.Size(232, 22);
            this.mnuFileRecentFile.Text = "&Recent Files";
            // 
            // mnuFileSeparator2
            // 
            this.mnuFileSeparator2.Name = "mnuFileSeparator2";
            this.mnuFileSeparator2.Size = new System.Drawing.Size(229, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(232, 22);
            this.mnuFileExit.Text = "Exit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsPreferences,
            this.mnuToolsManipulatePages,
            this.mnuToolsSettings});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(46, 20);
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToolsPreferences
            // 
            this.mnuToolsPreferences.Image = Resource1.Settings;
            this.mnuToolsPreferences.Name = "mnuToolsPreferences";
            this.mnuToolsPreferences.Size = new System.Drawing.Size(168, 22);
            this.mnuToolsPreferences.Text = "&Preferences";
            this.mnuToolsPreferences.Click += new System.EventHandler(this.mnuToolsPreferences_Click);
            // 
            // mnuToolsManipulatePages
            // 
            this.mnuToolsManipulatePages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsExtractPages,
            this.mnuToolsDeletePages,
            this.mnuToolsInsertPages,
            this.mnuToolsReplacePages});
            this.mnuToolsManipulatePages.Name = "mnuToolsManipulatePages";
            this.mnuToolsManipulatePages.Size = new System.Drawing.Size(168, 22);
            this.mnuToolsManipulatePages.Text = "Manipulate Pages";
            // 
            // mnuToolsExtractPages
            // 
            this.mnuToolsExtractPages.Name = "mnuToolsExtractPages";
            this.mnuToolsExtractPages.Size = new System.Drawing.Size(149, 22);
            this.mnuToolsExtractPages.Text = "Extract Pages";
            this.mnuToolsExtractPages.Click += new System.EventHandler(this.mnuToolsExtractPages_Click);
            // 
            // mnuToolsDeletePages
            // 
            this.mnuToolsDeletePages.Name = "mnuToolsDeletePages";
            this.mnuToolsDeletePages.Size = new System.Drawing.Size(149, 22);
            this.mnuToolsDeletePages.Text = "Delete Pages";
            this.mnuToolsDeletePages.Click += new System.EventHandler(this.mnuToolsDeletePages_Click);
            // 
            // mnuToolsInsertPages
            // 
            this.mnuToolsInsertPages.Name = "mnuToolsInsertPages";
            this.mnuToolsInsertPages.Size = new System.Drawing.Size(149, 22);
            this.mnuToolsInsertPages.Text = "Insert Pages";
            this.mnuToolsInsertPages.Click += new System.EventHandler(this.mnuToolsInsertPages_Click);
            // 
            // mnuToolsReplacePages
            // 
            this.mnuToolsReplacePages.Name = "mnuToolsReplacePages";
            this.mnuToolsReplacePages.Size = new System.Drawing.Size(149, 22);
            this.mnuToolsReplacePages.Text = "Replace Pages";
            this.mnuToolsReplacePages.Click += new System.EventHandler(this.mnuToolsReplacePages_Click);
            // 
            // mnuToolsSettings
            // 
            this.mnuToolsSettings.Name = "mnuToolsSettings";
            this.mnuToolsSettings.Size = new System.Drawing.Size(168, 22);
            this.mnuToolsSettings.Text = "Settings";
            this.mnuToolsSettings.Click += new System.EventHandler(this.mnuToolsSettings_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.closeToolStripMenuItem.Text = "Close     Ctrl+W";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.openToolStripMenuItem.Text = "Open... Ctrl+O";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.saveToolStripMenuItem.Text = "Save     Ctrl+S";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.saveAsToolStripMenuItem.Text = "SaveAs...";
            // 
            // ptrinToolStripMenuItem
            // 
            this.ptrinToolStripMenuItem.Name = "ptrinToolStripMenuItem";
            this.ptrinToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.ptrinToolStripMenuItem.Text = "Print...   Ctrl+P";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuTools});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(797, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // hTool
            // 
            this.hTool.BackColor = System.Drawing.SystemColors.Control;
            this.hTool.GripMargin = new System.Windows.Forms.Padding(0);
            this.hTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.hTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.hTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hToolOpenFile,
            this.hToolSave,
            this.hToolSeparator1,
            this.hToolSign,
            this.hToolSeparator2,
            this.hToolComments,
            this.hToolTextAnnotation,
            this.hToolPencil,
            this.hToolStamp,
            this.hToolSeparator5,
            this.hToolFirstPage,
            this.hToolPreviousPage,
            this.hToolNextPage,
            this.hToolLastPage,
            this.hToolcmbNavigation,
            this.hToollblPageNo,
            this.hToolSeparator4,
            this.hToolZoomOut,
            this.hToolZoomIn,
            this.hToolcmbZoom});
            this.hTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.hTool.Location = new System.Drawing.Point(0, 24);
            this.hTool.Name = "hTool";
            this.hTool.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.hTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.hTool.Size = new System.Drawing.Size(797, 31);
            this.hTool.TabIndex = 16;
            this.hTool.Text = "ixsaLiaSignerHToolStrip";
            // 
            // hToolOpenFile
            // 
            this.hToolOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolOpenFile.Image = global::SignTool.Properties.Resources.Open;
            this.hToolOpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolOpenFile.Name = "hToolOpenFile";
            this.hToolOpenFile.Size = new System.Drawing.Size(28, 28);
            this.hToolOpenFile.Text = "OpenFileButton";
            this.hToolOpenFile.ToolTipText = "Open File";
            this.hToolOpenFile.Click += new System.EventHandler(this.hToolOpenFile_Click);
            // 
            // hToolSave
            // 
            this.hToolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolSave.Image = Resource1.Save;
            this.hToolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolSave.Name = "hToolSave";
            this.hToolSave.Size = new System.Drawing.Size(28, 28);
            this.hToolSave.Text = "SaveButton";
            this.hToolSave.ToolTipText = "Save";
            this.hToolSave.Click += new System.EventHandler(this.hToolSave_Click);
            // 
            // hToolSeparator1
            // 
            this.hToolSeparator1.Name = "hToolSeparator1";
            this.hToolSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // hToolSign
            // 
            this.hToolSign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolSign.Image = ((System.Drawing.Image)(resources.GetObject("hToolSign.Image")));
            this.hToolSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolSign.Name = "hToolSign";
            this.hToolSign.Size = new System.Drawing.Size(28, 28);
            this.hToolSign.ToolTipText = "Insert & Sign Electronic Signature Box";
            this.hToolSign.Click += new System.EventHandler(this.hToolSign_Click);
            // 
            // hToolSeparator2
            // 
            this.hToolSeparator2.Name = "hToolSeparator2";
            this.hToolSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // hToolComments
            // 
            this.hToolComments.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolComments.Image = Resource1.Comments;
            this.hToolComments.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolComments.Name = "hToolComments";
            this.hToolComments.Size = new System.Drawing.Size(28, 28);
            this.hToolComments.Text = "CommentsButton";
            this.hToolComments.ToolTipText = "Insert Sticky Note Comment";
            this.hToolComments.Click += new System.EventHandler(this.hToolComments_Click);
            // 
            // hToolTextAnnotation
            // 
            this.hToolTextAnnotation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolTextAnnotation.Image = ((System.Drawing.Image)(resources.GetObject("hToolTextAnnotation.Image")));
            this.hToolTextAnnotation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolTextAnnotation.Name = "hToolTextAnnotation";
            this.hToolTextAnnotation.Size = new System.Drawing.Size(28, 28);
            this.hToolTextAnnotation.Text = "TextAnnotation Button";
            this.hToolTextAnnotation.ToolTipText = "Insert Text Comment";
            this.hToolTextAnnotation.Click += new System.EventHandler(this.hToolTextAnnotation_Click);
            // 
            // hToolPencil
            // 
            this.hToolPencil.AutoSize = false;
            this.hToolPencil.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolPencil.Image = Resource1.Pencil;
            this.hToolPencil.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolPencil.Name = "hToolPencil";
            this.hToolPencil.Size = new System.Drawing.Size(28, 28);
            this.hToolPencil.ToolTipText = "Insert Pencil Markup";
            this.hToolPencil.Click += new System.EventHandler(this.hToolPencil_Click);
            // 
            // hToolStamp
            // 
            this.hToolStamp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolStamp.Image = ((System.Drawing.Image)(resources.GetObject("hToolStamp.Image")));
            this.hToolStamp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolStamp.Name = "hToolStamp";
            this.hToolStamp.Size = new System.Drawing.Size(28, 28);
            this.hToolStamp.Text = "StampButton";
            this.hToolStamp.ToolTipText = "Insert Stamp";
            this.hToolStamp.Click += new System.EventHandler(this.hToolStamp_Click);
            // 
            // hToolSeparator5
            // 
            this.hToolSeparator5.AutoSize = false;
            this.hToolSeparator5.Name = "hToolSeparator5";
            this.hToolSeparator5.Size = new System.Drawing.Size(6, 31);
            // 
            // hToolFirstPage
            // 
            this.hToolFirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolFirstPage.Image = Resource1.Left2;
            this.hToolFirstPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolFirstPage.Name = "hToolFirstPage";
            this.hToolFirstPage.Size = new System.Drawing.Size(28, 28);
            this.hToolFirstPage.Text = "toolStripButton4";
            this.hToolFirstPage.ToolTipText = "First Page";
            this.hToolFirstPage.Click += new System.EventHandler(this.hToolFirstPage_Click);
            // 
            // hToolPreviousPage
            // 
            this.hToolPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolPreviousPage.Image = Resource1.Left1;
            this.hToolPreviousPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolPreviousPage.Name = "hToolPreviousPage";
            this.hToolPreviousPage.Size = new System.Drawing.Size(28, 28);
            this.hToolPreviousPage.Text = "toolStripButton5";
            this.hToolPreviousPage.ToolTipText = "Previous Page";
            this.hToolPreviousPage.Click += new System.EventHandler(this.hToolPreviousPage_Click);
            // 
            // hToolNextPage
            // 
            this.hToolNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolNextPage.Image = Resource1.Right1;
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
            this.hToolLastPage.Image = Resource1.Right2;
            this.hToolLastPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolLastPage.Name = "hToolLastPage";
            this.hToolLastPage.Size = new System.Drawing.Size(28, 28);
            this.hToolLastPage.Text = "toolStripButton2";
            this.hToolLastPage.ToolTipText = "Last Page";
            this.hToolLastPage.Click += new System.EventHandler(this.hToolLastPage_Click);
            // 
            // hToolcmbNavigation
            // 
            this.hToolcmbNavigation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hToolcmbNavigation.Enabled = false;
            this.hToolcmbNavigation.Margin = new System.Windows.Forms.Padding(1);
            this.hToolcmbNavigation.Name = "hToolcmbNavigation";
            this.hToolcmbNavigation.Size = new System.Drawing.Size(85, 29);
            this.hToolcmbNavigation.SelectedIndexChanged += new System.EventHandler(this.hToolcmbNavigation_SelectedIndexChanged);
            this.hToolcmbNavigation.Click += new System.EventHandler(this.hToolcmbNavigation_Click);
            // 
            // hToollblPageNo
            // 
            this.hToollblPageNo.Name = "hToollblPageNo";
            this.hToollblPageNo.Size = new System.Drawing.Size(49, 28);
            this.hToollblPageNo.Text = "PageNo";
            // 
            // hToolSeparator4
            // 
            this.hToolSeparator4.Name = "hToolSeparator4";
            this.hToolSeparator4.Size = new System.Drawing.Size(6, 31);
            // 
            // hToolZoomOut
            // 
            this.hToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolZoomOut.Image = Resource1.Zoomout;
            this.hToolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolZoomOut.Name = "hToolZoomOut";
            this.hToolZoomOut.Size = new System.Drawing.Size(28, 28);
            this.hToolZoomOut.ToolTipText = "Zoom Out";
            this.hToolZoomOut.Click += new System.EventHandler(this.hToolZoomOut_Click);
            // 
            // hToolZoomIn
            // 
            this.hToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hToolZoomIn.Image = Resource1.Zoomin;
            this.hToolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hToolZoomIn.Name = "hToolZoomIn";
            this.hToolZoomIn.Size = new System.Drawing.Size(28, 28);
            this.hToolZoomIn.ToolTipText = "Zoom In";
            this.hToolZoomIn.Click += new System.EventHandler(this.hToolZoomIn_Click);
            // 
            // hToolcmbZoom
            // 
            this.hToolcmbZoom.AutoSize = false;
            this.hToolcmbZoom.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.hToolcmbZoom.Name = "hToolcmbZoom";
            this.hToolcmbZoom.Size = new System.Drawing.Size(105, 23);
            this.hToolcmbZoom.SelectedIndexChanged += new System.EventHandler(this.hToolcmbZoom_SelectedIndexChanged);
            this.hToolcmbZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hToolcmbZoom_KeyPress);
            // 
            // vTool
            // 
            this.vTool.AutoSize = false;
            this.vTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.vTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.vTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.vTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vToolPrint,
            this.vToolSeparator1,
            this.vToolPrintPreview,
            this.vToolSeparator2,
            this.vToolSignatureFields,
            this.vToolSeparator3,
            this.vToolAttachments});
            this.vTool.Location = new System.Drawing.Point(0, 55);
            this.vTool.Name = "vTool";
            this.vTool.Padding = new System.Windows.Forms.Padding(0);
            this.vTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.vTool.Size = new System.Drawing.Size(37, 372);
            this.vTool.TabIndex = 17;
            this.vTool.Text = "ixsaLiaSignerVToolStrip";
            // 
            // vToolPrint
            // 
            this.vToolPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vToolPrint.Image = Resource1.Print;
            this.vToolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vToolPrint.Name = "vToolPrint";
            this.vToolPrint.Size = new System.Drawing.Size(36, 28);
            this.vToolPrint.ToolTipText = "Print the PDF Document";
            this.vToolPrint.Click += new System.EventHandler(this.vToolPrint_Click);
            // 
            // vToolSeparator1
            // 
            this.vToolSeparator1.Name = "vToolSeparator1";
            this.vToolSeparator1.Size = new System.Drawing.Size(36, 6);
            // 
            // vToolPrintPreview
            // 
            this.vToolPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vToolPrintPreview.Image = Resource1.PrintPreview;
            this.vToolPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vToolPrintPreview.Name = "vToolPrintPreview";
            this.vToolPrintPreview.Size = new System.Drawing.Size(36, 28);
            this.vToolPrintPreview.Text = "toolStripButton1";
            this.vToolPrintPreview.ToolTipText = "Print Preview";
            this.vToolPrintPreview.Click += new System.EventHandler(this.vToolPrintPreview_Click);
            // 
            // vToolSeparator2
            // 
            this.vToolSeparator2.Name = "vToolSeparator2";
            this.vToolSeparator2.Size = new System.Drawing.Size(36, 6);
            // 
            // vToolSignatureFields
            // 
            this.vToolSignatureFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vToolSignatureFields.Image = Resource1.Signatures;
            this.vToolSignatureFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vToolSignatureFields.Name = "vToolSignatureFields";
            this.vToolSignatureFields.Size = new System.Drawing.Size(36, 28);
            this.vToolSignatureFields.ToolTipText = "Show/Hide List of Signed and Unsigned Signature Fields";
            this.vToolSignatureFields.Click += new System.EventHandler(this.vToolSignatureFields_Click);
            // 
            // vToolSeparator3
            // 
            this.vToolSeparator3.Name = "vToolSeparator3";
            this.vToolSeparator3.Size = new System.Drawing.Size(36, 6);
            // 
            // vToolAttachments
            // 
            this.vToolAttachments.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vToolAttachments.Image = Resource1.Attachment;
            this.vToolAttachments.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vToolAttachments.Name = "vToolAttachments";
            this.vToolAttachments.Size = new System.Drawing.Size(36, 28);
            this.vToolAttachments.ToolTipText = "Show/Hide List of Attachments";
            this.vToolAttachments.Click += new System.EventHandler(this.vToolAttachments_Click);
            // 
            // PDFSigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(797, 427);
            this.Controls.Add(this.vTool);
            this.Controls.Add(this.hTool);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PDFSigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PDFSigner_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PDFSigner_FormClosing);
            this.Resize += new System.EventHandler(this.PDFSigner_Resize);
            this.LocationChanged += new System.EventHandler(this.PDFSigner_LocationChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.hTool.ResumeLayout(false);
            this.hTool.PerformLayout();
            this.vTool.ResumeLayout(false);
            this.vTool.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
