// Plain stand-in for Aspose.Email's EWS client (Aspose.Email needs a paid licence, and it talks to an
// Exchange server, which can't be had here). The "server" is a directory on this machine, named by
// the app setting EwsMailboxRoot; GetEWSClient throws like a refused connection when it is missing or
// not an existing directory. Layout:
//   <root>/<address>/                    a mailbox (the logged-in user's own mailbox is made on connect:
//                                        user@domain, or the user name; for a token, its upn claim)
//   <root>/<address>/Inbox, Sent Items, Deleted Items, Drafts, Outbox, Journal, Notes, Tasks, Calendar,
//                    Contacts            the well-known folders (made when GetMailboxInfo is asked)
//   <folder>/<sub>/                      a folder made by CreateFolder ("a/b" nests when
//                                        UseSlashAsFolderSeparator is set, else '/' becomes '_')
//   <folder>/NNNNNN.eml                  a message added by AppendMessage; its id is this file's path
//   <folder>/NNNNNN.read                 beside it while the message is marked read (SetReadFlag)
// Folder URIs are the folders' full paths; a URI that is not a full path is taken under the current
// mailbox. Any non-empty user and password, or non-empty token, is accepted; empty ones are refused, and
// a token is refused (HTTP 401, as Exchange Online does) on connect and on each call once its exp time is past.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.PersonalInfo;

