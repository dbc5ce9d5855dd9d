// Stand-in for Aspose.Email's ImapClient (Aspose.Email needs a paid licence): hands on to MailKit's
// ImapClient. Like Aspose's, it connects and logs in on first use (so SecurityOptions and Timeout set
// after construction apply); a refused connection or a wrong password throws there. Folder paths are
// full IMAP paths in the server's own separator. Only the members the MaildirMigrator code calls.
using System;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions
    {
        Auto
    }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo()
        {
        }
    }

    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        private readonly string host;
        private readonly int port;
        private readonly string userName;
        private readonly string password;

        public ImapClient(string host, int port, string userName, string password)
        {
            this.host = host;
            this.port = port;
            this.userName = userName;
            this.password = password;
            Timeout = 100000;
        }

        public SecurityOptions SecurityOptions { get; set; }

        public int Timeout { get; set; }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            Folder(folderName);
            // The returned ImapFolderInfo carries no data in this stub, unlike Aspose's, which
            // reports the folder's name and message counts; here only the folder's existence is
            // checked.
            return new ImapFolderInfo();
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Folder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            MailKit.Net.Imap.ImapClient imap = Client();
            char separator = imap.PersonalNamespaces.Count > 0 ? imap.PersonalNamespaces[0].DirectorySeparator : '/';
            int last = folderName.LastIndexOf(separator);
            IMailFolder parent = last == -1 ? imap.GetFolder(imap.PersonalNamespaces[0]) : imap.GetFolder(folderName.Substring(0, last));
            parent.Create(folderName.Substring(last + 1), true);
        }

        public void DeleteFolder(string folderName)
        {
            Folder(folderName).Delete();
        }

        public void SelectFolder(string folderName)
        {
            Folder(folderName).Open(FolderAccess.ReadWrite);
        }

        public string AppendMessage(string folderName, MailMessage message)
        {
            UniqueId? uid = Folder(folderName).Append(message.Mime, MessageFlags.None);
            return uid.HasValue ? uid.Value.ToString() : "";
        }

        public void Dispose()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            client.Dispose();
        }

        private IMailFolder Folder(string folderName)
        {
            MailKit.Net.Imap.ImapClient imap = Client();
            if (string.Equals(folderName, "INBOX", StringComparison.OrdinalIgnoreCase))
                return imap.Inbox;
            return imap.GetFolder(folderName);
        }

        private MailKit.Net.Imap.ImapClient Client()
        {
            client.Timeout = Timeout;
            if (!client.IsConnected)
            {
                // SecurityOptions is never read: the TLS mode is always MailKit's Auto, whereas
                // Aspose chooses it from SecurityOptions.
                client.Connect(host, port, SecureSocketOptions.Auto);
                client.Authenticate(userName, password);
            }
            return client;
        }
    }
}
