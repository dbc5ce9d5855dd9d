/*
 * Converts a list of source mail entries (srcMboxFiles, with srcFoldersList in step) into Unicode
 * PST files through Aspose.Email. It writes either one PST at the destination path or, in
 * per-folder mode, one PST per first-level folder below the source root. For each entry,
 * ConvertMboxFilesToPst picks the PST, builds the target folder chain and passes the entry's
 * relative path to ReadFolderStructure. CheckPstSize rolls output over to a numbered part file
 * once the current PST passes the size limit, and recreates the folder path there. Both methods
 * share pst, strCurrentPstPath, strPstBasePath, strPstDisplayName and iPstPartNumber, so a PST
 * must be opened and these fields set before CheckPstSize runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Does nothing while the current PST is within the limit. Past the limit, it swaps in a
        /// new part file and replaces the caller's folder reference, passed by ref, with the
        /// matching folder in that part. Failures are logged with strTreePath and set
        /// blnMigrationError instead of propagating.
        /// </summary>
        public void CheckPstSize(ref FolderInfo folderInfo_Write, string strTreePath, string strCurrentFolder)
        {
            try
            {
                // The size is read from disk at strCurrentPstPath, which must name the PST
                // currently held in pst. A missing file makes FileInfo.Length throw, which the
                // outer catch handles.
                long length = new FileInfo(strCurrentPstPath).Length;
                // The limits are binary gigabytes: index 0 gives 2147483648 (2 × 2^30), 1 gives 5
                // × 2^30 and 2 gives 10 × 2^30. Any other index keeps the 2 GiB default.
                long num = 2147483648L;
                if (iPstSplitSizeIndex == 0)
                {
                    num = 2147483648L;
                }
                else if (iPstSplitSizeIndex == 1)
                {
                    num = 5368709120L;
                }
                else if (iPstSplitSizeIndex == 2)
                {
                    num = 10737418240L;
                }
                // The test is strictly greater, so a file exactly at the limit keeps being
                // written.
                if (length > num)
                {
                    blPstSplit = true;
                    // ConvertMboxFilesToPst resets the counter to 0 for every new base PST, so the
                    // first split creates part 1.
                    iPstPartNumber++;
                    // The full PST is released before pst is reassigned to the new part.
                    pst.Dispose();
                    string text = strPstBasePath;
                    // Part names always come from the base path, not the current part, so suffixes
                    // don't pile up. The last four characters are dropped before the suffix,
                    // number and ending are appended, so a 20-character base path keeps its first
                    // 16 characters.
                    text = text.Remove(text.Length - 4, 4);
                    text = text + StringTable.Get(6791) + iPstPartNumber.ToString() + StringTable.Get(16393);
                    strCurrentPstPath = text;
                    pst = PersonalStorage.Create(text, FileFormatVersion.Unicode);
                    // The display name gets the same separator and part number, so the parts can
                    // be told apart when opened together.
                    string displayName = strPstDisplayName + StringTable.Get(6791) + iPstPartNumber.ToString();
                    pst.Store.ChangeDisplayName(displayName);
                    // The walk starts at the new part's root and recreates the caller's folder
                    // path, so writing continues at the same logical place.
                    folderInfo_Write = pst.RootFolder;
                    try
                    {
                        // strCurrentFolder is expected to end in one trailing character, which is
                        // cut off. "Inbox\Work\" becomes "Inbox\Work", and the loop then enters
                        // Inbox, then Work. An empty string makes Substring throw, which is caught
                        // below with folderInfo_Write left at the root.
                        string text2 = strCurrentFolder.Substring(0, strCurrentFolder.Length - 1);
                        int num2 = 1;
                        while (num2 != -1)
                        {
                            num2 = text2.IndexOf('\\');
                            if (num2 != -1)
                            {
                                string text3 = text2.Substring(0, num2);
                                // Each segment before a backslash is reused if it exists and added
                                // otherwise, descending one level per pass.
                                FolderInfo subFolder = folderInfo_Write.GetSubFolder(text3);
                                if (subFolder == null)
                                {
                                    folderInfo_Write = folderInfo_Write.AddSubFolder(text3);
                                }
                                else
                                {
                                    folderInfo_Write = subFolder;
                                }
                                text2 = text2.Remove(0, num2 + 1);
                                continue;
                            }
                            // The text after the last backslash is the final folder; selecting it
                            // ends the walk.
                            FolderInfo subFolder2 = folderInfo_Write.GetSubFolder(text2);
                            if (subFolder2 == null)
                            {
                                FolderInfo folderInfo = folderInfo_Write.AddSubFolder(text2);
                                folderInfo_Write = folderInfo;
                            }
                            else
                            {
                                folderInfo_Write = subFolder2;
                            }
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure partway through leaves folderInfo_Write at the deepest folder
                        // reached in the new part.
                        blnMigrationError = true;
                        WriteToLogFile(strTreePath + " " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                blnMigrationError = true;
                WriteToLogFile(strTreePath + " " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the whole conversion: it sets up output mode, filters and stops, picks the PST and
        /// top folder per entry, and builds subfolders from the relative path. Afterwards it closes
        /// the PST, logs and shows a summary, and opens the log and output folder.
        /// </summary>
        private void ConvertMboxFilesToPst()
        {
            try
            {
                bool flag = false;
                string text2 = string.Empty;
                int num = -1;
                string text3 = string.Empty;
                // flag stays false, so single-PST mode runs exactly when per-folder output is
                // unchecked. num becomes the source root's length, the offset after which each
                // entry's relative path begins.
                if (!chkPstPerFolder.Checked || flag)
                {
                    strPstBasePath = txtDestination.Text.Trim();
                    strCurrentPstPath = strPstBasePath;
                    strPstDisplayName = saveFileDialog.FileName;
                    iPstPartNumber = 0;
                    pst = PersonalStorage.Create(txtDestination.Text.Trim(), FileFormatVersion.Unicode);
                    pst.Store.ChangeDisplayName(saveFileDialog.FileName);
                    num = strSourceDirectory.Length;
                }
                else
                {
                    // In per-folder mode the destination is a directory, and PSTs are created as
                    // first-level folder names are met.
                    Directory.CreateDirectory(txtDestination.Text.Trim());
                }
                // Per-folder mode starts enabled for each run; an entry with no first-level folder
                // can switch it off for the rest of the run.
                blPstPerFolderPossible = true;
                blWriteToPstRoot = false;
                string text5 = string.Empty;
                int i = 0;
                for (int num2 = 0; num2 < srcMboxFiles.Count; num2++)
                {
                    try
                    {
                        try
                        {
                            // Exclusion terms are comma-separated and trimmed, and empty terms are
                            // ignored. A term matches case-insensitively anywhere in the full
                            // path, so "Spam" also excludes "OldSpamArchive". Exceptions here are
                            // swallowed, so a filtering problem never skips an entry or aborts the
                            // run.
                            if (chkFilterFolders.Checked)
                            {
                                try
                                {
                                    if (chkExcludeFolders.Checked)
                                    {
                                        string text6 = srcMboxFiles[num2].ToString();
                                        bool flag2 = false;
                                        string text7 = txtExcludeFolders.Text;
                                        string[] array = text7.Split(',');
                                        for (int j = 0; j < array.Length; j++)
                                        {
                                            text7 = array[j].Trim();
                                            string text8 = text6;
                                            if (text8.Length > 0 && text7.Length > 0 && text6.IndexOf(text7, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                flag2 = true;
                                                break;
                                            }
                                        }
                                        if (flag2)
                                        {
                                            continue;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Stop is checked after the filter, so excluded entries are passed over
                        // without testing it.
                        if (blnStop)
                        {
                            break;
                        }
                        blWriteToPstRoot = false;
                        string text9 = string.Empty;
                        if (chkPstPerFolder.Checked && blPstPerFolderPossible)
                        {
                            num = strSourceDirectory.Length;
                            bool flag3 = false;
                            int num3 = -1;
                            if (blMultipleMailboxes)
                            {
                                // With multiple mailboxes, the first separator after the root and
                                // the following one are located. When the second exists, the
                                // relative path starts there (num = num4) and the entry goes to
                                // the PST root.
                                num3 = srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);
                                int num4 = num3 == -1 ? -1 : srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), num3 + 1, StringComparison.CurrentCultureIgnoreCase);
                                if (num4 != -1)
                                {
                                    blWriteToPstRoot = true;
                                    num = num4;
                                }
                                if (num3 != -1)
                                {
                                    // Moves one position past the match, so num3 indexes the first
                                    // character of the first-level name.
                                    num3++;
                                }
                            }
                            else
                            {
                                num3 = srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);
                                if (num3 != -1)
                                {
                                    num3++;
                                }
                                else
                                {
                                    // A single mailbox entry with no first-level folder switches
                                    // to one PST at the destination. Clearing the flag makes every
                                    // later entry skip this block and share that PST.
                                    blPstPerFolderPossible = false;
                                    iPstPartNumber = 0;
                                    strPstBasePath = txtDestination.Text.Trim();
                                    strCurrentPstPath = strPstBasePath;
                                    strPstDisplayName = saveFileDialog.FileName;
                                    pst = PersonalStorage.Create(txtDestination.Text.Trim(), FileFormatVersion.Unicode);
                                    pst.Store.ChangeDisplayName(saveFileDialog.FileName);
                                    num = strSourceDirectory.Length;
                                }
                            }
                            if (num3 != -1)
                            {
                                if (!flag3)
                                {
                                    // flag3 is always false here, so text3 runs from num3 to the
                                    // next separator or the end. With num3 = 8 and the next
                                    // separator at 12, text3 is characters 8 to 11.
                                    int num4 = srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), num3);
                                    if (num4 != -1)
                                    {
                                        text3 = srcMboxFiles[num2].ToString().Substring(num3, num4 - num3);
                                    }
                                    else
                                    {
                                        text3 = srcMboxFiles[num2].ToString().Substring(num3, srcMboxFiles[num2].ToString().Length - num3);
                                    }
                                }
                                else
                                {
                                    num3 += 8;
                                    int num4 = srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), num3);
                                    if (num4 != -1)
                                    {
                                        num4++;
                                        int num5 = srcMboxFiles[num2].ToString().IndexOf(StringTable.Get(4482), num4);
                                        if (num5 != -1)
                                        {
                                            blWriteToPstRoot = true;
                                            text3 = srcMboxFiles[num2].ToString().Substring(num4, num5 - num4);
                                            num = num4 + num5 - num4;
                                        }
                                        else
                                        {
                                            text3 = srcMboxFiles[num2].ToString().Substring(num4, srcMboxFiles[num2].ToString().Length - num4);
                                        }
                                    }
                                }
                            }
                            // A new PST is opened only when the first-level name changes. text2
                            // remembers just the last name, so entries of one first-level folder
                            // must be consecutive to share a PST. An empty name keeps the current
                            // PST.
                            if (text2 != text3 && text3.Length > 0)
                            {
                                if (pst != null)
                                {
                                    pst.Dispose();
                                }
                                // The new PST path is the destination, a separator, the
                                // first-level name and the file ending. Resetting the part number
                                // makes CheckPstSize number this PST's parts from 1.
                                string text10 = txtDestination.Text.Substring(0, txtDestination.Text.Length);
                                text10 = text10 + StringTable.Get(4482) + text3 + StringTable.Get(16393);
                                iPstPartNumber = 0;
                                pst = PersonalStorage.Create(text10.Trim(), FileFormatVersion.Unicode);
                                strPstBasePath = text10.Trim();
                                strCurrentPstPath = strPstBasePath;
                                strPstDisplayName = saveFileDialog.FileName;
                                text9 = saveFileDialog.FileName + StringTable.Get(14204) + text3;
                                pst.Store.ChangeDisplayName(text9);
                                text2 = text3;
                            }
                            // a folder before the first first-level folder (the source folder itself) has no PST: with no messages of its own it is passed
                            if (text2.Length == 0 && Directory.GetFiles(srcFoldersList[num2].ToString(), "*.eml", SearchOption.TopDirectoryOnly).Length == 0)
                            {
                                continue;
                            }
                        }
                        // Records the entry being converted in a shared field.
                        strCurrentSourceFolder = srcMboxFiles[num2].ToString();
                        FolderInfo folderInfo = null;
                        int num6 = 0;
                        // The top target is the PST root, or else a folder created as a predefined
                        // Inbox named after the source root's last segment.
                        if (blWriteToPstRoot)
                        {
                            try
                            {
                                folderInfo = pst.RootFolder;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            string text11 = string.Empty;
                            num6 = strSourceDirectory.LastIndexOf('\\');
                            if (num6 != -1)
                            {
                                int num7 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                                if (num7 != -1)
                                {
                                    strCurrentFolderPath = srcMboxFiles[num2].ToString().Substring(0, num7);
                                    string text8 = strCurrentFolderPath;
                                    // The display path is shortened to its last 40 characters
                                    // behind a prefix, so a 55-character path loses its first 15.
                                    if (text8.Length > 40)
                                    {
                                        text8 = text8.Remove(0, text8.Length - 40);
                                        text8 = StringTable.Get(7318) + text8;
                                    }
                                    strCurrentFolderPath = text8;
                                }
                                text11 = strSourceDirectory.Substring(num6 + 1);
                                // An empty last segment, meaning the source root ends in a
                                // backslash such as a drive root, falls back to a fixed name.
                                if (text11 == string.Empty)
                                {
                                    text11 = StringTable.Get(32099);
                                }
                                try
                                {
                                    // If creating the predefined folder throws, the store's
                                    // existing predefined Inbox is used instead.
                                    folderInfo = pst.CreatePredefinedFolder(text11, StandardIpmFolder.Inbox);
                                }
                                catch
                                {
                                    folderInfo = pst.GetPredefinedFolder(StandardIpmFolder.Inbox);
                                }
                            }
                            else
                            {
                                folderInfo = pst.CreatePredefinedFolder(StringTable.Get(25228), StandardIpmFolder.Inbox);
                            }
                        }
                        // A three-character root such as "C:\" already ends in its backslash, so
                        // num drops to 2 and Substring(3) keeps the first letter. For "C:\Mail",
                        // num is 7, and "C:\Mail\Work\Box" yields "Work\Box".
                        if (num == 3)
                        {
                            num = 2;
                        }
                        string text13 = string.Empty;
                        if (num + 1 < srcMboxFiles[num2].ToString().Length)
                        {
                            // text13 keeps the full relative path for ReadFolderStructure, while
                            // text14 is consumed by the walk below.
                            string text14 = srcMboxFiles[num2].ToString().Substring(num + 1);
                            text13 = text14;
                            num6 = strSourceDirectory.LastIndexOf('\\');
                            if (num6 != -1)
                            {
                                int num7 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                                if (num7 != -1)
                                {
                                    strCurrentFolderPath = srcMboxFiles[num2].ToString().Substring(0, num7);
                                    string text10 = strCurrentFolderPath;
                                    if (text10.Length > 40)
                                    {
                                        text10 = text10.Remove(0, text10.Length - 40);
                                        text10 = StringTable.Get(7318) + text10;
                                    }
                                    strCurrentFolderPath = text10;
                                }
                                // Each segment followed by a backslash becomes a nested subfolder,
                                // except the three skipped names. A leading backslash (index 0) is
                                // dropped without creating an empty folder. The last segment is
                                // not created here, so "Work\Box" creates only Work. The walk runs
                                // only when the source root contains a backslash.
                                while (true)
                                {
                                    num6 = text14.IndexOf('\\');
                                    if (num6 != 0)
                                    {
                                        if (num6 == -1)
                                        {
                                            break;
                                        }
                                        string text15 = text14.Substring(0, num6);
                                        if (text15 != StringTable.Get(32108) && text15 != StringTable.Get(32115) && text15 != StringTable.Get(32122))
                                        {
                                            FolderInfo subFolder = folderInfo.GetSubFolder(text15);
                                            if (subFolder == null)
                                            {
                                                folderInfo = folderInfo.AddSubFolder(text15);
                                            }
                                            else
                                            {
                                                folderInfo = subFolder;
                                            }
                                        }
                                        text14 = text14.Remove(0, num6 + 1);
                                        continue;
                                    }
                                    text14 = text14.Remove(0, num6 + 1);
                                }
                            }
                        }
                        // i numbers an entry among consecutive entries with the same parent, so
                        // parents A, A, B give 1, 2, 1. An entry without a backslash passes its
                        // list index instead.
                        string text16 = string.Empty;
                        num6 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                        if (num6 != -1)
                        {
                            text16 = srcMboxFiles[num2].ToString().Substring(0, num6);
                            if (text16 == text5 || text5.Length == 0)
                            {
                                i++;
                            }
                            else
                            {
                                i = 1;
                            }
                            text5 = text16;
                        }
                        else
                        {
                            i = num2;
                        }
                        // srcFoldersList is indexed in step with srcMboxFiles, so both lists must
                        // have the same length and order.
                        ReadFolderStructure(i, 0, folderInfo, "", srcFoldersList[num2].ToString(), text13, null, null, null, null, srcMboxFiles[num2].ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failing entry is logged with its path and the loop goes on with the
                        // next one.
                        blnMigrationError = true;
                        WriteToLogFile(srcMboxFiles[num2] + " " + ex.Message);
                    }
                }
                // Closes whichever PST is open last: the single PST, the latest per-folder PST or
                // the latest split part.
                pst.Dispose();
                string text17;
                // The summary says whether the run stopped or completed and names the destination.
                // In per-folder mode an extra string is appended to the destination.
                if (blnStop)
                {
                    text17 = StringTable.Get(26035);
                }
                else
                {
                    text17 = StringTable.Get(26074);
                }
                string text18 = txtDestination.Text.Trim();
                if (chkPstPerFolder.Checked)
                {
                    text18 = text18.Substring(0, text18.Length);
                    text18 += StringTable.Get(32129);
                }
                text17 += StringTable.Get(26143) + text18;
                // Logging failures are swallowed, so the summary is still shown.
                try
                {
                    string logLine = StringTable.Get(26210) + text18;
                    WriteToLogFile(logLine);
                    if (blnStop)
                    {
                        WriteToLogFile(StringTable.Get(26249));
                    }
                    else
                    {
                        WriteToLogFile(StringTable.Get(26304));
                    }
                }
                catch
                {
                }
                string text19 = string.Empty;
                // Per-folder mode opens the destination directory itself. Otherwise the path is
                // cut after its last backslash, so "D:\Out\mail.pst" gives "D:\Out\". Without a
                // backslash text19 stays empty, and Directory.Exists then rejects it.
                int num8 = txtDestination.Text.LastIndexOf('\\');
                if (num8 != -1)
                {
                    if (chkPstPerFolder.Checked)
                    {
                        text19 = txtDestination.Text.Substring(0);
                    }
                    else
                    {
                        text19 = txtDestination.Text.Substring(0);
                        text19 = text19.Remove(num8 + 1);
                    }
                }
                // Progress stops before the modal boxes. The error box follows the summary only if
                // an entry or a split failed.
                StopProgress();
                MainWindow.TopMostMessageBox.Show(text17, strMessageBoxCaption);
                if (blnMigrationError)
                {
                    text17 = StringTable.Get(26389);
                    MainWindow.TopMostMessageBox.Show(text17, strMessageBoxCaption);
                }
                // The log file and the output folder are each passed to the program named by
                // StringTable.Get(26635), and only if they exist.
                string text20 = strLogFilePath + StringTable.Get(5107);
                if (File.Exists(text20))
                {
                    Process.Start(StringTable.Get(26635), text20);
                }
                if (Directory.Exists(text19))
                {
                    Process.Start(StringTable.Get(26635), text19);
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-entry handler, such as creating the single-mode PST,
                // show the raw message and stop progress, with no summary or log lines.
                MessageBox.Show(ex.Message);
                StopProgress();
            }
        }

        /// <summary>
        /// Path of the PST currently held in pst; CheckPstSize measures this file.
        /// </summary>
        private string strCurrentPstPath = string.Empty;
        /// <summary>
        /// Path of the first file of the current PST; part file names are derived from it.
        /// </summary>
        private string strPstBasePath = string.Empty;
        /// <summary>
        /// Display name that split parts extend with their part number.
        /// </summary>
        private string strPstDisplayName = string.Empty;
        private string strCurrentSourceFolder = string.Empty;
        /// <summary>
        /// Reset to 0 for each new base PST and incremented on every split.
        /// </summary>
        private int iPstPartNumber = 0;
        /// <summary>
        /// The split size text is parsed as an integer: 10 or more gives 2, 5 to 9 gives 1, and
        /// anything else, including non-numbers, gives 0. For example, "7" gives 1, a 5 GiB limit
        /// in CheckPstSize. The text is re-read on every access.
        /// </summary>
        private int iPstSplitSizeIndex { get { return int.TryParse(txtSplitSize.Text.Trim(), out int iSize) ? (iSize >= 10 ? 2 : (iSize >= 5 ? 1 : 0)) : 0; } }
        /// <summary>
        /// Set once any split has happened in this instance.
        /// </summary>
        private bool blPstSplit = false;
        /// <summary>
        /// Cleared when a single mailbox entry has no first-level folder, which sends the remaining
        /// entries to one PST.
        /// </summary>
        private bool blPstPerFolderPossible = false;
        /// <summary>
        /// Reset for each entry; when set, that entry is written to the PST root instead of a named
        /// top folder.
        /// </summary>
        private bool blWriteToPstRoot = false;
    }
}
