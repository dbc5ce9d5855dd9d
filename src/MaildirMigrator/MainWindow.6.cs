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
                    this.Client.Dispose();
                }
                catch
                {
                }

                string[] array = new string[1]
                {
                    "https://outlook.office365.com/EWS.AccessAsUser.All"
                };
                IEnumerable<IAccount> result = c2ea6d7d538c2e2c33af3944cfdc30865.GetAccountsAsync().Result;
                AuthenticationResult result2 = c2ea6d7d538c2e2c33af3944cfdc30865.AcquireTokenSilent(array, result.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync()
                    .Result;
                string accessToken = result2.AccessToken;
                c263a4ee8fe98922012d76cac6f0f288b = new OAuthNetworkCredential(accessToken);
                if (c263a4ee8fe98922012d76cac6f0f288b != null)
                    Client = EWSClient.GetEWSClient(cd36ebc3a484643ff38e10e77300a71d4, c263a4ee8fe98922012d76cac6f0f288b);
                else
                    Client = EWSClient.GetEWSClient(cd36ebc3a484643ff38e10e77300a71d4, c6e5581f69db09af2daa68f25471a2a78.Text, c6f520d7ec16042420eb0b4294f2e4057.Text);
                Client.UseSlashAsFolderSeparator = true;
                cf42f00551b3693762e31a11f464907d2 = Client.GetMailboxInfo(c6e5581f69db09af2daa68f25471a2a78.Text);
            }
            catch (System.Exception ex)
            {
                blSomeFoldersToBeRemoved = true;
                CreateLogWindow(ex.GetBaseException().Message);
            }
        }

        private void ReconnectClient() { ReconnectWithRefreshedToken(); }

        private IPublicClientApplication c2ea6d7d538c2e2c33af3944cfdc30865 { get { return app; } set { app = value; } }
        private System.Net.NetworkCredential c263a4ee8fe98922012d76cac6f0f288b { get { return credUser; } set { credUser = value; } }
        private string cd36ebc3a484643ff38e10e77300a71d4;
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo cf42f00551b3693762e31a11f464907d2 { get { return mailboxInfo; } set { mailboxInfo = value; } }
    }
}
