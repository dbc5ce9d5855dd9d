/*
 * Drives the migrator's window through its Exchange and Office 365 upload paths and checks the
 * results on disk. The test server keeps each mailbox as a directory under the EwsMailboxRoot
 * setting, each folder as a subdirectory, each message as an .eml file and each read message's
 * flag as a .read file. Each test first calls Server to empty that root, then opens a Window and
 * picks source folders through the Mail helpers. It starts a run either by calling a named method
 * through Mail.Run or by clicking the format panel's Start, and joins the worker thread. It then
 * reads the server back with Subjects, Read and Folder, and matches w.Dialogs by substring. Every
 * control access goes through Window.Ui.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>Uploads to Exchange / Office 365 over EWS, into the Exchange stand-in's mailbox folders.</summary>
    public class ExchangeTests
    {
        /// <summary>
        /// The account every connection signs in as, and also the directory name of its own mailbox
        /// under the server root.
        /// </summary>
        internal const string User = "tester@example.com";

        /// <summary>An empty stand-in server: its root (the EwsMailboxRoot setting) made anew, holding the given mailboxes.</summary>
        internal static string Server(params string[] mailboxes)
        {
            // The whole tree is deleted before it is made again, so that no test sees folders or
            // messages left by an earlier one. With no names given, only the empty root exists
            // afterwards.
            var root = ConfigurationManager.AppSettings["EwsMailboxRoot"];
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            // Each name becomes an empty mailbox directory. The several-mailbox tests list these
            // names, together with the user's own mailbox.
            foreach (var mailbox in mailboxes)
                Directory.CreateDirectory(Path.Combine(root, mailbox));
            return root;
        }

        /// <summary>Connected as the user's own mailbox, the way the Exchange option leaves the window.</summary>
        private static void Connect(Window w)
        {
            // Builds the client directly rather than through Start, so the ImportEWS tests skip
            // the panel's account checks. mailboxInfo is read from that same client after the
            // separator is set.
            Window.Ui(() =>
            {
                w.Form.Client = EWSClient.GetEWSClient("https://127.0.0.1/EWS/Exchange.asmx", User, "secret", "");
                // Folder paths are split on '/' for this client.
                w.Form.Client.UseSlashAsFolderSeparator = true;
                w.Set("mailboxInfo", w.Form.Client.GetMailboxInfo());
            });
        }

        /// <summary>The format panel's start: the option chosen in cmbFormat, the account typed in, Start clicked.</summary>
        private static void Start(Window w, string option, string user, string password, string server)
        {
            Window.Ui(() =>
            {
                // The text must equal an item of cmbFormat exactly, for example "22 Exchange
                // Server". Its leading number is what the window later holds as nConnectionType
                // (24 for "24 Office 365").
                w.Get<ComboBox>("cmbFormat").SelectedItem = option;
                w.Get<TextBox>("txtUser").Text = user;
                w.Get<TextBox>("txtPassword").Text = password;
                w.Get<TextBox>("txtServerName").Text = server;
                // PerformClick runs the handler at once on the UI thread. A refused start shows
                // its dialog and returns without a WorkerThread, which is what the failure tests
                // check.
                w.Get<Button>("btnConvert").PerformClick();
            });
        }

        /// <summary>The run that start begins, awaited.</summary>
        private static void Await(Window w, Action start)
        {
            // Joins the thread that Window.Run gives back for the started run. The assertion fails
            // the test if the run takes longer than three minutes, instead of letting it hang.
            Assert.True(w.Run(start).Join(TimeSpan.FromMinutes(3)));
        }

        /// <summary>The several-mailbox start stops at the server's mailboxes; once listed, a double click on one runs.</summary>
        private static string[] Mailboxes(Window w)
        {
            // Polls at most 600 times, 50 ms apart (about 30 s), until the list fills. If it stays
            // empty, an empty array is returned and the caller's Assert.Equal fails.
            var list = w.Get<ListBox>("lstMailboxes");
            for (int i = 0; i < 600 && Window.Ui(() => list.Items.Count) == 0; i++)
                Thread.Sleep(50);
            return Window.Ui(() => list.Items.Cast<string>().OrderBy(m => m).ToArray());
        }

        /// <summary>
        /// Selects the item and raises DoubleClick through the protected Control.OnDoubleClick by
        /// reflection, since ListBox has no public way to raise it. Passing null leaves nothing
        /// selected, which the tests use to start from the signed-in user's own mailbox.
        /// </summary>
        private static void Pick(Window w, string mailbox)
        {
            Window.Ui(() =>
            {
                var list = w.Get<ListBox>("lstMailboxes");
                list.SelectedItem = mailbox;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
            });
        }

        /// <summary>A source of one folder per user, its folders ticked; the wizard's page 4 lists the first-level folders.</summary>
        private static string Users(Window w)
        {
            // alice has Inbox (2) and Sent (1), bob has Inbox (3), and carol has Inbox (1). The
            // servers of these tests only have alice's and bob's mailboxes.
            var source = Mail.NewFolder("boxes");
            Mail.Messages(Path.Combine(source, "alice", "Inbox"), 2, "Alice");
            Mail.Messages(Path.Combine(source, "alice", "Sent"), 1, "Alice sent");
            Mail.Messages(Path.Combine(source, "bob", "Inbox"), 3, "Bob");
            Mail.Messages(Path.Combine(source, "carol", "Inbox"), 1, "Carol");
            Mail.Select(w, source, Path.Combine(source, "alice", "Inbox"), Path.Combine(source, "alice", "Sent"),
                Path.Combine(source, "bob", "Inbox"), Path.Combine(source, "carol", "Inbox"));
            // Sets the first-level folder names directly, as the wizard's page would have filled
            // them.
            Window.Ui(() => w.Set("mailboxFolderNames", new List<string> { "alice", "bob", "carol" }));
            Check(w, "cbRootFolder", true);
            Check(w, "cbJustList", true);
            Check(w, "cbCreateRoot", true);
            // With this ticked, Start stops at the server's mailbox list instead of running at
            // once.
            Check(w, "checkBoxMultipleMailboxes", true);
            return source;
        }

        /// <summary>Each user's folders went to the mailbox of the user's name; carol has none and is left out.</summary>
        private static void AssertUsers(string root, string own)
        {
            // A source Sent folder lands in the well-known "Sent Items".
            Assert.Equal(new[] { "Alice 1", "Alice 2" }, Subjects(Path.Combine(root, "alice@example.com", "Inbox")));
            Assert.Equal(new[] { "Alice sent 1" }, Subjects(Path.Combine(root, "alice@example.com", "Sent Items")));
            Assert.Equal(new[] { "Bob 1", "Bob 2", "Bob 3" }, Subjects(Path.Combine(root, "bob@example.com", "Inbox")));
            Assert.Empty(Directory.GetFiles(root, "*.eml", SearchOption.AllDirectories).Where(f => MimeMessage.Load(f).Subject.StartsWith("Carol")));
            // The signed-in user's own mailbox receives nothing: a first-level folder whose
            // mailbox is missing does not fall back to it.
            Assert.Empty(Directory.GetFiles(Path.Combine(root, own), "*.eml", SearchOption.AllDirectories));
        }

        private static void Check(Window w, string name, bool value)
        {
            Window.Ui(() => w.Get<CheckBox>(name).Checked = value);
        }

        internal static string[] Subjects(string folder)
        {
            // Sorted so that upload order doesn't matter. Duplicates are kept, so a folder
            // uploaded twice shows each subject twice.
            return Directory.GetFiles(folder, "*.eml").Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s).ToArray();
        }

        private static int Read(string folder)
        {
            // Each read message leaves one .read file, so this counts the messages uploaded as
            // read.
            return Directory.GetFiles(folder, "*.read").Length;
        }

        /// <summary>The one folder of the mailbox whose name ends with the given text.</summary>
        private static string Folder(string mailbox, string suffix)
        {
            // Server folders made under a top folder are named like "Import-<source>-Inbox", so
            // they are found by suffix. The well-known "Inbox" does not end with "-Inbox". Single
            // throws if none or several match, so a duplicated folder also fails the test.
            return Directory.GetDirectories(mailbox).Single(d => d.EndsWith(suffix));
        }

        /// <summary>
        /// The top folder and one folder per source folder are siblings at the mailbox root, named
        /// top + "-" + folder.
        /// </summary>
        [Fact]
        public void ImportEWS_MakesTheTopFolderAndOneFolderPerSourceFolderUnderTheRoot()
        {
            var root = Server();
            using (var w = new Window())
            {
                Connect(w);
                Check(w, "optUseNotesFolders", true);
                // The run's destination is "Import", and it gives back the source directory it
                // uploaded.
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
                // The well-known Inbox stays empty; everything goes to the named folders.
                Assert.Empty(Directory.GetFiles(Path.Combine(mailbox, "Inbox")));
                Assert.Contains(w.Dialogs, d => d.Contains("导出完成"));
            }
        }

        /// <summary>
        /// 410000 lines of 76 characters plus CRLF make 410000 × 78 − 2 = 31,979,998 bytes of body,
        /// which is over 30 × 1024 × 1024 = 31,457,280. The second part's file name is 300 'n' plus
        /// ".txt", 304 characters.
        /// </summary>
        [Fact]
        public void ImportEWS_TheAttachmentsOfAMessageOver30MbAreSavedAsideAndOneThatCantBeIsToldAtTheEnd()
        {
            var root = Server();
            using (var w = new Window())
            {
                Connect(w);
                // the attachments of a message of 30 MB or more are saved aside and left out of the upload; the second one's name is too long for a file
                var inbox = Path.Combine(Mail.NewFolder("big"), "Inbox");
                Directory.CreateDirectory(inbox);
                // 410000 lines of 76 'x' each, joined with CRLF, give the 31,979,998-byte body
                // that pushes the message over the 30 MB limit.
                var body = string.Join("\r\n", Enumerable.Repeat(new string('x', 76), 410000));
                var second = "\r\n--b1\r\nContent-Type: text/plain\r\nContent-Disposition: attachment; filename=\"" + new string('n', 300) + ".txt\"\r\n\r\nmore\r\n--b1--";
                // The second part is put in before the closing "--b1--" boundary that Mail.Message
                // writes.
                File.WriteAllText(Path.Combine(inbox, "big,S.eml"), Mail.Message("Big", body, true).Replace("\r\n--b1--", second));
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = "Import");
                Mail.Select(w, Path.GetDirectoryName(inbox), inbox);
                Mail.Run(w, "ImportEWS");

                // The message itself is still uploaded once, without the attachments.
                Assert.Single(Directory.GetFiles(Path.Combine(root, User), "*.eml", SearchOption.AllDirectories));
                // Attachments are saved under OutputPath/Attach/<subject>. The backslashes of
                // OutputPath are turned into '/' so the path works here.
                Assert.Equal("attached text", File.ReadAllText(Path.Combine(w.Get<string>("OutputPath").Replace('\\', '/'), "Attach", "Big", "notes.txt")));
                Assert.Contains(w.Dialogs, d => d.Contains("并提示错误信息"));
            }
        }

        /// <summary>
        /// The first run makes the folders. The second one finds Sent again and adds to it, but
        /// cannot make the Inbox folder.
        /// </summary>
        [Fact]
        public void ImportEWS_ARunAgainAddsToTheFoldersOfTheFirst_AFolderThatCantBeMadeIsToldAtTheEnd()
        {
            var root = Server();
            using (var w = new Window())
            {
                Connect(w);
                Check(w, "optUseNotesFolders", true);
                var source = Mail.Run(w, "Import", "ImportEWS");
                var mailbox = Path.Combine(root, User);
                // the Inbox's folder on the server is now a plain file: it can't be made again
                var inbox = Folder(mailbox, "-Inbox");
                // The directory is replaced by a file of the same name, so making that folder
                // again fails.
                Directory.Delete(inbox, true);
                File.WriteAllText(inbox, "");
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
                Mail.Run(w, "ImportEWS");

                // Each Sent message appears twice: once from each run, in the same folder.
                Assert.Equal(new[] { "Sent 1", "Sent 1", "Sent 2", "Sent 2" }, Subjects(Folder(mailbox, "-Sent")));
                // Both runs end with the completion dialog, and only the second one adds the error
                // notice.
                Assert.Equal(2, w.Dialogs.Count(d => d.Contains("导出完成")));
                Assert.Single(w.Dialogs, d => d.Contains("提示错误信息"));
            }
        }

        /// <summary>
        /// With cbCreateRoot and no top folder, john's Inbox, its Projects subfolder and Sent map
        /// to the well-known folders. Old is excluded.
        /// </summary>
        [Fact]
        public void ExchangeServerStart_OneMailboxsInboxSentAndInboxSubfoldersGoToTheWellKnownFolders()
        {
            var root = Server();
            using (var w = new Window())
            {
                // the destination page's options as the window opens ("Use the root folder" ticked); no top folder:
                // the ticked folders are one mailbox's folders, all under one first-level folder
                w.Call("ShowStep", 3);
                Check(w, "cbCreateRoot", true);
                var john = Path.Combine(Mail.NewFolder("known"), "john");
                Mail.Messages(Path.Combine(john, "Inbox"), 3, "Inbox");
                Mail.Messages(Path.Combine(john, "Inbox", "Projects"), 2, "Projects");
                Mail.Messages(Path.Combine(john, "Sent"), 2, "Sent");
                Mail.Messages(Path.Combine(john, "Old"), 1, "Old");
                // the excluded folders, written with a space after the comma
                Check(w, "cbFilterFolders", true);
                Check(w, "chkExcludeFolders", true);
                // The space after the comma must not stop "Old" from matching.
                Window.Ui(() => w.Get<TextBox>("txtExcludeFolders").Text = "Trash, Old");
                Mail.Select(w, Path.GetDirectoryName(john), Path.Combine(john, "Inbox"), Path.Combine(john, "Inbox", "Projects"), Path.Combine(john, "Sent"), Path.Combine(john, "Old"));
                Await(w, () => Start(w, "22 Exchange Server", User, "secret", "127.0.0.1"));

                var mailbox = Path.Combine(root, User);
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, Subjects(Path.Combine(mailbox, "Inbox")));
                // The subfolder is made under the well-known Inbox with a prefixed name, so it is
                // found by its "Projects" suffix.
                Assert.Equal(new[] { "Projects 1", "Projects 2" }, Subjects(Folder(Path.Combine(mailbox, "Inbox"), "Projects")));
                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Path.Combine(mailbox, "Sent Items")));
                Assert.Equal(2, Read(Path.Combine(mailbox, "Inbox")));
                Assert.Equal(1, Read(Path.Combine(mailbox, "Sent Items")));
                // nothing but the well-known folders at the root
                Assert.Equal(10, Directory.GetDirectories(mailbox).Length);
            }
        }

        /// <summary>
        /// Three runs in one window: a blocked top-folder folder, the same run unblocked, then a
        /// blocked Inbox subfolder without a top folder.
        /// </summary>
        [Fact]
        public void AFolderThatCantBeMadeOnTheServerIsToldAtTheEndAndTheOtherFoldersGoOn()
        {
            var root = Server();
            var mailbox = Path.Combine(root, User);
            using (var w = new Window())
            {
                // with a top folder: a plain file stands where the Inbox's folder would be made
                Check(w, "cbRootFolder", true);
                var source = Mail.NewFolder("nofolder");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = "Import");
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
                // The mailbox is made before the run so that the blocking file can be written at
                // the name the run will try for Inbox.
                Directory.CreateDirectory(mailbox);
                File.WriteAllText(Path.Combine(mailbox, "Import-" + Path.GetFileName(source) + "-Inbox"), "");
                Await(w, () => Start(w, "22 Exchange Server", User, "secret", "127.0.0.1"));

                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Folder(mailbox, "-Sent")));
                // The other folder still uploads, and the failure is reported at the end with this
                // pooled message.
                Assert.Contains(w.Dialogs, d => d.Contains(StringPool.Table.Get(26389)));

                // the same run again, with nothing in the way: the folders of the first run take the messages
                File.Delete(Path.Combine(mailbox, "Import-" + Path.GetFileName(source) + "-Inbox"));
                // Cleared so that DoesNotContain below sees only the second run's dialogs.
                w.Dialogs.Clear();
                Await(w, () => Start(w, "22 Exchange Server", User, "secret", "127.0.0.1"));
                Assert.Equal(new[] { "Inbox 1", "Inbox 2" }, Subjects(Folder(mailbox, "-Inbox")));
                // The first run's Sent folder is found again and now holds each message twice,
                // while Inbox holds only the second run's two.
                Assert.Equal(new[] { "Sent 1", "Sent 1", "Sent 2", "Sent 2" }, Subjects(Folder(mailbox, "-Sent")));
                Assert.DoesNotContain(w.Dialogs, d => d.Contains(StringPool.Table.Get(26389)));

                // without a top folder: a plain file stands where the Inbox's subfolder would be made
                w.Dialogs.Clear();
                // Without a top folder, john's Inbox/Projects would become "john-Projects" under
                // the well-known Inbox. The file written below takes that name.
                Check(w, "cbCreateRoot", true);
                var john = Path.Combine(Mail.NewFolder("nosub"), "john");
                Mail.Messages(Path.Combine(john, "Inbox", "Projects"), 2, "Projects");
                Mail.Messages(Path.Combine(john, "Sent"), 2, "Sent");
                Mail.Select(w, Path.GetDirectoryName(john), Path.Combine(john, "Inbox", "Projects"), Path.Combine(john, "Sent"));
                File.WriteAllText(Path.Combine(mailbox, "Inbox", "john-Projects"), "");
                Await(w, () => Start(w, "22 Exchange Server", User, "secret", "127.0.0.1"));

                // Sent still reaches "Sent Items" although the Projects folder failed.
                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Path.Combine(mailbox, "Sent Items")));
                Assert.Contains(w.Dialogs, d => d.Contains(StringPool.Table.Get(26389)));
            }
        }

        /// <summary>
        /// The wizard's own start path with the Exchange option chosen uploads john's Inbox into
        /// the well-known Inbox.
        /// </summary>
        [Fact]
        public void AWizardOnlineEntryRunsTheTargetThatSaveAsNames()
        {
            var root = Server();
            using (var w = new Window())
            {
                Check(w, "cbCreateRoot", true);
                var source = Mail.NewFolder("wizews");
                Mail.Messages(Path.Combine(source, "john", "Inbox"), 3, "Inbox");
                WizardTests.ToTree(w, source);
                Window.Ui(() => w.Get<ComboBox>("cmbFormat").SelectedItem = "22 Exchange Server");
                Window.Ui(() => w.Get<TextBox>("txtUser").Text = User);
                Window.Ui(() => w.Get<TextBox>("txtPassword").Text = "secret");
                Window.Ui(() => w.Get<TextBox>("txtServerName").Text = "127.0.0.1");
                Assert.True(WizardTests.Start(w, "Import", 21, "Inbox").Join(TimeSpan.FromMinutes(3)));

                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, Subjects(Path.Combine(root, User, "Inbox")));
            }
        }

        /// <summary>
        /// Start lists the mailboxes and starts no thread. Picking bob still uploads each
        /// first-level folder to the mailbox of its own name.
        /// </summary>
        [Fact]
        public void SeveralMailboxes_TheServersMailboxesAreListedAndEachFirstLevelFolderGoesToTheMailboxOfItsName()
        {
            var root = Server("alice@example.com", "bob@example.com");
            using (var w = new Window())
            {
                Users(w);
                Start(w, "26 Exchange Server", User, "secret", "127.0.0.1");

                // No run has begun yet: the start stopped at the list.
                Assert.Null(w.Get<Thread>("WorkerThread"));
                Assert.Equal(new[] { "alice@example.com", "bob@example.com", User }, Mailboxes(w));
                Await(w, () => Pick(w, "bob@example.com"));

                AssertUsers(root, User);
                // the next mailbox is a resumed run
                Assert.Equal("Resume", Window.Ui(() => w.Get<Button>("btnConvert").Text));
            }
        }

        /// <summary>
        /// bob's mailbox fails to open, so only alice's messages arrive, and the failure shows in
        /// the final error dialog.
        /// </summary>
        [Fact]
        public void SeveralMailboxes_AMailboxThatCantBeOpenedIsToldAtTheEndAndTheOthersGoOn()
        {
            var root = Server("alice@example.com", "bob@example.com");
            // bob's mailbox can't be opened: a plain file stands where its Inbox is
            File.WriteAllText(Path.Combine(root, "bob@example.com", "Inbox"), "");
            using (var w = new Window())
            {
                Users(w);
                Start(w, "26 Exchange Server", User, "secret", "127.0.0.1");
                Assert.Equal(new[] { "alice@example.com", "bob@example.com", User }, Mailboxes(w));
                Await(w, () => Pick(w, null));

                Assert.Equal(new[] { "Alice 1", "Alice 2" }, Subjects(Path.Combine(root, "alice@example.com", "Inbox")));
                Assert.Empty(Directory.GetFiles(root, "*.eml", SearchOption.AllDirectories).Where(f => MimeMessage.Load(f).Subject.StartsWith("Bob")));
                Assert.Contains(w.Dialogs, d => d.Contains(StringPool.Table.Get(26389)));
            }
        }

        /// <summary>
        /// Each of the four starts lacks one value. A blank server or user (" ") counts as missing
        /// just like an empty string.
        /// </summary>
        [Fact]
        public void ExchangeAndOffice365Starts_AMissingAccountOrARefusedConnectionIsToldAndNothingRuns()
        {
            Server();
            using (var w = new Window())
            {
                Start(w, "22 Exchange Server", "", "secret", "127.0.0.1");
                Start(w, "22 Exchange Server", User, "", "127.0.0.1");
                Start(w, "25 Exchange Server", User, "secret", " ");
                Start(w, "24 Office 365", " ", "", "");
                Assert.Equal(4, w.Dialogs.Count(d => d.Contains(StringResources.Missing_Parameters_Error)));

                // the server can't be reached
                Directory.Delete(ConfigurationManager.AppSettings["EwsMailboxRoot"], true);
                Start(w, "22 Exchange Server", User, "secret", "127.0.0.1");
                Assert.Contains(w.Dialogs, d => d.Contains(StringResources.Exchange_Connection_Error));
                Assert.Null(w.Get<Thread>("WorkerThread"));
                Assert.Null(w.Form.Client);

                // the client is made, but the account's mailbox can't be read (its Inbox is a plain file)
                File.WriteAllText(Path.Combine(Server(User), User, "Inbox"), "");
                Start(w, "22 Exchange Server", User, "secret", "127.0.0.1");
                Assert.Contains(w.Dialogs, d => d.Contains("Username or Password are invalid"));
                Assert.Null(w.Get<Thread>("WorkerThread"));
            }
        }

        /// <summary>
        /// The Office 365 option needs neither password nor server text to sign in.
        /// </summary>
        [Fact]
        public void Office365Start_SignsInWithoutPasswordAndFillsTheSignedInUsersMailbox()
        {
            var root = Server();
            using (var w = new Window())
            {
                Check(w, "cbRootFolder", true);
                var source = Mail.NewFolder("o365");
                Mail.Messages(Path.Combine(source, "Inbox"), 3, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = "Import");
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
                Await(w, () => Start(w, "24 Office 365", User, "", ""));

                // The connection type comes from the option's leading number.
                Assert.Equal(24, w.Get<int>("nConnectionType"));
                var mailbox = Path.Combine(root, User);
                var top = "Import-" + Path.GetFileName(source);
                Assert.True(Directory.Exists(Path.Combine(mailbox, top)));
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, Subjects(Folder(mailbox, "-Inbox")));
                Assert.Equal(new[] { "Sent 1", "Sent 2" }, Subjects(Folder(mailbox, "-Sent")));
            }
        }

        /// <summary>
        /// The client is swapped for one whose token expires during the run. Every folder still
        /// lands where AssertUsers expects.
        /// </summary>
        [Fact]
        public void ATokenThatRunsOutWhileARunGoesOnIsRefreshedThroughTheSignInAndTheRunGoesOn()
        {
            var root = Server("alice@example.com", "bob@example.com");
            using (var w = new Window())
            {
                Users(w);
                Start(w, "24 Office 365", User, "", "");
                Assert.Equal(new[] { "alice@example.com", "bob@example.com", User }, Mailboxes(w));

                RunOutToken(w);
                // no mailbox picked: the run starts from the signed-in user's own one
                Await(w, () => Pick(w, null));

                AssertUsers(root, User);
            }
        }

        [Fact]
        public void ATokenThatCantBeRefreshedBecauseTheAccountLeftTheSignInCacheIsToldAtTheEnd()
        {
            var root = Server("alice@example.com", "bob@example.com");
            using (var w = new Window())
            {
                Users(w);
                Start(w, "24 Office 365", User, "", "");
                Assert.Equal(new[] { "alice@example.com", "bob@example.com", User }, Mailboxes(w));

                // Removing every cached account leaves the refresh no account to sign in silently
                // with. No message is uploaded, and the run ends with its summary message.
                var app = w.Get<IPublicClientApplication>("app");
                foreach (var account in app.GetAccountsAsync().Result)
                    app.RemoveAsync(account).Wait();
                RunOutToken(w);
                Await(w, () => Pick(w, null));

                Assert.Empty(Directory.GetFiles(root, "*.eml", SearchOption.AllDirectories));
                Assert.Contains(w.Dialogs, d => d.Contains("Some folders or messages could not be migrated"));
            }
        }

        /// <summary>The connection's token runs out a second from now (the server then answers 401), and that second passes.</summary>
        private static void RunOutToken(Window w)
        {
            // exp is one second after now in Unix seconds: at 1,700,000,000 it would be
            // 1,700,000,001.
            var payload = "{\"upn\":\"" + User + "\",\"exp\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1) + "}";
            // Three dot-separated parts, with the payload in base64url: '=' padding cut off, '+'
            // turned into '-' and '/' into '_'.
            var token = "e30." + Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ".x";
            // The new client uses the window's own ewsUrl, so the run keeps talking to the same
            // server.
            Window.Ui(() => w.Form.Client = EWSClient.GetEWSClient(w.Get<string>("ewsUrl"), new OAuthNetworkCredential(token)));
            // Two seconds puts exp at least a second in the past before the run's first request.
            Thread.Sleep(2000);
        }
    }
}
