// Stand-in for Aspose.Email's MapiMessage (Aspose.Email needs a paid licence): a MAPI view over a
// MailMessage (a MimeKit message) with the message flags kept beside it; its attachments are the
// message's attachments and inline parts, as in an Outlook message. Only the members the code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email.Mapi
{
    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 1
    }

    public class MapiConversionOptions
    {
        private MapiConversionOptions()
        {
        }

        public static MapiConversionOptions UnicodeFormat
        {
            get { return new MapiConversionOptions(); }
        }
    }

    public class MailConversionOptions
    {
        public bool ConvertAsTnef { get; set; }
    }

    public class MapiMessage
    {
        internal readonly MailMessage Mail;

        private MapiMessage(MailMessage mail)
        {
            Mail = mail;
            Flags = MapiMessageFlags.MSGFLAG_READ;
        }

        /// <summary>
        /// The options argument is ignored in this stub, whereas Aspose.Email uses it to choose
        /// Unicode or ANSI string properties.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage mail, MapiConversionOptions options)
        {
            return new MapiMessage(mail);
        }

        public MapiMessageFlags Flags { get; private set; }

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Flags = flags;
        }

        public string MessageClass
        {
            get { return "IPM.Note"; }
        }

        public string Subject
        {
            get { return Mail.Subject; }
        }

        public string Body
        {
            get { return Mail.Text; }
        }

        public string BodyHtml
        {
            get { return Mail.Mime.HtmlBody ?? ""; }
        }

        public string DisplayTo
        {
            get { return Display(Mail.Mime.To); }
        }

        public string DisplayCc
        {
            get { return Display(Mail.Mime.Cc); }
        }

        public string DisplayBcc
        {
            get { return Display(Mail.Mime.Bcc); }
        }

        public string SenderEmailAddress
        {
            get { return Mail.From.ToString(); }
        }

        public DateTime DeliveryTime
        {
            get { return Mail.Date; }
        }

        public MapiAttachmentCollection Attachments
        {
            get { return new MapiAttachmentCollection(MailMessage.Parts(Mail)); }
        }

        /// <summary>
        /// The options are ignored in this stub: the result is always a plain MIME copy, made by
        /// writing the message out and loading it again. Aspose.Email can instead produce a TNEF
        /// message when ConvertAsTnef is set.
        /// </summary>
        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            var copy = new MemoryStream();
            Mail.Mime.WriteTo(copy);
            copy.Position = 0;
            return new MailMessage(MimeMessage.Load(copy));
        }

        // Outlook's display form: the names (or addresses) separated by "; ".
        private static string Display(InternetAddressList list)
        {
            return string.Join("; ", list.Mailboxes.Select(a => string.IsNullOrEmpty(a.Name) ? a.Address : a.Name));
        }
    }

    public class MapiAttachment
    {
        private readonly MimeEntity entity;

        internal MapiAttachment(MimeEntity entity)
        {
            this.entity = entity;
        }

        public string LongFileName
        {
            get { return MailMessage.NameOf(entity); }
        }

        public string DisplayName
        {
            get { return MailMessage.NameOf(entity); }
        }

        public string FileName
        {
            get { return MailMessage.NameOf(entity); }
        }

        public void Save(string fileName)
        {
            MailMessage.SaveEntity(entity, fileName);
        }
    }

    public class MapiAttachmentCollection : IEnumerable<MapiAttachment>
    {
        private readonly List<ExtraPart> parts;

        internal MapiAttachmentCollection(List<ExtraPart> parts)
        {
            this.parts = parts;
        }

        public int Count
        {
            get { return parts.Count; }
        }

        public void Clear()
        {
            foreach (ExtraPart part in parts)
                part.Remove();
            parts.Clear();
        }

        public IEnumerator<MapiAttachment> GetEnumerator()
        {
            return parts.Select(p => new MapiAttachment(p.Entity)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
