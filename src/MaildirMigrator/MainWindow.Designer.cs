using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = this.wizControl = this.MainTabControl = new System.Windows.Forms.TabControl();
            this.tabSource = new System.Windows.Forms.TabPage();
            this.pnlStep1 = new System.Windows.Forms.Panel();
            this.pnlStep2 = new System.Windows.Forms.Panel();
            this.pnlStep3 = new System.Windows.Forms.Panel();
            this.pnlStep4 = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.lblStep4 = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnBack = this.control_btn_Back = new System.Windows.Forms.Button();
            this.btnNext = this.btn_Next = this.btnContinue = new System.Windows.Forms.Button();
            this.btnCancel = this.buttonCancel = new System.Windows.Forms.Button();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.lblSource = new System.Windows.Forms.Label();
            this.txtSource = this.txtSourceDirectory = this.txtSourcePath = new System.Windows.Forms.TextBox();
            this.btnBrowseSource = new System.Windows.Forms.Button();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.rtbInfo = new System.Windows.Forms.RichTextBox();
            this.lblFolders = new System.Windows.Forms.Label();
            this.treeFolders = this.srcDirTree = this.nMainTree = this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.chkSubFolders = new System.Windows.Forms.CheckBox();
            this.lblCount = new System.Windows.Forms.Label();
            this.pnlDestination = new System.Windows.Forms.Panel();
            this.lblFormat = new System.Windows.Forms.Label();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestination = this.txtLogFile = this.txtTargetPath = this.tbProgressFile = this.Global = this._txtMailID = new System.Windows.Forms.TextBox();
            this.btnBrowseDestination = this.buttonBrowseMD = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblNaming = new System.Windows.Forms.Label();
            this.cmbNaming = new System.Windows.Forms.ComboBox();
            this.lblSplit = new System.Windows.Forms.Label();
            this.txtSplitSize = new System.Windows.Forms.TextBox();
            this.lblUserName = this.labelUser = new System.Windows.Forms.Label();
            this.txtUserName = this.txtUser = this.txtImapSrvLogin = this.txt_Office3652_Username = this.EWS_userID = this._txtEmailID = new System.Windows.Forms.TextBox();
            this.lblPassword = this.labelPassword = new System.Windows.Forms.Label();
            this.txtPassword = this.txtImapSrvPasswd = this.txt_Office3652_Password = this.EWS_password = this._txtPassword = new System.Windows.Forms.TextBox();
            this.chkShowPassword = new System.Windows.Forms.CheckBox();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkSaveAttachments = new System.Windows.Forms.CheckBox();
            this.chkMaintainHierarchy = new System.Windows.Forms.CheckBox();
            this.chkSkipEmptyFolders = new System.Windows.Forms.CheckBox();
            this.chkRemoveDuplicates = new System.Windows.Forms.CheckBox();
            this.chkConvertContacts = this.cbContactRelated = new System.Windows.Forms.CheckBox();
            this.chkConvertCalendars = this.cbAppointmentRelated = new System.Windows.Forms.CheckBox();
            this.chkConvertTasks = this.cbTaskRelated = new System.Windows.Forms.CheckBox();
            this.checkBox_SplitPst = new System.Windows.Forms.CheckBox();
            this.chkPstPerFolder = new System.Windows.Forms.CheckBox();
            this.cbFilterFolders = this.chkFilterFolders = new System.Windows.Forms.CheckBox();
            this.cbCreateRoot = this.optEWSOutlook = this.cbOverwriteFoldername = new System.Windows.Forms.CheckBox();
            this.cbJustList = this.optSingleDestinationFolder = new System.Windows.Forms.CheckBox();
            this.cbRootFolder = this.optUseNotesFolders = this.cbMoveToSpecifiedFolder = new System.Windows.Forms.CheckBox();
            this.cbLocalizedFolders = this.chkLocalizedFolderNames = this.cbAlternateFolders = new System.Windows.Forms.CheckBox();
            this.cbSpecifyUser = this.checkBoxMultipleMailboxes = new System.Windows.Forms.CheckBox();
            this.checkBox_Chilkat_Imap = new System.Windows.Forms.CheckBox();
            this.checkBox_GF_LotusNotes = new System.Windows.Forms.CheckBox();
            this.checkBox_GF_Office365_Miscellaneous = new System.Windows.Forms.CheckBox();
            this.chkSaveBesideSource = new System.Windows.Forms.CheckBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.cmbEncoding = this.cstrEncode = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar = this.workProgress = new System.Windows.Forms.ProgressBar();
            this.lblFileProgress = new System.Windows.Forms.Label();
            this.progressBarFile = new System.Windows.Forms.ProgressBar();
            this.lblStatus = this.labelStatus = new System.Windows.Forms.Label();
            this.lblProcess = new System.Windows.Forms.Label();
            this.lblProcessWait = this.lbl_imgmsg_wait = new System.Windows.Forms.Label();
            this.btnConvert = this.buttonStartConvert = new System.Windows.Forms.Button();
            this.btnStop = this.buttonStop = this.btnCancelMigrate = new System.Windows.Forms.Button();
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.tabFilters = new System.Windows.Forms.TabPage();
            this.chkUseFilters = this.checkBox_GF_SkipDuplicate = new System.Windows.Forms.CheckBox();
            this.pnlFilters = new System.Windows.Forms.Panel();
            this.chkFilterFrom = this.cbEmlSender = this.CheckBox5 = new System.Windows.Forms.CheckBox();
            this.txtFrom = this.txtEmlSender = this.TextBox5 = new System.Windows.Forms.TextBox();
            this.chkFilterTo = this.cbEmlRecipient = this.CheckBox2 = new System.Windows.Forms.CheckBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtTo = this.txtEmlRecipient = this.TextBox4 = new System.Windows.Forms.TextBox();
            this.chkFilterSubject = this.CheckEmlFileiIdSubject = this.CheckBox1 = new System.Windows.Forms.CheckBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = this.textEmlFileSubject = this.TextBox3 = new System.Windows.Forms.TextBox();
            this.chkFilterBody = this.cbBody = new System.Windows.Forms.CheckBox();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.chkExcludeFolders = this.cbExcludeFolders = this.ckBox_GoogleFilter_DefinedEmails = new System.Windows.Forms.CheckBox();
            this.lblExcludeFolders = new System.Windows.Forms.Label();
            this.txtExcludeFolders = this.tbExcludeFolders = this.textBox_SourceEmails = new System.Windows.Forms.TextBox();
            this.chkAttachmentFilter = new System.Windows.Forms.CheckBox();
            this.lblAttachmentFilter = new System.Windows.Forms.Label();
            this.txtAttachmentFilter = new System.Windows.Forms.TextBox();
            this.btnBrowseExclude = new System.Windows.Forms.Button();
            this.chkFilterCc = new System.Windows.Forms.CheckBox();
            this.chkFilterBcc = new System.Windows.Forms.CheckBox();
            this.chkDateFilter = this.cbDateFilter = this.CheckBox3 = new System.Windows.Forms.CheckBox();
            this.chkStartDate = new System.Windows.Forms.CheckBox();
            this.dtpStartDate = this.DtStart = this.DateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.chkEndDate = new System.Windows.Forms.CheckBox();
            this.dtpEndDate = this.DtEnd = this.DateTimePickerSent = new System.Windows.Forms.DateTimePicker();
            this.btnApplyFilters = new System.Windows.Forms.Button();
            this.btnResetFilters = new System.Windows.Forms.Button();
            this.tabOnline = new System.Windows.Forms.TabPage();
            this.lblOWAfromMailAddress = new System.Windows.Forms.Label();
            this.txtBox_OWAfromMailAddress = new System.Windows.Forms.TextBox();
            this.lblOffice365IMAPAddress = new System.Windows.Forms.Label();
            this.txt_Office3652_IMAP_Address = new System.Windows.Forms.TextBox();
            this.lblOffice365Port = new System.Windows.Forms.Label();
            this.txt_Office3652_Port = new System.Windows.Forms.TextBox();
            this.lblOffVersion1 = new System.Windows.Forms.Label();
            this.txtOffVersion1 = new System.Windows.Forms.TextBox();
            this.lblOffVersion2 = new System.Windows.Forms.Label();
            this.txtOffVersion2 = new System.Windows.Forms.TextBox();
            this.lblCopyEmlFilePath1 = new System.Windows.Forms.Label();
            this.txtCopyEmlFilePath1 = new System.Windows.Forms.TextBox();
            this.tabLog = new System.Windows.Forms.TabPage();
            this.pnlLog = new System.Windows.Forms.Panel();
            this.grpLog = new System.Windows.Forms.GroupBox();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlLogButtons = new System.Windows.Forms.Panel();
            this.btnSaveLog = new System.Windows.Forms.Button();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.lblAbout1 = new System.Windows.Forms.Label();
            this.lblAbout2 = new System.Windows.Forms.Label();
            this.lblAbout3 = new System.Windows.Forms.Label();
            this.lblAbout4 = new System.Windows.Forms.Label();
            this.lblAbout5 = new System.Windows.Forms.Label();
            this.lblAbout6 = new System.Windows.Forms.Label();
            this.lnkWebsite = new System.Windows.Forms.LinkLabel();
            this.lnkSupport = new System.Windows.Forms.LinkLabel();
            this.lnkHelp = new System.Windows.Forms.LinkLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.cmsTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSelectFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnselectFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.folderBrowserDialog = this.dlgTargetFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog = this.dlgSaveTarget = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogSource = this.dlgOpenFiles = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogFilter = this.openFileLoad = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogLog = new System.Windows.Forms.SaveFileDialog();
            this.lblSourceMailReader = new System.Windows.Forms.Label();
            this.cboSourceMailReader = new System.Windows.Forms.ComboBox();
            this.lblEwsAuthenticationMethod = new System.Windows.Forms.Label();
            this.cboEwsAuthenticationMethod = new System.Windows.Forms.ComboBox();
            this.lblImapServer = new System.Windows.Forms.Label();
            this.txtImapServer = this.txtServerName = this.txtServer = new System.Windows.Forms.TextBox();
            this.img_wait = new System.Windows.Forms.PictureBox();
            this.chkBoxDestImapDirectory = new System.Windows.Forms.CheckBox();
            this.chkBoxDestImapServer = new System.Windows.Forms.CheckBox();
            this.chkBoxDestImapLogin = new System.Windows.Forms.CheckBox();
            this.chkBoxDestImapPasswd = new System.Windows.Forms.CheckBox();
            this.chkBoxDestPop3Directory = new System.Windows.Forms.CheckBox();
            this.txtDestPop3 = new System.Windows.Forms.TextBox();
            this.chkBoxDestOutlookXp = new System.Windows.Forms.CheckBox();
            this.txtDstMapiProfile = new System.Windows.Forms.TextBox();
            this.chkBoxDestLocalFileSystem = new System.Windows.Forms.CheckBox();
            this.txtEvoDestinationDir = new System.Windows.Forms.TextBox();
            this.lbl365DirectoryBrowse = new System.Windows.Forms.Label();
            this.txt365DirectoryBrowse = new System.Windows.Forms.TextBox();
            this.me365DirectoryBrowseControl = new System.Windows.Forms.Button();
            this.grpFilterFile = new System.Windows.Forms.GroupBox();
            this.btnLoadFilter = new System.Windows.Forms.Button();
            this.cbEmlSenderDomain = new System.Windows.Forms.CheckBox();
            this.txtEmlSenderDomain = new System.Windows.Forms.TextBox();
            this.cbEmlRecipientDomain = new System.Windows.Forms.CheckBox();
            this.txtEmlRecipientDomain = new System.Windows.Forms.TextBox();
            this.cbSendAndDelivers = new System.Windows.Forms.CheckBox();
            this.tabMapping = new System.Windows.Forms.TabPage();
            this.panelMainConvert = new System.Windows.Forms.Panel();
            this.btnSelectDestination = new System.Windows.Forms.Button();
            this.cftpPicture = new System.Windows.Forms.PictureBox();
            this.ftpNotava = new System.Windows.Forms.Label();
            this.lblMapping = new System.Windows.Forms.Label();
            this.groupBoxMapping = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBoxLotusOptions = new System.Windows.Forms.GroupBox();
            this.NotesCodePage = new System.Windows.Forms.CheckBox();
            this.CheckBox4 = new System.Windows.Forms.CheckBox();
            this.tex1Form = new System.Windows.Forms.Label();
            this.groupBoxAlias = new System.Windows.Forms.GroupBox();
            this.cbAliasCSV = new System.Windows.Forms.CheckBox();
            this.cbAliasJSON = new System.Windows.Forms.CheckBox();
            this.groupBoxConvertTime = new System.Windows.Forms.GroupBox();
            this.groupBoxSender = new System.Windows.Forms.GroupBox();
            this.PanelTarget = new System.Windows.Forms.Panel();
            this.lblTargetPath = new System.Windows.Forms.Label();
            this.cbDefaultTarget = new System.Windows.Forms.CheckBox();
            this.btnMigrateMail = new System.Windows.Forms.Button();
            this.rbDestLotus = new System.Windows.Forms.RadioButton();
            this.rbDestOffice365 = new System.Windows.Forms.RadioButton();
            this.rbDestExchange = new System.Windows.Forms.RadioButton();
            this.rcMenu = this.contextMenuStripFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.labelBrowse = new System.Windows.Forms.Label();
            this.lstMailboxes = new System.Windows.Forms.ListBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.buttonPause = new System.Windows.Forms.Button();
            this.mnuMapInbox = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMapSent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMapDrafts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMapDeleted = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker = this.workAuxThread = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoad = this.workTreeThread = new System.ComponentModel.BackgroundWorker();
            this.pnlContiner = new System.Windows.Forms.Panel();
            this.lblImapPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.btnStartToMigration = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabSource.SuspendLayout();
            this.pnlStep1.SuspendLayout();
            this.pnlStep2.SuspendLayout();
            this.pnlStep3.SuspendLayout();
            this.pnlStep4.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlSource.SuspendLayout();
            this.pnlDestination.SuspendLayout();
            this.pnlContiner.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.tabFilters.SuspendLayout();
            this.pnlFilters.SuspendLayout();
            this.tabOnline.SuspendLayout();
            this.tabLog.SuspendLayout();
            this.pnlLog.SuspendLayout();
            this.grpLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.pnlLogButtons.SuspendLayout();
            this.tabAbout.SuspendLayout();
            this.cmsTree.SuspendLayout();
            this.cmsLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSource);
            this.tabControl.Controls.Add(this.tabMapping);
            this.tabControl.Controls.Add(this.tabOnline);
            this.tabControl.Controls.Add(this.tabFilters);
            this.tabControl.Controls.Add(this.tabLog);
            this.tabControl.Controls.Add(this.tabAbout);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(784, 561);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControlMigratorSelectedIndexChanged);
            // 
            // tabSource
            // 
            this.tabSource.Controls.Add(this.pnlStep1);
            this.tabSource.Controls.Add(this.pnlStep2);
            this.tabSource.Controls.Add(this.pnlStep3);
            this.tabSource.Controls.Add(this.pnlStep4);
            this.tabSource.Controls.Add(this.pnlHeader);
            this.tabSource.Controls.Add(this.pnlFooter);
            this.tabSource.Padding = new System.Windows.Forms.Padding(3);
            this.tabSource.UseVisualStyleBackColor = true;
            this.tabSource.Location = new System.Drawing.Point(4, 22);
            this.tabSource.Name = "tabSource";
            this.tabSource.Size = new System.Drawing.Size(776, 535);
            this.tabSource.TabIndex = 0;
            this.tabSource.Text = "Migration";
            // 
            // pnlStep1
            // 
            this.pnlStep1.Controls.Add(this.pnlSource);
            this.pnlStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStep1.Location = new System.Drawing.Point(3, 63);
            this.pnlStep1.Name = "pnlStep1";
            this.pnlStep1.Size = new System.Drawing.Size(770, 424);
            this.pnlStep1.TabIndex = 0;
            // 
            // pnlStep2
            // 
            this.pnlStep2.Controls.Add(this.lblFolders);
            this.pnlStep2.Controls.Add(this.treeFolders);
            this.pnlStep2.Controls.Add(this.lblCount);
            this.pnlStep2.Controls.Add(this.img_wait);
            this.pnlStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStep2.Location = new System.Drawing.Point(3, 63);
            this.pnlStep2.Name = "pnlStep2";
            this.pnlStep2.Size = new System.Drawing.Size(770, 424);
            this.pnlStep2.TabIndex = 0;
            // 
            // pnlStep3
            // 
            this.pnlStep3.Controls.Add(this.pnlDestination);
            this.pnlStep3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStep3.Location = new System.Drawing.Point(3, 63);
            this.pnlStep3.Name = "pnlStep3";
            this.pnlStep3.Size = new System.Drawing.Size(770, 424);
            this.pnlStep3.TabIndex = 0;
            // 
            // pnlStep4
            // 
            this.pnlStep4.Controls.Add(this.pnlProgress);
            this.pnlStep4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStep4.Location = new System.Drawing.Point(3, 63);
            this.pnlStep4.Name = "pnlStep4";
            this.pnlStep4.Size = new System.Drawing.Size(770, 424);
            this.pnlStep4.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Controls.Add(this.lblStep1);
            this.pnlHeader.Controls.Add(this.lblStep2);
            this.pnlHeader.Controls.Add(this.lblStep3);
            this.pnlHeader.Controls.Add(this.lblStep4);
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(770, 60);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(12, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(160, 20);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "MaildirMigrator";
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.Location = new System.Drawing.Point(12, 38);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(100, 13);
            this.lblStep1.TabIndex = 0;
            this.lblStep1.Text = "1. Source";
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.Location = new System.Drawing.Point(152, 38);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(100, 13);
            this.lblStep2.TabIndex = 0;
            this.lblStep2.Text = "2. Folders";
            // 
            // lblStep3
            // 
            this.lblStep3.AutoSize = true;
            this.lblStep3.Location = new System.Drawing.Point(292, 38);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(100, 13);
            this.lblStep3.TabIndex = 0;
            this.lblStep3.Text = "3. Destination";
            // 
            // lblStep4
            // 
            this.lblStep4.AutoSize = true;
            this.lblStep4.Location = new System.Drawing.Point(432, 38);
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Size = new System.Drawing.Size(100, 13);
            this.lblStep4.TabIndex = 0;
            this.lblStep4.Text = "4. Migration";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.progressBar);
            this.pnlFooter.Controls.Add(this.btnConvert);
            this.pnlFooter.Controls.Add(this.btnStop);
            this.pnlFooter.Controls.Add(this.btnBack);
            this.pnlFooter.Controls.Add(this.btnNext);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.pictureBoxLogo);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(3, 487);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(770, 45);
            this.pnlFooter.TabIndex = 0;
            // 
            // btnBack
            // 
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Location = new System.Drawing.Point(500, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnBack.Size = new System.Drawing.Size(80, 25);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Back";
            // 
            // btnNext
            // 
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Location = new System.Drawing.Point(590, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnContinue_Click);
            this.btnNext.Size = new System.Drawing.Size(80, 25);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next >";
            // 
            // btnCancel
            // 
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(680, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlSource
            // 
            this.pnlSource.Controls.Add(this.lblSource);
            this.pnlSource.Controls.Add(this.txtSource);
            this.pnlSource.Controls.Add(this.btnBrowseSource);
            this.pnlSource.Controls.Add(this.btnSelectFile);
            this.pnlSource.Controls.Add(this.rtbInfo);
            this.pnlSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSource.Location = new System.Drawing.Point(0, 0);
            this.pnlSource.Name = "pnlSource";
            this.pnlSource.Size = new System.Drawing.Size(770, 424);
            this.pnlSource.TabIndex = 0;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(12, 15);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(150, 13);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "Mail folder or message files:";
            // 
            // txtSource
            // 
            this.txtSource.Location = new System.Drawing.Point(15, 35);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(540, 20);
            this.txtSource.TabIndex = 0;
            // 
            // btnBrowseSource
            // 
            this.btnBrowseSource.UseVisualStyleBackColor = true;
            this.btnBrowseSource.Location = new System.Drawing.Point(565, 33);
            this.btnBrowseSource.Name = "btnBrowseSource";
            this.btnBrowseSource.Size = new System.Drawing.Size(90, 24);
            this.btnBrowseSource.TabIndex = 0;
            this.btnBrowseSource.Text = "Folder...";
            this.btnBrowseSource.Click += new System.EventHandler(this.btnSelectFolderFolder_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Location = new System.Drawing.Point(665, 33);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(90, 24);
            this.btnSelectFile.TabIndex = 0;
            this.btnSelectFile.Text = "Files...";
            this.btnSelectFile.Click += new System.EventHandler(this.btnSourcePath_Click);
            // 
            // rtbInfo
            // 
            this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfo.ReadOnly = true;
            this.rtbInfo.Location = new System.Drawing.Point(15, 75);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.Size = new System.Drawing.Size(740, 330);
            this.rtbInfo.TabIndex = 0;
            // 
            // lblFolders
            // 
            this.lblFolders.AutoSize = true;
            this.lblFolders.Location = new System.Drawing.Point(12, 10);
            this.lblFolders.Name = "lblFolders";
            this.lblFolders.Size = new System.Drawing.Size(150, 13);
            this.lblFolders.TabIndex = 0;
            this.lblFolders.Text = "Tick the folders to migrate:";
            // 
            // treeFolders
            // 
            this.treeFolders.CheckBoxes = true;
            this.treeFolders.ContextMenuStrip = this.cmsTree;
            this.treeFolders.ImageList = this.imageListTree;
            this.treeFolders.Location = new System.Drawing.Point(15, 30);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.Size = new System.Drawing.Size(740, 350);
            this.treeFolders.TabIndex = 0;
            this.treeFolders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeFolders_AfterCheck);
            this.treeFolders.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.Choose_Location_Folder_DrawNode);
            // 
            // chkSubFolders
            // 
            this.chkSubFolders.AutoSize = true;
            this.chkSubFolders.Checked = true;
            this.chkSubFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSubFolders.UseVisualStyleBackColor = true;
            this.chkSubFolders.Location = new System.Drawing.Point(15, 390);
            this.chkSubFolders.Name = "chkSubFolders";
            this.chkSubFolders.Size = new System.Drawing.Size(120, 17);
            this.chkSubFolders.TabIndex = 0;
            this.chkSubFolders.Text = "Include subfolders";
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(600, 391);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 13);
            this.lblCount.TabIndex = 0;
            this.lblCount.Text = "";
            // 
            // pnlDestination
            // 
            this.pnlDestination.Controls.Add(this.lblFormat);
            this.pnlDestination.Controls.Add(this.cmbFormat);
            this.pnlDestination.Controls.Add(this.lblDestination);
            this.pnlDestination.Controls.Add(this.txtDestination);
            this.pnlDestination.Controls.Add(this.btnBrowseDestination);
            this.pnlDestination.Controls.Add(this.btnOpenFolder);
            this.pnlDestination.Controls.Add(this.lblSplit);
            this.pnlDestination.Controls.Add(this.txtSplitSize);
            this.pnlDestination.Controls.Add(this.lblUserName);
            this.pnlDestination.Controls.Add(this.txtUserName);
            this.pnlDestination.Controls.Add(this.lblPassword);
            this.pnlDestination.Controls.Add(this.txtPassword);
            this.pnlDestination.Controls.Add(this.chkShowPassword);
            this.pnlDestination.Controls.Add(this.grpOptions);
            this.pnlDestination.Controls.Add(this.lblSourceMailReader);
            this.pnlDestination.Controls.Add(this.cboSourceMailReader);
            this.pnlDestination.Controls.Add(this.lblEwsAuthenticationMethod);
            this.pnlDestination.Controls.Add(this.cboEwsAuthenticationMethod);
            this.pnlDestination.Controls.Add(this.lblImapServer);
            this.pnlDestination.Controls.Add(this.txtImapServer);
            this.pnlDestination.Controls.Add(this.pnlContiner);
            this.pnlDestination.Controls.Add(this.labelBrowse);
            this.pnlDestination.Controls.Add(this.lstMailboxes);
            this.pnlDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDestination.Location = new System.Drawing.Point(0, 0);
            this.pnlDestination.Name = "pnlDestination";
            this.pnlDestination.Size = new System.Drawing.Size(770, 424);
            this.pnlDestination.TabIndex = 0;
            // 
            // pnlContiner
            // 
            this.pnlContiner.Controls.Add(this.lblImapPort);
            this.pnlContiner.Controls.Add(this.txtPort);
            this.pnlContiner.Controls.Add(this.btnStartToMigration);
            this.pnlContiner.Location = new System.Drawing.Point(390, 128);
            this.pnlContiner.Name = "pnlContiner";
            this.pnlContiner.Size = new System.Drawing.Size(365, 26);
            this.pnlContiner.TabIndex = 0;
            // 
            // lblImapPort
            // 
            this.lblImapPort.AutoSize = true;
            this.lblImapPort.Location = new System.Drawing.Point(0, 5);
            this.lblImapPort.Name = "lblImapPort";
            this.lblImapPort.Size = new System.Drawing.Size(70, 13);
            this.lblImapPort.TabIndex = 0;
            this.lblImapPort.Text = "Port:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(80, 2);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(60, 20);
            this.txtPort.TabIndex = 0;
            // 
            // btnStartToMigration
            // 
            this.btnStartToMigration.UseVisualStyleBackColor = true;
            this.btnStartToMigration.Location = new System.Drawing.Point(260, 0);
            this.btnStartToMigration.Name = "btnStartToMigration";
            this.btnStartToMigration.Size = new System.Drawing.Size(105, 24);
            this.btnStartToMigration.TabIndex = 0;
            this.btnStartToMigration.Text = "Start upload";
            this.btnStartToMigration.Click += new System.EventHandler(this.btnStartToMigration_Click);
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(12, 15);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(70, 13);
            this.lblFormat.TabIndex = 0;
            this.lblFormat.Text = "Save as:";
            // 
            // cmbFormat
            // 
            this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormat.Items.AddRange(new object[] {
            "0 PST",
            "1 MSG",
            "2 EML",
            "3 HTML",
            "4 MBOX",
            "5 PDF",
            "6 Printout (XPS)",
            "7 DOC (Office 365 and Google Workspace)",
            "8 DOC (O365 and Google)",
            "9 EML tar.gz",
            "10 Lotus Notes",
            "12 Thunderbird",
            "13 MBOX per message",
            "16 EML (numbered)",
            "19 OPIM text",
            "20 XLSX per message",
            "21 Gmail (IMAP)",
            "22 Exchange Server",
            "23 G Suite (IMAP)",
            "24 Office 365",
            "25 Exchange Server",
            "26 Exchange Server",
            "27 Google (IMAP)",
            "28 Microsoft 365 (IMAP)",
            "29 IBM Verse (IMAP)",
            "30 IMAP server"});
            this.cmbFormat.SelectedIndex = 0;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Location = new System.Drawing.Point(120, 12);
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.Size = new System.Drawing.Size(250, 21);
            this.cmbFormat.TabIndex = 0;
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(12, 45);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(70, 13);
            this.lblDestination.TabIndex = 0;
            this.lblDestination.Text = "Destination:";
            // 
            // txtDestination
            // 
            this.txtDestination.Location = new System.Drawing.Point(120, 42);
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.Size = new System.Drawing.Size(530, 20);
            this.txtDestination.TabIndex = 0;
            // 
            // btnBrowseDestination
            // 
            this.btnBrowseDestination.UseVisualStyleBackColor = true;
            this.btnBrowseDestination.Location = new System.Drawing.Point(660, 40);
            this.btnBrowseDestination.Name = "btnBrowseDestination";
            this.btnBrowseDestination.Click += new System.EventHandler(this.btnBrowseDestination_Click);
            this.btnBrowseDestination.Size = new System.Drawing.Size(90, 24);
            this.btnBrowseDestination.TabIndex = 0;
            this.btnBrowseDestination.Text = "Browse...";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 75);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(70, 13);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File name:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(120, 72);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(250, 20);
            this.txtFileName.TabIndex = 0;
            // 
            // lblNaming
            // 
            this.lblNaming.AutoSize = true;
            this.lblNaming.Location = new System.Drawing.Point(390, 75);
            this.lblNaming.Name = "lblNaming";
            this.lblNaming.Size = new System.Drawing.Size(70, 13);
            this.lblNaming.TabIndex = 0;
            this.lblNaming.Text = "Naming:";
            // 
            // cmbNaming
            // 
            this.cmbNaming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaming.FormattingEnabled = true;
            this.cmbNaming.Location = new System.Drawing.Point(470, 72);
            this.cmbNaming.Name = "cmbNaming";
            this.cmbNaming.Size = new System.Drawing.Size(180, 21);
            this.cmbNaming.TabIndex = 0;
            // 
            // lblSplit
            // 
            this.lblSplit.AutoSize = true;
            this.lblSplit.Location = new System.Drawing.Point(12, 105);
            this.lblSplit.Name = "lblSplit";
            this.lblSplit.Size = new System.Drawing.Size(90, 13);
            this.lblSplit.TabIndex = 0;
            this.lblSplit.Text = "Split size (GB):";
            // 
            // txtSplitSize
            // 
            this.txtSplitSize.Location = new System.Drawing.Point(120, 102);
            this.txtSplitSize.Name = "txtSplitSize";
            this.txtSplitSize.Size = new System.Drawing.Size(60, 20);
            this.txtSplitSize.TabIndex = 0;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 135);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(60, 13);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(120, 132);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(250, 20);
            this.txtUserName.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 165);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(60, 13);
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Location = new System.Drawing.Point(120, 162);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(250, 20);
            this.txtPassword.TabIndex = 0;
            // 
            // chkShowPassword
            // 
            this.chkShowPassword.AutoSize = true;
            this.chkShowPassword.UseVisualStyleBackColor = true;
            this.chkShowPassword.Location = new System.Drawing.Point(390, 164);
            this.chkShowPassword.Name = "chkShowPassword";
            this.chkShowPassword.CheckedChanged += new System.EventHandler(this.chkShowPassword_CheckedChanged);
            this.chkShowPassword.Size = new System.Drawing.Size(100, 17);
            this.chkShowPassword.TabIndex = 0;
            this.chkShowPassword.Text = "Show password";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkConvertContacts);
            this.grpOptions.Controls.Add(this.chkConvertCalendars);
            this.grpOptions.Controls.Add(this.chkConvertTasks);
            this.grpOptions.Controls.Add(this.checkBox_SplitPst);
            this.grpOptions.Controls.Add(this.chkPstPerFolder);
            this.grpOptions.Controls.Add(this.cbFilterFolders);
            this.grpOptions.Controls.Add(this.cbCreateRoot);
            this.grpOptions.Controls.Add(this.cbJustList);
            this.grpOptions.Controls.Add(this.cbRootFolder);
            this.grpOptions.Controls.Add(this.cbLocalizedFolders);
            this.grpOptions.Controls.Add(this.cbSpecifyUser);
            this.grpOptions.Controls.Add(this.checkBox_Chilkat_Imap);
            this.grpOptions.Controls.Add(this.checkBox_GF_LotusNotes);
            this.grpOptions.Controls.Add(this.checkBox_GF_Office365_Miscellaneous);
            this.grpOptions.Controls.Add(this.chkSaveBesideSource);
            this.grpOptions.Location = new System.Drawing.Point(15, 190);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(740, 225);
            this.grpOptions.TabIndex = 0;
            this.grpOptions.Text = "Options";
            // 
            // chkSaveAttachments
            // 
            this.chkSaveAttachments.AutoSize = true;
            this.chkSaveAttachments.UseVisualStyleBackColor = true;
            this.chkSaveAttachments.Location = new System.Drawing.Point(15, 20);
            this.chkSaveAttachments.Name = "chkSaveAttachments";
            this.chkSaveAttachments.Size = new System.Drawing.Size(200, 17);
            this.chkSaveAttachments.TabIndex = 0;
            this.chkSaveAttachments.Text = "Save attachments";
            // 
            // chkMaintainHierarchy
            // 
            this.chkMaintainHierarchy.AutoSize = true;
            this.chkMaintainHierarchy.UseVisualStyleBackColor = true;
            this.chkMaintainHierarchy.Location = new System.Drawing.Point(15, 42);
            this.chkMaintainHierarchy.Name = "chkMaintainHierarchy";
            this.chkMaintainHierarchy.Size = new System.Drawing.Size(200, 17);
            this.chkMaintainHierarchy.TabIndex = 0;
            this.chkMaintainHierarchy.Text = "Keep the folder hierarchy";
            // 
            // chkSkipEmptyFolders
            // 
            this.chkSkipEmptyFolders.AutoSize = true;
            this.chkSkipEmptyFolders.UseVisualStyleBackColor = true;
            this.chkSkipEmptyFolders.Location = new System.Drawing.Point(15, 64);
            this.chkSkipEmptyFolders.Name = "chkSkipEmptyFolders";
            this.chkSkipEmptyFolders.Size = new System.Drawing.Size(200, 17);
            this.chkSkipEmptyFolders.TabIndex = 0;
            this.chkSkipEmptyFolders.Text = "Skip empty folders";
            // 
            // chkRemoveDuplicates
            // 
            this.chkRemoveDuplicates.AutoSize = true;
            this.chkRemoveDuplicates.UseVisualStyleBackColor = true;
            this.chkRemoveDuplicates.Location = new System.Drawing.Point(15, 86);
            this.chkRemoveDuplicates.Name = "chkRemoveDuplicates";
            this.chkRemoveDuplicates.Size = new System.Drawing.Size(200, 17);
            this.chkRemoveDuplicates.TabIndex = 0;
            this.chkRemoveDuplicates.Text = "Remove duplicates";
            // 
            // chkConvertContacts
            // 
            this.chkConvertContacts.AutoSize = true;
            this.chkConvertContacts.UseVisualStyleBackColor = true;
            this.chkConvertContacts.Location = new System.Drawing.Point(15, 20);
            this.chkConvertContacts.Name = "chkConvertContacts";
            this.chkConvertContacts.Size = new System.Drawing.Size(200, 17);
            this.chkConvertContacts.TabIndex = 0;
            this.chkConvertContacts.Text = "Contacts";
            // 
            // chkConvertCalendars
            // 
            this.chkConvertCalendars.AutoSize = true;
            this.chkConvertCalendars.UseVisualStyleBackColor = true;
            this.chkConvertCalendars.Location = new System.Drawing.Point(15, 42);
            this.chkConvertCalendars.Name = "chkConvertCalendars";
            this.chkConvertCalendars.Size = new System.Drawing.Size(200, 17);
            this.chkConvertCalendars.TabIndex = 0;
            this.chkConvertCalendars.Text = "Calendars";
            // 
            // chkConvertTasks
            // 
            this.chkConvertTasks.AutoSize = true;
            this.chkConvertTasks.UseVisualStyleBackColor = true;
            this.chkConvertTasks.Location = new System.Drawing.Point(15, 64);
            this.chkConvertTasks.Name = "chkConvertTasks";
            this.chkConvertTasks.Size = new System.Drawing.Size(200, 17);
            this.chkConvertTasks.TabIndex = 0;
            this.chkConvertTasks.Text = "Tasks";
            // 
            // checkBox_SplitPst
            // 
            this.checkBox_SplitPst.AutoSize = true;
            this.checkBox_SplitPst.UseVisualStyleBackColor = true;
            this.checkBox_SplitPst.Location = new System.Drawing.Point(260, 20);
            this.checkBox_SplitPst.Name = "checkBox_SplitPst";
            this.checkBox_SplitPst.Size = new System.Drawing.Size(200, 17);
            this.checkBox_SplitPst.TabIndex = 0;
            this.checkBox_SplitPst.Text = "Split the PST by size";
            // 
            // chkPstPerFolder
            // 
            this.chkPstPerFolder.AutoSize = true;
            this.chkPstPerFolder.UseVisualStyleBackColor = true;
            this.chkPstPerFolder.Location = new System.Drawing.Point(260, 42);
            this.chkPstPerFolder.Name = "chkPstPerFolder";
            this.chkPstPerFolder.Size = new System.Drawing.Size(200, 17);
            this.chkPstPerFolder.TabIndex = 0;
            this.chkPstPerFolder.Text = "One PST per first-level folder";
            // 
            // cbFilterFolders
            // 
            this.cbFilterFolders.AutoSize = true;
            this.cbFilterFolders.UseVisualStyleBackColor = true;
            this.cbFilterFolders.Location = new System.Drawing.Point(260, 64);
            this.cbFilterFolders.Name = "cbFilterFolders";
            this.cbFilterFolders.Size = new System.Drawing.Size(200, 17);
            this.cbFilterFolders.TabIndex = 0;
            this.cbFilterFolders.Text = "Filter folders";
            // 
            // cbCreateRoot
            // 
            this.cbCreateRoot.AutoSize = true;
            this.cbCreateRoot.UseVisualStyleBackColor = true;
            this.cbCreateRoot.Location = new System.Drawing.Point(260, 86);
            this.cbCreateRoot.Name = "cbCreateRoot";
            this.cbCreateRoot.Size = new System.Drawing.Size(200, 17);
            this.cbCreateRoot.TabIndex = 0;
            this.cbCreateRoot.Text = "No top folder on the server";
            // 
            // cbJustList
            // 
            this.cbJustList.AutoSize = true;
            this.cbJustList.UseVisualStyleBackColor = true;
            this.cbJustList.Location = new System.Drawing.Point(260, 108);
            this.cbJustList.Name = "cbJustList";
            this.cbJustList.Size = new System.Drawing.Size(200, 17);
            this.cbJustList.TabIndex = 0;
            this.cbJustList.Text = "One destination folder";
            // 
            // cbRootFolder
            // 
            this.cbRootFolder.AutoSize = true;
            this.cbRootFolder.Checked = true;
            this.cbRootFolder.UseVisualStyleBackColor = true;
            this.cbRootFolder.Location = new System.Drawing.Point(260, 130);
            this.cbRootFolder.Name = "cbRootFolder";
            this.cbRootFolder.Size = new System.Drawing.Size(200, 17);
            this.cbRootFolder.TabIndex = 0;
            this.cbRootFolder.Text = "Use the root folder";
            // 
            // cbLocalizedFolders
            // 
            this.cbLocalizedFolders.AutoSize = true;
            this.cbLocalizedFolders.UseVisualStyleBackColor = true;
            this.cbLocalizedFolders.Location = new System.Drawing.Point(260, 152);
            this.cbLocalizedFolders.Name = "cbLocalizedFolders";
            this.cbLocalizedFolders.Size = new System.Drawing.Size(200, 17);
            this.cbLocalizedFolders.TabIndex = 0;
            this.cbLocalizedFolders.Text = "Localized folder names";
            // 
            // cbSpecifyUser
            // 
            this.cbSpecifyUser.AutoSize = true;
            this.cbSpecifyUser.UseVisualStyleBackColor = true;
            this.cbSpecifyUser.Location = new System.Drawing.Point(260, 174);
            this.cbSpecifyUser.Name = "cbSpecifyUser";
            this.cbSpecifyUser.Size = new System.Drawing.Size(200, 17);
            this.cbSpecifyUser.TabIndex = 0;
            this.cbSpecifyUser.Text = "Import into another user's mailbox";
            // 
            // checkBox_Chilkat_Imap
            // 
            this.checkBox_Chilkat_Imap.AutoSize = true;
            this.checkBox_Chilkat_Imap.UseVisualStyleBackColor = true;
            this.checkBox_Chilkat_Imap.Location = new System.Drawing.Point(505, 20);
            this.checkBox_Chilkat_Imap.Name = "checkBox_Chilkat_Imap";
            this.checkBox_Chilkat_Imap.Size = new System.Drawing.Size(200, 17);
            this.checkBox_Chilkat_Imap.TabIndex = 0;
            this.checkBox_Chilkat_Imap.Text = "Upload with Chilkat";
            // 
            // checkBox_GF_LotusNotes
            // 
            this.checkBox_GF_LotusNotes.AutoSize = true;
            this.checkBox_GF_LotusNotes.UseVisualStyleBackColor = true;
            this.checkBox_GF_LotusNotes.Location = new System.Drawing.Point(505, 42);
            this.checkBox_GF_LotusNotes.Name = "checkBox_GF_LotusNotes";
            this.checkBox_GF_LotusNotes.Size = new System.Drawing.Size(200, 17);
            this.checkBox_GF_LotusNotes.TabIndex = 0;
            this.checkBox_GF_LotusNotes.Text = "Lotus Notes folder names";
            // 
            // checkBox_GF_Office365_Miscellaneous
            // 
            this.checkBox_GF_Office365_Miscellaneous.AutoSize = true;
            this.checkBox_GF_Office365_Miscellaneous.UseVisualStyleBackColor = true;
            this.checkBox_GF_Office365_Miscellaneous.Location = new System.Drawing.Point(505, 64);
            this.checkBox_GF_Office365_Miscellaneous.Name = "checkBox_GF_Office365_Miscellaneous";
            this.checkBox_GF_Office365_Miscellaneous.Size = new System.Drawing.Size(200, 17);
            this.checkBox_GF_Office365_Miscellaneous.TabIndex = 0;
            this.checkBox_GF_Office365_Miscellaneous.Text = "Office 365 folder names";
            // 
            // chkSaveBesideSource
            // 
            this.chkSaveBesideSource.AutoSize = true;
            this.chkSaveBesideSource.UseVisualStyleBackColor = true;
            this.chkSaveBesideSource.Location = new System.Drawing.Point(505, 86);
            this.chkSaveBesideSource.Name = "chkSaveBesideSource";
            this.chkSaveBesideSource.Size = new System.Drawing.Size(200, 17);
            this.chkSaveBesideSource.TabIndex = 0;
            this.chkSaveBesideSource.Text = "Save beside the source";
            this.chkSaveBesideSource.Click += new System.EventHandler(this.optSourceOption_Click);
            // 
            // lblEncoding
            // 
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(12, 190);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(60, 13);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "Encoding:";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(257, 190);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(60, 13);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Language:";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(335, 187);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(150, 21);
            this.cmbLanguage.TabIndex = 0;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Controls.Add(this.lblFileProgress);
            this.pnlProgress.Controls.Add(this.progressBarFile);
            this.pnlProgress.Controls.Add(this.lblStatus);
            this.pnlProgress.Controls.Add(this.lblProcess);
            this.pnlProgress.Controls.Add(this.lblProcessWait);
            this.pnlProgress.Controls.Add(this.txtStatus);
            this.pnlProgress.Controls.Add(this.buttonPause);
            this.pnlProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgress.Location = new System.Drawing.Point(0, 0);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(770, 424);
            this.pnlProgress.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 15);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(60, 13);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "Folders:";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 11);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 23);
            this.progressBar.TabIndex = 0;
            // 
            // lblFileProgress
            // 
            this.lblFileProgress.AutoSize = true;
            this.lblFileProgress.Location = new System.Drawing.Point(12, 70);
            this.lblFileProgress.Name = "lblFileProgress";
            this.lblFileProgress.Size = new System.Drawing.Size(60, 13);
            this.lblFileProgress.TabIndex = 0;
            this.lblFileProgress.Text = "Messages:";
            // 
            // progressBarFile
            // 
            this.progressBarFile.Location = new System.Drawing.Point(15, 90);
            this.progressBarFile.Name = "progressBarFile";
            this.progressBarFile.Size = new System.Drawing.Size(740, 23);
            this.progressBarFile.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 125);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "";
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(12, 150);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(0, 13);
            this.lblProcess.TabIndex = 0;
            this.lblProcess.Text = "";
            // 
            // lblProcessWait
            // 
            this.lblProcessWait.AutoSize = true;
            this.lblProcessWait.Location = new System.Drawing.Point(12, 175);
            this.lblProcessWait.Name = "lblProcessWait";
            this.lblProcessWait.Size = new System.Drawing.Size(0, 13);
            this.lblProcessWait.TabIndex = 0;
            this.lblProcessWait.Text = "";
            // 
            // btnConvert
            // 
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Location = new System.Drawing.Point(280, 10);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Click += new System.EventHandler(this.buttonStartConvert_Click);
            this.btnConvert.Size = new System.Drawing.Size(100, 25);
            this.btnConvert.TabIndex = 0;
            this.btnConvert.Text = "Start";
            // 
            // btnStop
            // 
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Location = new System.Drawing.Point(390, 10);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(100, 25);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Location = new System.Drawing.Point(640, 70);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            this.btnOpenFolder.Size = new System.Drawing.Size(110, 24);
            this.btnOpenFolder.TabIndex = 0;
            this.btnOpenFolder.Text = "Open output folder";
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.pnlFilters);
            this.tabFilters.Controls.Add(this.chkUseFilters);
            this.tabFilters.Padding = new System.Windows.Forms.Padding(3);
            this.tabFilters.UseVisualStyleBackColor = true;
            this.tabFilters.Location = new System.Drawing.Point(4, 22);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Size = new System.Drawing.Size(776, 535);
            this.tabFilters.TabIndex = 0;
            this.tabFilters.Text = "Filters";
            // 
            // chkUseFilters
            // 
            this.chkUseFilters.AutoSize = true;
            this.chkUseFilters.UseVisualStyleBackColor = true;
            this.chkUseFilters.Location = new System.Drawing.Point(15, 12);
            this.chkUseFilters.Name = "chkUseFilters";
            this.chkUseFilters.Size = new System.Drawing.Size(90, 17);
            this.chkUseFilters.TabIndex = 0;
            this.chkUseFilters.Text = "Use filters";
            // 
            // pnlFilters
            // 
            this.pnlFilters.Controls.Add(this.chkFilterFrom);
            this.pnlFilters.Controls.Add(this.txtFrom);
            this.pnlFilters.Controls.Add(this.chkFilterTo);
            this.pnlFilters.Controls.Add(this.lblTo);
            this.pnlFilters.Controls.Add(this.txtTo);
            this.pnlFilters.Controls.Add(this.chkFilterSubject);
            this.pnlFilters.Controls.Add(this.lblSubject);
            this.pnlFilters.Controls.Add(this.txtSubject);
            this.pnlFilters.Controls.Add(this.chkFilterBody);
            this.pnlFilters.Controls.Add(this.txtBody);
            this.pnlFilters.Controls.Add(this.chkExcludeFolders);
            this.pnlFilters.Controls.Add(this.lblExcludeFolders);
            this.pnlFilters.Controls.Add(this.txtExcludeFolders);
            this.pnlFilters.Controls.Add(this.btnBrowseExclude);
            this.pnlFilters.Controls.Add(this.chkDateFilter);
            this.pnlFilters.Controls.Add(this.dtpStartDate);
            this.pnlFilters.Controls.Add(this.dtpEndDate);
            this.pnlFilters.Controls.Add(this.btnApplyFilters);
            this.pnlFilters.Controls.Add(this.btnResetFilters);
            this.pnlFilters.Controls.Add(this.grpFilterFile);
            this.pnlFilters.Location = new System.Drawing.Point(10, 40);
            this.pnlFilters.Name = "pnlFilters";
            this.pnlFilters.Size = new System.Drawing.Size(755, 480);
            this.pnlFilters.TabIndex = 0;
            // 
            // chkFilterFrom
            // 
            this.chkFilterFrom.AutoSize = true;
            this.chkFilterFrom.UseVisualStyleBackColor = true;
            this.chkFilterFrom.Location = new System.Drawing.Point(10, 15);
            this.chkFilterFrom.Name = "chkFilterFrom";
            this.chkFilterFrom.Size = new System.Drawing.Size(110, 17);
            this.chkFilterFrom.TabIndex = 0;
            this.chkFilterFrom.Text = "From:";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(130, 13);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(400, 20);
            this.txtFrom.TabIndex = 0;
            // 
            // chkFilterTo
            // 
            this.chkFilterTo.AutoSize = true;
            this.chkFilterTo.UseVisualStyleBackColor = true;
            this.chkFilterTo.Location = new System.Drawing.Point(10, 45);
            this.chkFilterTo.Name = "chkFilterTo";
            this.chkFilterTo.Size = new System.Drawing.Size(110, 17);
            this.chkFilterTo.TabIndex = 0;
            this.chkFilterTo.Text = "To:";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(540, 47);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(0, 13);
            this.lblTo.TabIndex = 0;
            this.lblTo.Text = "";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(130, 43);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(400, 20);
            this.txtTo.TabIndex = 0;
            // 
            // chkFilterSubject
            // 
            this.chkFilterSubject.AutoSize = true;
            this.chkFilterSubject.UseVisualStyleBackColor = true;
            this.chkFilterSubject.Location = new System.Drawing.Point(10, 75);
            this.chkFilterSubject.Name = "chkFilterSubject";
            this.chkFilterSubject.Size = new System.Drawing.Size(110, 17);
            this.chkFilterSubject.TabIndex = 0;
            this.chkFilterSubject.Text = "Subject:";
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(540, 77);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(0, 13);
            this.lblSubject.TabIndex = 0;
            this.lblSubject.Text = "";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(130, 73);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(400, 20);
            this.txtSubject.TabIndex = 0;
            // 
            // chkFilterBody
            // 
            this.chkFilterBody.AutoSize = true;
            this.chkFilterBody.UseVisualStyleBackColor = true;
            this.chkFilterBody.Location = new System.Drawing.Point(10, 105);
            this.chkFilterBody.Name = "chkFilterBody";
            this.chkFilterBody.Size = new System.Drawing.Size(110, 17);
            this.chkFilterBody.TabIndex = 0;
            this.chkFilterBody.Text = "Body:";
            // 
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(130, 103);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(400, 20);
            this.txtBody.TabIndex = 0;
            // 
            // chkExcludeFolders
            // 
            this.chkExcludeFolders.AutoSize = true;
            this.chkExcludeFolders.UseVisualStyleBackColor = true;
            this.chkExcludeFolders.Location = new System.Drawing.Point(10, 135);
            this.chkExcludeFolders.Name = "chkExcludeFolders";
            this.chkExcludeFolders.Size = new System.Drawing.Size(110, 17);
            this.chkExcludeFolders.TabIndex = 0;
            this.chkExcludeFolders.Text = "Exclude folders:";
            // 
            // lblExcludeFolders
            // 
            this.lblExcludeFolders.AutoSize = true;
            this.lblExcludeFolders.Location = new System.Drawing.Point(540, 137);
            this.lblExcludeFolders.Name = "lblExcludeFolders";
            this.lblExcludeFolders.Size = new System.Drawing.Size(0, 13);
            this.lblExcludeFolders.TabIndex = 0;
            this.lblExcludeFolders.Text = "";
            // 
            // txtExcludeFolders
            // 
            this.txtExcludeFolders.Location = new System.Drawing.Point(130, 133);
            this.txtExcludeFolders.Name = "txtExcludeFolders";
            this.txtExcludeFolders.Size = new System.Drawing.Size(400, 20);
            this.txtExcludeFolders.TabIndex = 0;
            // 
            // chkAttachmentFilter
            // 
            this.chkAttachmentFilter.AutoSize = true;
            this.chkAttachmentFilter.UseVisualStyleBackColor = true;
            this.chkAttachmentFilter.Location = new System.Drawing.Point(10, 165);
            this.chkAttachmentFilter.Name = "chkAttachmentFilter";
            this.chkAttachmentFilter.Size = new System.Drawing.Size(110, 17);
            this.chkAttachmentFilter.TabIndex = 0;
            this.chkAttachmentFilter.Text = "Attachments:";
            // 
            // lblAttachmentFilter
            // 
            this.lblAttachmentFilter.AutoSize = true;
            this.lblAttachmentFilter.Location = new System.Drawing.Point(540, 167);
            this.lblAttachmentFilter.Name = "lblAttachmentFilter";
            this.lblAttachmentFilter.Size = new System.Drawing.Size(0, 13);
            this.lblAttachmentFilter.TabIndex = 0;
            this.lblAttachmentFilter.Text = "";
            // 
            // txtAttachmentFilter
            // 
            this.txtAttachmentFilter.Location = new System.Drawing.Point(130, 163);
            this.txtAttachmentFilter.Name = "txtAttachmentFilter";
            this.txtAttachmentFilter.Size = new System.Drawing.Size(400, 20);
            this.txtAttachmentFilter.TabIndex = 0;
            // 
            // btnBrowseExclude
            // 
            this.btnBrowseExclude.UseVisualStyleBackColor = true;
            this.btnBrowseExclude.Location = new System.Drawing.Point(640, 133);
            this.btnBrowseExclude.Name = "btnBrowseExclude";
            this.btnBrowseExclude.Click += new System.EventHandler(this.btnBrowseExclude_Click);
            this.btnBrowseExclude.Size = new System.Drawing.Size(90, 24);
            this.btnBrowseExclude.TabIndex = 0;
            this.btnBrowseExclude.Text = "Browse...";
            // 
            // chkFilterCc
            // 
            this.chkFilterCc.AutoSize = true;
            this.chkFilterCc.UseVisualStyleBackColor = true;
            this.chkFilterCc.Location = new System.Drawing.Point(130, 200);
            this.chkFilterCc.Name = "chkFilterCc";
            this.chkFilterCc.Size = new System.Drawing.Size(40, 17);
            this.chkFilterCc.TabIndex = 0;
            this.chkFilterCc.Text = "Cc";
            // 
            // chkFilterBcc
            // 
            this.chkFilterBcc.AutoSize = true;
            this.chkFilterBcc.UseVisualStyleBackColor = true;
            this.chkFilterBcc.Location = new System.Drawing.Point(190, 200);
            this.chkFilterBcc.Name = "chkFilterBcc";
            this.chkFilterBcc.Size = new System.Drawing.Size(45, 17);
            this.chkFilterBcc.TabIndex = 0;
            this.chkFilterBcc.Text = "Bcc";
            // 
            // chkDateFilter
            // 
            this.chkDateFilter.AutoSize = true;
            this.chkDateFilter.UseVisualStyleBackColor = true;
            this.chkDateFilter.Location = new System.Drawing.Point(10, 235);
            this.chkDateFilter.Name = "chkDateFilter";
            this.chkDateFilter.Size = new System.Drawing.Size(60, 17);
            this.chkDateFilter.TabIndex = 0;
            this.chkDateFilter.Text = "Date:";
            // 
            // chkStartDate
            // 
            this.chkStartDate.AutoSize = true;
            this.chkStartDate.UseVisualStyleBackColor = true;
            this.chkStartDate.Location = new System.Drawing.Point(130, 235);
            this.chkStartDate.Name = "chkStartDate";
            this.chkStartDate.Size = new System.Drawing.Size(50, 17);
            this.chkStartDate.TabIndex = 0;
            this.chkStartDate.Text = "From";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(190, 233);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(200, 20);
            this.dtpStartDate.TabIndex = 0;
            // 
            // chkEndDate
            // 
            this.chkEndDate.AutoSize = true;
            this.chkEndDate.UseVisualStyleBackColor = true;
            this.chkEndDate.Location = new System.Drawing.Point(410, 235);
            this.chkEndDate.Name = "chkEndDate";
            this.chkEndDate.Size = new System.Drawing.Size(40, 17);
            this.chkEndDate.TabIndex = 0;
            this.chkEndDate.Text = "To";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(460, 233);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(200, 20);
            this.dtpEndDate.TabIndex = 0;
            // 
            // btnApplyFilters
            // 
            this.btnApplyFilters.UseVisualStyleBackColor = true;
            this.btnApplyFilters.Location = new System.Drawing.Point(10, 275);
            this.btnApplyFilters.Name = "btnApplyFilters";
            this.btnApplyFilters.Click += new System.EventHandler(this.btnApplyFilters_Click);
            this.btnApplyFilters.Size = new System.Drawing.Size(100, 25);
            this.btnApplyFilters.TabIndex = 0;
            this.btnApplyFilters.Text = "Apply";
            // 
            // btnResetFilters
            // 
            this.btnResetFilters.UseVisualStyleBackColor = true;
            this.btnResetFilters.Location = new System.Drawing.Point(120, 275);
            this.btnResetFilters.Name = "btnResetFilters";
            this.btnResetFilters.Click += new System.EventHandler(this.btnResetFilters_Click);
            this.btnResetFilters.Size = new System.Drawing.Size(100, 25);
            this.btnResetFilters.TabIndex = 0;
            this.btnResetFilters.Text = "Reset";
            // 
            // tabOnline
            // 
            this.tabOnline.Controls.Add(this.lblOWAfromMailAddress);
            this.tabOnline.Controls.Add(this.txtBox_OWAfromMailAddress);
            this.tabOnline.Controls.Add(this.lblOffice365IMAPAddress);
            this.tabOnline.Controls.Add(this.txt_Office3652_IMAP_Address);
            this.tabOnline.Controls.Add(this.lblOffice365Port);
            this.tabOnline.Controls.Add(this.txt_Office3652_Port);
            this.tabOnline.Controls.Add(this.lblOffVersion1);
            this.tabOnline.Controls.Add(this.txtOffVersion1);
            this.tabOnline.Controls.Add(this.lblOffVersion2);
            this.tabOnline.Controls.Add(this.txtOffVersion2);
            this.tabOnline.Controls.Add(this.lblCopyEmlFilePath1);
            this.tabOnline.Controls.Add(this.txtCopyEmlFilePath1);
            this.tabOnline.Controls.Add(this.chkBoxDestImapDirectory);
            this.tabOnline.Controls.Add(this.chkBoxDestImapServer);
            this.tabOnline.Controls.Add(this.chkBoxDestImapLogin);
            this.tabOnline.Controls.Add(this.chkBoxDestImapPasswd);
            this.tabOnline.Controls.Add(this.chkBoxDestPop3Directory);
            this.tabOnline.Controls.Add(this.txtDestPop3);
            this.tabOnline.Controls.Add(this.chkBoxDestOutlookXp);
            this.tabOnline.Controls.Add(this.txtDstMapiProfile);
            this.tabOnline.Controls.Add(this.chkBoxDestLocalFileSystem);
            this.tabOnline.Controls.Add(this.txtEvoDestinationDir);
            this.tabOnline.Controls.Add(this.lbl365DirectoryBrowse);
            this.tabOnline.Controls.Add(this.txt365DirectoryBrowse);
            this.tabOnline.Controls.Add(this.me365DirectoryBrowseControl);
            this.tabOnline.Padding = new System.Windows.Forms.Padding(3);
            this.tabOnline.UseVisualStyleBackColor = true;
            this.tabOnline.Location = new System.Drawing.Point(4, 22);
            this.tabOnline.Name = "tabOnline";
            this.tabOnline.Size = new System.Drawing.Size(776, 535);
            this.tabOnline.TabIndex = 0;
            this.tabOnline.Text = "Online";
            // 
            // lblOWAfromMailAddress
            // 
            this.lblOWAfromMailAddress.AutoSize = true;
            this.lblOWAfromMailAddress.Location = new System.Drawing.Point(12, 18);
            this.lblOWAfromMailAddress.Name = "lblOWAfromMailAddress";
            this.lblOWAfromMailAddress.Size = new System.Drawing.Size(100, 13);
            this.lblOWAfromMailAddress.TabIndex = 0;
            this.lblOWAfromMailAddress.Text = "Mailbox address:";
            // 
            // txtBox_OWAfromMailAddress
            // 
            this.txtBox_OWAfromMailAddress.Location = new System.Drawing.Point(130, 15);
            this.txtBox_OWAfromMailAddress.Name = "txtBox_OWAfromMailAddress";
            this.txtBox_OWAfromMailAddress.Size = new System.Drawing.Size(300, 20);
            this.txtBox_OWAfromMailAddress.TabIndex = 0;
            // 
            // lblOffice365IMAPAddress
            // 
            this.lblOffice365IMAPAddress.AutoSize = true;
            this.lblOffice365IMAPAddress.Location = new System.Drawing.Point(12, 48);
            this.lblOffice365IMAPAddress.Name = "lblOffice365IMAPAddress";
            this.lblOffice365IMAPAddress.Size = new System.Drawing.Size(100, 13);
            this.lblOffice365IMAPAddress.TabIndex = 0;
            this.lblOffice365IMAPAddress.Text = "Server:";
            // 
            // txt_Office3652_IMAP_Address
            // 
            this.txt_Office3652_IMAP_Address.Location = new System.Drawing.Point(130, 45);
            this.txt_Office3652_IMAP_Address.Name = "txt_Office3652_IMAP_Address";
            this.txt_Office3652_IMAP_Address.Size = new System.Drawing.Size(300, 20);
            this.txt_Office3652_IMAP_Address.TabIndex = 0;
            // 
            // lblOffice365Port
            // 
            this.lblOffice365Port.AutoSize = true;
            this.lblOffice365Port.Location = new System.Drawing.Point(12, 78);
            this.lblOffice365Port.Name = "lblOffice365Port";
            this.lblOffice365Port.Size = new System.Drawing.Size(100, 13);
            this.lblOffice365Port.TabIndex = 0;
            this.lblOffice365Port.Text = "Port:";
            // 
            // txt_Office3652_Port
            // 
            this.txt_Office3652_Port.Location = new System.Drawing.Point(130, 75);
            this.txt_Office3652_Port.Name = "txt_Office3652_Port";
            this.txt_Office3652_Port.Size = new System.Drawing.Size(300, 20);
            this.txt_Office3652_Port.TabIndex = 0;
            // 
            // lblOffVersion1
            // 
            this.lblOffVersion1.AutoSize = true;
            this.lblOffVersion1.Location = new System.Drawing.Point(12, 108);
            this.lblOffVersion1.Name = "lblOffVersion1";
            this.lblOffVersion1.Size = new System.Drawing.Size(100, 13);
            this.lblOffVersion1.TabIndex = 0;
            this.lblOffVersion1.Text = "Exchange version:";
            // 
            // txtOffVersion1
            // 
            this.txtOffVersion1.Location = new System.Drawing.Point(130, 105);
            this.txtOffVersion1.Name = "txtOffVersion1";
            this.txtOffVersion1.Size = new System.Drawing.Size(300, 20);
            this.txtOffVersion1.TabIndex = 0;
            // 
            // lblOffVersion2
            // 
            this.lblOffVersion2.AutoSize = true;
            this.lblOffVersion2.Location = new System.Drawing.Point(12, 138);
            this.lblOffVersion2.Name = "lblOffVersion2";
            this.lblOffVersion2.Size = new System.Drawing.Size(100, 13);
            this.lblOffVersion2.TabIndex = 0;
            this.lblOffVersion2.Text = "Exchange build:";
            // 
            // txtOffVersion2
            // 
            this.txtOffVersion2.Location = new System.Drawing.Point(130, 135);
            this.txtOffVersion2.Name = "txtOffVersion2";
            this.txtOffVersion2.Size = new System.Drawing.Size(300, 20);
            this.txtOffVersion2.TabIndex = 0;
            // 
            // lblCopyEmlFilePath1
            // 
            this.lblCopyEmlFilePath1.AutoSize = true;
            this.lblCopyEmlFilePath1.Location = new System.Drawing.Point(12, 168);
            this.lblCopyEmlFilePath1.Name = "lblCopyEmlFilePath1";
            this.lblCopyEmlFilePath1.Size = new System.Drawing.Size(100, 13);
            this.lblCopyEmlFilePath1.TabIndex = 0;
            this.lblCopyEmlFilePath1.Text = "Copy EML files to:";
            // 
            // txtCopyEmlFilePath1
            // 
            this.txtCopyEmlFilePath1.Location = new System.Drawing.Point(130, 165);
            this.txtCopyEmlFilePath1.Name = "txtCopyEmlFilePath1";
            this.txtCopyEmlFilePath1.Size = new System.Drawing.Size(300, 20);
            this.txtCopyEmlFilePath1.TabIndex = 0;
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.pnlLog);
            this.tabLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabLog.UseVisualStyleBackColor = true;
            this.tabLog.Location = new System.Drawing.Point(4, 22);
            this.tabLog.Name = "tabLog";
            this.tabLog.Size = new System.Drawing.Size(776, 535);
            this.tabLog.TabIndex = 0;
            this.tabLog.Text = "Log";
            // 
            // pnlLog
            // 
            this.pnlLog.Controls.Add(this.grpLog);
            this.pnlLog.Controls.Add(this.pnlLogButtons);
            this.pnlLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLog.Location = new System.Drawing.Point(3, 3);
            this.pnlLog.Name = "pnlLog";
            this.pnlLog.Size = new System.Drawing.Size(770, 529);
            this.pnlLog.TabIndex = 0;
            // 
            // grpLog
            // 
            this.grpLog.Controls.Add(this.dgvLog);
            this.grpLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLog.Location = new System.Drawing.Point(0, 0);
            this.grpLog.Name = "grpLog";
            this.grpLog.Size = new System.Drawing.Size(770, 489);
            this.grpLog.TabIndex = 0;
            this.grpLog.Text = "Messages";
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLog.ContextMenuStrip = this.cmsLog;
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.ReadOnly = true;
            this.dgvLog.Location = new System.Drawing.Point(3, 16);
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.Size = new System.Drawing.Size(764, 470);
            this.dgvLog.TabIndex = 0;
            // 
            // colFileName
            // 
            this.colFileName.HeaderText = "File";
            this.colFileName.Name = "colFileName";
            this.colFileName.Width = 420;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 200;
            // 
            // colAction
            // 
            this.colAction.HeaderText = "";
            this.colAction.Name = "colAction";
            this.colAction.Text = "Open";
            this.colAction.UseColumnTextForButtonValue = true;
            // 
            // pnlLogButtons
            // 
            this.pnlLogButtons.Controls.Add(this.btnSaveLog);
            this.pnlLogButtons.Controls.Add(this.btnClearLog);
            this.pnlLogButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLogButtons.Location = new System.Drawing.Point(0, 489);
            this.pnlLogButtons.Name = "pnlLogButtons";
            this.pnlLogButtons.Size = new System.Drawing.Size(770, 40);
            this.pnlLogButtons.TabIndex = 0;
            // 
            // btnSaveLog
            // 
            this.btnSaveLog.UseVisualStyleBackColor = true;
            this.btnSaveLog.Location = new System.Drawing.Point(560, 8);
            this.btnSaveLog.Name = "btnSaveLog";
            this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
            this.btnSaveLog.Size = new System.Drawing.Size(95, 25);
            this.btnSaveLog.TabIndex = 0;
            this.btnSaveLog.Text = "Save log...";
            // 
            // btnClearLog
            // 
            this.btnClearLog.UseVisualStyleBackColor = true;
            this.btnClearLog.Location = new System.Drawing.Point(665, 8);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            this.btnClearLog.Size = new System.Drawing.Size(95, 25);
            this.btnClearLog.TabIndex = 0;
            this.btnClearLog.Text = "Clear";
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.lblAbout1);
            this.tabAbout.Controls.Add(this.lblAbout2);
            this.tabAbout.Controls.Add(this.lblAbout3);
            this.tabAbout.Controls.Add(this.lblAbout4);
            this.tabAbout.Controls.Add(this.lblAbout5);
            this.tabAbout.Controls.Add(this.lblAbout6);
            this.tabAbout.Controls.Add(this.lnkWebsite);
            this.tabAbout.Controls.Add(this.lnkSupport);
            this.tabAbout.Controls.Add(this.lnkHelp);
            this.tabAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tabAbout.UseVisualStyleBackColor = true;
            this.tabAbout.Location = new System.Drawing.Point(4, 22);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Size = new System.Drawing.Size(776, 535);
            this.tabAbout.TabIndex = 0;
            this.tabAbout.Text = "About";
            // 
            // lblAbout1
            // 
            this.lblAbout1.AutoSize = true;
            this.lblAbout1.Location = new System.Drawing.Point(20, 20);
            this.lblAbout1.Name = "lblAbout1";
            this.lblAbout1.Size = new System.Drawing.Size(200, 13);
            this.lblAbout1.TabIndex = 0;
            this.lblAbout1.Text = "MaildirMigrator";
            // 
            // lblAbout2
            // 
            this.lblAbout2.AutoSize = true;
            this.lblAbout2.Location = new System.Drawing.Point(20, 45);
            this.lblAbout2.Name = "lblAbout2";
            this.lblAbout2.Size = new System.Drawing.Size(200, 13);
            this.lblAbout2.TabIndex = 0;
            this.lblAbout2.Text = "Converts Maildir and EML mail folders.";
            // 
            // lblAbout3
            // 
            this.lblAbout3.AutoSize = true;
            this.lblAbout3.Location = new System.Drawing.Point(20, 70);
            this.lblAbout3.Name = "lblAbout3";
            this.lblAbout3.Size = new System.Drawing.Size(200, 13);
            this.lblAbout3.TabIndex = 0;
            this.lblAbout3.Text = "Website:";
            // 
            // lblAbout4
            // 
            this.lblAbout4.AutoSize = true;
            this.lblAbout4.Location = new System.Drawing.Point(20, 95);
            this.lblAbout4.Name = "lblAbout4";
            this.lblAbout4.Size = new System.Drawing.Size(200, 13);
            this.lblAbout4.TabIndex = 0;
            this.lblAbout4.Text = "Support:";
            // 
            // lblAbout5
            // 
            this.lblAbout5.AutoSize = true;
            this.lblAbout5.Location = new System.Drawing.Point(20, 120);
            this.lblAbout5.Name = "lblAbout5";
            this.lblAbout5.Size = new System.Drawing.Size(200, 13);
            this.lblAbout5.TabIndex = 0;
            this.lblAbout5.Text = "Help:";
            // 
            // lblAbout6
            // 
            this.lblAbout6.AutoSize = true;
            this.lblAbout6.Location = new System.Drawing.Point(20, 145);
            this.lblAbout6.Name = "lblAbout6";
            this.lblAbout6.Size = new System.Drawing.Size(200, 13);
            this.lblAbout6.TabIndex = 0;
            this.lblAbout6.Text = "";
            // 
            // lnkWebsite
            // 
            this.lnkWebsite.AutoSize = true;
            this.lnkWebsite.Location = new System.Drawing.Point(120, 70);
            this.lnkWebsite.Name = "lnkWebsite";
            this.lnkWebsite.Size = new System.Drawing.Size(120, 13);
            this.lnkWebsite.TabIndex = 0;
            this.lnkWebsite.Text = "Website";
            this.lnkWebsite.Click += new System.EventHandler(this.lnkWebsite_Click);
            // 
            // lnkSupport
            // 
            this.lnkSupport.AutoSize = true;
            this.lnkSupport.Location = new System.Drawing.Point(120, 95);
            this.lnkSupport.Name = "lnkSupport";
            this.lnkSupport.Size = new System.Drawing.Size(120, 13);
            this.lnkSupport.TabIndex = 0;
            this.lnkSupport.Text = "Support";
            // 
            // lnkHelp
            // 
            this.lnkHelp.AutoSize = true;
            this.lnkHelp.Location = new System.Drawing.Point(120, 120);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Size = new System.Drawing.Size(120, 13);
            this.lnkHelp.TabIndex = 0;
            this.lnkHelp.Text = "Help";
            this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageListTree
            // 
            this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmsTree
            // 
            this.cmsTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectAll,
            this.toolStripSeparator1,
            this.mnuUnselectAll,
            this.toolStripSeparator2,
            this.mnuExpandAll,
            this.mnuCollapseAll,
            this.toolStripSeparator3,
            this.mnuSelectFolder,
            this.mnuUnselectFolder});
            this.cmsTree.Name = "cmsTree";
            this.cmsTree.Size = new System.Drawing.Size(160, 154);
            // 
            // mnuSelectAll
            // 
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
            this.mnuSelectAll.Size = new System.Drawing.Size(159, 22);
            this.mnuSelectAll.Text = "Select all";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
            // 
            // mnuUnselectAll
            // 
            this.mnuUnselectAll.Name = "mnuUnselectAll";
            this.mnuUnselectAll.Click += new System.EventHandler(this.mnuUnselectAll_Click);
            this.mnuUnselectAll.Size = new System.Drawing.Size(159, 22);
            this.mnuUnselectAll.Text = "Unselect all";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(156, 6);
            // 
            // mnuExpandAll
            // 
            this.mnuExpandAll.Name = "mnuExpandAll";
            this.mnuExpandAll.Click += new System.EventHandler(this.mnuExpandAll_Click);
            this.mnuExpandAll.Size = new System.Drawing.Size(159, 22);
            this.mnuExpandAll.Text = "Expand all";
            // 
            // mnuCollapseAll
            // 
            this.mnuCollapseAll.Name = "mnuCollapseAll";
            this.mnuCollapseAll.Click += new System.EventHandler(this.mnuCollapseAll_Click);
            this.mnuCollapseAll.Size = new System.Drawing.Size(159, 22);
            this.mnuCollapseAll.Text = "Collapse all";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(156, 6);
            // 
            // mnuSelectFolder
            // 
            this.mnuSelectFolder.Name = "mnuSelectFolder";
            this.mnuSelectFolder.Click += new System.EventHandler(this.mnuSelectFolder_Click);
            this.mnuSelectFolder.Size = new System.Drawing.Size(159, 22);
            this.mnuSelectFolder.Text = "Select folder";
            // 
            // mnuUnselectFolder
            // 
            this.mnuUnselectFolder.Name = "mnuUnselectFolder";
            this.mnuUnselectFolder.Click += new System.EventHandler(this.mnuUnselectFolder_Click);
            this.mnuUnselectFolder.Size = new System.Drawing.Size(159, 22);
            this.mnuUnselectFolder.Text = "Unselect folder";
            // 
            // cmsLog
            // 
            this.cmsLog.Name = "cmsLog";
            this.cmsLog.Size = new System.Drawing.Size(61, 4);
            // 
            // folderBrowserDialog
            // 
            // 
            // saveFileDialog
            // 
            // 
            // openFileDialog
            // 
            // 
            // openFileDialogSource
            // 
            this.openFileDialogSource.Multiselect = true;
            // 
            // openFileDialogFilter
            // 
            // 
            // saveFileDialogLog
            // 
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workAuxThread_DoWork);
            // 
            // backgroundWorkerLoad
            // 
            this.backgroundWorkerLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.TreeWorkerDoWork);
            // 
            // lblSourceMailReader
            // 
            this.lblSourceMailReader.AutoSize = true;
            this.lblSourceMailReader.Location = new System.Drawing.Point(390, 15);
            this.lblSourceMailReader.Name = "lblSourceMailReader";
            this.lblSourceMailReader.Text = "Mail program:";
            // 
            // cboSourceMailReader
            // 
            this.cboSourceMailReader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSourceMailReader.Items.AddRange(new object[] {
            "Lotus Domino",
            "Microsoft Exchange",
            "Linux Mail Directory",
            "Microsoft Mail Server 3.5",
            "Macintosh Mac Apple Mail App",
            "Microsoft Outlook Express",
            "Microsoft Outlook x86",
            "Microsoft Outlook x64",
            "Mozilla Thunderbird",
            "Microsoft Outlook For Office 365",
            "The BAT! Standard Version For Windows",
            "NovellGroupWise",
            "Toutlook",
            "Microsoft Entourage",
            "The BAT! For Mac OSX",
            "Apple MAC Mail",
            "Opera For Mac OSX",
            "Live.com & Hotmail.com & MSN.com",
            "IceWarp Mail",
            "Evolution",
            "Lotus Notes",
            "Microsoft Exchange Server",
            "IceWarp Server",
            "Microsoft Exchange EDB",
            "ZIP Files & Folders(.zip)",
            "RAR Files & Folders(.rar)",
            "7-ZIP Files & Folders(.7z)",
            "LZH Files & Folders(.lzh)",
            "TAR Files & Folders(.tar)",
            "ZSTD Files & Folders(.zstd)",
            "VM Files & Folders(.vm)"});
            this.cboSourceMailReader.SelectedIndex = 2;
            this.cboSourceMailReader.Location = new System.Drawing.Point(470, 12);
            this.cboSourceMailReader.Name = "cboSourceMailReader";
            this.cboSourceMailReader.Size = new System.Drawing.Size(285, 21);
            // 
            // lblEwsAuthenticationMethod
            // 
            this.lblEwsAuthenticationMethod.AutoSize = true;
            this.lblEwsAuthenticationMethod.Location = new System.Drawing.Point(390, 45);
            this.lblEwsAuthenticationMethod.Name = "lblEwsAuthenticationMethod";
            this.lblEwsAuthenticationMethod.Text = "Sign-in:";
            // 
            // cboEwsAuthenticationMethod
            // 
            this.cboEwsAuthenticationMethod.Items.AddRange(new object[] {
            "Basic",
            "OAuth"});
            this.cboEwsAuthenticationMethod.Location = new System.Drawing.Point(470, 42);
            this.cboEwsAuthenticationMethod.Name = "cboEwsAuthenticationMethod";
            this.cboEwsAuthenticationMethod.Size = new System.Drawing.Size(285, 21);
            // 
            // lblImapServer
            // 
            this.lblImapServer.AutoSize = true;
            this.lblImapServer.Location = new System.Drawing.Point(390, 105);
            this.lblImapServer.Name = "lblImapServer";
            this.lblImapServer.Text = "Server:";
            // 
            // txtImapServer
            // 
            this.txtImapServer.Location = new System.Drawing.Point(470, 102);
            this.txtImapServer.Name = "txtImapServer";
            this.txtImapServer.Size = new System.Drawing.Size(285, 20);
            // 
            // img_wait
            // 
            this.img_wait.Visible = false;
            this.img_wait.Location = new System.Drawing.Point(700, 5);
            this.img_wait.Name = "img_wait";
            this.img_wait.Size = new System.Drawing.Size(16, 16);
            // 
            // chkBoxDestImapDirectory
            // 
            this.chkBoxDestImapDirectory.Location = new System.Drawing.Point(400, 15);
            this.chkBoxDestImapDirectory.Name = "chkBoxDestImapDirectory";
            this.chkBoxDestImapDirectory.Size = new System.Drawing.Size(200, 17);
            this.chkBoxDestImapDirectory.Text = "IMAP / POP3 / MAPI destination";
            // 
            // chkBoxDestImapServer
            // 
            this.chkBoxDestImapServer.Location = new System.Drawing.Point(400, 40);
            this.chkBoxDestImapServer.Name = "chkBoxDestImapServer";
            this.chkBoxDestImapServer.Size = new System.Drawing.Size(200, 17);
            this.chkBoxDestImapServer.Text = "IMAP server";
            // 
            // chkBoxDestImapLogin
            // 
            this.chkBoxDestImapLogin.Location = new System.Drawing.Point(400, 65);
            this.chkBoxDestImapLogin.Name = "chkBoxDestImapLogin";
            this.chkBoxDestImapLogin.Size = new System.Drawing.Size(200, 17);
            this.chkBoxDestImapLogin.Text = "IMAP login";
            // 
            // chkBoxDestImapPasswd
            // 
            this.chkBoxDestImapPasswd.Location = new System.Drawing.Point(400, 90);
            this.chkBoxDestImapPasswd.Name = "chkBoxDestImapPasswd";
            this.chkBoxDestImapPasswd.Size = new System.Drawing.Size(200, 17);
            this.chkBoxDestImapPasswd.Text = "IMAP password";
            // 
            // chkBoxDestPop3Directory
            // 
            this.chkBoxDestPop3Directory.Location = new System.Drawing.Point(400, 115);
            this.chkBoxDestPop3Directory.Name = "chkBoxDestPop3Directory";
            this.chkBoxDestPop3Directory.Size = new System.Drawing.Size(100, 17);
            this.chkBoxDestPop3Directory.Text = "POP3 server:";
            // 
            // txtDestPop3
            // 
            this.txtDestPop3.Location = new System.Drawing.Point(510, 113);
            this.txtDestPop3.Name = "txtDestPop3";
            this.txtDestPop3.Size = new System.Drawing.Size(200, 20);
            // 
            // chkBoxDestOutlookXp
            // 
            this.chkBoxDestOutlookXp.Location = new System.Drawing.Point(400, 140);
            this.chkBoxDestOutlookXp.Name = "chkBoxDestOutlookXp";
            this.chkBoxDestOutlookXp.Size = new System.Drawing.Size(100, 17);
            this.chkBoxDestOutlookXp.Text = "MAPI profile:";
            // 
            // txtDstMapiProfile
            // 
            this.txtDstMapiProfile.Location = new System.Drawing.Point(510, 138);
            this.txtDstMapiProfile.Name = "txtDstMapiProfile";
            this.txtDstMapiProfile.Size = new System.Drawing.Size(200, 20);
            // 
            // chkBoxDestLocalFileSystem
            // 
            this.chkBoxDestLocalFileSystem.Location = new System.Drawing.Point(400, 165);
            this.chkBoxDestLocalFileSystem.Name = "chkBoxDestLocalFileSystem";
            this.chkBoxDestLocalFileSystem.Size = new System.Drawing.Size(100, 17);
            this.chkBoxDestLocalFileSystem.Text = "Local folder:";
            // 
            // txtEvoDestinationDir
            // 
            this.txtEvoDestinationDir.Location = new System.Drawing.Point(510, 163);
            this.txtEvoDestinationDir.Name = "txtEvoDestinationDir";
            this.txtEvoDestinationDir.Size = new System.Drawing.Size(200, 20);
            // 
            // lbl365DirectoryBrowse
            // 
            this.lbl365DirectoryBrowse.AutoSize = true;
            this.lbl365DirectoryBrowse.Location = new System.Drawing.Point(400, 193);
            this.lbl365DirectoryBrowse.Name = "lbl365DirectoryBrowse";
            this.lbl365DirectoryBrowse.Text = "Web edition folder:";
            // 
            // txt365DirectoryBrowse
            // 
            this.txt365DirectoryBrowse.Location = new System.Drawing.Point(510, 190);
            this.txt365DirectoryBrowse.Name = "txt365DirectoryBrowse";
            this.txt365DirectoryBrowse.Size = new System.Drawing.Size(170, 20);
            // 
            // me365DirectoryBrowseControl
            // 
            this.me365DirectoryBrowseControl.UseVisualStyleBackColor = true;
            this.me365DirectoryBrowseControl.Location = new System.Drawing.Point(685, 188);
            this.me365DirectoryBrowseControl.Name = "me365DirectoryBrowseControl";
            this.me365DirectoryBrowseControl.Size = new System.Drawing.Size(25, 23);
            this.me365DirectoryBrowseControl.Text = "...";
            // 
            // grpFilterFile
            // 
            this.grpFilterFile.Controls.Add(this.btnLoadFilter);
            this.grpFilterFile.Controls.Add(this.cbEmlSenderDomain);
            this.grpFilterFile.Controls.Add(this.txtEmlSenderDomain);
            this.grpFilterFile.Controls.Add(this.cbEmlRecipientDomain);
            this.grpFilterFile.Controls.Add(this.txtEmlRecipientDomain);
            this.grpFilterFile.Controls.Add(this.cbSendAndDelivers);
            this.grpFilterFile.Location = new System.Drawing.Point(10, 310);
            this.grpFilterFile.Name = "grpFilterFile";
            this.grpFilterFile.Size = new System.Drawing.Size(735, 165);
            this.grpFilterFile.Text = "Filter file";
            // 
            // btnLoadFilter
            // 
            this.btnLoadFilter.UseVisualStyleBackColor = true;
            this.btnLoadFilter.Click += new System.EventHandler(this.OpenLoginFileClick);
            this.btnLoadFilter.Location = new System.Drawing.Point(10, 20);
            this.btnLoadFilter.Name = "btnLoadFilter";
            this.btnLoadFilter.Size = new System.Drawing.Size(100, 23);
            this.btnLoadFilter.Text = "Load...";
            // 
            // cbEmlSenderDomain
            // 
            this.cbEmlSenderDomain.Location = new System.Drawing.Point(10, 52);
            this.cbEmlSenderDomain.Name = "cbEmlSenderDomain";
            this.cbEmlSenderDomain.Size = new System.Drawing.Size(120, 17);
            this.cbEmlSenderDomain.Text = "Sender domain";
            // 
            // txtEmlSenderDomain
            // 
            this.txtEmlSenderDomain.Location = new System.Drawing.Point(135, 50);
            this.txtEmlSenderDomain.Name = "txtEmlSenderDomain";
            this.txtEmlSenderDomain.Size = new System.Drawing.Size(200, 20);
            // 
            // cbEmlRecipientDomain
            // 
            this.cbEmlRecipientDomain.Location = new System.Drawing.Point(10, 77);
            this.cbEmlRecipientDomain.Name = "cbEmlRecipientDomain";
            this.cbEmlRecipientDomain.Size = new System.Drawing.Size(120, 17);
            this.cbEmlRecipientDomain.Text = "Recipient domain";
            // 
            // txtEmlRecipientDomain
            // 
            this.txtEmlRecipientDomain.Location = new System.Drawing.Point(135, 75);
            this.txtEmlRecipientDomain.Name = "txtEmlRecipientDomain";
            this.txtEmlRecipientDomain.Size = new System.Drawing.Size(200, 20);
            // 
            // cbSendAndDelivers
            // 
            this.cbSendAndDelivers.Location = new System.Drawing.Point(360, 52);
            this.cbSendAndDelivers.Name = "cbSendAndDelivers";
            this.cbSendAndDelivers.Size = new System.Drawing.Size(200, 17);
            this.cbSendAndDelivers.Text = "Sent and delivered";
            // 
            // tabMapping
            // 
            this.tabMapping.Controls.Add(this.panelMainConvert);
            this.tabMapping.Controls.Add(this.lblMapping);
            this.tabMapping.Controls.Add(this.groupBoxMapping);
            this.tabMapping.Controls.Add(this.groupBoxLotusOptions);
            this.tabMapping.Controls.Add(this.groupBoxAlias);
            this.tabMapping.Controls.Add(this.groupBoxConvertTime);
            this.tabMapping.Controls.Add(this.groupBoxSender);
            this.tabMapping.Controls.Add(this.PanelTarget);
            this.tabMapping.Controls.Add(this.btnMigrateMail);
            this.tabMapping.Controls.Add(this.rbDestLotus);
            this.tabMapping.Controls.Add(this.rbDestOffice365);
            this.tabMapping.Controls.Add(this.rbDestExchange);
            this.tabMapping.Controls.Add(this.btnSelectDestination);
            this.tabMapping.UseVisualStyleBackColor = true;
            this.tabMapping.Location = new System.Drawing.Point(4, 22);
            this.tabMapping.Name = "tabMapping";
            this.tabMapping.Size = new System.Drawing.Size(776, 535);
            this.tabMapping.Text = "Mapping";
            // 
            // panelMainConvert
            // 
            this.panelMainConvert.Controls.Add(this.cftpPicture);
            this.panelMainConvert.Controls.Add(this.ftpNotava);
            this.panelMainConvert.Location = new System.Drawing.Point(3, 3);
            this.panelMainConvert.Name = "panelMainConvert";
            this.panelMainConvert.Size = new System.Drawing.Size(770, 30);
            // 
            // btnSelectDestination
            // 
            this.btnSelectDestination.UseVisualStyleBackColor = true;
            this.btnSelectDestination.Click += new System.EventHandler(this.SelectDistinationClick);
            this.btnSelectDestination.Location = new System.Drawing.Point(455, 492);
            this.btnSelectDestination.Name = "btnSelectDestination";
            this.btnSelectDestination.Size = new System.Drawing.Size(150, 23);
            this.btnSelectDestination.Text = "Select destination";
            // 
            // cftpPicture
            // 
            this.cftpPicture.Location = new System.Drawing.Point(170, 6);
            this.cftpPicture.Name = "cftpPicture";
            this.cftpPicture.Click += new System.EventHandler(this.OtherPictureFileShowClick);
            this.cftpPicture.Size = new System.Drawing.Size(16, 16);
            // 
            // ftpNotava
            // 
            this.ftpNotava.AutoSize = true;
            this.ftpNotava.Location = new System.Drawing.Point(190, 8);
            this.ftpNotava.Name = "ftpNotava";
            this.ftpNotava.Text = "";
            // 
            // lblMapping
            // 
            this.lblMapping.AutoSize = true;
            this.lblMapping.Location = new System.Drawing.Point(13, 40);
            this.lblMapping.Name = "lblMapping";
            this.lblMapping.Text = "Map each folder to its destination folder:";
            // 
            // groupBoxMapping
            // 
            this.groupBoxMapping.Controls.Add(this.dataGridView1);
            this.groupBoxMapping.Location = new System.Drawing.Point(10, 58);
            this.groupBoxMapping.Name = "groupBoxMapping";
            this.groupBoxMapping.Size = new System.Drawing.Size(755, 270);
            this.groupBoxMapping.Text = "Mapping";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnCount = 3;
            this.dataGridView1.Columns[0].HeaderText = "Folder";
            this.dataGridView1.Columns[0].Width = 330;
            this.dataGridView1.Columns[1].HeaderText = "Destination";
            this.dataGridView1.Columns[1].Width = 300;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridCellMouseClick);
            this.dataGridView1.Location = new System.Drawing.Point(8, 18);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(738, 244);
            // 
            // groupBoxLotusOptions
            // 
            this.groupBoxLotusOptions.Controls.Add(this.NotesCodePage);
            this.groupBoxLotusOptions.Controls.Add(this.cstrEncode);
            this.groupBoxLotusOptions.Controls.Add(this.CheckBox4);
            this.groupBoxLotusOptions.Controls.Add(this.tex1Form);
            this.groupBoxLotusOptions.Location = new System.Drawing.Point(10, 335);
            this.groupBoxLotusOptions.Name = "groupBoxLotusOptions";
            this.groupBoxLotusOptions.Size = new System.Drawing.Size(370, 110);
            this.groupBoxLotusOptions.Text = "Lotus Notes";
            // 
            // NotesCodePage
            // 
            this.NotesCodePage.Location = new System.Drawing.Point(10, 20);
            this.NotesCodePage.Name = "NotesCodePage";
            this.NotesCodePage.CheckedChanged += new System.EventHandler(this.NotescodeCheckedChanged);
            this.NotesCodePage.Size = new System.Drawing.Size(90, 17);
            this.NotesCodePage.Text = "Code page:";
            // 
            // cstrEncode
            // 
            this.cstrEncode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cstrEncode.Enabled = false;
            this.cstrEncode.Items.AddRange(new object[] {
            "utf-8",
            "iso-8859-1",
            "windows-1252",
            "shift_jis"});
            this.cstrEncode.SelectedIndexChanged += new System.EventHandler(this.CstrEncodeSelectedIndexChanged);
            this.cstrEncode.Location = new System.Drawing.Point(105, 18);
            this.cstrEncode.Name = "cstrEncode";
            this.cstrEncode.Size = new System.Drawing.Size(250, 21);
            // 
            // CheckBox4
            // 
            this.CheckBox4.Location = new System.Drawing.Point(10, 50);
            this.CheckBox4.Name = "CheckBox4";
            this.CheckBox4.CheckedChanged += new System.EventHandler(this.CheckBox4CheckedChanged);
            this.CheckBox4.Size = new System.Drawing.Size(200, 17);
            this.CheckBox4.Text = "Keep the folder names";
            // 
            // tex1Form
            // 
            this.tex1Form.AutoSize = true;
            this.tex1Form.Location = new System.Drawing.Point(10, 80);
            this.tex1Form.Name = "tex1Form";
            this.tex1Form.Text = "";
            // 
            // groupBoxAlias
            // 
            this.groupBoxAlias.Controls.Add(this.cbAliasCSV);
            this.groupBoxAlias.Controls.Add(this.cbAliasJSON);
            this.groupBoxAlias.Location = new System.Drawing.Point(390, 335);
            this.groupBoxAlias.Name = "groupBoxAlias";
            this.groupBoxAlias.Size = new System.Drawing.Size(180, 110);
            this.groupBoxAlias.Text = "Aliases";
            // 
            // cbAliasCSV
            // 
            this.cbAliasCSV.Location = new System.Drawing.Point(10, 20);
            this.cbAliasCSV.Name = "cbAliasCSV";
            this.cbAliasCSV.Size = new System.Drawing.Size(150, 17);
            this.cbAliasCSV.Text = "CSV";
            // 
            // cbAliasJSON
            // 
            this.cbAliasJSON.Location = new System.Drawing.Point(10, 45);
            this.cbAliasJSON.Name = "cbAliasJSON";
            this.cbAliasJSON.Size = new System.Drawing.Size(150, 17);
            this.cbAliasJSON.Text = "JSON";
            // 
            // groupBoxConvertTime
            // 
            this.groupBoxConvertTime.Location = new System.Drawing.Point(580, 335);
            this.groupBoxConvertTime.Name = "groupBoxConvertTime";
            this.groupBoxConvertTime.Size = new System.Drawing.Size(185, 50);
            this.groupBoxConvertTime.Text = "Time";
            // 
            // groupBoxSender
            // 
            this.groupBoxSender.Location = new System.Drawing.Point(580, 390);
            this.groupBoxSender.Name = "groupBoxSender";
            this.groupBoxSender.Size = new System.Drawing.Size(185, 55);
            this.groupBoxSender.Text = "Sender";
            // 
            // PanelTarget
            // 
            this.PanelTarget.Controls.Add(this.lblTargetPath);
            this.PanelTarget.Controls.Add(this.cbDefaultTarget);
            this.PanelTarget.Location = new System.Drawing.Point(3, 450);
            this.PanelTarget.Name = "PanelTarget";
            this.PanelTarget.Size = new System.Drawing.Size(770, 30);
            // 
            // lblTargetPath
            // 
            this.lblTargetPath.AutoSize = true;
            this.lblTargetPath.Location = new System.Drawing.Point(10, 8);
            this.lblTargetPath.Name = "lblTargetPath";
            this.lblTargetPath.Text = "Target:";
            // 
            // cbDefaultTarget
            // 
            this.cbDefaultTarget.Location = new System.Drawing.Point(70, 6);
            this.cbDefaultTarget.Name = "cbDefaultTarget";
            this.cbDefaultTarget.CheckedChanged += new System.EventHandler(this.DefaultTargetCheckedChanged);
            this.cbDefaultTarget.Size = new System.Drawing.Size(150, 17);
            this.cbDefaultTarget.Text = "Default target";
            // 
            // btnMigrateMail
            // 
            this.btnMigrateMail.UseVisualStyleBackColor = true;
            this.btnMigrateMail.Click += new System.EventHandler(this.FolderTransferClick);
            this.btnMigrateMail.Location = new System.Drawing.Point(10, 490);
            this.btnMigrateMail.Name = "btnMigrateMail";
            this.btnMigrateMail.Size = new System.Drawing.Size(120, 28);
            this.btnMigrateMail.Text = "Migrate";
            // 
            // rbDestLotus
            // 
            this.rbDestLotus.Checked = true;
            this.rbDestLotus.CheckedChanged += new System.EventHandler(this.DstRadioButtonCheckedChanged);
            this.rbDestLotus.Location = new System.Drawing.Point(150, 495);
            this.rbDestLotus.Name = "rbDestLotus";
            this.rbDestLotus.Size = new System.Drawing.Size(95, 20);
            this.rbDestLotus.Text = "Lotus Notes";
            // 
            // rbDestOffice365
            // 
            this.rbDestOffice365.CheckedChanged += new System.EventHandler(this.DstRadioButtonCheckedChanged);
            this.rbDestOffice365.Location = new System.Drawing.Point(250, 495);
            this.rbDestOffice365.Name = "rbDestOffice365";
            this.rbDestOffice365.Size = new System.Drawing.Size(95, 20);
            this.rbDestOffice365.Text = "Office 365";
            // 
            // rbDestExchange
            // 
            this.rbDestExchange.CheckedChanged += new System.EventHandler(this.DstRadioButtonCheckedChanged);
            this.rbDestExchange.Location = new System.Drawing.Point(350, 495);
            this.rbDestExchange.Name = "rbDestExchange";
            this.rbDestExchange.Size = new System.Drawing.Size(95, 20);
            this.rbDestExchange.Text = "Exchange";
            // 
            // rcMenu
            // 
            this.rcMenu.Name = "rcMenu";
            this.rcMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMapInbox,
            this.mnuMapSent,
            this.mnuMapDrafts,
            this.mnuMapDeleted});
            this.rcMenu.Size = new System.Drawing.Size(180, 26);
            // 
            // labelBrowse
            // 
            this.labelBrowse.AutoSize = true;
            this.labelBrowse.Visible = false;
            this.labelBrowse.Location = new System.Drawing.Point(390, 135);
            this.labelBrowse.Name = "labelBrowse";
            this.labelBrowse.Text = "Browse the destination:";
            // 
            // lstMailboxes
            // 
            this.lstMailboxes.Visible = false;
            this.lstMailboxes.DoubleClick += new System.EventHandler(this.lstMailboxes_DoubleClick);
            this.lstMailboxes.Location = new System.Drawing.Point(470, 130);
            this.lstMailboxes.Name = "lstMailboxes";
            this.lstMailboxes.Size = new System.Drawing.Size(285, 56);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new System.Drawing.Point(490, 12);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(0, 0);
            // 
            // txtStatus
            // 
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Visible = false;
            this.txtStatus.Location = new System.Drawing.Point(15, 120);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(740, 20);
            // 
            // buttonPause
            // 
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Visible = false;
            this.buttonPause.Location = new System.Drawing.Point(15, 150);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size(100, 25);
            this.buttonPause.Text = "Pause";
            // 
            // mnuMapInbox
            // 
            this.mnuMapInbox.Click += new System.EventHandler(this.ToolStripItem_Click);
            this.mnuMapInbox.Name = "mnuMapInbox";
            this.mnuMapInbox.Size = new System.Drawing.Size(179, 22);
            this.mnuMapInbox.Text = "Inbox";
            // 
            // mnuMapSent
            // 
            this.mnuMapSent.Click += new System.EventHandler(this.ToolStripItem_Click);
            this.mnuMapSent.Name = "mnuMapSent";
            this.mnuMapSent.Size = new System.Drawing.Size(179, 22);
            this.mnuMapSent.Text = "Sent Items";
            // 
            // mnuMapDrafts
            // 
            this.mnuMapDrafts.Click += new System.EventHandler(this.ToolStripItem_Click);
            this.mnuMapDrafts.Name = "mnuMapDrafts";
            this.mnuMapDrafts.Size = new System.Drawing.Size(179, 22);
            this.mnuMapDrafts.Text = "Drafts";
            // 
            // mnuMapDeleted
            // 
            this.mnuMapDeleted.Click += new System.EventHandler(this.ToolStripItem_Click);
            this.mnuMapDeleted.Name = "mnuMapDeleted";
            this.mnuMapDeleted.Size = new System.Drawing.Size(179, 22);
            this.mnuMapDeleted.Text = "Deleted Messages";
            // 
            // MainWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.tabControl);
            this.Name = "MainWindow";
            this.Text = "MaildirMigrator";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragEnter);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_Closing);
            this.cmsLog.ResumeLayout(false);
            this.cmsTree.ResumeLayout(false);
            this.tabAbout.ResumeLayout(false);
            this.tabAbout.PerformLayout();
            this.pnlLogButtons.ResumeLayout(false);
            this.pnlLogButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.grpLog.ResumeLayout(false);
            this.grpLog.PerformLayout();
            this.pnlLog.ResumeLayout(false);
            this.pnlLog.PerformLayout();
            this.tabLog.ResumeLayout(false);
            this.tabLog.PerformLayout();
            this.tabOnline.ResumeLayout(false);
            this.tabOnline.PerformLayout();
            this.pnlFilters.ResumeLayout(false);
            this.pnlFilters.PerformLayout();
            this.tabFilters.ResumeLayout(false);
            this.tabFilters.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.pnlContiner.ResumeLayout(false);
            this.pnlContiner.PerformLayout();
            this.pnlDestination.ResumeLayout(false);
            this.pnlDestination.PerformLayout();
            this.pnlSource.ResumeLayout(false);
            this.pnlSource.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlStep4.ResumeLayout(false);
            this.pnlStep4.PerformLayout();
            this.pnlStep3.ResumeLayout(false);
            this.pnlStep3.PerformLayout();
            this.pnlStep2.ResumeLayout(false);
            this.pnlStep2.PerformLayout();
            this.pnlStep1.ResumeLayout(false);
            this.pnlStep1.PerformLayout();
            this.tabSource.ResumeLayout(false);
            this.tabSource.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        private System.Windows.Forms.TextBox txtSourcePath;
        private System.Windows.Forms.TreeView treeViewFolders;
        private System.Windows.Forms.TextBox tbProgressFile;
        private System.Windows.Forms.TextBox Global;
        private System.Windows.Forms.TextBox txt_Office3652_Username;
        private System.Windows.Forms.TextBox EWS_userID;
        private System.Windows.Forms.TextBox txt_Office3652_Password;
        private System.Windows.Forms.TextBox EWS_password;
        private System.Windows.Forms.CheckBox checkBox_GF_SkipDuplicate;
        private System.Windows.Forms.CheckBox checkBox_SplitPst;
        private System.Windows.Forms.CheckBox chkPstPerFolder;
        private System.Windows.Forms.CheckBox cbFilterFolders;
        private System.Windows.Forms.CheckBox chkFilterFolders;
        private System.Windows.Forms.CheckBox cbCreateRoot;
        private System.Windows.Forms.CheckBox cbOverwriteFoldername;
        private System.Windows.Forms.CheckBox optEWSOutlook;
        private System.Windows.Forms.CheckBox cbJustList;
        private System.Windows.Forms.CheckBox optSingleDestinationFolder;
        private System.Windows.Forms.CheckBox cbRootFolder;
        private System.Windows.Forms.CheckBox cbMoveToSpecifiedFolder;
        private System.Windows.Forms.CheckBox optUseNotesFolders;
        private System.Windows.Forms.CheckBox cbLocalizedFolders;
        private System.Windows.Forms.CheckBox cbAlternateFolders;
        private System.Windows.Forms.CheckBox cbSpecifyUser;
        private System.Windows.Forms.CheckBox chkLocalizedFolderNames;
        private System.Windows.Forms.CheckBox checkBox_Chilkat_Imap;
        private System.Windows.Forms.CheckBox checkBox_GF_LotusNotes;
        private System.Windows.Forms.CheckBox checkBox_GF_Office365_Miscellaneous;
        private System.Windows.Forms.CheckBox chkSaveBesideSource;
        private System.Windows.Forms.Label lbl_imgmsg_wait;
        private System.Windows.Forms.CheckBox cbExcludeFolders;
        private System.Windows.Forms.CheckBox ckBox_GoogleFilter_DefinedEmails;
        private System.Windows.Forms.TextBox tbExcludeFolders;
        private System.Windows.Forms.TextBox textBox_SourceEmails;
        private System.Windows.Forms.TabPage tabOnline;
        private System.Windows.Forms.Label lblOWAfromMailAddress;
        private System.Windows.Forms.TextBox txtBox_OWAfromMailAddress;
        private System.Windows.Forms.Label lblOffice365IMAPAddress;
        private System.Windows.Forms.TextBox txt_Office3652_IMAP_Address;
        private System.Windows.Forms.Label lblOffice365Port;
        private System.Windows.Forms.TextBox txt_Office3652_Port;
        private System.Windows.Forms.Label lblOffVersion1;
        private System.Windows.Forms.TextBox txtOffVersion1;
        private System.Windows.Forms.Label lblOffVersion2;
        private System.Windows.Forms.TextBox txtOffVersion2;
        private System.Windows.Forms.Label lblCopyEmlFilePath1;
        private System.Windows.Forms.TextBox txtCopyEmlFilePath1;
        private System.Windows.Forms.OpenFileDialog dlgOpenFiles;
        private System.Windows.Forms.Label lblSourceMailReader;
        private System.Windows.Forms.ComboBox cboSourceMailReader;
        private System.Windows.Forms.Label lblEwsAuthenticationMethod;
        private System.Windows.Forms.ComboBox cboEwsAuthenticationMethod;
        private System.Windows.Forms.Label lblImapServer;
        private System.Windows.Forms.TextBox txtImapServer;
        private System.Windows.Forms.PictureBox img_wait;
        private System.Windows.Forms.CheckBox chkBoxDestImapDirectory;
        private System.Windows.Forms.CheckBox chkBoxDestImapServer;
        private System.Windows.Forms.CheckBox chkBoxDestImapLogin;
        private System.Windows.Forms.CheckBox chkBoxDestImapPasswd;
        private System.Windows.Forms.CheckBox chkBoxDestPop3Directory;
        private System.Windows.Forms.TextBox txtDestPop3;
        private System.Windows.Forms.CheckBox chkBoxDestOutlookXp;
        private System.Windows.Forms.TextBox txtDstMapiProfile;
        private System.Windows.Forms.CheckBox chkBoxDestLocalFileSystem;
        private System.Windows.Forms.TextBox txtEvoDestinationDir;
        private System.Windows.Forms.Label lbl365DirectoryBrowse;
        private System.Windows.Forms.TextBox txt365DirectoryBrowse;
        private System.Windows.Forms.Button me365DirectoryBrowseControl;
        private System.Windows.Forms.GroupBox grpFilterFile;
        private System.Windows.Forms.Button btnLoadFilter;
        private System.Windows.Forms.CheckBox cbEmlSenderDomain;
        private System.Windows.Forms.TextBox txtEmlSenderDomain;
        private System.Windows.Forms.CheckBox cbEmlRecipientDomain;
        private System.Windows.Forms.TextBox txtEmlRecipientDomain;
        private System.Windows.Forms.CheckBox cbSendAndDelivers;
        private System.Windows.Forms.CheckBox cbAppointmentRelated;
        private System.Windows.Forms.CheckBox cbContactRelated;
        private System.Windows.Forms.CheckBox cbTaskRelated;
        private System.Windows.Forms.TabPage tabMapping;
        private System.Windows.Forms.Panel panelMainConvert;
        private System.Windows.Forms.Button btnSelectDestination;
        private System.Windows.Forms.PictureBox cftpPicture;
        private System.Windows.Forms.Label ftpNotava;
        private System.Windows.Forms.Label lblMapping;
        private System.Windows.Forms.GroupBox groupBoxMapping;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupBoxLotusOptions;
        private System.Windows.Forms.CheckBox NotesCodePage;
        private System.Windows.Forms.ComboBox cstrEncode;
        private System.Windows.Forms.CheckBox CheckBox4;
        private System.Windows.Forms.Label tex1Form;
        private System.Windows.Forms.GroupBox groupBoxAlias;
        private System.Windows.Forms.CheckBox cbAliasCSV;
        private System.Windows.Forms.CheckBox cbAliasJSON;
        private System.Windows.Forms.GroupBox groupBoxConvertTime;
        private System.Windows.Forms.GroupBox groupBoxSender;
        private System.Windows.Forms.Panel PanelTarget;
        private System.Windows.Forms.Label lblTargetPath;
        private System.Windows.Forms.CheckBox cbDefaultTarget;
        private System.Windows.Forms.Button btnMigrateMail;
        private System.Windows.Forms.RadioButton rbDestLotus;
        private System.Windows.Forms.RadioButton rbDestOffice365;
        private System.Windows.Forms.RadioButton rbDestExchange;
        private System.Windows.Forms.ContextMenuStrip rcMenu;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolders;
        private System.Windows.Forms.TreeView srcDirTree;
        private System.Windows.Forms.TextBox txtImapSrvLogin;
        private System.Windows.Forms.TextBox txtImapSrvPasswd;
        private System.Windows.Forms.TreeView nMainTree;
        private System.Windows.Forms.TextBox txtSourceDirectory;
        private System.Windows.Forms.TextBox txtLogFile;
        private System.Windows.Forms.TextBox txtTargetPath;
        private System.Windows.Forms.Button control_btn_Back;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.TabControl wizControl;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.ProgressBar workProgress;
        private System.Windows.Forms.Button btnCancelMigrate;
        private System.Windows.Forms.CheckBox cbDateFilter;
        private System.Windows.Forms.DateTimePicker DtStart;
        private System.Windows.Forms.DateTimePicker DtEnd;
        private System.Windows.Forms.CheckBox CheckEmlFileiIdSubject;
        private System.Windows.Forms.TextBox textEmlFileSubject;
        private System.Windows.Forms.CheckBox cbEmlSender;
        private System.Windows.Forms.TextBox txtEmlSender;
        private System.Windows.Forms.CheckBox cbEmlRecipient;
        private System.Windows.Forms.TextBox txtEmlRecipient;
        private System.Windows.Forms.CheckBox cbBody;
        private System.Windows.Forms.OpenFileDialog openFileLoad;
        private System.Windows.Forms.FolderBrowserDialog dlgTargetFolder;
        private System.Windows.Forms.SaveFileDialog dlgSaveTarget;
        private System.ComponentModel.BackgroundWorker workTreeThread;
        private System.ComponentModel.BackgroundWorker workAuxThread;
        private System.Windows.Forms.Label lblImapPort;
        private System.Windows.Forms.Label labelBrowse;
        private System.Windows.Forms.ListBox lstMailboxes;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button buttonPause;
        private System.Windows.Forms.ToolStripMenuItem mnuMapInbox;
        private System.Windows.Forms.ToolStripMenuItem mnuMapSent;
        private System.Windows.Forms.ToolStripMenuItem mnuMapDrafts;
        private System.Windows.Forms.ToolStripMenuItem mnuMapDeleted;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonStartConvert;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBrowseMD;
        private System.Windows.Forms.CheckBox checkBoxMultipleMailboxes;

        #endregion

       
    }
}
