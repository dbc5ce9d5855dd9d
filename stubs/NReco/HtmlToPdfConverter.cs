// Plain stand-in for NReco.PdfGenerator (which runs its bundled wkhtmltopdf.exe): runs Debian's
// wkhtmltopdf with QT_QPA_PLATFORM=offscreen on the HTML file and the PDF file, waits for it and
// throws when it fails. Paths the code builds with \ are handed to it with the system's separator.
using System;
using System.Diagnostics;
using System.IO;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public void GeneratePdfFromFile(string htmlFilePath, string coverHtml, string outputPdfFilePath)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("wkhtmltopdf",
                "--encoding utf-8 \"" + htmlFilePath.Replace('\\', Path.DirectorySeparatorChar) + "\" \""
                + outputPdfFilePath.Replace('\\', Path.DirectorySeparatorChar) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["QT_QPA_PLATFORM"] = "offscreen";
            using (Process process = Process.Start(startInfo))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("wkhtmltopdf exited with code " + process.ExitCode + ": " + errors);
                }
            }
        }
    }
}
