/*
 * Connects the main window to online mail sources (Exchange Online via OAuth, on-premises Exchange
 * via EWS with a password, or an IMAP server), checking the credentials typed into the form and
 * then starting a background worker thread. Each option method validates the fields, connects, and
 * then either shows the mailbox selection and returns, or calls ExchangeServerBackup or IMAPBackup
 * to start the transfer. Connection state lives in shared fields (Client, mailboxInfo,
 * selectedMailboxInfo, Server, ServerPort, userName, userPassword, WorkerThread), and
 * exceptionOption selects the provider branch. Every failure path ends in BackUp, which returns
 * the form to its idle, editable state.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using MaildirMigrator.Stubs;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        // Thread Safe
        private void BackUp() 
        {
            // The catch below is empty, so a failure part-way through the reset is dropped and
            // never reaches the option method that called BackUp.
            try
            {
                // When called from the worker thread, BackUp re-enters itself through Invoke and
                // returns, so the body runs once and only on the UI thread. Invoke blocks the
                // worker until the reset has finished.
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new Action(BackUp));
                    return;
                }

                // Clearing WorkerThread only drops the reference. It does not stop a thread that
                // is still running.
                isrun = false;
                WorkerThread = null;

                buttonStartConvert.Enabled = true;
                buttonPause.Visible = false;
                buttonStop.Visible = false;
                lstMailboxes.Visible = false;
                blImportEws = false;
                EnableElemnts();

                buttonStartConvert.Text = StartString;
                pausePressed = false; // pause Converting Messages

                buttonCancel.Enabled = true;
                isrunning = false;
                progress = 0;

                // This check has to come after the StartString assignment above. For options 24 to
                // 26 with multiple mailboxes, the button label is then overwritten with
                // ResumeString.
                if (exceptionOption == 24 || exceptionOption == 25 || exceptionOption == 26)
                {
                    if (checkBoxMultipleMailboxes.Checked)
                    {
                        buttonStartConvert.Text = ResumeString;
                    }
                }

                // For these option values the Maildir browse button stays disabled. For every
                // other value the browse button and its label are shown and enabled.
                if (exceptionOption == 0 || exceptionOption == 5 || exceptionOption == 12
                    || exceptionOption == 14 || exceptionOption == 15 || 
                    exceptionOption == 17 || exceptionOption == 18 || exceptionOption == 19
                    || exceptionOption == 20)
                {
                    buttonBrowseMD.Enabled = false;
                }
                else
                {
                    this.buttonBrowseMD.Visible = true;
                    this.labelBrowse.Visible = true;
                    this.buttonBrowseMD.Enabled = true;
                }

                // The values that IMAPOption and the Office 365 path branch on (21, 23, 27 to 30
                // and 24) fall in this range. For these, the EWS client is released and the form
                // goes back to credential entry.
                if (exceptionOption == 21 || exceptionOption == 22 || exceptionOption == 23 ||
                    exceptionOption == 24 || exceptionOption == 25 || exceptionOption == 26 ||
                    exceptionOption == 27 || exceptionOption == 28 || exceptionOption == 29 ||
                    exceptionOption == 30)
                {
                    // Try to Cleanly Dispose of Client
                    try
                    {
                        // Client can be null here, for instance when the connection failed before
                        // it was assigned. The empty catch absorbs that case, and Client is set to
                        // null right after either way.
                        Client.Dispose();
                    } catch
                    {
                    }

                    Client = null;
                    statusString = "Cancelled";

                    buttonBrowseMD.Enabled = false;
                    buttonBrowseMD.Visible = false;
                    labelBrowse.Visible = false;
                    labelStatus.Visible = false;
                    txtStatus.Visible = false;
                    pictureBoxLogo.Visible = false;

                    // Revert to Form Entry Mode
                    this.labelUser.Visible = true;
                    this.txtUser.Visible = true;

                    // Option 24 keeps the password row hidden. The Office 365 path reads only
                    // txtUser, signs in interactively, and records 24 as its connection type.
                    if (exceptionOption == 24)
                    {
                        this.labelPassword.Visible = false;
                        this.txtPassword.Visible = false;
                    }
                    else
                    {
                        this.labelPassword.Visible = true;
                        this.txtPassword.Visible = true;
                    }

                    this.txtUser.Enabled = true;
                    this.txtPassword.Enabled = true;
                    this.txtServerName.Enabled = true;
                    this.txtPort.Enabled = true;
                }

                // These lines run for every option, so the status box is always emptied and
                // re-enabled and backupSucceded always goes back to false.
                txtStatus.Enabled = true;
                pictureBoxLogo.Enabled = true;
                txtStatus.Text = "";
                backupSucceded = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a click on the folder context menu. contextMenuStripFolders.Tag must hold the
        /// int row index of the grid row the menu was opened on, because the cast here assumes it.
        /// </summary>
        private void ToolStripItem_Click(object sender, EventArgs e)
        {
            // Clicks from anything that is not a ToolStripItem are ignored.
            if (!(sender is ToolStripItem))
            {
                return;
            }

            ToolStripItem toolItem = (ToolStripItem)sender;

            // The item is matched by its displayed text against the resource string, so the menu
            // text and the resource must be identical. Choosing Deleted Messages clears column 1
            // of the row; any other item stores its own text there.
            if (toolItem.Text == StringResources.Deleted_Messages) // Deleted Messages
            {
               this.dataGridView1.Rows[(int)contextMenuStripFolders.Tag].Cells[1].Value = string.Empty;
            }
            else
            {
               this.dataGridView1.Rows[(int)contextMenuStripFolders.Tag].Cells[1].Value = toolItem.Text;
            }
        }

        // Microsoft Exchange Online
        public async void Office365Option()
        {
            // The method is async void, so the caller cannot await it. Every exception, including
            // those thrown after the await, ends up in the catch below.
            try
            {
                // Only the user name is required here; the password comes from the interactive
                // sign-in.
                if (txtUser.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(StringResources.Missing_Parameters_Error, applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    BackUp();
                    return;
                }

                // ShowMailboxSelection is called with 0 before connecting and again with 1 once
                // the mailbox list is loaded. SetSelectedMailbox(-1) is used for single-mailbox
                // runs.
                if (checkBoxMultipleMailboxes.Checked)
                {
                    ShowMailboxSelection(0);
                }
                else
                {
                    SetSelectedMailbox(-1);
                }

                // Microsoft's sign-in service is the in-process stand-in (stubs/Microsoft/SignInService.cs)
                SignInService signIn = new SignInService();
                // Builds an MSAL public client for multi-tenant work and school accounts. The same
                // SignInService instance is passed both as the HTTP client factory and, below, as
                // the custom web UI, so token requests and the interactive sign-in both go through
                // it.
                app = PublicClientApplicationBuilder.Create(StringResources.Office365_Client_Id)
                    .WithAuthority(AadAuthorityAudience.AzureAdMultipleOrgs)
                    .WithDefaultRedirectUri()
                    .WithHttpClientFactory(signIn)
                    .Build();

                // This scope asks for delegated EWS access as the signed-in user. The login hint
                // pre-fills the account with the trimmed user name.
                string[] scopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
                AuthenticationResult result = await app.AcquireTokenInteractive(scopes).WithLoginHint(txtUser.Text.Trim())
                    .WithCustomWebUi(signIn).ExecuteAsync();

                // The access token is wrapped as an OAuth credential. The EWS URL is assembled
                // from the same prefix and suffix resources that the on-premises path uses, with
                // the Office 365 server in between.
                credentials = new OAuthNetworkCredential(result.AccessToken);
                ewsUrl = StringResources.Exchange_Url_Prefix + StringResources.Office365_Server + StringResources.Exchange_Url_Suffix;
                Client = EWSClient.GetEWSClient(ewsUrl, credentials);
                Client.UseSlashAsFolderSeparator = true;
                // Mailbox info is requested for the typed address, and nConnectionType is set to
                // 24 for this connection type.
                mailboxInfo = Client.GetMailboxInfo(txtUser.Text.Trim());
                nConnectionType = 24;

                selectedMailboxInfo = mailboxInfo;

                // With multiple mailboxes the method loads the list, shows the selection and
                // returns. The worker is started later from the selection step rather than here.
                if (checkBoxMultipleMailboxes.Checked)
                {
                    mailboxes = Client.GetMailboxes();
                    multipleMailboxes = true;
                    ShowMailboxSelection(1);
                    return;
                }
                multipleMailboxes = false;

                // Single-mailbox runs start the EWS worker straight away.
                ExchangeServerBackup();
            }
            catch (Exception)
            {
                // A cancelled sign-in, a token failure and an EWS failure all produce the same
                // message and reset.
                MessageBox.Show(StringResources.Exchange_Connection_Error, applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                BackUp();
            }
        }

        /// <summary>
        /// Marshals to the UI thread, locks the user and password fields, and starts
        /// BackGroundProcess on a new thread. A failure while starting the thread resets the form
        /// through BackUp.
        /// </summary>
        private void OnUiThread_StartBackgroundProcess()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new Action(OnUiThread_StartBackgroundProcess));
                    return;
                }

                this.buttonStartConvert.Enabled = true;

                // Unlike ExchangeServerBackup, this path leaves txtServerName editable.
                WorkerThread = new Thread(BackGroundProcess);
                if (WorkerThread != null)
                {
                    this.buttonStartConvert.Text = PleaseWaitString;
                    this.pictureBoxLogo.Enabled = false;
                    this.txtUser.Enabled = false;
                    this.txtPassword.Enabled = false;
                }

                WorkerThread.Start();
            }
            catch
            {
                BackUp();
            }
        }

        /// <summary>
        /// Connects to an on-premises Exchange server over EWS. The user, password and server
        /// fields must all be non-blank after trimming.
        /// </summary>
        public void ExchangeServerOption()
        {
            try
            {
                if (txtUser.Text.Trim() == string.Empty || txtPassword.Text.Trim() == string.Empty 
                    || txtServerName.Text.Trim() == string.Empty)
                {
                    string Messages = StringResources.Missing_Parameters_Error;

                    var result = MessageBox.Show(Messages, applicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    BackUp();
                    return;
                }

                try
                {
                    if (checkBoxMultipleMailboxes.Checked)
                    {
                        ShowMailboxSelection(0);
                    }
                    else
                    {
                        SetSelectedMailbox(-1);
                    }

                    // SecurityProtocol 0 is SystemDefault, which lets the OS choose. Any other
                    // value is replaced process-wide by TLS 1.2 alone, and that setting persists
                    // after this method returns. Errors while setting it are ignored.
                    int securityProtocol = (int)System.Net.ServicePointManager.SecurityProtocol;
                    try
                    {
                        if (securityProtocol != 0)
                        {
                            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        }
                    }
                    catch
                    {
                    }

                    // The server name goes into the URL untrimmed, between the Exchange prefix and
                    // suffix resources.
                    string serverUrl = StringResources.Exchange_Url_Prefix + txtServerName.Text + StringResources.Exchange_Url_Suffix;

                    // The user entry is split at the first primary domain separator, or at the
                    // first alternate separator if the primary one is absent. Text before the
                    // separator becomes the domain and text after it the user name. For example, a
                    // 12-character entry with the separator at index 6 gives domain = characters 0
                    // to 5 and user name = characters 7 to 11.
                    int index = txtUser.Text.IndexOf(StringResources.Domain_Separator);
                    if (index == -1)
                    {
                        index = txtUser.Text.IndexOf(StringResources.Domain_Separator_Alternate);
                    }

                    string username = string.Empty;
                    string domain = string.Empty;

                    if (index != -1)
                    {
                        domain = txtUser.Text.Substring(0, index);
                        username = txtUser.Text.Substring(index + 1);
                    }
                    else
                    {
                        // Without a separator the whole entry is the user name and the domain
                        // stays empty.
                        username = txtUser.Text;
                    }

                    try
                    {
                        // The split works on the untrimmed text, so surrounding spaces are removed
                        // here. The password is passed exactly as typed.
                        domain = domain.Trim();
                        username = username.Trim();
                    }
                    catch
                    {
                    }

                    Client = EWSClient.GetEWSClient(serverUrl, username, txtPassword.Text, domain);
                    Client.UseSlashAsFolderSeparator = true;
                    // GetMailboxInfo is called without an address, so it returns the authenticated
                    // account's mailbox.
                    mailboxInfo = Client.GetMailboxInfo();

                    if (Client == null)
                    {
                        MessageBox.Show(StringResources.Exchange_Connection_Error, applicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        BackUp();
                        return;
                    }

                    selectedMailboxInfo = mailboxInfo;

                    if (checkBoxMultipleMailboxes.Checked)
                    {
                        try
                        {
                            mailboxes = Client.GetMailboxes();
                            multipleMailboxes = true;
                            ShowMailboxSelection(1);
                            return;
                        }
                        catch
                        {
                            throw;
                        }
                    }
                    else
                    {
                        multipleMailboxes = false;
                    }
                }
                catch (Exception)
                {
                    // If Client was never created, the connection itself failed and the Exchange
                    // connection message is shown here. Otherwise the exception is rethrown to the
                    // outer catch, so failures in GetMailboxInfo or GetMailboxes show the
                    // invalid-credentials message instead.
                    if (Client == null)
                    {
                        MessageBox.Show(StringResources.Exchange_Connection_Error, applicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        BackUp();
                        return;
                    }
                    throw;
                }

                // This is reached only for single-mailbox runs, because the multiple-mailbox
                // branch returns after showing the selection.
                ExchangeServerBackup();
            }
            catch (Exception)
            {
                string Messages = "Error Connecting. Username or Password are invalid ?";

                MessageBox.Show(Messages, applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                BackUp();
            }
        }

        /// <summary>
        /// Same pattern as OnUiThread_StartBackgroundProcess, but it runs ExchangeBackGroundProcess
        /// on the Client set by the option methods, and it also locks the server name field.
        /// </summary>
        private void ExchangeServerBackup()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new Action(ExchangeServerBackup));
                    return;
                }

                this.buttonStartConvert.Enabled = true;

                WorkerThread = new Thread(ExchangeBackGroundProcess);
                if (WorkerThread != null)
                {
                    this.buttonStartConvert.Text = PleaseWaitString;
                    this.pictureBoxLogo.Enabled = false;
                    this.txtUser.Enabled = false;
                    this.txtPassword.Enabled = false;
                    this.txtServerName.Enabled = false;
                }

                WorkerThread.Start();
            }
            catch
            {
                BackUp();
            }
        }

        /// <summary>
        /// Checks IMAP credentials with a short Chilkat connect-and-login probe and then hands over
        /// to IMAPBackup. Options 21 and 27 share the Google server, 23 uses the GSuite server, 28
        /// the Microsoft server, 29 IBM Verse with two fallback hosts, and 30 a user-supplied host
        /// and port.
        /// </summary>
        public void IMAPOption()
        {
            try
            {
                if (txtUser.Text.Trim() == string.Empty || txtPassword.Text.Trim() == string.Empty)
                {
                    // The warning text depends on the provider option.
                    string Message = string.Empty;
                    if (exceptionOption == 21)
                    {
                        Message = StringResources.Missing_Parameters_Gmail;
                    }
                    else if (exceptionOption == 23)
                    {
                        Message = StringResources.Missing_Parameters_GSuite;
                    }
                    else if (exceptionOption == 27)
                    {
                        Message = StringResources.Missing_Parameters_Google;
                    }
                    else if (exceptionOption == 28)
                    {
                        Message = StringResources.Missing_Parameters_Microsoft365;
                    }
                    else if (exceptionOption == 29)
                    {
                        Message = StringResources.Missing_Parameters_IBMVerse;
                    }
                    else if (exceptionOption == 30)
                    {
                        Message = StringResources.Missing_Parameters_IMAPServer;
                    }

                    MessageBox.Show(Message, applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    BackUp();
                    return;
                }

                Chilkat.Imap imap;
                try
                {
                    // The Chilkat component has to be unlocked before it can be used. A false
                    // result or an exception shows the license error and resets the form.
                    imap = new Chilkat.Imap();
                    bool success = imap.UnlockComponent("CHILKAT_UNLOCK_CODE");
                    if (success != true)
                    {
                        var result = MessageBox.Show(StringResources.ChilkatLicense_Error, applicationName, 
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        BackUp();
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show(StringResources.ChilkatLicense_Error, applicationName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    BackUp();
                    return;
                }

                // Do a Quick IMAP Connection Check before attempting to connect with IMAP Client Library

                try
                {
                    // IMAP runs always work on a single mailbox.
                    SetSelectedMailbox(-1);

                    // Every preset provider uses SSL on port 993.
                    if (exceptionOption == 21 || exceptionOption == 27)
                    {
                        Server = StringResources.Google_IMAP_Server;
                        ServerPort = 993;
                    }
                    else if (exceptionOption == 23) // GSUITE
                    {
                        Server = StringResources.Google_GSuite_IMAP_Server;
                        ServerPort = 993;
                    }
                    else if (exceptionOption == 28)
                    {
                        Server = StringResources.Microsoft_Office365_IMAP_Server;
                        ServerPort = 993;
                    }
                    else if (exceptionOption == 29)
                    {
                        Server = StringResources.Office365_IBM_Verse_IMAP_Server;
                        ServerPort = 993;
                    }
                    else if (exceptionOption == 30)
                    {
                        // IMAP Server
                        if (txtServerName.Text.Trim() == string.Empty || txtPort.Text.Trim() == string.Empty)
                        {
                            string Message = string.Empty;
                            if (txtServerName.Text.Trim() == string.Empty)
                            {
                                Message = StringResources.Missing_Server_Name_Error;
                            }
                            else
                            {
                                Message = StringResources.Missing_Server_Port_Error;
                            }

                            MessageBox.Show(Message, applicationName, 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            BackUp();
                            return;
                        }

                        // The server name is used untrimmed. TryParse leaves ServerPort at 0 when
                        // the port text is not a number. The blank checks above report the missing
                        // server name first when both fields are empty.
                        Server = txtServerName.Text;
                        int.TryParse(txtPort.Text, out ServerPort);
                    }

                    // The credentials are kept in fields so that later steps work with the same
                    // values that were probed.
                    userName = this.txtUser.Text;
                    userPassword = this.txtPassword.Text;
                    string username = userName;

                    // SSL is turned on for every option, including a user-supplied port.
                    imap.Ssl = true;
                    imap.Port = ServerPort; //Imap Server[SSL Port (default = 993)]

                    // Login is attempted only when Connect succeeds. Va starts as true, so a
                    // failed connect is caught through bTls alone. The probe session is
                    // disconnected whether or not the login succeeded.
                    bool bTls = imap.Connect(Server);

                    bool Va = true;
                    if (bTls == true)
                    {
                        // Imap Server Password
                        Va = imap.Login(username, userPassword);

                        if (Va == true)
                        {
                            imap.Disconnect();
                        }
                        else
                        {
                            imap.Disconnect();
                        }
                    }

                    // After a failed probe, only option 29 retries, first on the IBM Verse host
                    // and then on the secondary host, resetting Va to true before each attempt.
                    // Server and ServerPort are left holding the host of the last attempt, which
                    // is the one whose probe succeeded if any did.
                    if ((bTls == false) || (Va == false))
                    {
                        if (exceptionOption == 29)
                        {
                            Server = StringResources.IBM_Verse_IMAP_Server;
                            ServerPort = 993;

                            userName = this.txtUser.Text;
                            userPassword = this.txtPassword.Text;
                            username = userName;

                            imap.Ssl = true;
                            imap.Port = ServerPort;

                            bTls = imap.Connect(Server);
                            Va = true;

                            if (bTls == true)
                            {
                                Va = imap.Login(username, userPassword);
                                imap.Disconnect();
                            }

                            if ((bTls == false) || (Va == false))
                            {
                                Server = StringResources.IBM_Verse_Secondary_IMAP_Server;
                                ServerPort = 993;

                                userName = this.txtUser.Text;
                                userPassword = this.txtPassword.Text;
                                username = userName;

                                imap.Ssl = true;
                                imap.Port = ServerPort;

                                bTls = imap.Connect(Server);
                                Va = true;

                                if (bTls == true)
                                {
                                    Va = imap.Login(username, userPassword);
                                    imap.Disconnect();
                                }

                                if ((bTls == false) || (Va == false))
                                {
                                    // Only option 29 reaches this point, so the last branch
                                    // decides which message is shown.
                                    if (exceptionOption == 21 || exceptionOption == 27)
                                    {
                                        var result = MessageBox.Show(StringResources.Secondary_IMAP_Server_Message, applicationName, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    else if (exceptionOption == 23)
                                    {
                                        MessageBox.Show(StringResources.Google_GSuite_IMAP_Server_Message, applicationName, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        System.Diagnostics.Process.Start(StringResources.GSuite_ReadMore);
                                    }
                                    else if (exceptionOption == 28 || exceptionOption == 29 || exceptionOption == 30)
                                    {
                                        var result = MessageBox.Show(StringResources.Unable_IMAP_Server_Message, applicationName, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    BackUp();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // For options other than 29, a failed probe shows a message specific
                            // to the provider. Option 23 also opens the GSuite read-more resource
                            // through the shell.
                            if (exceptionOption == 21 || exceptionOption == 27)
                            {
                                var result = MessageBox.Show(StringResources.Secondary_IMAP_Server_Message, applicationName, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else if (exceptionOption == 23) 
                            {
                                var result = MessageBox.Show(StringResources.Google_GSuite_IMAP_Server_Message, applicationName, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                System.Diagnostics.Process.Start(StringResources.GSuite_ReadMore);
                            }
                            else if (exceptionOption == 28 || exceptionOption == 29 || exceptionOption == 30)
                            {
                                MessageBox.Show(StringResources.Unable_IMAP_Server_Message, applicationName, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            BackUp();
                            return;
                        }
                    }
                    else
                    {
                        userName = username;
                    }
                }
                catch (Exception)
                {
                    // Any exception during the probe is reported with the same provider-specific
                    // messages as a failed login, followed by a reset.
                    if (exceptionOption == 21 || exceptionOption == 27)
                    {
                        MessageBox.Show(StringResources.Secondary_IMAP_Server_Message,
                            applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } 
                    else if (exceptionOption == 23)
                    {
                        MessageBox.Show(StringResources.Google_GSuite_IMAP_Server_Message,
                            applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        System.Diagnostics.Process.Start(StringResources.GSuite_ReadMore);
                    }
                    else if (exceptionOption == 28 || exceptionOption == 29 || exceptionOption == 30)
                    {
                        MessageBox.Show(StringResources.Unable_IMAP_Server_Message, 
                            applicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    BackUp();
                    return;
                }

                // The backup starts only after a probe has both connected and logged in.
                IMAPBackup();
            }
            catch (Exception)
            {
                // The outer catch covers failures outside the probe, such as an error raised while
                // starting the backup.
                string Message = "Error Connecting. Username or Password are invalid ?";

                var result = MessageBox.Show(Message, applicationName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                BackUp();
            }
        }
    }
}
