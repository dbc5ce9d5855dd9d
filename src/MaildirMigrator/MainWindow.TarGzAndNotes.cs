/*
 * Runs the two migration passes over the queued mail files and reports how each run ended.
 * DoQueuedMigration walks srcMboxFiles, reading srcFoldersList at the same index. It rebuilds each
 * file's folder path under the destination folder, hands the file to ReadFolderStructure with the
 * value 9, then packs the destination into a .tar.gz and deletes the folder once the archive is
 * written. DoIsinotesRunning first opens a Notes session and creates a target database from a
 * template at the destination path, then walks the same lists, passing 10 and a MappedFolder
 * result. Both loops stop early on blnStop, record per-file failures in blnMigrationError and the
 * log, and finish with StopProgress, completion dialogs and Explorer windows for the log file and
 * output folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Domino;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        #region Private_Properties_and_Methods START HERE.  6-Oct-2012 00:12

        /// <summary>
        /// Converts every queued file into a folder tree under txtDestination.Text and then
        /// archives that tree. A file that throws is logged and skipped, so one bad file does not
        /// stop the rest.
        /// </summary>
        private void DoQueuedMigration()
        {
            try
            {
                // Marks where the relative part of each file path begins; it is reset whenever
                // strSourceDirectory is derived again for a file below.
                int intSourceDirectoryLength = strSourceDirectory.Length;
                string strCurMailFolder = String.Empty;
                int intCounter = 0;
                int intArrayCounter = 0;
                string strDatabaseTitle, strParentFolderName;
                DirectoryInfo curdirectory;
                // srcFoldersList is read at the same index, so entry i of both lists describes the
                // same file.
                for (intArrayCounter = 0; intArrayCounter < this.srcMboxFiles.Count; intArrayCounter++)
                {
                    try
                    {
                        // blnStop is checked once per file, so a stop takes effect only after the
                        // current file finishes; the archive and report steps after the loop still
                        // run.
                        if (blnStop)
                        {
                            break;
                        }

                        try
                        {

                            // With no selected source folder, the source root is derived from each
                            // file's own path. The search starts at index 3 to step over a drive
                            // prefix: "C:\Mail\Inbox\1.eml" gives index 7 and root "C:\Mail". A
                            // file directly under "C:\" has no later backslash, so the root
                            // becomes its first three characters, "C:\".
                            if (strSelectedSourceFolder.Length == 0)
                            {
                                int intNabiWeu75 = this.srcMboxFiles[intArrayCounter].ToString().IndexOf("\\", 3);
                                if (!(intNabiWeu75 == -1))
                                {
                                    string strSourcedirectorytoeval2 =
                                        this.srcMboxFiles[intArrayCounter].ToString().Substring(0, intNabiWeu75);
                                    this.strSourceDirectory = strSourcedirectorytoeval2;
                                    intSourceDirectoryLength = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[intArrayCounter].ToString().Substring(0, 3);
                                    intSourceDirectoryLength = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Splits the path into a file name (extension stripped below) and its
                        // containing folder.
                        string strMailFileName = String.Empty;
                        int intLastBackSlash34675 = (this.srcMboxFiles[intArrayCounter].ToString().LastIndexOf('\\'));
                        if (!(intLastBackSlash34675 == -1))
                        {
                            strMailFileName = (this.srcMboxFiles[intArrayCounter].ToString().Substring((intLastBackSlash34675 + 1)));
                            strCurrentFolderPath = this.srcMboxFiles[intArrayCounter].ToString().Substring(0, intLastBackSlash34675);
                            string strTemplongmsgdir = strCurrentFolderPath;
                            // Folder paths longer than 40 characters are cut to their last 40
                            // characters and given the "\\?\" prefix; a 50-character folder loses
                            // its first 10 characters. The result goes into the
                            // strCurrentFolderPath field, not a local.
                            if (strTemplongmsgdir.Length > 40)
                            {
                                strTemplongmsgdir = strTemplongmsgdir.Remove(0, (strTemplongmsgdir.Length - 40));
                                strTemplongmsgdir = "\\\\?\\" + strTemplongmsgdir;
                            }

                            strCurrentFolderPath = strTemplongmsgdir;
                            intLastBackSlash34675 = (strMailFileName.LastIndexOf('.'));
                            if (!(intLastBackSlash34675 == -1))
                                strMailFileName = strMailFileName.Substring(0, intLastBackSlash34675);
                        }

                        // The output root is the destination plus the last segment of the source
                        // root. Source "C:\Mail" with destination "D:\Out" gives "D:\Out\Mail",
                        // which is created if missing. A source root without a backslash maps
                        // straight to the destination.
                        strDatabaseTitle = String.Empty;
                        strParentFolderName = String.Empty;
                        intLastBackSlash34675 =
                            (strSourceDirectory.LastIndexOf('\\'));
                        if (!(intLastBackSlash34675 == -1))
                        {
                            strParentFolderName = (strSourceDirectory.Substring((intLastBackSlash34675 + 1)));
                            strDatabaseTitle = strParentFolderName;
                            try
                            {
                                strDatabaseTitle = ((txtDestination.Text) + '\\' + strDatabaseTitle);
                                if ((!Directory.Exists(strDatabaseTitle)))
                                    curdirectory = Directory.CreateDirectory(strDatabaseTitle);

                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            strDatabaseTitle = txtDestination.Text;
                        }

                        // A drive root "C:\" already ends in a backslash, so its length is lowered
                        // from 3 to 2. Substring(length + 1) then starts at index 3, just as
                        // "C:\Mail" (length 7) starts at index 8, past "C:\Mail\".
                        if (intSourceDirectoryLength == 3)
                            intSourceDirectoryLength = 2;
                        string strSubfolderName, strSubfolderNameList;
                        // Each folder segment of the relative path is appended to strDatabaseTitle
                        // and created if absent, leaving only the file name. For example,
                        // "Inbox\2012\1.eml" yields ...\Mail\Inbox and then ...\Mail\Inbox\2012.
                        // The loop is entered only when the source root contains a backslash, and
                        // it ends when strSubfolderName has none left.
                        if (((intSourceDirectoryLength + 1) < (srcMboxFiles[intArrayCounter].ToString().Length)))
                        {
                            strSubfolderName = (srcMboxFiles[intArrayCounter].ToString().Substring((intSourceDirectoryLength + 1)));
                            intLastBackSlash34675 =
                                (strSourceDirectory.LastIndexOf('\\'));
                            while ((intLastBackSlash34675 != -1))
                            {
                                intLastBackSlash34675 = strSubfolderName.IndexOf('\\');
                                if (!(intLastBackSlash34675 == -1))
                                {
                                    strSubfolderNameList = (strSubfolderName.Substring(0, intLastBackSlash34675));
                                    // Both branches append the segment; only the missing case
                                    // creates the directory.
                                    bool blNabirq7463 = Directory.Exists((strDatabaseTitle + '\\' + strSubfolderNameList));
                                    if (!blNabirq7463)
                                    {
                                        strDatabaseTitle = (strDatabaseTitle + '\\' + strSubfolderNameList);
                                        curdirectory = Directory.CreateDirectory(strDatabaseTitle);
                                    }
                                    else
                                    {
                                        strDatabaseTitle = (strDatabaseTitle + '\\' + strSubfolderNameList);
                                    }
                                    strSubfolderName =
                                        (strSubfolderName.Remove(0,
                                            (intLastBackSlash34675 + 1)));
                                }
                            }
                        }


                        // intCounter numbers the files within a run of one folder: paths A\1, A\2,
                        // B\1 in that order give 1, 2, 1. A folder that comes back after another
                        // one restarts at 1. A path without a backslash uses the list index
                        // instead.
                        string strCurFolder = String.Empty;
                        intLastBackSlash34675 = (srcMboxFiles[intArrayCounter].ToString().LastIndexOf('\\'));
                        if (!(intLastBackSlash34675 == -1))
                        {
                            strCurFolder = srcMboxFiles[intArrayCounter].ToString().Substring(0, intLastBackSlash34675);
                            {
                                if (strCurFolder == strCurMailFolder || strCurMailFolder.Length == 0)
                                    intCounter += 1;
                                else
                                    intCounter = 1;
                            }
                            strCurMailFolder = strCurFolder;
                        }
                        else
                        {
                            intCounter = intArrayCounter;
                        }

                        // Passes the per-folder number, the rebuilt output folder, the
                        // srcFoldersList entry and the full file path. This pass passes 9 and an
                        // empty sixth argument, where DoIsinotesRunning passes 10 and a
                        // MappedFolder result.
                        this.ReadFolderStructure(intCounter, 9, null, strDatabaseTitle,
                            srcFoldersList[intArrayCounter].ToString(), "", null, null, null, null,
                            srcMboxFiles[intArrayCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        // The flag outlives the loop and adds the cleanup dialog at the end.
                        blnMigrationError = true;
                        WriteToLogFile(srcMboxFiles[intArrayCounter] + " " + ex.Message);
                    }
                }

                // Packs the whole destination folder into strTarGzFilePath with Chilkat.Tar. Each
                // step runs only if the previous one returned true. The folder is deleted
                // recursively only after WriteTarGz succeeds, so on a false result or an exception
                // the folder stays and no error is shown.
                try
                {
                    string strtarfilepath = this.txtDestination
                        .Text;
                    UpdateHandler(-1);
                    Chilkat.Tar targiz = new Chilkat.Tar();
                    bool btartargiz;
                    btartargiz = targiz.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
                    if (btartargiz)
                    {
                        targiz.WriteFormat = "Tar_Gz";
                        btartargiz = targiz.AddDirRoot(strtarfilepath);
                        if (btartargiz)
                        {
                            btartargiz = targiz.WriteTarGz(strTarGzFilePath);
                            if (btartargiz)
                            {
                                UpdateHandler(-2);
                                // After this line the archive is the only copy of the converted
                                // output.
                                Directory.Delete(strtarfilepath, true);
                            }
                        }
                    }
                }
                catch
                {
                }


                // The wording depends on blnStop. The message names the archive if it exists,
                // otherwise the destination folder, so a failed archive step still reports where
                // the output is.
                string strAllComplete;
                if (blnStop)
                    strAllComplete = variableConstants_MaildirMigrator.strAllConversionComplete;
                else
                    strAllComplete = variableConstants_MaildirMigrator.strAllRestoreComplete;
                strAllComplete = strAllComplete + variableConstants_MaildirMigrator.strTarFilePath +
                                 (File.Exists(strTarGzFilePath) ? strTarGzFilePath : txtDestination.Text.Trim());
                // Becomes the archive's folder with a trailing backslash: "D:\Out.tar.gz" gives
                // "D:\". If the path has no backslash it stays empty, Directory.Exists("") is
                // false, and the final Explorer step is skipped.
                string strtempstrtarfilepath = String.Empty;
                int tarpath = strTarGzFilePath.LastIndexOf('\\');
                if (!(tarpath == -1))
                {
                    strtempstrtarfilepath = strTarGzFilePath.Substring(0);
                    strtempstrtarfilepath = (strtempstrtarfilepath.Remove(tarpath + 1));

                }

                try

                {
                    // Writes two closing log lines: the archive folder after a constant prefix,
                    // then a constant chosen by blnStop.
                    string strEventFilterCheckFile =
                        variableConstants_MaildirMigrator.sEventFilterCheckStartPath + strtempstrtarfilepath;
                    WriteToLogFile(strEventFilterCheckFile);
                    if (blnStop)
                    {
                        string[] EventfilterCheck = new string[]
                        {
                            variableConstants_MaildirMigrator.sEventFilterConversionDone
                        };
                        WriteToLogFile(string.Concat(EventfilterCheck));

                    }
                    else
                    {
                        string[] EventfilterCheck = new string[]
                        {
                            variableConstants_MaildirMigrator.sEventFilterRestoreDone
                        };
                        WriteToLogFile(string.Concat(EventfilterCheck));

                    }
                }
                catch
                {
                }

                // StopProgress is queued before the modal dialogs appear.
                StopProgress();

                MainWindow.TopMostMessageBox.Show(strAllComplete,
                    strMessageBoxCaption);
                if (blnMigrationError)
                {
                    strAllComplete = variableConstants_MaildirMigrator.strCleanUpTemporaryFiles;
                    MainWindow.TopMostMessageBox.Show(strAllComplete,
                        strMessageBoxCaption);

                }

                // MigrationComplete.txt in strLogFilePath is opened only if it already exists;
                // nothing in this method writes it.
                var txtFilePathToSave = strLogFilePath + "\\" + "MigrationComplete.txt";
                if (File.Exists(txtFilePathToSave))
                {
                    System.Diagnostics.Process proc =
                        System.Diagnostics.Process.Start("explorer.exe", txtFilePathToSave);
                }

                if (Directory.Exists(strtempstrtarfilepath))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strtempstrtarfilepath);
                }
            }

            catch (System.Exception errmsg)
            {
                MessageBox.Show(errmsg.Message);
            }
        }

        /// <summary>
        /// Second pass over the same file list, writing into a Notes database instead of a folder
        /// tree. If the session or the target database cannot be created, it shows an error, calls
        /// StopProgress and returns before any file is processed.
        /// </summary>
        private void DoIsinotesRunning()
        {
            try
            {
                string strOpenDirectory = String.Empty;
                string strVersion = String.Empty;
                string strErrMsg;
                try
                {
                    StartProgress(-1);
                    // A failed Initialize drops into the catch below with the "Notes not running"
                    // message.
                    notesSession = new NotesSessionClass();
                    notesSession.Initialize("");
                    String strnotesver = notesSession.NotesVersion;
                    strnotesver = strnotesver.Replace(variableConstants_MaildirMigrator.strBuild, "");
                    // Keeps the first three characters after strBuild is removed. A version string
                    // shorter than three characters makes Substring throw, which also ends in the
                    // "Notes not running" message.
                    strVersion = strnotesver.Substring(0, 3);
                    if (strVersion.Length > 0)
                    {
                        strVersion = strVersion.Replace(variableConstants_MaildirMigrator.strApostr, "");
                        strVersion = strVersion.Replace(variableConstants_MaildirMigrator.strApos, "");
                    }
                }
                catch
                {
                    strErrMsg = variableConstants_MaildirMigrator.strLoadErrorMsgLN + variableConstants_MaildirMigrator
                        .strLoadErrorMsgNotesNotRunning;
                    MainWindow.TopMostMessageBox.Show(strErrMsg,
                        strMessageBoxCaption, MessageBoxButtons.OK);
                    StopProgress();
                    return;

                }

                NotesDatabase curdatabase = null;


                try
                {
                    notesSourceDatabase = null;
                    notesTargetDatabase = null;
                    string strProblemServerName = txtDestination.Text;
                    // The template path combines two constants around the version, so the
                    // installed Notes version selects the template. Server "" in GetDatabase and
                    // CreateFromTemplate means the local machine. The new database is created at
                    // txtDestination.Text, and strDominoAdmin gets reader access.
                    string strDirName = variableConstants_MaildirMigrator.strLogParentFolder + strVersion +
                                        variableConstants_MaildirMigrator.strLogSubFolderMaildirMigrator;
                    curdatabase = notesSession.GetDatabase("", strDirName, true);
                    notesTargetDatabase = curdatabase.CreateFromTemplate("", strProblemServerName, true);
                    notesTargetDatabase.GrantAccess(variableConstants_MaildirMigrator.strDominoAdmin,
                        Domino.ACLLEVEL.ACLLEVEL_READER);
                }
                catch
                {

                    strErrMsg = variableConstants_MaildirMigrator.strLoadErrorMsgLN + variableConstants_MaildirMigrator
                        .strLoadErrorMsgCannotCreateLogFile;
                    MainWindow.TopMostMessageBox.Show(strErrMsg,
                        strMessageBoxCaption, MessageBoxButtons.OK);
                    StopProgress();
                    return;

                }

                // Set for the rest of the run; nothing in this method clears it.
                blNsfURL = true;
                int intSourceDirectoryLength = strSourceDirectory.Length;
                int intCounter = 0;
                int intArrayCounter = 0;
                for (intArrayCounter = 0; intArrayCounter < this.srcMboxFiles.Count; intArrayCounter++)
                {
                    try
                    {
                        if (blnStop)
                            break;
                        // Holds the file name without its extension. strCurrentFolderPath is
                        // shortened to 40 characters with the prefix, exactly as in
                        // DoQueuedMigration.
                        string strCurMigrationTime = String.Empty;
                        int intLastBackSlash =
                            (srcMboxFiles[intArrayCounter].ToString().LastIndexOf('\\'));
                        if (!(intLastBackSlash == -1))
                        {
                            strCurMigrationTime =
                                (srcMboxFiles[intArrayCounter].ToString().Substring((intLastBackSlash + 1)));
                            strCurrentFolderPath = srcMboxFiles[intArrayCounter].ToString().Substring(0, intLastBackSlash);
                            string strTemplongmsgdir = strCurrentFolderPath;
                            if (strTemplongmsgdir.Length > 40)
                            {
                                strTemplongmsgdir = strTemplongmsgdir.Remove(0, (strTemplongmsgdir.Length - 40));
                                strTemplongmsgdir = "\\\\?\\" + strTemplongmsgdir;
                            }

                            strCurrentFolderPath = strTemplongmsgdir;
                            intLastBackSlash =
                                (strCurMigrationTime.LastIndexOf('.'));
                            if (!(intLastBackSlash == -1))
                                strCurMigrationTime = strCurMigrationTime.Substring(0, intLastBackSlash);
                        }



                        // Keeps the source root's own last segment. With source "C:\Mail", file
                        // "C:\Mail\Inbox\1.eml" becomes "Mail\Inbox\1.eml" and then "Mail\Inbox".
                        // A remainder without a backslash gives "". When the path is not longer
                        // than the source root plus one character, the file name stem is used
                        // instead.
                        string strSubFolderName = string.Empty;
                        // Recomputed for each file, with no drive-root adjustment like the one in
                        // DoQueuedMigration.
                        intSourceDirectoryLength = strSourceDirectory.Length;
                        if ((intSourceDirectoryLength + 1) < (this.srcMboxFiles[intArrayCounter].ToString().Length))
                        {
                            //only when not at the directory level

                            intLastBackSlash = (strSourceDirectory.LastIndexOf('\\'));
                            if (!(intLastBackSlash + 1 >= (srcMboxFiles[intArrayCounter].ToString().Length)))
                            {
                                strSubFolderName = (srcMboxFiles[intArrayCounter].ToString().Substring((intLastBackSlash + 1)));
                                intLastBackSlash = (strSubFolderName.LastIndexOf('\\'));
                                if (!(intLastBackSlash == -1))
                                {
                                    strSubFolderName = (strSubFolderName.Substring(0, intLastBackSlash));
                                }
                                else
                                {
                                    strSubFolderName = "";
                                }
                            }
                        }
                        else
                        {
                            strSubFolderName = strCurMigrationTime;
                        }

                        // Same per-folder numbering as DoQueuedMigration: consecutive files in one
                        // folder count up, and a folder change restarts at 1.
                        string strCurFolder = String.Empty;
                        intLastBackSlash =
                        (srcMboxFiles[intArrayCounter].ToString().LastIndexOf('\\'));
                        if (!(intLastBackSlash == -1))
                        {
                            strCurFolder = (srcMboxFiles[intArrayCounter].ToString().Substring(0, intLastBackSlash));
                            if (strCurFolder == strOpenDirectory || strOpenDirectory.Length == 0)
                                intCounter += 1;
                            else
                                intCounter = 1;
                            strOpenDirectory = strCurFolder;
                        }
                        else
                        {
                            intCounter = intArrayCounter;
                        }





                        try
                        {
                            // Passes 10, an empty output folder and the MappedFolder result for
                            // this file. The inner catch logs and continues, so a failure here
                            // does not reach the outer catch, which covers the path handling
                            // above.
                            ReadFolderStructure(intCounter, 10, null, "", srcFoldersList[intArrayCounter].ToString(),
                                MappedFolder(intArrayCounter, strSubFolderName), null, null, null, null,
                                (srcMboxFiles[intArrayCounter].ToString()));
                        }
                        catch (Exception ex)
                        {
                            blnMigrationError = true;
                            WriteToLogFile(srcMboxFiles[intArrayCounter] + " " + ex.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        blnMigrationError = true;
                        WriteToLogFile(srcMboxFiles[intArrayCounter] + " " + ex.Message);
                    }
                }


                try
                {
                    // Drops the session and database references after the loop; the next run
                    // assigns new ones at its start.
                    notesSourceDatabase = null;
                    notesTargetDatabase = null;
                    curdatabase = null;
                    notesSession = null;
                }
                catch
                {
                }



                string strAllComplete;
                if (blnStop)
                    strAllComplete = variableConstants_MaildirMigrator.strAllConversionComplete;
                else
                    strAllComplete = variableConstants_MaildirMigrator.strAllRestoreComplete;
                // This report names the destination path itself, since this pass writes no
                // archive.
                string strPath = txtDestination.Text.Trim();
                strAllComplete = strAllComplete + variableConstants_MaildirMigrator.strTarFilePath +
                                 strPath;
                try
                {
                    string strEventFilterCheckFile = variableConstants_MaildirMigrator.sEventFilterCheckStartPath +
                                                     txtDestination.Text.Trim();
                    WriteToLogFile(strEventFilterCheckFile);
                    if (blnStop)
                    {
                        string[] EventfilterCheck = new string[]
                        {
                            variableConstants_MaildirMigrator.sEventFilterConversionDone
                        };
                        WriteToLogFile(string.Concat(EventfilterCheck));

                    }
                    else
                    {
                        string[] EventfilterCheck = new string[]
                        {
                            variableConstants_MaildirMigrator.sEventFilterRestoreDone
                        };
                        WriteToLogFile(string.Concat(EventfilterCheck));

                    }
                }
                catch
                {
                }

                // Becomes the folder holding the destination, with a trailing backslash:
                // "D:\Out\Mail.nsf" gives "D:\Out\". It stays empty without a backslash, and then
                // Explorer is not opened.
                string strParentPath = String.Empty;
                int intPathBackSlash = txtDestination.Text.LastIndexOf('\\');
                if (!(intPathBackSlash == -1))
                {
                    strParentPath = txtDestination.Text.Substring(0);
                    strParentPath = strParentPath.Remove(intPathBackSlash + 1);
                }

                StopProgress();
                MainWindow.TopMostMessageBox.Show(strAllComplete,
                        strMessageBoxCaption);
                if (blnMigrationError)
                {
                    strAllComplete = variableConstants_MaildirMigrator.strCleanUpTemporaryFiles;
                    MainWindow.TopMostMessageBox.Show(strAllComplete,
                            strMessageBoxCaption);
                }

                var txtFilePathToSave = strLogFilePath + "\\" + "MigrationComplete.txt";
                if (File.Exists(txtFilePathToSave))
                {
                    System.Diagnostics.Process proc =
                        System.Diagnostics.Process.Start("explorer.exe", txtFilePathToSave);
                }

                if (Directory.Exists(strParentPath))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strParentPath);
                }

            }
            catch (System.Exception errmsg)
            {
                // Unlike the outer handler in DoQueuedMigration, this one also calls StopProgress.
                MessageBox.Show(errmsg.Message);
                StopProgress();
            }
        }

        #endregion

        /// <summary>The archive DoQueuedMigration writes: the destination folder packed next to it.</summary>
        private string strTarGzFilePath { get { return txtDestination.Text.Trim().TrimEnd('\\') + ".tar.gz"; } }

        /// <summary>A run starts: busy cursor, Stop on, Convert off (StopProgress undoes it).</summary>
        private void StartProgress(int count)
        {
            // BeginInvoke queues the change on the thread that owns the form's handle and returns
            // without waiting, so callers on any thread can use it.
            BeginInvoke(new MethodInvoker(delegate
            {
                Cursor = Cursors.WaitCursor;
                threadEndDisableSettings(1);
            }));
        }

        /// <summary>Archive hook: -1 the archive is being written (no end known), -2 it is written.</summary>
        private void UpdateHandler(int state)
        {
            // Any state other than -1 selects Blocks, and only -2 fills the bar to Maximum.
            BeginInvoke(new MethodInvoker(delegate
            {
                progressBar.Style = state == -1 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                if (state == -2)
                    progressBar.Value = progressBar.Maximum;
            }));
        }
    }
}
