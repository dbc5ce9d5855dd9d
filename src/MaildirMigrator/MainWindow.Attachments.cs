/*
 * Saves a MAPI message's attachments into a folder under strTempPath\Attach\ named by the caller's
 * path plus a cleaned-up subject, and copies single files into a folder under that same Attach
 * root. Per-item failures set blnMigrationError and are logged through WriteToLogFile, so one bad
 * attachment does not stop the rest. blAttachmentSaved records that GetAttachments wrote at least
 * one file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Вытаскиваем вложения из сообщения в указанную папку
        /// </summary>
        /// <param name="msg">Сообщение из которого доставем файлы</param>
        /// <param name="newpath">Путь до папки сохраняения</param>
        private void GetAttachments(Aspose.Email.Mapi.MapiMessage msg, string subj, string newpath)
        {
            try
            {
                string sName = "";
                try
                {
                    // Characters that Windows forbids in folder names, plus tab and newline,
                    // become "_" so the subject can be used as one subfolder name, e.g. "Re: a/b?"
                    // gives "Re_ a_b_".
                    if (subj.Length > 0)
                    {
                        subj = subj.Trim();
                        subj = subj.Replace(@":", @"_");
                        subj = subj.Replace(@"*", @"_");
                        subj = subj.Replace(@"?", @"_");
                        subj = subj.Replace(@">", @"_");
                        subj = subj.Replace(@"<", @"_");
                        subj = subj.Replace(@"|", @"_");
                        subj = subj.Replace(@"""", @"_");
                        subj = subj.Replace(@"\", @"_");
                        subj = subj.Replace(@"/", @"_");
                        subj = subj.Replace("\t", @"_");
                        subj = subj.Replace("\n", @"_");
                    }
                }
                catch
                {

                }

                string sFileName = "";
                foreach (Aspose.Email.Mapi.MapiAttachment attach in msg.Attachments)
                {
                    try
                    {
                        sName = "";
                        if (attach.LongFileName != null)
                            sName = attach.LongFileName;
                        else if (attach.DisplayName != null)
                            sName = attach.DisplayName;
                        else if (attach.FileName != null)
                            sName = attach.FileName;
                        string sPath = strTempPath + @"\Attach\" + newpath + @"\" + subj;

                        // If the subject folder cannot be created, for example because the cleaned
                        // subject is still not a usable name, the attachment goes to a "_no_name_"
                        // folder instead.
                        try
                        {
                            if (!System.IO.Directory.Exists(sPath))
                            {
                                System.IO.Directory.CreateDirectory(sPath);
                            }
                        }
                        catch
                        {
                            sPath = strTempPath + @"\Attach\" + newpath + @"\" + @"_no_name_\";

                            if (!System.IO.Directory.Exists(sPath))
                            {
                                System.IO.Directory.CreateDirectory(sPath);
                            }
                        }

                        // Strips any directory part from the attachment's stored name, e.g.
                        // "..\x.txt" becomes "x.txt", so only the bare file name is appended to
                        // sPath.
                        sName = System.IO.Path.GetFileName(sName);
                        if (sName.Length == 0)
                            sName = @"_no_name_";
                        sFileName = sPath + @"\" + sName;
                        // Skips any attachment whose full resolved path does not start with the
                        // target folder.
                        if (!IsInsideDirectory(sPath, sFileName))
                            continue;
                        // An existing file is never overwritten, so when two attachments share a
                        // name only the first one is saved.
                        if (!System.IO.File.Exists(sFileName))
                        {
                            attach.Save(sFileName);
                            blAttachmentSaved = true;
                        }
                    }
                    catch (Exception e)
                    {
                        blnMigrationError = true;
                        WriteToLogFile(subj + " " + sName + " " + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns true only when sFile resolves to a path under sDir, compared without regard to
        /// case.
        /// </summary>
        private static bool IsInsideDirectory(string sDir, string sFile)
        {
            // The trailing separator stops sibling folders from matching by prefix, e.g. base
            // "C:\t\b\" does not match "C:\t\bc\x".
            string sBase = System.IO.Path.GetFullPath(sDir).TrimEnd('\\', System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string sFull = System.IO.Path.GetFullPath(sFile);
            return sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the file at sData into Attach\sFolder under its own name, overwriting any file
        /// already there.
        /// </summary>
        private void CopyFileToAttachDir(string sFolder, string sData)
        {
            try
            {
                string sDir = strTempPath + @"\Attach\" + sFolder;

                bool exists = System.IO.Directory.Exists(sDir);

                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(sDir);
                }

                if (System.IO.Directory.Exists(sDir))
                {
                    string sTemp = string.Empty;
                    // The name is the text after the last backslash, e.g. "C:\in\a.eml" gives
                    // "a.eml".
                    int i = sData.LastIndexOf('\\');
                    if (i != -1)
                    {
                        sTemp = sData.Substring(i + 1);
                    }

                    sDir = sDir + @"\" + sTemp;

                    System.IO.File.Copy(sData, sDir, true);
                }
            }
            catch (Exception e)
            {
                blnMigrationError = true;
                WriteToLogFile(sData + " " + e.Message);
            }
        }

        /// <summary>
        /// Set to true by GetAttachments after each saved file; nothing in this code resets it.
        /// </summary>
        private bool blAttachmentSaved = false;
    }
}
