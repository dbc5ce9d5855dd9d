/*
 * Runs the main window's ConvertMboxFilesToPst on small generated mail folders, then opens each
 * written .pst with ZipArchive and checks its folder and .eml entries. Every test builds its
 * source folders first, ticks them with Mail.Select, and sets the destination and options on the
 * UI thread through Window.Ui. Output is read only once the run has returned. Entries is shared
 * with WizardTests, which checks PST output the same way.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>ConvertMboxFilesToPst, one PST at the destination box's path.</summary>
    public class PstTests
    {
        [Fact]
        public void ConvertMboxFilesToPst_WritesTheFoldersAndMessagesIntoOnePst()
        {
            var source = Mail.NewFolder("pst-src");
            var inbox = Mail.Messages(Path.Combine(source, "Inbox"), 3);
            var work = Mail.Messages(Path.Combine(source, "Work"), 2, "Plan");
            // The destination is a file path inside a fresh folder, so the whole selection goes
            // into this one PST.
            var pst = Path.Combine(Mail.NewFolder("pst-out"), "mail.pst");
            using (var w = new Window())
            {
                Mail.Select(w, source, inbox, work);
                // Controls belong to the window's thread, so the text is set through Window.Ui and
                // not from the test thread.
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(pst));
                Mail.Run(w, "ConvertMboxFilesToPst");
            }

            var entries = Entries(pst);
            // Entry names start with the source folder's own name, and folders are joined with
            // '/'. A folder's own entry ends in '/', so "<source>/Inbox/" proves the folder itself
            // was written.
            var top = Path.GetFileName(source) + "/";
            Assert.Contains(top + "Inbox/", entries.Keys);
            Assert.Contains(top + "Work/", entries.Keys);
            // Only .eml entries under each folder's prefix count as messages. With 3 and 2
            // generated, a message written twice or into the wrong folder changes these counts.
            var inboxMessages = entries.Keys.Where(e => e.StartsWith(top + "Inbox/") && e.EndsWith(".eml")).ToList();
            var workMessages = entries.Keys.Where(e => e.StartsWith(top + "Work/") && e.EndsWith(".eml")).ToList();
            Assert.Equal(3, inboxMessages.Count);
            Assert.Equal(2, workMessages.Count);
            // message 2 of each folder is the unread one
            Assert.Contains("Subject: Report 2", entries[inboxMessages.Single(e => e.EndsWith("-unread.eml"))]);
            Assert.Contains("Subject: Plan 2", entries[workMessages.Single(e => e.EndsWith("-unread.eml"))]);
            // The joined texts are searched so that a message other than the unread one is also
            // shown to have been written.
            Assert.Contains("Subject: Report 1", string.Join("\n", inboxMessages.Select(e => entries[e])));
        }

        [Fact]
        public void ExcludeFolders_ATrailingCommaOrASpaceAfterACommaLeavesOutJustTheNamedFolders()
        {
            var source = Mail.NewFolder("pst-excl");
            var inbox = Mail.Messages(Path.Combine(source, "Inbox"), 2);
            var junk = Mail.Messages(Path.Combine(source, "Junk"), 1);
            var work = Mail.Messages(Path.Combine(source, "Work"), 1);
            var pst = Path.Combine(Mail.NewFolder("pst-excl-out"), "mail.pst");
            using (var w = new Window())
            {
                Mail.Select(w, source, inbox, junk, work);
                Window.Ui(() =>
                {
                    w.Get<TextBox>("txtDestination").Text = Mail.Win(pst);
                    // Both checkboxes are ticked, because the exclude list is only used with the
                    // folder filter turned on.
                    w.Get<CheckBox>("cbFilterFolders").Checked = true;
                    w.Get<CheckBox>("chkExcludeFolders").Checked = true;
                    // A space after a comma and a trailing comma must give just "Junk" and "Work",
                    // with no blank name that would match more.
                    w.Get<TextBox>("txtExcludeFolders").Text = "Junk, Work,";
                });
                Mail.Run(w, "ConvertMboxFilesToPst");
            }

            var messages = Entries(pst).Keys.Where(e => e.EndsWith(".eml")).ToList();
            Assert.Equal(2, messages.Count);
            // With Junk and Work left out, only Inbox's two messages may be in the PST.
            Assert.All(messages, e => Assert.StartsWith(Path.GetFileName(source) + "/Inbox/", e));
        }

        [Fact]
        public void OnePstPerFolder_AFolderWhosePstCantBeMadeIsToldAtTheEndAndTheOthersAreWritten()
        {
            var source = Mail.NewFolder("pst-per");
            var inbox = Mail.Messages(Path.Combine(source, "Inbox"), 2);
            var sent = Mail.Messages(Path.Combine(source, "Sent"), 1);
            var dest = Mail.NewFolder("pst-per-out");
            // With a directory at Inbox.pst's path, the Inbox PST can't be created, while Sent.pst
            // still can.
            Directory.CreateDirectory(Path.Combine(dest, "Inbox.pst"));   // a folder of the PST's name stands there
            using (var w = new Window())
            {
                // the source folder's node ticked too, as the tree's top node ticks every folder; it holds no messages of its own
                Mail.Select(w, source, source, inbox, sent);
                Window.Ui(() =>
                {
                    w.Get<TextBox>("txtDestination").Text = Mail.Win(dest);
                    w.Get<CheckBox>("chkPstPerFolder").Checked = true;
                });
                Mail.Run(w, "ConvertMboxFilesToPst");

                // The failure shows up only as the closing dialog, which Window's watcher records
                // in Dialogs.
                Assert.Contains(w.Dialogs, d => d.Contains("Some folders or messages could not be migrated"));
                // strLogPath is read back with '\\' turned into '/', so File.ReadAllText can open
                // MigrateLog.txt on Linux.
                var log = File.ReadAllText(Path.Combine(w.Get<string>("strLogPath").Replace('\\', '/'), "MigrateLog.txt"));
                Assert.Contains(Mail.Win(inbox), log);
                // The source's own node is ticked but holds no messages, so no failure line may
                // name the source path followed by "\\ ".
                Assert.DoesNotContain(Mail.Win(source) + "\\ ", log);
                // The failure of one folder must not stop the others: Sent.pst holds its single
                // message.
                Assert.Single(Entries(Path.Combine(dest, "Sent.pst")).Keys.Where(e => e.EndsWith(".eml")));

                // the next run in the same window, with nothing in the way: both folders' PSTs
                Directory.Delete(Path.Combine(dest, "Inbox.pst"));
                // Clearing Dialogs means the check below sees only the second run's dialogs.
                w.Dialogs.Clear();
                w.Call("setMainOptionExecuted", 0);
                Mail.Run(w, "ConvertMboxFilesToPst");
                Assert.DoesNotContain(w.Dialogs, d => d.Contains("Some folders or messages could not be migrated"));
                // Once the directory is gone, Inbox.pst is a file holding both Inbox messages.
                Assert.Equal(2, Entries(Path.Combine(dest, "Inbox.pst")).Keys.Count(e => e.EndsWith(".eml")));
            }
        }

        /// <summary>The entries of the PST stand-in (a text header, then a zip) with their text.</summary>
        internal static Dictionary<string, string> Entries(string pst)
        {
            // Keys are each entry's FullName, so folder entries are included, with empty text.
            var entries = new Dictionary<string, string>();
            // The PST file is opened with ZipArchive directly; any entry name seen twice keeps the
            // later entry's text.
            using (var zip = new ZipArchive(File.OpenRead(pst), ZipArchiveMode.Read))
                foreach (var entry in zip.Entries)
                    using (var reader = new StreamReader(entry.Open(), Encoding.UTF8))
                        entries[entry.FullName] = reader.ReadToEnd();
            return entries;
        }
    }
}
