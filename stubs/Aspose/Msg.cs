// Stand-in for Aspose.Email's MSG support (Aspose.Email needs a paid licence): writes an Outlook .msg
// through MsgKit (sender, recipients, subject, text and HTML bodies, attachments, sent date and the
// original headers) and reads one back into a MimeKit message from its MAPI properties with OpenMcdf
// (the compound-file library MsgKit writes with), so MailMessage.Load opens a .msg like an .eml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using OpenMcdf;

namespace Aspose.Email
{
    internal static class MsgFile
    {
        private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        internal static bool IsMsg(string fileName)
        {
            var head = new byte[8];
            using (var stream = File.OpenRead(fileName))
            {
                return stream.Read(head, 0, 8) == 8 && head.SequenceEqual(Signature);
            }
        }

        internal static void Write(MailMessage message, string fileName, bool preserveDates)
        {
            MimeMessage mime = message.Mime;
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            var sender = new MsgKit.Sender(from?.Address ?? "", from?.Name ?? "", MsgKit.Enums.AddressType.Smtp,
                MsgKit.Enums.MessageFormat.TextAndHtml, false, true);
            using (var email = new MsgKit.Email(sender, mime.Subject ?? "", false, false, false))
            {
                foreach (MailboxAddress to in mime.To.Mailboxes)
                    email.Recipients.AddTo(to.Address, to.Name ?? "", MsgKit.Enums.AddressType.Smtp,
                        MsgKit.Enums.MapiObjectType.MAPI_MAILUSER, MsgKit.Enums.RecipientRowDisplayType.MessagingUser);
                foreach (MailboxAddress cc in mime.Cc.Mailboxes)
                    email.Recipients.AddCc(cc.Address, cc.Name ?? "", MsgKit.Enums.AddressType.Smtp,
                        MsgKit.Enums.MapiObjectType.MAPI_MAILUSER, MsgKit.Enums.RecipientRowDisplayType.MessagingUser);
                foreach (MailboxAddress bcc in mime.Bcc.Mailboxes)
                    email.Recipients.AddBcc(bcc.Address, bcc.Name ?? "", MsgKit.Enums.AddressType.Smtp,
                        MsgKit.Enums.MapiObjectType.MAPI_MAILUSER, MsgKit.Enums.RecipientRowDisplayType.MessagingUser);
                email.BodyText = mime.TextBody ?? MailMessage.HtmlToText(mime.HtmlBody) ?? "";
                if (mime.HtmlBody != null)
                    email.BodyHtml = mime.HtmlBody;
                if (mime.Date != DateTimeOffset.MinValue)
                {
                    email.SentOn = mime.Date.UtcDateTime;
                    if (preserveDates)
                        email.ReceivedOn = mime.Date.UtcDateTime;
                }
                if (mime.MessageId != null)
                    email.InternetMessageId = "<" + mime.MessageId + ">";
                email.TransportMessageHeadersText = TransportHeaders(mime);
                foreach (ExtraPart part in MailMessage.Parts(message))
                {
                    var content = new MemoryStream();
                    if (part.Entity is MimePart mimePart)
                        mimePart.Content.DecodeTo(content);
                    else
                        ((MimeKit.MessagePart)part.Entity).Message.WriteTo(content);
                    content.Position = 0;
                    email.Attachments.Add(content, MailMessage.NameOf(part.Entity) ?? "attachment", -1, part.Linked,
                        part.Linked ? part.Entity.ContentId : null);
                }
                email.Save(fileName);
            }
        }

        // The message's own headers, without the Content-* ones of its MIME structure.
        private static string TransportHeaders(MimeMessage mime)
        {
            var text = new StringBuilder();
            foreach (Header header in mime.Headers)
            {
                if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    text.Append(header.Field).Append(':').Append(Encoding.UTF8.GetString(header.RawValue).TrimEnd('\r', '\n')).Append("\r\n");
            }
            return text.ToString();
        }

