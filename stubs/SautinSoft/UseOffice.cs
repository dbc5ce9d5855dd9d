// Plain stand-in for SautinSoft.UseOffice, which drives MS Word/Excel (host programs, not here):
// ConvertFile writes the converted document in the plainest form its target opens: the HTML
// itself for .doc (Word opens an HTML file saved as .doc), RTF holding the document's text lines,
// or a minimal OpenXML workbook holding them in column A (inline strings). No licence key is
// made; Serial is only stored.
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection
        {
            HTML_to_DOC = 19,
            HTML_to_RTF = 21,
            HTML_to_XLSX = 24
        }

        public string Serial { get; set; }

        public int InitWord()
        {
            // Gives 0, the library's success code, without starting Word, so a caller's check of
            // the result always passes.
            return 0;
        }

        /// <summary>
        /// Empty here: the library closes the Word instance it started, and this stub starts none.
        /// </summary>
        public void CloseWord()
        {
        }

        public int ConvertFile(string inputFile, string outputFile, eDirection direction)
        {
            if (direction == eDirection.HTML_to_DOC)
            {
                File.Copy(inputFile, outputFile, true);
            }
            else if (direction == eDirection.HTML_to_RTF)
            {
                StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Calibri;}}\f0\fs22" + "\r\n");
                foreach (string line in TextLines(inputFile))
                {
                    foreach (char c in line)
                    {
                        rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? @"\u" + (short)c + "?" : c.ToString());
                    }
                    rtf.Append("\\par\r\n");
                }
                File.WriteAllText(outputFile, rtf.Append("}").ToString(), Encoding.ASCII);
            }
            else
            {
                const string rels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                string[] lines = TextLines(inputFile);
                using (ZipArchive zip = new ZipArchive(File.Create(outputFile), ZipArchiveMode.Create))
                {
                    void Add(string name, string xml)
                    {
                        using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        {
                            writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n" + xml);
                        }
                    }
                    Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                        + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                        + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                        + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                        + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                    Add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                        + "<Relationship Id=\"rId1\" Type=\"" + rels + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                    Add("xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rels + "\">"
                        + "<sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                    Add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                        + "<Relationship Id=\"rId1\" Type=\"" + rels + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                    Add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + main + "\"><sheetData>"
                        + string.Concat(lines.Select((line, i) => "<row r=\"" + (i + 1) + "\"><c r=\"A" + (i + 1)
                            + "\" t=\"inlineStr\"><is><t xml:space=\"preserve\">" + SecurityElement.Escape(line) + "</t></is></c></row>"))
                        + "</sheetData></worksheet>");
                }
            }
            // Always 0 here, whereas the library reports a failed conversion as a nonzero code; a
            // missing input or unwritable output instead surfaces as an exception from the file
            // calls above.
            return 0;
        }

        // The text of an HTML file, one entry per non-empty line as a browser would break it.
        private static string[] TextLines(string htmlFile)
        {
            string text = Regex.Replace(File.ReadAllText(htmlFile), @"<(script|style|head)\b.*?</\1\s*>", "",
                RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\b[^>]*>|</(p|div|tr|li|h[1-6]|table)\s*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", " "));
            return text.Split('\n').Select(line => Regex.Replace(line, " +", " ").Trim()).Where(line => line.Length > 0).ToArray();
        }
    }
}
