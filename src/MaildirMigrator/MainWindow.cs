/*
 * Defines the main wizard window of a Windows Forms program whose field types point at several
 * mail stores and clients: Outlook PST storage, mbox writing, IMAP, Exchange web services and
 * Notes databases. It declares native bindings to the zstd compression library for dictionary
 * training and for compression and decompression contexts, plus a Win32 call that changes where
 * DLLs are searched for. Most of the class is state fields and wizard controls. The constructor
 * builds the controls, loads rich text into the info box, shows the first wizard step and attaches
 * the log grid's columns, in that order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Net.Security;
using Microsoft.Identity.Client;
using Aspose.Email.Clients.Imap;
using System.Net.Mail;
using System.Drawing.Printing;
using Chilkat;
using System.Runtime.InteropServices;
using NReco.PdfGenerator;
using System.Threading;
using System.Runtime.CompilerServices;

namespace MaildirMigrator
{
    #region Public Class MainWindow

    public partial class MainWindow : Form
    {
        /// <summary>
        /// Changes the directory Windows searches when it loads DLLs by name later in the process,
        /// which can affect how the "libzstd" imports below resolve. SetLastError lets a false
        /// return be explained through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// Trains a dictionary from sample data. All samples sit back to back in samplesBuffer,
        /// samplesSizes holds each one's length, and nbSamples is the count. The result is the
        /// dictionary size written into dictBuffer, or an error code that ZDICT_isError can test.
        /// nuint maps to C size_t on both 32-bit and 64-bit processes.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern nuint ZDICT_trainFromBuffer
        (
            byte[] dictBuffer, nuint dictBufferCapacity,
            byte[] samplesBuffer, nuint[] samplesSizes, uint nbSamples
        );

        /// <summary>
        /// Returns non-zero when a size_t result from ZDICT_trainFromBuffer is an error code rather
        /// than a size.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ZDICT_isError(nuint code);
    
        /// <summary>
        /// Returns a pointer to a static C string that names the error. It must be read with
        /// Marshal.PtrToStringAnsi and must not be freed.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr ZDICT_getErrorName(nuint code);

        /// <summary>
        /// Allocates a native compression context and returns IntPtr.Zero on failure. Every context
        /// created here must be released with ZSTD_freeCCtx, because the garbage collector does not
        /// track native memory.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ZSTD_createCCtx();

        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern nuint ZSTD_freeCCtx(IntPtr cctx);

        /// <summary>
        /// Allocates a native decompression context. Release it with ZSTD_freeDCtx, whose parameter
        /// takes the pointer returned here despite its name.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ZSTD_createDCtx();

        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern nuint ZSTD_freeDCtx(IntPtr cctx);

        /// <summary>
        /// Compresses srcSize bytes at src into dst, using a context from ZSTD_createCCtx. The
        /// return value is the compressed byte count or an error code. If dstCapacity is smaller
        /// than the worst case for srcSize, the call can fail instead of writing the output.
        /// </summary>
        [DllImport(libzstd, CallingConvention = CallingConvention.Cdecl)]
        public static extern nuint ZSTD_compressCCtx
        (
            IntPtr ctx, IntPtr dst, nuint dstCapacity, IntPtr src, nuint srcSize, int compressionLevel
        );

        private int folderCount;
        private TreeNode selectedNode;
        private int messageCount;
        private Aspose.Email.Storage.Pst.FolderInfo pstFolder;
        private bool isConverting;
        private string strOutputPath;
        private string strFileName;
        private string strFolderName;
        private string strFormat;
        private Aspose.Email.PersonalInfo.Contact[] contacts;
        private Chilkat.Gzip gzip;
        private Chilkat.Imap chilkatImap;
        private Aspose.Email.Clients.Imap.ImapClient imapClient;
        private Domino.NotesSession notesSession;
        private Domino.NotesDatabase notesDatabase;
        private Domino.NotesDatabase notesSourceDatabase;
        private Domino.NotesDatabase notesTargetDatabase;
        private string strNotesServer;
        private string strNotesPath;
        private string strNotesUser;
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo sourceMailboxInfo;
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo targetMailboxInfo;
        private Aspose.Email.Clients.Exchange.ExchangeFolderInfo exchangeFolderInfo;
        public List<string> ListSelectedPath;
        private int selectedIndex;
        private int fileIndex;
        public string strSourceDirectory;
        private bool blnFilesLoaded;
        private string strSelectedFile;
        private System.Threading.Thread processThread;
        private bool blnStop;
        private bool blnPaused;

        private string strDirectory = string.Empty;
        private int count = 0;
        private string pathOutlookApp = string.Empty;

        /// <summary>
        /// Must be a const, because DllImport attribute arguments have to be compile-time
        /// constants. On Windows the loader looks for libzstd.dll.
        /// </summary>
        const string libzstd = "libzstd";
        /// <summary>
        /// Field initializers like this one run before the constructor body, so the StringTable
        /// lookup happens when the window is created.
        /// </summary>
        private string strDoc = StringTable.Get(0x001200);
        private bool blnConvert = false;
        bool blnDontShowFolders = true;
        /// <summary>
        /// A single shared instance, so successive draws come from one sequence instead of from
        /// generators that may be seeded alike.
        /// </summary>
        Random random = new Random();
       
        private bool exclusion = false;
        private string strConnection = string.Empty;
        private string folderPassword = string.Empty;

        public Aspose.Email.Clients.Exchange.WebService.IEWSClient Client { get; set; }

        private bool pstExport = false;
        private string localPath = string.Empty;

        private int exportedCount = 0;
        private Aspose.Email.Storage.Pst.PersonalStorage pst = null;
        private bool blnFirstLoad = true;
        private bool blnLoggedIn = false;
        private bool blnOffice365 = false;
        private string strEmailAddress = string.Empty;

        private NetworkCredential credUser = null;
        private string strProxy = string.Empty;

        private Microsoft.Identity.Client.IPublicClientApplication app = null;

        private string strGuid = StringTable.Get(0x00A2EE);
        List<string> lstSelectedPath = new List<string>();
        List<string> lstFiltered = new List<string>();

        bool Pop3 = false;
        bool Imap = false;
        bool Pop3Completed = false;
        bool ImapCompleted = false;
        int PopPort = 993;
        string PopHost = string.Empty;
        string UserName = string.Empty;
        string Password = string.Empty;
        /// <summary>
        /// These three properties read and write the fields _userName, _userPassword and
        /// strImapTargetAddress directly, with no checks, so a change through either the property
        /// or the field is seen by both.
        /// </summary>
        string IMAPUserName { get { return _userName; } set { _userName = value; } }
        string IMAPPassword { get { return _userPassword; } set { _userPassword = value; } }
        string IMAPHost { get { return strImapTargetAddress; } set { strImapTargetAddress = value; } }

        /// <summary>
        /// ArrayList stores items as object, so callers must cast each element when reading it
        /// back.
        /// </summary>
        public ArrayList srcMboxFiles = new ArrayList();
        public ArrayList srcFoldersList = new ArrayList();

        private bool blnPop3Imap = false;

        private string strPublicKey = string.Empty;
        private string strPrivateKey = string.Empty;

        public bool blNsfURL = false;

        private string strNsfURL = string.Empty;
        private string strNsfName = string.Empty;

        Aspose.Email.Storage.Mbox.MboxrdStorageWriter writer = null;
        SautinSoft.UseOffice useOfficeConverter = null;

        private string strNotesJunkFolder = string.Empty;

        private bool cancel = false;

        private bool massConvertMBOX = false;

        private bool blnImapLeaveCopy = false;

        private System.Threading.Thread processConsole;
        private Label lblProcess;
        private Label lblProcessWait;
        private string strCopyDB = string.Empty;
        private string strLogPath = string.Empty;

        /// <summary>
        /// Starts at 1 because the constructor passes it to ShowStep, so the wizard opens on its
        /// first panel.
        /// </summary>
        private int importedMessages = 1;

        /// <summary>
        /// Readonly only stops the field from being reassigned. The Stopwatch itself can still be
        /// started, stopped and reset.
        /// </summary>
        private readonly Stopwatch stopWatch = new Stopwatch();


        /// <summary>
        /// Starts null and holds designer-created components that need disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private bool InitialExport = false;
        private string RegDecodes = string.Empty;

        bool blnAutodiscover = false;

        bool domino14 = false;
        bool images = false;
        bool mails = false;
        string whatsapp_csv = string.Empty;
        string telegram_csv = string.Empty;

        private TabControl tabControl;
        private TabPage tabSource;
        private Button btnNext;
        private ImageList imageList;
        private RichTextBox rtbInfo;
        private Button btnBack;
        private Panel pnlHeader;
        private Label lblHeader;
        private Panel pnlStep1;
        private Panel pnlStep2;
        private Label lblStep2;
        private Panel pnlStep3;
        private Label lblStep3;
        private Panel pnlStep4;
        private Label lblStep4;
        private Button btnCancel;
        private Label lblStep1;
        private Panel pnlFooter;
        private ToolStripMenuItem mnuSelectAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuExpandAll;
        private ToolStripMenuItem mnuCollapseAll;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuSelectFolder;
        private ToolStripMenuItem mnuUnselectFolder;
        private ContextMenuStrip cmsTree;
        private TabPage tabAbout;
        private Label lblAbout1;
        private LinkLabel lnkWebsite;
        private Label lblAbout2;
        private LinkLabel lnkSupport;
        private Label lblAbout3;
        private Label lblAbout4;
        private Label lblAbout5;
        private Label lblAbout6;
        private LinkLabel lnkHelp;
        private FolderBrowserDialog folderBrowserDialog;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private BackgroundWorker backgroundWorker;
        private Panel pnlDestination;
        private ComboBox cmbFormat;
        private Label lblFormat;
        private Label lblDestination;
        private TextBox txtDestination;
        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnBrowseDestination;
        private Label lblSplit;
        private Label lblNaming;
        private ComboBox cmbNaming;
        private TextBox txtSplitSize;
        private Label lblProgress;
        private ProgressBar progressBar;
        private Panel pnlProgress;
        private Panel pnlSource;
        private TextBox txtSource;
        private TreeView treeFolders;
        private Label lblSource;
        private Label lblFolders;
        private Label lblStatus;
        private CheckBox chkSubFolders;
        private Button btnBrowseSource;
        private Button btnConvert;
        private Button btnStop;
        private Button btnOpenFolder;
        private Label lblCount;
        private GroupBox grpOptions;
        private Button btnSelectFile;
        private Label lblFileProgress;
        private ProgressBar progressBarFile;
        private OpenFileDialog openFileDialogSource;
        private BackgroundWorker backgroundWorkerLoad;
        private ImageList imageListTree;
        private TextBox txtUserName;
        private Label lblUserName;
        private TextBox txtPassword;
        private Label lblPassword;
        private CheckBox chkShowPassword;
        private TabPage tabLog;
        private DataGridViewTextBoxColumn colFileName;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewButtonColumn colAction;
        private ContextMenuStrip cmsLog;
        private Panel pnlLog;
        private Panel pnlLogButtons;
        private Button btnSaveLog;
        private Button btnClearLog;
        private GroupBox grpLog;
        private DataGridView dgvLog;
        private CheckBox chkSaveAttachments;
        private Label lblEncoding;
        private CheckBox chkMaintainHierarchy;
        private ComboBox cmbEncoding;
        private CheckBox chkSkipEmptyFolders;
        private CheckBox chkRemoveDuplicates;
        private TabPage tabFilters;
        private CheckBox chkUseFilters;
        private Panel pnlFilters;
        private CheckBox chkFilterFrom;
        private CheckBox chkFilterTo;
        private CheckBox chkFilterSubject;
        private CheckBox chkFilterBody;
        private Button btnApplyFilters;
        private Button btnResetFilters;
        private TextBox txtFrom;
        private CheckBox chkExcludeFolders;
        private Label lblExcludeFolders;
        private TextBox txtExcludeFolders;
        private CheckBox chkAttachmentFilter;
        private Label lblAttachmentFilter;
        private Button btnBrowseExclude;
        private TextBox txtAttachmentFilter;
        private CheckBox chkFilterCc;
        private Label lblTo;
        private CheckBox chkFilterBcc;
        private Label lblSubject;
        private TextBox txtSubject;
        private CheckBox chkDateFilter;
        private TextBox txtTo;
        private DateTimePicker dtpStartDate;
        private TextBox txtBody;
        private DateTimePicker dtpEndDate;
        private CheckBox chkStartDate;
        private CheckBox chkEndDate;
        private OpenFileDialog openFileDialogFilter;
        private SaveFileDialog saveFileDialogLog;
        private CheckBox chkConvertContacts;
        private CheckBox chkConvertCalendars;
        private CheckBox chkConvertTasks;
        private ComboBox cmbLanguage;
        private Label lblLanguage;

        public MainWindow()
        {
            // Must run first, because every control used below, including rtbInfo, the step panels
            // and dgvLog, is used by the later lines.
            InitializeComponent();
            // Assigning Rtf replaces the box's whole content with the formatted text returned by
            // StringTable.
            rtbInfo.Rtf = StringTable.Get(0x00A34D);
            ShowStep(importedMessages);
            // AddRange appends the three columns in this order, which sets their left-to-right
            // order in the log grid.
            dgvLog.Columns.AddRange(new DataGridViewColumn[] { colFileName, colStatus, colAction });
        }

        /// <summary>
        /// Shows exactly one of the four step panels and hides the rest. For example, step 3 makes
        /// only pnlStep3 visible and enables Back. A step outside 1 to 4, such as 0 or 5, hides
        /// every panel. Back is disabled for 0 and enabled for 5.
        /// </summary>
        private void ShowStep(int step)
        {
            // The array position defines the mapping: index i belongs to step i + 1, so reordering
            // this list changes which panel each step number shows.
            Panel[] steps = { pnlStep1, pnlStep2, pnlStep3, pnlStep4 };
            for (int i = 0; i < steps.Length; i++)
                steps[i].Visible = i + 1 == step;
            // Back is available on every step after the first. Step 1 disables it because there is
            // nothing earlier to return to.
            btnBack.Enabled = step > 1;
        }
    }


    #endregion
}
