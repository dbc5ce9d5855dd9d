/*
 * Copies local mailbox sources into an Exchange mailbox through the Aspose.Email EWS client.
 * StartMigration walks srcMboxFiles in order and skips entries hit by the exclusion list. For each
 * remaining entry it works out a destination Exchange folder, finds or creates it, and passes that
 * folder, the entry and its paired srcFoldersList item to ReadFolderStructure. When several
 * mailboxes are in play, an entry's top directory name can be matched to an address so the client
 * impersonates that user and refreshes mailboxInfo, whose URIs then steer folder placement. Form
 * fields carry the shared state, and per-entry failures are logged and flagged in
 * blSomeFoldersToBeRemoved.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Work runs in one pass over srcMboxFiles. An exception on a single entry is written to
        /// the log with that entry's path and the loop goes on. An exception outside the per-entry
        /// handlers shows its message in a plain message box and stops the progress display. The
        /// cancel flag is tested here only once per entry, before that entry's destination is
        /// built, so an entry already past that point is taken through to ReadFolderStructure.
        /// </summary>
        private void StartMigration()
        {
            // Catches failures in the setup before the loop and in the summary after it. The loop
            // body has its own handlers.
            try
            {
                // The destination folder name is the text box value, then pool string 22460, then
                // the last backslash segment of the source directory. Example: a source directory
                // C:\mail\box1 gives segment box1, so the name is the text box value followed by
                // 22460 and box1. A source directory without a backslash adds nothing after 22460.
                string strProgressFileName = tbProgressFile.Text;

                string strSubDirs = string.Empty;

                int Pos = strSourceDirectory.LastIndexOf('\\');
                if (Pos != -1) strSubDirs = strSourceDirectory.Substring(Pos + 1);

                strProgressFileName += StringPool.Table.Get(22460) + strSubDirs;

                // strSaveLogFile keeps this composed name. When create-root is unchecked, it
                // becomes the prefix of every per-entry folder name created under the base folder.
                strSaveLogFile = strProgressFileName;

                // l is the offset where an entry's path goes past the source directory, and l + 1
                // skips the backslash after it. Example: for source C:\m, l is 4 and C:\m\a\b
                // gives a\b from l + 1. l is recomputed per entry when no source folder is
                // selected.
                int l = strSourceDirectory.Length;

                // The flag starts true and is only ever cleared, by the create-root scans below.
                // Nothing in this method sets it back to true, so once cleared it stays cleared
                // for later entries.
                bool blListSubFoldersUnderOne = true;

                // theClient and stBaseDestFolder are only assigned when a real migration runs.
                // They are reassigned per mailbox in the list-only, multiple-mailbox branch.
                IEWSClient theClient;
                string stBaseDestFolder;

                // Get and check the destination folder
                if ((cbJustList.Checked == false))
                {
                    // theClient is the same object as Client, so any impersonation applied to
                    // Client also affects calls made through theClient.
                    theClient = Client;
                    stBaseDestFolder = string.Empty;

                    // The base is the mailbox root when the root-folder box is hidden or checked.
                    // Otherwise it is the folder named by pool string 29388.
                    if (cbRootFolder.Visible == false) stBaseDestFolder = mailboxInfo.RootUri;
                    else
                    {
                        if (cbRootFolder.Checked == true) stBaseDestFolder = mailboxInfo.RootUri;
                        else stBaseDestFolder = StringPool.Table.Get(29388);
                    }

                    // Scan of all entries. The backslash found at or after offset l is the one
                    // just past the source directory, so the text after it is the entry's relative
                    // path. The first entry's relative path, cut at its first pool string 4482,
                    // becomes the proposed name. Any later entry whose relative path does not
                    // begin with that name clears blListSubFoldersUnderOne and ends the scan. An
                    // empty proposed name matches every path, because IndexOf of an empty string
                    // returns 0.
                    if (cbCreateRoot.Checked == true)
                    {
                        try
                        {
                            string strParentFolderURI = string.Empty;
                            string strProposedFolderName = string.Empty;

                            for (int y = 0; y < srcMboxFiles.Count; y++)
                            {
                                Pos = srcMboxFiles[y].ToString().IndexOf('\\', l);
                                if (Pos != -1)
                                {
                                    strParentFolderURI = srcMboxFiles[y].ToString().Substring(Pos + 1);

                                    // For y = 0 no comparison is made, so a single entry always
                                    // leaves the flag true.
                                    if (y > 0)
                                    {
                                        if (strParentFolderURI.IndexOf(strProposedFolderName, 0) != 0)
                                        {
                                            blListSubFoldersUnderOne = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        strProposedFolderName = strParentFolderURI;
                                        Pos = strProposedFolderName.IndexOf(StringPool.Table.Get(4482), 0);
                                        if (Pos != -1) strProposedFolderName = strProposedFolderName.Substring(0, Pos);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // With create-root checked, destBaseFolder is the existing base folder
                        // itself. Nothing is created here.
                        destBaseFolder = theClient.GetFolderInfo(stBaseDestFolder);
                    }
                    else
                    {
                        // a run again: the top folder of the first is there
                        theClient.FolderExists(stBaseDestFolder, strProgressFileName, out destBaseFolder);
                        // FolderExists leaves destBaseFolder null when no child has the composed
                        // name, and only then is the child created under the base. Each distinct
                        // last segment of the source directory therefore maps to its own child
                        // folder.
                        if (destBaseFolder == null) destBaseFolder = theClient.CreateFolder(stBaseDestFolder, strProgressFileName);
                    }
                }

                // These values carry over between iterations. strMailboxFolder is the top
                // directory of the current mailbox and is stripped from folder paths.
                // strLastMailbox keeps the mailbox log lines from repeating for consecutive
                // entries. strMyFolderK and nRecurseK count consecutive entries in the same parent
                // directory.
                string strMailboxFolder = string.Empty;
                string strLastMailbox = string.Empty;
                string strMyFolderK = string.Empty;
                int nRecurseK = 0;

                // srcMboxFiles[x] and srcFoldersList[x] are used as a pair, so both lists must
                // have the same order and at least the same count.
                for (int x = 0; x < srcMboxFiles.Count; x++)
                {
                    // Reset for every entry. It is set true when the mailbox's top directory must
                    // be removed from the destination path.
                    bool blStripTopFolder = false;

                    try
                    {
                        // Exclusion matching: the text box is split on commas, empty pieces are
                        // dropped and each piece is trimmed. An entry is skipped when any piece
                        // occurs anywhere in its full path, ignoring case. Example: with the list
                        // "Junk, Spam", both C:\m\Junk.mbox and C:\m\OldJunk\x are skipped. A
                        // piece that is only spaces trims to empty and is ignored.
                        if (cbFilterFolders.Checked == true)
                        {
                            try
                            {
                                if (cbExcludeFolders.Checked == true)
                                {
                                    string strMboxFile = srcMboxFiles[x].ToString();
                                    bool blExcluded = false;
                                    string strExcludeList = tbExcludeFolders.Text;
                                    string[] strExcludes = strExcludeList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                                    for (int y = 0; y < strExcludes.Length; y++)
                                    {
                                        string strExclude = strExcludes[y].Trim();
                                        if (strMboxFile.Length > 0 && strExclude.Length > 0)
                                        {
                                            if (strMboxFile.IndexOf(strExclude, 0, System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                blExcluded = true;
                                                break;
                                            }
                                        }
                                    }

                                    // continue inside the try still moves the for loop on to the
                                    // next entry.
                                    if (blExcluded == true) continue;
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

                    string strTopFolder;
                    int nSlash;

                    // In list-only mode with several mailboxes, each entry is bound to a mailbox
                    // by its top directory. The destination base is then rebuilt for that mailbox.
                    if (cbJustList.Checked == true)
                    {
                        if (blMultipleMailboxes == true)
                        {
                            try
                            {
                                blStripTopFolder = true;
                                string strMailbox = string.Empty;

                                // The top directory is the first segment after the source
                                // directory. Example: source C:\m and entry C:\m\alice\Inbox give
                                // alice. An entry lying directly in the source directory with no
                                // further segment ends up with its own file name as the top
                                // directory.
                                strTopFolder = srcMboxFiles[x].ToString();
                                strTopFolder = strTopFolder.Substring(strSourceDirectory.Length + 1);
                                nSlash = strTopFolder.IndexOf('\\');
                                if (nSlash != -1) strTopFolder = strTopFolder.Substring(0, nSlash);

                                // An empty top directory, for example from a doubled backslash,
                                // means the entry is skipped.
                                if (strTopFolder == "") continue;

                                // A prefix test in either direction combined with equal lengths
                                // amounts to a case-insensitive equality. The first equal name
                                // wins, and mailboxAddresses supplies the address at the same
                                // index. If the second IndexOf throws because the top directory is
                                // longer than a name, the exception is swallowed and the next name
                                // is tried.
                                for (int y = 0; y < mailboxFolderNames.Count; y++)
                                {
                                    try
                                    {
                                        if (strTopFolder.IndexOf(mailboxFolderNames[y], 0, strTopFolder.Length, System.StringComparison.OrdinalIgnoreCase) == 0 || mailboxFolderNames[y].IndexOf(strTopFolder, 0, strTopFolder.Length, System.StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (mailboxFolderNames[y].Length == strTopFolder.Length)
                                            {
                                                strMailbox = mailboxAddresses[y];
                                                break;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // An entry whose top directory matches no known mailbox name is
                                // skipped without logging.
                                if (strMailbox != "")
                                {
                                    try
                                    {
                                        // One retry. If the error message contains pool string
                                        // 29429, or 29508 on connection type 24, the client is
                                        // reconnected first. Otherwise the retry waits 5 seconds.
                                        // A second failure reaches the catch below, which logs the
                                        // entry and skips it.
                                        try
                                        {
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, strMailbox);
                                            strImpersonatedUser = strMailbox;
                                        }
                                        catch (Exception ex)
                                        {
                                            if (ex.Message.IndexOf(StringPool.Table.Get(29429), 0) != -1 || (ex.Message.IndexOf(StringPool.Table.Get(29508), 0) != -1 && nConnectionType == 24))
                                                ReconnectClient();
                                            else
                                                Thread.Sleep(5000);

                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, strMailbox);
                                            strImpersonatedUser = strMailbox;
                                        }

                                        // mailboxInfo now describes the impersonated mailbox. Its
                                        // RootUri and special-folder URIs decide where this
                                        // entry's folders are created.
                                        mailboxInfo = Client.GetMailboxInfo(strMailbox);

                                        string strUser = strMailbox;
                                        // The two log lines, top directory and mailbox address,
                                        // are written only when the address differs from the
                                        // previous entry's. strMailboxFolder is updated at the
                                        // same moment.
                                        if (strUser != strLastMailbox)
                                        {
                                            if (strUser.Length > 0)
                                            {
                                                try
                                                {
                                                    string strLogLine = StringPool.Table.Get(29515) + StringPool.Table.Get(18721) + strTopFolder;
                                                    WriteToLogFile(strLogLine);
                                                    strLogLine = StringPool.Table.Get(29566) + StringPool.Table.Get(18721) + strUser;
                                                    WriteToLogFile(strLogLine);
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            strMailboxFolder = strTopFolder;
                                            strLastMailbox = strUser;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The flag only triggers the extra warning message at the
                                        // end. The failed entry is skipped.
                                        blSomeFoldersToBeRemoved = true;
                                        WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }

                                // Same destination setup as before the loop, repeated so that the
                                // base folder belongs to the mailbox just impersonated.
                                theClient = Client;
                                stBaseDestFolder = string.Empty;

                                if (cbRootFolder.Visible == false) stBaseDestFolder = mailboxInfo.RootUri;
                                else
                                {
                                    if (cbRootFolder.Checked == true) stBaseDestFolder = mailboxInfo.RootUri;
                                    else stBaseDestFolder = StringPool.Table.Get(29388);
                                }

                                if (cbCreateRoot.Checked == true)
                                {
                                    try
                                    {
                                        string strParentFolderURI = string.Empty;
                                        string strProposedFolderName = string.Empty;

                                        // The same all-entries scan as before the loop. It scans
                                        // every entry again, not only this mailbox's, and it can
                                        // only clear blListSubFoldersUnderOne.
                                        for (int y = 0; y < srcMboxFiles.Count; y++)
                                        {
                                            Pos = srcMboxFiles[y].ToString().IndexOf('\\', l);
                                            if (Pos != -1)
                                            {
                                                strParentFolderURI = srcMboxFiles[y].ToString().Substring(Pos + 1);

                                                if (y > 0)
                                                {
                                                    if (strParentFolderURI.IndexOf(strProposedFolderName, 0) != 0)
                                                    {
                                                        blListSubFoldersUnderOne = false;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    strProposedFolderName = strParentFolderURI;
                                                    Pos = strProposedFolderName.IndexOf(StringPool.Table.Get(4482), 0);
                                                    if (Pos != -1) strProposedFolderName = strProposedFolderName.Substring(0, Pos);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    destBaseFolder = theClient.GetFolderInfo(stBaseDestFolder);
                                }
                                else
                                {
                                    // Without create-root, the child named after the progress file
                                    // is looked up or created in this mailbox's base.
                                    theClient.FolderExists(stBaseDestFolder, strProgressFileName, out destBaseFolder);
                                    if (destBaseFolder == null) destBaseFolder = theClient.CreateFolder(stBaseDestFolder, strProgressFileName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // With a single mailbox in list-only mode, stripping is on only while
                            // all entries still share one top name.
                            if (blListSubFoldersUnderOne == true) blStripTopFolder = true;
                        }
                    }
                    else
                    {
                        // In migration mode with several mailboxes sharing one top name, the top
                        // directory becomes strMailboxFolder and stripping is enabled. This
                        // applies only when a backslash follows it, so an entry lying directly in
                        // the source directory is not stripped.
                        if ((blMultipleMailboxes == true) && (blListSubFoldersUnderOne == true))
                        {
                            strTopFolder = srcMboxFiles[x].ToString();
                            strTopFolder = strTopFolder.Substring(strSourceDirectory.Length + 1);
                            nSlash = strTopFolder.IndexOf('\\');
                            if (nSlash != -1)
                            {
                                strTopFolder = strTopFolder.Substring(0, nSlash);
                                strMailboxFolder = strTopFolder;
                                blStripTopFolder = true;
                            }
                        }
                        else if ((blMultipleMailboxes == false) && (blListSubFoldersUnderOne == true))
                        {
                            blStripTopFolder = true;
                        }
                    }

                    try
                    {
                        // Stops before any destination work for this entry. The summary message
                        // then reports cancellation.
                        if (blCancelMigration == true) break;

                        try
                        {
                            // When no single source folder is selected, the source directory is
                            // re-derived from each entry. It becomes the path up to the first pool
                            // string 4482 found from index 3 on, or else the first 3 characters. l
                            // follows, so the relative-path steps below use this per-entry base.
                            if (strSelectedSourceFolder.Length == 0)
                            {
                                int nCurPos = srcMboxFiles[x].ToString().IndexOf(StringPool.Table.Get(4482), 3);
                                if (nCurPos != -1)
                                {
                                    strSourceDirectory = srcMboxFiles[x].ToString().Substring(0, nCurPos);
                                    l = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[x].ToString().Substring(0, 3);
                                    l = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        // szFolderName2 receives the entry's parent directory. When it exceeds 40
                        // characters it keeps only the last 40 and gets pool string 7318 in front.
                        // Example: a 55-character parent loses its first 15 characters. If the
                        // relative path lacks pool string 4482, szFolderName2 keeps its previous
                        // value.
                        strFolderName = string.Empty;

                        if ((l + 1) < srcMboxFiles[x].ToString().Length)
                        {
                            string strSubPath = srcMboxFiles[x].ToString().Substring(l + 1);

                            int nPos = strSubPath.LastIndexOf(StringPool.Table.Get(4482));

                            if (nPos != -1)
                            {
                                strSubPath = strSubPath.Substring(0, nPos);
                                strFolderName = strSubPath;

                                int nPos1 = srcMboxFiles[x].ToString().LastIndexOf('\\');
                                szFolderName2 = srcMboxFiles[x].ToString().Substring(0, nPos1);

                                if (szFolderName2.Length > 40)
                                {
                                    szFolderName2 = szFolderName2.Remove(0, szFolderName2.Length - 40);
                                    szFolderName2 = StringPool.Table.Get(7318) + szFolderName2;
                                }
                            }
                        }
                        else
                        {
                            // Reached when the entry is not longer than the source directory plus
                            // one character. The parent directory is still derived the same way.
                            int nPos1 = srcMboxFiles[x].ToString().LastIndexOf('\\');
                            szFolderName2 = srcMboxFiles[x].ToString().Substring(0, nPos1);

                            if (szFolderName2.Length > 40)
                            {
                                szFolderName2 = szFolderName2.Remove(0, szFolderName2.Length - 40);
                                szFolderName2 = StringPool.Table.Get(7318) + szFolderName2;
                            }
                        }

                        string strMyFolder1 = string.Empty;

                        // nRecurseK counts how many consecutive entries share the same parent
                        // directory, restarting at 1 when the parent changes. Example: parents A,
                        // A, B, B, B give 1, 2, 1, 2, 3. The first entry gets 1 because
                        // strMyFolderK starts empty. A path without any backslash gets the loop
                        // index instead.
                        int nPos2 = srcMboxFiles[x].ToString().LastIndexOf('\\');

                        if (nPos2 != -1)
                        {
                            strMyFolder1 = srcMboxFiles[x].ToString().Substring(0, nPos2);
                            if (strMyFolder1 == strMyFolderK || strMyFolderK.Length == 0)
                                nRecurseK += 1;
                            else
                                nRecurseK = 1;
                            strMyFolderK = strMyFolder1;
                        }
                        else
                            nRecurseK = x;

                        bool bIsSubFolder = false;
                        string strFolderURI = string.Empty;

                        // strFolderURI is the relative path without its last segment, its other
                        // segments rejoined with backslashes. Example: alice\Inbox\file gives
                        // alice\Inbox, and a bare file gives an empty string. bIsSubFolder is set
                        // when the relative path starts with pool string 29607, ignoring case. An
                        // exception leaves strFolderURI as far as it was built.
                        try
                        {
                            string szFolderName = string.Empty;

                            szFolderName = srcMboxFiles[x].ToString().Substring(l + 1);
                            if (szFolderName.Length > 0)
                            {
                                if (szFolderName.IndexOf(StringPool.Table.Get(29607), 0, System.StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    bIsSubFolder = true;
                                }
                            }

                            Pos = strSourceDirectory.LastIndexOf('\\');
                            // The split runs only when the source directory itself contains a
                            // backslash. Otherwise strFolderURI stays empty.
                            if (Pos != -1)
                            {
                                while (true)
                                {
                                    Pos = szFolderName.IndexOf('\\');
                                    if (Pos != -1)
                                    {
                                        string szFolderName1 = szFolderName.Substring(0, Pos);
                                        if (strFolderURI.Length == 0)
                                            strFolderURI += szFolderName1;
                                        else
                                            strFolderURI += @"\" + szFolderName1;

                                        szFolderName = szFolderName.Remove(0, Pos + 1);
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

                        // This overwrites the folder name computed above, so strFolderName ends up
                        // equal to the parent path built here.
                        strFolderName = strFolderURI;

                        ExchangeFolderInfo uCurFolder = new ExchangeFolderInfo();
                        ExchangeFolderInfo parentFolderInfo = new ExchangeFolderInfo();

                        // These fields publish this entry's parent path, mailbox folder and flags
                        // before ReadFolderStructure is called below, so code reading them sees
                        // the current entry.
                        g_strParentFolder = strFolderURI;
                        g_strMailboxFolder = strMailboxFolder;
                        g_blStripTopFolder = blStripTopFolder;
                        g_blIsSubFolder = bIsSubFolder;

                        try
                        {
                            string strFolderPath = strFolderURI;

                            // Three placements. Create-root with stripping maps folders onto the
                            // mailbox's well-known folders. Create-root without stripping puts
                            // them under the mailbox root. Without create-root they go inside the
                            // progress-named folder under the base.
                            if (cbCreateRoot.Checked == true)
                            {
                                if (blStripTopFolder == true)
                                {
                                    if (strMailboxFolder.Length > 0)
                                    {
                                        // Replace removes every occurrence of the mailbox folder
                                        // followed by pool string 4482, not just the leading one.
                                        // strFolderURI keeps the stripped path too.
                                        strFolderPath = strFolderPath.Replace(strMailboxFolder + StringPool.Table.Get(4482), "");
                                        strFolderURI = strFolderPath;
                                    }

                                    // Default names come from the pool. With the localized box
                                    // checked, GetLocalizedFolderNames may overwrite them through
                                    // the ref parameters. The inbox, deleted, drafts and sent
                                    // names below then take part in the matching.
                                    string strDeletedName = StringPool.Table.Get(29622);
                                    string strInboxName = StringPool.Table.Get(25416);
                                    string strOutboxName = StringPool.Table.Get(29649);
                                    string strDraftsName = StringPool.Table.Get(29662);
                                    string strSentName = StringPool.Table.Get(29675);
                                    string strOtherName1 = StringPool.Table.Get(29696);
                                    string strOtherName2 = StringPool.Table.Get(29713);

                                    if (cbLocalizedFolders.Checked == true)
                                    {
                                        GetLocalizedFolderNames(ref strDeletedName, ref strInboxName, ref strOutboxName, ref strDraftsName, ref strSentName, ref strOtherName1, ref strOtherName2);
                                    }

                                    try
                                    {
                                        string strOriginalPath = strFolderURI;
                                        bool blSpecialParent = false;
                                        string strServerFolder;

                                        // Paths flagged by pool string 29607 go under the folder
                                        // named by pool string 29745. If the path starts with pool
                                        // string 29730, its first 8 characters are cut from both
                                        // path copies. A path of 8 characters or fewer is skipped.
                                        // The original path's ending picks the folder type: plain,
                                        // Note for 29791, or Task for 29780.
                                        if (bIsSubFolder == true)
                                        {
                                            try
                                            {
                                                if (strFolderURI.IndexOf(StringPool.Table.Get(29730), 0, System.StringComparison.OrdinalIgnoreCase) == 0)
                                                {
                                                    if (strFolderURI.Length > 8)
                                                    {
                                                        strFolderURI = strFolderURI.Remove(0, 8);
                                                        strFolderPath = strFolderPath.Remove(0, 8);
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }

                                                blSpecialParent = true;
                                                parentFolderInfo = Client.GetFolderInfo(StringPool.Table.Get(29745));

                                                if (!(strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29780)) || strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29791))))
                                                {
                                                    // The server name is the path with pool string 4482
                                                    // replaced by 22460. If lookup or creation throws,
                                                    // the shared fallback name strFallbackFolderName is
                                                    // found or created under the same parent.
                                                    strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                    try
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strServerFolder, out uCurFolder);
                                                        if (uCurFolder == null)
                                                        {
                                                            uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strServerFolder);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strFallbackFolderName, out uCurFolder);
                                                        if (uCurFolder == null) uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strFallbackFolderName);
                                                    }
                                                }
                                                else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29791)))
                                                {
                                                    strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                    try
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strServerFolder, out uCurFolder);
                                                        if (uCurFolder == null)
                                                        {
                                                            // Typed folders are created with
                                                            // UseSlashAsFolderSeparator off. It is switched back
                                                            // on afterwards, so other CreateFolder calls in this
                                                            // method run with it on.
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strServerFolder, ExchangeFolderType.Note);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strFallbackFolderName, out uCurFolder);
                                                        if (uCurFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strFallbackFolderName, ExchangeFolderType.Note);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                                else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29780)))
                                                {
                                                    strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                    try
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strServerFolder, out uCurFolder);
                                                        if (uCurFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strServerFolder, ExchangeFolderType.Task);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Client.FolderExists(parentFolderInfo.Uri, strFallbackFolderName, out uCurFolder);
                                                        if (uCurFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            uCurFolder = Client.CreateFolder(parentFolderInfo.Uri, strFallbackFolderName, ExchangeFolderType.Task);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Any failure in the special-parent handling,
                                                // including a failed fallback, falls through to the
                                                // well-known folder mapping below.
                                                blSpecialParent = false;
                                            }
                                        }

                                        // Branch order decides the target. An original path
                                        // ending, lowercased, in a well-known name goes straight
                                        // into that special folder. Failing that, a path
                                        // containing a special name becomes a subfolder of that
                                        // folder, with the name removed from the path. Any other
                                        // path goes under the root. Ending matches are tested
                                        // before contains matches, so a path ending in pool string
                                        // 25416, the default inbox name, lands in Inbox itself.
                                        if (blSpecialParent == false)
                                        {
                                            if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29791))) uCurFolder = Client.GetFolderInfo(mailboxInfo.NotesUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29780))) uCurFolder = Client.GetFolderInfo(mailboxInfo.TasksUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(25416))) uCurFolder = Client.GetFolderInfo(mailboxInfo.InboxUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29622))) uCurFolder = Client.GetFolderInfo(mailboxInfo.DeletedItemsUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29662))) uCurFolder = Client.GetFolderInfo(mailboxInfo.DraftsUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29675)) || strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29802))) uCurFolder = Client.GetFolderInfo(mailboxInfo.SentItemsUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29649))) uCurFolder = Client.GetFolderInfo(mailboxInfo.OutboxUri);
                                            else if (strOriginalPath.ToLower().EndsWith(StringPool.Table.Get(29811))) uCurFolder = Client.GetFolderInfo(mailboxInfo.JournalUri);
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29826), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Replace drops every occurrence of pool string
                                                // 29839. The rest becomes a subfolder of Notes,
                                                // found or created there.
                                                strFolderPath = strFolderPath.Replace(StringPool.Table.Get(29839), "");
                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.NotesUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.NotesUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29852), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Replace(StringPool.Table.Get(29865), "");
                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.TasksUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.TasksUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29878), System.StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strInboxName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Only the first occurrence of the possibly
                                                // localized inbox name plus one following character
                                                // is removed. After that, 6 characters are removed
                                                // at the first occurrence of pool string 29891, if
                                                // present. The rest becomes a subfolder of Inbox.
                                                if (strFolderPath.IndexOf(strInboxName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int nIdx = strFolderPath.IndexOf(strInboxName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(nIdx, strInboxName.Length + 1);
                                                }

                                                int nRemove = strFolderPath.IndexOf(StringPool.Table.Get(29891), System.StringComparison.OrdinalIgnoreCase);
                                                if (nRemove != -1) strFolderPath = strFolderPath.Remove(nRemove, 6);

                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.InboxUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.InboxUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29904), System.StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strDeletedName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Same pattern for deleted items: the name and one
                                                // character are removed at the first match, then 14
                                                // characters at pool string 29933. The rest is found
                                                // or created under DeletedItems.
                                                if (strFolderPath.IndexOf(strDeletedName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int nIdx = strFolderPath.IndexOf(strDeletedName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(nIdx, strDeletedName.Length + 1);
                                                }

                                                int nRemove = strFolderPath.IndexOf(StringPool.Table.Get(29933), System.StringComparison.OrdinalIgnoreCase);
                                                if (nRemove != -1) strFolderPath = strFolderPath.Remove(nRemove, 14);

                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.DeletedItemsUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.DeletedItemsUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29962), System.StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strDraftsName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Drafts: the localized name and one character are
                                                // removed at the first match, then 7 characters at
                                                // pool string 29977. The rest goes under Drafts.
                                                if (strFolderPath.IndexOf(strDraftsName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int nIdx = strFolderPath.IndexOf(strDraftsName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(nIdx, strDraftsName.Length + 1);
                                                }

                                                int nRemove = strFolderPath.IndexOf(StringPool.Table.Get(29977), System.StringComparison.OrdinalIgnoreCase);
                                                if (nRemove != -1) strFolderPath = strFolderPath.Remove(nRemove, 7);

                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.DraftsUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.DraftsUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(29992), System.StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(StringPool.Table.Get(30015), System.StringComparison.OrdinalIgnoreCase) != -1 || strFolderPath.IndexOf(strSentName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                if (strFolderPath.IndexOf(strSentName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int nIdx = strFolderPath.IndexOf(strSentName + StringPool.Table.Get(4482), System.StringComparison.OrdinalIgnoreCase);
                                                    strFolderPath = strFolderPath.Remove(nIdx, strSentName.Length + 1);
                                                }

                                                int nRemove = strFolderPath.IndexOf(StringPool.Table.Get(30026), System.StringComparison.OrdinalIgnoreCase);
                                                if (nRemove != -1) strFolderPath = strFolderPath.Remove(nRemove, 11);

                                                nRemove = strFolderPath.IndexOf(StringPool.Table.Get(30049), System.StringComparison.OrdinalIgnoreCase);
                                                if (nRemove != -1) strFolderPath = strFolderPath.Remove(nRemove, 5);

                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.SentItemsUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.SentItemsUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(30060), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Outbox and journal use Replace, so every
                                                // occurrence of their pool prefix is removed before
                                                // the folder is found or created.
                                                strFolderPath = strFolderPath.Replace(StringPool.Table.Get(30075), "");
                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.OutboxUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.OutboxUri, strServerFolder);
                                            }
                                            else if (strFolderPath.IndexOf(StringPool.Table.Get(30090), System.StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strFolderPath = strFolderPath.Replace(StringPool.Table.Get(30107), "");
                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                Client.FolderExists(mailboxInfo.JournalUri, strServerFolder, out uCurFolder);
                                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.JournalUri, strServerFolder);
                                            }
                                            else
                                            {
                                                // Any other path is placed under the mailbox root. A
                                                // failure here is logged and the entry is skipped
                                                // without ReadFolderStructure.
                                                strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                                try
                                                {
                                                    Client.FolderExists(mailboxInfo.RootUri, strServerFolder, out uCurFolder);
                                                    if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.RootUri, strServerFolder);
                                                }
                                                catch (Exception ex)
                                                {
                                                    blSomeFoldersToBeRemoved = true;
                                                    WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        blSomeFoldersToBeRemoved = true;
                                        WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Without stripping, the full relative parent path is mirrored
                                    // under the mailbox root.
                                    string strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                    try
                                    {
                                        Client.FolderExists(mailboxInfo.RootUri, strServerFolder, out uCurFolder);
                                        if (uCurFolder == null) uCurFolder = Client.CreateFolder(mailboxInfo.RootUri, strServerFolder);
                                    }
                                    catch (Exception ex)
                                    {
                                        blSomeFoldersToBeRemoved = true;
                                        WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // Without create-root, the base is recomputed from the current
                                // mailboxInfo. The folder name joins strSaveLogFile, pool string
                                // 22460 and the converted path. For a bare file with an empty
                                // path, the name is the progress name followed by 22460.
                                stBaseDestFolder = string.Empty;

                                if (cbRootFolder.Visible == false) stBaseDestFolder = mailboxInfo.RootUri;
                                else
                                {
                                    if (cbRootFolder.Checked == true) stBaseDestFolder = mailboxInfo.RootUri;
                                    else stBaseDestFolder = StringPool.Table.Get(29388);
                                }

                                string strServerFolder = strFolderPath.Replace(StringPool.Table.Get(4482), StringPool.Table.Get(22460));
                                string strNewFolder = strSaveLogFile + StringPool.Table.Get(22460) + strServerFolder;
                                Client.FolderExists(stBaseDestFolder, strNewFolder, out uCurFolder);
                                if (uCurFolder == null) uCurFolder = Client.CreateFolder(stBaseDestFolder, strNewFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Covers lookup or creation failures in any placement branch that were
                            // not handled above. The entry is skipped and flagged.
                            blSomeFoldersToBeRemoved = true;
                            WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                            continue;
                        }

                        // Called only once a destination folder exists. It gets the
                        // consecutive-entry count, the constant 11, the paired srcFoldersList
                        // item, the folder and the full source path.
                        ReadFolderStructure(nRecurseK, 11, null, "", srcFoldersList[x].ToString(), "", uCurFolder, null, null, null, srcMboxFiles[x].ToString());
                    }
                    catch (Exception ex)
                    {
                        // Errors raised by ReadFolderStructure, or by the path steps above it, are
                        // logged with the entry and do not stop later entries.
                        blSomeFoldersToBeRemoved = true;
                        WriteToLogFile(srcMboxFiles[x].ToString() + " " + ex.Message);
                    }
                }

                // The summary text depends on cancellation. The destination text is appended after
                // pool string 30124 and is empty when create-root is checked.
                string strStConcatenateMessage = string.Empty;

                if (blCancelMigration == true) strStConcatenateMessage = StringPool.Table.Get(26035);
                else strStConcatenateMessage = StringPool.Table.Get(26074);

                string strDestinationDirectory = tbProgressFile.Text.Trim();

                if (cbCreateRoot.Checked == true) strDestinationDirectory = string.Empty;

                strStConcatenateMessage += StringPool.Table.Get(30124) + strDestinationDirectory;

                // The same destination text and a cancelled or completed line go to the log.
                // Logging failures are ignored so the dialogs still appear.
                try
                {
                    string StBB1 = StringPool.Table.Get(30266) + strDestinationDirectory;
                    WriteToLogFile(StBB1);

                    if (blCancelMigration == true)
                    {
                        WriteToLogFile(StringPool.Table.Get(26249));
                    }
                    else
                    {
                        WriteToLogFile(StringPool.Table.Get(26304));
                    }
                }
                catch
                {
                }

                // Progress stops before the modal summary is shown. The second box appears only if
                // at least one entry failed.
                StopProgress();
                DialogResult dialogResult = TopMostMessageBox.Show(strStConcatenateMessage, strMessageBoxCaption);

                if (blSomeFoldersToBeRemoved == true)
                {
                    strStConcatenateMessage = StringPool.Table.Get(26389);
                    dialogResult = TopMostMessageBox.Show(strStConcatenateMessage, strMessageBoxCaption);
                }

                // Lastly, offer to open the log file for the user's review
                string strMyLogFile = strLogFileDirectory + StringPool.Table.Get(5107);

                // The log file is opened with the program named by pool string 26635, but only if
                // the file exists. The Process object is not used further.
                if (File.Exists(strMyLogFile)) { Process proc = Process.Start(StringPool.Table.Get(26635), strMyLogFile); }
            }
            catch (Exception ex) {
                // An unexpected failure shows only its message, then stops progress. No summary is
                // logged in that case.
                MessageBox.Show(ex.Message);
                StopProgress();
            }
        }

        // the option index of the run (24 = Office 365 with a token)
        private int nConnectionType { get { return iOutputChoice; } set { iOutputChoice = value; } }
        /// <summary>
        /// Holds the SMTP address passed to the most recent successful ImpersonateUser call, on
        /// either the first try or the retry.
        /// </summary>
        private string strImpersonatedUser;
    }
}
