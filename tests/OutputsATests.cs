/*
 * Each test builds a source with Mail.Run (Inbox with 3 messages, the first carrying an
 * attachment, and Sent with 2), runs one MainWindow driver on a worker thread, and reads back what
 * it wrote under the destination. Each output is opened with a matching reader: MsgReader for
 * .msg, iTextSharp for PDF, MimeKit for base64 and .mht, and ZipFile for the workbook. The checks
 * cover counts, subjects, bodies and attachment names. Outputs are found by the name of their
 * parent or grandparent folder, so the checks don't depend on how deep the source path is
 * mirrored. Most tests also require a dialog naming the destination in its backslash form.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace MaildirMigrator.Tests
{
    /// <summary>The outputs of SourceFolderStructure, MigrateToMboxPerMessage, MigrateToMsg and MigrateToPdf, the MainWindow.MboxAndWord drivers and MainWindow.Html's Start.</summary>
    public class OutputsATests
    {
        [Fact]
        public void MigrateToMsg_WritesMsgFiles()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out1");
                // Mail.Run returns the generated source folder, used here only for the name check
                // on the next line.
                var source = Mail.Run(w, dest, "MigrateToMsg");

                // the source's folders are mirrored below the destination from the chosen source folder on
                Assert.False(Directory.Exists(Path.Combine(dest, source.Split('/')[1])));
                // Mail.In keeps files whose direct parent folder is named Inbox, so this expects
                // one .msg per Inbox message.
                var inbox = Mail.In(dest, "Inbox", "*.msg");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.msg").Length);
                // Each Storage.Message is disposed further down, after all reads from it are done.
                var messages = inbox.Select(f => new MsgReader.Outlook.Storage.Message(f)).ToList();
                // Subjects come from Mail.Messages as subject plus " " plus the index. They are
                // sorted because the order in which GetFiles returns files is not relied on.
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, messages.Select(m => m.Subject).OrderBy(s => s));
                var first = messages.Single(m => m.Subject == "Inbox 1");
                Assert.Contains("Body of message 1.", first.BodyText);
                // Only message 1 was written with an attachment, and Single also fails if the
                // conversion produced an extra one.
                var attachment = (MsgReader.Outlook.Storage.Attachment)first.Attachments.Single();
                Assert.Equal("notes.txt", attachment.FileName);
                // The attachment's bytes are decoded as UTF-8 and trimmed, because the MIME part
                // ends in a CRLF.
                Assert.Equal("attached text", Encoding.UTF8.GetString(attachment.Data).Trim());
                messages.ForEach(m => m.Dispose());
                // The completion dialog must name the destination as Mail.Win renders it, with
                // backslashes.
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void MigrateToPdf_WritesPdfWithTheAttachmentEmbedded()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out5");
                Mail.Run(w, dest, "MigrateToPdf");

                var inbox = Mail.In(dest, "Inbox", "*.pdf");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.pdf").Length);
                // the trial's watermark on every page of every PDF, with an attachment or without
                foreach (var file in inbox.Concat(Mail.In(dest, "Sent", "*.pdf")))
                {
                    // GetPageContent gives each page's content stream. The watermark is matched as
                    // a string literal followed by the Tj operator, so it must be drawn as one
                    // string in one text operation.
                    var reader = new iTextSharp.text.pdf.PdfReader(file);
                    for (int page = 1; page <= reader.NumberOfPages; page++)
                        Assert.Contains("(For Contoso Trial Edition)Tj", Encoding.ASCII.GetString(reader.GetPageContent(page)));
                    reader.Close();
                }
                // PDF file names carry the subject, which is how message 1's output is picked.
                var first = inbox.Single(f => Path.GetFileName(f).Contains("Inbox 1"));
                // Embedded matches the stored name by its ending and returns the file's text.
                Assert.Equal("attached text", Embedded(first, "notes.txt").Trim());
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void MigrateToPdf_EmbedsAnAttachmentWhoseNameHasAFolderPart()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out5");
                // Message 1's attachment is renamed to dir/notes.txt in the source before the run.
                Mail.Run(w, dest, "MigrateToPdf", "dir/notes.txt");

                var first = Mail.In(dest, "Inbox", "*.pdf").Single(f => Path.GetFileName(f).Contains("Inbox 1"));
                // The lookup accepts any stored name ending in notes.txt, whether the folder part
                // was kept or dropped.
                Assert.Equal("attached text", Embedded(first, "notes.txt").Trim());
            }
        }

        [Fact]
        public void MigrateToMboxPerMessage_WritesOneMboxPerMessage()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out13");
                Mail.Run(w, dest, "MigrateToMboxPerMessage");

                // Per-message mbox files sit one folder below Inbox, so the grandparent
                // directory's name is what gets compared.
                var inbox = Directory.GetFiles(dest, "*.mbox", SearchOption.AllDirectories)
                    .Where(f => Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(f))) == "Inbox").ToArray();
                Assert.Equal(3, inbox.Length);
                foreach (var file in inbox)
                    Assert.Single(File.ReadAllLines(file), l => l.StartsWith("From "));
                Assert.Equal(new[] { "Subject: Inbox 1", "Subject: Inbox 2", "Subject: Inbox 3" },
                    inbox.Select(f => File.ReadAllLines(f).First(l => l.StartsWith("Subject: "))).OrderBy(s => s));
                Assert.Equal(2, Directory.GetFiles(dest, "*.mbox", SearchOption.AllDirectories)
                    .Count(f => Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(f))) == "Sent"));
                // the run's log is renamed into the output
                var log = Directory.GetFiles(Path.Combine(dest, Properties.Resources.ChilkitTortariaSubDir), Properties.Resources.MigratedMailsLocation + "*");
                Assert.Contains("Total_Mails", File.ReadAllText(log.Single()));
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void SourceFolderStructure_WritesOpimTextWithTheMessagesInBase64()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out19");
                Mail.Run(w, dest, "SourceFolderStructure");

                // Each folder gets one opim.txt, again one level below the folder itself.
                var inbox = Directory.GetFiles(dest, "opim.txt", SearchOption.AllDirectories)
                    .Single(f => Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(f))) == "Inbox");
                // The file is split on CR. The first part is a header starting with "<opim", and
                // each following part is one whole message in base64.
                var parts = File.ReadAllText(inbox).Split('\r');
                Assert.StartsWith("<opim", parts[0]);
                // Each part is base64-decoded and parsed by MimeKit, so a malformed part throws
                // here.
                var subjects = parts.Skip(1).Select(p => MimeMessage.Load(new MemoryStream(Convert.FromBase64String(p))).Subject);
                Assert.Equal(new[] { "Inbox 1", "Inbox 2", "Inbox 3" }, subjects.OrderBy(s => s));
                var sent = Directory.GetFiles(dest, "opim.txt", SearchOption.AllDirectories)
                    .Single(f => Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(f))) == "Sent");
                // The header part plus Sent's 2 messages gives 3 parts.
                Assert.Equal(3, File.ReadAllText(sent).Split('\r').Length);
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void MigrateFolderStructure_WritesOneMboxPerFolder()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out4");
                Mail.Run(w, dest, "MigrateFolderStructure");

                // Each folder's messages go into a single mbox named after the folder.
                var inbox = File.ReadAllText(Mail.In(dest, "Inbox", "Inbox.mbox").Single());
                // Counting lines that start with "From " counts the message separators: 3 for
                // Inbox.
                Assert.Equal(3, inbox.Split('\n').Count(l => l.StartsWith("From ")));
                for (int i = 1; i <= 3; i++)
                {
                    Assert.Contains("Subject: Inbox " + i, inbox);
                    Assert.Contains("Body of message " + i + ".", inbox);
                }
                Assert.Equal(2, File.ReadAllLines(Mail.In(dest, "Sent", "Sent.mbox").Single()).Count(l => l.StartsWith("From ")));
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));

                // the same run again: the folders' mboxes are there, their writers append
                Mail.Run(w, "MigrateFolderStructure");
                // 3 from the first run plus 3 from the second gives 6, which shows the existing
                // mbox was appended to rather than replaced.
                Assert.Equal(6, File.ReadAllLines(Mail.In(dest, "Inbox", "Inbox.mbox").Single()).Count(l => l.StartsWith("From ")));
            }
        }

        [Fact]
        public void MigrateToMboxSubstructure_WritesTheThunderbirdLayout()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out12");
                var source = Mail.Run(w, dest, "MigrateToMboxSubstructure");

                // The layout pairs a directory named after the source folder with "-substructure"
                // appended and a file of the same name without the suffix.
                var sbd = Directory.GetDirectories(dest, Path.GetFileName(source) + "-substructure", SearchOption.AllDirectories).Single();
                Assert.True(File.Exists(sbd.Substring(0, sbd.Length - "-substructure".Length)));
                // Inside that directory, each selected folder becomes an mbox file named after the
                // folder.
                var inbox = File.ReadAllText(Path.Combine(sbd, "Inbox"));
                Assert.Equal(3, inbox.Split('\n').Count(l => l.StartsWith("From ")));
                Assert.Contains("Subject: Inbox 2", inbox);
                // Inbox also gets its own -substructure directory even though it has no subfolders
                // here.
                Assert.True(Directory.Exists(Path.Combine(sbd, "Inbox-substructure")));
                var sent = File.ReadAllText(Path.Combine(sbd, "Sent"));
                Assert.Equal(2, sent.Split('\n').Count(l => l.StartsWith("From ")));
                Assert.Contains("Subject: Sent 1", sent);
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));

                // the same run again: the folders' mboxes are there, their writers append
                Mail.Run(w, "MigrateToMboxSubstructure");
                // After the second run Inbox holds 3+3=6 messages and Sent holds 2+2=4.
                Assert.Equal(6, File.ReadAllLines(Path.Combine(sbd, "Inbox")).Count(l => l.StartsWith("From ")));
                Assert.Equal(4, File.ReadAllLines(Path.Combine(sbd, "Sent")).Count(l => l.StartsWith("From ")));
            }
        }

        [Fact]
        public void MigrateWithWordConversion_WritesOneDocumentPerMessage()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out20");
                Mail.Run(w, dest, "MigrateWithWordConversion");

                // This driver's per-message outputs are .xlsx workbooks, one per message.
                var inbox = Mail.In(dest, "Inbox", "*.xlsx");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.xlsx").Length);
                var first = inbox.Single(f => Path.GetFileName(f).Contains("Inbox 1"));
                string sheet;
                // An .xlsx file is a zip archive, and the first worksheet's XML carries the
                // subject, body and attachment name as text.
                using (var zip = ZipFile.OpenRead(first))
                using (var reader = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
                    sheet = reader.ReadToEnd();
                Assert.Contains("Inbox 1", sheet);
                Assert.Contains("Body of message 1.", sheet);
                Assert.Contains("notes.txt", sheet);
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void Start_WritesHtmlWithAHeaderBlock()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out3");
                // With the output choice left at its default, Start writes .html files.
                Mail.Run(w, dest, "Start");

                var inbox = Mail.In(dest, "Inbox", "*.html");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.html").Length);
                var first = File.ReadAllText(inbox.Single(f => Path.GetFileName(f).Contains("Inbox 1")));
                // The header block labels fields in bold and holds the subject, sender address and
                // attachment name ahead of the body.
                Assert.Contains("<b>Subject", first);
                Assert.Contains("Inbox 1", first);
                Assert.Contains("alice@example.com", first);
                Assert.Contains("notes.txt", first);
                Assert.Contains("Body of message 1.", first);
                Assert.Contains(w.Dialogs, d => d.Contains(Mail.Win(dest)));
            }
        }

        [Fact]
        public void Start_WritesMhtWithOutputChoice7()
        {
            using (var w = new Window())
            {
                var dest = Mail.NewFolder("out3m");
                // The field is set before the run so that Start writes .mht files instead of
                // .html.
                w.Set("iOutputChoice", 7);
                Mail.Run(w, dest, "Start");

                var inbox = Mail.In(dest, "Inbox", "*.mht");
                Assert.Equal(3, inbox.Length);
                Assert.Equal(2, Mail.In(dest, "Sent", "*.mht").Length);
                Assert.Empty(Mail.In(dest, "Inbox", "*.html"));
                var first = MimeMessage.Load(inbox.Single(f => Path.GetFileName(f).Contains("Inbox 1")));
                // The HtmlBody check falls back to TextBody when the MHT has no HTML part.
                Assert.Contains("Body of message 1.", first.HtmlBody ?? first.TextBody);
            }
        }

        /// <summary>
        /// The second argument is a subfolder that only MigrateToMboxPerMessage puts between the
        /// destination and the mirrored source.
        /// </summary>
        [Theory]
        [InlineData("MigrateToMsg", "")]
        [InlineData("Start", "")]
        [InlineData("MigrateFolderStructure", "")]
        [InlineData("MigrateToPdf", "")]
        [InlineData("MigrateToMboxPerMessage", "MboxFiles")]
        [InlineData("SourceFolderStructure", "")]
        public void AFolderWhoseOutputFolderCannotBeMadeIsToldAndLogged_TheOtherFolderIsMigrated(string driver, string output)
        {
            using (var w = new Window())
            {
                var source = Mail.NewFolder("src");
                Mail.Messages(Path.Combine(source, "Inbox"), 2, "Inbox");
                Mail.Messages(Path.Combine(source, "Sent"), 2, "Sent");
                var dest = Mail.NewFolder("outerr");
                // This root is where each driver mirrors the source folder: destination, then the
                // optional subfolder, then the source folder's name.
                var root = Directory.CreateDirectory(Path.Combine(dest, output, Path.GetFileName(source))).FullName;
                // A plain file named Inbox stops the driver from creating Inbox's output
                // directory.
                File.WriteAllText(Path.Combine(root, "Inbox"), "a plain file where the Inbox's folder goes");
                Window.Ui(() => w.Get<TextBox>("txtDestination").Text = Mail.Win(dest));
                Mail.Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
                Mail.Run(w, driver);

                // Sent's output directory must still hold files after Inbox failed.
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(root, "Sent"), "*", SearchOption.AllDirectories));
                // The success message is still shown, even with one folder failed.
                Assert.Contains(w.Dialogs, d => d.Contains(Properties.Resources.email_LabelMessage_Success));
                // Window.Ui reads the log grid on the UI thread and returns the first cell of each
                // row.
                var rows = Window.Ui(() => w.Get<DataGridView>("dgvLog").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray());
                // A log row must name the failed source folder in backslash form.
                Assert.Contains(rows, r => r.Contains(Mail.Win(Path.Combine(source, "Inbox"))));
            }
        }


        /// <summary>The text of the file embedded in a PDF under the given name (the end of the name stored).</summary>
        private static string Embedded(string pdf, string name)
        {
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            try
            {
                // The embedded files live in the catalog under Names, then EmbeddedFiles, then a
                // Names array that alternates name strings and file spec dictionaries.
                var names = reader.Catalog.GetAsDict(iTextSharp.text.pdf.PdfName.Names)
                    .GetAsDict(iTextSharp.text.pdf.PdfName.Embeddedfiles).GetAsArray(iTextSharp.text.pdf.PdfName.Names);
                // Starting at 1 and stepping by 2 visits only the file spec entries of that array.
                for (int i = 1; i < names.Size; i += 2)
                {
                    var spec = names.GetAsDict(i);
                    // The spec's F entry holds the stored file name, compared by its ending.
                    if (!spec.GetAsString(iTextSharp.text.pdf.PdfName.F).ToUnicodeString().EndsWith(name))
                        continue;
                    // The EF dictionary's F entry points to the file's stream, resolved through
                    // GetPdfObject and read with GetStreamBytes.
                    var stream = (iTextSharp.text.pdf.PrStream)iTextSharp.text.pdf.PdfReader.GetPdfObject(spec.GetAsDict(new iTextSharp.text.pdf.PdfName("EF")).Get(iTextSharp.text.pdf.PdfName.F));
                    return Encoding.UTF8.GetString(iTextSharp.text.pdf.PdfReader.GetStreamBytes(stream));
                }
                // With no matching name this returns null, so the caller's Trim throws and the
                // test fails.
                return null;
            }
            finally
            {
                // The reader is closed in finally, on the return path and on exceptions alike.
                reader.Close();
            }
        }
    }
}
