/*
 * Three migration routines run over srcMboxFiles in order, paired by index with srcFoldersList.
 * For each file they rebuild its directory chain under txtDestination and hand the file to
 * ReadFolderStructure, passing a different numeric mode per routine (20, 12 or 4). One routine
 * first opens a Word session through SautinSoft UseOffice. Another creates, for every directory
 * level, an mbox file and a sibling "-substructure" folder, keeping a single Aspose
 * MboxrdStorageWriter open in the writer field. Shared fields such as blnStop, blnMigrationError,
 * strSourceDirectory and strCurrentFolderPath are read and written as the loop goes, and every
 * routine ends with StopProgress, message boxes, the log file and the destination folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Opens a Word session, runs the per-file loop with mode 20 for ReadFolderStructure,
        /// closes Word and then reports. Any exception that escapes the inner handlers ends in a
        /// plain MessageBox.
        /// </summary>
        private void MigrateWithWordConversion()
        {
            try
            {
                try
                {
                    // If constructing the converter throws, the empty catch leaves
                    // useOfficeConverter as it was and execution continues to InitWord.
                    this.useOfficeConverter = new SautinSoft.UseOffice();
                    this.useOfficeConverter.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch { }
                int num = 0;
                try
                {
                    // Only a return value of 4 aborts the run: the user sees the code,
                    // StopProgress is called and the method returns before the loop, so CloseWord
                    // is not reached on this path. Any other value, or an exception from InitWord,
                    // lets the migration go ahead with num at 0.
                    num = this.useOfficeConverter.InitWord();
                    if (num == 4)
                    {
                        string text = "UseONLINE_OFFICE# returned error code " + num.ToString() + ", unable to process MBOX file.";
                        MainWindow.TopMostMessageBox.Show(text, this.strMessageBoxCaption);
                        this.StopProgress();
                        return;
                    }
                }
                catch { }
                // length is the character count of the source root. Later it is used to cut that
                // root, plus its separator, off the front of each file path.
                int length = this.strSourceDirectory.Length;
                string text2 = string.Empty;
                // num2 is a reused index for string searches. num5 numbers the files within one
                // parent directory, and text2 holds the previous file's parent directory so that
                // num5 can tell when the directory changes.
                int num2 = 0;
                int num5 = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // blnStop is only checked here, so a stop request takes effect between
                        // files. The file already being handled is not interrupted, and the
                        // post-loop report then says the run was cancelled.
                        if (this.blnStop) break;
                        try
                        {
                            // With no folder selected, the root is derived again for each file
                            // from its own path. The search starts at index 3 to skip the drive
                            // prefix. For "D:\Mail\Inbox\a.mbox" the next backslash is at 7,
                            // giving "D:\Mail" (length 7). For "D:\a.mbox" none is found, so the
                            // root becomes "D:\" (length 3).
                            if (this.strSelectedSourceFolder.Length == 0)
                            {
                                int num3 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num3 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num3);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text3 = string.Empty;
                        // strCurrentFolderPath receives the file's parent directory, cut to its
                        // last 40 characters and prefixed with "...\" when longer. A 50-character
                        // path loses its first 10 characters and becomes 44 characters long. text3
                        // ends up as the file name without its last extension.
                        num2 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num2 != -1)
                        {
                            text3 = this.srcMboxFiles[i].ToString().Substring(num2 + 1);
                            this.strCurrentFolderPath = this.srcMboxFiles[i].ToString().Substring(0, num2);
                            string text4 = this.strCurrentFolderPath;
                            if (text4.Length > 40)
                            {
                                text4 = text4.Remove(0, text4.Length - 40);
                                text4 = "...\\" + text4;
                            }
                            this.strCurrentFolderPath = text4;
                            num2 = text3.LastIndexOf('.');
                            if (num2 != -1) text3 = text3.Substring(0, num2);
                        }
                        string text5 = string.Empty;
                        string text6 = string.Empty;
                        // The root's last segment becomes the top output folder: root "D:\Mail"
                        // gives "<destination>\Mail", which is created if missing. For a drive
                        // root such as "D:\" the segment after the backslash is empty, so the
                        // folder is the destination followed by a backslash. Creation errors are
                        // swallowed.
                        num2 = this.strSourceDirectory.LastIndexOf('\\');
                        if (num2 != -1)
                        {
                            text6 = this.strSourceDirectory.Substring(num2 + 1);
                            text5 = text6;
                            try
                            {
                                text5 = this.txtDestination.Text + '\\' + text5;
                                if (!System.IO.Directory.Exists(text5))
                                {
                                    Directory.CreateDirectory(text5);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text5 = this.txtDestination.Text;
                        }
                        // A drive root like "D:\" already ends with its separator, so length drops
                        // from 3 to 2. The Substring below then starts at index 3, right after
                        // "D:\", instead of skipping the first character of the next name.
                        if (length == 3) length = 2;
                        // Only paths longer than the root plus one separator have a relative part
                        // to mirror. A file lying exactly at the root adds no subfolders.
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            // text7 is the path relative to the root. For root "D:\Mail" (length
                            // 7) and "D:\Mail\Inbox\Sub\a.mbox", Substring(8) gives
                            // "Inbox\Sub\a.mbox".
                            string text7 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num2 = this.strSourceDirectory.LastIndexOf('\\');
                            if (num2 != -1)
                            {
                                // Each pass takes the segment before the first backslash, appends
                                // it to text5, creates that directory if missing, and removes the
                                // segment from text7. With "Inbox\Sub\a.mbox", text5 grows by
                                // "\Inbox" and then "\Sub". The loop stops when only "a.mbox" is
                                // left, because it has no backslash, so the file name never
                                // becomes a folder.
                                for (; ; )
                                {
                                    num2 = text7.IndexOf('\\');
                                    if (num2 == -1)
                                    {
                                        break;
                                    }
                                    string text8 = text7.Substring(0, num2);
                                    if (!Directory.Exists(text5 + '\\' + text8))
                                    {
                                        text5 = text5 + '\\' + text8;
                                        Directory.CreateDirectory(text5);
                                    }
                                    else text5 = text5 + '\\' + text8;
                                    text7 = text7.Remove(0, num2 + 1);
                                }
                            }
                        }
                        string text9 = string.Empty;
                        // num5 restarts at 1 whenever the parent directory differs from the
                        // previous file's, and otherwise counts up. The first file starts at 1
                        // because text2 is still empty. Files A\x, A\y, B\z get 1, 2 and 1. A path
                        // without any backslash uses the zero-based loop index instead.
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text9 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text9 != text2 && text2.Length > 0) num5 = 1;
                            else num5++;
                            text2 = text9;
                        }
                        else num5 = i;
                        // Each file is handed off with the mirrored output folder in text5 and its
                        // srcFoldersList entry at the same index. Because that list is indexed by
                        // i, a shorter srcFoldersList throws inside this try. Any per-file
                        // exception is logged with the file path, sets blnMigrationError, and the
                        // loop moves on to the next file.
                        this.ReadFolderStructure(num5, 20, null, text5, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.blnMigrationError = true; this.WriteToLogFile(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                // Word is closed after the loop, whether it ended normally or through blnStop.
                // Errors from CloseWord are ignored.
                try { this.useOfficeConverter.CloseWord(); } catch { }
                string text10;
                // The headline depends only on blnStop. A run in which some files failed still
                // reads "successful", and the failures are reported by the second box further
                // down.
                if (this.blnStop) text10 = "Migration cancelled. ";
                else text10 = "Migration successful. ";
                text10 = text10 + "All emails from directory \r\n" + this.txtDestination.Text.Trim();
                // Log writes are wrapped so that a failure to log cannot stop the user from seeing
                // the result boxes.
                try {
                    string str = StringTable.Get(26210) + this.txtDestination.Text.Trim();
                    this.WriteToLogFile(str);
                    if (this.blnStop) this.WriteToLogFile(StringTable.Get(26249));
                    else this.WriteToLogFile(StringTable.Get(26304));
                } catch { }
                string text11 = this.txtDestination.Text;
                // StopProgress runs before the modal boxes, so progress ends before the user is
                // asked to acknowledge the result.
                this.StopProgress();
                MainWindow.TopMostMessageBox.Show(text10, this.strMessageBoxCaption);
                if (this.blnMigrationError)
                {
                    text10 = StringTable.Get(26389);
                    MainWindow.TopMostMessageBox.Show(text10, this.strMessageBoxCaption);
                }
                // The log file name comes from the string table and is appended to strLogFilePath.
                // Notepad is launched only if that file exists.
                string text12 = this.strLogFilePath + StringTable.Get(5107);
                if (System.IO.File.Exists(text12))
                {
                    Process.Start("notepad.exe", text12);
                }
                // Explorer opens the destination as typed, untrimmed, and only if that directory
                // exists.
                if (System.IO.Directory.Exists(text11))
                {
                    Process.Start("explorer.exe", text11);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes every source directory level as an mbox file with a sibling
        /// "&lt;name&gt;-substructure" folder that holds the next level, then calls
        /// ReadFolderStructure with mode 12. Only one MboxrdStorageWriter is open at a time, in the
        /// writer field, and its target path is kept in strFolderMboxPath.
        /// </summary>
        private void MigrateToMboxSubstructure()
        {
            try
            {
                // The same per-file loop as the Word routine: root derivation, shortened display
                // path, relative-path walk and per-folder numbering follow the same rules.
                int length = this.strSourceDirectory.Length;
                string text = string.Empty;
                int num = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (this.blnStop) break;
                        try
                        {
                            if (this.strSelectedSourceFolder.Length == 0)
                            {
                                int num2 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num2 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num2);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text2 = string.Empty;
                        int num3 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text2 = this.srcMboxFiles[i].ToString().Substring(num3 + 1);
                            this.strCurrentFolderPath = this.srcMboxFiles[i].ToString().Substring(0, num3);
                            string text3 = this.strCurrentFolderPath;
                            if (text3.Length > 40)
                            {
                                text3 = text3.Remove(0, text3.Length - 40);
                                text3 = "...\\" + text3;
                            }
                            this.strCurrentFolderPath = text3;
                            num3 = text2.LastIndexOf('.');
                            if (num3 != -1) text2 = text2.Substring(0, num3);
                        }
                        string text4 = string.Empty;
                        string text5 = string.Empty;
                        num3 = this.strSourceDirectory.LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text5 = this.strSourceDirectory.Substring(num3 + 1);
                            text4 = text5;
                            try
                            {
                                // For root "D:\Mail" the top folder is
                                // "<destination>\Mail-substructure\". Its mbox file,
                                // "<destination>\Mail" with no extension, is opened only when that
                                // folder is being created now and the file does not already exist.
                                text4 = this.txtDestination.Text + '\\' + text4 + "-substructure\\";
                                if (!System.IO.Directory.Exists(text4))
                                {
                                    Directory.CreateDirectory(text4);
                                    this.strFolderMboxPath = this.txtDestination.Text + '\\' + text5;
                                    if (!System.IO.File.Exists(this.strFolderMboxPath))
                                    {
                                        // The previous writer is disposed before it is replaced,
                                        // so only the newest folder's mbox stays open in the
                                        // field.
                                        if (this.writer != null)
                                        {
                                            this.writer.Dispose();
                                            this.writer = null;
                                        }
                                        this.writer = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.strFolderMboxPath, false);
                                    }
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text4 = this.txtDestination.Text;
                        }
                        // The drive-root adjustment from 3 to 2 is identical to the Word
                        // routine's.
                        if (length == 3) length = 2;
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            string text6 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num3 = this.strSourceDirectory.LastIndexOf('\\');
                            if (num3 != -1)
                            {
                                for (; ; )
                                {
                                    num3 = text6.IndexOf('\\');
                                    if (num3 == -1)
                                    {
                                        break;
                                    }
                                    string text7 = text6.Substring(0, num3);
                                    // The test is for a plain directory named after the segment.
                                    // Because this routine creates "-substructure" folders and
                                    // mbox files rather than plain folders, a new level usually
                                    // goes through the creating branch, and the path then
                                    // continues inside the new "-substructure" folder.
                                    if (!Directory.Exists(text4 + '\\' + text7))
                                    {
                                        // text8 is the segment's mbox path inside the parent's
                                        // substructure folder. For segment "Inbox" under
                                        // "Mail-substructure", an mbox named "Inbox" is opened
                                        // there and "Inbox-substructure" becomes the folder for
                                        // deeper levels.
                                        string text8 = text4 + "\\" + text7;
                                        text4 = text4 + '\\' + text7 + "-substructure\\";
                                        Directory.CreateDirectory(text4);
                                        this.strFolderMboxPath = text8;
                                        if (!System.IO.File.Exists(this.strFolderMboxPath))
                                        {
                                            if (this.writer != null)
                                            {
                                                this.writer.Dispose();
                                                this.writer = null;
                                            }
                                            this.writer = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.strFolderMboxPath, false);
                                        }
                                        else
                                        {
                                            // the folder's mbox was made before (an earlier file of it, an earlier run): its writer appends
                                            if (this.writer != null) this.writer.Dispose();
                                            // The FileStream in Append mode is handed to the
                                            // writer. New messages are added after the existing
                                            // mbox content rather than replacing it.
                                            this.writer = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(new FileStream(this.strFolderMboxPath, FileMode.Append), false);
                                        }
                                    }
                                    else text4 = text4 + '\\' + text7;
                                    text6 = text6.Remove(0, num3 + 1);
                                }
                            }
                        }
                        string text9 = string.Empty;
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text9 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text9 != text && text.Length > 0) num = 1;
                            else num++;
                            text = text9;
                        }
                        else num = i;
                        // text4 here is the deepest "-substructure" folder, while writer still
                        // points at the mbox opened for the last segment. Both are in place when
                        // ReadFolderStructure runs for this file.
                        this.ReadFolderStructure(num, 12, null, text4, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.blnMigrationError = true; this.WriteToLogFile(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                // The last open writer is disposed after the loop, including on stop. Disposing
                // writers earlier happens only when a new level replaces them.
                if (this.writer != null)
                {
                    this.writer.Dispose();
                    this.writer = null;
                }
                string text10;
                if (this.blnStop) text10 = "Migration cancelled. ";
                else text10 = "Migration successful. ";
                string text11 = this.txtDestination.Text.Trim();
                // An iOutputChoice of 17 selects the "'qmail' Maildir01" wording for the result.
                // Any other value reports a plain Maildir directory.
                if (this.iOutputChoice == 17) text10 += "All emails from 'qmail' Maildir01 directory \r\n" + text11;
                else text10 += "All emails from Maildir directory \r\n" + text11;
                // The report sequence from here on is the same as in the Word routine: log lines,
                // StopProgress, result box, error box, then the log file and the destination
                // folder.
                try {
                    string str = StringTable.Get(26210) + this.txtDestination.Text.Trim();
                    this.WriteToLogFile(str);
                    if (this.blnStop) this.WriteToLogFile(StringTable.Get(26249));
                    else this.WriteToLogFile(StringTable.Get(26304));
                } catch { }
                string text12 = this.txtDestination.Text;
                this.StopProgress();
                MainWindow.TopMostMessageBox.Show(text10, this.strMessageBoxCaption);
                if (this.blnMigrationError)
                {
                    text10 = StringTable.Get(26389);
                    MainWindow.TopMostMessageBox.Show(text10, this.strMessageBoxCaption);
                }
                string text13 = this.strLogFilePath + StringTable.Get(5107);
                if (System.IO.File.Exists(text13))
                {
                    Process.Start("notepad.exe", text13);
                }
                if (System.IO.Directory.Exists(text12))
                {
                    Process.Start("explorer.exe", text12);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors each file's directory chain as plain folders under the destination and calls
        /// ReadFolderStructure with mode 4. No converter is started and no writer is opened here.
        /// </summary>
        private void MigrateFolderStructure()
        {
            try
            {
                // Root derivation, display path shortening, relative-path walk and per-folder
                // numbering follow the same rules as in the Word routine.
                int length = this.strSourceDirectory.Length;
                string text = string.Empty;
                int num = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (this.blnStop) break;
                        try
                        {
                            if (this.strSelectedSourceFolder.Length == 0)
                            {
                                int num2 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num2 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num2);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text2 = string.Empty;
                        int num3 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text2 = this.srcMboxFiles[i].ToString().Substring(num3 + 1);
                            this.strCurrentFolderPath = this.srcMboxFiles[i].ToString().Substring(0, num3);
                            string text3 = this.strCurrentFolderPath;
                            if (text3.Length > 40)
                            {
                                text3 = text3.Remove(0, text3.Length - 40);
                                text3 = "...\\" + text3;
                            }
                            this.strCurrentFolderPath = text3;
                            num3 = text2.LastIndexOf('.');
                            if (num3 != -1) text2 = text2.Substring(0, num3);
                        }
                        string text4 = string.Empty;
                        string text5 = string.Empty;
                        num3 = this.strSourceDirectory.LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            // The top output folder is named after the root's last segment,
                            // "<destination>\Mail" for root "D:\Mail". It has no "-substructure"
                            // suffix.
                            text5 = this.strSourceDirectory.Substring(num3 + 1);
                            text4 = text5;
                            try
                            {
                                text4 = this.txtDestination.Text + '\\' + text4;
                                if (!System.IO.Directory.Exists(text4))
                                {
                                    Directory.CreateDirectory(text4);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text4 = this.txtDestination.Text;
                        }
                        if (length == 3) length = 2;
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            string text6 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num3 = this.strSourceDirectory.LastIndexOf('\\');
                            if (num3 != -1)
                            {
                                for (; ; )
                                {
                                    num3 = text6.IndexOf('\\');
                                    if (num3 == -1)
                                    {
                                        break;
                                    }
                                    string text7 = text6.Substring(0, num3);
                                    // Existing folders are reused without error, so a second file
                                    // in the same directory adds no new folders.
                                    if (!Directory.Exists(text4 + '\\' + text7))
                                    {
                                        text4 = text4 + '\\' + text7;
                                        Directory.CreateDirectory(text4);
                                    }
                                    else text4 = text4 + '\\' + text7;
                                    text6 = text6.Remove(0, num3 + 1);
                                }
                            }
                        }
                        string text8 = string.Empty;
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text8 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text8 != text && text.Length > 0) num = 1;
                            else num++;
                            text = text8;
                        }
                        else num = i;
                        // Mode 4 is passed along with the plain mirrored folder, the
                        // srcFoldersList entry at the same index, and the full file path.
                        this.ReadFolderStructure(num, 4, null, text4, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.blnMigrationError = true; this.WriteToLogFile(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                // Any writer left in the shared field, from this run or an earlier one, is
                // disposed and cleared before reporting.
                if (this.writer != null)
                {
                    this.writer.Dispose();
                    this.writer = null;
                }
                string text9;
                if (this.blnStop)
                {
                    text9 = "Migration cancelled. ";
                }
                else
                {
                    text9 = "Migration successful. ";
                }
                // The result text ends with the trimmed destination.
                text9 = text9 + "All emails from directory \r\n" + this.txtDestination.Text.Trim();
                try
                {
                    string str = StringTable.Get(26210) + this.txtDestination.Text.Trim();
                    this.WriteToLogFile(str);
                    if (this.blnStop) this.WriteToLogFile(StringTable.Get(26249));
                    else this.WriteToLogFile(StringTable.Get(26304));
                }
                catch
                {
                }
                string text10 = this.txtDestination.Text;
                this.StopProgress();
                MainWindow.TopMostMessageBox.Show(text9, this.strMessageBoxCaption);
                if (this.blnMigrationError)
                {
                    text9 = StringTable.Get(26389);
                    MainWindow.TopMostMessageBox.Show(text9, this.strMessageBoxCaption);
                }
                // The log file is opened in Notepad and the destination folder in Explorer, each
                // only if it exists on disk.
                string text11 = this.strLogFilePath + StringTable.Get(5107);
                if (File.Exists(text11))
                {
                    Process.Start("notepad.exe", text11);
                }
                if (Directory.Exists(text10))
                {
                    Process.Start("explorer.exe", text10);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Holds the path of the mbox file that the substructure routine's current writer targets.
        /// It is updated whenever a new directory level gets its own mbox.
        /// </summary>
        private string strFolderMboxPath = string.Empty;
    }
}
