// Stand-in for Chilkat's Imap, Mailboxes and Email (Chilkat can't be had here): Imap hands on to
// MailKit's ImapClient, Email holds a MimeKit message. Only the members the code calls.
// Like Chilkat, a failure gives false (or a null Mailboxes) and throws nothing.
// UnlockComponent: no key is valid here, it returns false. Like Chilkat, a component that was not
// unlocked refuses its work: Connect gives false, so nothing that needs the connection works either.
// The connection's security follows the port (SecureSocketOptions.Auto: 993 SSL on connect,
// otherwise STARTTLS when the server offers it); Ssl is kept but does not choose it.
// Certificates: MailKit's own checks, which on net48 use
// ServicePointManager.ServerCertificateValidationCallback when the code has set one.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    public class Imap
    {
        private readonly ImapClient client = new ImapClient();

        private bool unlocked = false;   // no key is valid here

        public bool Ssl { get; set; }

        public int Port { get; set; } = 143;

        // The server's hierarchy separator, known once logged in.
        public string SeparatorChar
        {
            get
            {
                if (client.IsAuthenticated && client.PersonalNamespaces.Count > 0)
                    return client.PersonalNamespaces[0].DirectorySeparator.ToString();
                return "/";
            }
        }

        public bool UnlockComponent(string unlockCode)
        {
            return unlocked;
        }

        public bool Connect(string hostname)
        {
            if (!unlocked)
                return false;
            try
            {
                client.Connect(hostname, Port, SecureSocketOptions.Auto);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Login(string login, string password)
        {
            try
            {
                client.Authenticate(login, password);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Disconnect()
        {
            try
            {
                if (client.IsConnected)
                    client.Disconnect(true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // LIST reference wildcard: the mailboxes whose full name matches reference + wildcard
        // ('*' anything, '%' anything but the separator).
        public Mailboxes ListMailboxes(string reference, string wildcardedMailbox)
        {
            try
            {
                FolderNamespace ns = client.PersonalNamespaces[0];
                string sep = Regex.Escape(ns.DirectorySeparator.ToString());
                string pattern = "^" + Regex.Escape(reference + wildcardedMailbox)
                    .Replace(@"\*", ".*").Replace("%", "[^" + sep + "]*") + "$";
                List<string> names = new List<string>();
                foreach (IMailFolder folder in client.GetFolders(ns))
                {
                    if (Regex.IsMatch(folder.FullName, pattern))
                        names.Add(folder.FullName);
                }
                return new Mailboxes(names);
            }
            catch
            {
                return null;
            }
        }

        // CREATE of a full name: the missing levels above it are made on the way; false when it
        // is there already.
        public bool CreateMailbox(string mailbox)
        {
            try
            {
                string leaf;
                IMailFolder parent = MailKitFolders.ParentOf(client, mailbox, out leaf);
                // MailKit takes the server's "already exists" as success; Chilkat gives false.
                if (MailKitFolders.Exists(parent, leaf))
                    return false;
                parent.Create(leaf, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // APPEND without flags.
        public bool AppendMail(string mailbox, Email email)
        {
            try
            {
                client.GetFolder(mailbox).Append(email.Message);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Mailboxes
    {
        private readonly List<string> names;

        internal Mailboxes(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return names.Count; }
        }

        public string GetName(int index)
        {
            return names[index];
        }
    }

    public class Email
    {
        internal MimeMessage Message { get; private set; }

        public bool LoadEml(string mimePath)
        {
            try
            {
                Message = MimeMessage.Load(mimePath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
