using System;
using System.IO;
using System.Threading;

namespace MaildirMigrator.Tests
{
    /// <summary>Source folders of .eml files made by a test, and a run of a driver the way its starter runs it.</summary>
    public static class Mail
    {
        /// <summary>A fresh folder under the temp path.</summary>
        public static string NewFolder(string name)
        {
            // The 8-hex-digit suffix keeps folders apart when a test runs again or tests share a
            // name, e.g. "out5" for two PDF tests. Nothing here deletes the folders.
            var dir = Path.Combine(Path.GetTempPath(), "mm-tests", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes <paramref name="count"/> messages into <paramref name="dir"/>: message 1 carries an attachment,
        /// message 2 is unread (a name with an upper-case S marks a message read), the others are read.
        /// </summary>
        public static string Messages(string dir, int count, string subject = "Report")
        {
            Directory.CreateDirectory(dir);
            for (int i = 1; i <= count; i++)
            {
                // Only message 2 lacks ",S", so it is the one unread message. The files are
                // msg1,S.eml, msg2.eml, msg3,S.eml and so on.
                var name = i == 2 ? "msg2.eml" : "msg" + i + ",S.eml";
                // With subject "Inbox", the subjects are "Inbox 1", "Inbox 2", …. Only message 1
                // gets the attachment.
                File.WriteAllText(Path.Combine(dir, name), Message(subject + " " + i, "Body of message " + i + ".", i == 1));
            }
            return dir;
        }

        public static string Message(string subject, string body, bool attachment)
        {
            // Lines end in CRLF as mail headers require. The Date header is fixed so that date
            // checks on the output can compare against it. The Message-ID is new on each call.
            var head = "From: Alice <alice@example.com>\r\nTo: Bob <bob@example.com>\r\nSubject: " + subject +
                       "\r\nDate: Tue, 05 Mar 2024 10:20:30 +0000\r\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\r\nMIME-Version: 1.0\r\n";
            if (!attachment)
                return head + "Content-Type: text/plain; charset=utf-8\r\n\r\n" + body + "\r\n";
            // "notes.txt" appears twice, in name= and filename=, so a replace of that text renames
            // both. The closing "--b1--" ends the multipart body.
            return head + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + body +
                   "\r\n--b1\r\nContent-Type: text/plain; name=\"notes.txt\"\r\nContent-Disposition: attachment; filename=\"notes.txt\"\r\n\r\nattached text\r\n--b1--\r\n";
        }

        /// <summary>The \ form in which the program's paths reach the drivers.</summary>
        public static string Win(string path)
        {
            // Only '/' is changed. Paths already in \ form pass through as they are.
            return path.Replace('/', '\\');
        }

        /// <summary>Fills the run's lists as the wizard's page 4 does for the ticked folders of <paramref name="source"/>.</summary>
        public static void Select(Window w, string source, params string[] folders)
        {
            Window.Ui(() =>
            {
                w.Set("strSourceDirectory", Win(source));
                // Both lists are cleared first, so a second Select on the same window replaces the
                // earlier choice instead of adding to it.
                w.Form.srcMboxFiles.Clear();
                w.Form.srcFoldersList.Clear();
                foreach (var folder in folders)
                {
                    // The mbox list entries end in \ and the folder list entries do not, e.g.
                    // "...\src-1a2b3c4d\Inbox\" against "...\src-1a2b3c4d\Inbox".
                    w.Form.srcMboxFiles.Add(Win(folder) + "\\");
                    w.Form.srcFoldersList.Add(Win(folder));
                }
            });
        }

        /// <summary>Runs a driver on its own worker thread, as the starters do, and waits for it.</summary>
        public static void Run(Window w, string driver)
        {
            // NonPublic is included so private drivers are found too. A misspelt name gives null,
            // and the Invoke then throws inside the thread, where it is caught like any driver
            // error.
            var method = typeof(MainWindow).GetMethod(driver, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            Exception error = null;
            // Reflection wraps a driver's exception in a TargetInvocationException. It is caught
            // here because an unhandled exception on a worker thread ends the test process, and it
            // is rethrown below on the test's own thread.
            var thread = new Thread(() => { try { method.Invoke(w.Form, null); } catch (Exception e) { error = e; } });
            thread.Start();
            // On timeout the worker thread is left running.
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException(driver + " did not finish");
            if (error != null)
                throw error;
        }
        /// <summary>A source of two folders (Inbox: 3 messages, the first one's attachment named <paramref name="attachment"/>; Sent: 2), the destination box set, both folders ticked, the driver run; returns the source.</summary>
        public static string Run(Window w, string destination, string driver, string attachment = "notes.txt")
        {
            var source = NewFolder("src");
            var first = Path.Combine(Messages(Path.Combine(source, "Inbox"), 3, "Inbox"), "msg1,S.eml");
            // Renames the attachment in both headers. The body text "attached text" does not
            // contain the old name, so it is unchanged.
            File.WriteAllText(first, File.ReadAllText(first).Replace("notes.txt", attachment));
            Messages(Path.Combine(source, "Sent"), 2, "Sent");
            // Uses the same \ form that Win gives the source paths.
            Window.Ui(() => w.Get<System.Windows.Forms.TextBox>("txtDestination").Text = Win(destination));
            Select(w, source, Path.Combine(source, "Inbox"), Path.Combine(source, "Sent"));
            Run(w, driver);
            return source;
        }

        /// <summary>The files below root whose folder is named folder.</summary>
        public static string[] In(string root, string folder, string pattern)
        {
            // Only the immediate parent folder's name is compared, so a folder called "Inbox"
            // matches at any depth below root.
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Directory.GetFiles(root, pattern, SearchOption.AllDirectories),
                f => Path.GetFileName(Path.GetDirectoryName(f)) == folder));
        }
    }
}
