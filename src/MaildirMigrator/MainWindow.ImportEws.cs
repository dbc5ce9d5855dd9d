/*
 * Moves a batch of source mail files into Exchange through the Aspose EWS client, one file per
 * pass of a loop over srcMboxFiles. Before the loop the run may resolve or create a per-run root
 * folder. Inside the loop each file is checked against the exclude list, may switch the
 * impersonated mailbox, and gets its directory path relative to the source directory. That path is
 * then mapped onto a well-known mailbox folder, a public folder, or a flat folder name whose
 * backslashes become hyphens. The chosen folder passes through MappedMailboxFolder and
 * ReadFolderStructure, with per-file context left in shared class fields. A failure on one file is
 * logged without stopping the loop, and afterwards the run logs a summary, resets the controls,
 * shows message boxes and opens Log.txt.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Reads its options from the form controls at each use rather than once, so optEWSOutlook,
        /// optUseNotesFolders and the filter boxes are consulted again for every file. It expects
        /// srcFoldersList to have at least as many entries as srcMboxFiles, since both are indexed
        /// by j. It also expects strSourceDirectory to be a leading part of each file path, because
        /// the relative part is cut at its length plus one.
        /// </summary>
        private void ImportEWS()
        {
            // Anything that escapes the inner handlers lands in the outer catch. That catch shows
            // the bare message and resets the controls, with no summary and no log file opened.
            try
            {
                // Builds the run label: Global.Text, a hyphen, then the last segment of
                // strSourceDirectory. With Global.Text "user" and source "C:\Mail\Export" it
                // becomes "user-Export". When the source directory has no backslash the segment
                // stays empty and the label ends in a hyphen.
                string strErrorInfo = Global.Text;

                string strMigratedFolder = String.Empty;

                int intLastfIndex = strSourceDirectory.LastIndexOf('\\');
                if (intLastfIndex != -1)
                {
                    strMigratedFolder = strSourceDirectory.Substring(intLastfIndex + 1);
                }
                strErrorInfo = strErrorInfo + "-" + strMigratedFolder;

                // Kept in strSrcDirectory because the non-Outlook branch inside the loop puts this
                // label in front of every folder name it creates.
                strSrcDirectory = strErrorInfo;
                // Cached length of the source directory, used to cut each file path down to its
                // relative part. It is refreshed whenever strSourceDirectory is re-derived from a
                // file path inside the loop.
                int strSourceDirectoryLength = strSourceDirectory.Length;
                // Cleared once the top-folder scan finds files under more than one first-level
                // folder, and never set back to true. While it is false, the branches that test it
                // no longer set bIsSingleImport.
                bool bolSingleImport = true;

                // These stay empty when a single destination folder is selected. In that case
                // objEWSRootFolder is set only by the per-file Google Suite branch inside the
                // loop.
                IEWSClient objClientExchange = null;
                string ewsUri = String.Empty;

                if (!optSingleDestinationFolder.Checked)
                {
                    objClientExchange = Client;
                    ewsUri = String.Empty;
                    // The target URI is the mailbox root unless optUseNotesFolders is shown and
                    // unchecked, in which case the literal relative path is used. The same
                    // three-way choice is repeated twice more below.
                    if (!optUseNotesFolders.Visible)
                    {
                        ewsUri = Mailbox.RootUri;
                    }
                    else if (optUseNotesFolders.Checked)
                    {
                        ewsUri = Mailbox.RootUri;
                    }
                    else
                    {
                        ewsUri = "EWS/Exchange.asmx";
                    }
                    // In Outlook mode the scan decides bolSingleImport and the root is only looked
                    // up. In the other mode a folder named after the run label is found, or
                    // created, under the URI.
                    if (optEWSOutlook.Checked)
                    {
                        try
                        {
                            // The first file's first segment below the source directory becomes
                            // the reference, and any later file whose relative path does not start
                            // with it clears bolSingleImport. With source "C:\Mail",
                            // "C:\Mail\Alice\Inbox\mbox" gives "Alice", so
                            // "C:\Mail\Bob\Inbox\mbox" clears the flag. Errors during the scan are
                            // swallowed and leave the flag as it stood.
                            string strBaseFolder1 = String.Empty;
                            string strBaseFolder2 = String.Empty;
                            for (int j = 0; j < srcMboxFiles.Count; j++)
                            {
                                // Searching from strSourceDirectoryLength finds the separator
                                // right after the source directory, so the substring taken after
                                // it is the path relative to that directory.
                                intLastfIndex = srcMboxFiles[j].ToString().IndexOf('\\', strSourceDirectoryLength);
                                if (intLastfIndex != -1)
                                {
                                    strBaseFolder1 = srcMboxFiles[j].ToString().Substring(intLastfIndex + 1);
                                    if (j > 0)
                                    {
                                        if ((strBaseFolder1.IndexOf(strBaseFolder2, 0) != 0))
                                        {
                                            bolSingleImport = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        strBaseFolder2 = strBaseFolder1;
                                        intLastfIndex = strBaseFolder2.IndexOf(@"\", 0);
                                        if (intLastfIndex != -1)
                                        {
                                            strBaseFolder2 = strBaseFolder2.Substring(0, intLastfIndex);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // In Outlook mode the root at ewsUri is only looked up, never created. A
                        // lookup failure leaves through the outer catch and ends the run.
                        objEWSRootFolder = objClientExchange.GetFolderInfo(ewsUri);
                    }
                    else
                    {
                        // FolderExists writes its out result through the ref property straight
                        // into exchangeFolderInfo. A null result means no such folder exists, so
                        // one is created under the run label.
                        objClientExchange.FolderExists(ewsUri, strErrorInfo, out objEWSRootFolder);
                        if (objEWSRootFolder == null)
                            objEWSRootFolder = objClientExchange.CreateFolder(ewsUri, strErrorInfo);
                    }
                }

                // State carried from one file to the next: the top folder to strip, the last
                // mailbox logged, the previous file's directory, and the count of consecutive
                // files in that directory.
                string strMailboxFolderName = String.Empty;
                string strLastMailboxName = String.Empty;
                string strLastFolderName = String.Empty;
                int intArrayCount = 0;
                string strFolderHierarchy = String.Empty;

                // One pass per source file, and j also indexes srcFoldersList in the call at the
                // end. Several continue statements below skip the current file, and only the one
                // after a failed mailbox lookup writes a log entry.
                for (int j = 0; j < srcMboxFiles.Count; j++)
                {
                    // Decides whether the file's top mailbox folder is removed from its hierarchy
                    // in Outlook mode. It starts false for every file and is set by the branches
                    // below.
                    bool bIsSingleImport = false;
                    try
                    {
                        // The exclude text is split on commas and each entry is trimmed. Any entry
                        // that appears anywhere in the full file path, ignoring case, skips the
                        // file. With "Junk, Spam", the file "C:\Mail\Alice\Junk\mbox" is skipped,
                        // and blank entries match nothing.
                        if (chkFilterFolders.Checked)
                        {
                            try
                            {
                                if (chkExcludeFolders.Checked)
                                {
                                    string strMboxFile = srcMboxFiles[j].ToString();
                                    bool bExcluded = false;
                                    string strExclude = txtExcludeFolders.Text;
                                    string[] strExcludeArray = strExclude.Split(new char[] { ',' });
                                    for (int intExcludeIndex = 0; intExcludeIndex < strExcludeArray.Length; intExcludeIndex++)
                                    {
                                        strExclude = strExcludeArray[intExcludeIndex].Trim();
                                        // strFolderHierarchy is borrowed here only for the
                                        // non-empty test. It is rebuilt from scratch later in the
                                        // pass.
                                        strFolderHierarchy = strMboxFile;
                                        if (strFolderHierarchy.Length > 0 && strExclude.Length > 0)
                                        {
                                            if (strMboxFile.IndexOf(strExclude, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                bExcluded = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (bExcluded)
                                    {
                                        // This continue comes after the entry loop has ended, so
                                        // it moves on to the next source file.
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

                    // With a single destination folder, each Google Suite file's first relative
                    // segment names a mailbox, which is impersonated and whose root is resolved
                    // again. Other sources only set bIsSingleImport, and only while
                    // bolSingleImport holds.
                    if (optSingleDestinationFolder.Checked)
                    {
                        if (bIsGoogleSuite)
                        {
                            try
                            {
                                bIsSingleImport = true;
                                string strMailboxName = String.Empty;

                                // The first segment of the relative path is taken as the mailbox
                                // folder name: "C:\Mail\Alice\Inbox\mbox" under "C:\Mail" gives
                                // "Alice". A relative part that starts with a backslash yields an
                                // empty name, and the file is skipped.
                                string strMailboxFolder = srcMboxFiles[j].ToString();
                                strMailboxFolder = strMailboxFolder.Substring(strSourceDirectory.Length + 1);
                                int pos = strMailboxFolder.IndexOf('\\');
                                if (pos != -1)
                                {
                                    strMailboxFolder = strMailboxFolder.Substring(0, pos);
                                }
                                if (strMailboxFolder == "")
                                {
                                    continue;
                                }
                                // Looks the folder name up in strMailboxArray. Each side is tested
                                // as a prefix of the other over the folder name's length, and the
                                // lengths must also agree, which together amount to
                                // case-insensitive equality: "alice" matches "Alice". An entry
                                // shorter than the folder name can make IndexOf throw; the catch
                                // absorbs that and the search moves on.
                                for (int intArrayID = 0; intArrayID < strMailboxArray.Count; intArrayID++)
                                {
                                    // dont import the message mailnames
                                    try
                                    {
                                        if ((strMailboxFolder.IndexOf(strMailboxArray[intArrayID], 0, strMailboxFolder.Length, StringComparison.OrdinalIgnoreCase) == 0 || strMailboxArray[intArrayID].IndexOf(strMailboxFolder, 0, strMailboxFolder.Length, StringComparison.OrdinalIgnoreCase) == 0) && strMailboxArray[intArrayID].Length == strMailboxFolder.Length)
                                        {
                                            // The matched index picks the address at the same
                                            // position in strMailboxArray2.
                                            strMailboxName = strMailboxArray2[intArrayID];
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // When no address matches this folder, the file is skipped without
                                // a log entry.
                                if (strMailboxName != "")
                                {
                                    try
                                    {
                                        try
                                        {
                                            // A failed impersonation is ignored, so the calls that
                                            // follow run under whatever identity the client
                                            // already had.
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, strMailboxName);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        // Replacing Mailbox points every well-known folder URI
                                        // used later in this pass, such as InboxUri and RootUri,
                                        // at this address's mailbox. A failure here is logged,
                                        // flags the run as having errors, and skips the file.
                                        var objMailbox = Client.GetMailboxInfo(strMailboxName);

                                        Mailbox = objMailbox;

                                        string strBase = strMailboxName;
                                        // Logs the folder and mailbox only when the address
                                        // differs from the previous one, so a run of files for one
                                        // mailbox is logged once. strMailboxFolderName is updated
                                        // only at that change as well.
                                        if ((strBase != strLastMailboxName))
                                        {
                                            if (strBase.Length > 0)
                                            {
                                                try
                                                {
                                                    string strLogMessage = String.Empty;
                                                    strLogMessage = "启动迁移: Folder =" + "\t" + strMailboxFolder;
                                                    append_update_log(strLogMessage);

                                                    strLogMessage = "启动迁移: Mailbox =" + "\t" + strBase;
                                                    append_update_log(strLogMessage);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            strMailboxFolderName = strMailboxFolder;
                                            strLastMailboxName = strBase;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        blnMigrationError = true;
                                        append_update_log(srcMboxFiles[j] + " " + ex.Message);
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }

                                // Resolves the root again against the newly selected mailbox,
                                // using the same URI choice as before the loop. The top-folder
                                // scan over all files is repeated for each file here, and it can
                                // only clear bolSingleImport.
                                objClientExchange = Client;
                                ewsUri = String.Empty;
                                if (!optUseNotesFolders.Visible)
                                {
                                    ewsUri = Mailbox.RootUri;
                                }
                                else if (optUseNotesFolders.Checked)
                                {
                                    ewsUri = Mailbox.RootUri;
                                }
                                else
                                {
                                    ewsUri = "EWS/Exchange.asmx";
                                }
                                if (optEWSOutlook.Checked)
                                {
                                    try
                                    {
                                        string strBaseFolder1 = String.Empty;
                                        string strBaseFolder2 = String.Empty;
                                        for (int j1 = 0; j1 < srcMboxFiles.Count; j1++)
                                        {
                                            intLastfIndex = srcMboxFiles[j1].ToString().IndexOf('\\', strSourceDirectoryLength);
                                            if (intLastfIndex != -1)
                                            {
                                                strBaseFolder1 = srcMboxFiles[j1].ToString().Substring(intLastfIndex + 1);
                                                if (j1 > 0)
                                                {
                                                    if ((strBaseFolder1.IndexOf(strBaseFolder2, 0) != 0))
                                                    {
                                                        bolSingleImport = false;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    strBaseFolder2 = strBaseFolder1;
                                                    intLastfIndex = strBaseFolder2.IndexOf(@"\", 0);
                                                    if (intLastfIndex != -1)
                                                    {
                                                        strBaseFolder2 = strBaseFolder2.Substring(0, intLastfIndex);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    objEWSRootFolder = objClientExchange.GetFolderInfo(ewsUri);
                                }
                                else
                                {
                                    // In non-Outlook mode the run-label folder is found or created
                                    // inside each impersonated mailbox.
                                    objClientExchange.FolderExists(ewsUri, strErrorInfo, out objEWSRootFolder);
                                    if (objEWSRootFolder == null)
                                        objEWSRootFolder = objClientExchange.CreateFolder(ewsUri, strErrorInfo);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (bIsGoogleSuite && bolSingleImport)
                        {
                            string strMailboxFolder = srcMboxFiles[j].ToString();
                            strMailboxFolder = strMailboxFolder.Substring(strSourceDirectory.Length + 1);
                            int pos = strMailboxFolder.IndexOf('\\');
                            if (pos != -1)
                            {
                                strMailboxFolder = strMailboxFolder.Substring(0, pos);
                                strMailboxFolderName = strMailboxFolder;
                                bIsSingleImport = true;
                            }
                        }
                        else if (!bIsGoogleSuite && bolSingleImport)
                        {
                            bIsSingleImport = true;
                        }
                    }
                    else if (bIsGoogleSuite && bolSingleImport)
                    {
                        // Without a single destination folder, a Google Suite file gets its first
                        // relative segment as the name to strip, for example "Alice" from
                        // "Alice\Inbox\mbox". This happens only when the relative path contains a
                        // backslash; otherwise the name keeps its old value and bIsSingleImport
                        // stays false.
                        string strMailboxFolder = srcMboxFiles[j].ToString();
                        strMailboxFolder = strMailboxFolder.Substring(strSourceDirectory.Length + 1);
                        int pos = strMailboxFolder.IndexOf('\\');
                        if (pos != -1)
                        {
                            strMailboxFolder = strMailboxFolder.Substring(0, pos);
                            strMailboxFolderName = strMailboxFolder;
                            bIsSingleImport = true;
                        }
                    }
                    else if (!bIsGoogleSuite && bolSingleImport)
                    {
                        // Nothing sets strMailboxFolderName for non-Google sources, so it stays
                        // empty and the strip in Outlook mode is skipped for them.
                        bIsSingleImport = true;
                    }

                    try
                    {
                        // Cancellation is checked once per file, after filtering. Breaking here
                        // still reaches the summary, which then reports the cancelled message.
                        if (m_cancel)
                        {
                            break;
                        }
                        try
                        {
                            // When strCurrentMailbox is empty, the source directory is re-derived
                            // from this file as everything before the first backslash at or after
                            // index 3. "C:\Mail\Alice\mbox" gives "C:\Mail" (separator at 7), and
                            // a path with no backslash there gives its first three characters,
                            // such as "C:\". This rewrites the strSourceDirectory field for the
                            // later files.
                            if ((strCurrentMailbox.Length == 0))
                            {
                                int pos = srcMboxFiles[j].ToString().IndexOf(@"\", 3);
                                if (pos != -1)
                                {
                                    string strPath = srcMboxFiles[j].ToString().Substring(0, pos);
                                    strSourceDirectory = strPath;
                                    strSourceDirectoryLength = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[j].ToString().Substring(0, 3);
                                    strSourceDirectoryLength = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        strMigratedFolder = String.Empty;

                        intLastfIndex = strSourceDirectory.LastIndexOf('\\');
                        if (intLastfIndex != -1)
                        {
                            strMigratedFolder = strSourceDirectory.Substring(intLastfIndex + 1);
                        }

                        // strFilePath receives the file's directory for display. When longer than
                        // 40 characters it is cut to its last 40 with "..." in front, so a
                        // 50-character directory becomes 43 characters.
                        string strMailboxMessage = String.Empty;
                        strGetNotesFolderPath = String.Empty;
                        // True only when something follows the source directory and its separator.
                        // The relative directory stored in strGetNotesFolderPath here is
                        // overwritten with the hierarchy further down.
                        if (strSourceDirectoryLength + 1 < srcMboxFiles[j].ToString().Length)
                        {
                            strMailboxMessage = srcMboxFiles[j].ToString().Substring(strSourceDirectoryLength + 1);

                            intLastfIndex = strMailboxMessage.LastIndexOf(@"\");
                            if (intLastfIndex != -1)
                            {
                                strMailboxMessage = strMailboxMessage.Substring(0, intLastfIndex);
                                strGetNotesFolderPath = strMailboxMessage;
                                string strMessage = String.Empty;
                                intLastfIndex = srcMboxFiles[j].ToString().LastIndexOf('\\');
                                strFilePath = srcMboxFiles[j].ToString().Substring(0, intLastfIndex);
                                strMessage = strFilePath;
                                if ((strMessage.Length > 40))
                                {
                                    strMessage = strMessage.Remove(0, strMessage.Length - 40);
                                    strMessage = "..." + strMessage;
                                }
                                strFilePath = strMessage;
                            }
                        }
                        else
                        {
                            intLastfIndex = srcMboxFiles[j].ToString().LastIndexOf('\\');
                            strFilePath = srcMboxFiles[j].ToString().Substring(0, intLastfIndex);
                            string strMessage = strFilePath;
                            if ((strMessage.Length > 40))
                            {
                                strMessage = strMessage.Remove(0, strMessage.Length - 40);
                                strMessage = "..." + strMessage;
                            }
                            strFilePath = strMessage;
                        }
                        // intArrayCount numbers consecutive files in one directory and restarts at
                        // 1 when the directory changes: files A\x, A\y, B\z get 1, 2, 1. The first
                        // file counts from 0 to 1 because strLastFolderName starts empty, and a
                        // path without a backslash takes j instead. The count becomes the first
                        // argument to ReadFolderStructure.
                        string strLastFolderMailboxName = String.Empty;
                        intLastfIndex = srcMboxFiles[j].ToString().LastIndexOf('\\');
                        if (intLastfIndex != -1)
                        {
                            strLastFolderMailboxName = srcMboxFiles[j].ToString().Substring(0, intLastfIndex);
                            if ((strLastFolderMailboxName != strLastFolderName) && strLastFolderName.Length != 0)
                            {
                                intArrayCount = 1;
                            }
                            else
                            {
                                intArrayCount = intArrayCount + 1;
                            }
                            strLastFolderName = strLastFolderMailboxName;
                        }
                        else
                        {
                            intArrayCount = j;
                        }
                        // Relative paths that begin with "ALL_CONTACTS\MAILBOXES\", ignoring case,
                        // are routed to public folders in Outlook mode further down.
                        bool bMainMailboxName = false;

                        strFolderHierarchy = String.Empty;
                        try
                        {
                            strMailboxMessage = String.Empty;
                            strMailboxMessage = srcMboxFiles[j].ToString().Substring(strSourceDirectoryLength + 1);
                            if (strMailboxMessage.Length > 0)
                            {
                                if ((strMailboxMessage.IndexOf(@"ALL_CONTACTS\MAILBOXES\", 0, StringComparison.OrdinalIgnoreCase) == 0))
                                {
                                    bMainMailboxName = true;
                                }
                            }
                            // Collects every directory segment of the relative path except the
                            // last, so "Alice\Inbox\Work\mbox" gives "Alice\Inbox\Work". A file
                            // directly under the source directory gives an empty hierarchy. The
                            // loop runs only when strSourceDirectory contains a backslash, and
                            // intLastfIndex then holds each segment's separator position.
                            intLastfIndex = strSourceDirectory.LastIndexOf('\\');
                            if (intLastfIndex != -1)
                            {
                                while ((intLastfIndex != -1))
                                {
                                    intLastfIndex = strMailboxMessage.IndexOf('\\');
                                    if (intLastfIndex != -1)
                                    {
                                        string strMigratedFolder1 = strMailboxMessage.Substring(0, intLastfIndex);
                                        if ((strFolderHierarchy.Length == 0))
                                        {
                                            strFolderHierarchy += strMigratedFolder1;
                                        }
                                        else
                                        {
                                            strFolderHierarchy += @"\" + strMigratedFolder1;
                                        }
                                        strMailboxMessage = strMailboxMessage.Remove(0, intLastfIndex + 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Per-file context is left in class fields before the destination is
                        // chosen: the hierarchy, the top folder name and the two flags. Strings
                        // are immutable, so stripping strFolderHierarchy later does not change the
                        // hierarchy already stored here.
                        strGetNotesFolderPath = strFolderHierarchy;

                        // Both start as empty folder objects. FolderExists may set
                        // objDestEWSFolder to null, and the file goes on to MappedMailboxFolder
                        // with whatever value is left.
                        ExchangeFolderInfo objDestEWSFolder = new ExchangeFolderInfo();
                        ExchangeFolderInfo objParentEWSFolder = new ExchangeFolderInfo();
                        strNodeMailboxNameList = strFolderHierarchy;
                        strNodeMailboxName = strMailboxFolderName;

                        bNodeDataFiles = bIsSingleImport;
                        bScannerDataFiles = bMainMailboxName;

                        try
                        {
                            string strFolderPath = strFolderHierarchy;
                            // Outlook mode maps the hierarchy onto the mailbox's own folders. The
                            // other mode creates one flat, label-prefixed folder per hierarchy
                            // directly under the URI.
                            if (optEWSOutlook.Checked)
                            {
                                // The top mailbox folder is removed everywhere it appears followed
                                // by a backslash: with "Alice", "Alice\Inbox\Work" becomes
                                // "Inbox\Work". A hierarchy that is just "Alice" has no trailing
                                // backslash and is left as it is.
                                if (bIsSingleImport)
                                {
                                    if (strMailboxFolderName.Length > 0)
                                    {
                                        strFolderPath = strFolderPath.Replace(strMailboxFolderName + @"\", "");
                                        strFolderHierarchy = strFolderPath;
                                    }
                                    // English names in lower case. They are overwritten with the
                                    // UI language's names when localized folder names are turned
                                    // on.
                                    string strDeletedItems = "deleted items";
                                    string strInbox = "inbox";
                                    string strOutbox = "outbox";
                                    string strDrafts = "drafts";
                                    string strSentItems = "sent items";
                                    string strCalendar = "calendar";
                                    string strContacts = "contacts";
                                    if (chkLocalizedFolderNames.Checked)
                                    {
                                        GetLocalizedFolderNames(ref strDeletedItems, ref strInbox, ref strOutbox, ref strDrafts, ref strSentItems, ref strCalendar, ref strContacts);
                                    }
                                    try
                                    {
                                        // strOriginalPath keeps the stripped hierarchy for the
                                        // suffix tests, while strFolderPath may be cut further
                                        // before it becomes a folder name.
                                        string strOriginalPath = strFolderHierarchy;
                                        bool bPublicFolder = false;
                                        // Public folder route. A leading "Folders" is dropped
                                        // together with the separator after it, 8 characters, so
                                        // "Folders\Team\News" becomes "Team\News". A hierarchy of
                                        // eight characters or fewer that starts with "Folders"
                                        // skips the file.
                                        if (bMainMailboxName)
                                        {
                                            try
                                            {
                                                if (strFolderHierarchy.IndexOf("Folders", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                                {
                                                    if (strFolderHierarchy.Length > 8)
                                                    {
                                                        strFolderHierarchy = strFolderHierarchy.Remove(0, 8);
                                                        strFolderPath = strFolderPath.Remove(0, 8);
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                                bPublicFolder = true;
                                                // The folder is found or created under the public
                                                // folders root, with backslashes turned into
                                                // hyphens. It is typed as a note or task folder when
                                                // the original path ends in "notes" or "tasks". Any
                                                // failure that reaches the outer catch clears
                                                // bPublicFolder and sends the file down the mailbox
                                                // route instead.
                                                objParentEWSFolder = Client.GetFolderInfo("publicfoldersroot");
                                                if (!(strOriginalPath.ToLower().EndsWith("tasks") || strOriginalPath.ToLower().EndsWith("notes")))
                                                {
                                                    string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                    try
                                                    {
                                                        // If creating the named folder fails, the folder
                                                        // named by strDefaultFolderName is found or created
                                                        // under the same parent instead.
                                                        Client.FolderExists(objParentEWSFolder.Uri, strEWSFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                        {
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strEWSFolderName);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Client.FolderExists(objParentEWSFolder.Uri, strDefaultFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strDefaultFolderName);
                                                    }
                                                }
                                                else if (strOriginalPath.ToLower().EndsWith("notes"))
                                                {
                                                    string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                    try
                                                    {
                                                        Client.FolderExists(objParentEWSFolder.Uri, strEWSFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                        {
                                                            // The slash separator setting is switched off only
                                                            // for the typed creation and turned back on right
                                                            // after it.
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strEWSFolderName, ExchangeFolderType.Note);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Client.FolderExists(objParentEWSFolder.Uri, strDefaultFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strDefaultFolderName, ExchangeFolderType.Note);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                                else if (strOriginalPath.ToLower().EndsWith("tasks"))
                                                {
                                                    string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                    try
                                                    {
                                                        Client.FolderExists(objParentEWSFolder.Uri, strEWSFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strEWSFolderName, ExchangeFolderType.Task);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Client.FolderExists(objParentEWSFolder.Uri, strDefaultFolderName, out objDestEWSFolder);
                                                        if (objDestEWSFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            objDestEWSFolder = Client.CreateFolder(objParentEWSFolder.Uri, strDefaultFolderName, ExchangeFolderType.Task);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                bPublicFolder = false;
                                            }
                                        }
                                        // Mailbox route, tried in order. A path that ends in a
                                        // well-known name maps straight onto that folder with no
                                        // subfolder, so "Inbox\Sent" ends in "sent" and goes to
                                        // Sent Items. Otherwise, a path containing a well-known
                                        // name plus a backslash loses that segment, and the rest
                                        // becomes a hyphenated subfolder of that folder. Anything
                                        // else becomes a hyphenated folder under the root.
                                        if (!bPublicFolder)
                                        {
                                            // Suffix tests use the lower-cased path, and both the
                                            // English and the localized names count. So
                                            // "Archive\Posteingang" maps to the Inbox when the
                                            // German names are in use.
                                            if (strOriginalPath.ToLower().EndsWith("notes"))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.NotesUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("tasks"))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.TasksUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("inbox") || strOriginalPath.ToLower().EndsWith(strInbox.ToLower()))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.InboxUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("deleted items") || strOriginalPath.ToLower().EndsWith(strDeletedItems.ToLower()))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.DeletedItemsUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("drafts") || strOriginalPath.ToLower().EndsWith(strDrafts.ToLower()))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.DraftsUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("sent items") || strOriginalPath.ToLower().EndsWith("sent") || strOriginalPath.ToLower().EndsWith(strSentItems.ToLower()))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.SentItemsUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("outbox") || strOriginalPath.ToLower().EndsWith(strOutbox.ToLower()))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.OutboxUri);
                                            }
                                            else if (strOriginalPath.ToLower().EndsWith("journal"))
                                            {
                                                objDestEWSFolder = Client.GetFolderInfo(Mailbox.JournalUri);
                                            }
                                            else if (strFolderPath.IndexOf(@"notes\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Remove(strFolderPath.IndexOf(@"notes\", StringComparison.OrdinalIgnoreCase), 6);
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.NotesUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.NotesUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"tasks\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Remove(strFolderPath.IndexOf(@"tasks\", StringComparison.OrdinalIgnoreCase), 6);
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.TasksUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.TasksUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"inbox\", StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strInbox + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                if (strFolderPath.IndexOf(strInbox + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int pos = strFolderPath.IndexOf(strInbox + @"\", StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(pos, strInbox.Length + 1);
                                                }
                                                int intIndex = strFolderPath.IndexOf(@"Inbox\", StringComparison.OrdinalIgnoreCase);
                                                if (intIndex != -1)
                                                {
                                                    strFolderPath = strFolderPath.Remove(intIndex, 6);
                                                }
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.InboxUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.InboxUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"deleted items\", StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strDeletedItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                if (strFolderPath.IndexOf(strDeletedItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int pos = strFolderPath.IndexOf(strDeletedItems + @"\", StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(pos, strDeletedItems.Length + 1);
                                                }
                                                int intIndex = strFolderPath.IndexOf(@"Deleted Items\", StringComparison.OrdinalIgnoreCase);
                                                if (intIndex != -1)
                                                {
                                                    strFolderPath = strFolderPath.Remove(intIndex, 14);
                                                }
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.DeletedItemsUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.DeletedItemsUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"drafts\", StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strDrafts + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                if (strFolderPath.IndexOf(strDrafts + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int pos = strFolderPath.IndexOf(strDrafts + @"\", StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(pos, strDrafts.Length + 1);
                                                }
                                                int intIndex = strFolderPath.IndexOf(@"Drafts\", StringComparison.OrdinalIgnoreCase);
                                                if (intIndex != -1)
                                                {
                                                    strFolderPath = strFolderPath.Remove(intIndex, 7);
                                                }
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.DraftsUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.DraftsUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"sent items\", StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(@"sent\", StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strSentItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                if (strFolderPath.IndexOf(strSentItems + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int pos = strFolderPath.IndexOf(strSentItems + @"\", StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(pos, strSentItems.Length + 1);
                                                }
                                                int intIndex = strFolderPath.IndexOf(@"Sent Items\", StringComparison.OrdinalIgnoreCase);
                                                if (intIndex != -1)
                                                {
                                                    strFolderPath = strFolderPath.Remove(intIndex, 11);
                                                }
                                                intIndex = strFolderPath.IndexOf(@"Sent\", StringComparison.OrdinalIgnoreCase);
                                                if (intIndex != -1)
                                                {
                                                    strFolderPath = strFolderPath.Remove(intIndex, 5);
                                                }
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.SentItemsUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.SentItemsUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"outbox\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Remove(strFolderPath.IndexOf(@"outbox\", StringComparison.OrdinalIgnoreCase), 7);
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.OutboxUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.OutboxUri, strEWSFolderName);
                                            }
                                            else if (strFolderPath.IndexOf(@"journal\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Remove(strFolderPath.IndexOf(@"journal\", StringComparison.OrdinalIgnoreCase), 8);
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                Client.FolderExists(Mailbox.JournalUri, strEWSFolderName, out objDestEWSFolder);
                                                if (objDestEWSFolder == null)
                                                    objDestEWSFolder = Client.CreateFolder(Mailbox.JournalUri, strEWSFolderName);
                                            }
                                            else
                                            {
                                                // Everything else becomes a flat folder under the
                                                // mailbox root: "Projects\Active" becomes
                                                // "Projects-Active". A failure is logged and the
                                                // file still goes on.
                                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                                try
                                                {
                                                    Client.FolderExists(Mailbox.RootUri, strEWSFolderName, out objDestEWSFolder);
                                                    if (objDestEWSFolder == null)
                                                        objDestEWSFolder = Client.CreateFolder(Mailbox.RootUri, strEWSFolderName);
                                                }
                                                catch (Exception ex)
                                                {
                                                    blnMigrationError = true;
                                                    append_update_log(srcMboxFiles[j] + " " + ex.Message);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Failures in the mailbox route, including GetFolderInfo
                                        // on a well-known URI, are logged here, and the file still
                                        // proceeds.
                                        blnMigrationError = true;
                                        append_update_log(srcMboxFiles[j] + " " + ex.Message);
                                    }
                                }
                                else
                                {
                                    // Outlook mode without top-folder stripping keeps the whole
                                    // hierarchy in one flat name under the root: "Alice\Inbox"
                                    // becomes "Alice-Inbox".
                                    string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                    try
                                    {
                                        Client.FolderExists(Mailbox.RootUri, strEWSFolderName, out objDestEWSFolder);
                                        if (objDestEWSFolder == null)
                                            objDestEWSFolder = Client.CreateFolder(Mailbox.RootUri, strEWSFolderName);
                                    }
                                    catch (Exception ex)
                                    {
                                        blnMigrationError = true;
                                        append_update_log(srcMboxFiles[j] + " " + ex.Message);
                                    }
                                }
                            }
                            else
                            {
                                // Non-Outlook mode puts the run label in front of the flat name
                                // and finds or creates that folder directly under the chosen URI.
                                // With label "user-Export" and hierarchy "Alice\Inbox", the folder
                                // is "user-Export-Alice-Inbox".
                                ewsUri = String.Empty;
                                if (!optUseNotesFolders.Visible)
                                {
                                    ewsUri = Mailbox.RootUri;
                                }
                                else if (optUseNotesFolders.Checked)
                                {
                                    ewsUri = Mailbox.RootUri;
                                }
                                else
                                {
                                    ewsUri = "EWS/Exchange.asmx";
                                }
                                string strEWSFolderName = strFolderPath.Replace(@"\", "-");
                                string strFullFolderName = strSrcDirectory + "-" + strEWSFolderName;
                                Client.FolderExists(ewsUri, strFullFolderName, out objDestEWSFolder);
                                if (objDestEWSFolder == null)
                                    objDestEWSFolder = Client.CreateFolder(ewsUri, strFullFolderName);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while choosing the destination is logged, but the file is
                            // still handed on below.
                            blnMigrationError = true;
                            append_update_log(srcMboxFiles[j] + " " + ex.Message);
                        }

                        // MappedMailboxFolder receives the file index and its result becomes the
                        // destination passed to ReadFolderStructure. The intArrayCount value, the
                        // srcFoldersList entry and the full file path are passed along with it.
                        objDestEWSFolder = MappedMailboxFolder(j, objDestEWSFolder);
                        ReadFolderStructure(intArrayCount, 24, null, "", srcFoldersList[j].ToString(), "", objDestEWSFolder, null, null, null, srcMboxFiles[j].ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failure anywhere in the per-file work lands here. It is logged with
                        // the file path, flags the run, and the loop moves on to the next file.
                        blnMigrationError = true;
                        append_update_log(srcMboxFiles[j] + " " + ex.Message);
                    }
                }

                // The summary text depends only on m_cancel. The error flag adds a second message
                // box after the first.
                string strMigrationResult = String.Empty;
                if (m_cancel)
                {
                    strMigrationResult = "已取消导出操作!";
                }
                else
                {
                    strMigrationResult = "导出完成!";
                }
                // The destination label is the trimmed Global.Text, left out in Outlook mode, and
                // it follows a dashed line in the message.
                string strDestinationMailbox = Global.Text.Trim();
                if (optEWSOutlook.Checked)
                {
                    strDestinationMailbox = String.Empty;
                }
                strMigrationResult += string.Concat("\n" + "------------------------------------" + "\n", strDestinationMailbox);
                try
                {
                    // Two log lines close the run: the destination, then a completed or unfinished
                    // note chosen by m_cancel. Failures while logging are ignored.
                    string strLogMessage = "导出到 Microsoft Exchange Server: " + strDestinationMailbox;
                    append_update_log(strLogMessage);
                    if (m_cancel)
                    {
                        append_update_log("导出操作未完成...");
                    }
                    else
                    {
                        append_update_log("导出迁移邮件到Exchange服务器完成");
                    }
                }
                catch
                {
                }

                // Controls are reset before any message box is shown.
                reset_controls();
                TopMostMessageBox.Show(strMigrationResult, strMessageBoxCaption);
                // The flag is set by every logged per-file failure above, and it adds a second box
                // with the error notice.
                if (blnMigrationError)
                {
                    strMigrationResult = "导出迁移邮件到Exchange服务器完成，并提示错误信息。导出操作未完成...";
                    TopMostMessageBox.Show(strMigrationResult, strMessageBoxCaption);
                }

                // Log.txt under strLogFilePath is opened in Notepad only if it exists, and
                // Process.Start returns without waiting for Notepad.
                string strLogFile = strLogFilePath + @"\Log.txt";
                if (File.Exists(strLogFile))
                {
                    Process.Start("NOTEPAD.EXE", strLogFile);
                }
            }
            catch (Exception ex)
            {
                // Controls are reset here too, so the form is usable again after a run that ended
                // early.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                reset_controls();
            }
        }

        // EWS run state shared with StartMigration (MainWindow.ExchangeUpload.cs): one field, ImportEWS's name over it
        private ExchangeMailboxInfo mailboxInfo;
        /// <summary>
        /// Replaced per file in the Google Suite single-destination branch. From then on, every
        /// well-known folder URI read through it belongs to the impersonated mailbox.
        /// </summary>
        private ExchangeMailboxInfo Mailbox { get { return mailboxInfo; } set { mailboxInfo = value; } }
        // the run's base folder on the server (field exchangeFolderInfo, MaildirMigrator/MainWindow.cs); by ref, for FolderExists(..., out ...)
        private ref ExchangeFolderInfo destBaseFolder { get { return ref exchangeFolderInfo; } }
        /// <summary>
        /// Same storage as destBaseFolder: assigning here, or passing it as an out argument,
        /// changes exchangeFolderInfo under both names.
        /// </summary>
        private ref ExchangeFolderInfo objEWSRootFolder { get { return ref exchangeFolderInfo; } }
        private string strFallbackFolderName;
        /// <summary>
        /// Read in ImportEWS only as the fallback public folder name, used when a named public
        /// folder cannot be created.
        /// </summary>
        private string strDefaultFolderName { get { return strFallbackFolderName; } set { strFallbackFolderName = value; } }
        private System.Collections.Generic.List<string> mailboxAddresses = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Addresses indexed in step with strMailboxArray. The entry at a matched index is
        /// impersonated as an SMTP address, and its mailbox info is fetched.
        /// </summary>
        private System.Collections.Generic.List<string> strMailboxArray2 { get { return mailboxAddresses; } set { mailboxAddresses = value; } }
        private string strSaveLogFile;
        /// <summary>
        /// Holds the run label built at the start of ImportEWS, which is Global.Text, a hyphen and
        /// the source directory's last segment. Non-Outlook folder names begin with it.
        /// </summary>
        private string strSrcDirectory { get { return strSaveLogFile; } set { strSaveLogFile = value; } }
        /// <summary>
        /// Ends each pass holding that file's directory hierarchy relative to the source directory,
        /// before the top folder is stripped. It is stored in strFolderName.
        /// </summary>
        private string strGetNotesFolderPath { get { return strFolderName; } set { strFolderName = value; } }
        private string g_strParentFolder;
        /// <summary>
        /// Set per file to the same unstripped hierarchy.
        /// </summary>
        private string strNodeMailboxNameList { get { return g_strParentFolder; } set { g_strParentFolder = value; } }
        private string g_strMailboxFolder;
        /// <summary>
        /// Set per file to strMailboxFolderName, which carries over from earlier files until a new
        /// top folder or mailbox is seen.
        /// </summary>
        private string strNodeMailboxName { get { return g_strMailboxFolder; } set { g_strMailboxFolder = value; } }
        private bool g_blStripTopFolder;
        /// <summary>
        /// Set per file to bIsSingleImport, which is true when the top folder is to be removed from
        /// the hierarchy.
        /// </summary>
        private bool bNodeDataFiles { get { return g_blStripTopFolder; } set { g_blStripTopFolder = value; } }
        private bool g_blIsSubFolder;
        /// <summary>
        /// Set per file to true when the relative path starts with ALL_CONTACTS\MAILBOXES\, the
        /// case routed to public folders.
        /// </summary>
        private bool bScannerDataFiles { get { return g_blIsSubFolder; } set { g_blIsSubFolder = value; } }

        /// <summary>
        /// The well-known folder names as a localized Outlook / Exchange names them in the language of this
        /// machine's UI, for source folders that carry them. A language not listed keeps the names given.
        /// </summary>
        private void GetLocalizedFolderNames(ref string strDeletedItems, ref string strInbox, ref string strOutbox, ref string strDrafts, ref string strSentItems, ref string strCalendar, ref string strContacts)
        {
            string[] names;
            // Keys on the UI culture's two-letter language, so zh-CN and zh-TW both report "zh"
            // and share a row. A language without a row returns before any parameter is touched,
            // leaving the English defaults in place.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "zh": names = new[] { "已删除邮件", "收件箱", "发件箱", "草稿", "已发送邮件", "日历", "联系人" }; break;
                case "de": names = new[] { "Gelöschte Elemente", "Posteingang", "Postausgang", "Entwürfe", "Gesendete Elemente", "Kalender", "Kontakte" }; break;
                case "fr": names = new[] { "Éléments supprimés", "Boîte de réception", "Boîte d'envoi", "Brouillons", "Éléments envoyés", "Calendrier", "Contacts" }; break;
                case "es": names = new[] { "Elementos eliminados", "Bandeja de entrada", "Bandeja de salida", "Borradores", "Elementos enviados", "Calendario", "Contactos" }; break;
                case "it": names = new[] { "Posta eliminata", "Posta in arrivo", "Posta in uscita", "Bozze", "Posta inviata", "Calendario", "Contatti" }; break;
                case "nl": names = new[] { "Verwijderde items", "Postvak IN", "Postvak UIT", "Concepten", "Verzonden items", "Agenda", "Contactpersonen" }; break;
                default: return;
            }
            // Writes all seven refs from the chosen row by position, in parameter order: deleted
            // items, inbox, outbox, drafts, sent items, calendar, contacts. Each row must keep
            // exactly this order and length. With de-DE, strInbox becomes "Posteingang", and
            // ImportEWS then treats paths ending in "posteingang" as the Inbox.
            strDeletedItems = names[0];
            strInbox = names[1];
            strOutbox = names[2];
            strDrafts = names[3];
            strSentItems = names[4];
            strCalendar = names[5];
            strContacts = names[6];
        }
    }
}
