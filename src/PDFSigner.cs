/*
 * Builds the main window of a PDF signing and annotation tool on top of iTextSharp and a PDF
 * rasterizer. The constructor checks that an encrypted config file sits next to the executable and
 * reads it. From that file and registry values it sets licence, device, on-screen-keyboard, zoom
 * and text-comment settings. It also builds the status bar. Load then applies localized labels,
 * fixes number formatting on the UI thread, lays out the split view and installs a certificate
 * from the registry. If the caller set a start file, Load opens it. The public fields are inputs
 * that must be set before the form loads, and the Trigger methods let outside code page and zoom
 * through the toolbar's own click handlers.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;


using Topaz.MultiPlatformSDK.Embed.PDFDocuments;

using iTextSharp.text;
using iTextSharp.text.pdf;

using SigUtil;
using System.Threading;
using System.Globalization;

using ceTe.DynamicPDF.Rasterizer;

namespace SignTool
{
    public partial class PDFSigner : System.Windows.Forms.Form
	{
        #region members
        
        #region Passed in Members
        /// <summary>
        /// When true, Load copies _orgPDFFile into _signedVerFileName, skips building the
        /// recent-files menu and calls ShowMenuToolbarItems(false); callers must set it before the
        /// form loads.
        /// </summary>
        public bool _signedVersion = false;
        public bool _deleteOnClose = false;

        /// <summary>
        /// Whether to enter signing mode or not on load?
        /// </summary>
        public bool _sign = false;
        /// <summary>
        /// Whether to enter pencil mode or not on startup?
        /// </summary>
        public bool _pencil = false;
        public bool _textAnnotation = false;

        /// <summary>
        /// Whether to enter comments mode or not on startup?
        /// </summary>
        public bool _comments = false;
        public bool _stamp = false;
        public bool _isSignerMode;

        /// <summary>
        /// The file loaded on startup.
        /// </summary>
        public string _orgPDFFile = string.Empty;

        public string _signedVersionCaption = string.Empty; 

        public string _productMode = string.Empty;
        public bool _isPrimary = true;
        public string _OskValue = string.Empty;
        public string _prevZoomText = string.Empty;

        /// <summary>
        /// Filled by the constructor from the registry "ZoomValue" entry and inserted by Load as
        /// the first zoom combo item, so Load depends on the constructor having reached that step.
        /// </summary>
        public string _zoomPercentage;
        public string _ZoomFactor;

        public bool _CheckControlExists = false;

        public int _PreVZoomIndex;
        public bool _GemviewSupport = false;
        public bool CallRecall = false;
        public bool _tabletPc = false;
        public bool _SwitchScreen = false;
        public bool _onlyTopazDeviceSupport = false;
        public int _mutipleFactor = 0;

        public iTextSharp.text.Rectangle _CropBox;
        public iTextSharp.text.Rectangle _pageRect;
        public float _ActualPageHeight;
        public float _ActualPageWidth;
        public int _pageRotation;

        public float _cropLeft;
        public float _cropRight;
        public float _CropTop;
        public float _cropBottom;
        /// <summary>
        /// Holds an X/Y scroll offset; both parts start at 0.
        /// </summary>
        Point Autoscrollposition = new Point(0, 0);
        public Dictionary<string, string> _FieldFontNames;
        public bool _isCertified = false;

        public int CertificationLevel = 0;
        public int _ScreenNumber;
        private Dictionary<string, object> _controlInfolist = new Dictionary<string, object>();
        public bool _useTabletDisplay = false;

        /// <summary>
        /// Read once when the form is constructed from the WPF SystemParameters.IsTabletPC flag;
        /// this is a separate field from the public _tabletPc above, and only this one drives the
        /// constructor's display detection and Load's minimum-size rule.
        /// </summary>
        bool _tabletPC = System.Windows.SystemParameters.IsTabletPC;

        private System.Drawing.Color _pencilColor = System.Drawing.Color.Red;

        private System.Windows.Forms.PrintPreviewDialog _previewDialog = null;

        private System.Drawing.Printing.PrintDocument _printDocument = null;

        private System.Windows.Forms.PrintDialog _printDialog = null;

        private PdfRasterizer _rasterizer;

        private InputPdf _openedPDF;

        private int _printStartPage;

        private int _printEndPage;

        #endregion

        /// <summary>
        /// Win32 combo box message value for setting the height of combo items, for use with
        /// SendMessage.
        /// </summary>
        public const int CB_SETITEMHEIGHT = 0x0153; 

        private int _splitterheight;

        #region Declarations
        private Point _prevPoint = new Point();
        private bool _preview;
        Dictionary<string, string> _fontMapList = new Dictionary<string, string>();
        Drawing _mouseDraw = new Drawing();
        #endregion

        private double curPageWidth;
        private double curPageHeight;
        private double _pdfPageWidth;
        private double _pdfPageHeight;

        #endregion
        

        private System.IO.FileStream fs;
        protected System.Windows.Forms.StatusBar StatusBar1 = new System.Windows.Forms.StatusBar();
        protected System.Windows.Forms.StatusBarPanel statusPanel = new System.Windows.Forms.StatusBarPanel();
        protected System.Windows.Forms.StatusBarPanel copyrightpanel = new System.Windows.Forms.StatusBarPanel();
        protected System.Windows.Forms.StatusBarPanel oskPanel = new System.Windows.Forms.StatusBarPanel();

        private PdfReader _reader;
        private PdfStamper _stamper;

        #region pDocSigner - Release Specifics
        private MemoryStream _memoryStream;

        private string _tabletDisplayName = string.Empty;
        private string _tabletDisplaySerialNumber = string.Empty;
        private int _sigX0;
        private int _sigX1;
        private int _sigY0;
        private int _sigY1;
        private string _signedVerFileName = string.Empty;
        private string _stampType = "1";
        private bool _editTextComment = true;
        private int _trialPeriod = 0;
        private string _installDate = string.Empty;

        private iTextSharp.text.pdf.XfaForm _xfaform;
        private SigUtil.ReadConfig clsReadConfig;
        private ICertificateDetails _certDetails;
        #endregion

        private CultureInfo _ixsaLiaCulture;
        private System.Windows.Forms.Panel _pnlDefaultPanel;
        private System.Windows.Forms.SplitContainer _splitter1;
        private System.Windows.Forms.TreeView _tvAttachTreeView;
        private System.Windows.Forms.TreeView _tvSignatureTreeView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
	    private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ptrinToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpen;
		private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
		private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuFileCertPfxPath;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsPreferences;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSecureDoc;
		private System.Windows.Forms.ToolStripMenuItem mnuFileClose;
		private System.Windows.Forms.ToolStripMenuItem mnuFilePrint;
		private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
		private System.Windows.Forms.ToolStripSeparator mnuFileSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuFileRecentFile;
		private System.Windows.Forms.ToolStripSeparator mnuFileSeparator2;

		private System.Windows.Forms.ToolStrip hTool;
		private System.Windows.Forms.ToolStripButton hToolSave;

		private System.Windows.Forms.ToolStripButton hToolComments;
		private System.Windows.Forms.ToolStripButton hToolFirstPage;
		private System.Windows.Forms.ToolStripButton hToolPreviousPage;
		private System.Windows.Forms.ToolStripSeparator hToolSeparator1;

		private System.Windows.Forms.ToolStrip vTool;
		private System.Windows.Forms.ToolStripButton vToolAttachments;
        private System.Windows.Forms.ToolStripButton vToolPrint;

        private System.Windows.Forms.ToolStripSeparator hToolSeparator2;
		private System.Windows.Forms.ToolStripButton hToolNextPage;
		private System.Windows.Forms.ToolStripButton hToolLastPage;
		private System.Windows.Forms.ToolStripComboBox hToolcmbNavigation;
		private System.Windows.Forms.ToolStripLabel hToollblPageNo;
		private System.Windows.Forms.ToolStripSeparator hToolSeparator4;
		private System.Windows.Forms.ToolStripButton hToolZoomOut;
		private System.Windows.Forms.ToolStripButton hToolZoomIn;
		private System.Windows.Forms.ToolStripComboBox hToolcmbZoom;
		private System.Windows.Forms.ToolStripSeparator hToolSeparator5;
		private System.Windows.Forms.ToolStripButton hToolPencil;
		private System.Windows.Forms.ToolStripSeparator vToolSeparator3;
		private System.Windows.Forms.ToolStripSeparator vToolSeparator2;
		private System.Windows.Forms.ToolStripButton vToolSignatureFields;
		private System.Windows.Forms.ToolStripButton hToolOpenFile;
		private System.Windows.Forms.ToolStripButton hToolSign;

        private System.Windows.Forms.ToolStripMenuItem mnuToolsManipulatePages;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsExtractPages;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsDeletePages;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsInsertPages;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsReplacePages;

        private System.Windows.Forms.ToolStripMenuItem mnuFilePrintPreview;
        private System.Windows.Forms.ToolStripSeparator vToolSeparator1;
        private System.Windows.Forms.ToolStripButton vToolPrintPreview;
        private System.Windows.Forms.ToolStripButton hToolTextAnnotation;
        private System.Windows.Forms.ToolStripButton hToolStamp;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsSettings;

        private ContextMenuStrip _contextMnuStrip;
        private ContextMenuStrip _contextProperties;
        private ToolStripItem _validateMnu;
        private ToolStripItem _signedVersionMnu;
        private ToolStripItem _rClickSigProperties;
        private ToolStripItem _rClickProperties;
        private ToolStripItem _deleteMnu;

        private System.Windows.Forms.ToolStripMenuItem mnuFileSendAsAttachment;

		#region Control Declarations
		private Button _btnDelete;
		private Button _btnAttach;
		private Button _btnView;

		private bool _secureWithOpenPwd;

		private System.Text.UTF8Encoding _encoding;
        Bitmap _Bmp;
        private PictureBox _innerpic;
        /// <summary>
        /// Same value as the Win32 window class style that disables the close box when it is OR'd
        /// into a class style.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        private const string singleSpace = " ";

        System.Drawing.Rectangle _mouseRect;
        System.Drawing.Rectangle _borderRect;

        private PDFDocument _pdfDocument;

        private Curve _curve;
		private bool _attachPanel = false;
		private bool _signPanel = false;
		private bool _signList = false;
		private bool _commentsRect = false;
		private bool _listClick = false;
		private bool _pencilRect = false ;
		private bool _isDrawing;
        #endregion

        #region Image Declarations
        Point[] _pencilPoints;
		private float _screenDPIX;
		private float _screenDPIY;
		private float _gX0;
		private float _gX1;
		private float _gY0;
		private float _gY1;
		private float _X1;
		private float _X2;
		private float _Y1;
		private float _Y2;
		private float _signFldWidth;
		private float _signFldHeight;
		private float _imageDPI;
		private float _pencilWidth;
		private float _picBoxHeight;
		private float _signFldWidthLimit;
		private float _signFldHeightLimit;
		private float _picBoxWidth;
		#endregion

		#region File Operations
		private string _attachFileName;
		private string _openPwd;
		private bool _saveAs;
		private bool _onClickRecentFile = false;
		private bool _isSigning;
		private bool _signTransparency;
		private bool _signMaxEnlargeFactor;
		private string _pdfFile;
		private string _caption;
		private string _saveAsFile;
		private string _recentFile;
		private string _selectPageRange;
		private bool _dirty;
		private bool _secure;
		private bool _openWithPermissions;
		private bool _findBlankSignFld;
		private bool _open;
		private DateTime _dateStartTime;
		private bool _textBoxDirty;
		private bool _chkBoxDirty;
		private bool _radioBtnDirty;
        private bool _listBoxDirty;
        private bool _comboBoxDirty;
        private bool _createComboBoxCtrl;
        private bool _createListBoxCtrl;
        private bool _lstMultiSelect;
        private bool _isDocumentSigned = false;
        private bool _textAnnotDirty;
        #endregion

		#region Signature Verification
		private string _signatureVerificationResult;
		private string _signedDate;
		private string _verifiedDate;
		private string _signerFirstName;
		private string _signerLastName;
		private string _signerEmail;
		private string _fileName;
		private string _signatureStatus;
		#endregion

		#region License
		private ShowCommentsForm _showCommentsFrm;
		private int _verifyIconWidth = 20;
		private int _verifyIconHeight = 20;
		private bool _checkLicense = false;
		private bool _registered = false;
		private bool _hasExpired = false;
		#endregion

        private bool _stampRect;
        private int _tabIndex = 0;
        private int _currentPageNumber = 0;
        private int _prevUnSignedNodeSel = 0;
        private int _keyPress = 0;
        private System.Windows.Forms.TextBox txtBoxShowTextAnnotation;
        private bool _firstTime;
        private MTGesturesSupport _gesture;
        private System.Windows.Forms.Form _frmrecall;
        private System.Windows.Forms.Screen _screen;
        bool isTabletDisplayConnected = false;

        protected RflStripMenu _rflMenu;
        protected string _curFileName;
        protected SecureOptions _secureOptions;
        protected string _errorMessage;

        /// <summary>
        /// Posts the message and returns without waiting when the target window belongs to another
        /// thread.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Returns IntPtr.Zero when no top-level window matches the class and window name.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr FindWindow(string _ClassName, string _WindowName);

        /// <summary>
        /// Must be paired with Wow64RevertWow64FsRedirection using the same ptr value on the same
        /// thread, or file-system redirection stays off for that thread.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Standard Win32 system-command message and its restore/minimize command codes, passed
        /// through SendMessage.
        /// </summary>
        private const uint WM_SYSCOMMAND = 0x0112;
        private const uint SC_RESTORE = 0xF120;
        private const int SC_MINIMIZE = 0xF020;


        /// <summary>
        /// Writes the message to an attached debugger or debug-output viewer; it has no effect
        /// without one.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern void OutputDebugString(string message);

        public PDFSigner()
        {
            try
            {
                // Must run first, because every later step uses controls that the designer code
                // creates.
                InitializeComponent();
                Cursor.Current = Cursors.WaitCursor;
                _caption = ResourceSigner.Common_PdocSigner;
                _tabIndex = 0;
                _gesture = new MTGesturesSupport(this);
                _reader = null;
                // Two separate context menus: the first holds validate, signed-version and
                // properties entries, and the second holds properties and delete entries; each
                // ItemClicked handler compares the clicked item against the stored ToolStripItem
                // references.
                _contextMnuStrip = new ContextMenuStrip();
                _contextProperties = new ContextMenuStrip();
                _validateMnu = _contextMnuStrip.Items.Add(ResourceSigner.Main_ContextMenu_Validate);
                _signedVersionMnu = _contextMnuStrip.Items.Add(ResourceSigner.Main_ContextMenu_SignedVersion);
                _rClickSigProperties = _contextMnuStrip.Items.Add(ResourceSigner.Main_ContextMenu_Properties);
                _rClickProperties = _contextProperties.Items.Add(ResourceSigner.Main_ContextMenu_Properties);
                _deleteMnu = _contextProperties.Items.Add(ResourceSigner.Common_Delete);
                _contextMnuStrip.ItemClicked += new ToolStripItemClickedEventHandler(contextMnuStrip_clicked);
                _contextProperties.ItemClicked += new ToolStripItemClickedEventHandler(contextMnuProperties_clicked);
                // Pen-display helper; its detection results are copied into fields only when the
                // config enables display support or the machine reports as a tablet PC.
                SigUtil.PenDisplay pkPad = new PenDisplay();

                string strPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // The config path is built from the directory of the running assembly, not the
                // working directory, so the file must ship beside the executable.
                string strPath1 = strPath + "\\pDocSDKConfig.enc";
                if (File.Exists(strPath1))
                {
                    clsReadConfig = new SigUtil.ReadConfig();
                    // Decrypts and parses the config; the license, device support and tablet
                    // display list below all come from this object.
                    clsReadConfig.ReadConfigInfo(strPath1, "CONFIG_KEY_PLACEHOLDER");
                    _licenseRequired = clsReadConfig.LicenseRequired;
                    if (clsReadConfig.TopazRemote)
                    {
                        _onlyTopazDeviceSupport = true;
                    }
                    _GemviewSupport = clsReadConfig.SupportedDevices.Contains("GemViewDisplays");
                    // Pen-display detection runs only when the config supports a specific display
                    // family or the system is a tablet PC; otherwise the tablet display fields
                    // keep their defaults.
                    if (_GemviewSupport || _tabletPC)
                    {
                        isTabletDisplayConnected = pkPad.IsPenDisplayConnected(clsReadConfig.TabletDisplays);
                        _GVSupport = isTabletDisplayConnected;
                        _UseTabletDisplay = isTabletDisplayConnected;
                        if (isTabletDisplayConnected)
                        {
                            // The name, serial and monitor number are captured only when a display
                            // was actually found, so they stay empty or 0 otherwise.
                            this._useTabletDisplay = isTabletDisplayConnected;
                            _tabletDisplayName = pkPad.ManfacturerName;
                            _tabletDisplaySerialNumber = pkPad.UniqueID;
                            _ScreenNumber = pkPad.GetTDMonitorNumber();
                        }
                    }
                    UpdateRegistry rgistry = new UpdateRegistry();
                    Dictionary<string, object> rgistryValues = rgistry.GetRegistryValues();
                    // These are Dictionary indexers, so a missing registry key throws
                    // KeyNotFoundException, which lands in the catch below and leaves later
                    // settings unset.
                    _oskData = rgistryValues["OnScreenKeyboard"].ToString();
                    this._zoomPercentage = rgistryValues["ZoomValue"].ToString();
                    // Text comments are editable only when the stored value converts to exactly 1;
                    // for example, 0 or 2 both turn editing off.
                    _editTextComment = Convert.ToInt32(rgistryValues["TextComment"]) == 1;
                }
                else
                {
                    // Without the config file the form closes itself and skips building the status
                    // bar.
                    this.Close();
                    return;
                }
                DisplayStatusBar();
                Cursor.Current = Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                // Failures are only logged when debug logging is on, and the form stays
                // constructed; any field not reached before the exception keeps its default.
                Cursor.Current = Cursors.Default;
                GC.Collect();
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDFSigner constructor :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Appends a fixed list of font family names in the order shown to _SupportedFontList; it
        /// does not clear the list first.
        /// </summary>
        private void PopulateFontsList()
        {
            _SupportedFontList.Add("Arial");
            _SupportedFontList.Add("Courier New");
            _SupportedFontList.Add("Times New Roman");
            _SupportedFontList.Add("Arial Unicode MS");
            _SupportedFontList.Add("Verdana");
            _SupportedFontList.Add("Tahoma");
            _SupportedFontList.Add("Courier New");
            _SupportedFontList.Add("Calibri");
            _SupportedFontList.Add("Lucida Sans Unicode");
            _SupportedFontList.Add("Times New Roman");
            _SupportedFontList.Add("Georgia");
            _SupportedFontList.Add("Garamond");
            _SupportedFontList.Add("Microsoft Sans Serif");
            _SupportedFontList.Add("Comic Sans MS");
            _SupportedFontList.Add("Book Antiqua");
        }

        /// <summary>
        /// The finalizer closes the FileStream only if one was opened; it runs on the garbage
        /// collector's thread at an unspecified time after the form is unreachable.
        /// </summary>
        ~PDFSigner()
        {
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// Runs once, when the form first shows; it reads _orgPDFFile, _signedVersion and
        /// _zoomPercentage, so those must be set before Show.
        /// </summary>
        private void PDFSigner_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                WriteDebugLog("Beginning of PDFSigner Load");
                // Localized texts are applied before the thread culture is replaced below.
                SetCultureInfoControls();
                _lstMultiSelect = false;
                _prevUnSignedNodeSel = 0;
                PopulateFieldFontNames();
                // A copy of the current culture keeps its other settings but forces "." as the
                // decimal separator and "," as the group separator. For example, "1.5" then parses
                // as 1.5 even under a culture that normally writes 1,5. Both culture properties
                // are set on the UI thread, so every later handler on it uses these separators.
                _ixsaLiaCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                _ixsaLiaCulture.NumberFormat.NumberDecimalSeparator = ".";
                _ixsaLiaCulture.NumberFormat.NumberGroupSeparator = ",";
                Thread.CurrentThread.CurrentCulture = _ixsaLiaCulture;
                Thread.CurrentThread.CurrentUICulture = _ixsaLiaCulture;
                _pencilWidth = 2f;
                this.Text = _caption;
                // The picture box that shows the rendered page gets its mouse handlers here, once,
                // before any page image is assigned.
                _innerpic = new PictureBox();
                _innerpic.MouseDown += new MouseEventHandler(_innerpic_MouseDown);
                _innerpic.MouseMove += new MouseEventHandler(_innerpic_MouseMove);
                _innerpic.MouseUp += new MouseEventHandler(_innerpic_MouseUp);
                _innerpic.MouseDoubleClick += new MouseEventHandler(_innerpic_MouseDoubleClick);
                _saveAs = false;
                _signList = false;
                _dirty = false;
                _open = false;
                _textBoxDirty = false;
                _chkBoxDirty = false;
                _comboBoxDirty = false;
                _listBoxDirty = false;
                _radioBtnDirty = false;
                _textAnnotDirty = false;
                // The split container is created hidden; it is placed to the right of the vertical
                // toolbar and below the horizontal one. Its height excludes both toolbars and the
                // status bar. For example, a 1000×700 client area with a 30-wide vTool, a 25-high
                // hTool at top 24 and a 32-high status bar gives location (30, 49) and size
                // 970×619.
                _splitter1 = new SplitContainer();
                this.Controls.Add(_splitter1);
                if (_innerpic != null)
                {
                    _innerpic.Image = null;
                }
                _splitter1.Visible = false;
                _splitter1.Location = new Point(vTool.Width, hTool.Height + hTool.Top);
                _splitter1.Size = new Size(ClientSize.Width - vTool.Width, ClientSize.Height - hTool.Height - StatusBar1.Height - hTool.Top);
                // Minimum sizes apply only off tablet PCs; Panel2MinSize is half the client width
                // at load time, e.g. 500 for a 1000-wide client area, and does not follow later
                // resizes.
                if (!_tabletPC)
                {
                    this.MinimumSize = new Size(890, 300);
                    _splitter1.Panel1MinSize = 100;
                    _splitter1.Panel2MinSize = ClientSize.Width / 2;
                }
                _splitter1.Panel1.AutoScroll = false;
                _splitter1.Panel2.BackColor = System.Drawing.Color.Gray;
                _splitter1.Panel2.MouseDown += new MouseEventHandler(pnlImagePanel_MouseDown);
                _splitter1.SplitterMoved += new SplitterEventHandler(_splitter1_SplitterMoved);
                // This gray scrolling panel is the visible area before a document opens; its size
                // is taken from the whole form size minus fixed margins and the status bar height.
                _pnlDefaultPanel = new System.Windows.Forms.Panel();
                _pnlDefaultPanel.BackColor = System.Drawing.Color.Gray;
                _pnlDefaultPanel.Location = new Point(vTool.Width, hTool.Height + 25);
                _pnlDefaultPanel.Size = new Size(this.Width - 70, this.Height - 120 - StatusBar1.Height);
                copyrightpanel.Width = _pnlDefaultPanel.Right;
                _pnlDefaultPanel.AutoScroll = true;
                _pnlDefaultPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.Controls.Add(_pnlDefaultPanel);
                _pnlDefaultPanel.Visible = true;
                _openPwd = string.Empty;
                _encoding = new System.Text.UTF8Encoding();
                // Both combos get a starting first item, page "1" and the stored zoom value, and
                // select it so that the toolbar shows valid values before any file is opened.
                hToolcmbNavigation.Items.Insert(0, "1");
                hToolcmbNavigation.SelectedIndex = 0;
                hToolcmbZoom.Items.Insert(0, _zoomPercentage.ToString());
                hToolcmbZoom.SelectedIndex = 0;
                hToollblPageNo.Text = ResourceSigner.Common_of;
                // _reader is set to null in the constructor, so the first branch applies unless a
                // reader was assigned between construction and load.
                if (_reader == null)
                {
                    SetPermissions(false);
                }
                else
                {
                    SetPermissions(_reader.IsEncrypted());
                }
                _onClickRecentFile = false;
                if (!_signedVersion)
                {
                    // The recent-files menu is built only for a normal session, not for the
                    // read-only signed-version view.
                    _rflMenu = new RflStripMenuInline(mnuFile, mnuFileRecentFile, new RflStripMenu.ClickedHandler(OnClickRecentFile), strRflRegKey, true);
                }
                hTool.MouseClick += new MouseEventHandler(pDocSignerHToolStrip_MouseClick);
                // The certificate path and its decrypted password come from the registry on every
                // load and are passed straight to InstallPFX.
                UpdateRegistry rgistry = new UpdateRegistry();
                Dictionary<string, object> rgistryValues = rgistry.GetRegistryValues();
                string certPath = (string)rgistryValues["CertPath"];
                string certPassword = rgistry.DecryptData((string)rgistryValues["CertPassword"], true);
                rgistry.InstallPFX(certPath, certPassword);
                // A start file supplied by the caller is opened here, with a wait cursor on the
                // page area while it loads.
                if (!string.IsNullOrEmpty(_orgPDFFile))
                {
                    _innerpic.Cursor = Cursors.WaitCursor;
                    OpenPDFFile();
                }
                if (_signedVersion)
                {
                    _signedVerFileName = _orgPDFFile;
                    ShowMenuToolbarItems(false);
                }
                // The splitter height is recorded after any file opened, capturing the layout that
                // the open produced.
                _splitterheight = _splitter1.Height;
                _innerpic.Cursor = Cursors.Default;
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
                MessageBox.Show(ResourceSigner.Common_MSG_Signer_Operation_CompleteError + ex.Message, ResourceSigner.Common_PdocSigner, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void DisplayStatusBar()
        {
            try
            {
                statusPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
                statusPanel.AutoSize = StatusBarPanelAutoSize.Spring;
                StatusBar1.Panels.Add(statusPanel);
                UpdateRegistry rgistry = new UpdateRegistry();
                Dictionary<string, object> aboutValues = rgistry.GetAboutRegistryValues();
                copyrightpanel.BorderStyle = StatusBarPanelBorderStyle.Raised;
                copyrightpanel.Text = (string)aboutValues["CopyRight"];
                copyrightpanel.AutoSize = StatusBarPanelAutoSize.Contents;
                StatusBar1.Panels.Add(copyrightpanel);
                if (!string.IsNullOrEmpty(_oskData))
                {
                    System.Drawing.Icon keyboardIcon = Resource1.keyboard;
                    oskPanel.Icon = keyboardIcon;
                    oskPanel.Width = keyboardIcon.Width + 10;
                    oskPanel.Name = "osk";
                    oskPanel.ToolTipText = ResourceSigner.Main_OnScreenKeyboardText;
                    oskPanel.Style = StatusBarPanelStyle.Text;
                    oskPanel.BorderStyle = StatusBarPanelBorderStyle.Raised;
                    StatusBar1.Panels.Add(oskPanel);
                    StatusBar1.PanelClick += new StatusBarPanelClickEventHandler(StatusBar_PanelClick);
                }
                StatusBar1.Height = StatusBar1.Height + 10;
                StatusBar1.ShowPanels = true;
                this.Controls.Add(StatusBar1);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayStatusBar :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard only for the panel named "osk"; clicks on the other panels
        /// do nothing.
        /// </summary>
        private void StatusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
        {
            try
            {
                if (e.StatusBarPanel.Name == "osk")
                {
                    ShowSoftKeyboard();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StatusBar_PanelClick :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets every menu text and toolbar tooltip from the localized resource strings; the
        /// shortcut hints are appended as literal text after the resource value.
        /// </summary>
        private void SetCultureInfoControls()
        {
            try
            {
                this.mnuFile.Text = ResourceSigner.Main_AltFile;
                this.mnuFileOpen.Text = ResourceSigner.Main_AltOpen;
                this.mnuFileSave.Text = ResourceSigner.Main_AltSave;
                this.mnuFileSaveAs.Text = ResourceSigner.Main_AltSaveAs;
                this.mnuFileCertPfxPath.Text = ResourceSigner.Main_CertificatePath;
                this.mnuFileSendAsAttachment.Text = ResourceSigner.Main_SendAsAttachments;
                this.mnuFileSecureDoc.Text = ResourceSigner.Common_SecureDoc;
                this.mnuToolsSettings.Text = ResourceSigner.Main_MnuSettings;
                this.mnuFileClose.Text = ResourceSigner.Main_AltClose;
                this.mnuFilePrint.Text = ResourceSigner.Main_AltPrint;
                this.mnuFilePrintPreview.Text = ResourceSigner.Common_AltPrintPreview;
                this.mnuFileRecentFile.Text = ResourceSigner.Main_AltRecentFiles;
                this.mnuFileExit.Text = ResourceSigner.Main_Exit;
                this.mnuTools.Text = ResourceSigner.Main_AltTools;
                this.mnuToolsPreferences.Text = ResourceSigner.Main_AltPreferences;
                this.mnuToolsManipulatePages.Text = ResourceSigner.Main_ManipulatePages;
                this.mnuToolsExtractPages.Text = ResourceSigner.Common_ExtractPages;
                this.mnuToolsDeletePages.Text = ResourceSigner.Main_DeletePages;
                this.mnuToolsInsertPages.Text = ResourceSigner.Main_InsertPages;
                this.mnuToolsReplacePages.Text = ResourceSigner.Common_ReplacePages;
                this.fileToolStripMenuItem.Text = ResourceSigner.Common_File;
                this.closeToolStripMenuItem.Text = ResourceSigner.Main_Close + "     Ctrl+W";
                this.exitToolStripMenuItem.Text = ResourceSigner.Main_Exit;
                this.openToolStripMenuItem.Text = ResourceSigner.Main_Open + " Ctrl+O";
                this.saveToolStripMenuItem.Text = ResourceSigner.Main_Save + "     Ctrl+S";
                this.saveAsToolStripMenuItem.Text = ResourceSigner.Main_SaveAs;
                this.ptrinToolStripMenuItem.Text = ResourceSigner.Main_Print + "   Ctrl+P";
                this.hToolOpenFile.ToolTipText = ResourceSigner.Main_Open + " " + ResourceSigner.Common_File;
                this.hToolSave.ToolTipText = ResourceSigner.Main_Save;
                this.hToolSign.ToolTipText = ResourceSigner.Main_InsertSign;
                this.hToolComments.ToolTipText = ResourceSigner.Main_Comment;
                this.hToolTextAnnotation.ToolTipText = ResourceSigner.Main_TextAnnotation;
                this.hToolStamp.ToolTipText = ResourceSigner.Main_InsertStamp;
                this.hToolPencil.ToolTipText = ResourceSigner.Main_InsertPencilMarkup;
                this.hToolFirstPage.ToolTipText = ResourceSigner.Main_FirstPage;
                this.hToolPreviousPage.ToolTipText = ResourceSigner.Main_PreviousPage;
                this.hToolNextPage.ToolTipText = ResourceSigner.Main_NextPage;
                this.hToolLastPage.ToolTipText = ResourceSigner.Main_LastPage;
                this.hToolZoomOut.ToolTipText = ResourceSigner.Main_ZoomOut;
                this.hToolZoomIn.ToolTipText = ResourceSigner.Main_ZoomIn;
                this.vToolPrint.ToolTipText = ResourceSigner.Common_PrintPDF;
                this.vToolPrintPreview.ToolTipText = ResourceSigner.Main_PrintPreview;
                this.vToolSignatureFields.ToolTipText = ResourceSigner.Main_ShowHideSignFields;
                this.vToolAttachments.ToolTipText = ResourceSigner.Main_ShowHideAttachments;
                // For any culture other than en-US the zoom combo is widened by 30 pixels.
                if (CultureInfo.CurrentCulture.ToString() != "en-US")
                {
                    hToolcmbZoom.Width = hToolcmbZoom.Width + 30;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SetCultureInfoControls :: Exception = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Takes positive offsets; WinForms scrolls Panel2 so that point is at the top-left, while
        /// reading AutoScrollPosition back returns the values negated.
        /// </summary>
        public void SetSplitterPosition(int X, int Y)
        {
            _splitter1.Panel2.AutoScrollPosition = new Point(X, Y);
        }

        /// <summary>
        /// Reuses the toolbar click handlers so outside callers get the same paging behaviour; any
        /// positive value moves forward, and 0 or a negative value moves back. For example,
        /// TriggerPageMove(0) goes to the previous page.
        /// </summary>
        public void TriggerPageMove(int Next)
        {
            if (Next > 0)
            {
                hToolNextPage_Click(this, new EventArgs());
            }
            else
            {
                hToolPreviousPage_Click(this, new EventArgs());
            }
        }
        /// <summary>
        /// Same dispatch as TriggerPageMove: any positive value zooms in, and 0 or a negative value
        /// zooms out.
        /// </summary>
        public void TriggerZoomOption(int zoom)
        {
            if (zoom > 0)
            {
                hToolZoomIn_Click(this, new EventArgs());
            }
            else
            {
                hToolZoomOut_Click(this, new EventArgs());
            }
        }
    }
}
