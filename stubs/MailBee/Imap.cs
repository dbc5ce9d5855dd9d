// Stand-in for MailBee.NET's IMAP part (MailBee can't be had here): ImapMail.Imap hands on to
// MailKit's ImapClient, Mime.MailMessage holds a MimeKit message, Logger writes a plain log of
// the IMAP exchange. Only the members the code calls.
// Like MailBee by default, a failure throws (the server's answer or MailKit's message is the
// exception's message: a wrong password throws from Login, CreateFolder of an existing folder
// throws "The folder already exists: <name>"); success returns true.
// The connection's security follows the port (SecureSocketOptions.Auto: 993 SSL on connect,
// otherwise STARTTLS when the server offers it). Certificates: MailKit's own checks, which on
// net48 use ServicePointManager.ServerCertificateValidationCallback when the code has set one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace MailBee
{
    // Imap.Log: when Enabled, the client's commands and the server's answers are appended to
    // Filename, which starts over once it reaches MaxSize bytes.
    public class Logger
    {
        public bool Enabled { get; set; }

        public string Filename { get; set; }

        public long MaxSize { get; set; }

        internal void Write(string direction, byte[] buffer, int offset, int count)
        {
            if (!Enabled || string.IsNullOrEmpty(Filename))
                return;
            lock (this)
            {
                if (MaxSize > 0 && File.Exists(Filename) && new FileInfo(Filename).Length >= MaxSize)
                    File.Delete(Filename);
                string text = Encoding.UTF8.GetString(buffer, offset, count).TrimEnd('\r', '\n');
                string stamp = "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] [" + direction + "] ";
                File.AppendAllText(Filename, stamp + text.Replace("\r\n", "\r\n" + stamp) + "\r\n");
            }
        }

        // Hands MailKit's protocol log to the Logger.
        internal class Hook : IProtocolLogger
        {
            private readonly Logger log;

            public Hook(Logger log)
            {
                this.log = log;
            }

            public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

            public void LogConnect(Uri uri)
            {
                byte[] text = Encoding.UTF8.GetBytes("Connected to " + uri);
                log.Write("INFO", text, 0, text.Length);
            }

            public void LogClient(byte[] buffer, int offset, int count)
            {
                log.Write("SEND", buffer, offset, count);
            }

            public void LogServer(byte[] buffer, int offset, int count)
            {
                log.Write("RECV", buffer, offset, count);
            }

            public void Dispose()
            {
            }
        }
    }
}

namespace MailBee.ImapMail
{
    public class Imap
    {
        private readonly ImapClient client;

        public Imap()
        {
            Log = new Logger();
            client = new ImapClient(new Logger.Hook(Log));
        }

        public Logger Log { get; private set; }

        public bool IsConnected
        {
            get { return client.IsConnected; }
        }

        public bool Connect(string serverName, int port)
        {
            client.Connect(serverName, port, SecureSocketOptions.Auto);
            return true;
        }

        public bool Login(string accountName, string password)
        {
            client.Authenticate(accountName, password);
            return true;
        }

        public bool Disconnect()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            return true;
        }

        public bool SelectFolder(string folderName)
        {
            client.GetFolder(folderName).Open(FolderAccess.ReadWrite);
            return true;
        }

        // LIST: the folders whose full name matches reference + pattern ('*' anything, '%'
        // anything but the separator); subscribedOnly: LSUB.
        public FolderCollection DownloadFolders(bool subscribedOnly, string reference, string pattern)
        {
            FolderNamespace ns = client.PersonalNamespaces[0];
            string sep = Regex.Escape(ns.DirectorySeparator.ToString());
            string regex = "^" + Regex.Escape(reference + pattern)
                .Replace(@"\*", ".*").Replace("%", "[^" + sep + "]*") + "$";
            int count = 0;
            foreach (IMailFolder folder in client.GetFolders(ns, subscribedOnly))
            {
                if (Regex.IsMatch(folder.FullName, regex))
                    count++;
            }
            return new FolderCollection(count);
        }

        // CREATE of a full name: the missing levels above it are made on the way.
        public bool CreateFolder(string folderName)
        {
            string leaf;
            IMailFolder parent = MailKitFolders.ParentOf(client, folderName, out leaf);
            // MailKit takes the server's "already exists" as success; MailBee throws.
            if (MailKitFolders.Exists(parent, leaf))
                throw new InvalidOperationException("The folder already exists: " + folderName);
            parent.Create(leaf, true);
            return true;
        }

        public bool DeleteFolder(string folderName)
        {
            client.GetFolder(folderName).Delete();
            return true;
        }

        // APPEND with the flags given ("\Seen \Flagged ...", other words as keywords) and the
        // internal date (none when dateTime is DateTime.MinValue).
        public bool UploadMessage(Mime.MailMessage msg, string folderName, string flags, DateTime dateTime)
        {
            MessageFlags systemFlags = MessageFlags.None;
            HashSet<string> keywords = new HashSet<string>();
            foreach (string word in (flags ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MessageFlags flag;
                if (word.StartsWith("\\") && Enum.TryParse(word.Substring(1), true, out flag))
                    systemFlags |= flag;
                else
                    keywords.Add(word);
            }
            AppendRequest request = new AppendRequest(msg.Message, systemFlags) { Keywords = keywords };
            if (dateTime != DateTime.MinValue)
                request.InternalDate = new DateTimeOffset(dateTime);
            client.GetFolder(folderName).Append(request);
            return true;
        }
    }

    public class FolderCollection
    {
        internal FolderCollection(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    [Flags]
    public enum SystemMessageFlags
    {
        Seen = 1
    }

    public static class MessageFlagSet
    {
        // "\Seen" and so on, separated by spaces.
        public static string SystemFlagsToString(SystemMessageFlags flags)
        {
            List<string> words = new List<string>();
            foreach (SystemMessageFlags flag in Enum.GetValues(typeof(SystemMessageFlags)))
            {
                if ((flags & flag) != 0)
                    words.Add("\\" + flag);
            }
            return string.Join(" ", words);
        }
    }
}

namespace MailBee.Mime
{
    public class MailMessage
    {
        internal MimeMessage Message { get; private set; }

        // The Date header in local time, DateTime.MinValue when there is none.
        public DateTime Date
        {
            get
            {
                if (Message == null || Message.Date == DateTimeOffset.MinValue)
                    return DateTime.MinValue;
                return Message.Date.LocalDateTime;
            }
        }

        public bool LoadMessage(string filename)
        {
            Message = MimeMessage.Load(filename);
            return true;
        }
    }
}
