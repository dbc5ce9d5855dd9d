/*
 * Drives the wizard's forward button: each click either checks the current page and advances
 * intWizardPageIndex, or, on the final pages, builds and starts the conversion job on a background
 * thread. Moving to page 3 requires a source directory and starts an asynchronous tree load.
 * Moving to page 4 gathers the selected folder paths through onBeforeExpand and fills
 * srcMboxFiles, srcFoldersList and cboLstMsgIds from them. From page 5 on, a click never advances
 * the page. It either asks whether to abort a running job, or checks the destination settings,
 * writes a run header to the dock log, picks an output folder and starts the worker chosen by
 * intCmbIndexToMainOptionMigratorTools. The caption "Process Started" on btn_Next is the state
 * that switches a click between starting and aborting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace MaildirMigrator
{
	public partial class MainWindow : System.Windows.Forms.Form
	{

		/// <summary>
		/// Handles every forward click. intWizardPageIndex+1 is the page being moved to, and the
		/// index is only incremented at the bottom. Any early return (a failed check, a started
		/// job, an abort prompt) therefore leaves the wizard on its current page.
		/// </summary>
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
            // Leaving page 2 for page 3 needs a source directory. When the box is empty, the tab
            // caption becomes a prompt, a warning is shown, and the index stays where it was.
            if (intWizardPageIndex+1 == 3 && txtSourceDirectory.Text.Length==0)
            {
                wizControl.SelectedTab.Text = "PLEASE SELECT MAILBOX FOLDER(S)";
                String strError = "You Must Select At Least One Mailbox Folder For Conversion";
                MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
            }
            else
            {

                // Entering page 4 turns the selected tree folders into the source lists. A click
                // that ends here still falls through to the increment below, unless no folder was
                // selected.
                if (intWizardPageIndex+1 == 4)
                {
                    // onBeforeExpand fills al through the ref parameter alongside the list it
                    // returns. al[i] is later read at the same index as list[i], so the two are
                    // expected to line up entry for entry.
                    List<string> al = new List<string>();
                    // Next is disabled for the duration of the synchronous walk and re-enabled
                    // before the empty-selection check, so the early return below never leaves it
                    // disabled.
                    btn_Next.Enabled = false;

                    List<string> list = onBeforeExpand(srcDirTree.Nodes, ref al);

                    btn_Next.Enabled = true;
                    // An empty selection keeps the user on page 3 with a warning. The lists built
                    // on an earlier visit are left as they were.
                    if (list.Count == 0)
                    {
                        String strError = "You Must Select At Least One Mailbox Folder For Conversion";
                        MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                        MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                        return;
                    }

                    List<string> val2 = list;

                    // The three collections are cleared before rebuilding, so going back and
                    // forward again replaces the earlier selection instead of appending to it.
                    cboLstMsgIds.Clear();
                    srcMboxFiles.Clear();
                    srcFoldersList.Clear();
                    strSourceDirectory = txtSourceDirectory.Text;
                    ListSelectedPath = val2;
                    // For each selected entry, the directory part of its path in al is rebuilt. It
                    // is then filed under srcMboxFiles and srcFoldersList, and its first folder
                    // below the source directory is recorded once in cboLstMsgIds.
                    for (int i = 0; i < val2.Count; i++)
                    {
                        string dirpath = "";
                        string code = al[i].ToString();
                        // Splits the path at each backslash and keeps every segment before the
                        // last one, each followed by a backslash. For example, "C:\Mail\Inbox\cur"
                        // yields the segments "C:", "Mail" and "Inbox", giving dirpath
                        // "C:\Mail\Inbox\", while "cur" is dropped. A path with no backslash
                        // yields an empty dirpath.
                        while (true)
                        {
                            int intCodeIndex = code.IndexOf('\\');
                            if (intCodeIndex == -1) break;
                            string code_substr = code.Substring(0, intCodeIndex);
                            try
                            {
                                // The segment was cut before the first backslash, so it holds
                                // none. LastIndexOf returns -1, Substring throws, and the empty
                                // catch leaves the segment unchanged.
                                string code_removed_lastslash = code_substr.Substring(0, code_substr.LastIndexOf(@"\"));
                                code_substr = code_removed_lastslash;
                            }
                            catch (Exception ex) { }

                            dirpath += code_substr + @"\";
                            // Removes the consumed segment and its backslash so the next pass
                            // finds the following separator.
                            code = code.Remove(0, intCodeIndex + 1);
                        }
                        // The first-level folder is only worked out when the entry lies below the
                        // source root (and a source directory is set), or whenever boolStdReader
                        // is on. For example, source "C:\Mail" with dirpath "C:\Mail\" skips this
                        // branch, but "C:\Mail\Inbox\" enters it.
                        if (
                            (
                                dirpath != strSourceDirectory + @"\" && strSourceDirectory.Length > 0
                            ) || boolStdReader
                            )
                        {
                            // The paths are added before the first-level name is worked out, so a
                            // failure in the try below still leaves the entry queued for
                            // conversion.
                            srcMboxFiles.Add(dirpath);
                            srcFoldersList.Add(val2[i].ToString());
                            try
                            {
                                string newfolderlevel1 = dirpath;
                                // Strips the source directory and the following backslash. With
                                // source "C:\Mail" and dirpath "C:\Mail\Inbox\cur\" this leaves
                                // "Inbox\cur\", which the next lines cut to "Inbox". A dirpath
                                // shorter than the source makes Substring throw, and the outer
                                // catch skips the name.
                                newfolderlevel1 = newfolderlevel1.Substring(strSourceDirectory.Length + 1);
                                int tmpIdx = newfolderlevel1.IndexOf('\\');
                                if (tmpIdx != -1)
                                {
                                    newfolderlevel1 = newfolderlevel1.Substring(0, tmpIdx);
                                }
                                bool boolExistsAlready = false;
                                // Linear duplicate check against the names gathered so far in this
                                // click.
                                for (int i2 = 0; i2 < cboLstMsgIds.Count; i2++)
                                {
                                    try
                                    {
                                        // A match at position 0 with equal lengths amounts to a
                                        // case-insensitive equality test. So "inbox" and "Inbox"
                                        // count as the same folder and only the first spelling is
                                        // kept.
                                        if (newfolderlevel1.IndexOf(cboLstMsgIds[i2], 0, newfolderlevel1.Length, StringComparison.OrdinalIgnoreCase) == 0 && cboLstMsgIds[i2].Length == newfolderlevel1.Length)
                                        {
                                            boolExistsAlready = true;
                                            break;
                                        }
                                    }
                                    catch { }
                                }
                                // Empty names are skipped. This happens when dirpath ends right
                                // after the source directory and its separator.
                                if (!boolExistsAlready && newfolderlevel1.Length > 0)
                                {
                                    cboLstMsgIds.Add(newfolderlevel1);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // Entries at the source root, or any entry when no source directory is
                            // set, are still queued for conversion without a first-level name.
                            // With boolStdReader on, every entry already went through the branch
                            // above, so this branch adds nothing.
                            if (!boolStdReader)
                            {
                                srcMboxFiles.Add(dirpath);
                                srcFoldersList.Add(val2[i].ToString());
                            }
                        }
                    }

                }
                else
                {

                    // Clicks from page 4 onward land here and always return at the end of this
                    // block, so the page index never grows past 4 through this handler.
                    if (intWizardPageIndex + 1 >= 5)
                    {
                        try
                        {
                            // The caption doubles as the running flag: it is set to "Process
                            // Started" whenever a job is launched below. A click while the caption
                            // is set becomes an abort prompt instead of a second launch.
                            if (btn_Next.Text == "Process Started")
                            {
                                // The worker thread is paused while the confirmation dialog is
                                // open and resumed afterwards, whichever answer is given. Only
                                // blnAbortProcess carries the choice.
                                if (workThread != null && workThread.IsAlive)
                                    workThread.Suspend();
                                DialogResult dialogResult = MessageBox.Show("Are You Sure You Want To Abort The Process ?", strMsgCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                // A No answer resets blnAbortProcess to false, so an earlier Yes
                                // is overwritten by a later No.
                                if (dialogResult == DialogResult.Yes)
                                    blnAbortProcess = true;
                                else
                                    blnAbortProcess = false;
                                if (workThread != null && workThread.IsAlive)
                                    workThread.Resume();
                            }
                            else
                            {
                                // Start path. Copies the source directory for the conversion code
                                // and sizes the progress bar to one step per queued source folder.
                                strIOSourceRConvDir = strSourceDirectory;
                                workProgress.Maximum = srcMboxFiles.Count;
                                // An empty queue stops the launch here, before any log line is
                                // written or any folder is created.
                                if (srcMboxFiles.Count == 0)
                                {
                                    String strError = "You Must Select At Least One Mailbox Folder For Conversion";
                                    MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                    MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                    return;
                                }
                                // "IMAP EXPORT" is the default output name. It is only replaced
                                // when local-file-system output is chosen below, and the value
                                // later decides whether a timestamp folder is added.
                                strOutputDirectory = "IMAP EXPORT";
                                // The destination checks below only run when
                                // chkBoxDestImapDirectory is checked. Each checked option needs
                                // its matching text box filled, and the first empty one ends the
                                // click with a warning.
                                if (chkBoxDestImapDirectory.Checked)
                                {
                                    if (chkBoxDestImapServer.Checked)
                                    {
                                        if (txtImapServer.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify An IMAP Server For IMAP Export !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    if (chkBoxDestImapLogin.Checked)
                                    {
                                        if (txtImapSrvLogin.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify An IMAP Server Login For IMAP Export !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    // This check reads the POP3 option and its server box, though
                                    // it sits among the IMAP checks.
                                    if (chkBoxDestPop3Directory.Checked)
                                    {
                                        if (txtDestPop3.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify An POP3 Server For POP3 Export !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    if (chkBoxDestImapPasswd.Checked)
                                    {
                                        if (txtImapSrvPasswd.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify An IMAP Server Password For IMAP Export !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    if (chkBoxDestOutlookXp.Checked)
                                    {
                                        if (txtDstMapiProfile.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify A MAPI Profile For MAPI Export !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                    }
                                    // For local-file-system output, the destination folder typed
                                    // by the user becomes strOutputDirectory. That name is
                                    // appended to the desktop path further down.
                                    if (chkBoxDestLocalFileSystem.Checked)
                                    {
                                        if (txtEvoDestinationDir.Text.Length == 0)
                                        {
                                            String strError = "You Must Specify A Destination Folder For EvoMail Conversion !";
                                            MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                            MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                            return;
                                        }
                                        strOutputDirectory = txtEvoDestinationDir.Text;
                                    }
                                }
                                // Writes a run header to Dock.txt under iostrBaseDir. The whole
                                // block is wrapped so that a logging failure never stops the
                                // launch.
                                try
                                {
                                    string dockFile = iostrBaseDir + @"\Dock.txt";
                                    // When the log already exists, two blank lines are appended
                                    // first to separate this run from the previous one.
                                    if (File.Exists(dockFile))
                                    {
                                        fnAppendLineInDockFile("");
                                        fnAppendLineInDockFile("");
                                    }
                                    DateTime dtime = DateTime.Now;
                                    // The "yyyyMMdd.HHmmss" format produces a sortable stamp of
                                    // the form date, dot, time to the second. The same format
                                    // names the timestamp folders further down.
                                    string strTimeIOWorkDockStr = dtime.ToString("yyyyMMdd.HHmmss");
                                    string strEnvelop = "Log Timestamp" + ":" + strTimeIOWorkDockStr;
                                    fnAppendLineInDockFile("Log File Start" + " -------");
                                    fnAppendLineInDockFile(strEnvelop);
                                    fnAppendLineInDockFile("Log File Start" + " -------");
                                    // Writes a source label picked by the combo index. Indexes 0
                                    // through 30 each have a label, and any other value writes no
                                    // source line.
                                    if (intCmbIndexToMainOptionMigratorTools == 0)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Lotus Domino");
                                    else if (intCmbIndexToMainOptionMigratorTools == 1)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Exchange");
                                    else if (intCmbIndexToMainOptionMigratorTools == 2)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Linux Mail Directory");
                                    else if (intCmbIndexToMainOptionMigratorTools == 3)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Mail Server 3.5");
                                    else if (intCmbIndexToMainOptionMigratorTools == 4)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Macintosh Mac Apple Mail App");
                                    else if (intCmbIndexToMainOptionMigratorTools == 5)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Outlook Express");
                                    else if (intCmbIndexToMainOptionMigratorTools == 6)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Outlook x86");
                                    else if (intCmbIndexToMainOptionMigratorTools == 7)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Outlook x64");
                                    else if (intCmbIndexToMainOptionMigratorTools == 8)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Mozilla Thunderbird");
                                    else if (intCmbIndexToMainOptionMigratorTools == 9)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Outlook For Office 365");
                                    else if (intCmbIndexToMainOptionMigratorTools == 10)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "The BAT! Standard Version For Windows");
                                    else if (intCmbIndexToMainOptionMigratorTools == 11)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "NovellGroupWise");
                                    else if (intCmbIndexToMainOptionMigratorTools == 12)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Toutlook");
                                    else if (intCmbIndexToMainOptionMigratorTools == 13)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Entourage");
                                    else if (intCmbIndexToMainOptionMigratorTools == 14)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "The BAT! For Mac OSX");
                                    else if (intCmbIndexToMainOptionMigratorTools == 15)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Apple MAC Mail");
                                    else if (intCmbIndexToMainOptionMigratorTools == 16)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Opera For Mac OSX");
                                    else if (intCmbIndexToMainOptionMigratorTools == 17)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Live.com & Hotmail.com & MSN.com");
                                    else if (intCmbIndexToMainOptionMigratorTools == 18)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "IceWarp Mail");
                                    else if (intCmbIndexToMainOptionMigratorTools == 19)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Evolution");
                                    else if (intCmbIndexToMainOptionMigratorTools == 20)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Lotus Notes");
                                    else if (intCmbIndexToMainOptionMigratorTools == 21)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Exchange Server");
                                    else if (intCmbIndexToMainOptionMigratorTools == 22)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "IceWarp Server");
                                    else if (intCmbIndexToMainOptionMigratorTools == 23)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "Microsoft Exchange EDB");
                                    else if (intCmbIndexToMainOptionMigratorTools == 24)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "ZIP Files & Folders(.zip)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 25)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "RAR Files & Folders(.rar)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 26)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "7-ZIP Files & Folders(.7z)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 27)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "LZH Files & Folders(.lzh)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 28)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "TAR Files & Folders(.tar)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 29)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "ZSTD Files & Folders(.zstd)");
                                    else if (intCmbIndexToMainOptionMigratorTools == 30)
                                        fnAppendLineInDockFile("Source Mail Database" + ":" + "VM Files & Folders(.vm)");
                                }
                                catch { }

                                // setMainOptionExecuted is called with -1 before the output folder
                                // is chosen and any worker is started.
                                setMainOptionExecuted(-1);
                                
                                DateTime OcalTime = DateTime.Now;
                                string strTimeNow = OcalTime.ToString(@"yyyyMMdd.HHmmss");
                                // The top log folder is built on the desktop. For example, with a
                                // local destination named "Out" it becomes Desktop\Out. With the
                                // default name it becomes Desktop\IMAP EXPORT\ plus the timestamp,
                                // so repeated runs get separate folders.
                                strLogFileOutDirTop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                                if (strOutputDirectory != "IMAP EXPORT")
                                    strLogFileOutDirTop += @"\" + strOutputDirectory;
                                else
                                    strLogFileOutDirTop += @"\" + strOutputDirectory + @"\" + strTimeNow;
                                // Indexes 21 through 30 skip the output-folder check and run on
                                // the workAuxThread background worker instead of a dedicated
                                // thread.
                                if (intCmbIndexToMainOptionMigratorTools == 21 || intCmbIndexToMainOptionMigratorTools == 22 || intCmbIndexToMainOptionMigratorTools == 23 || intCmbIndexToMainOptionMigratorTools == 24 || intCmbIndexToMainOptionMigratorTools == 25 || intCmbIndexToMainOptionMigratorTools == 26 || intCmbIndexToMainOptionMigratorTools == 27 || intCmbIndexToMainOptionMigratorTools == 28 || intCmbIndexToMainOptionMigratorTools == 29 || intCmbIndexToMainOptionMigratorTools == 30)
                                {
                                    DateTime dtimes = DateTime.Now;
                                    string strTimeNows = dtimes.ToString(@"yyyyMMdd.HHmmss");
                                    // For these sources the output box is overwritten with the
                                    // timestamp alone, so the job's output name always reflects
                                    // the moment of launch.
                                    this.txtLogFile.Text = strTimeNows;
                                    btn_Next.Text = "Process Started";
                                    cboSourceMailReader.Enabled = false;
                                    cboEwsAuthenticationMethod.Enabled = false;
                                    // Client is set to null before the background worker starts,
                                    // so the worker does not see a value from an earlier run.
                                    Client = null;

                                    try
                                    {
                                        // The combo texts are trimmed in place before the worker
                                        // starts, so stray spaces in an entered value are removed.
                                        this.cboSourceMailReader.Text = this.cboSourceMailReader.Text.Trim();
                                        this.cboEwsAuthenticationMethod.Text = this.cboEwsAuthenticationMethod.Text.Trim();
                                    }
                                    catch { }
                                    // RunWorkerAsync throws if the worker is still busy from an
                                    // earlier run. The outer catch then cancels operations and
                                    // shows the exception.
                                    workAuxThread.RunWorkerAsync();
                                }
                                else if (this.txtLogFile.Text.Trim() == String.Empty)
                                {
                                    this.cancelOperations();
                                    String strError = "You Must Specify An Output Directory Message";
                                    MessageBoxButtons messageButtons = MessageBoxButtons.OK;
                                    MessageBox.Show(strError, strMsgCaption, messageButtons, MessageBoxIcon.Warning);
                                    return;
                                }
                                else if (this.txtLogFile.Text.Trim() != String.Empty)
                                {
                                    // In file-export mode the output directory is created up
                                    // front, except for index 17, which builds its own folder
                                    // below. A worker method is then bound by index, and several
                                    // indexes share a method.
                                    if (strExportMode == "FILE EXPORT")
                                    {
                                        if (intCmbIndexToMainOptionMigratorTools != 17 && !Directory.Exists(this.txtLogFile.Text))
                                        {
                                            Directory.CreateDirectory(this.txtLogFile.Text);
                                        }

                                        // Indexes 2, 3 and 11 all run outlook97, and indexes 6 and
                                        // 7 share one worker. Neither index 0 nor index 14 has a
                                        // branch in this mode.
                                        if (intCmbIndexToMainOptionMigratorTools == 2 || intCmbIndexToMainOptionMigratorTools == 3)
                                        {
                                            workThread = new Thread(new ThreadStart(this.outlook97));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 1)
                                        {
                                            workThread = new Thread(new ThreadStart(this.naiveRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 4)
                                        {
                                            workThread = new Thread(new ThreadStart(this.eudoraRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 5)
                                        {
                                            workThread = new Thread(new ThreadStart(this.evolutionRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 6 || intCmbIndexToMainOptionMigratorTools == 7)
                                        {
                                            workThread = new Thread(new ThreadStart(this.outlookXXxRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 8)
                                        {
                                            workThread = new Thread(new ThreadStart(this.thunderbirdRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 9)
                                        {
                                            workThread = new Thread(new ThreadStart(this.office365RequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 10)
                                        {
                                            workThread = new Thread(new ThreadStart(this.batRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 11)
                                        {
                                            workThread = new Thread(new ThreadStart(this.outlook97));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 12)
                                        {
                                            workThread = new Thread(new ThreadStart(this.toutlookRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 13)
                                        {
                                            workThread = new Thread(new ThreadStart(this.entourageRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 15)
                                        {
                                            // Index 15 gets two folders. strPostOutputDir points
                                            // at a timestamp folder under the typed directory,
                                            // with a trailing backslash, while txtLogFile is
                                            // extended with "IMAP EXPORT" and created at once. For
                                            // example, "D:\Out" gives "D:\Out\<stamp>\" and
                                            // "D:\Out\IMAP EXPORT".
                                            DateTime OcalTimes = DateTime.Now;
                                            string strTimeNows = OcalTimes.ToString(@"yyyyMMdd.HHmmss");
                                            strPostOutputDir = this.txtLogFile.Text;
                                            strPostOutputDir = strPostOutputDir + @"\" + strTimeNows + @"\";
                                            this.txtLogFile.Text = this.txtLogFile.Text + @"\" + "IMAP EXPORT";
                                            Directory.CreateDirectory(this.txtLogFile.Text);
                                            workThread = new Thread(new ThreadStart(this.postRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 16)
                                        {
                                            workThread = new Thread(new ThreadStart(this.macMailRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 17 || intCmbIndexToMainOptionMigratorTools == 18)
                                        {
                                            // For indexes 17 and 18 the browse controls are hidden
                                            // and disabled before the work folder is built, so
                                            // that folder cannot be changed during the run.
                                            me365DirectoryBrowseControl.Enabled = false;
                                            me365DirectoryBrowseControl.Visible = false;
                                            lbl365DirectoryBrowse.Visible = false;
                                            {
                                                // A failure to create the top work folder is ignored
                                                // here. The unprotected CreateDirectory calls below
                                                // will still throw into the outer catch.
                                                if (!Directory.Exists(strIOTopWorkDockSubfolderDir))
                                                {
                                                    try
                                                    {
                                                        Directory.CreateDirectory(strIOTopWorkDockSubfolderDir);
                                                    }
                                                    catch { }
                                                }
                                                DateTime Ucal = DateTime.Now;
                                                string strTimeNows = Ucal.ToString(@"yyyyMMdd.HHmmss");
                                                strIODestTopOStrSubfolderDir = strIOTopWorkDockSubfolderDir + @"\" + "WebEdition" + @"\" + strTimeNows;
                                                Directory.CreateDirectory(strIOTopWorkDockSubfolderDir + @"\" + "WebEdition");
                                                // The final value has a trailing backslash, and the
                                                // same path is written to txtLogFile. The worker
                                                // therefore sees WebEdition\<stamp>\ under
                                                // strIOTopWorkDockSubfolderDir as its output.
                                                strIODestTopOStrSubfolderDir = strIOTopWorkDockSubfolderDir + @"\" + "WebEdition" + @"\" + strTimeNows + @"\";
                                                Directory.CreateDirectory(strIODestTopOStrSubfolderDir);
                                                txtLogFile.Text = strIODestTopOStrSubfolderDir;
                                                workThread = new Thread(new ThreadStart(this.iceWarpRequestProc));
                                            }
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 19)
                                        {
                                            workThread = new Thread(new ThreadStart(this.evolutionIMAPRequestProc));
                                        }
                                        else if (intCmbIndexToMainOptionMigratorTools == 20)
                                        {
                                            workThread = new Thread(new ThreadStart(this.realCommonZipWorkerProc));
                                        }
                                        // Setting the caption here routes the next click to the
                                        // abort prompt. The back button is disabled so the user
                                        // cannot return to earlier pages while the job runs.
                                        if (workThread != null)
                                        {
                                            btn_Next.Text = "Process Started";
                                            control_btn_Back.Enabled = false;
                                            // The browse controls are only locked when they are
                                            // visible. Indexes 17 and 18 have already hidden them.
                                            if (me365DirectoryBrowseControl.Visible)
                                            {
                                                me365DirectoryBrowseControl.Enabled = false;
                                                txt365DirectoryBrowse.Enabled = false;
                                            }
                                        }
                                        // Start is called outside the null check. If no branch
                                        // above assigned workThread and no earlier thread is held,
                                        // this throws into the outer catch, which cancels and
                                        // shows the error.
                                        workThread.Start();
                                    }
                                    else if (strExportMode == "IMAP EXPORT")
                                    {
                                        // In IMAP-export mode only indexes 0 and 14 bind a worker.
                                        // Unlike file mode, the back button stays enabled here.
                                        if (intCmbIndexToMainOptionMigratorTools == 0)
                                            workThread = new Thread(new ThreadStart(this.lotusDirectRequestProc));
                                        else if (intCmbIndexToMainOptionMigratorTools == 14)
                                            workThread = new Thread(new ThreadStart(this.batMacRequestProc));
                                        if (workThread != null)
                                        {
                                            btn_Next.Text = "Process Started";
                                            if (me365DirectoryBrowseControl.Visible)
                                            {
                                                me365DirectoryBrowseControl.Enabled = false;
                                                txt365DirectoryBrowse.Enabled = false;
                                            }
                                        }
                                        workThread.Start();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            this.cancelOperations();
                            MessageBox.Show(ex.ToString());
                        }
                        return;
                    }
                }

                // Reached only by clicks that did not return above. The page index advances by
                // one, and checkConvTypeHasEvoExitDir is called with the new value.
                intWizardPageIndex++;
                checkConvTypeHasEvoExitDir(intWizardPageIndex);

                // On arriving at page 3, the tree state and folder names are reset and the wait
                // indicators are shown. The tree is then loaded on the workTreeThread background
                // worker, so the window stays responsive while it fills.
                if (intWizardPageIndex == 3)
                {
                    // boolTreeLoaded is set to false before the loader starts, so the tree reads
                    // as not loaded until the new load runs.
                    boolTreeLoaded = false;
                    if (srcFFolders != null)
                        srcFFolders.Nodes.Clear();
                    if (srcDirTree != null)
                        srcDirTree.Nodes.Clear();
                    cboLstMsgIds.Clear();
                    lbl_imgmsg_wait.Visible = true;
                    img_wait.Visible = true;
                    // RunWorkerAsync throws if the tree worker is still busy, for example after a
                    // quick back-and-forward to page 3. Nothing here catches that exception.
                    workTreeThread.RunWorkerAsync();
                }
            }
		}


	}
}
