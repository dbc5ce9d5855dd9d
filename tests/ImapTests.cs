using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>
    /// Uploads to an IMAP server (ImportToImapServer, the IMAP account panel's GmailOption), against the Dovecot of
    /// tests/dovecot on 127.0.0.1 (users tester and tester@gmail.com, password "secret"), read back with MailKit.
    /// </summary>
    public class ImapTests
    {
        /// <summary>
        /// Plain IMAP: Server connects with SecureSocketOptions.None.
        /// </summary>
        private const int Port = 10143;

        // the mail services' hosts (settings of Constants and StringResources) are this machine's Dovecot;
        // Mono reads no App.config for a test assembly
        static ImapTests()
        {
            // Runs once, before the first test of the class, so that every service code, whatever
            // its host setting, reaches this machine.
            foreach (var host in new[] { "Office365ServerName", "GmailServerName", "aolServerName", "aolalText", "icloudServerh", "icloudText", "icloudGrmlText",
                "IBM_Verse_IMAP_Server", "IBM_Verse_Secondary_IMAP_Server", "Office365_IBM_Verse_IMAP_Server" })
                Properties.Settings.Default[host] = "127.0.0.1";
        }

        [Fact]
        public void AccountPanel_ChecksWithMailBeeThenUploadsTheTickedFolders()
        {
            var target = NewTarget();
            using (var w = new Window())
            {
                // the wizard: source, tree, Inbox and Sent ticked, Next to the destination page with the panel
                var source = Mail.NewFolder("src");
                Mail.Messages(Path.Combine(source, "Inbox"), 3, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
                // The source box gets the path in the form Mail.Win gives it.
                Window.Ui(() => w.Get<TextBox>("txtSourceDirectory").Text = Mail.Win(source));
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                var tree = w.Get<System.ComponentModel.BackgroundWorker>("workTreeThread");
                // Waits at most 300 × 100 ms (30 s) for the tree to finish loading before ticking
                // nodes.
                for (int i = 0; i < 300 && Window.Ui(() => tree.IsBusy); i++)
                    Thread.Sleep(100);
                Window.Ui(() =>
                {
                    // The children of the first node's first child are the source's folders, Inbox
                    // and Sent.
                    foreach (TreeNode node in w.Get<TreeView>("srcDirTree").Nodes[0].Nodes[0].Nodes)
                        node.Checked = true;
                    w.Get<Button>("btn_Next").PerformClick();
                });
                Panel(w, 30, "tester", "secret", "127.0.0.1", Port.ToString(), target);
                // The thread is read in the same UI call as the click, so that an upload which
                // ends quickly cannot clear it first.
                Join(Window.Ui(() => { w.Get<Button>("btnStartToMigration").PerformClick(); return w.Get<Thread>("_doMigrationThred"); }));

                // The panel's start picks client type 1.
                Assert.Equal(1, w.Get<int>("iImapClientType"));
                // The source directory "src-…" is uploaded as "src" under the target.
                var inbox = Read("tester", target + "/src/Inbox");
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, inbox.Select(m => m.Envelope.Subject).OrderBy(s => s));
                // Through the panel every message arrives marked Seen, while type 0 below leaves
                // them all unseen.
                Assert.All(inbox, m => Assert.True(m.Flags.Value.HasFlag(MessageFlags.Seen)));
                Assert.Equal(2, Read("tester", target + "/src/Sent").Count);
                Assert.Contains(w.Dialogs, d => d.Contains("into the folder: " + target));
                // The server box is enabled again once the run ends.
                Assert.True(Window.Ui(() => w.Get<TextBox>("txtServer").Enabled));
            }
        }

        [Fact]
        public void ImportToImapServer_UploadsThroughAsposeWithoutFlags()
        {
            var target = NewTarget();
            using (var w = new Window())
            {
                // Sets the fields the panel would otherwise fill. Output choice 30 with client
                // type 0.
                w.Set("strImapTargetAddress", "127.0.0.1");
                w.Set("iImapTargetPort", Port);
                w.Set("strImapTargetUsername", "tester");
                w.Set("strImapTargetPassword", "secret");
                w.Set("iImapClientType", 0);
                w.Set("iOutputChoice", 30);
                Mail.Run(w, target, "ImportToImapServer");

                var inbox = Read("tester", target + "/src/Inbox");
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, inbox.Select(m => m.Envelope.Subject).OrderBy(s => s));
                Assert.All(inbox, m => Assert.False(m.Flags.Value.HasFlag(MessageFlags.Seen)));
                Assert.Equal(2, Read("tester", target + "/src/Sent").Count);
            }
        }

        // a login the server refuses (Aspose: at its first folder call; MailBee: at the start) ends with the run's error box
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ImportToImapServer_ARefusedLoginEndsWithTheErrorBox(int client)
        {
            using (var w = new Window())
            {
                w.Set("strImapTargetAddress", "127.0.0.1");
                w.Set("iImapTargetPort", Port);
                w.Set("strImapTargetUsername", "tester");
                w.Set("strImapTargetPassword", "wrong");
                w.Set("iImapClientType", client);
                w.Set("iOutputChoice", 30);
                Mail.Run(w, NewTarget(), "ImportToImapServer");

                Assert.Contains(w.Dialogs, d => d.Contains(StringTable.Get(29082)));
            }
        }

        /// <summary>
        /// Three refused starts, each with its own message. No upload thread starts, and the target
        /// folder is never made.
        /// </summary>
        [Fact]
        public void AccountPanel_RefusesMissingOrWrongCredentialsWithTheCodesMessages()
        {
            var target = NewTarget();
            using (var w = new Window())
            {
                Source(w);
                Panel(w, 30, "tester", "", "127.0.0.1", Port.ToString(), target);
                Start(w);
                Assert.Contains(w.Dialogs, d => d.Contains(Constants.customNewuserNameAndPassword));

                Panel(w, 30, "tester", "secret", "", Port.ToString(), target);
                Start(w);
                Assert.Contains(w.Dialogs, d => d.Contains(Constants.customEmptyServer));

                Panel(w, 30, "tester", "wrong", "127.0.0.1", Port.ToString(), target);
                Start(w);
                Assert.Contains(w.Dialogs, d => d.Contains(Constants.ErrorTryAgainMsg));

                Assert.Null(w.Get("_doMigrationThred"));
            }
            // A fresh connection shows the target was not created.
            using (var client = Server("tester"))
                Assert.Throws<FolderNotFoundException>(() => client.GetFolder(target));
        }

        [Fact]
        public void AccountPanel_UploadsBelowAnExistingTargetFolderAndKeepsItsMessages()
        {
            var target = NewTarget();
            using (var client = Server("tester"))
            {
                // The target is created as a folder that holds messages, and one message is put
                // into it first.
                var folder = client.GetFolder(client.PersonalNamespaces[0]).Create(target, true);
                folder.Append(MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Mail.Message("Kept", "Already there.", false)))));
            }
            using (var w = new Window())
            {
                Source(w);
                Panel(w, 30, "tester", "secret", "127.0.0.1", Port.ToString(), target);
                Start(w);

                // The target still holds only "Kept"; the upload went into src below it.
                Assert.Equal("Kept", Read("tester", target).Single().Envelope.Subject);
                Assert.Equal(3, Read("tester", target + "/src/Inbox").Count);
            }
        }

        [Fact]
        public void AccountPanel_ServiceCodeTakesItsHostSettingPort993AndAddressSuffix()
        {
            // 23 (Gmail): the GmailServerName setting (127.0.0.1 here), IMAPS on 993, "@gmail.com" added to the user
            var target = NewTarget();
            using (var w = new Window())
            {
                Source(w);
                // Service code 23 with server and port left empty; the panel fills them from the
                // service.
                Panel(w, 23, "tester", "secret", "", "", target);
                Start(w);

                Assert.Equal("127.0.0.1", w.Get<string>("strImapTargetAddress"));
                Assert.Equal(993, w.Get<int>("iImapTargetPort"));
                Assert.Equal("tester@gmail.com", w.Get<string>("strImapTargetUsername"));
                Assert.Equal(3, Read("tester@gmail.com", target + "/src/Inbox").Count);
                Assert.Contains(w.Dialogs, d => d.Contains("Gmail"));
            }
        }

        [Fact]
        public void WithoutAChilkatLicence_IMAPOptionStopsAndTheChilkatUploadIsRefused()
        {
            var target = NewTarget();
            using (var w = new Window())
            {
                Source(w);
                Panel(w, 30, "tester", "secret", "127.0.0.1", Port.ToString(), target);
                Window.Ui(() => w.Get<Button>("buttonStartConvert").PerformClick());

                // The run stops with exceptionOption 30, shows the licence error and starts no
                // worker.
                Assert.Equal(30, w.Get<int>("exceptionOption"));
                Assert.Contains(w.Dialogs, d => d.Contains(StringResources.ChilkatLicense_Error));
                Assert.Null(w.Get<Thread>("WorkerThread"));

                using (var client = Server("tester"))
                    Assert.Throws<FolderNotFoundException>(() => client.GetFolder(target));

                // the panel's "Start upload" with "Upload with Chilkat": the account check (MailBee) makes the target folder,
                // then the Imap that was not unlocked connects nowhere: no folder is handed to it, and the run ends saying so
                Window.Ui(() => w.Get<CheckBox>("checkBox_Chilkat_Imap").Checked = true);
                Start(w);
                Assert.DoesNotContain(w.Dialogs, d => d.Contains("File saving is getting stuck"));
                Assert.Contains(w.Dialogs, d => d.Contains(StringTable.Get(29082)));
            }
            using (var client = Server("tester"))
            {
                var folder = client.GetFolder(target);
                Assert.Empty(folder.GetSubfolders());
                folder.Open(FolderAccess.ReadOnly);
                Assert.Equal(0, folder.Count);
            }
        }

        private static string NewTarget()
        {
            // Eight hex characters of a new GUID, for example "Up3f2a9c1b". The chance of two
            // tests sharing a target is negligible.
            return "Up" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // a source folder "src-…" (the upload names it "src") with Inbox (3 messages) and Sent (2), both ticked
        private static void Source(Window w)
        {
            // Any test using this expects 3 Inbox messages under target/src/Inbox.
            var source = Mail.NewFolder("src");
            Mail.Messages(Path.Combine(source, "Inbox"), 3, "Inbox");
            Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
            Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
        }

        /// <summary>
        /// Picks the item whose text starts with the code plus a space, so 3 cannot match 30.
        /// Single throws if none or several match.
        /// </summary>
        private static void Panel(Window w, int service, string user, string password, string server, string port, string target)
        {
            Window.Ui(() =>
            {
                var format = w.Get<ComboBox>("cmbFormat");
                // The format item is matched on the service code and a space, so "3 " never
                // selects "30 …".
                format.SelectedItem = format.Items.Cast<string>().Single(i => i.StartsWith(service + " "));
                w.Get<TextBox>("_txtEmailID").Text = user;
                w.Get<TextBox>("_txtPassword").Text = password;
                w.Get<TextBox>("txtServer").Text = server;
                w.Get<TextBox>("txtPort").Text = port;
                w.Get<TextBox>("_txtMailID").Text = target;
            });
        }

        // the panel's start button: GmailOption checks the account on the window's thread, then the upload runs on _doMigrationThred,
        // read in the same call, before an upload that has already ended can set it back to null
        private static void Start(Window w)
        {
            // Same order as above: the click handler, then the thread read, in one UI call.
            Join(Window.Ui(() => { w.Call("btnStartToMigration_Click", null, EventArgs.Empty); return w.Get<Thread>("_doMigrationThred"); }));
        }

        /// <summary>
        /// A null thread means the start was refused and no upload runs, so there is nothing to
        /// wait for.
        /// </summary>
        private static void Join(Thread thread)
        {
            if (thread != null && !thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("the upload did not finish");
        }

        private static ImapClient Server(string user)
        {
            // A new connection per call, authenticated with the shared password; the caller
            // disposes it.
            var client = new ImapClient();
            client.Connect("127.0.0.1", Port, SecureSocketOptions.None);
            client.Authenticate(user, "secret");
            return client;
        }

        /// <summary>
        /// Index range 0 to -1 fetches every message. The envelopes and flags are fetched before
        /// the connection is closed, so the returned list stays usable.
        /// </summary>
        private static IList<IMessageSummary> Read(string user, string folder)
        {
            using (var client = Server(user))
            {
                var f = client.GetFolder(folder);
                f.Open(FolderAccess.ReadOnly);
                return f.Fetch(0, -1, MessageSummaryItems.Envelope | MessageSummaryItems.Flags);
            }
        }
    }
}
