// Plain stand-in for Aspose.Email's MailPrinter (Aspose.Email needs a paid licence, and its XPS output
// is a renderer): Print writes the message's printable header (Date, From, To, Cc, Subject) and its
// text (the HTML body without markup, else the text body) as UTF-8 text to the given file.
using System;
using System.IO;
using System.Text;

namespace Aspose.Email.Printing
{
    [Flags]
    public enum MessageFormattingFlags
    {
        None = 0
    }

    public enum PrintFormat
    {
        Xps
    }

    public class MailPrinter
    {
        public MessageFormattingFlags FormattingFlags { get; set; }

        public void Print(MailMessage message, string fileName, PrintFormat format)
        {
            var text = new StringBuilder();
            text.Append("Date: ").Append(message.Date).Append("\r\n");
            text.Append("From: ").Append(message.From).Append("\r\n");
            text.Append("To: ").Append(message.To).Append("\r\n");
            if (message.CC.Count > 0)
                text.Append("Cc: ").Append(message.CC).Append("\r\n");
            text.Append("Subject: ").Append(message.Subject).Append("\r\n\r\n");
            text.Append((MailMessage.HtmlToText(message.Mime.HtmlBody) ?? message.Mime.TextBody ?? "").Replace("\n", "\r\n").Replace("\r\r\n", "\r\n"));
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }
    }
}
