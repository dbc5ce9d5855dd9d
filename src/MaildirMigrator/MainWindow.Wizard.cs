/*
 * Maps the names that the wizard, the source tree and the run starters use onto the window's
 * shared fields, each alias reading and writing one backing field; each starter is a one-line call
 * to a driver. A run begins when the number at the front of cmbFormat's text becomes
 * exceptionOption. StartConvert then calls setMainOptionExecuted and sends options 21 to 30 to the
 * IMAP, Exchange or Office 365 setup, and every other number to OnUiThread_StartBackgroundProcess.
 * BackGroundProcess maps the same number to a local converter and then calls BackUp. Wizard pages
 * follow intWizardPageIndex: page 3 normalises the source path and page 4 fills the mapping grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MaildirMigrator
{
    /// <summary>
    /// The wizard, the source tree and the starters as the window generations name them: one field, the other names over it;
    /// each starter one line to its driver.
    /// </summary>
    public partial class MainWindow : Form
    {
        private delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
        private delegate void FinishBufTreeD();

        /// <summary>
        /// DstRadioButtonCheckedChanged sets this field; until a radio button changes it stays
        /// Lotus, the enum's first member. MigrateExchange checks it for Office365.
        /// </summary>
        private enum DstRadioButton { Lotus, Office365, Exchange }
        private DstRadioButton dRadioButton;

        private TreeNode AddNode { get { return myNode; } set { myNode = value; } }
        /// <summary>
        /// This name, multipleMailboxes and bIsGoogleSuite all share blMultipleMailboxes, so
        /// setting one changes the others.
        /// </summary>
        private bool boolIncludeInboxFolder { get { return blMultipleMailboxes; } set { blMultipleMailboxes = value; } }
        /// <summary>
        /// Read-only: nothing can set the trial flag through this name.
        /// </summary>
        private bool bLimitFiles { get { return blTrialVersion; } }
        private bool boolStopMigration { get { return blnStop; } set { blnStop = value; } }
        private bool blnAbortProcess { get { return blnStop; } set { blnStop = value; } }
        private string sStrCaption { get { return strMessageBoxCaption; } set { strMessageBoxCaption = value; } }
        private string strMsgCaption { get { return strMessageBoxCaption; } set { strMessageBoxCaption = value; } }
        private string strIOSourceRConvDir { get { return strSourceDirectory; } set { strSourceDirectory = value; } }
        private string iostrBaseDir { get { return strLogPath; } set { strLogPath = value; } }
        /// <summary>
        /// Reads and writes the text box itself, so it belongs on the UI thread, which is why
        /// outlookXXxRequestProc changes that box through Invoke.
        /// </summary>
        private string strIOTopWorkDockSubfolderDir { get { return txtLogFile.Text; } set { txtLogFile.Text = value; } }
        private int intCmbIndexToMainOptionMigratorTools { get { return cboSourceMailReader.SelectedIndex; } }
        /// <summary>
        /// List index 0 or 14 gives "IMAP EXPORT"; any other index, including -1 when nothing is
        /// selected, gives "FILE EXPORT".
        /// </summary>
        private string strExportMode { get { return intCmbIndexToMainOptionMigratorTools == 0 || intCmbIndexToMainOptionMigratorTools == 14 ? "IMAP EXPORT" : "FILE EXPORT"; } }

        private TreeView srcFFolders;
        private bool bDirectoryMode;
        private bool bDrivesFinishedAndEnabled;
        private string sCurDir = string.Empty;
        private string sTipStr = string.Empty;
        private int iEncodeIndex;
        private List<string> arrStrSelectedFolders = new List<string>();
        /// <summary>
        /// Page numbers start at 2, and ShowStep receives the page minus 1, so page 3 shows step 2.
        /// </summary>
        private int intWizardPageIndex = 2;
        private bool boolStdReader;
        private bool boolTreeLoaded;
        private string strOutputDirectory = string.Empty;
        private string strLogFileOutDirTop = string.Empty;
        private string strPostOutputDir = string.Empty;
        private string strIODestTopOStrSubfolderDir = string.Empty;
        /// <summary>
        /// Same field as iOutputChoice: the option number that BackGroundProcess and StartConvert
        /// switch on.
        /// </summary>
        private int exceptionOption { get { return _emailTo; } set { _emailTo = value; } }
        /// <summary>
        /// MigrateExchange sets this flag, and ExchangeBackGroundProcess then runs ImportEWS
        /// instead of StartMigration.
        /// </summary>
        private bool blImportEws;
        /// <summary>
        /// Both names wrap workThread, the thread that buttonStartConvert_Click checks and
        /// StopProgress clears.
        /// </summary>
        private System.Threading.Thread _doMigrationThred { get { return workThread; } set { workThread = value; } }

        private System.Threading.Thread WorkerThread { get { return workThread; } set { workThread = value; } }
        private string Server { get { return strImapTargetAddress; } set { strImapTargetAddress = value; } }
        private int ServerPort;
        private string userName { get { return _userName; } set { _userName = value; } }
        private string userPassword { get { return _userPassword; } set { _userPassword = value; } }
        private string applicationName { get { return strMessageBoxCaption; } set { strMessageBoxCaption = value; } }
        /// <summary>
        /// isrun and isrunning are one flag, isConverting.
        /// </summary>
        private bool isrun { get { return isConverting; } set { isConverting = value; } }
        private bool isrunning { get { return isConverting; } set { isConverting = value; } }
        private bool pausePressed { get { return blnPaused; } set { blnPaused = value; } }
        private bool multipleMailboxes { get { return blMultipleMailboxes; } set { blMultipleMailboxes = value; } }
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo selectedMailboxInfo { get { return targetMailboxInfo; } set { targetMailboxInfo = value; } }
        private Aspose.Email.PersonalInfo.Contact[] mailboxes { get { return contacts; } set { contacts = value; } }
        private int progress;
        private bool backupSucceded;
        private string statusString = string.Empty;
        /// <summary>
        /// Button and status texts for starting, resuming and waiting.
        /// </summary>
        private string StartString = "Start";
        private string ResumeString = "Resume";
        private string PleaseWaitString = "Please wait...";

        /// <summary>
        /// Tree and message checks under older names, each passing straight to its implementation.
        /// </summary>
        private List<string> onBeforeExpand(TreeNodeCollection treenodes, ref List<string> current_dirs) { return GetCheckedPaths(treenodes, ref current_dirs); }
        private void AddSubDirectories(string strDirectory, TreeNode curParentNode) { SourceB(strDirectory, curParentNode); }
        private bool IsExchangeMessage(string strFile) { return IsTextPickerMessage(strFile); }
        private void cancelOperations() { StopProgress(); }
        // a start: the option, the stop and error flags a run left cleared, Stop shown; Back waits for the run's end, Next asks to abort it
        private void setMainOptionExecuted(int option) { exceptionOption = option; blnStop = blnMigrationError = false; buttonStop.Visible = true; control_btn_Back.Enabled = false; btn_Next.Text = "Process Started"; }

        /// <summary>
        /// Each starter calls one driver; the starters that use Invoke run it on the UI thread and
        /// block the calling thread until it returns.
        /// </summary>
        private void lotusDirectRequestProc() { DoIsinotesRunning(); }
        private void naiveRequestProc() { Invoke(new Action(MigrateExchange)); }
        private void outlook97() { MigrateToMsg(); }
        private void eudoraRequestProc() { MigrateFolderStructure(); }
        private void evolutionRequestProc() { MigrateToMboxPerMessage(); }
        private void outlookXXxRequestProc()
        {
            // the PST goes into the destination folder the wizard made, named after the source folder
            string strFolder = txtLogFile.Text;
            // With txtLogFile "D:\Out" and source "C:\Mail\Work", the box becomes
            // "D:\Out\Work.pst"; a source without a backslash gives LastIndexOf -1, so the whole
            // string is used, and the box is set back to the folder after the conversion.
            Invoke(new Action(() => txtLogFile.Text = strFolder + @"\" + strSourceDirectory.Substring(strSourceDirectory.LastIndexOf('\\') + 1) + ".pst"));
            ConvertMboxFilesToPst();
            Invoke(new Action(() => txtLogFile.Text = strFolder));
        }
        private void thunderbirdRequestProc() { MigrateToMboxSubstructure(); }
        private void office365RequestProc() { MigratePSTFilesToOffice365_and_GoogleWorkspace(); }
        private void batRequestProc() { FillMailboxesFormat2(); }
        private void toutlookRequestProc() { MigratePSTFilesToOutlook(); }
        private void entourageRequestProc() { FillMailboxesArchive(); }
        /// <summary>
        /// Runs the IMAP panel's start handler on the UI thread, just as a click would.
        /// </summary>
        private void batMacRequestProc() { Invoke(new EventHandler(btnStartToMigration_Click), this, EventArgs.Empty); }
        private void postRequestProc() { MigrateToPdf(); }
        private void macMailRequestProc() { Start(); }
        private void iceWarpRequestProc() { FillMailboxesFormat16(); }
        private void evolutionIMAPRequestProc() { SourceFolderStructure(); }
        private void realCommonZipWorkerProc() { DoQueuedMigration(); }
        /// <summary>
        /// The port that the wizard read goes into the IMAP target port before the upload reads it.
        /// </summary>
        private void IMAPBackup() { iImapTargetPort = ServerPort; ImportToImapServer(); }
        /// <summary>
        /// BackUp follows either Exchange path.
        /// </summary>
        private void ExchangeBackGroundProcess() { if (blImportEws) ImportEWS(); else StartMigration(); BackUp(); }
        private void MigrateLotus() { blnMigrationError = false; DoIsinotesRunning(); }
        // connected from the account boxes as the Exchange / Office 365 starts do, then ImportEWS runs
        private void MigrateExchange() { blImportEws = true; blnMigrationError = false; if (dRadioButton == DstRadioButton.Office365) Office365Option(); else ExchangeServerOption(); }

        /// <summary>A message file: its head holds the header lines of a mail.</summary>
        private bool IsTextPickerMessage(string strFile)
        {
            using (StreamReader reader = new StreamReader(strFile))
            {
                string line;
                // Reads at most 100 lines and stops at the first empty line, which ends a mail's
                // headers, or at the end of the file. Matching is case-insensitive on the start of
                // a line, so "subject: Hi" counts but "X-From:" does not, and a file that starts
                // with an empty line gives false.
                for (int i = 0; i < 100 && (line = reader.ReadLine()) != null && line.Length > 0; i++)
                {
                    if (line.StartsWith("From:", StringComparison.OrdinalIgnoreCase) || line.StartsWith("Subject:", StringComparison.OrdinalIgnoreCase)
                        || line.StartsWith("Message-ID:", StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        private void FindExchangeMaildirSubfolders(TreeNode node, string strTitle)
        {
            // Only relabels the node; node must not be null.
            node.Text = strTitle;
        }

        /// <summary>Shows the wizard page; the tree page reads the source box (in the \ form), the destination page lists the ticked folders in the mapping grid.</summary>
        private void checkConvTypeHasEvoExitDir(int page)
        {
            // The source path is written back to both the field and the box, so later reads see
            // backslashes.
            ShowStep(page - 1);
            if (page == 3)
                strSourceDirectory = txtSourceDirectory.Text = ToWindowsPath(txtSourceDirectory.Text);
            if (page == 4)
            {
                txtDestination.Visible = true;   // the Mapping tab's Select destination hides it as txtTargetPath
                // The grid is rebuilt on each visit to page 4, and every row starts with source
                // equal to destination, which MappedFolder treats as unmapped; earlier mappings
                // are lost.
                dataGridView1.Rows.Clear();
                foreach (object folder in srcFoldersList)
                    dataGridView1.Rows.Add(folder, folder, "...");
            }
        }

        // the online entries run the target that "Save as" names, as the footer's Start does
        private void workAuxThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker's thread, and Invoke blocks it until the click handler has
            // returned on the UI thread.
            Invoke(new EventHandler(buttonStartConvert_Click), this, EventArgs.Empty);
        }

        /// <summary>The format panel's start: cmbFormat's number is the option.</summary>
        private void buttonStartConvert_Click(object sender, EventArgs e)
        {
            if (workThread != null && workThread.IsAlive)
                return;   // one run at a time
            // The number before the first space: "0 PST" gives 0, and a text of "24 …" gives 24.
            exceptionOption = int.Parse(cmbFormat.Text.Split(' ')[0]);
            // Options below 21 write local output and need a destination, whereas 21 and above go
            // to servers; a box holding only spaces counts as empty.
            if (exceptionOption < 21 && this.txtDestination.Text.Trim() == String.Empty)
            {
                String strError = "You Must Specify An Output Directory Message";
                MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                return;
            }
            StartConvert();
        }

        private void StartConvert()
        {
            setMainOptionExecuted(exceptionOption);
            // For example, 23 or 29 goes to IMAPOption, 25 to ExchangeServerOption, 24 to
            // Office365Option, and 5 or 31 to the background process.
            if (exceptionOption == 21 || exceptionOption == 23 || (exceptionOption >= 27 && exceptionOption <= 30))
                IMAPOption();
            else if (exceptionOption == 22 || exceptionOption == 25 || exceptionOption == 26)
                ExchangeServerOption();
            else if (exceptionOption == 24)
                Office365Option();
            else
                OnUiThread_StartBackgroundProcess();
        }

        /// <summary>The local run of the format panel: the driver whose saving type is the option.</summary>
        private void BackGroundProcess()
        {
            // A number with no case, such as 11 or 14, runs no converter, but BackUp still runs.
            switch (exceptionOption)
            {
                case 0: ConvertMboxFilesToPst(); break;
                case 1: MigrateToMsg(); break;
                case 2: FillMailboxesFormat2(); break;
                case 3: Start(); break;
                case 4: MigrateFolderStructure(); break;
                case 5: MigrateToPdf(); break;
                case 6: MigratePSTFilesToOutlook(); break;
                case 7: MigratePSTFilesToOffice365_and_GoogleWorkspace(); break;
                case 8: MigratePSTFilesToO365andGoogle(); break;
                case 9: DoQueuedMigration(); break;
                case 10: DoIsinotesRunning(); break;
                case 12: MigrateToMboxSubstructure(); break;
                case 13: MigrateToMboxPerMessage(); break;
                case 16: FillMailboxesFormat16(); break;
                case 19: SourceFolderStructure(); break;
                case 20: MigrateWithWordConversion(); break;
                case 22: FillMailboxesArchive(); break;
            }
            BackUp();
        }

        /// <summary>
        /// Stage 0 (before connecting) empties the list of mailboxes; stage 1 lists those the server has, for the user to pick
        /// the one to run, and gives each first-level folder the mailbox of its name (user or user@domain) to go to.
        /// </summary>
        private void ShowMailboxSelection(int stage)
        {
            // Any stage other than 1 acts as stage 0: the list is emptied and hidden, and so are
            // the addresses.
            lstMailboxes.Items.Clear();
            lstMailboxes.Visible = stage == 1;
            mailboxAddresses.Clear();
            if (stage == 1)
            {
                lstMailboxes.BringToFront();
                foreach (Aspose.Email.PersonalInfo.Contact mailbox in mailboxes)
                    lstMailboxes.Items.Add(mailbox.DisplayName);
                // mailboxAddresses stays aligned by index with the folder names: a folder with no
                // match gets an empty string, and when several mailboxes match, the last one wins.
                // For example, a folder named sales matches a mailbox named sales or one that
                // starts with sales@.
                foreach (string folder in mailboxFolderNames)
                {
                    string address = string.Empty;
                    foreach (Aspose.Email.PersonalInfo.Contact mailbox in mailboxes)
                    {
                        if (mailbox.DisplayName.Equals(folder, StringComparison.OrdinalIgnoreCase) || mailbox.DisplayName.StartsWith(folder + "@", StringComparison.OrdinalIgnoreCase))
                            address = mailbox.DisplayName;
                    }
                    mailboxAddresses.Add(address);
                }
            }
        }

        /// <summary>-1: the signed-in user's own mailbox; else the mailbox at that place in the list.</summary>
        private void SetSelectedMailbox(int index)
        {
            // A mailbox picked from the list is looked up by its display name and is also stored
            // in mailboxInfo, so code that reads mailboxInfo afterwards uses that mailbox.
            selectedMailboxInfo = index < 0 ? mailboxInfo : Client.GetMailboxInfo(mailboxes[index].DisplayName);
            if (index >= 0)
                mailboxInfo = selectedMailboxInfo;
        }

        private void lstMailboxes_DoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, SelectedIndex is -1, which keeps the signed-in user's
            // mailbox, and the backup then runs.
            SetSelectedMailbox(lstMailboxes.SelectedIndex);
            ExchangeServerBackup();
        }

        /// <summary>Dock.txt, the wizard's log, in the log folder.</summary>
        private void fnAppendLineInDockFile(string strLine)
        {
            // AppendAllText creates Dock.txt if it is missing; the folder is strLogPath under its
            // wizard name.
            File.AppendAllText(iostrBaseDir + @"\Dock.txt", strLine + Environment.NewLine);
        }

        /// <summary>One wizard page back.</summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Going from page 4 to page 3 shows step 2; EnableElemnts enables Back only above page
            // 2.
            intWizardPageIndex--;
            ShowStep(intWizardPageIndex - 1);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>The destination in the \ form: the file for "0 PST", else a folder.</summary>
        private void btnBrowseDestination_Click(object sender, EventArgs e)
        {
            // Only the exact text "0 PST" asks for a file; every other format asks for a folder.
            if (cmbFormat.Text == "0 PST")
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    txtDestination.Text = ToWindowsPath(saveFileDialog.FileName);
            }
            else
            {
                // FolderSelectDialog already returns the path with backslashes.
                FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
                if (fsd.ShowDialog(Handle))
                    txtDestination.Text = fsd.FileName;
            }
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            // The quotes keep a path with spaces as one argument to Explorer.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + txtDestination.Text + "\"");
        }

        private void chkShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // The '\0' character shows the password as plain text, and '*' masks it again.
            txtPassword.PasswordChar = chkShowPassword.Checked ? '\0' : '*';
        }
    }
}
