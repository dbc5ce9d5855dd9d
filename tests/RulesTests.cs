using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>The rules the outputs rest on: the trial limit, the PST split by size, names of repeated subjects, unreadable message files.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Instance members of any visibility; static members are not found with these flags.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void TrialVersion_WritesAtMost25MessagesOfAFolder()
        {
            var source = Mail.NewFolder("trial-src");
            var folder = Mail.Messages(Path.Combine(source, "Inbox"), 30);
            var dest = Mail.NewFolder("trial-out");
            using (var w = new Window())
                ReadFolder(w, source, folder, dest);

            var written = Directory.GetFiles(dest, "*.eml");
            // 30 messages in, at most 25 out for the folder.
            Assert.Equal(25, written.Length);
            // 25 distinct subjects shows these are 25 different messages, not one written again
            // and again.
            Assert.Equal(25, written.Select(f => MimeMessage.Load(f).Subject).Distinct().Count());
        }

        [Fact]
        public void SplitPst_StartsANewPartWhenTheCurrentOneIsOverTheSize()
        {
            // The thresholds are 2, 5 and 10 GB (txtSplitSize) and nothing smaller can be set, so CheckPstSize, which the
            // PST run calls before each message, is called here directly with a current part that is a sparse file of 2 GB + 1.
            var dir = Mail.NewFolder("split");
            var first = Path.Combine(dir, "mail.pst");
            var big = Path.Combine(dir, "big.pst");
            using (var stream = new FileStream(big, FileMode.Create))
                stream.SetLength(2L * 1024 * 1024 * 1024 + 1);
            using (var w = new Window())
            {
                Window.Ui(() =>
                {
                    w.Set("strPstBasePath", Mail.Win(first));
                    w.Set("strCurrentPstPath", Mail.Win(big));
                    w.Set("strPstDisplayName", "mail");
                    // With part number 0 the next part is named mail_1.
                    w.Set("iPstPartNumber", 0);
                    // The store is opened on mail.pst, but the size is taken from
                    // strCurrentPstPath, so the 2 GB + 1 file is what gets measured.
                    w.Set("pst", PersonalStorage.Create(first, FileFormatVersion.Unicode));
                });

                // 5 GB chosen: a part of 2 GB + 1 goes on
                Window.Ui(() => w.Get<TextBox>("txtSplitSize").Text = "5");
                Assert.Null(CheckPstSize(w, "Inbox\\Sub\\"));
                Assert.False(File.Exists(Path.Combine(dir, "mail_1.pst")));

                // 2 GB (the default): a new part mail_1.pst with the folder chain, which the next messages go to
                Window.Ui(() => w.Get<TextBox>("txtSplitSize").Text = "");
                Assert.NotNull(CheckPstSize(w, "Inbox\\Sub\\"));
                var second = Path.Combine(dir, "mail_1.pst");
                Assert.True(File.Exists(second));
                Assert.Equal(Mail.Win(second), w.Get<string>("strCurrentPstPath"));
                Assert.True(w.Get<bool>("blPstSplit"));

                // the new part is small: no third part
                Assert.Null(CheckPstSize(w, "Inbox\\Sub\\"));
                Assert.False(File.Exists(Path.Combine(dir, "mail_2.pst")));
                // The new part's store is disposed on the window's thread before its file is read
                // below.
                Window.Ui(() => w.Get<PersonalStorage>("pst").Dispose());
            }

            // Removing the 2 GB file keeps the run's folder from keeping its size.
            File.Delete(big);
            var entries = PstTests.Entries(Path.Combine(dir, "mail_1.pst"));
            Assert.Contains(entries.Keys, k => k.EndsWith("Inbox/Sub/"));
            // The new part's display name is the base name with the part number appended.
            Assert.Equal("mail_1", entries["DisplayName.txt"]);
        }

        [Fact]
        public void RepeatedSubject_GivesEachMessageItsOwnFile()
        {
            var source = Mail.NewFolder("subject-src");
            var folder = Path.Combine(source, "Inbox");
            Directory.CreateDirectory(folder);
            // Both files carry the same subject. The second message must get its own name rather
            // than overwrite the first, and the ':' comes out as '_' in the file name.
            File.WriteAllText(Path.Combine(folder, "a,S.eml"), Mail.Message("Weekly: status", "First body.", false));
            File.WriteAllText(Path.Combine(folder, "b,S.eml"), Mail.Message("Weekly: status", "Second body.", false));
            var dest = Mail.NewFolder("subject-out");
            using (var w = new Window())
                ReadFolder(w, source, folder, dest);

            var written = Directory.GetFiles(dest, "*.eml");
            Assert.Equal(2, written.Length);
            Assert.All(written, f => Assert.StartsWith("Weekly_ status", Path.GetFileName(f)));
            var bodies = written.Select(f => MimeMessage.Load(f).TextBody.Trim()).OrderBy(b => b).ToArray();
            Assert.Equal(new[] { "First body.", "Second body." }, bodies);
        }

        [Fact]
        public void EmptyOrUnreadableMessageFile_IsSkippedAndTheOthersWritten()
        {
            var source = Mail.NewFolder("broken-src");
            var folder = Mail.Messages(Path.Combine(source, "Inbox"), 3);
            File.WriteAllBytes(Path.Combine(folder, "empty,S.eml"), new byte[0]);
            // 256 bytes running from 255 down to 0, which is no message.
            File.WriteAllBytes(Path.Combine(folder, "broken,S.eml"), Enumerable.Range(0, 256).Select(i => (byte)(255 - i)).ToArray());
            var dest = Mail.NewFolder("broken-out");
            using (var w = new Window())
                ReadFolder(w, source, folder, dest);

            var subjects = Directory.GetFiles(dest).Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s).ToArray();
            // Only the three generated messages are written; the empty and the broken file leave
            // nothing in the destination.
            Assert.Equal(new[] { "Report 1", "Report 2", "Report 3" }, subjects);
        }

        /// <summary>ReadFolderStructure as a driver calls it for one ticked folder, EML output (type 2), on a worker thread.</summary>
        private static void ReadFolder(Window w, string source, string folder, string dest)
        {
            Mail.Select(w, source, folder);
            var method = typeof(MainWindow).GetMethod("ReadFolderStructure", All);
            // Reflection needs exactly as many arguments as ReadFolderStructure takes, in order.
            // The last one is the folder with a trailing backslash.
            object[] args = { 1, 2, null, Mail.Win(dest), Mail.Win(folder), "", null, null, null, null, Mail.Win(folder) + "\\" };
            Exception error = null;
            // The exception is caught here and rethrown on the test's thread; otherwise an
            // unhandled exception would end the whole test process. Reflection delivers it wrapped
            // in TargetInvocationException.
            var thread = new Thread(() => { try { method.Invoke(w.Form, args); } catch (Exception e) { error = e; } });
            thread.Start();
            // A hung run fails the test after 3 minutes instead of blocking the suite.
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("ReadFolderStructure did not finish");
            if (error != null)
                throw error;
        }

        /// <summary>CheckPstSize for the current folder path; returns the folder it hands back when it started a new part.</summary>
        private static FolderInfo CheckPstSize(Window w, string currentFolder)
        {
            var method = typeof(MainWindow).GetMethod("CheckPstSize", All);
            // args[0] receives the method's out or ref result: Invoke writes it back into this
            // array.
            object[] args = { null, "", currentFolder };
            Window.Ui(() => method.Invoke(w.Form, args));
            return (FolderInfo)args[0];
        }
    }
}
