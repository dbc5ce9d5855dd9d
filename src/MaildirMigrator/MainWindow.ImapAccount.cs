/*
 * Checks the credentials typed for a target IMAP mailbox, makes sure the destination folder exists
 * on that server, and then starts the migration. GmailOption first calls ErrorForLoginCredentials,
 * which tries up to three host attempts with the MailBee Imap client. If that fails, GmailOption
 * repeats the same steps with the Aspose ImapClient. Both paths write the chosen host, port, login
 * name, password and folder flags into shared fields that MigrationToMethod and DoMigration read
 * later. imapClient_CancelorCloseEvent moves itself onto the UI thread, disables the inputs and
 * starts DoMigration on a new thread.
 */
using Aspose.Email.Clients.Imap;
using MailBee.ImapMail;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        #region Variables
        /// <summary>
        /// Target selector. The code in this file handles the values 21, 23, 27, 28, 29 and 30;
        /// only 30 takes its host and port from txtServer and txtPort.
        /// </summary>
        private int _emailTo;
        private Button btnStartToMigration;
        private Panel pnlContiner;
        private TextBox _txtEmailID;
        private TextBox _txtPassword;
        private Button btnContinue;
        private TextBox _txtMailID;
        private TextBox txtPort;
        private TextBox txtServer;
        /// <summary>
        /// Records which client library proved usable: 1 after the MailBee check succeeds, 0 when
        /// GmailOption falls back to the Aspose client.
        /// </summary>
        private int iImapClientType;
        /// <summary>
        /// Set to true whenever the plain folder name could not be created and the "[Total
        /// Mail]"-prefixed name was created instead.
        /// </summary>
        private bool _folders;
        private int iImapTargetPort;
        /// <summary>
        /// Holds the typed login name at first. On a successful first attempt it is replaced by the
        /// name actually used, including any appended suffix.
        /// </summary>
        private string _userName;
        private string _userPassword;
        /// <summary>
        /// Host of the most recent connection attempt. The fallback branches overwrite it, so after
        /// a fallback succeeds it names the fallback host that migration will use.
        /// </summary>
        private string strImapTargetAddress;
        /// <summary>
        /// Returns true only if some attempt logged in and found or created the destination folder.
        /// On false, GmailOption takes the Aspose path. When a field is empty, the method shows a
        /// warning, re-enables the form and returns false.
        /// </summary>
        private bool ErrorForLoginCredentials()
        {
            Imap imapClient = null;
            bool folderError = false;
            // Whitespace-only input counts as empty because both values are trimmed before the
            // comparison.
            if (_txtEmailID.Text.Trim() == string.Empty || _txtPassword.Text.Trim() == string.Empty)
            {
                // Any selector value not listed leaves the message empty, so the warning box still
                // appears, just with no text.
                string msgString = string.Empty;
                if (_emailTo == 21)
                    msgString = Constants.YahooNewuserNameAndPassword;
                else if (_emailTo == 27)
                    msgString = Constants.HotmailNewuserNameAndPassword;
                else if (_emailTo == 23)
                    msgString = Constants.GmailNewuserNameAndPassword;
                else if (_emailTo == 28)
                    msgString = Constants.aolNewuserNameAndPassword;
                else if (_emailTo == 29)
                    msgString = Constants.icloudNewuserNameAndPassword;
                else if (_emailTo == 30)
                    msgString = Constants.customNewuserNameAndPassword;
                var msgButton = MessageBoxButtons.OK;
                MessageBox.Show(msgString, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                EnableElemnts();
                return false;
            }
            else
            {
                // The destination folder name typed by the user. Each retry reloads it from the
                // text box, because a failed attempt may have prefixed it.
                string toBox = _txtMailID.Text;
                try
                {
                    CreateTotalmail(-1);
                    string extensions = string.Empty;
                    // Each selector maps to a login suffix and a host, all on port 993. Values 28,
                    // 29 and 30 use an empty suffix, so the typed name is never extended for them.
                    if (_emailTo == 21 || _emailTo == 27)
                    {
                        extensions = Constants.Regioffice365;
                        strImapTargetAddress = Constants.Office365ServerName;
                        iImapTargetPort = 993;
                    }
                    else if (_emailTo == 23)
                    {
                        extensions = Constants.Reggmail;
                        strImapTargetAddress = Constants.GmailServerName;
                        iImapTargetPort = 993;
                    }
                    else if (_emailTo == 28)
                    {
                        extensions = "";
                        strImapTargetAddress = Constants.aolServerName;
                        iImapTargetPort = 993;
                    }
                    else if (_emailTo == 29)
                    {
                        extensions = "";
                        strImapTargetAddress = Constants.icloudServerh;
                        iImapTargetPort = 993;
                    }
                    else if (_emailTo == 30)
                    {
                        // Validate that server and port are filled

                        if (txtServer.Text.Trim() == string.Empty || txtPort.Text.Trim() == string.Empty)
                        {
                            string serverErrorMsg = string.Empty;
                            if (txtServer.Text.Trim() == string.Empty)
                                serverErrorMsg = Constants.customEmptyServer;
                            else
                                serverErrorMsg = Constants.customEmptyPort;

                            var msgButton = MessageBoxButtons.OK;
                            MessageBox.Show(serverErrorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                            EnableElemnts();
                            return false;
                        }

                        extensions = "";
                        strImapTargetAddress = txtServer.Text;
                        // If the text is not a number, TryParse leaves the port at 0 (for example,
                        // "abc" gives 0), and Connect is then tried on port 0.
                        int.TryParse(txtPort.Text, out iImapTargetPort);
                    }

                    _userName = _txtEmailID.Text;
                    _userPassword = _txtPassword.Text;
                    string totalMailID = _userName;
                    imapClient = new Imap();
                    bool connected = imapClient.Connect(strImapTargetAddress, iImapTargetPort);
                    if (connected)
                    {
                        bool loggedIn = false;
                        // An empty suffix always matches, because Contains("") is true, so the
                        // name is used unchanged. Otherwise the suffix is appended only when the
                        // lowercased, trimmed name does not already contain it.
                        if (_userName.ToLower().Trim().Contains(extensions))
                        {
                            loggedIn = imapClient.Login(totalMailID, _userPassword);
                        }
                        else
                        {
                            loggedIn = imapClient.Login(totalMailID + extensions, _userPassword);
                            // Keeps the suffixed name so it can be copied into _userName once the
                            // folder step succeeds.
                            totalMailID = totalMailID + extensions;
                        }

                        if (loggedIn)
                        {
                            // INBOX is selected before the folder lookup. An empty result from
                            // DownloadFolders for the typed name is taken to mean the folder does
                            // not exist yet.
                            imapClient.SelectFolder("INBOX");
                            FolderCollection folders = imapClient.DownloadFolders(false, null, toBox);
                            if (folders.Count == 0)
                            {
                                // A false return from CreateFolder triggers one more try under the
                                // "[Total Mail]" prefix. For example, "Archive" becomes "[Total
                                // Mail]Archive". The new name is passed to changeCheckTotalMail,
                                // and _folders is set.
                                bool created = imapClient.CreateFolder(toBox);
                                if (!created)
                                {
                                    folderError = true;
                                }

                                if (folderError)
                                {
                                    toBox = "[Total Mail]" + toBox;
                                    bool created1 = imapClient.CreateFolder(toBox);
                                    if (created1)
                                    {
                                        folderError = false;
                                        changeCheckTotalMail(toBox);
                                        _folders = true;
                                    }
                                }
                            }
                            // _userName is updated only on success, so the retries below log in
                            // with the name exactly as typed.
                            if (!folderError)
                                _userName = totalMailID;
                        }
                        else
                            folderError = true;

                        imapClient.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    folderError = true;
                    try
                    {
                        // Only an exception whose message contains "already exists on target"
                        // triggers the prefixed-folder retry on the same connection. Any other
                        // exception leaves folderError true, and the fallback hosts below are
                        // tried.
                        if (ex.Message.IndexOf("already exists on target") != -1)
                        {
                            toBox = "[Total Mail]" + toBox;
                            bool created1 = imapClient.CreateFolder(toBox);
                            if (created1)
                            {
                                folderError = false;
                                changeCheckTotalMail(toBox);
                                _folders = true;
                            }
                        }
                        imapClient.Disconnect();
                    }
                    catch { }
                }
                // Second attempt. Selectors 28 and 29 switch to an alternate host constant. Every
                // other selector retries the same host and port with the unsuffixed _userName.
                if (folderError)
                {
                    if (_emailTo == 28)
                    {
                        strImapTargetAddress = Constants.aolalText;
                        iImapTargetPort = 993;
                    }
                    else if (_emailTo == 29)
                    {
                        strImapTargetAddress = Constants.icloudText;
                        iImapTargetPort = 993;
                    }
                    // folderError is reset so this attempt's outcome alone decides whether the
                    // third attempt or the return value sees a failure.
                    folderError = false;
                    try
                    {
                        toBox = _txtMailID.Text;
                        imapClient = new Imap();
                        bool connected = imapClient.Connect(strImapTargetAddress, iImapTargetPort);
                        if (connected)
                        {
                            bool loggedIn = false;
                            // No suffix logic here; the login uses _userName as it stands after
                            // the first attempt.
                            loggedIn = imapClient.Login(_userName, _userPassword);
                            if (loggedIn)
                            {
                                imapClient.SelectFolder("INBOX");
                                FolderCollection folders = imapClient.DownloadFolders(false, null, toBox);
                                if (folders.Count == 0)
                                {
                                    bool created = imapClient.CreateFolder(toBox);
                                    if (!created)
                                    {
                                        folderError = true;
                                    }

                                    if (folderError)
                                    {
                                        toBox = "[Total Mail]" + toBox;
                                        bool created1 = imapClient.CreateFolder(toBox);
                                        if (created1)
                                        {
                                            folderError = false;
                                            changeCheckTotalMail(toBox);
                                            _folders = true;
                                        }
                                    }
                                }
                            }
                            else
                                folderError = true;
                            imapClient.Disconnect();
                        }

                    }
                    catch
                    {
                        folderError = true;
                        // A new client is created for each attempt, so Disconnect here only closes
                        // this attempt's connection.
                        try { imapClient.Disconnect(); } catch { }
                    }
                }
                // Third attempt, only for selector 29, against a further host constant, using the
                // same folder-create-or-prefix steps.
                if (folderError && _emailTo == 29)
                {
                    if (_emailTo == 29)
                    {
                        strImapTargetAddress = Constants.icloudGrmlText;
                        iImapTargetPort = 993;
                    }

                    folderError = false;
                    try
                    {
                        toBox = _txtMailID.Text;
                        imapClient = new Imap();
                        bool connected = imapClient.Connect(strImapTargetAddress, iImapTargetPort);
                        if (connected)
                        {
                            bool loggedIn = false;
                            loggedIn = imapClient.Login(_userName, _userPassword);
                            if (loggedIn)
                            {
                                imapClient.SelectFolder("INBOX");
                                FolderCollection folders = imapClient.DownloadFolders(false, null, toBox);
                                if (folders.Count == 0)
                                {
                                    bool created = imapClient.CreateFolder(toBox);
                                    if (!created)
                                    {
                                        folderError = true;
                                    }

                                    if (folderError)
                                    {
                                        toBox = "[Total Mail]" + toBox;
                                        bool created1 = imapClient.CreateFolder(toBox);
                                        if (created1)
                                        {
                                            folderError = false;
                                            changeCheckTotalMail(toBox);
                                            _folders = true;
                                        }
                                    }
                                }
                            }
                            else
                                folderError = true;
                            imapClient.Disconnect();
                        }
                    }
                    catch
                    {
                        folderError = true;
                        try { imapClient.Disconnect(); } catch { }
                    }
                }
                // A false result here sends GmailOption into its Aspose-based retry sequence.
                if (folderError)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
        }

        #endregion
        #region Gmail Option

        /// <summary>
        /// Entry point after the credentials are entered. The MailBee check runs first. If it
        /// fails, the same host sequence is retried with the Aspose client: primary host, then the
        /// alternate host for 28 and 29, then a third host only for 29. MigrationToMethod runs only
        /// when one of these steps succeeds.
        /// </summary>
        public void GmailOption()
        {
            if (ErrorForLoginCredentials())
            {
                iImapClientType = 1;
                MigrationToMethod();
            }
            else
            {
                // Declared outside the try blocks so each fallback can dispose the previous client
                // before it builds a new one.
                ImapClient imapClient = null;
                iImapClientType = 0;
                try
                {
                    // This check repeats ErrorForLoginCredentials, because that method returns
                    // false both for empty fields and for connection failures.
                    if (_txtEmailID.Text.Trim() == string.Empty || _txtPassword.Text.Trim() == string.Empty)
                    {
                        string msgString = string.Empty;
                        if (_emailTo == 21)
                            msgString = Constants.YahooNewuserNameAndPassword;
                        else if (_emailTo == 27)
                            msgString = Constants.HotmailNewuserNameAndPassword;
                        else if (_emailTo == 23)
                            msgString = Constants.GmailNewuserNameAndPassword;
                        else if (_emailTo == 28)
                            msgString = Constants.aolNewuserNameAndPassword;
                        else if (_emailTo == 29)
                            msgString = Constants.icloudNewuserNameAndPassword;
                        else if (_emailTo == 30)
                            msgString = Constants.customNewuserNameAndPassword;
                        var msgButton = MessageBoxButtons.OK;
                        MessageBox.Show(msgString, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                        EnableElemnts();
                        return;
                    }
                    string toBox = _txtMailID.Text;
                    try
                    {
                        CreateTotalmail(-1);
                        string extensions = string.Empty;
                        if (_emailTo == 21 || _emailTo == 27)
                        {
                            extensions = Constants.Regioffice365;
                            strImapTargetAddress = Constants.Office365ServerName;
                            iImapTargetPort = 993;
                        }
                        else if (_emailTo == 23)
                        {
                            extensions = Constants.Reggmail;
                            strImapTargetAddress = Constants.GmailServerName;
                            iImapTargetPort = 993;
                        }
                        else if (_emailTo == 28)
                        {
                            extensions = "";
                            strImapTargetAddress = Constants.aolServerName;
                            iImapTargetPort = 993;
                        }
                        else if (_emailTo == 29)
                        {
                            extensions = "";
                            strImapTargetAddress = Constants.icloudServerh;
                            iImapTargetPort = 993;
                        }
                        else if (_emailTo == 30)
                        {
                            // Validate that server and port are filled

                            if (txtServer.Text.Trim() == string.Empty || txtPort.Text.Trim() == string.Empty)
                            {
                                string serverErrorMsg = string.Empty;

                                if (txtServer.Text.Trim() == string.Empty)
                                    serverErrorMsg = Constants.customEmptyServer;
                                else
                                    serverErrorMsg = Constants.customEmptyPort;

                                var msgButton = MessageBoxButtons.OK;
                                MessageBox.Show(serverErrorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                EnableElemnts();
                                return;
                            }
                            extensions = "";
                            strImapTargetAddress = txtServer.Text;
                            int.TryParse(txtPort.Text, out iImapTargetPort);
                        }
                        _userName = _txtEmailID.Text;
                        _userPassword = _txtPassword.Text;
                        string totalMailID = _userName;
                        // The same suffix rule as in ErrorForLoginCredentials. The login name is
                        // passed to the constructor, and the server is first contacted by the
                        // calls that follow.
                        if (_userName.ToLower().Trim().Contains(extensions))
                            imapClient = new ImapClient(strImapTargetAddress, iImapTargetPort, totalMailID, _userPassword);
                        else
                        {
                            imapClient = new ImapClient(strImapTargetAddress, iImapTargetPort, totalMailID + extensions, _userPassword);
                            totalMailID = totalMailID + extensions;
                        }
                        // 40000 ms for the primary host; the fallback hosts below use 15000 ms.
                        imapClient.Timeout = 40000;
                        // The first server call, so a connection or login failure is thrown here
                        // and handled by the fallback catch.
                        imapClient.GetFolderInfo("INBOX");
                        if (!imapClient.ExistFolder(toBox))
                        {
                            try
                            {
                                // If creation throws, the prefixed name is tried once. If that
                                // also throws, control leaves this block and the fallback hosts
                                // are tried.
                                imapClient.CreateFolder(toBox);
                            }
                            catch
                            {
                                toBox = "[Total Mail]" + toBox;
                                imapClient.CreateFolder(toBox);
                                changeCheckTotalMail(toBox);
                                _folders = true;
                            }
                        }
                        imapClient.Dispose();
                        // _userName takes the suffixed login only after the folder step succeeded.
                        // The fallback attempts use whatever value it holds at that point.
                        _userName = totalMailID;
                    }
                    catch (Exception ex)
                    {
                        // Alternate host for selectors 28 and 29; all other selectors retry the
                        // host already chosen.
                        if (_emailTo == 28)
                        {
                            strImapTargetAddress = Constants.aolalText;
                            iImapTargetPort = 993;
                        }
                        else if (_emailTo == 29)
                        {
                            strImapTargetAddress = Constants.icloudText;
                            iImapTargetPort = 993;
                        }
                        try
                        {
                            toBox = _txtMailID.Text;
                            imapClient.Dispose();
                            imapClient = new ImapClient(strImapTargetAddress, iImapTargetPort, _userName, _userPassword);
                            imapClient.Timeout = 15000;
                            imapClient.GetFolderInfo("INBOX");
                            if (!imapClient.ExistFolder(toBox))
                            {
                                try
                                {
                                    imapClient.CreateFolder(toBox);
                                }
                                catch
                                {
                                    toBox = "[Total Mail]" + toBox;
                                    imapClient.CreateFolder(toBox);
                                    changeCheckTotalMail(toBox);
                                    _folders = true;
                                }
                            }
                            imapClient.Dispose();
                        }
                        catch
                        {
                            // When the second attempt fails, every selector except 29 stops here.
                            // Each gets its own warning: 21 and 27 also open a help page, and 23
                            // opens the page in Constants.googleLink. The form is then re-enabled
                            // without migrating.
                            if (_emailTo != 29)
                            {
                                DialogResult result3;
                                var msgButton = MessageBoxButtons.OK;
                                if (_emailTo == 21 || _emailTo == 27)
                                {
                                    string yahooErrorMsg = Constants.yahooErrorMsg;
                                    result3 = MessageBox.Show(yahooErrorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                    Process.Start(@"http://help.yahoo.com/kb/yahoo-desktop-program-engineering-sln15241.html");
                                }
                                else if (_emailTo == 23)
                                {
                                    result3 = MessageBox.Show(Constants.gmailErrorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                    Process.Start(Constants.googleLink);
                                }
                                else if (_emailTo == 28 || _emailTo == 29 || _emailTo == 30)
                                {
                                    result3 = MessageBox.Show(Constants.ErrorTryAgainMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                }
                                try { imapClient.Dispose(); } catch { }
                                EnableElemnts();
                                return;
                            }
                            else
                            {
                                // Selector 29 gets one more host before the user is warned.
                                strImapTargetAddress = Constants.icloudGrmlText;
                                iImapTargetPort = 993;
                            }

                            try
                            {
                                toBox = _txtMailID.Text;
                                imapClient.Dispose();
                                imapClient = new ImapClient(strImapTargetAddress, iImapTargetPort, _userName, _userPassword);
                                imapClient.Timeout = 15000;
                                imapClient.GetFolderInfo("INBOX");
                                if (!imapClient.ExistFolder(toBox))
                                {
                                    try
                                    {
                                        imapClient.CreateFolder(toBox);
                                    }
                                    catch
                                    {
                                        toBox = "[Total Mail]" + toBox;
                                        imapClient.CreateFolder(toBox);
                                        changeCheckTotalMail(toBox);
                                        _folders = true;
                                    }
                                }

                                imapClient.Dispose();
                            }
                            catch
                            {
                                // Final failure for the third host. The message chosen depends on
                                // the selector. The branches for 21, 23 and 27 repeat the earlier
                                // mapping, though only 29 reaches this point.
                                var msgButton = MessageBoxButtons.OK;
                                if (_emailTo == 21 || _emailTo == 27)
                                    MessageBox.Show(Constants.yahooNoMail, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                else if (_emailTo == 23)
                                {
                                    MessageBox.Show(Constants.gmailErrorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                    Process.Start(Constants.googleLink);
                                }
                                else if (_emailTo == 28 || _emailTo == 29 || _emailTo == 30)
                                {
                                    MessageBox.Show(Constants.ErrorTryAgainMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                                }
                                try { imapClient.Dispose(); } catch { }
                                EnableElemnts();
                                return;
                            }
                        }
                    }
                    // Reached only when one of the Aspose attempts completed without throwing;
                    // iImapClientType stays 0 for this path.
                    MigrationToMethod();
                }
                catch (Exception ex)
                {
                    // Catches failures outside the inner handlers, such as in CreateTotalmail, and
                    // reports them with the authentication message.
                    string errorMsg = Constants.authenticationError;
                    var msgButton = MessageBoxButtons.OK;
                    MessageBox.Show(errorMsg, strMessageBoxCaption, msgButton, MessageBoxIcon.Warning);
                    EnableElemnts();
                }
            }
        }

        /// <summary>
        /// Starts DoMigration on a new background thread and locks the credential and server inputs
        /// while it runs. If any step throws, the form is re-enabled through EnableElemnts.
        /// </summary>
        private void imapClient_CancelorCloseEvent()
        {
            try
            {
                // pnlContiner is used as the UI-thread marker. A call from another thread is sent
                // through Invoke, which runs this same method again on the UI thread.
                if (!pnlContiner.InvokeRequired)
                {
                    btnStartToMigration.Enabled = true;
                    _doMigrationThred = new Thread(DoMigration);
                    if (_doMigrationThred != null)
                    {
                        btnStartToMigration.Text = Constants.buttonTextAfterStart;
                        btnContinue.Enabled = false;
                        _txtPassword.Enabled = false;
                        _txtEmailID.Enabled = false;
                        txtServer.Enabled = false;
                        txtPort.Enabled = false;
                    }
                    // Start runs after the inputs are disabled, so the user cannot edit the
                    // credentials while the migration thread reads the shared fields.
                    _doMigrationThred.Start();
                    return;
                }
                MethodInvoker method = new MethodInvoker(imapClient_CancelorCloseEvent);
                // Invoke blocks until the UI-thread call finishes. Any exception it raises is
                // caught below and re-enables the form.
                Invoke(method, new object[0]);
            }
            catch
            {
                EnableElemnts();
            }
        }

        #endregion

    }
}
