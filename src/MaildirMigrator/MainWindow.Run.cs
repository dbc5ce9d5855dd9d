/*
 * Gives the run's shared state the several names that the drivers use. Each alias property reads
 * and writes a single backing field, so a stop set through Stop, m_cancel or blCancelMigration is
 * the same blnStop that every other name sees. Every log call is routed through WriteToLogFile,
 * and every end-of-run call through StopProgress, which queues the window's reset on the UI
 * thread. ToWindowsPath and TopMostMessageBox are shared helpers for paths and for message boxes
 * raised from worker threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaildirMigrator
{
    /// <summary>
    /// The run's state as the drivers of the several window generations name it: one field, the other names over it.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// These three, along with boolStopMigration and blnAbortProcess in the wizard file, all
        /// set blnStop, so a stop set under any one name is seen under all the others.
        /// </summary>
        private bool Stop { get { return blnStop; } set { blnStop = value; } }
        private bool m_cancel { get { return blnStop; } set { blnStop = value; } }
        private bool blCancelMigration { get { return blnStop; } set { blnStop = value; } }

        /// <summary>
        /// Both names read strSourceDirectory and turn null into an empty string, so callers can
        /// take Length or Substring safely, but the setter stores null as given.
        /// </summary>
        private string strCurrentMailbox { get { return strSourceDirectory ?? string.Empty; } set { strSourceDirectory = value; } }
        private string strSelectedSourceFolder { get { return strSourceDirectory ?? string.Empty; } set { strSourceDirectory = value; } }

        private string strCurrentFolderPath = string.Empty;
        private string strFilePath { get { return strCurrentFolderPath; } set { strCurrentFolderPath = value; } }
        private string szFolderName2 { get { return strCurrentFolderPath; } set { strCurrentFolderPath = value; } }

        /// <summary>
        /// blSomeFoldersToBeRemoved is this same flag, and setMainOptionExecuted clears it at each
        /// start.
        /// </summary>
        private bool blnMigrationError;
        private bool blSomeFoldersToBeRemoved { get { return blnMigrationError; } set { blnMigrationError = value; } }

        /// <summary>
        /// These names and iostrBaseDir in the wizard all share strLogPath, so whatever is set
        /// through one name is what the others read, whether it is a file path or a folder.
        /// </summary>
        private string strLogFilePath { get { return strLogPath; } set { strLogPath = value; } }
        private string strLogFileDirectory { get { return strLogPath; } set { strLogPath = value; } }
        private string OutputPath { get { return strTempPath; } set { strTempPath = value; } }

        /// <summary>
        /// Shares _emailTo with exceptionOption, which holds the option number of the current run.
        /// </summary>
        private int iOutputChoice { get { return _emailTo; } set { _emailTo = value; } }
        private string strImapTargetUsername { get { return _userName; } set { _userName = value; } }
        private string strImapTargetPassword { get { return _userPassword; } set { _userPassword = value; } }
        private bool blCustomLogEnable;

        private Aspose.Email.Storage.Mbox.MboxrdStorageWriter mbox_mbox { get { return writer; } set { writer = value; } }
        private Domino.NotesSession OutputNotesSession { get { return notesSession; } set { notesSession = value; } }
        private Domino.NotesDatabase OutputNotesDb { get { return notesTargetDatabase; } set { notesTargetDatabase = value; } }

        private bool bIsGoogleSuite { get { return blMultipleMailboxes; } set { blMultipleMailboxes = value; } }
        /// <summary>
        /// strMailboxArray and mailboxFolderNames both wrap this list, so assigning a new list
        /// through either one replaces it for both; ShowMailboxSelection reads it as
        /// mailboxFolderNames.
        /// </summary>
        private List<string> cboLstMsgIds = new List<string>();
        private List<string> strMailboxArray { get { return cboLstMsgIds; } set { cboLstMsgIds = value; } }
        private List<string> mailboxFolderNames { get { return cboLstMsgIds; } set { cboLstMsgIds = value; } }

        private void WriteLog(string logMessage) { WriteToLogFile(logMessage); }
        private void append_update_log(string logMessage) { WriteToLogFile(logMessage); }
        private void WriteLogFile(string logMessage) { WriteToLogFile(logMessage); }
        private void Log(string logMessage) { WriteToLogFile(logMessage); }

        /// <summary>
        /// BeginInvoke queues the reset and returns at once, so a worker thread that ends a run
        /// does not wait for the UI, and the steps then run on the UI thread.
        /// </summary>
        private void StopProgress()
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                Cursor = Cursors.Default;
                // While workThread is alive, buttonStartConvert_Click refuses to start, so
                // clearing it here is what allows the next run.
                workThread = null;   // the run has ended: Stop and Start act as before it
                threadEndDisableSettings(0);
                // Re-enables the account inputs and the wizard buttons, and restores the Next
                // text.
                EnableElemnts();
            }));
        }

        /// <summary>
        /// End-of-run names used by the different drivers; each one queues the same reset.
        /// </summary>
        private void Do_last_steps() { StopProgress(); }
        private void ClearAll() { StopProgress(); }
        private void RestoreDefaultCursor() { StopProgress(); }
        private void reset_controls() { StopProgress(); }

        /// <summary>A path the system hands over with / in the \ form that the code splits.</summary>
        internal static string ToWindowsPath(string path)
        {
            // Only the slashes change, for example "C:/Mail/Inbox" becomes "C:\Mail\Inbox"; path
            // must not be null, because Replace is called on it.
            return path.Replace('/', '\\');
        }

        /// <summary>Message boxes of the runs, shown over the window from any thread.</summary>
        internal static class TopMostMessageBox
        {
            public static DialogResult Show(string text, string caption)
            {
                return Show(text, caption, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
            {
                // Uses the first open form as the owner; with no open forms the box is shown
                // without an owner.
                Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                // From another thread, Invoke runs this overload again on the owner's thread,
                // where InvokeRequired is false, and blocks the caller until the user closes the
                // box, then returns the result.
                if (owner != null && owner.InvokeRequired)
                    return (DialogResult)owner.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons)));
                return MessageBox.Show(owner, text, caption, buttons);
            }
        }
    }
}
