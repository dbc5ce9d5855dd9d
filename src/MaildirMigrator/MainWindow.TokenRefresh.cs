/*
 * Rebuilds the EWS connection with a freshly forced OAuth token: it disposes the old client,
 * refreshes the token silently for the first cached account, creates a new client and reloads the
 * mailbox info, logging any failure instead of throwing.
 */
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MaildirMigrator
{

    public partial class MainWindow : Form
    {
        private void ReconnectWithRefreshedToken()
        {
            try
            {
                try
                {
                    // Dispose errors are ignored so a broken client cannot block reconnection.
                    this.Client.Dispose();
                }
                catch
                {
                }

                string[] array = new string[1]
                {
                    "https://outlook.office365.com/EWS.AccessAsUser.All"
                };
                IEnumerable<IAccount> result = app.GetAccountsAsync().Result;
                // WithForceRefresh skips the cached access token, and .Result blocks the calling
                // thread until MSAL responds.
                AuthenticationResult result2 = app.AcquireTokenSilent(array, result.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync()
                    .Result;
                string accessToken = result2.AccessToken;
                credUser = new OAuthNetworkCredential(accessToken);
                if (credUser != null)
                    Client = EWSClient.GetEWSClient(ewsUrl, credUser);
                else
                    Client = EWSClient.GetEWSClient(ewsUrl, txtUserName.Text, txtPassword.Text);
                Client.UseSlashAsFolderSeparator = true;
                mailboxInfo = Client.GetMailboxInfo(txtUserName.Text);
            }
            catch (System.Exception ex)
            {
                blSomeFoldersToBeRemoved = true;
                // Because .Result wraps failures in AggregateException, GetBaseException logs the
                // inner cause.
                WriteToLogFile(ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Delegates entirely to the token-refresh path.
        /// </summary>
        private void ReconnectClient() { ReconnectWithRefreshedToken(); }

        private string ewsUrl;
    }
}