        internal static MimeMessage Read(string fileName)
        {
            using (RootStorage root = RootStorage.OpenRead(fileName, StorageModeFlags.None))
            {
                var mime = new MimeMessage();
                mime.Headers.Clear();
                string headers = String(root, 0x007D);
                if (headers != null)
                {
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(headers + "\r\n")))
                    {
                        foreach (Header header in HeaderList.Load(stream))
                            mime.Headers.Add(header);
                    }
                }
                else
                {
                    string senderAddress = String(root, 0x5D01) ?? String(root, 0x0C1F) ?? String(root, 0x0065);
                    if (senderAddress != null)
                        mime.From.Add(new MailboxAddress(String(root, 0x0C1A) ?? String(root, 0x0042), senderAddress));
                    foreach (EntryInfo entry in root.EnumerateEntries().Where(e => e.Name.StartsWith("__recip_version1.0_")))
                    {
                        OpenMcdf.Storage recipient = root.OpenStorage(entry.Name);
                        var address = new MailboxAddress(String(recipient, 0x3001), String(recipient, 0x39FE) ?? String(recipient, 0x3003) ?? "");
                        object type;
                        Properties(recipient, 8).TryGetValue(0x0C15, out type);
                        var list = type is int t && t == 2 ? mime.Cc : type is int u && u == 3 ? mime.Bcc : mime.To;
                        list.Add(address);
                    }
                    mime.Subject = String(root, 0x0037) ?? "";
                    object sent;
                    Dictionary<int, object> properties = Properties(root, 32);
                    if (properties.TryGetValue(0x0039, out sent) || properties.TryGetValue(0x0E06, out sent))
                        mime.Date = new DateTimeOffset((DateTime)sent);
                }

                var builder = new BodyBuilder { TextBody = String(root, 0x1000) };
                byte[] html = Binary(root, 0x1013);
                builder.HtmlBody = html != null ? Encoding.UTF8.GetString(html).TrimEnd('\0') : String(root, 0x1013);
                foreach (EntryInfo entry in root.EnumerateEntries().Where(e => e.Name.StartsWith("__attach_version1.0_")))
                {
                    OpenMcdf.Storage attachment = root.OpenStorage(entry.Name);
                    byte[] data = Binary(attachment, 0x3701);
                    if (data == null)
                        continue;
                    string name = String(attachment, 0x3707) ?? String(attachment, 0x3704) ?? String(attachment, 0x3001) ?? "attachment";
                    string mimeTag = String(attachment, 0x370E);
                    string contentId = String(attachment, 0x3712);
                    bool linked = contentId != null && builder.HtmlBody != null && builder.HtmlBody.Contains("cid:" + contentId);
                    MimeEntity part = mimeTag != null
                        ? (linked ? builder.LinkedResources : builder.Attachments).Add(name, data, MimeKit.ContentType.Parse(mimeTag))
                        : (linked ? builder.LinkedResources : builder.Attachments).Add(name, data);
                    if (linked)
                        part.ContentId = contentId;
                }
                mime.Body = builder.ToMessageBody();
                return mime;
            }
        }

        private static string String(OpenMcdf.Storage storage, int id)
        {
            byte[] data = Binary(storage, id, "001F");
            return data == null ? null : Encoding.Unicode.GetString(data).TrimEnd('\0');
        }

        private static byte[] Binary(OpenMcdf.Storage storage, int id, string type = "0102")
        {
            CfbStream stream;
            if (!storage.TryOpenStream("__substg1.0_" + id.ToString("X4") + type, out stream))
                return null;
            using (stream)
            {
                var data = new MemoryStream();
                stream.CopyTo(data);
                return data.ToArray();
            }
        }

        // The fixed-size properties (PT_LONG as int, PT_SYSTIME as DateTime) of the object's property stream,
        // whose header is 32 bytes for the message and 8 for a recipient or attachment.
        private static Dictionary<int, object> Properties(OpenMcdf.Storage storage, int headerSize)
        {
            var properties = new Dictionary<int, object>();
            byte[] data = new byte[0];
            CfbStream stream;
            if (storage.TryOpenStream("__properties_version1.0", out stream))
            {
                using (stream)
                {
                    var copy = new MemoryStream();
                    stream.CopyTo(copy);
                    data = copy.ToArray();
                }
            }
            for (int offset = headerSize; offset + 16 <= data.Length; offset += 16)
            {
                int type = BitConverter.ToUInt16(data, offset);
                int id = BitConverter.ToUInt16(data, offset + 2);
                if (type == 0x0003)
                    properties[id] = BitConverter.ToInt32(data, offset + 8);
                else if (type == 0x0040)
                    properties[id] = DateTime.FromFileTimeUtc(BitConverter.ToInt64(data, offset + 8));
            }
            return properties;
        }
    }
}
