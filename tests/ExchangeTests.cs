using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>Uploads to Exchange / Office 365 over EWS (J16, J24, J26, J27), into the Exchange stand-in's mailbox folders.</summary>
    public class ExchangeTests
    {
        private const string User = "tester@example.com";

        /// <summary>An empty stand-in server: its root (the EwsMailboxRoot setting) made anew, holding the given mailboxes.</summary>
        private static string Server(params string[] mailboxes)
        {
            var root = ConfigurationManager.AppSettings["EwsMailboxRoot"];
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            foreach (var mailbox in mailboxes)
                Directory.CreateDirectory(Path.Combine(root, mailbox));
            return root;
        }

        /// <summary>Connected as the user's own mailbox, the way the Exchange option leaves the window.</summary>
        private static void Connect(Window w)
        {
            Window.Ui(() =>
            {
                w.Form.Client = EWSClient.GetEWSClient("https://127.0.0.1/EWS/Exchange.asmx", User, "secret", "");
                w.Form.Client.UseSlashAsFolderSeparator = true;
                w.Set("mailboxInfo", w.Form.Client.GetMailboxInfo());
            });
        }

        private static void Check(Window w, string name, bool value)
        {
            Window.Ui(() => w.Get<CheckBox>(name).Checked = value);
        }

        private static string[] Subjects(string folder)
        {
            return Directory.GetFiles(folder, "*.eml").Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s).ToArray();
        }

        private static int Read(string folder)
        {
            return Directory.GetFiles(folder, "*.read").Length;
        }

        /// <summary>The one folder of the mailbox whose name ends with the given text.</summary>
        private static string Folder(string mailbox, string suffix)
        {
            return Directory.GetDirectories(mailbox).Single(d => d.EndsWith(suffix));
        }

        [Fact]
        public void J24_ImportEWS_MakesTheTopFolderAndOneFolderPerSourceFolderUnderTheRoot()
        {
            var root = Server();
            using (var w = new Window())
            {
                Connect(w);
                Check(w, "optUseNotesFolders", true);
                var source = Mail.Run(w, "Import", "ImportEWS");

                var mailbox = Path.Combine(root, User);
                var top = "Import-" + Path.GetFileName(source);
                Assert.True(Directory.Exists(Path.Combine(mailbox, top)));
                var inbox = Folder(mailbox, "-Inbox");
                Assert.StartsWith(top + "-", Path.GetFileName(inbox));
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, Subjects(inbox));
                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Folder(mailbox, "-Sent")));
                // message 2 of each folder is unread
                Assert.Equal(2, Read(inbox));
                Assert.Equal(1, Read(Folder(mailbox, "-Sent")));
                Assert.Empty(Directory.GetFiles(Path.Combine(mailbox, "Inbox")));
                Assert.Contains(w.Dialogs, d => d.Contains("导出完成"));
            }
        }

        [Fact]
        public void WithoutTopFolder_OneMailboxsInboxSentAndInboxSubfoldersGoToTheWellKnownFolders()
        {
            var root = Server();
            using (var w = new Window())
            {
                Connect(w);
                Check(w, "cbRootFolder", true);
                Check(w, "cbCreateRoot", true);
                // the ticked folders are one mailbox's folders: all under one first-level folder
                var john = Path.Combine(Mail.NewFolder("known"), "john");
                Mail.Messages(Path.Combine(john, "Inbox"), 3, "Inbox");
                Mail.Messages(Path.Combine(john, "Inbox", "Projects"), 2, "Projects");
                Mail.Messages(Path.Combine(john, "Sent"), 2, "Sent");
                Mail.Select(w, Path.GetDirectoryName(john), Path.Combine(john, "Inbox"), Path.Combine(john, "Inbox", "Projects"), Path.Combine(john, "Sent"));
                Mail.Run(w, "StartMigration");

                var mailbox = Path.Combine(root, User);
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, Subjects(Path.Combine(mailbox, "Inbox")));
                Assert.Equal(new[] { "Projects 1", "Projects 2" }, Subjects(Folder(Path.Combine(mailbox, "Inbox"), "Projects")));
                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Path.Combine(mailbox, "Sent Items")));
                Assert.Equal(1, Read(Path.Combine(mailbox, "Sent Items")));
                // no top folder: nothing but the well-known folders at the root
                Assert.Equal(10, Directory.GetDirectories(mailbox).Length);
            }
        }

        [Fact]
        public void SeveralMailboxes_EachFirstLevelFolderGoesToItsMailboxAndAnUnmatchedOneIsLeftOut()
        {
            var root = Server("alice@example.com", "bob@example.com");
            using (var w = new Window())
            {
                Connect(w);
                Check(w, "cbRootFolder", true);
                Check(w, "cbJustList", true);
                Check(w, "cbCreateRoot", true);
                var source = Mail.NewFolder("boxes");
                Mail.Messages(Path.Combine(source, "alice", "Inbox"), 2, "Alice");
                Mail.Messages(Path.Combine(source, "alice", "Sent"), 1, "Alice sent");
                Mail.Messages(Path.Combine(source, "bob", "Inbox"), 3, "Bob");
                Mail.Messages(Path.Combine(source, "carol", "Inbox"), 1, "Carol");
                Mail.Select(w, source, Path.Combine(source, "alice", "Inbox"), Path.Combine(source, "alice", "Sent"),
                    Path.Combine(source, "bob", "Inbox"), Path.Combine(source, "carol", "Inbox"));
                Window.Ui(() =>
                {
                    // the chosen source folder holds one folder per user; the first-level folders matched to the server's mailboxes
                    w.Set("strSelectedSourceFolder", Mail.Win(source));
                    w.Set("blMultipleMailboxes", true);
                    w.Set("mailboxFolderNames", new List<string> { "alice", "bob", "carol" });
                    w.Set("mailboxAddresses", new List<string> { "alice@example.com", "bob@example.com", "" });
                });
                Mail.Run(w, "StartMigration");

                Assert.Equal(new[] { "Alice 1", "Alice 2" }, Subjects(Path.Combine(root, "alice@example.com", "Inbox")));
                Assert.Equal(new[] { "Alice sent 1" }, Subjects(Path.Combine(root, "alice@example.com", "Sent Items")));
                Assert.Equal(new[] { "Bob 1", "Bob 2", "Bob 3" }, Subjects(Path.Combine(root, "bob@example.com", "Inbox")));
                Assert.Empty(Directory.GetFiles(root, "*.eml", SearchOption.AllDirectories).Where(f => MimeMessage.Load(f).Subject.StartsWith("Carol")));
                Assert.Empty(Directory.GetFiles(Path.Combine(root, User), "*.eml", SearchOption.AllDirectories));
            }
        }
    }
}
