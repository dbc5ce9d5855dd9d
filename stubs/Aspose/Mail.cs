// Stand-in for Aspose.Email's MailMessage and its save options (Aspose.Email needs a paid licence):
// a MailMessage is a MimeKit MimeMessage; Load reads .eml (MimeKit) and .msg (MsgFile), Save writes
// EML and MHTML with MimeKit, HTML as the message's HTML body (or its text body as HTML), and MSG
// through MsgKit (MsgFile). Only the members the MaildirMigrator code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal MimeMessage Mime;

        internal MailMessage(MimeMessage mime)
        {
            Mime = mime;
        }

        public static MailMessage Load(string fileName)
        {
            if (MsgFile.IsMsg(fileName))
                return new MailMessage(MsgFile.Read(fileName));
            return new MailMessage(MimeMessage.Load(fileName));
        }

        public string Subject
        {
            get { return Mime.Subject ?? ""; }
        }

        /// <summary>
        /// Only stored: nothing in this stub reads it, while Aspose applies it to the subject when
        /// the message is written out.
        /// </summary>
        public Encoding SubjectEncoding { get; set; }

        public Encoding BodyEncoding { get; set; }

        public MailAddress From
        {
            get { return new MailAddress(Mime.From.Mailboxes.FirstOrDefault()); }
        }

        public MailAddressCollection To
        {
            get { return new MailAddressCollection(Mime.To); }
        }

        public MailAddressCollection CC
        {
            get { return new MailAddressCollection(Mime.Cc); }
        }

        public MailAddressCollection Bcc
        {
            get { return new MailAddressCollection(Mime.Bcc); }
        }

        public DateTime Date
        {
            get { return Mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : Mime.Date.LocalDateTime; }
        }

        public string HtmlBody
        {
            get { return Mime.HtmlBody; }
            set { SetHtmlBody(value); }
        }

        public AttachmentCollection Attachments
        {
            get { return new AttachmentCollection(Parts(this).Where(p => !p.Linked).ToList()); }
        }

        public LinkedResourceCollection LinkedResources
        {
            get { return new LinkedResourceCollection(Parts(this).Where(p => p.Linked).ToList()); }
        }

        public void Save(string fileName, SaveOptions options)
        {
            if (options.Format == SaveFormat.Eml)
                Mime.WriteTo(fileName);
            else if (options.Format == SaveFormat.Html)
                File.WriteAllText(fileName, HtmlOrText(), new UTF8Encoding(false));
            else if (options.Format == SaveFormat.Mhtml)
                ToMhtml().WriteTo(fileName);
            else
                MsgFile.Write(this, fileName, options is MsgSaveOptions msg && msg.PreserveOriginalDates);
        }

        // The message's plain text: its text body, else its HTML body without the markup.
        internal string Text
        {
            get { return Mime.TextBody ?? HtmlToText(Mime.HtmlBody) ?? ""; }
        }

        internal string HtmlOrText()
        {
            if (Mime.HtmlBody != null)
                return Mime.HtmlBody;
            return "<html><body><pre>" + System.Net.WebUtility.HtmlEncode(Mime.TextBody ?? "") + "</pre></body></html>";
        }

        internal static string HtmlToText(string html)
        {
            if (html == null)
                return null;
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(br|p|div|tr|li|h\d)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return System.Net.WebUtility.HtmlDecode(text).Trim();
        }

        // MHTML: the headers, then multipart/related with the HTML as its root and the inline parts.
        private MimeMessage ToMhtml()
        {
            var mhtml = new MimeMessage();
            mhtml.Headers.Clear();
            foreach (Header header in Mime.Headers)
            {
                if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    mhtml.Headers.Add(header.Clone());
            }
            var related = new MultipartRelated();
            related.Add(new TextPart("html") { Text = HtmlOrText() });
            foreach (ExtraPart part in Parts(this).Where(p => p.Linked))
                related.Add(part.Entity);
            mhtml.Body = related;
            return mhtml;
        }

        private void SetHtmlBody(string html)
        {
            var builder = new BodyBuilder { TextBody = Mime.TextBody, HtmlBody = html };
            foreach (ExtraPart part in Parts(this))
            {
                if (part.Linked)
                    builder.LinkedResources.Add(part.Entity);
                else
                    builder.Attachments.Add(part.Entity);
            }
            Mime.Body = builder.ToMessageBody();
        }

        // The parts that are not the text or HTML body: attachments, and the inline parts of a
        // multipart/related (linked resources), each with the multipart that holds it.
        internal static List<ExtraPart> Parts(MailMessage message)
        {
            var parts = new List<ExtraPart>();
            AddParts(message.Mime.Body, null, parts);
            return parts;
        }

        private static void AddParts(MimeEntity entity, Multipart parent, List<ExtraPart> parts)
        {
            if (entity is Multipart multipart)
            {
                foreach (MimeEntity child in multipart)
                    AddParts(child, multipart, parts);
                return;
            }
            var related = parent as MultipartRelated;
            bool isBody = entity is TextPart text && !entity.IsAttachment && (text.IsPlain || text.IsHtml)
                && (related == null || related.Root == entity);
            if (entity != null && !isBody)
                parts.Add(new ExtraPart(entity, parent, related != null && !entity.IsAttachment));
        }

        internal static string NameOf(MimeEntity entity)
        {
            if (entity is MimePart part && part.FileName != null)
                return part.FileName;
            if (entity is MimeKit.MessagePart attached)
                return (attached.Message?.Subject ?? "message") + ".eml";
            return entity.ContentType.Name;
        }

        internal static void SaveEntity(MimeEntity entity, string fileName)
        {
            using (var stream = File.Create(fileName))
            {
                if (entity is MimePart part)
                    part.Content.DecodeTo(stream);
                else
                    ((MimeKit.MessagePart)entity).Message.WriteTo(stream);
            }
        }
    }

    // One non-body part of a message and the multipart that holds it.
    internal class ExtraPart
    {
        internal readonly MimeEntity Entity;
        internal readonly Multipart Parent;
        internal readonly bool Linked;

        internal ExtraPart(MimeEntity entity, Multipart parent, bool linked)
        {
            Entity = entity;
            Parent = parent;
            Linked = linked;
        }

        internal void Remove()
        {
            if (Parent != null)
                Parent.Remove(Entity);
        }
    }

    public class MailAddress
    {
        private readonly MailboxAddress address;

        internal MailAddress(MailboxAddress address)
        {
            this.address = address;
        }

        public override string ToString()
        {
            return address == null ? "" : address.Address;
        }
    }

    public class MailAddressCollection
    {
        private readonly List<MailboxAddress> addresses;

        internal MailAddressCollection(InternetAddressList list)
        {
            addresses = list.Mailboxes.ToList();
        }

        public int Count
        {
            get { return addresses.Count; }
        }

        public override string ToString()
        {
            return string.Join(", ", addresses.Select(a => a.Address));
        }
    }

    public class Attachment
    {
        private readonly MimeEntity entity;

        internal Attachment(MimeEntity entity)
        {
            this.entity = entity;
        }

        public string Name
        {
            get { return MailMessage.NameOf(entity); }
        }

        public void Save(string fileName)
        {
            MailMessage.SaveEntity(entity, fileName);
        }
    }

    public class AttachmentCollection : IEnumerable<Attachment>
    {
        private readonly List<ExtraPart> parts;

        internal AttachmentCollection(List<ExtraPart> parts)
        {
            this.parts = parts;
        }

        public void Clear()
        {
            // A part with no parent multipart, such as a single attachment that is the whole
            // message body, stays in the message in this stub. Aspose's Clear removes every
            // attachment.
            foreach (ExtraPart part in parts)
                part.Remove();
            parts.Clear();
        }

        public IEnumerator<Attachment> GetEnumerator()
        {
            return parts.Select(p => new Attachment(p.Entity)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class LinkedResource
    {
        private readonly MimeEntity entity;

        internal LinkedResource(MimeEntity entity)
        {
            this.entity = entity;
        }

        public Mime.ContentType ContentType
        {
            get { return new Mime.ContentType(MailMessage.NameOf(entity)); }
        }

        public void Save(string fileName)
        {
            MailMessage.SaveEntity(entity, fileName);
        }
    }

    public class LinkedResourceCollection : IEnumerable<LinkedResource>
    {
        private readonly List<ExtraPart> parts;

        internal LinkedResourceCollection(List<ExtraPart> parts)
        {
            this.parts = parts;
        }

        public IEnumerator<LinkedResource> GetEnumerator()
        {
            return parts.Select(p => new LinkedResource(p.Entity)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal enum SaveFormat
    {
        Eml,
        Html,
        Mhtml,
        Msg
    }

    public class SaveOptions
    {
        internal readonly SaveFormat Format;

        internal SaveOptions(SaveFormat format)
        {
            Format = format;
        }

        public static SaveOptions DefaultEml
        {
            get { return new SaveOptions(SaveFormat.Eml); }
        }

        public static SaveOptions DefaultHtml
        {
            get { return new SaveOptions(SaveFormat.Html); }
        }

        public static SaveOptions DefaultMhtml
        {
            get { return new SaveOptions(SaveFormat.Mhtml); }
        }

        public static SaveOptions DefaultMsgUnicode
        {
            get { return new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode); }
        }
    }

    public enum MailMessageSaveType
    {
        OutlookMessageFormatUnicode
    }

    public class MsgSaveOptions : SaveOptions
    {
        public MsgSaveOptions(MailMessageSaveType saveType)
            : base(SaveFormat.Msg)
        {
        }

        public bool PreserveOriginalDates { get; set; }
    }
}

namespace Aspose.Email.Mime
{
    public class ContentType
    {
        internal ContentType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
