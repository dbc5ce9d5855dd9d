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
        private bool Stop { get { return blnStop; } set { blnStop = value; } }
        private bool c3626c55499dbbf5fa8b00cedd6930bb6 { get { return blnStop; } set { blnStop = value; } }
        private bool m_cancel { get { return blnStop; } set { blnStop = value; } }
        private bool blCancelMigration { get { return blnStop; } set { blnStop = value; } }

        private string c981da3b75afa6d51f177665c2c37d5a0 { get { return strSourceDirectory ?? string.Empty; } set { strSourceDirectory = value; } }
        private string strCurrentMailbox { get { return strSourceDirectory ?? string.Empty; } set { strSourceDirectory = value; } }
        private string strSelectedSourceFolder { get { return strSourceDirectory ?? string.Empty; } set { strSourceDirectory = value; } }

        private string c79c041fab765ffa2a00e787c95cb5f75 = string.Empty;
        private string strFilePath { get { return c79c041fab765ffa2a00e787c95cb5f75; } set { c79c041fab765ffa2a00e787c95cb5f75 = value; } }
        private string szFolderName2 { get { return c79c041fab765ffa2a00e787c95cb5f75; } set { c79c041fab765ffa2a00e787c95cb5f75 = value; } }

        private string strMessageBoxCaption { get { return c14718e18ee8eeed2427b55922313b01c; } set { c14718e18ee8eeed2427b55922313b01c = value; } }
        private string opencgi { get { return c14718e18ee8eeed2427b55922313b01c; } set { c14718e18ee8eeed2427b55922313b01c = value; } }
        private string ConstRegKeyTitle { get { return c14718e18ee8eeed2427b55922313b01c; } set { c14718e18ee8eeed2427b55922313b01c = value; } }

        private bool c902e321dc0f9b4dd4dcb2008e63bf130;
        private bool blnMigrationError { get { return c902e321dc0f9b4dd4dcb2008e63bf130; } set { c902e321dc0f9b4dd4dcb2008e63bf130 = value; } }
        private bool blSomeFoldersToBeRemoved { get { return c902e321dc0f9b4dd4dcb2008e63bf130; } set { c902e321dc0f9b4dd4dcb2008e63bf130 = value; } }

        private string c5a2cb5e50813a3583467c2903a9c817b { get { return strLogPath; } set { strLogPath = value; } }
        private string strLogFilePath { get { return strLogPath; } set { strLogPath = value; } }
        private string strLogFileDirectory { get { return strLogPath; } set { strLogPath = value; } }
        private string OutputPath { get { return c8f171e6749fa21600e99245905eae7fd; } set { c8f171e6749fa21600e99245905eae7fd = value; } }

        private int iOutputChoice { get { return _emailTo; } set { _emailTo = value; } }
        private int ce0acaf768455bd100ce065f009309ddd { get { return _emailTo; } set { _emailTo = value; } }
        private string strImapTargetAddress { get { return _crFolderString; } set { _crFolderString = value; } }
        private string c7d20c26a88deceee3ae058e3fb1cef88 { get { return _crFolderString; } set { _crFolderString = value; } }
        private string strImapTargetUsername { get { return _userName; } set { _userName = value; } }
        private string c16804bb5ca41494327e305d3be2fd076 { get { return _userName; } set { _userName = value; } }
        private string strImapTargetPassword { get { return _userPassword; } set { _userPassword = value; } }
        private string c030fb16f5b464538daa7d644451c8cfa { get { return _userPassword; } set { _userPassword = value; } }
        private int iImapTargetPort { get { return _serProtocolType; } set { _serProtocolType = value; } }
        private int c23f265ef853394f8b2c2337605b513fb { get { return _serProtocolType; } set { _serProtocolType = value; } }
        private int iImapClientType { get { return _google; } set { _google = value; } }
        private int c5283429fbc4785c66aab1361d2c5526f { get { return _google; } set { _google = value; } }
        private bool blCustomLogEnable;
        private bool cec4c428ce42d1182bd01fb6df6f1da96 { get { return blCustomLogEnable; } set { blCustomLogEnable = value; } }

        private Aspose.Email.Storage.Mbox.MboxrdStorageWriter mbox_mbox { get { return writer; } set { writer = value; } }
        private Aspose.Email.Storage.Mbox.MboxrdStorageWriter c09f26e8e5c2a33032c9ca3fcd0700d2a { get { return writer; } set { writer = value; } }
        private SautinSoft.UseOffice useOfficeConverter { get { return use; } set { use = value; } }
        private SautinSoft.UseOffice c5542e44cf6e9316c3354bdd2fdf16616 { get { return use; } set { use = value; } }
        private Domino.NotesSession OutputNotesSession { get { return notesSession; } set { notesSession = value; } }
        private Domino.NotesSession c65b4d3636e61b230245b899b83f771e6 { get { return notesSession; } set { notesSession = value; } }
        private Domino.NotesDatabase OutputNotesDb { get { return notesTargetDatabase; } set { notesTargetDatabase = value; } }
        private Domino.NotesDatabase c0ed837069503f7a6bfad30ddeb9e543c { get { return notesTargetDatabase; } set { notesTargetDatabase = value; } }

        private bool blMultipleMailboxes { get { return cdf9d2d34bef5390d519079c871f276a2; } set { cdf9d2d34bef5390d519079c871f276a2 = value; } }
        private bool bIsGoogleSuite { get { return cdf9d2d34bef5390d519079c871f276a2; } set { cdf9d2d34bef5390d519079c871f276a2 = value; } }
        private List<string> cboLstMsgIds = new List<string>();
        private List<string> cea033451eb0c7d2a8d53c16b16815212 { get { return cboLstMsgIds; } set { cboLstMsgIds = value; } }
        private List<string> strMailboxArray { get { return cboLstMsgIds; } set { cboLstMsgIds = value; } }
        private List<string> mailboxFolderNames { get { return cboLstMsgIds; } set { cboLstMsgIds = value; } }

        private void cd41294938f8872b1d3779128cd0c41f9(string logMessage) { WriteToLogFile(logMessage); }
        private void WriteLog(string logMessage) { WriteToLogFile(logMessage); }
        private void createtarfile(string logMessage) { WriteToLogFile(logMessage); }
        private void append_update_log(string logMessage) { WriteToLogFile(logMessage); }
        private void CreateLogWindow(string logMessage) { WriteToLogFile(logMessage); }
        private void WriteLogFile(string logMessage) { WriteToLogFile(logMessage); }
        private void Log(string logMessage) { WriteToLogFile(logMessage); }
        private void CopyEmailCsvTextFiles(string logMessage) { WriteToLogFile(logMessage); }

        private void StopProgress()
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                Cursor = Cursors.Default;
                workThread = null;   // the run has ended: Stop and Start act as before it
                threadEndDisableSettings(0);
                EnableElemnts();
            }));
        }

        private void cce20999e0e7c3c59a563cf22b7c84e3b() { StopProgress(); }
        private void Do_last_steps() { StopProgress(); }
        private void ClearAll() { StopProgress(); }
        private void Close_LogFile() { StopProgress(); }
        private void EndLogWindow() { StopProgress(); }
        private void DeleteLogFile() { StopProgress(); }
        private void RestoreDefaultCursor() { StopProgress(); }
        private void reset_controls() { StopProgress(); }

        /// <summary>A path the system hands over with / in the \ form that the code splits.</summary>
        internal static string ToWindowsPath(string path)
        {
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
                Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                if (owner != null && owner.InvokeRequired)
                    return (DialogResult)owner.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons)));
                return MessageBox.Show(owner, text, caption, buttons);
            }
        }
    }
}
