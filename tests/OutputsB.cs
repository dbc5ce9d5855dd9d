/*
 * Each test drives one MainWindow migration through Mail.Run or Mail.Select against the standard
 * Inbox (3 messages) and Sent (2 messages) source, then inspects the destination. The checks cover
 * EML file names built from subject, source name and size; a package layout with folder mboxes;
 * per-message files written under .xps and .doc extensions; and dated EML trees. They also cover a
 * database folder holding one text document per message, with attachments in a side folder. Two
 * tests put a plain file where an output folder goes, or give an attachment name with a folder
 * part, and check the rest still completes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>The outputs of FillMailboxesFormat2/16, FillMailboxesArchive, the three MainWindow.PrintoutAndDoc drivers, DoQueuedMigration and DoIsinotesRunning.</summary>
    public class OutputsB
    {
        [Fact]
        public void Format2_WritesEmlNamedFromTheSubject()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out2");
                Mail.Run(w, dest, "FillMailboxesFormat2");

                var inbox = Mail.In(dest, "Inbox", "*.eml");
                // Each output file is named after its message's subject plus .eml.
                Assert.Equal(new[] { "Inbox 1.eml", "Inbox 2.eml", "Inbox 3.eml" }, inbox.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(2, Mail.In(dest, "Sent", "*.eml").Length);
                var message = MimeMessage.Load(inbox.Single(f => Path.GetFileName(f) == "Inbox 1.eml"));
                Assert.Equal("Inbox 1", message.Subject);
                // The attachment keeps its original file name inside the written EML.
                Assert.Equal("notes.txt", message.Attachments.Single().ContentDisposition.FileName);
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void Format16_WritesEmlNamedNumberSubjectSourceSize()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out16");
                var source = Mail.Run(w, dest, "FillMailboxesFormat16");

                var inbox = Mail.In(dest, "Inbox", "*.eml");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.eml").Length);
                var sources = Directory.GetFiles(Path.Combine(source, "Inbox")).Select(Path.GetFileNameWithoutExtension).ToList();
                foreach (var file in inbox)
                {
                    // A name such as 1.Inbox 1.msg1,S_<size>.eml is matched. The groups are a
                    // leading number, the subject, the source file name without extension (no dots
                    // allowed) and the size in bytes.
                    var name = Regex.Match(Path.GetFileName(file), @"^\d+\.(.+)\.([^.]+)_(\d+)\.eml$");
                    Assert.True(name.Success, Path.GetFileName(file));
                    Assert.Equal(MimeMessage.Load(file).Subject, name.Groups[1].Value);
                    // Removing each matched source name ensures every Inbox source file is used
                    // exactly once.
                    Assert.True(sources.Remove(name.Groups[2].Value), Path.GetFileName(file));
                    // The size in the name must equal the output file's own length.
                    Assert.Equal(new FileInfo(file).Length, long.Parse(name.Groups[3].Value));
                }
            }
        }

        [Fact]
        public void Archive_LeavesTheUnzippedPackageWithoutAChilkatKey()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out22");
                Mail.Run(w, dest, "FillMailboxesArchive");

                // The package's Contents folder is written directly under the destination.
                Assert.True(File.Exists(Path.Combine(dest, "Contents", "Info.plist")));
                // PkgInfo must be exactly 8 bytes long.
                Assert.Equal(8, new FileInfo(Path.Combine(dest, "Contents", "PkgInfo")).Length);
                var inbox = Mail.In(dest, "Inbox", "Inbox.mbox").Single();
                Assert.Equal(3, File.ReadAllLines(inbox).Count(l => l.StartsWith("From ")));
                Assert.Contains("Subject: Inbox 1", File.ReadAllText(inbox));
                Assert.Equal(2, File.ReadAllLines(Mail.In(dest, "Sent", "Sent.mbox").Single()).Count(l => l.StartsWith("From ")));
                // no key: nothing zipped, so the package stays and the message names it
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dest), Path.GetFileName(dest) + ".*"));
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void ToOutlook_PrintsEachMessageUnderAnXpsName()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out6");
                // The test expects one .xps file per message under each folder.
                Mail.Run(w, dest, "MigratePSTFilesToOutlook");

                var inbox = Mail.In(dest, "Inbox", "*.xps");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.xps").Length);
                // The .xps files are read as plain text that must contain the subject header line
                // and the body.
                Assert.Contains(inbox, f => File.ReadAllText(f).Contains("Subject: Inbox 1") && File.ReadAllText(f).Contains("Body of message 1."));
            }
        }

        [Fact]
        public void ToOutlook_PrintsAMessageWhoseAttachmentNameHasAFolderPart()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out6");
                // Message 1's attachment name gains a folder part before the run.
                Mail.Run(w, dest, "MigratePSTFilesToOutlook", "dir/notes.txt");

                var inbox = Mail.In(dest, "Inbox", "*.xps");
                Assert.Equal(3, inbox.Length);
                Assert.Contains(inbox, f => File.ReadAllText(f).Contains("Subject: Inbox 1"));
            }
        }

        [Fact]
        public void ToOffice365_WritesDocFiles()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out7");
                Mail.Run(w, dest, "MigratePSTFilesToOffice365_and_GoogleWorkspace");

                var inbox = Mail.In(dest, "Inbox", "*.doc");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.doc").Length);
                // These .doc files are RTF text, as the leading {\rtf1 shows.
                Assert.Contains(inbox, f => File.ReadAllText(f).StartsWith(@"{\rtf1") && File.ReadAllText(f).Contains("Inbox 1"));
            }
        }

        [Fact]
        public void ToO365andGoogle_WritesDocFiles()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out8");
                Mail.Run(w, dest, "MigratePSTFilesToO365andGoogle");

                var inbox = Mail.In(dest, "Inbox", "*.doc");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.doc").Length);
                // Unlike the previous driver, this one writes HTML text under the .doc extension.
                Assert.Contains(inbox, f => File.ReadAllText(f).IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0 && File.ReadAllText(f).Contains("Inbox 1"));
            }
        }

        [Fact]
        public void QueuedMigration_LeavesTheDatedEmlTreeWithoutAChilkatKey()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out9");
                Mail.Run(w, dest, "DoQueuedMigration");

                var inbox = Mail.In(dest, "Inbox", "*.eml");
                Assert.Equal(new[] { "Inbox 1.eml", "Inbox 2.eml", "Inbox 3.eml" }, inbox.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(2, Mail.In(dest, "Sent", "*.eml").Length);
                Assert.Equal("Inbox 1", MimeMessage.Load(inbox.Single(f => Path.GetFileName(f) == "Inbox 1.eml")).Subject);
                // Each file's last write time is set from the message's Date header, so its UTC
                // date is 5 March 2024.
                Assert.All(inbox, f => Assert.Equal(new DateTime(2024, 3, 5), File.GetLastWriteTimeUtc(f).Date));
                // no key: no archive, the tree stays and the message names it
                Assert.False(File.Exists(dest + ".tar.gz"));
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
                Assert.DoesNotContain(w.Dialogs, d => d.Contains(".tar.gz"));
            }
        }

        [Fact]
        public void QueuedMigration_AFolderThatCannotBeMadeIsToldAtTheEnd()
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("src");
                Mail.Messages(Path.Combine(source, "Inbox"), 1, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 1, "Sent");
                var dest = Mail.NewFolder("out9");
                // a plain file stands where the Inbox folder of the output goes
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dest, Path.GetFileName(source))).FullName, "Inbox"), "");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(dest));
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
                Mail.Run(w, "DoQueuedMigration");

                // Sent's single source message yields exactly one EML.
                Assert.Single(Mail.In(dest, "Sent", "*.eml"));
                // The failure is reported through a final dialog containing this constant's text.
                Assert.Contains(w.Dialogs, d => d.Contains(variableConstants_MaildirMigrator.strCleanUpTemporaryFiles));
            }
        }

        [Fact]
        public void Notes_FilesOneDocumentPerMessageInNotesFolders()
        {
            using (var w = new Window())
            {
                // The destination is a path ending in mail.nsf, which the driver fills as a
                // folder.
                var nsf = Path.Combine(Mail.NewFolder("out10"), "mail.nsf");
                Mail.Run(w, nsf, "DoIsinotesRunning");

                // database.txt at the top of that folder starts with a "Template: " line.
                Assert.StartsWith("Template: ", File.ReadAllText(Path.Combine(nsf, "database.txt")));
                var inbox = Mail.In(nsf, "Inbox", "*.txt");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(nsf, "Sent", "*.txt").Length);
                // The subject is matched with its trailing CRLF so that only the complete "Inbox
                // 1" header line qualifies.
                var first = inbox.Single(f => File.ReadAllText(f).Contains("Subject: Inbox 1\r\n"));
                // Attachments are written to a folder beside the document, named like it with a
                // .files extension.
                Assert.True(File.Exists(Path.Combine(Path.ChangeExtension(first, ".files"), "notes.txt")));
                Assert.Contains("Body of message 1.", File.ReadAllText(first));
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(nsf)));
            }
        }

        [Fact]
        public void Notes_EmbedsAnAttachmentWhoseNameHasAFolderPart()
        {
            using (var w = new Window())
            {
                var nsf = Path.Combine(Mail.NewFolder("out10"), "mail.nsf");
                Mail.Run(w, nsf, "DoIsinotesRunning", "dir/notes.txt");

                var first = Mail.In(nsf, "Inbox", "*.txt").Single(f => File.ReadAllText(f).Contains("Subject: Inbox 1\r\n"));
                // The folder part of dir/notes.txt is dropped, so the file lands directly in the
                // .files folder.
                Assert.True(File.Exists(Path.Combine(Path.ChangeExtension(first, ".files"), "notes.txt")));
            }
        }

    }
}
