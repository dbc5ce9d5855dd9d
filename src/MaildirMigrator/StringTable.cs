using System.Collections.Generic;

namespace MaildirMigrator
{
    /// <summary>
    /// The program's string table. An id is the string's offset in the table: the next id is id + 2 x length + 1.
    /// </summary>
    internal static class StringTable
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 0x001200, "MaildirMigrator migration report" },
            { 0x00A2EE, "{8B3C3F4E-52D1-4C57-9E0A-6F1D2B7A9C41}" },
            { 0x00A34D, @"{\rtf1\ansi\deff0{\fonttbl{\f0 Microsoft Sans Serif;}}\f0\fs18 {\b MaildirMigrator}\par Moves the mail of Maildir and EML folders to PST, MSG, EML, HTML, MBOX, PDF, DOC, Lotus Notes, IMAP and Exchange.\par}" },
        };

        public static string Get(int id)
        {
            return strings[id];
        }
    }
}
