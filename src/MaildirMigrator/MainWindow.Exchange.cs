using System.Net;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Microsoft.Identity.Client;

namespace MaildirMigrator
{
    /// <summary>
    /// The Exchange / Office 365 state as MainWindow.ExchangeFolders.cs (AddFolderExchange_NoTables) names it: one field, the other names over it.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// The caller passes protocol as an int and compares it with casts of these values, so
        /// EXCHANGE_2010 is 0 and EXCHANGE_SOAP is 1.
        /// </summary>
        private enum PROTOCOL
        {
            EXCHANGE_2010,
            EXCHANGE_SOAP
        }

        private ExchangeMailboxInfo mbInfo { get { return mailboxInfo; } set { mailboxInfo = value; } }
        private IPublicClientApplication _OutlookApp { get { return app; } set { app = value; } }
        private NetworkCredential credentials { get { return credUser; } set { credUser = value; } }
        // the top folder made for the run on the server, and the folder a message goes to when its own can't be made
        private string maildir_folder { get { return strSaveLogFile; } set { strSaveLogFile = value; } }
        /// <summary>
        /// The folder under Calendar used when a contact, calendar or tasks folder of its own
        /// cannot be made.
        /// </summary>
        private string calendarContactFolder { get { return strFallbackFolderName; } set { strFallbackFolderName = value; } }
        private string tilde_Sent = "~Sent Items";

        /// <summary>The special Maildir folders under the names of this machine's language (".Posteingang"); the journal keeps its name.</summary>
        private void InitializeFolderFilterSpecialMaildir(ref string deletedItems, ref string inbox, ref string outbox, ref string drafts, ref string sentItems, ref string journal, ref string contacts)
        {
            // Calendar is only a signal here: if GetLocalizedFolderNames leaves it empty, the
            // method returns and no name gets its leading dot.
            string calendar = string.Empty;
            GetLocalizedFolderNames(ref deletedItems, ref inbox, ref outbox, ref drafts, ref sentItems, ref calendar, ref contacts);
            if (calendar.Length == 0)
                return;
            deletedItems = "." + deletedItems;
            inbox = "." + inbox;
            outbox = "." + outbox;
            drafts = "." + drafts;
            sentItems = "." + sentItems;
            contacts = "." + contacts;
        }
    }
}
