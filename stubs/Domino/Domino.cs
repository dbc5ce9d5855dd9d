// Plain stand-in for the Lotus Notes client's Domino COM API (a host program, not rebuilt here):
// each database is a folder on disk, named by the .nsf path it is created at. In that folder:
//   database.txt          "Template: <template file>" and "Inherit: <bool>" (CreateFromTemplate)
//   acl.txt               one "<name>\t<ACLLEVEL>" line per GrantAccess
//   <unid>.txt            one file per saved document: "Item: value" lines in the order set
//                         (DateTime values as yyyy-MM-ddTHH:mm:ss), the rich text item as
//                         "<item>: <file>; <file>", the MIME item last as "<item>: <content type>",
//                         a blank line, then the MIME body (UTF-8)
//   <unid>.files\         the embedded files of that document
// PutInFolder moves <unid>.txt and <unid>.files into the subfolder named by the Notes folder path
// (its levels separated by \), so the folder a document is in is its file's directory below the
// database folder; a document never put in a folder stays at the top.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Domino
{
    public enum EOL_TYPE { EOL_NONE }

    public enum MIME_ENCODING { ENC_IDENTITY_8BIT }

    public enum EMBED_TYPE { EMBED_ATTACHMENT }

    public enum ACLLEVEL { ACLLEVEL_READER }

    public interface NotesSession
    {
        string NotesVersion { get; }
        void Initialize(string password);
        NotesDatabase GetDatabase(string server, string dbfile, bool createOnFail);
        NotesStream CreateStream();
    }

    public class NotesSessionClass : NotesSession
    {
        public string NotesVersion
        {
            get { return "Release 8.5.3"; }
        }

        public void Initialize(string password)
        {
        }

        // The stand-in's client has every template: the database object just names it.
        public NotesDatabase GetDatabase(string server, string dbfile, bool createOnFail)
        {
            return new NotesDatabase(dbfile);
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesDatabase
    {
        private readonly string path;

        internal NotesDatabase(string path)
        {
            this.path = path;
        }

        public NotesDatabase CreateFromTemplate(string server, string dbfile, bool inherit)
        {
            Directory.CreateDirectory(dbfile);
            File.WriteAllText(Path.Combine(dbfile, "database.txt"), "Template: " + path + "\r\nInherit: " + inherit + "\r\n");
            return new NotesDatabase(dbfile);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            File.AppendAllText(Path.Combine(path, "acl.txt"), name + "\t" + level + "\r\n");
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(path);
        }
    }

    public class NotesDocument
    {
        private readonly string unid = Guid.NewGuid().ToString("N").ToUpperInvariant();
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
        private readonly List<NotesRichTextItem> richTextItems = new List<NotesRichTextItem>();
        private NotesMIMEEntity mimeEntity;
        private string directory;

        internal NotesDocument(string databasePath)
        {
            directory = databasePath;
        }

        public NotesItem ReplaceItemValue(string itemName, object value)
        {
            items.RemoveAll(i => i.Key == itemName);
            items.Add(new KeyValuePair<string, object>(itemName, value));
            return new NotesItem();
        }

        public NotesMIMEEntity CreateMIMEEntity(string itemName)
        {
            mimeEntity = new NotesMIMEEntity(itemName);
            return mimeEntity;
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            NotesRichTextItem item = new NotesRichTextItem(name);
            richTextItems.Add(item);
            return item;
        }

        public bool Save(bool force, bool createResponse, bool markRead)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> item in items)
            {
                string value = item.Value is DateTime
                    ? ((DateTime)item.Value).ToString("s", CultureInfo.InvariantCulture)
                    : Convert.ToString(item.Value, CultureInfo.InvariantCulture);
                text.Append(item.Key + ": " + value + "\r\n");
            }
            string filesDirectory = Path.Combine(directory, unid + ".files");
            foreach (NotesRichTextItem item in richTextItems)
            {
                List<string> names = new List<string>();
                foreach (KeyValuePair<string, byte[]> file in item.Files)
                {
                    Directory.CreateDirectory(filesDirectory);
                    File.WriteAllBytes(Path.Combine(filesDirectory, file.Key), file.Value);
                    names.Add(file.Key);
                }
                text.Append(item.Name + ": " + string.Join("; ", names) + "\r\n");
            }
            if (mimeEntity != null)
            {
                text.Append(mimeEntity.Name + ": " + mimeEntity.ContentType + "\r\n\r\n" + mimeEntity.Content);
            }
            File.WriteAllText(Path.Combine(directory, unid + ".txt"), text.ToString());
            return true;
        }

        public void PutInFolder(string folderName, bool createOnFail)
        {
            if (folderName.Length == 0)
            {
                return;
            }
            string folder = directory;
            foreach (string level in folderName.Split('\\'))
            {
                folder = Path.Combine(folder, level);
            }
            Directory.CreateDirectory(folder);
            File.Move(Path.Combine(directory, unid + ".txt"), Path.Combine(folder, unid + ".txt"));
            if (Directory.Exists(Path.Combine(directory, unid + ".files")))
            {
                Directory.Move(Path.Combine(directory, unid + ".files"), Path.Combine(folder, unid + ".files"));
            }
            directory = folder;
        }
    }

    public class NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();

        internal NotesStream()
        {
        }

        public int WriteText(string text, EOL_TYPE eolType)
        {
            Text.Append(text);
            return Encoding.UTF8.GetByteCount(text);
        }
    }

    public class NotesMIMEEntity
    {
        internal readonly string Name;
        internal string ContentType;
        internal string Content;

        internal NotesMIMEEntity(string name)
        {
            Name = name;
        }

        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            ContentType = contentType;
            Content = stream.Text.ToString();
        }
    }

    public class NotesRichTextItem
    {
        internal readonly string Name;
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

        internal NotesRichTextItem(string name)
        {
            Name = name;
        }

        // The file is read now, as Notes embeds it now; Save writes it beside the document.
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            string fileName = source.Substring(source.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            Files.Add(new KeyValuePair<string, byte[]>(fileName, File.ReadAllBytes(source)));
            return new NotesEmbeddedObject();
        }
    }

    public class NotesItem
    {
        internal NotesItem()
        {
        }
    }

    public class NotesEmbeddedObject
    {
        internal NotesEmbeddedObject()
        {
        }
    }
}
