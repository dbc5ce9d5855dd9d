/*
 * Covers the Log tab, the source tree's context menu, and the Mapping tab's Exchange run. The
 * first test selects folders only through the menu, runs option 10, then reads, saves and clears
 * the log grid. The second maps rows to Exchange folders against the test server's mailbox
 * directory and checks where the messages end up. Both reach the tree through WizardTests.ToTree
 * and wait on the run's thread before checking files.
 */
using System.IO;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>The Log tab, the tree's menu, and the Mapping tab's Exchange destination.</summary>
    public class TabsTests
    {
        /// <summary>
        /// Flattens the tree depth-first, each node's tick before its children's, so one Assert.All
        /// covers every level.
        /// </summary>
        private static bool[] Ticks(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Checked }.Concat(Ticks(n.Nodes))).ToArray();
        }

        [Fact]
        public void TheRunsLogLinesFillTheLogTabWhichSavesAndClears_TheTreeMenuTicksTheFoldersOfTheRun()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("log");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 1, "Sent");
                WizardTests.ToTree(w, source);

                var tree = w.Get<TreeView>("treeFolders");
                // Select All must tick every node, and Unselect All must clear every node.
                // Collapse and Expand All are checked on the first and second levels.
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuSelectAll").PerformClick());
                Assert.All(Window.Ui(() => Ticks(tree.Nodes)), Assert.True);
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuCollapseAll").PerformClick());
                Assert.False(Window.Ui(() => tree.Nodes[0].IsExpanded));
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuExpandAll").PerformClick());
                Assert.True(Window.Ui(() => tree.Nodes[0].Nodes[0].IsExpanded));
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuUnselectAll").PerformClick());
                Assert.All(Window.Ui(() => Ticks(tree.Nodes)), Assert.False);
                // The Sent node sits under the top node's first child. Selecting it and clicking
                // Select Folder ticks only that folder.
                Window.Ui(() => tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("Sent")));
                Window.Ui(() => w.Get<ToolStripMenuItem>("mnuSelectFolder").PerformClick());

                var dest = Mail.NewFolder("logout");
                // No folder names are passed to Start, so the run converts exactly what the menu
                // ticked. The only file expected is Sent's single message.
                WizardTests.Start(w, dest, 10).Join();
                Assert.Equal(new[] { "Sent 1.eml" }, Directory.GetFiles(dest, "*.eml", SearchOption.AllDirectories).Select(Path.GetFileName));

                Window.Ui(() => w.Get<TabControl>("tabControl").SelectedTab = w.Get<TabPage>("tabLog"));
                var grid = w.Get<DataGridView>("dgvLog");
                var rows = Window.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray());
                // The last two log rows are the output folder line and the completion line.
                // Earlier rows are not checked.
                Assert.Equal(new[] { "The output folder: " + Mail.Win(dest), "The migration is complete for all folders." }, rows.Skip(rows.Length - 2));
                var saved = Path.Combine(dest, "log.txt");
                // Setting FileDialog makes Window's watcher type the saved path into the dialog
                // and press its save button.
                w.FileDialog = w.Get<SaveFileDialog>("saveFileDialogLog");
                w.FileAnswer = saved;
                Window.Ui(() => w.Get<Button>("btnSaveLog").PerformClick());
                // The saved file has one line per grid row, in grid order.
                Assert.Equal(rows, File.ReadAllLines(saved));
                Window.Ui(() => w.Get<Button>("btnClearLog").PerformClick());
                Assert.Equal(0, Window.Ui(() => grid.Rows.Count));
            }
        }

        [Fact]
        public void AMappedDeletedMessagesRowGoesToDeletedItems_AMappedFolderThatCantBeMadeIsToldAtTheEnd()
        {
            // root is the directory under which the test server keeps each user's mailbox folders.
            var root = ExchangeTests.Server(ExchangeTests.User);
            using (var w = new Window())
            {
                var source = Mail.NewFolder("mapews");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 1, "Sent");
                WizardTests.ToTree(w, source);
                Window.Ui(() => WizardTests.Node(w, "Inbox").Checked = WizardTests.Node(w, "Sent").Checked = true);
                Window.Ui(() => w.Get<Button>("btn_Next").PerformClick());
                // the mailbox holds a plain file where the Sent row's folder would be made
                File.WriteAllText(Path.Combine(root, ExchangeTests.User, "Archive"), "");
                var grid = w.Get<DataGridView>("dataGridView1");
                // Row 0 (Inbox) goes to "Deleted Messages" and row 1 (Sent) goes to "Archive",
                // where a plain file now stands.
                Window.Ui(() => { grid.Rows[0].Cells[1].Value = "Deleted Messages"; grid.Rows[1].Cells[1].Value = "Archive"; });
                Window.Ui(() => w.Get<TabControl>("tabControl").SelectedTab = w.Get<TabPage>("tabMapping"));
                Window.Ui(() => w.Get<RadioButton>("rbDestExchange").Checked = true);
                Window.Ui(() => w.Get<TextBox>("txtUser").Text = ExchangeTests.User);
                Window.Ui(() => w.Get<TextBox>("txtPassword").Text = "secret");
                Window.Ui(() => w.Get<TextBox>("txtServerName").Text = "127.0.0.1");
                // WorkerThread is read in the same UI call as the click, so the thread is captured
                // before the run can end.
                var run = Window.Ui(() => { w.Get<Button>("btnMigrateMail").PerformClick(); return w.Get<Thread>("WorkerThread"); });
                Assert.True(run.Join(System.TimeSpan.FromMinutes(3)));

                var mailbox = Path.Combine(root, ExchangeTests.User);
                // A row mapped to "Deleted Messages" lands in the mailbox's existing Deleted
                // Items, and no folder of the mapped name is created.
                Assert.Equal(new[] { "Inbox 1", "Inbox 2" }, ExchangeTests.Subjects(Path.Combine(mailbox, "Deleted Items")));
                Assert.False(Directory.Exists(Path.Combine(mailbox, "Deleted Messages")));
                // The Archive row's failure is reported through the dialog with this text, after
                // the other row has been written.
                Assert.Contains(w.Dialogs, d => d.Contains("提示错误信息"));
            }
        }
    }
}
