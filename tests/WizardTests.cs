/*
 * Walks the migration wizard page by page against real generated folders. ToTree fills the source
 * and waits for the tree worker. Node and Find locate tree nodes by text prefix. Start ticks
 * folders, moves to the destination page, sets the destination and the option index, and returns
 * the run's thread through Window.Run. Tests then join that thread before reading output files,
 * log files or the window's fields. The later tests cover filters, mapping, the Start button, and
 * stopping a run by Next, Stop or closing. Each test opens its own Window, so no state carries
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>The wizard page by page: the source, the tree, the ticked folders, the option's run, stop and abort.</summary>
    public class WizardTests
    {
        /// <summary>
        /// Exact text of the dialog the wizard shows for an empty source or an empty folder
        /// selection.
        /// </summary>
        private const string NoFolder = "You Must Select At Least One Mailbox Folder For Conversion";

        /// <summary>Source box filled (in the \ form or as typed on Linux), Next to the tree page; returns once the tree worker is done.</summary>
        internal static void ToTree(Window w, string source, bool windowsForm = true)
        {
            // Linux-style paths can be passed with windowsForm false, to check that the tree
            // accepts both forms.
            Window.Ui(() => w.Get<TextBox>("txtSourceDirectory").Text = windowsForm ? Mail.Win(source) : source);
            Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
            var worker = w.Get<BackgroundWorker>("workTreeThread");
            // The tree is filled by workTreeThread in the background. This waits up to 300 × 100
            // ms = 30 s and does not fail if the worker is still busy.
            for (int i = 0; i < 300 && Window.Ui(() => worker.IsBusy); i++)
                Thread.Sleep(100);
        }

        internal static TreeNode Node(Window w, string prefix)
        {
            return Window.Ui(() => Find(w.Get<TreeView>("srcDirTree").Nodes, prefix));
        }

        /// <summary>
        /// Depth-first, parents before children, and returns the first node whose text starts with
        /// prefix. "Inbox" therefore also matches a node such as "Inbox__3__". Returns null when
        /// nothing matches, and Node then returns null.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, string prefix)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.StartsWith(prefix))
                    return node;
                var found = Find(node.Nodes, prefix);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Ticks the folders, Next to the destination page, destination and option set, Next starts the run.</summary>
        internal static Thread Start(Window w, string destination, int option, params string[] folders)
        {
            // Each named folder must already be in the tree; an unknown name gives a null node,
            // and setting Checked on it throws.
            foreach (var folder in folders)
                Window.Ui(() => Node(w, folder).Checked = true);
            Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
            // txtLogFile is the destination box on the wizard's destination page, filled in the
            // same Mail.Win form the tree uses.
            Window.Ui(() => w.Get<TextBox>("txtLogFile").Text = Mail.Win(destination));
            Window.Ui(() => w.Get<ComboBox>("cboSourceMailReader").SelectedIndex = option);
            // Window.Run captures the worker thread even when the run is short and would otherwise
            // clear workThread before it can be read.
            return w.Run(() => w.Get<Button>("btn_Next").PerformClick());
        }

        [Fact]
        public void TheTreeShowsTheFoldersWithCountsAndTheTickedOnesRunAsTheOptionSays()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("wiz");
                Mail.Messages(Path.Combine(source, "Inbox"), 3, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
                Mail.Messages(Path.Combine(source, "Junk"), 1, "Junk");
                ToTree(w, source, false);

                // The tree's single root is the machine's name, with the source's folders below
                // it.
                Assert.Equal(Environment.MachineName, Window.Ui(() => w.Get<TreeView>("srcDirTree").Nodes[0].Text));
                // Each folder's node text is its name followed by the message count between double
                // underscores, e.g. 3 messages → "Inbox__3__".
                Assert.Equal("Inbox__3__", Node(w, "Inbox").Text);
                Assert.Equal("Sent__2__", Node(w, "Sent").Text);

                var dest = Mail.NewFolder("wizout");
                Start(w, dest, 10, "Inbox", "Sent").Join();
                // nothing runs after the run's end: Stop asks as before the first run
                Window.Ui(() => w.Get<Button>("btnStop").PerformClick());
                // After the run has ended, Stop shows error_halt, the same as when no run has
                // started yet.
                Assert.Contains(w.Dialogs, d => d.Contains(messages.error_halt));

                // srcFoldersList holds the full path of each ticked folder. Sorting makes the
                // check independent of tick order.
                Assert.Equal(new[] { Mail.Win(Path.Combine(source, "Inbox")), Mail.Win(Path.Combine(source, "Sent")) },
                    w.Form.srcFoldersList.Cast<string>().OrderBy(f => f));
                Assert.Equal(new[] { "Inbox", "Sent" }, w.Get<System.Collections.Generic.List<string>>("cboLstMsgIds").OrderBy(f => f));
                Assert.Equal(2, Window.Ui(() => w.Get<DataGridView>("dataGridView1").Rows.Count));
                Assert.Equal(new[] { "Inbox 1.eml", "Inbox 2.eml", "Inbox 3.eml" }, Mail.In(dest, "Inbox", "*.eml").Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(2, Mail.In(dest, "Sent", "*.eml").Length);
                // Junk was never ticked, so nothing is written for it even though it is in the
                // tree.
                Assert.Empty(Mail.In(dest, "Junk", "*.eml"));
                var logs = w.Get<string>("strLogPath").Replace('\\', '/');
                // Dock.txt records the source type the run used, and MigrateLog.txt records the
                // destination.
                Assert.Contains("Source Mail Database:The BAT! Standard Version For Windows", File.ReadAllText(Path.Combine(logs, "Dock.txt")));
                Assert.Contains(Mail.Win(dest), File.ReadAllText(Path.Combine(logs, "MigrateLog.txt")));

                // the run's end puts the wizard back: Next starts the next run, a PST (entry 6) into the destination folder
                Assert.Equal("Next >", Window.Ui(() => w.Get<Button>("btn_Next").Text));
                Assert.True(Window.Ui(() => w.Get<Button>("btnBack").Enabled && w.Get<ComboBox>("cboSourceMailReader").Enabled));
                var pstDest = Mail.NewFolder("wizpst");
                Window.Ui(() => w.Get<TextBox>("txtLogFile").Text = Mail.Win(pstDest));
                // The second run uses the same window and the same ticks with option 6. The PST is
                // named after the source folder and goes into pstDest.
                Window.Ui(() => w.Get<ComboBox>("cboSourceMailReader").SelectedIndex = 6);
                Assert.True(w.Run(() => w.Get<Button>("btn_Next").PerformClick()).Join(TimeSpan.FromMinutes(2)));
                // All 3 Inbox and 2 Sent messages, and none from Junk, give 5 .eml entries.
                Assert.Equal(5, PstTests.Entries(Path.Combine(pstDest, Path.GetFileName(source) + ".pst")).Keys.Count(e => e.EndsWith(".eml")));
                Assert.Equal(Mail.Win(pstDest), Window.Ui(() => w.Get<TextBox>("txtLogFile").Text));
            }
        }

        [Fact]
        public void EachFolderOfAMaildirHasItsOwnNodeUnderItsDottedParents()
        {
            using (var w = new Window())
            {
                // the inbox (cur, new, tmp) beside folders in Maildir++'s dotted names
                var source = Mail.NewFolder("maildir");
                // The empty name makes cur, new and tmp in the source itself, which is the inbox.
                // Each dotted name is a folder whose dots mark its parents.
                foreach (var folder in new[] { "", ".Archive", ".Sent", ".Drafts", ".Trash", ".Old.Sent", ".Old.Drafts", ".Old.Trash", ".Projects.Project.Docs" })
                    foreach (var sub in new[] { "cur", "new", "tmp" })
                        Directory.CreateDirectory(Path.Combine(source, folder, sub));
                ToTree(w, source);

                // Lists every node, each before its children, so a folder can be found by its Tag
                // whatever its depth.
                IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
                // the place under the source's node of the node whose tag is the folder
                string Place(string folder) => Window.Ui(() =>
                {
                    // A folder node's Tag is its Mail.Win path with a trailing '\\'.
                    var node = All(w.Get<TreeView>("srcDirTree").Nodes).FirstOrDefault(n => (string)n.Tag == Mail.Win(Path.Combine(source, folder)) + "\\");
                    string place = node?.Text;
                    // Prefixes each parent's text while the node is deeper than level 2. Example:
                    // Docs at level 4 gives "Project/Docs__0__", then
                    // "Projects/Project/Docs__0__", and the loop stops at level 2.
                    for (; node != null && node.Level > 2; node = node.Parent)
                        place = node.Parent.Text + "/" + place;
                    return place;
                });
                // Each lookup name maps in order to one expected place. .Sent, .Drafts and .Trash
                // are created but not looked up.
                Assert.Equal(new[] { "Archive__0__", "Archive__0__", "Old/Sent__0__", "Old/Drafts__0__", "Old/Trash__0__", "Projects/Project/Docs__0__" },
                    new[] { "__Inbox__", ".Archive", ".Old.Sent", ".Old.Drafts", ".Old.Trash", ".Projects.Project.Docs" }.Select(Place));
            }
        }

        [Fact]
        public void TheFilesButtonPutsTheChosenMessagesInTheTreeAndTheTickedOnesRun()
        {
            using (var w = new Window())
            {
                var source = Mail.Messages(Path.Combine(Mail.NewFolder("files"), "picked"), 3, "Picked");
                w.FileDialog = w.Get<OpenFileDialog>("dlgOpenFiles");
                // Two quoted names in the file box pick two files at once. The comma inside
                // "msg1,S.eml" must not split the first name.
                w.FileAnswer = "\"msg1,S.eml\" \"msg2.eml\"";
                Window.Ui(() => w.FileDialog.InitialDirectory = source);
                Window.Ui(() => w.Get<Button>("btnSelectFile").PerformClick());
                // Choosing files sets bSelectFiles and puts the files' folder in the source box.
                Assert.True(w.Get<bool>("bSelectFiles"));
                Assert.Equal(Mail.Win(source), Window.Ui(() => w.Get<TextBox>("txtSource").Text));

                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                // The files' tree is built by workTreeThread. This waits up to 100 × 100 ms = 10
                // s.
                for (int i = 0; i < 100 && Window.Ui(() => w.Get<BackgroundWorker>("workTreeThread").IsBusy); i++)
                    Thread.Sleep(100);
                // The picked files become child nodes of the folder's node, each tagged with the
                // file's path. The third message is left out.
                Assert.Equal(new object[] { Mail.Win(Path.Combine(source, "msg1,S.eml")), Mail.Win(Path.Combine(source, "msg2.eml")) },
                    Window.Ui(() => Node(w, Mail.Win(source)).Nodes.Cast<TreeNode>().Select(n => n.Tag).OrderBy(t => t).ToArray()));

                var dest = Mail.NewFolder("filesout");
                // Only msg2.eml is ticked, so srcFoldersList holds that file's path and the run
                // writes just its message.
                Start(w, dest, 10, "msg2.eml").Join();
                Assert.Equal(new[] { Mail.Win(Path.Combine(source, "msg2.eml")) }, w.Form.srcFoldersList.Cast<string>());
                Assert.Equal(new[] { "Picked 2.eml" }, Directory.GetFiles(dest, "*.eml", SearchOption.AllDirectories).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void TheWizardRefusesAnEmptySourceAndAnEmptySelection_BackGoesAPageBack_BrowseFillsTheDestination_ADestinationThatCannotBeMadeIsTold()
        {
            using (var w = new Window())
            {
                Window.Ui(() => w.Get<TextBox>("txtSourceDirectory").Text = "");
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                Assert.Contains(w.Dialogs, d => d.Contains(NoFolder));
                // An empty source keeps the wizard on page 2 and shows NoFolder.
                Assert.Equal(2, w.Get<int>("intWizardPageIndex"));

                w.Dialogs.Clear();
                var source = Mail.NewFolder("wizempty");
                Mail.Messages(Path.Combine(source, "Inbox"), 1);
                ToTree(w, source);
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                // On the tree page, Next with nothing ticked stays on page 3, shows NoFolder
                // again, and leaves srcMboxFiles empty.
                Assert.Contains(w.Dialogs, d => d.Contains(NoFolder));
                Assert.Equal(3, w.Get<int>("intWizardPageIndex"));
                Assert.Empty(w.Form.srcMboxFiles);

                Window.Ui(() => w.Get<Button>("btnBack").PerformClick());
                Assert.Equal(2, w.Get<int>("intWizardPageIndex"));
                // Back from page 3 returns to step one, where Back itself is disabled.
                Assert.True(Window.Ui(() => w.Get<Panel>("pnlStep1").Visible && !w.Get<Button>("btnBack").Enabled));

                // to the destination page: Browse... gives the PST's file from the save dialog, else a folder, in the \ form
                ToTree(w, source);
                Window.Ui(() => Node(w, "Inbox").Checked = true);
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                var pst = Path.Combine(source, "out.pst");
                w.FileDialog = w.Get<SaveFileDialog>("saveFileDialog");
                w.FileAnswer = pst;
                // "0 PST" makes Browse open the save dialog, and the watcher answers it with the
                // PST's file path.
                Window.Ui(() => w.Get<ComboBox>("cmbFormat").SelectedItem = "0 PST");
                Window.Ui(() => w.Get<Button>("btnBrowseDestination").PerformClick());
                Assert.Equal(Mail.Win(pst), Window.Ui(() => w.Get<TextBox>("txtDestination").Text));
                w.FileDialog = null;
                // With FileDialog cleared, "2 EML" makes Browse open a folder dialog instead,
                // answered with Answer (OK). Its folder differs from the PST path and contains no
                // '/'.
                Window.Ui(() => w.Get<ComboBox>("cmbFormat").SelectedItem = "2 EML");
                Window.Ui(() => w.Get<Button>("btnBrowseDestination").PerformClick());
                var folder = Window.Ui(() => w.Get<TextBox>("txtDestination").Text);
                Assert.NotEqual(Mail.Win(pst), folder);
                Assert.DoesNotContain("/", folder);

                // a destination whose folder can't be made (a plain file of that name) is told, and the wizard is ready again
                w.Dialogs.Clear();
                // The destination is an existing message file, so no folder can be created at that
                // path.
                Window.Ui(() => w.Get<TextBox>("txtLogFile").Text = Mail.Win(Path.Combine(source, "Inbox", "msg1,S.eml")));
                Window.Ui(() => w.Get<ComboBox>("cboSourceMailReader").SelectedIndex = 10);
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                Assert.Contains(w.Dialogs, d => d.Contains("msg1,S.eml"));
                // After the failure is reported, Next reads "Next >" again and the wizard accepts
                // another run.
                Assert.Equal("Next >", Window.Ui(() => w.Get<Button>("btn_Next").Text));
            }
        }
            [Fact]
        public void NextWhileRunningAsksAndAbortsTheRun_StopAndClosingStopItToo()
        {
            // Each way of stopping gets its own window and its own source and destination folders.
            foreach (var how in new[] { "next", "stop", "close" })
            {
                using (var w = new Window())
                {
                    var source = Mail.NewFolder("wizstop");
                    // Six folders of 25 messages give 150, enough that a run stopped after 500 ms
                    // can't have finished.
                    for (int i = 0; i < 6; i++)
                        Mail.Messages(Path.Combine(source, "F" + i), 25, "F" + i);
                    ToTree(w, source);
                    var dest = Mail.NewFolder("wizstopout");
                    // Yes answers the abort question that each of the three actions asks.
                    w.Answer = DialogResult.Yes;
                    var run = Start(w, dest, 15, "F0", "F1", "F2", "F3", "F4", "F5");
                    Thread.Sleep(500);
                    if (how == "next")
                        Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                    else if (how == "stop")
                        Window.Ui(() => w.Get<Button>("btnStop").PerformClick());
                    else
                        Window.Ui(() => w.Get<Button>("btnCancel").PerformClick());
                    // Each action sets blnStop, and the run's thread must then end within three
                    // minutes.
                    Assert.True(w.Get<bool>("blnStop"), how);
                    Assert.True(run.Join(TimeSpan.FromMinutes(3)), how);
                    // option 15 writes into the folder "IMAP EXPORT" of the destination
                    Assert.InRange(Directory.GetFiles(Path.Combine(dest, "IMAP EXPORT"), "*.pdf", SearchOption.AllDirectories).Length, 0, 149);
                    // In all three cases, closing included, the window is still open and shown
                    // after the run.
                    Assert.True(Window.Ui(() => !w.Form.IsDisposed && w.Form.Visible), how);
                }
            }
        }

        [Fact]
        public void Entries14_1_21_StartAsTheirTargetsDo_AMissingFieldOrTheLicenceIsToldAndTheWizardIsReadyAgain()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("wizacc");
                Mail.Messages(Path.Combine(source, "Inbox"), 1);
                ToTree(w, source);
                // "30 IMAP server" with only a user name: option 14 must report
                // customNewuserNameAndPassword and return the wizard to "Next >".
                Window.Ui(() => w.Get<ComboBox>("cmbFormat").SelectedItem = "30 IMAP server");
                Window.Ui(() => w.Get<TextBox>("txtUser").Text = "tester");
                Assert.True(Start(w, Mail.NewFolder("wizaccout"), 14, "Inbox").Join(TimeSpan.FromMinutes(1)));
                Assert.Contains(w.Dialogs, d => d.Contains(Constants.customNewuserNameAndPassword));
                Assert.Equal("Next >", Window.Ui(() => w.Get<Button>("btn_Next").Text));

                Window.Ui(() => w.Get<TextBox>("txtPassword").Text = "secret");
                // With a password filled in, option 1 fails on its own missing parameters,
                // reported as Missing_Parameters_Error.
                Window.Ui(() => w.Get<ComboBox>("cboSourceMailReader").SelectedIndex = 1);
                Assert.True(w.Run(() => w.Get<Button>("btn_Next").PerformClick()).Join(TimeSpan.FromMinutes(1)));
                Assert.Contains(w.Dialogs, d => d.Contains(StringResources.Missing_Parameters_Error));
                Assert.Equal("Next >", Window.Ui(() => w.Get<Button>("btn_Next").Text));

                // an online entry runs Save as's "30 IMAP server", which stops at the Chilkat licence
                Window.Ui(() => w.Get<ComboBox>("cboSourceMailReader").SelectedIndex = 21);
                // This run is started by workAuxThread, so the test waits up to 30 s for that
                // worker to finish, instead of using Window.Run.
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                var aux = w.Get<BackgroundWorker>("workAuxThread");
                for (int i = 0; i < 300 && Window.Ui(() => aux.IsBusy); i++)
                    Thread.Sleep(100);
                Assert.Contains(w.Dialogs, d => d.Contains(StringResources.ChilkatLicense_Error));
                Assert.Equal("Next >", Window.Ui(() => w.Get<Button>("btn_Next").Text));
            }
        }

        [Fact]
        public void ALoadedFilterFileWithUseFiltersTickedLetsOnlyWhatPassesIntoTheRun_ResetClearsTheFilters()
        {
            using (var w = new Window())
            {
                var file = Path.Combine(Mail.NewFolder("filter"), "filter.dat");
                var text = "MaildirMigratorData|0|0|1|alice|0|0|0|0|0|0|0|0";
                // The filter file holds the text as Base64 of its UTF-8 bytes. Loading it must
                // fill txtFrom with "alice".
                File.WriteAllText(file, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text)));
                w.FileDialog = w.Get<OpenFileDialog>("openFileLoad");
                w.FileAnswer = file;
                Window.Ui(() => w.Get<TabControl>("tabControl").SelectedTab = w.Get<TabPage>("tabFilters"));
                Window.Ui(() => w.Get<Button>("btnLoadFilter").PerformClick());
                Assert.Contains(w.Dialogs, d => d.Contains("The filters have been loaded."));
                Assert.Equal("alice", Window.Ui(() => w.Get<TextBox>("txtFrom").Text));

                var source = Mail.NewFolder("filtersrc");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                // A third Inbox message with "alice" replaced by "carol", which the From filter
                // must keep out of the run.
                File.WriteAllText(Path.Combine(source, "Inbox", "carol.eml"), Mail.Message("Carol", "Hi.", false).Replace("alice", "carol"));
                Mail.Messages(Path.Combine(source, "Junk"), 1, "Junk");
                Window.Ui(() => w.Get<CheckBox>("chkExcludeFolders").Checked = true);
                w.FileDialog = null;
                Window.Ui(() => w.Get<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = Path.Combine(source, "Junk"));
                // Browse takes the chosen folder's name only, "Junk", not its full path.
                Window.Ui(() => w.Get<Button>("btnBrowseExclude").PerformClick());
                Assert.Equal("Junk", Window.Ui(() => w.Get<TextBox>("txtExcludeFolders").Text));
                Window.Ui(() => w.Get<Button>("btnApplyFilters").PerformClick());

                var dest = Mail.NewFolder("filterout");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(dest));
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Junk"));
                Mail.Run(w, "FillMailboxesFormat2");
                // Only alice's two Inbox messages pass: carol's message fails the From filter and
                // Junk is excluded.
                Assert.Equal(new[] { "Inbox 1.eml", "Inbox 2.eml" }, Directory.GetFiles(dest, "*.eml", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));

                // a space after a comma and a trailing comma: the named folders are left out, no others
                Window.Ui(() => w.Get<TextBox>("txtExcludeFolders").Text = "Work, Junk,");
                dest = Mail.NewFolder("filterout");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(dest));
                Mail.Run(w, "FillMailboxesFormat2");
                // The result is the same as with "Junk" alone, because only the named folders are
                // dropped.
                Assert.Equal(new[] { "Inbox 1.eml", "Inbox 2.eml" }, Directory.GetFiles(dest, "*.eml", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));

                Window.Ui(() => w.Get<Button>("btnResetFilters").PerformClick());
                // Reset clears the three checkboxes and empties both text boxes.
                Assert.Equal(new object[] { false, false, false, "", "" }, Window.Ui(() => new object[] { w.Get<CheckBox>("chkUseFilters").Checked,
                    w.Get<CheckBox>("chkFilterFrom").Checked, w.Get<CheckBox>("chkExcludeFolders").Checked, w.Get<TextBox>("txtFrom").Text, w.Get<TextBox>("txtExcludeFolders").Text }));

                // A file whose text doesn't start as a filter file is rejected with its own
                // message.
                File.WriteAllText(file, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("SomethingElse|0")));
                w.FileDialog = w.Get<OpenFileDialog>("openFileLoad");
                w.Dialogs.Clear();
                Window.Ui(() => w.Get<Button>("btnLoadFilter").PerformClick());
                Assert.Contains(w.Dialogs, d => d.Contains("This is not a valid filter file."));
            }
        }

        [Fact]
        public void TheSentDateFilterLetsInTheMessagesOfItsLastDay()
        {
            using (var w = new Window())
            {
                Window.Ui(() =>
                {
                    // Both the master Use Filters box and the date filter are ticked. The range is
                    // 1 March to 5 March 2024.
                    w.Get<CheckBox>("chkUseFilters").Checked = w.Get<CheckBox>("chkDateFilter").Checked = true;
                    w.Get<DateTimePicker>("dtpStartDate").Value = new DateTime(2024, 3, 1);
                    w.Get<DateTimePicker>("dtpEndDate").Value = new DateTime(2024, 3, 5);
                });
                var dest = Mail.NewFolder("dateout");
                Mail.Run(w, dest, "FillMailboxesFormat2");
                // Five messages are expected, so messages sent during 5 March count as inside the
                // range.
                Assert.Equal(5, Directory.GetFiles(dest, "*.eml", SearchOption.AllDirectories).Length);
            }
        }

        [Fact]
        public void TheMappingTabsDestinationAndEachRowsFolderReachTheLotusNotesRun()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("map");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 1, "Sent");
                ToTree(w, source);
                Window.Ui(() => Node(w, "Inbox").Checked = Node(w, "Sent").Checked = true);
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                var grid = w.Get<DataGridView>("dataGridView1");
                // The mapping grid lists each ticked folder's path in column 0, in tree order,
                // Inbox first.
                Assert.Equal(Mail.Win(Path.Combine(source, "Inbox")), Window.Ui(() => grid.Rows[0].Cells[0].Value));

                var mapping = w.Get<TabPage>("tabMapping");
                Window.Ui(() => w.Get<TabControl>("tabControl").SelectedTab = mapping);
                Window.Ui(() => grid.Rows[0].Cells[1].Value = grid.Rows[1].Cells[1].Value = "users");
                Window.Ui(() => w.Get<Button>("btnMigrateMail").PerformClick());
                // Mapping both rows to "users" is refused with this dialog, and nothing runs.
                Assert.Contains(w.Dialogs, d => d.Contains("Please map at least one folder"));

                Window.Ui(() => grid.Rows[1].Cells[1].Value = grid.Rows[1].Cells[0].Value);
                Window.Ui(() => typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(2, 0) }));
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuMapDrafts").PerformClick());
                Assert.Equal("Drafts", Window.Ui(() => grid.Rows[0].Cells[1].Value));
                foreach (var choice in new[] { "rbDestExchange", "rbDestLotus" })
                {
                    Window.Ui(() => w.Get<RadioButton>(choice).Checked = true);
                    Window.Ui(() => w.Get<Button>("btnSelectDestination").PerformClick());
                    Window.Ui(() => w.Get<TabControl>("tabControl").SelectedTab = mapping);
                    // Exchange shows groupBoxMapping and Lotus hides it. Lotus is left selected
                    // for the run below.
                    Assert.Equal(choice == "rbDestExchange", Window.Ui(() => w.Get<GroupBox>("groupBoxMapping").Visible));
                }

                var nsf = Path.Combine(Mail.NewFolder("mapout"), "mail.nsf");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(nsf));
                Window.Ui(() => w.Get<Button>("btnMigrateMail").PerformClick());
                // Inbox's two messages land in Drafts, Sent keeps its own folder, and nothing goes
                // under Inbox.
                Assert.Equal(2, Mail.In(nsf, "Drafts", "*.txt").Length);
                Assert.Single(Mail.In(nsf, "Sent", "*.txt"));
                Assert.Empty(Mail.In(nsf, "Inbox", "*.txt"));
            }
        }

        [Fact]
        public void AFormatNumberRunsItsDriverFromTheStartButton()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("fmt");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                var dest = Mail.NewFolder("fmtout");
                Mail.Select(w, source, Path.Combine(source, "Inbox"));
                // no destination: the wizard's message, and nothing starts
                Window.Ui(() => w.Get<Button>("buttonStartConvert").PerformClick());
                Assert.Contains(w.Dialogs, d => d.Contains("You Must Specify An Output Directory Message"));
                // Without an output directory, no WorkerThread is created.
                Assert.Null(w.Get<Thread>("WorkerThread"));
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(dest));
                Window.Ui(() => w.Get<ComboBox>("cmbFormat").SelectedItem = "12 Thunderbird");
                w.Set("blnStop", true);   // as a stopped run leaves it
                w.Set("intWizardPageIndex", 4);
                // Start again and Next during the run start nothing: Next asks to abort (No), the run stays the one thread
                var runs = Window.Ui(() =>
                {
                    var start = w.Get<Button>("buttonStartConvert");
                    start.PerformClick();
                    var first = w.Get<Thread>("WorkerThread");
                    start.PerformClick();
                    w.Get<Button>("btn_Next").PerformClick();
                    return new[] { first, w.Get<Thread>("WorkerThread") };
                });
                var run = runs[0];
                // The second Start click left the running thread in place, and the abort question
                // was asked.
                Assert.Same(run, runs[1]);
                Assert.Contains(w.Dialogs, d => d.Contains("Are You Sure You Want To Abort The Process ?"));
                Assert.True(run.Join(TimeSpan.FromMinutes(2)));

                Assert.Equal(12, w.Get<int>("exceptionOption"));
                var inbox = Directory.GetFiles(dest, "Inbox", SearchOption.AllDirectories).Single();
                // Option 12 writes an mbox file named Inbox. Each message in it begins with a
                // "From " line, so 2 messages give 2 such lines.
                Assert.Equal(2, File.ReadAllLines(inbox).Count(l => l.StartsWith("From ")));
                Assert.True(Window.Ui(() => w.Get<Button>("buttonStartConvert").Enabled));
                // When the run ends, Start is enabled again and WorkerThread is back to null.
                Assert.Null(w.Get<Thread>("WorkerThread"));
            }
        }
    }
}