namespace Aspose.Email.Clients
{
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken)
        {
            AccessToken = accessToken;
        }

        internal string AccessToken { get; }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        internal Contact(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType
    {
        Note,
        Task,
        Tasks,
        Calendar
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }

    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string mailbox)
        {
            RootUri = mailbox;
        }

        public string RootUri { get; }

        public string InboxUri
        {
            get { return Path.Combine(RootUri, "Inbox"); }
        }

        public string SentItemsUri
        {
            get { return Path.Combine(RootUri, "Sent Items"); }
        }

        public string DeletedItemsUri
        {
            get { return Path.Combine(RootUri, "Deleted Items"); }
        }

        public string DraftsUri
        {
            get { return Path.Combine(RootUri, "Drafts"); }
        }

        public string OutboxUri
        {
            get { return Path.Combine(RootUri, "Outbox"); }
        }

        public string JournalUri
        {
            get { return Path.Combine(RootUri, "Journal"); }
        }

        public string NotesUri
        {
            get { return Path.Combine(RootUri, "Notes"); }
        }

        public string TasksUri
        {
            get { return Path.Combine(RootUri, "Tasks"); }
        }

        public string CalendarUri
        {
            get { return Path.Combine(RootUri, "Calendar"); }
        }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice
    {
        SmtpAddress
    }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }

        ExchangeMailboxInfo GetMailboxInfo();

        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);

        Contact[] GetMailboxes();

        void ImpersonateUser(ItemChoice itemChoice, string value);

        ExchangeFolderInfo GetFolderInfo(string folderUri);

        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);

        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);

        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);

        string AppendMessage(string folderUri, MailMessage message);

        void SetReadFlag(string messageUri, bool isRead);
    }

    public static class EWSClient
    {
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password, string domain)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                throw Unauthorized();
            string address = username.Contains("@") || string.IsNullOrEmpty(domain) ? username : username + "@" + domain;
            // mailboxUri plays no part in this stub, unlike Aspose, where it is the EWS service
            // URL the client connects to; the address alone picks the mailbox directory.
            return new FolderEwsClient(Root(), address);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            return GetEWSClient(mailboxUri, username, password, "");
        }

        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            var token = credentials as OAuthNetworkCredential;
            if (token == null)
            {
                NetworkCredential credential = credentials.GetCredential(new Uri(mailboxUri), "Basic");
                return GetEWSClient(mailboxUri, credential.UserName, credential.Password, credential.Domain);
            }
            if (string.IsNullOrEmpty(token.AccessToken))
                throw Unauthorized();
            string exp = Claim(token.AccessToken, "exp");
            var client = new FolderEwsClient(Root(), Claim(token.AccessToken, "upn|preferred_username|unique_name"), exp == null ? long.MaxValue : long.Parse(exp));
            client.Authorize();
            return client;
        }

        private static string Root()
        {
            string root = ConfigurationManager.AppSettings["EwsMailboxRoot"];
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                throw new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure);
            return Path.GetFullPath(root);
        }

        internal static WebException Unauthorized()
        {
            return new WebException("The request failed with HTTP status 401: Unauthorized.", WebExceptionStatus.ProtocolError);
        }

        // A claim of a JWT access token (the first present of the names, e.g. "upn|preferred_username"), or null.
        private static string Claim(string token, string names)
        {
            string[] parts = token.Split('.');
            if (parts.Length != 3)
                return null;
            try
            {
                string payload = parts[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                Match match = Regex.Match(Encoding.UTF8.GetString(Convert.FromBase64String(payload)),
                    "\"(" + names + ")\"\\s*:\\s*\"?([^\",}]+)");
                return match.Success ? match.Groups[2].Value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }

    internal class FolderEwsClient : IEWSClient
    {
        private static readonly string[] WellKnownFolders =
        {
            "Inbox", "Sent Items", "Deleted Items", "Drafts", "Outbox", "Journal", "Notes", "Tasks", "Calendar", "Contacts"
        };

        private readonly string root;
        private readonly string ownAddress;
        private readonly long expires;
        private string mailbox;

        internal FolderEwsClient(string root, string ownAddress, long expires = long.MaxValue)
        {
            this.root = root;
            this.ownAddress = ownAddress;
            this.expires = expires;
            if (ownAddress != null)
            {
                mailbox = Path.Combine(root, ownAddress);
                Directory.CreateDirectory(mailbox);
            }
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        public ExchangeMailboxInfo GetMailboxInfo()
        {
            return GetMailboxInfo(ownAddress);
        }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            Authorize();
            string folder = Mailbox(mailboxAddress);
            foreach (string name in WellKnownFolders)
                Directory.CreateDirectory(Path.Combine(folder, name));
            return new ExchangeMailboxInfo(folder);
        }

        public Contact[] GetMailboxes()
        {
            Authorize();
            return Directory.GetDirectories(root).Select(d => new Contact(Path.GetFileName(d))).ToArray();
        }

        /// <summary>
        /// itemChoice is ignored here. value is taken as a mailbox directory name, which then
        /// becomes the base for relative folder URIs. Aspose instead sends the impersonation to the
        /// server with later requests.
        /// </summary>
        public void ImpersonateUser(ItemChoice itemChoice, string value)
        {
            Authorize();
            mailbox = Mailbox(value);
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            Authorize();
            string folder = Resolve(folderUri);
            if (!Directory.Exists(folder))
                throw new InvalidOperationException("The specified folder could not be found in the store: " + folderUri);
            return new ExchangeFolderInfo { Uri = folder };
        }

        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
        {
            string folder = Child(GetFolderInfo(parentFolderUri).Uri, folderName);
            folderInfo = Directory.Exists(folder) ? new ExchangeFolderInfo { Uri = folder } : null;
            return folderInfo != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
        {
            string folder = Child(GetFolderInfo(parentFolderUri).Uri, folderName);
            if (Directory.Exists(folder))
                throw new InvalidOperationException("A folder with the specified name already exists: " + folderName);
            Directory.CreateDirectory(folder);
            return new ExchangeFolderInfo { Uri = folder };
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
        {
            // folderType is ignored in this stub and a plain directory is made, unlike Aspose,
            // which creates an Exchange folder of that type, such as a calendar or task folder.
            return CreateFolder(parentFolderUri, folderName);
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            string folder = GetFolderInfo(folderUri).Uri;
            int number = Directory.GetFiles(folder, "*.eml").Length + 1;
            while (File.Exists(Path.Combine(folder, number.ToString("D6") + ".eml")))
                number++;
            string id = Path.Combine(folder, number.ToString("D6") + ".eml");
            message.Mime.WriteTo(id);
            return id;
        }

        public void SetReadFlag(string messageUri, bool isRead)
        {
            Authorize();
            if (!File.Exists(messageUri))
                throw new InvalidOperationException("The specified object was not found in the store: " + messageUri);
            string marker = Path.ChangeExtension(messageUri, ".read");
            if (isRead)
                File.WriteAllText(marker, "");
            else
                File.Delete(marker);
        }

        public void Dispose()
        {
        }

        // a token that has run out is refused
        internal void Authorize()
        {
            if ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds >= expires)
                throw EWSClient.Unauthorized();
        }

        private string Mailbox(string address)
        {
            string folder = Path.Combine(root, address ?? "");
            if (string.IsNullOrEmpty(address) || !Directory.Exists(folder))
                throw new InvalidOperationException("The SMTP address has no mailbox associated with it: " + address);
            return folder;
        }

        private string Resolve(string folderUri)
        {
            return Path.IsPathRooted(folderUri) ? folderUri : Path.Combine(mailbox, folderUri);
        }

        private string Child(string parent, string folderName)
        {
            if (!UseSlashAsFolderSeparator)
                folderName = folderName.Replace('/', '_');
            return Path.Combine(parent, folderName);
        }
    }
}
