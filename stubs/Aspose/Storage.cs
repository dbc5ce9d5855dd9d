// Stand-in for Aspose.Email's mbox writer (Aspose.Email needs a paid licence): MboxrdStorageWriter
// writes a real mboxrd file with MimeKit ("From " separator line, ">From " quoting, blank line).
//
// Plain stand-in for Aspose.Email's PST storage (no package that can be had writes PST): the "PST" is
// ONE file at the given path: a few lines of plain text that say so and describe the layout, then a
// zip archive (its offsets count from the start of the file, so zip readers open the file as it is):
// a directory entry "a/b/" per folder (by its path from the root folder), one entry
// "a/b/000001-read.eml" or "a/b/000001-unread.eml" per message (the number counts the messages of the
// store, the suffix is the MSGFLAG_READ flag), and last DisplayName.txt with the store's display name.
// Entries are written as they are added and the file is flushed, so its length grows during a run;
// the zip's directory is written by Dispose.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox
    }

    public class PersonalStorage : IDisposable
    {
        private const string Header =
            "MaildirMigrator PST stand-in: not an Outlook PST file. Aspose.Email (paid licence) is not\r\n" +
            "available and no package that can be had writes PST. After these lines the file is a zip\r\n" +
            "archive: a directory entry \"a/b/\" per folder (its path from the root folder); one entry\r\n" +
            "\"a/b/NNNNNN-read.eml\" or \"a/b/NNNNNN-unread.eml\" per message (RFC 822; the read flag is\r\n" +
            "in the name); DisplayName.txt, the store's display name, last.\r\n\r\n";

        private readonly FileStream file;
        private readonly ZipArchive zip;
        private bool disposed;
        private readonly Dictionary<StandardIpmFolder, FolderInfo> predefined = new Dictionary<StandardIpmFolder, FolderInfo>();
        private int messages;

        private PersonalStorage(string path)
        {
            file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            byte[] header = Encoding.ASCII.GetBytes(Header);
            file.Write(header, 0, header.Length);
            file.Flush();
            zip = new ZipArchive(file, ZipArchiveMode.Create, true);
            Store = new MessageStore();
            RootFolder = new FolderInfo(this, "");
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(path);
        }

        public MessageStore Store { get; }

        public FolderInfo RootFolder { get; }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            if (predefined.ContainsKey(folder))
                throw new InvalidOperationException("The predefined folder " + folder + " already exists.");
            predefined[folder] = RootFolder.AddSubFolder(name);
            return predefined[folder];
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
        {
            FolderInfo info;
            predefined.TryGetValue(folder, out info);
            return info;
        }

        // a second Dispose does nothing, as IDisposable has it
        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            Write("DisplayName.txt", Encoding.UTF8.GetBytes(Store.DisplayName ?? ""));
            zip.Dispose();
            file.Dispose();
        }

        internal string AddMessage(string folderPath, MapiMessage message)
        {
            messages++;
            string name = folderPath + messages.ToString("D6")
                + ((message.Flags & MapiMessageFlags.MSGFLAG_READ) != 0 ? "-read.eml" : "-unread.eml");
            var content = new MemoryStream();
            message.Mail.Mime.WriteTo(content);
            Write(name, content.ToArray());
            return name;
        }

        internal void Write(string name, byte[] content)
        {
            using (Stream entry = zip.CreateEntry(name).Open())
                entry.Write(content, 0, content.Length);
            file.Flush();
        }
    }

    public class MessageStore
    {
        internal string DisplayName;

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly string path;
        private readonly List<KeyValuePair<string, FolderInfo>> subFolders = new List<KeyValuePair<string, FolderInfo>>();

        internal FolderInfo(PersonalStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        public FolderInfo GetSubFolder(string name)
        {
            return subFolders.FirstOrDefault(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        public FolderInfo AddSubFolder(string name)
        {
            var folder = new FolderInfo(storage, path + name + "/");
            subFolders.Add(new KeyValuePair<string, FolderInfo>(name, folder));
            storage.Write(path + name + "/", new byte[0]);
            return folder;
        }

        public string AddMessage(MapiMessage message)
        {
            return storage.AddMessage(path, message);
        }
    }
}

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageWriter : IDisposable
    {
        private readonly Stream file;
        private readonly bool leaveOpen;

        public MboxrdStorageWriter(string path, bool leaveOpen)
        {
            file = new FileStream(path, FileMode.Create, FileAccess.Write);
        }

        // writes where the stream stands (e.g. at the end of an mbox opened with FileMode.Append)
        public MboxrdStorageWriter(Stream stream, bool leaveOpen)
        {
            file = stream;
            this.leaveOpen = leaveOpen;
        }

        // Writes "From <sender> <asctime date>", the message with Unix line ends and every line that
        // matches ^>*From  quoted with one more '>', and a blank line; returns the message's offset.
        public string WriteMessage(MailMessage message)
        {
            long offset = file.Position;
            MimeMessage mime = message.Mime;
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            DateTime date = mime.Date == DateTimeOffset.MinValue ? DateTime.UtcNow : mime.Date.UtcDateTime;
            string separator = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "From {0} {1:ddd MMM} {2,2} {1:HH:mm:ss yyyy}\n",
                from == null || string.IsNullOrEmpty(from.Address) ? "MAILER-DAEMON" : from.Address, date, date.Day);
            WriteBytes(Encoding.ASCII.GetBytes(separator));

            var content = new MemoryStream();
            mime.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, content);
            byte[] bytes = content.ToArray();
            int start = 0;
            while (start < bytes.Length)
            {
                int end = Array.IndexOf(bytes, (byte)'\n', start);
                end = end == -1 ? bytes.Length : end + 1;
                int i = start;
                while (i < end && bytes[i] == '>')
                    i++;
                if (end - i >= 5 && bytes[i] == 'F' && bytes[i + 1] == 'r' && bytes[i + 2] == 'o' && bytes[i + 3] == 'm' && bytes[i + 4] == ' ')
                    file.WriteByte((byte)'>');
                file.Write(bytes, start, end - start);
                start = end;
            }
            if (bytes.Length > 0 && bytes[bytes.Length - 1] != '\n')
                file.WriteByte((byte)'\n');
            file.WriteByte((byte)'\n');
            file.Flush();
            return offset.ToString();
        }

        private void WriteBytes(byte[] bytes)
        {
            file.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            if (!leaveOpen)
                file.Dispose();
        }
    }
}
