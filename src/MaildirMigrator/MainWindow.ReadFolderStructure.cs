/*
 * Reads one source folder or file of message files and writes every message that passes the
 * content test to the output that iSavingType selects. The outputs are a PST folder, loose MSG,
 * EML, MHT, HTML, PDF, XPS, DOC or XLSX files, mbox files, a Notes database, an Exchange folder or
 * an IMAP mailbox. For IMAP output the target folder path is first built on the server one segment
 * at a time, and folderPath then holds that mailbox path for the appends. A directory is read in
 * up to six passes over fixed subfolders, and each pass can repeat up to seven times to retry
 * failed Exchange appends. Form state such as Stop, the trial flag, mbox_mbox, Client, OutputPath
 * and the check boxes steers the run, and the helpers at the end supply the content test, progress
 * labels, file names, mbox and base64 output, reconnection and log lines.
 */
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Printing;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Chilkat;
using Domino;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Identity.Client;
using NReco.PdfGenerator;
using static SautinSoft.UseOffice;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Processes one source entry, strTreePath, and writes its messages to the target that
        /// iSavingType picks. num is the running message number used in file names and for the
        /// trial limit; it is passed by value, so the caller's count does not move. folderPath is
        /// the output directory, or for iSavingType 21 a backslash-separated folder path that is
        /// turned into an IMAP mailbox path. Of the three IMAP client parameters, only the one
        /// matching checkBox_Chilkat_Imap and iImapClientType is used. The outer catch swallows
        /// every exception, so a failure anywhere ends the call without a message.
        /// </summary>
        public void ReadFolderStructure(int num, int iSavingType, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ExchangeFolderInfo parentOffice365Folder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX, string strTreeFolderPath)
        {
            try
            {
                // An empty source path means there is nothing to read, so the call returns before
                // any IMAP folder or mbox file is set up and before the progress label is touched.
                if (strTreePath.Length == 0)
                    return;

                // Every Exchange append below uses this local copy because EachPst may replace it
                // by ref after a reconnect. The parameter the caller passed in keeps the folder it
                // had, so a reconnect inside one call does not change what the next call receives.
                ExchangeFolderInfo parentOffice365FolderThisPass = parentOffice365Folder;

                // For IMAP output the incoming folderPath, for example Inbox-1\Work-2, is used up
                // segment by segment from strFolderPath_Org, while folderPath is rebuilt from
                // empty as the server-side mailbox path, here Inbox/Work. When this block ends,
                // folderPath names the mailbox that every append in this call targets.
                if (iSavingType == 21)
                {
                    string strFolderPath_Org = folderPath;
                    // iFlag starts at 1 only so that the loop is entered. Inside the loop it holds
                    // the position of the next backslash, and -1 means the current segment is the
                    // last one.
                    int iFlag = 1;
                    folderPath = string.Empty;
                    // The Chilkat branch checks whether a folder exists by listing mailboxes and
                    // comparing the names itself. The other branch relies on the Aspose or MailBee
                    // client's own folder calls, and only there do blDotSeparator, the Lotus name
                    // mapping and the (d) renaming apply.
                    if (checkBox_Chilkat_Imap.Checked == true)
                    {
                        while (iFlag != -1)
                        {
                            // A segment is the text before the next backslash. At the end of the
                            // iteration that segment and its backslash are removed, so the next
                            // IndexOf finds the separator after it.
                            iFlag = strFolderPath_Org.IndexOf('\\');
                            if (iFlag != -1)
                            {
                                string strFolderName = strFolderPath_Org.Substring(0, iFlag);
                                // Everything from the first '!' onward is dropped from the segment
                                // name, so Work!abc becomes Work. This cut happens before the
                                // hyphen cut below.
                                int index = strFolderName.IndexOf('!', 0);

                                if (index != -1)
                                {
                                    strFolderName = strFolderName.Remove(index, strFolderName.Length - index);
                                }

                                try
                                {
                                    // The name is cut at its last hyphen, so Work-12 becomes Work
                                    // and A-B-3 becomes A-B. When there is no hyphen, LastIndexOf
                                    // gives -1, Substring throws, and the empty catch leaves the
                                    // name as it was.
                                    strFolderName = strFolderName.Substring(0, strFolderName.LastIndexOf("-"));
                                }
                                catch { }

                                // The name is trimmed after both cuts, so Inbox -7 ends as Inbox
                                // and no padded space reaches the server path.
                                strFolderName = strFolderName.Trim();

                                string strFolderName_del = string.Empty;

                                // The first segment is used bare and each later one is prefixed
                                // with a slash. Segments Inbox and Work therefore build Inbox,
                                // then Inbox/Work.
                                if (folderPath.Length == 0)
                                    strFolderName_del = strFolderName;
                                else
                                    strFolderName_del = "/" + strFolderName;

                                try
                                {
                                    // This lists the mailboxes under the candidate path with the *
                                    // pattern. If the call throws, the catch at the end of the
                                    // segment still appends the name to folderPath, so later
                                    // segments and the appends treat the folder as if it existed.
                                    Chilkat.Mailboxes mbMailBoxes1 = clientImapTargetChilkat.ListMailboxes(folderPath + strFolderName_del, "*");
                                    bool blExistingFolder1 = false;
                                    if (mbMailBoxes1.Count > 0)
                                    {
                                        try
                                        {
                                            // Listed names use the server's hierarchy separator.
                                            // Each one is split on that separator and joined again
                                            // with '/' so it can be compared with the slash-built
                                            // path; on a server using '.', Inbox.Work becomes
                                            // Inbox/Work.
                                            char[] cSeperator = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                            for (int iFolderCnt = 0; iFolderCnt < mbMailBoxes1.Count; iFolderCnt++)
                                            {
                                                try
                                                {
                                                    string[] splitExistingFolder = mbMailBoxes1.GetName(iFolderCnt).Split(cSeperator);
                                                    string iNew = splitExistingFolder[0];
                                                    for (int i1 = 1; i1 < splitExistingFolder.Length; i1++)
                                                    {
                                                        iNew = iNew + "/" + splitExistingFolder[i1];
                                                    }

                                                    // The comparison ignores case, so an existing
                                                    // INBOX/work matches the candidate Inbox/Work and no
                                                    // second folder is created. The first match ends the
                                                    // scan.
                                                    if (string.Compare(iNew, folderPath + strFolderName_del, true) == 0)
                                                    {
                                                        blExistingFolder1 = true;
                                                        break;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch { }
                                    }
                                    // When no listed name matches, the folder is created at the
                                    // full path. strFolderPathContain keeps the parent path so a
                                    // fallback name can be built from it if the creation fails.
                                    if (blExistingFolder1 == false)
                                    {
                                        string strFolderPathContain = folderPath;
                                        folderPath += strFolderName_del;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            // CreateMailbox returns false on failure, and that
                                            // result decides whether the underscore fallback below
                                            // is tried.
                                            bool bSuccess = clientImapTargetChilkat.CreateMailbox(folderPath);
                                            if (bSuccess == false)
                                            {
                                                try
                                                {
                                                    folderPath = strFolderPathContain;
                                                    // In the fallback the segment is joined to its
                                                    // parent with an underscore instead of a slash.
                                                    // Parent Inbox and name Work give Inbox_Work, and a
                                                    // top-level Work gives _Work. That flattened name is
                                                    // checked and created the same way, and folderPath
                                                    // keeps it, so later segments nest under the
                                                    // fallback name.
                                                    folderPath = folderPath + '_' + strFolderName;
                                                    folderPath = folderPath.Trim();
                                                    // The fallback name is listed again before it is
                                                    // created, so a flattened folder left by an earlier
                                                    // run is reused instead of created a second time.
                                                    mbMailBoxes1 = clientImapTargetChilkat.ListMailboxes(folderPath, "*");
                                                    blExistingFolder1 = false;
                                                    if (mbMailBoxes1.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            char[] cSeperator = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                            for (int iFolderCnt = 0; iFolderCnt < mbMailBoxes1.Count; iFolderCnt++)
                                                            {
                                                                try
                                                                {
                                                                    string[] splitExistingFolder = mbMailBoxes1.GetName(iFolderCnt).Split(cSeperator);
                                                                    string iNew = splitExistingFolder[0];
                                                                    for (int i1 = 1; i1 < splitExistingFolder.Length; i1++)
                                                                    {
                                                                        iNew = iNew + "/" + splitExistingFolder[i1];
                                                                    }

                                                                    if (string.Compare(iNew, folderPath, true) == 0)
                                                                    {
                                                                        blExistingFolder1 = true;
                                                                        break;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch { }
                                                    }

                                                    // For segments before the last, the fallback is
                                                    // created only when it is not already listed, and
                                                    // its result is not checked further. The walk goes
                                                    // on with folderPath set to the fallback either way.
                                                    if (blExistingFolder1 == false)
                                                        bSuccess = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                }
                                                catch (System.Exception e3)
                                                {
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        // A folder that already exists is reused: only the path
                                        // grows and nothing is created on the server.
                                        folderPath += strFolderName_del;
                                    }
                                }
                                catch
                                {
                                    // Any failure while listing or creating still extends
                                    // folderPath with the separator and name, so the walk always
                                    // reaches the last segment with a complete path.
                                    folderPath += strFolderName_del;
                                }

                                // This drops the segment just handled together with its backslash,
                                // so Inbox-1\Work-2 leaves Work-2 for the next iteration, which
                                // then takes the last-segment branch.
                                strFolderPath_Org = strFolderPath_Org.Remove(0, iFlag + 1);
                            }
                            else
                            {
                                // This handles the last segment, the one with no backslash left.
                                // It uses the same '!' cut, hyphen cut, existence test and
                                // underscore fallback as above, adds one more fallback when the
                                // underscore name cannot be created either, and leaves the loop
                                // with the break.
                                int index = strFolderPath_Org.IndexOf('!', 0);

                                if (index != -1)
                                {
                                    strFolderPath_Org = strFolderPath_Org.Remove(index, strFolderPath_Org.Length - index);
                                }

                                string strFolderName = strFolderPath_Org;
                                try
                                {
                                    strFolderName = strFolderName.Substring(0, strFolderName.LastIndexOf("-"));
                                }
                                catch { }

                                strFolderName = strFolderName.Trim();

                                string strFolderName_del = string.Empty;

                                if (folderPath.Length == 0)
                                    strFolderName_del = strFolderName;
                                else
                                    strFolderName_del = "/" + strFolderName;

                                try
                                {
                                    // The last segment is listed with the full candidate path as
                                    // above; the slash-joined comparison decides between reusing
                                    // the folder and creating it.
                                    Chilkat.Mailboxes mbMailBoxes1 = clientImapTargetChilkat.ListMailboxes(folderPath + strFolderName_del, "*");
                                    bool blExistingFolder1 = false;
                                    if (mbMailBoxes1.Count > 0)
                                    {
                                        try
                                        {
                                            char[] cSeperator = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                            for (int iFolderCnt = 0; iFolderCnt < mbMailBoxes1.Count; iFolderCnt++)
                                            {
                                                try
                                                {
                                                    string[] splitExistingFolder = mbMailBoxes1.GetName(iFolderCnt).Split(cSeperator);
                                                    string iNew = splitExistingFolder[0];
                                                    for (int i1 = 1; i1 < splitExistingFolder.Length; i1++)
                                                    {
                                                        iNew = iNew + "/" + splitExistingFolder[i1];
                                                    }

                                                    if (string.Compare(iNew, folderPath + strFolderName_del, true) == 0)
                                                    {
                                                        blExistingFolder1 = true;
                                                        break;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch { }
                                    }
                                    if (blExistingFolder1 == false)
                                    {
                                        string strFolderPathContain = folderPath;
                                        folderPath += strFolderName_del;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            bool bSuccess = clientImapTargetChilkat.CreateMailbox(folderPath);
                                            if (bSuccess == false)
                                            {
                                                try
                                                {
                                                    folderPath = strFolderPathContain;
                                                    folderPath = folderPath + '_' + strFolderName;
                                                    folderPath = folderPath.Trim();
                                                    mbMailBoxes1 = clientImapTargetChilkat.ListMailboxes(folderPath, "*");
                                                    blExistingFolder1 = false;
                                                    // Here the fallback listing result is also checked
                                                    // for null before Count is read; otherwise the scan
                                                    // matches the earlier fallback check.
                                                    if (mbMailBoxes1 != null && mbMailBoxes1.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            char[] cSeperator = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                            for (int iFolderCnt = 0; iFolderCnt < mbMailBoxes1.Count; iFolderCnt++)
                                                            {
                                                                try
                                                                {
                                                                    string[] splitExistingFolder = mbMailBoxes1.GetName(iFolderCnt).Split(cSeperator);
                                                                    string iNew = splitExistingFolder[0];
                                                                    for (int i1 = 1; i1 < splitExistingFolder.Length; i1++)
                                                                    {
                                                                        iNew = iNew + "/" + splitExistingFolder[i1];
                                                                    }

                                                                    if (string.Compare(iNew, folderPath, true) == 0)
                                                                    {
                                                                        blExistingFolder1 = true;
                                                                        break;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch { }
                                                    }

                                                    if (blExistingFolder1 == false)
                                                    {
                                                        bSuccess = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                        // If even the underscore name cannot be created, the
                                                        // connection is dropped and opened again, and the
                                                        // name is then flattened one more step before the
                                                        // last attempt. The result of that last
                                                        // CreateMailbox is not examined; folderPath keeps
                                                        // the flattened name for the appends.
                                                        if (bSuccess == false)
                                                        {
                                                            try
                                                            {
                                                                clientImapTargetChilkat.Disconnect();
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                // The reconnect uses the form fields
                                                                // strImapTargetAddress, strImapTargetUsername and
                                                                // strImapTargetPassword. A failed connect skips the
                                                                // login, a failed login only leaves bLoggedIn1
                                                                // false, and in both cases the final CreateMailbox
                                                                // below still runs.
                                                                bool bConnect = clientImapTargetChilkat.Connect(strImapTargetAddress);
                                                                bool bLoggedIn1 = true;
                                                                if (bConnect == true)
                                                                {
                                                                    bLoggedIn1 = clientImapTargetChilkat.Login(strImapTargetUsername, strImapTargetPassword);
                                                                }
                                                            }
                                                            catch { }
                                                            // Every slash becomes an underscore and the first
                                                            // character is removed. For the top-level fallback
                                                            // _Work this gives Work again, now created on the
                                                            // fresh connection.
                                                            folderPath = folderPath.Replace("/", "_");
                                                            folderPath = folderPath.Remove(0, 1);
                                                            bSuccess = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                        }
                                                    }
                                                }
                                                catch (System.Exception e3)
                                                {
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        folderPath += strFolderName_del;
                                    }
                                }
                                catch
                                {
                                    folderPath += strFolderName_del;
                                }
                                // The last segment is done, so the loop ends here; iFlag is
                                // already -1, so the while test would end it as well.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For the MailBee client (iImapClientType 1), a dropped connection is
                        // replaced by a new Imap object before any folder work. A failed connect
                        // or login is ignored here, and the folder calls below then fail into
                        // their catch blocks, which still build folderPath.
                        if (iImapClientType == 1)
                        {
                            try
                            {
                                if (clientImapTargetX.IsConnected == false)
                                {
                                    try
                                    {
                                        // Assigning the parameter changes only this call's
                                        // reference. The caller keeps its own client object, so a
                                        // reconnect made here is not seen by the next call.
                                        clientImapTargetX = new MailBee.ImapMail.Imap();
                                        if (clientImapTargetX.Connect(strImapTargetAddress, iImapTargetPort) == true)
                                        {
                                            if (clientImapTargetX.Login(strImapTargetUsername, strImapTargetPassword) == true)
                                            {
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
                        }

                        // This walk follows the same segment rules as the Chilkat branch, and adds
                        // the Lotus and (d) name mappings before each segment joins the path.
                        while (iFlag != -1)
                        {
                            iFlag = strFolderPath_Org.IndexOf('\\');
                            if (iFlag != -1)
                            {
                                string strFolderName = strFolderPath_Org.Substring(0, iFlag);
                                int index = strFolderName.IndexOf('!', 0);

                                if (index != -1)
                                {
                                    strFolderName = strFolderName.Remove(index, strFolderName.Length - index);
                                }

                                try
                                {
                                    strFolderName = strFolderName.Substring(0, strFolderName.LastIndexOf("-"));
                                }
                                catch { }

                                strFolderName = strFolderName.Trim();

                                string strFolderName_Lotus = string.Empty;

                                // With the Lotus Notes option on, get_folder_name maps a system
                                // folder such as ($Inbox) to the IMAP name Inbox. For any other
                                // name it returns empty, and the cleaned segment name is kept.
                                if (checkBox_GF_LotusNotes.Checked == true)
                                {
                                    strFolderName_Lotus = get_folder_name(ref strFolderName);
                                }

                                string strFolderName_Copy = strFolderName;
                                if (strFolderName_Lotus.Length > 0)
                                    strFolderName = strFolderName_Lotus;

                                // For output choices 21 and 27 with
                                // checkBox_GF_Office365_Miscellaneous ticked, a (d) marker is
                                // widened to (del): Old (d) becomes Old (del), and Old(d) becomes
                                // Old(del). The spaced form is tested first, so only one of the
                                // two replacements runs for a name.
                                if (checkBox_GF_Office365_Miscellaneous.Checked == true && (iOutputChoice == 21 || iOutputChoice == 27))
                                {
                                    if (strFolderName.IndexOf(" (d)", 0) != -1)
                                    {
                                        strFolderName = strFolderName.Replace(" (d)", " (del)");
                                    }
                                    else if (strFolderName.IndexOf("(d)", 0) != -1)
                                    {
                                        strFolderName = strFolderName.Replace("(d)", "(del)");
                                    }
                                }

                                string strFolderName_del = string.Empty;

                                if (folderPath.Length == 0)
                                    strFolderName_del = strFolderName;
                                else
                                {
                                    // blDotSeparator selects '.' instead of '/' as the level
                                    // separator, so segments Inbox and Work build Inbox.Work. The
                                    // Chilkat branch above always uses '/'.
                                    if (blDotSeparator == true)
                                    {
                                        strFolderName_del = "." + strFolderName;
                                    }
                                    else
                                        strFolderName_del = "/" + strFolderName;
                                }

                                try
                                {
                                    // iImapClientType 0 uses the Aspose ImapClient, which answers
                                    // the existence question directly. Any other value uses
                                    // MailBee, where a folder listing filtered by the candidate
                                    // path that comes back empty means the folder is missing.
                                    if (iImapClientType == 0)
                                    {
                                        // A missing folder is created. A CreateFolder exception is
                                        // ignored, and folderPath keeps the new name anyway, so
                                        // the appends later target that name.
                                        if (clientImapTarget.ExistFolder(folderPath + strFolderName_del) == false)
                                        {
                                            string strFolderPathContain = folderPath;
                                            folderPath += strFolderName_del;

                                            try
                                            {
                                                folderPath = folderPath.Trim();
                                                clientImapTarget.CreateFolder(folderPath);
                                            }
                                            catch { }
                                        }
                                        else
                                            folderPath += strFolderName_del;
                                    }
                                    else
                                    {
                                        // DownloadFolders is given the candidate path as its
                                        // filter. A Count of 0 leads to CreateFolder under the
                                        // trimmed path; otherwise the path is only extended.
                                        MailBee.ImapMail.FolderCollection folders1 = clientImapTargetX.DownloadFolders(false, null, folderPath + strFolderName_del);
                                        if (folders1.Count == 0)
                                        {
                                            string strFolderPathContain = folderPath;
                                            folderPath += strFolderName_del;

                                            try
                                            {
                                                folderPath = folderPath.Trim();
                                                clientImapTargetX.CreateFolder(folderPath);
                                            }
                                            catch { }
                                        }
                                        else
                                            folderPath += strFolderName_del;
                                    }
                                }
                                catch
                                {
                                    // If the existence check itself throws, folderPath is still
                                    // extended, so the walk continues as if the folder existed.
                                    folderPath += strFolderName_del;
                                }

                                // This removes the handled segment and its backslash before the
                                // loop tests iFlag again.
                                strFolderPath_Org = strFolderPath_Org.Remove(0, iFlag + 1);
                            }
                            else
                            {
                                // This handles the last segment with the same cleanup, mappings
                                // and existence test as above. For MailBee only, a failed create
                                // gets two extra fallbacks that depend on the error message, and
                                // the break then ends the walk.
                                int index = strFolderPath_Org.IndexOf('!', 0);

                                if (index != -1)
                                {
                                    strFolderPath_Org = strFolderPath_Org.Remove(index, strFolderPath_Org.Length - index);
                                }

                                string strFolderName = strFolderPath_Org;
                                try
                                {
                                    strFolderName = strFolderName.Substring(0, strFolderName.LastIndexOf("-"));
                                }
                                catch { }

                                strFolderName = strFolderName.Trim();

                                string strFolderName_Lotus = string.Empty;

                                if (checkBox_GF_LotusNotes.Checked == true)
                                {
                                    strFolderName_Lotus = get_folder_name(ref strFolderName);
                                }

                                string strFolderName_Copy = strFolderName;
                                if (strFolderName_Lotus.Length > 0)
                                    strFolderName = strFolderName_Lotus;

                                if (checkBox_GF_Office365_Miscellaneous.Checked == true && (iOutputChoice == 21 || iOutputChoice == 27))
                                {
                                    if (strFolderName.IndexOf(" (d)", 0) != -1)
                                    {
                                        strFolderName = strFolderName.Replace(" (d)", " (del)");
                                    }
                                    else if (strFolderName.IndexOf("(d)", 0) != -1)
                                    {
                                        strFolderName = strFolderName.Replace("(d)", "(del)");
                                    }
                                }

                                string strFolderName_del = string.Empty;

                                if (folderPath.Length == 0)
                                    strFolderName_del = strFolderName;
                                else
                                {
                                    if (blDotSeparator == true)
                                    {
                                        strFolderName_del = "." + strFolderName;
                                    }
                                    else
                                        strFolderName_del = "/" + strFolderName;
                                }

                                try
                                {
                                    if (iImapClientType == 0)
                                    {
                                        if (clientImapTarget.ExistFolder(folderPath + strFolderName_del) == false)
                                        {
                                            string strFolderPathContain = folderPath;
                                            folderPath += strFolderName_del;

                                            try
                                            {
                                                folderPath = folderPath.Trim();
                                                clientImapTarget.CreateFolder(folderPath);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            folderPath += strFolderName_del;
                                        }
                                    }
                                    else
                                    {
                                        // For the last segment under MailBee, the creation error
                                        // is inspected rather than ignored, so a name clash and
                                        // other failures lead to different fallback names.
                                        MailBee.ImapMail.FolderCollection folders1 = clientImapTargetX.DownloadFolders(false, null, folderPath + strFolderName_del);
                                        if (folders1.Count == 0)
                                        {
                                            string strFolderPathContain = folderPath;
                                            folderPath += strFolderName_del;

                                            try
                                            {
                                                folderPath = folderPath.Trim();
                                                clientImapTargetX.CreateFolder(folderPath);
                                            }
                                            catch (System.Exception e3)
                                            {
                                                // When the server's error text contains Already, in
                                                // any case, every slash becomes an underscore and
                                                // creation is tried again, so Inbox/Work becomes
                                                // Inbox_Work. A second failure is ignored and
                                                // folderPath keeps the underscore name.
                                                if (e3.Message.IndexOf("Already", 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    folderPath = folderPath.Replace("/", "_");
                                                    try
                                                    {
                                                        folderPath = folderPath.Trim();
                                                        clientImapTargetX.CreateFolder(folderPath);
                                                    }
                                                    catch (System.Exception e4)
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // For any other failure, spaces in the segment and
                                                    // its leading separator become underscores, and the
                                                    // folder is created again under the parent. Parent
                                                    // Inbox with segment My Work gives Inbox/My_Work.
                                                    RegexOptions roptions1 = RegexOptions.None;
                                                    Regex rObj1 = new Regex(@"[ ]", roptions1);
                                                    strFolderName_del = rObj1.Replace(strFolderName_del, "_");

                                                    folderPath = strFolderPathContain;
                                                    folderPath += strFolderName_del;

                                                    try
                                                    {
                                                        folderPath = folderPath.Trim();
                                                        clientImapTargetX.CreateFolder(folderPath);
                                                    }
                                                    catch (System.Exception e5)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        else
                                            folderPath += strFolderName_del;
                                    }
                                }
                                catch
                                {
                                    folderPath += strFolderName_del;
                                }
                                break;
                            }
                        }
                    }
                }

                // For types 22 and 4, the mbox file lies inside folderPath and is named after its
                // last directory, so C:\Out\Inbox gives C:\Out\Inbox\Inbox.mbox. With no backslash
                // in folderPath the name part is empty and the file is named .mbox.
                if (iSavingType == 22 || iSavingType == 4)
                {
                    string strFolderName = string.Empty;
                    int i = folderPath.LastIndexOf('\\');
                    if (i != -1)
                    {
                        strFolderName = folderPath.Substring(i + 1);
                    }

                    if (iSavingType == 22)
                    {
                        RGE.WriteOPIM(folderPath + "\\" + strFolderName + ".mbox", OPIMType.MBox);
                    }
                    else
                    {
                        string strfilepath1 = folderPath + "\\" + strFolderName + ".mbox";

                        // Type 4 keeps one open writer in the mbox_mbox field for the whole
                        // folder, and each message below is written through it. A file that does
                        // not exist yet gets a new writer, after any writer still held from an
                        // earlier folder is disposed so its file is closed.
                        if (File.Exists(strfilepath1) == false)
                        {
                            if (mbox_mbox != null)
                            {
                                mbox_mbox.Dispose();
                                mbox_mbox = null;
                            }
                            // The second argument false is passed to the Aspose
                            // MboxrdStorageWriter constructor here, in the append path below and
                            // in CopyEmlContentsToMboxFilePath. The writer stays open in the field
                            // after this call returns.
                            mbox_mbox = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(strfilepath1, false);
                        }
                        else
                        {
                            // the folder's mbox was made before (an earlier file of it, an earlier run): its writer appends
                            if (mbox_mbox != null) mbox_mbox.Dispose();
                            mbox_mbox = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(new FileStream(strfilepath1, FileMode.Append), false);
                        }
                    }
                }
                else if (iSavingType == 12)
                {
                    string strFolderName = string.Empty;
                    int i = folderPath.LastIndexOf('\\');
                    if (i != -1)
                    {
                        strFolderName = folderPath.Substring(i + 1);
                        strFolderName = strFolderName.Replace("_", "");
                    }

                    int index1 = folderPath.LastIndexOf('\\');
                    string strFolderPathStandard = folderPath.Substring(0, index1);
                    strFolderPathStandard = strFolderPathStandard + "\\" + strFolderName;
                }

                try
                {
                    // With both the skip-duplicates option and the defined-emails filter on, the
                    // whole source entry is skipped when its path contains any of the addresses
                    // typed in textBox_SourceEmails. Returning here skips the reading and the
                    // final log lines, and leaves the progress label as it is.
                    if (checkBox_GF_SkipDuplicate.Checked == true)
                    {
                        try
                        {
                            if (ckBox_GoogleFilter_DefinedEmails.Checked == true)
                            {
                                string[] strFilterEmailss = textBox_SourceEmails.Text.Split(',');
                                foreach (string s in strFilterEmailss)
                                {
                                    string strEmailAddress = s.Trim();
                                    if (strTreePath.Length > 0 && strEmailAddress.Length > 0)
                                    {
                                        if (strTreePath.IndexOf(strEmailAddress, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    // a1 counts the messages actually written or appended in this call. It is the
                    // first number in the final Total_Mails log line.
                    int a1 = 0;
                    string strFIleName = strTreePath.ToString();
                    FileAttributes a = (FileAttributes)0;
                    try
                    {
                        // The attributes decide between a directory and a single file. If they
                        // cannot be read, for example because the path does not exist, the path is
                        // treated as a directory.
                        a = File.GetAttributes(strFIleName);
                    }
                    catch
                    {
                        a = FileAttributes.Directory;
                    }

                    // strSourceFolder is the base for the three fixed subfolders. It can lose a
                    // \Mail part below, and strFIleName is reused as scratch for the subfolder
                    // tests.
                    string strSourceFolder = strFIleName;

                    List<string> lstEmlFileNames = new List<string>();
                    bool blEmlFileSave = false;

                    int iDirectoryCount = 0;

                    // iDirectoryChoice is the number of source passes. 6 reads the three fixed
                    // subfolders twice, first their files and then their matching subdirectories;
                    // 1 reads the prepared list once; 0 reads nothing.
                    int iDirectoryChoice = 6;
                    // Both tests are needed because FileAttributes is a flags enum: a read-only
                    // directory has ToString ReadOnly, Directory, which contains Directory without
                    // being equal to it.
                    if (a.ToString().IndexOf("Directory") != -1 || a == FileAttributes.Directory)
                    {
                        bool blAllFilesDeleted = false;

                        try
                        {
                            string[] strListTempFiles_Attribute = Directory.GetFiles(strFIleName, "*.eml",
                            SearchOption.TopDirectoryOnly);

                            bool bEmlFlags = false;
                            // A path ending in .detail goes to the subfolder check below. A path
                            // ending in .export is given one pass, and blAllFilesDeleted switches
                            // off the six-pass rebuild for it, so it is read from the top-level
                            // list built in the else branch.
                            if (strFIleName.ToLower().EndsWith(".detail") == true)
                            {
                                bEmlFlags = true;
                            }
                            else if (strFIleName.ToLower().EndsWith(".export") == true)
                            {
                                if (strFIleName.ToLower().EndsWith(".template") == true || strFIleName.ToLower().EndsWith("notes.ini") == true
                                    || strFIleName.ToLower().EndsWith("notes.id") == true)
                                {
                                    iDirectoryChoice = 0;
                                }
                                else
                                {
                                    blAllFilesDeleted = true;
                                    iDirectoryChoice = 1;
                                }
                            }

                            // The branch that builds the top-level list runs only for paths that
                            // do not end in .detail. For .detail the list stays empty, because the
                            // six-pass rebuild fills it.
                            if (bEmlFlags == true)
                            {
                                // iFlag counts how many of Notes Databases, Notes Mail and Sent
                                // Items are missing. When all 3 are missing, every \Mail in the
                                // path is removed and the passes read from the shortened path, so
                                // C:\Data\Mail\box.detail becomes C:\Data\box.detail.
                                int iFlag = 0;
                                strFIleName = strSourceFolder + "\\Notes Databases";
                                if (Directory.Exists(strFIleName) == false)
                                    iFlag += 1;

                                strFIleName = strSourceFolder + "\\Notes Mail";
                                if (Directory.Exists(strFIleName) == false)
                                    iFlag += 1;

                                strFIleName = strSourceFolder + "\\Sent Items";
                                if (Directory.Exists(strFIleName) == false)
                                    iFlag += 1;

                                strFIleName = strSourceFolder;

                                // Only a complete miss, a count of 3, moves the base; with any one
                                // subfolder present, the passes read from the original path and
                                // skip the missing ones.
                                if (iFlag == 3)
                                {
                                    strFIleName = strFIleName.Replace("\\Mail", "");
                                    strSourceFolder = strFIleName;
                                }
                            }
                            else
                            {
                                // The top-level .eml files form the list, converted by
                                // ToWindowsPath. iDirectoryCount is set to the number of files
                                // found and bounds the item loop of the single pass.
                                iDirectoryCount = strListTempFiles_Attribute.Length;
                                for (int i1 = 0; i1 < iDirectoryCount; i1++)
                                {
                                    lstEmlFileNames.Add(ToWindowsPath(strListTempFiles_Attribute[i1]));
                                }

                                // When none of the three subfolders exists, the source is read in
                                // one pass over the top-level list. Otherwise the six-pass rebuild
                                // replaces that list.
                                if (Directory.Exists(strSourceFolder + "\\Notes Databases") == false && Directory.Exists(strSourceFolder + "\\Notes Mail") == false
                                    && Directory.Exists(strSourceFolder + "\\Sent Items") == false)
                                {
                                    blAllFilesDeleted = true;
                                    iDirectoryChoice = 1;
                                }
                            }
                        }
                        catch
                        {
                            // If listing fails, \Mail is stripped the same way. The source is then
                            // normally read in six passes from the shortened path, since
                            // blAllFilesDeleted stays false.
                            strFIleName = strFIleName.Replace("\\Mail", "");
                            strSourceFolder = strFIleName;
                        }

                        // The message number restarts at 0 for a directory, so names such as 0.msg
                        // and the trial limit count from this folder's first message. A
                        // single-file source keeps the num passed in.
                        num = 0;

                        // blEmlFileSave turns on the rebuild of the file list from the fixed
                        // subfolders at the start of each pass.
                        if (blAllFilesDeleted != true)
                            blEmlFileSave = true;
                    }
                    else
                    {
                        // A file source is processed on its own in one pass, and IsContent still
                        // checks it like any listed file.
                        lstEmlFileNames.Add(strTreePath);
                        iDirectoryCount = 1;
                        iDirectoryChoice = 1;
                    }

                    // iContentCount counts the files that passed IsContent. It is the denominator
                    // in the final Total_Mails line.
                    int iContentCount = 0;

                    // The outer loop runs iDirectoryChoice passes. Each pass rebuilds the list
                    // when blEmlFileSave is set and then runs its own retry loop.
                    for (int iFolderPass = 0; iFolderPass < iDirectoryChoice; iFolderPass++)
                    {
                        if (Stop == true)
                            break;

                        // With the trial flag, processing stops once num reaches 25. For a
                        // directory num starts at 0, so at most 25 messages, numbers 0 to 24, are
                        // handled per call.
                        if (blTrialVersion == true && num >= 25)
                            break;

                        // Each pass starts with a cleared list and count, so a subfolder that is
                        // missing yields an empty pass instead of reusing the previous pass's
                        // files.
                        if (blEmlFileSave == true)
                        {
                            lstEmlFileNames.Clear();
                            iDirectoryCount = 0;

                            string strTreePathContain = string.Empty;
                            // Passes 0 and 3 read Notes Databases, passes 1 and 4 read Notes Mail,
                            // and passes 2 and 5 read Sent Items under strSourceFolder.
                            if (iFolderPass == 0 || iFolderPass == 3)
                                strTreePathContain = strSourceFolder + "\\Notes Databases";
                            else if (iFolderPass == 1 || iFolderPass == 4)
                                strTreePathContain = strSourceFolder + "\\Notes Mail";
                            else if (iFolderPass == 2 || iFolderPass == 5)
                                strTreePathContain = strSourceFolder + "\\Sent Items";

                            // A missing subfolder leaves the count at 0, so its pass does nothing
                            // and the loop moves on.
                            if (strTreePathContain.Length > 0 && Directory.Exists(strTreePathContain) == true)
                            {
                                // Passes 0 to 2 take the folder's own .eml files.
                                if (iFolderPass < 3)
                                {
                                    string[] strListFiles4 = Array.ConvertAll(Directory.GetFiles(strTreePathContain, "*.eml", SearchOption.TopDirectoryOnly), ToWindowsPath);
                                    iDirectoryCount = strListFiles4.Length;
                                    for (int iFileCnt = 0; iFileCnt < iDirectoryCount; iFileCnt++)
                                    {
                                        int iFlagx = strListFiles4[iFileCnt].LastIndexOf("\\");
                                        if (iFlagx != -1)
                                        {
                                            string strEMLIE = strListFiles4[iFileCnt].Substring(iFlagx + 1);
                                            // Names starting with '~' are left out of the list, so
                                            // ~tmp.eml is skipped while a~b.eml is kept.
                                            if (strEMLIE.IndexOf("~", 0) != 0)
                                                lstEmlFileNames.Add(strListFiles4[iFileCnt]);
                                        }
                                    }
                                }
                                else
                                {
                                    // Passes 3 to 5 look one level down: at subdirectories whose
                                    // names match *.eml and the .eml files inside each. The files
                                    // are added to one list, and iDirectoryCount is raised by each
                                    // subdirectory's file count.
                                    string[] strListFolders = Directory.GetDirectories(strTreePathContain, "*.eml",
                                        SearchOption.TopDirectoryOnly);

                                    for (int iFolderCnt = 0; iFolderCnt < strListFolders.Length; iFolderCnt++)
                                    {
                                        try
                                        {
                                            string strMIeMBItem = strListFolders[iFolderCnt];

                                            string[] strListFiles5 = Array.ConvertAll(Directory.GetFiles(strMIeMBItem, "*.eml", SearchOption.TopDirectoryOnly), ToWindowsPath);

                                            iDirectoryCount += strListFiles5.Length;
                                            for (int i1 = 0; i1 < iDirectoryCount; i1++)
                                            {
                                                int iFlagx = strListFiles5[i1].LastIndexOf("\\");
                                                if (iFlagx != -1)
                                                {
                                                    string strEMLIE = strListFiles5[i1].Substring(iFlagx + 1);
                                                    if (strEMLIE.IndexOf("~", 0) != 0)
                                                        lstEmlFileNames.Add(strListFiles5[i1]);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }

                        // This is the retry state for Exchange appends. iListSkipIndex holds the
                        // list positions of messages whose append failed in the first pass, and
                        // blRetryPass marks the later passes, which process only those positions.
                        bool blRetryPass = false;
                        int iSkipIndex = -1;
                        List<int> iListSkipIndex = new List<int>();

                        int iRetryPass = 0;
                        // There are up to 7 passes over the list: the first processes every file,
                        // and later ones only the positions still in iListSkipIndex. Only type 11
                        // adds to that list, so for every other type the loop ends after the first
                        // pass.
                        int iMaxPasses = 7;

                        while (iRetryPass < iMaxPasses)
                        {
                            // From the second pass on, the status label shows a fixed text
                            // followed by the number of passes done so far, so the second pass
                            // shows it ending in _1.
                            string strRetryMessage = @"\GroupWise_CR_" + iRetryPass.ToString();
                            if (iRetryPass > 0)
                                ShowProgressStatus(strRetryMessage, false);

                            // The counter is raised before the items are processed, so inside the
                            // pass it equals the pass number: 1 for the first pass and 2 to 7 for
                            // the retries.
                            iRetryPass++;

                            // An exception for one item is caught at the end of this loop body, so
                            // a bad file skips only that item and the pass continues with the next
                            // position.
                            for (int i2 = 0; i2 < iDirectoryCount; i2++)
                            {
                                try
                                {
                                    if (Stop == true)
                                        break;

                                    // In retry passes a position is processed only if it is still
                                    // in iListSkipIndex, and iSkipIndex records where it sits
                                    // there so that a success can remove it. Once the list is
                                    // empty, the pass stops early.
                                    if (iRetryPass > 1)
                                    {
                                        if (iListSkipIndex.Count == 0)
                                            break;

                                        bool bFlag = false;
                                        for (int i2_1 = 0; i2_1 < iListSkipIndex.Count; i2_1++)
                                        {
                                            if (i2 == iListSkipIndex[i2_1])
                                            {
                                                iSkipIndex = i2_1;
                                                bFlag = true;
                                                break;
                                            }
                                        }

                                        if (bFlag == false)
                                            continue;
                                    }

                                    // With PST splitting on, CheckPstSize runs before strTreePath
                                    // is set to this item, so it receives the previous item's
                                    // path, or the method's argument for the first item. The ref
                                    // parameter lets it replace folderInfo_Write for this and
                                    // later messages.
                                    if (checkBox_SplitPst.Checked == true && iSavingType == 0)
                                    {
                                        CheckPstSize(ref folderInfo_Write, strTreePath, strCurrentFolder);
                                    }

                                    // strTreePath now names the current file. The read flag, the
                                    // size test for large Exchange items, the type 16 name and the
                                    // failure log all take it from here.
                                    strTreePath = lstEmlFileNames[i2];
                                    string emlfilepath = strTreePath;

                                    bool blFlag1 = false;

                                    try
                                    {
                                        // Files that do not look like messages, that is empty
                                        // files or files whose first line is neither From nor a
                                        // header field, are skipped and do not count.
                                        blFlag1 = IsContent(emlfilepath);

                                        // With either uid mode on and a uid.txt in OutputPath, the
                                        // message is loaded from that file instead of the listed
                                        // one. The listed file still decides the content test and
                                        // the read flag.
                                        if (blUidSequencing == true || blUidFileMode == true)
                                        {
                                            string strFile1 = string.Empty;
                                            strFile1 = OutputPath;
                                            strFile1 += @"\uid.txt";

                                            if (File.Exists(strFile1) == true)
                                            {
                                                emlfilepath = strFile1;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // Only content files go on. A skipped file advances neither
                                    // num nor iContentCount, so the message numbers in file names
                                    // have no gaps for skipped files.
                                    if (blFlag1 == true)
                                    {
                                        // iContentCount and num both advance before the write, so
                                        // a message that then fails to save still uses its number
                                        // and still counts in the denominator of the log line.
                                        iContentCount++;

                                        if (Stop == true)
                                            break;

                                        if (blTrialVersion == true && num >= 25)
                                            break;

                                        // ThreadCount shows num + 1 before the increment, so the
                                        // label reads Messages: 1 for the folder's first message.
                                        ThreadCount(num);

                                        num++;

                                        // The read flag starts as true. It only matters for PST
                                        // output and the Exchange appends; the IMAP uploads do not
                                        // use it.
                                        bool blIsRead = true;
                                        try
                                        {
                                            string strfilname1 = emlfilepath;
                                            if (emlfilepath != strTreePath)
                                                strfilname1 = strTreePath;

                                            // The read flag comes from the file name after the
                                            // last backslash: any uppercase S there means read,
                                            // otherwise unread. So 1650.host:2,S is read and
                                            // 1650.host:2, is unread, and an S elsewhere in the
                                            // name, for example in the host part, also counts as
                                            // read.
                                            int i3_1 = strfilname1.LastIndexOf(@"\");
                                            if (i3_1 != -1)
                                            {
                                                string strFilName_Check = strfilname1.Substring(i3_1 + 1);
                                                if (strFilName_Check.IndexOf('S') != -1)
                                                {
                                                    blIsRead = true;
                                                }
                                                else
                                                    blIsRead = false;

                                                // A path ending in a backslash has an empty name,
                                                // and that is treated as unread.
                                                if (strFilName_Check.Length == 0)
                                                {
                                                    blIsRead = false;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // The loaded MailMessage is the source for every output. A
                                        // load failure throws to the item's catch, and the file is
                                        // skipped without a log entry.
                                        MailMessage tempMessage = MailMessage.Load(emlfilepath);
                                        try
                                        {
                                            // The body encoding is set to UTF-8 before the
                                            // conversion, so the MAPI copy and every output built
                                            // from eMl carry the body in UTF-8.
                                            tempMessage.BodyEncoding = System.Text.Encoding.UTF8;
                                        }
                                        catch
                                        {
                                        }

                                        // msTempMail is the MAPI form. It is used for the PST, the
                                        // duplicate check, the subject fallback, the Notes fields
                                        // and the calendar test in the Exchange branches.
                                        MapiMessage msTempMail = MapiMessage.FromMailMessage(tempMessage, MapiConversionOptions.UnicodeFormat);
                                        MailMessage eMl = tempMessage;
                                        // eMl is the same object as tempMessage, not a copy, so
                                        // the later changes to its attachments and encoding also
                                        // change tempMessage, which type 13 writes.
                                        bool blSkip_Flag = true;

                                        if (checkBox_GF_SkipDuplicate.Checked == true)
                                        {
                                            // blSkip_Flag true means the message is written. With
                                            // duplicate skipping on, CheckDuplicateEmails decides
                                            // from the MAPI message, the sender text and the date.
                                            blSkip_Flag = CheckDuplicateEmails(msTempMail, eMl.From.ToString(), eMl.Date);
                                        }

                                        if (blSkip_Flag == true)
                                        {
                                            if (iSavingType == 0)
                                            {
                                                // For PST output an unread file clears MSGFLAG_READ
                                                // on the MAPI copy and keeps the other flags, before
                                                // the message is added to the open PST folder.
                                                if (blIsRead == false)
                                                    msTempMail.SetMessageFlags(msTempMail.Flags & ~MapiMessageFlags.MSGFLAG_READ);

                                                // The message goes into folderInfo_Write, which
                                                // CheckPstSize may have swapped above when splitting
                                                // is on.
                                                folderInfo_Write.AddMessage(msTempMail);

                                                a1++;
                                            }
                                            else if (iSavingType == 1)
                                            {
                                                string strSubject = string.Empty;
                                                string strfilepath1 = string.Empty;

                                                // File outputs name each file after the cleaned
                                                // subject and add _num on a clash, so a second
                                                // Status report in the folder becomes Status
                                                // report_17.msg when num is 17.
                                                strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                    num, strTreePath);

                                                strfilepath1 = folderPath + @"\" + strSubject + ".msg";

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    strfilepath1 = string.Empty;
                                                    strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".msg";
                                                }

                                                try
                                                {
                                                    // The name is tested by creating the file. If the
                                                    // file exists afterwards it is deleted and the name
                                                    // is kept; otherwise the message number is used as
                                                    // the name, for example 17.msg. Subjects that form
                                                    // unusable paths therefore fall back to the number.
                                                    FileStream fs1 = File.Create(strfilepath1);

                                                    try
                                                    {
                                                        File.Create(strfilepath1).Close();
                                                    }
                                                    finally
                                                    {
                                                        if (fs1 != null)
                                                            fs1.Dispose();
                                                    }
                                                }
                                                catch { }

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    File.Delete(strfilepath1);
                                                }
                                                else
                                                {
                                                    strfilepath1 = folderPath + @"\" + num.ToString() + ".msg";
                                                }

                                                // The message is saved as Unicode MSG with the
                                                // PreserveOriginalDates option set.
                                                MsgSaveOptions emlIELoadOptions = new MsgSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode);
                                                emlIELoadOptions.PreserveOriginalDates = true;
                                                MsgSaveOptions messageSaveOption = emlIELoadOptions;

                                                eMl.Save(strfilepath1, messageSaveOption);

                                                a1++;
                                            }
                                            else if (iSavingType == 3)
                                            {
                                                // iOutputChoice 7 writes MHTML under the subject
                                                // name. Any other choice writes HTML with a header
                                                // block.
                                                if (iOutputChoice == 7)
                                                {
                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                        num, strTreePath);

                                                    strfilepath1 = folderPath + @"\" + strSubject + ".mht";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".mht";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".mht";
                                                    }

                                                    // The message is saved with the default MHTML
                                                    // options at the probed path.
                                                    eMl.Save(strfilepath1, SaveOptions.DefaultMhtml);
                                                    a1++;
                                                }
                                                else
                                                {
                                                    // The HTML route saves a Unicode MSG as num.msg in
                                                    // the output folder, loads it back and renders that
                                                    // copy to HTML. The MSG is deleted once the HTML has
                                                    // been written.
                                                    string strfilepath1_Msg = folderPath + @"\" + num.ToString() + ".msg";

                                                    eMl.Save(strfilepath1_Msg, SaveOptions.DefaultMsgUnicode);

                                                    try
                                                    {
                                                        // The reloaded MSG, not eMl, supplies the header
                                                        // fields and attachments for the wrapped page below.
                                                        MailMessage thumbnailMM = MailMessage.Load(strfilepath1_Msg);
                                                        string strSubject = string.Empty;
                                                        string strfilepath1 = string.Empty;

                                                        strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                            num, strTreePath);

                                                        strfilepath1 = folderPath + @"\" + strSubject + ".html";

                                                        if (File.Exists(strfilepath1) == true)
                                                        {
                                                            strfilepath1 = string.Empty;
                                                            strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".html";
                                                        }

                                                        try
                                                        {
                                                            FileStream fs1 = File.Create(strfilepath1);

                                                            try
                                                            {
                                                                File.Create(strfilepath1).Close();
                                                            }
                                                            finally
                                                            {
                                                                if (fs1 != null)
                                                                    fs1.Dispose();
                                                            }
                                                        }
                                                        catch { }

                                                        if (File.Exists(strfilepath1) == true)
                                                        {
                                                            File.Delete(strfilepath1);
                                                        }
                                                        else
                                                        {
                                                            strfilepath1 = folderPath + @"\" + num.ToString() + ".html";
                                                        }

                                                        string thumbnailDirectory1 = strfilepath1;
                                                        // The saved HTML is the raw rendering; it is read
                                                        // back and rewritten with the header block added.
                                                        thumbnailMM.Save(thumbnailDirectory1, SaveOptions.DefaultHtml);

                                                        if (File.Exists(strfilepath1_Msg) == true)
                                                            File.Delete(strfilepath1_Msg);

                                                        // The rendered HTML is read back as bytes and
                                                        // wrapped: a white body that starts with bold Date,
                                                        // From, To, CC, Bcc, Subject and Attachments lines,
                                                        // each ending in <p>, then the file's own text, then
                                                        // closing tags. The result overwrites the same file
                                                        // as UTF-8.
                                                        var FileSharedBytes = File.ReadAllBytes(thumbnailDirectory1);

                                                        // The MAPI form is used only to list the attachment
                                                        // names, and they are taken from it rather than from
                                                        // the MailMessage.
                                                        MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(thumbnailMM, MapiConversionOptions.UnicodeFormat);

                                                        string strDate = string.Empty;
                                                        try
                                                        {
                                                            strDate = thumbnailMM.Date.ToString();
                                                        }
                                                        catch { }

                                                        string strCC = string.Empty;
                                                        try
                                                        {
                                                            if (thumbnailMM.CC.Count > 0)
                                                                strCC = thumbnailMM.CC.ToString();
                                                        }
                                                        catch { }

                                                        string strAccachments = string.Empty;
                                                        // Each attachment name is taken from LongFileName,
                                                        // then DisplayName, then FileName. The names are
                                                        // joined with a trailing separator, so two files
                                                        // give a.pdf, b.png, .
                                                        foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                        {
                                                            string iFileName_Att = string.Empty;

                                                            if (mapiAttachment.LongFileName != null)
                                                                iFileName_Att = mapiAttachment.LongFileName;
                                                            else if (mapiAttachment.DisplayName != null)
                                                                iFileName_Att = mapiAttachment.DisplayName;
                                                            else if (mapiAttachment.FileName != null)
                                                                iFileName_Att = mapiAttachment.FileName;

                                                            // An attachment with none of the three names has an
                                                            // empty name and is left out of the list.
                                                            if (iFileName_Att.Length > 0)
                                                            {
                                                                strAccachments += iFileName_Att;
                                                                strAccachments += ", ";
                                                            }
                                                        }

                                                        string strFinalHTML = string.Empty;

                                                        string strBgColor = string.Empty;
                                                        try
                                                        {
                                                            strBgColor = "White";
                                                        }
                                                        catch { }

                                                        strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                        try
                                                        {
                                                            // Each header line is added only when the field is
                                                            // present and non-empty. A field whose access throws
                                                            // is left out while the other lines stay.
                                                            if (thumbnailMM.Date.ToString().Length > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + thumbnailMM.Date.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            if (thumbnailMM.From.ToString().Length > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + thumbnailMM.From.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            if (thumbnailMM.To.ToString().Length > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + thumbnailMM.To.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            if (thumbnailMM.CC.Count > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + thumbnailMM.CC.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            if (thumbnailMM.Bcc.Count > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + thumbnailMM.Bcc.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            if (thumbnailMM.Subject.Length > 0)
                                                                strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + thumbnailMM.Subject.ToString() + "<p>";
                                                        }
                                                        catch { }

                                                        if (strAccachments.Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";

                                                        // The saved document follows the header block after
                                                        // a carriage return, placed inside the new body
                                                        // together with its own html and body tags.
                                                        strFinalHTML += "\r";
                                                        // The bytes are decoded as UTF-8, and the whole
                                                        // string is encoded again as UTF-8 when it is
                                                        // written back.
                                                        strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                        strFinalHTML += "</body></html>";

                                                        File.WriteAllBytes(thumbnailDirectory1, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                        // The count rises only after the HTML is written, so
                                                        // a failure in this block counts nothing and still
                                                        // leaves the temporary num.msg deleted or in place,
                                                        // depending on where it failed.
                                                        a1++;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            else if (iSavingType == 2)
                                            {
                                                string strSubject = string.Empty;
                                                string strfilepath1 = string.Empty;

                                                strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                    num, strTreePath);

                                                // EML output uses the same subject naming and
                                                // create-probe as the MSG branch.
                                                strfilepath1 = folderPath + @"\" + strSubject + ".eml";

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    strfilepath1 = string.Empty;
                                                    strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".eml";
                                                }

                                                try
                                                {
                                                    FileStream fs1 = File.Create(strfilepath1);

                                                    try
                                                    {
                                                        File.Create(strfilepath1).Close();
                                                    }
                                                    finally
                                                    {
                                                        if (fs1 != null)
                                                            fs1.Dispose();
                                                    }
                                                }
                                                catch { }

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    File.Delete(strfilepath1);
                                                }
                                                else
                                                {
                                                    strfilepath1 = folderPath + @"\" + num.ToString() + ".eml";
                                                }

                                                // For output choice 3 a second .eml is appended
                                                // after the probe, giving names such as
                                                // Report.eml.eml.
                                                if (iOutputChoice == 3)
                                                {
                                                    strfilepath1 += ".eml";
                                                }

                                                eMl.Save(strfilepath1, SaveOptions.DefaultEml);
                                                a1++;
                                            }
                                            else if (iSavingType == 4)
                                            {
                                                // The message is written through the shared writer
                                                // opened before the passes for this folder's mbox
                                                // file.
                                                mbox_mbox.WriteMessage(eMl);
                                                a1++;
                                            }
                                            else if (iSavingType == 5)
                                            {
                                                // PDF output: the message is rendered to num.html,
                                                // wrapped with the header block and converted to
                                                // PDF. The PDF is then rewritten through iTextSharp
                                                // to embed the attachments and, in trial mode, a
                                                // watermark. A num.msg found in the folder is
                                                // deleted on the way.
                                                string filepath5 = folderPath + @"\" + num.ToString() + ".msg";

                                                try
                                                {
                                                    eMl.BodyEncoding = System.Text.Encoding.UTF8;
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    string filepath6 = folderPath + @"\" + num.ToString() + ".html";

                                                    // Here eMl itself is rendered, with its UTF-8 body
                                                    // encoding, without a round trip through a saved
                                                    // file.
                                                    eMl.Save(filepath6, SaveOptions.DefaultHtml);
                                                    if (File.Exists(filepath5) == true)
                                                        File.Delete(filepath5);

                                                    var FileSharedBytes = File.ReadAllBytes(filepath6);

                                                    // The MAPI copy of eMl supplies the attachments for
                                                    // the name list and for embedding in the PDF.
                                                    MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(eMl, MapiConversionOptions.UnicodeFormat);

                                                    string strDate = string.Empty;
                                                    try
                                                    {
                                                        strDate = eMl.Date.ToString();
                                                    }
                                                    catch { }

                                                    string strCC = string.Empty;
                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                            strCC = eMl.CC.ToString();
                                                    }
                                                    catch { }

                                                    string strAccachments = string.Empty;
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;

                                                        if (iFileName_Att.Length > 0)
                                                        {
                                                            strAccachments += iFileName_Att;
                                                            strAccachments += ", ";
                                                        }
                                                    }

                                                    string strFinalHTML = string.Empty;
                                                    string strBgColor = string.Empty;
                                                    string strSubjectClean = string.Empty;

                                                    try
                                                    {
                                                        strBgColor = "White";
                                                    }
                                                    catch { }

                                                    strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                    try
                                                    {
                                                        if (eMl.Date.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + eMl.Date.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.From.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.From.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.To.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.To.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                        {
                                                            string strAddress = eMl.CC.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Bcc.Count > 0)
                                                        {
                                                            string strAddress = eMl.Bcc.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Subject.Length > 0)
                                                        {
                                                            strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + eMl.Subject.ToString() + "<p>";
                                                            strSubjectClean = eMl.Subject.ToString();
                                                            strSubjectClean = strSubjectClean.Replace(':', '_');
                                                            strSubjectClean = strSubjectClean.Replace('*', '_');
                                                            strSubjectClean = strSubjectClean.Replace('?', '_');
                                                            strSubjectClean = strSubjectClean.Replace('>', '_');
                                                            strSubjectClean = strSubjectClean.Replace('<', '_');
                                                            strSubjectClean = strSubjectClean.Replace('|', '_');
                                                            strSubjectClean = strSubjectClean.Replace('"', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\\', '_');
                                                            strSubjectClean = strSubjectClean.Replace('/', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\t', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\n', '_');
                                                        }
                                                    }
                                                    catch { }

                                                    if (strAccachments.Length > 0)
                                                        strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";

                                                    strFinalHTML += "\r";
                                                    strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                    strFinalHTML += "</body></html>";

                                                    // The wrapped page replaces num.html, which the PDF
                                                    // converter then reads.
                                                    File.WriteAllBytes(filepath6, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                        num, strTreePath);

                                                    // The PDF name follows the same subject, _num and
                                                    // probe rules as the other file outputs.
                                                    strfilepath1 = folderPath + @"\" + strSubject + ".pdf";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".pdf";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".pdf";
                                                    }

                                                    // With attachments, the converter writes a temporary
                                                    // .temp.pdf in the output folder so that the stamped
                                                    // copy can go to the final name. Without attachments
                                                    // it writes straight to the final name, which the
                                                    // stamped copy later replaces.
                                                    string pdfAttchs = strfilepath1;
                                                    if (thumbnailMM_Mapi.Attachments.Count > 0)
                                                        pdfAttchs = folderPath + @"\" + @"\.temp" + ".pdf";

                                                    // The NReco converter reads the HTML file and writes
                                                    // the PDF to pdfAttchs. The null argument is passed
                                                    // for its cover-page parameter.
                                                    var htmlConverter = new HtmlToPdfConverter();
                                                    try
                                                    {
                                                        // A converter failure is ignored here. The existence
                                                        // check below then tries once more from a copy of
                                                        // the HTML.
                                                        htmlConverter.GeneratePdfFromFile(filepath6, null, pdfAttchs);
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    // The retry copies the HTML to
                                                    // OutputPath\.temp.html, converts that into
                                                    // OutputPath\.temp.pdf and copies the result over
                                                    // pdfAttchs. Both temporaries are deleted
                                                    // afterwards, and an exception from this retry ends
                                                    // the message through the branch's catch.
                                                    if (File.Exists(pdfAttchs) == false)
                                                    {
                                                        string thumbnailDirectory3 = OutputPath;
                                                        string thumbnailDirectory2 = OutputPath;
                                                        thumbnailDirectory2 = thumbnailDirectory2 + @"\.temp" + ".pdf";
                                                        thumbnailDirectory3 = thumbnailDirectory3 + @"\.temp" + ".html";

                                                        if (File.Exists(filepath6) == true)
                                                        {
                                                            File.Copy(filepath6, thumbnailDirectory3, true);
                                                        }

                                                        htmlConverter.GeneratePdfFromFile(thumbnailDirectory3, null, thumbnailDirectory2);

                                                        if (File.Exists(thumbnailDirectory2) == true)
                                                        {
                                                            File.Copy(thumbnailDirectory2, pdfAttchs, true);
                                                        }

                                                        File.Delete(thumbnailDirectory3);
                                                        File.Delete(thumbnailDirectory2);
                                                    }

                                                    // The stamper reads pdfAttchs and writes
                                                    // folderPath\.tmp.pdf. Nothing is written to the
                                                    // final name until the stamper has been closed.
                                                    string strFileSaved = folderPath + @"\" + ".tmp" + ".pdf";
                                                    PdfReader reader1 = new PdfReader(pdfAttchs);
                                                    FileStream fileStream1 = new FileStream(strFileSaved, FileMode.Create);
                                                    PdfStamper pdfStamper1 = new PdfStamper(reader1, fileStream1);
                                                    PdfWriter pdfWriter1 = pdfStamper1.Writer;

                                                    // Each attachment is saved beside the PDF under its
                                                    // plain file name, embedded with that full saved
                                                    // path as both its display name and description, and
                                                    // then deleted. An attachment that fails is skipped
                                                    // and the others are still embedded.
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;

                                                        try
                                                        {
                                                            // Path.GetFileName keeps only the last part of the
                                                            // attachment name, so a name such as docs\a.pdf is
                                                            // saved in the output folder as a.pdf.
                                                            iFileName_Att = Path.GetFileName(iFileName_Att);
                                                            if (iFileName_Att != null)
                                                            {
                                                                mapiAttachment.Save(folderPath + '\\' + iFileName_Att);

                                                                string thumbnailDirectory2 = folderPath + '\\' + iFileName_Att;
                                                                PdfFileSpecification pdfFileSpecification1 = PdfFileSpecification.FileEmbedded(pdfWriter1, thumbnailDirectory2,
                                                                    thumbnailDirectory2, null);

                                                                pdfWriter1.AddFileAttachment(thumbnailDirectory2, pdfFileSpecification1);

                                                                if (File.Exists(thumbnailDirectory2) == true)
                                                                    File.Delete(thumbnailDirectory2);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    // Pages are numbered from 1 in iTextSharp. Each page
                                                    // gets the trial text drawn under its content in
                                                    // bold Courier at 25 points, blue with a fill
                                                    // opacity of 0.4.
                                                    if (blTrialVersion == true)
                                                    {
                                                        for (int iPage = 1; iPage <= reader1.NumberOfPages; iPage++)
                                                        {
                                                            iTextSharp.text.Rectangle pagesize = reader1.GetPageSizeWithRotation(iPage);
                                                            PdfContentByte underContent = pdfStamper1.GetUnderContent(iPage);

                                                            underContent.SetFontAndSize(BaseFont.CreateFont(BaseFont.COURIER_BOLD,
                                                              BaseFont.CP1252, false), 25);

                                                            PdfGState gState = new PdfGState();
                                                            gState.FillOpacity = 0.4f;
                                                            underContent.SetGState(gState);
                                                            underContent.SetColorFill(BaseColor.Blue);
                                                            underContent.BeginText();
                                                            // watermark at 45 degrees across the middle of the page
                                                            underContent.ShowTextAligned(Element.ALIGN_CENTER, "For Contoso Trial Edition",
                                                              pagesize.Width / 2, pagesize.Height / 2, 45);
                                                            underContent.EndText();
                                                        }
                                                    }

                                                    // The stamper is closed before the reader, and this
                                                    // close finishes .tmp.pdf. Only then is the
                                                    // unstamped PDF removed and the stamped one moved to
                                                    // the final name.
                                                    pdfStamper1.Close();
                                                    reader1.Close();

                                                    if (File.Exists(strFileSaved) == true)
                                                    {
                                                        if (File.Exists(pdfAttchs) == true)
                                                            File.Delete(pdfAttchs);

                                                        // File.Copy without the overwrite argument throws if
                                                        // the target exists. With no attachments, pdfAttchs
                                                        // is the final name and is deleted just before this
                                                        // copy; with attachments, the earlier probe has
                                                        // deleted its own test file.
                                                        File.Copy(strFileSaved, strfilepath1);
                                                        File.Delete(strFileSaved);
                                                    }
                                                    else
                                                    {
                                                        if (File.Exists(strFileSaved) == true)
                                                            File.Delete(strFileSaved);
                                                    }

                                                    // The intermediate HTML is removed, so only the PDF
                                                    // remains for this message.
                                                    if (File.Exists(filepath6) == true)
                                                        File.Delete(filepath6);

                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 6)
                                            {
                                                // XPS output saves the message as num.eml, reloads
                                                // it and renders HTML. The reloaded message is
                                                // printed to XPS after its HtmlBody has been
                                                // replaced by the wrapped page.
                                                string filepath5 = folderPath + @"\" + num.ToString() + ".eml";

                                                eMl.Save(filepath5, SaveOptions.DefaultEml);

                                                try
                                                {
                                                    MailMessage thumbnailMM = MailMessage.Load(filepath5);

                                                    string filepath6 = folderPath + @"\" + num.ToString() + ".html";
                                                    // The HTML is rendered from the reloaded copy, and
                                                    // num.eml is deleted right after.
                                                    thumbnailMM.Save(filepath6, SaveOptions.DefaultHtml);

                                                    if (File.Exists(filepath5) == true)
                                                        File.Delete(filepath5);

                                                    var FileSharedBytes = File.ReadAllBytes(filepath6);

                                                    MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(thumbnailMM, MapiConversionOptions.UnicodeFormat);

                                                    string strDate = string.Empty;
                                                    try
                                                    {
                                                        strDate = thumbnailMM.Date.ToString();
                                                    }
                                                    catch { }

                                                    string strCC = string.Empty;
                                                    try
                                                    {
                                                        if (thumbnailMM.CC.Count > 0)
                                                            strCC = thumbnailMM.CC.ToString();
                                                    }
                                                    catch { }

                                                    string strAccachments = string.Empty;
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;
                                                        // Each attachment is saved under .temp_Attach in the
                                                        // output folder, using only the file-name part of
                                                        // its name.
                                                        iFileName_Att = Path.GetFileName(iFileName_Att);

                                                        string strTempAttachPath = folderPath + @"\" + ".temp_Attach";

                                                        bool blExists = Directory.Exists(strTempAttachPath);
                                                        if (blExists == false)
                                                        {
                                                            Directory.CreateDirectory(strTempAttachPath);
                                                        }

                                                        string strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;

                                                        // A clash prefixes the message number, so a second
                                                        // logo.png for message 9 is saved as 9_logo.png and
                                                        // listed in the header block under that name.
                                                        if (File.Exists(strFileAttchPath_Prefix) == true)
                                                        {
                                                            string strNumberedFileName = num.ToString() + "_" + iFileName_Att;
                                                            iFileName_Att = strNumberedFileName;

                                                            strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;
                                                        }

                                                        // The attachments are written to disk here, but only
                                                        // their names reach the printed page.
                                                        mapiAttachment.Save(strFileAttchPath_Prefix);

                                                        if (iFileName_Att.Length > 0)
                                                        {
                                                            strAccachments += iFileName_Att;
                                                            strAccachments += ", ";
                                                        }
                                                    }

                                                    string strFinalHTML = string.Empty;
                                                    string strBgColor = string.Empty;
                                                    string strSubjectClean = string.Empty;

                                                    try
                                                    {
                                                        strBgColor = "White";
                                                    }
                                                    catch { }

                                                    strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                    try
                                                    {
                                                        if (thumbnailMM.Date.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + thumbnailMM.Date.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.From.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + thumbnailMM.From.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.To.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + thumbnailMM.To.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.CC.Count > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + thumbnailMM.CC.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.Bcc.Count > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + thumbnailMM.Bcc.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.Subject.Length > 0)
                                                        {
                                                            strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + thumbnailMM.Subject.ToString() + "<p>";
                                                            strSubjectClean = thumbnailMM.Subject.ToString();
                                                            strSubjectClean = strSubjectClean.Replace(':', '_');
                                                            strSubjectClean = strSubjectClean.Replace('*', '_');
                                                            strSubjectClean = strSubjectClean.Replace('?', '_');
                                                            strSubjectClean = strSubjectClean.Replace('>', '_');
                                                            strSubjectClean = strSubjectClean.Replace('<', '_');
                                                            strSubjectClean = strSubjectClean.Replace('|', '_');
                                                            strSubjectClean = strSubjectClean.Replace('"', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\\', '_');
                                                            strSubjectClean = strSubjectClean.Replace('/', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\t', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\n', '_');
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (strAccachments.Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    strFinalHTML += "\r";
                                                    strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                    strFinalHTML += "</body></html>";

                                                    // Setting HtmlBody makes the printed XPS show the
                                                    // header block and the attachment list above the
                                                    // body. The same text is also written to num.html.
                                                    thumbnailMM.HtmlBody = strFinalHTML;
                                                    File.WriteAllBytes(filepath6, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    // The name is built from the reloaded message, so
                                                    // its subject wins and msTempMail is used only when
                                                    // that subject is blank.
                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, thumbnailMM,
                                                        num, strTreePath);

                                                    strfilepath1 = folderPath + @"\" + strSubject + ".xps";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".xps";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".xps";
                                                    }

                                                    // Printing uses the reloaded message, not eMl, so
                                                    // the wrapped HtmlBody is what appears in the XPS.
                                                    // FormattingFlags is set to None before printing.
                                                    MailPrinter printer = new MailPrinter();
                                                    printer.FormattingFlags = MessageFormattingFlags.None;
                                                    printer.Print(thumbnailMM, strfilepath1, PrintFormat.Xps);

                                                    // The HTML file is removed after printing, since the
                                                    // XPS has been written from the message object
                                                    // rather than from the file.
                                                    if (File.Exists(filepath6) == true)
                                                        File.Delete(filepath6);

                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 7)
                                            {
                                                // This prepares the message exactly as the XPS
                                                // branch does, but the wrapped HTML file is
                                                // converted to .doc by useOfficeConverter with
                                                // direction value 21 and then deleted.
                                                string filepath5 = folderPath + @"\" + num.ToString() + ".eml";

                                                eMl.Save(filepath5, SaveOptions.DefaultEml);

                                                try
                                                {
                                                    MailMessage thumbnailMM = MailMessage.Load(filepath5);

                                                    string filepath6 = folderPath + @"\" + num.ToString() + ".html";
                                                    thumbnailMM.Save(filepath6, SaveOptions.DefaultHtml);

                                                    if (File.Exists(filepath5) == true)
                                                        File.Delete(filepath5);

                                                    var FileSharedBytes = File.ReadAllBytes(filepath6);

                                                    MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(thumbnailMM, MapiConversionOptions.UnicodeFormat);

                                                    string strDate = string.Empty;
                                                    try
                                                    {
                                                        strDate = thumbnailMM.Date.ToString();
                                                    }
                                                    catch { }

                                                    string strCC = string.Empty;
                                                    try
                                                    {
                                                        if (thumbnailMM.CC.Count > 0)
                                                            strCC = thumbnailMM.CC.ToString();
                                                    }
                                                    catch { }

                                                    string strAccachments = string.Empty;
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;
                                                        iFileName_Att = Path.GetFileName(iFileName_Att);

                                                        string strTempAttachPath = folderPath + @"\" + ".temp_Attach";

                                                        bool blExists = Directory.Exists(strTempAttachPath);
                                                        if (blExists == false)
                                                        {
                                                            Directory.CreateDirectory(strTempAttachPath);
                                                        }

                                                        string strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;

                                                        if (File.Exists(strFileAttchPath_Prefix) == true)
                                                        {
                                                            string strNumberedFileName = num.ToString() + "_" + iFileName_Att;
                                                            iFileName_Att = strNumberedFileName;

                                                            strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;
                                                        }

                                                        mapiAttachment.Save(strFileAttchPath_Prefix);

                                                        if (iFileName_Att.Length > 0)
                                                        {
                                                            strAccachments += iFileName_Att;
                                                            strAccachments += ", ";
                                                        }
                                                    }

                                                    string strFinalHTML = string.Empty;
                                                    string strBgColor = string.Empty;
                                                    string strSubjectClean = string.Empty;

                                                    try
                                                    {
                                                        strBgColor = "White";
                                                    }
                                                    catch { }

                                                    strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                    try
                                                    {
                                                        if (thumbnailMM.Date.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + thumbnailMM.Date.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.From.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + thumbnailMM.From.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.To.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + thumbnailMM.To.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.CC.Count > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + thumbnailMM.CC.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.Bcc.Count > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + thumbnailMM.Bcc.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (thumbnailMM.Subject.Length > 0)
                                                        {
                                                            strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + thumbnailMM.Subject.ToString() + "<p>";
                                                            strSubjectClean = thumbnailMM.Subject.ToString();
                                                            strSubjectClean = strSubjectClean.Replace(':', '_');
                                                            strSubjectClean = strSubjectClean.Replace('*', '_');
                                                            strSubjectClean = strSubjectClean.Replace('?', '_');
                                                            strSubjectClean = strSubjectClean.Replace('>', '_');
                                                            strSubjectClean = strSubjectClean.Replace('<', '_');
                                                            strSubjectClean = strSubjectClean.Replace('|', '_');
                                                            strSubjectClean = strSubjectClean.Replace('"', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\\', '_');
                                                            strSubjectClean = strSubjectClean.Replace('/', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\t', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\n', '_');
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (strAccachments.Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    strFinalHTML += "\r";
                                                    strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                    strFinalHTML += "</body></html>";

                                                    thumbnailMM.HtmlBody = strFinalHTML;
                                                    File.WriteAllBytes(filepath6, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, thumbnailMM,
                                                        num, strTreePath);

                                                    // The .doc name follows the usual subject, _num and
                                                    // probe rules.
                                                    strfilepath1 = folderPath + @"\" + strSubject + ".doc";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".doc";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".doc";
                                                    }

                                                    // The converter reads the wrapped HTML file, not the
                                                    // message object, so the page written just above is
                                                    // what ends up in the document.
                                                    useOfficeConverter.ConvertFile(filepath6, strfilepath1, (SautinSoft.UseOffice.eDirection)21);

                                                    if (File.Exists(filepath6) == true)
                                                        File.Delete(filepath6);

                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 8)
                                            {
                                                // This branch renders eMl directly to HTML, strips
                                                // the angle brackets from addresses like the PDF
                                                // branch, saves the attachments under .temp_Attach
                                                // and converts the page to .doc with direction value
                                                // 19.
                                                string filepath5 = folderPath + @"\" + num.ToString() + ".eml";

                                                try
                                                {
                                                    eMl.BodyEncoding = System.Text.Encoding.UTF8;
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    string filepath6 = folderPath + @"\" + num.ToString() + ".html";
                                                    // The rendering uses eMl, whose body encoding has
                                                    // just been set to UTF-8.
                                                    eMl.Save(filepath6, SaveOptions.DefaultHtml);

                                                    if (File.Exists(filepath5) == true)
                                                        File.Delete(filepath5);

                                                    var FileSharedBytes = File.ReadAllBytes(filepath6);

                                                    MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(eMl, MapiConversionOptions.UnicodeFormat);

                                                    string strDate = string.Empty;
                                                    try
                                                    {
                                                        strDate = eMl.Date.ToString();
                                                    }
                                                    catch { }

                                                    string strCC = string.Empty;
                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                            strCC = eMl.CC.ToString();
                                                    }
                                                    catch { }

                                                    string strAccachments = string.Empty;
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;
                                                        iFileName_Att = Path.GetFileName(iFileName_Att);

                                                        string strTempAttachPath = folderPath + @"\" + ".temp_Attach";

                                                        bool blExists = Directory.Exists(strTempAttachPath);
                                                        if (blExists == false)
                                                        {
                                                            Directory.CreateDirectory(strTempAttachPath);
                                                        }

                                                        string strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;

                                                        if (File.Exists(strFileAttchPath_Prefix) == true)
                                                        {
                                                            string strNumberedFileName = num.ToString() + "_" + iFileName_Att;
                                                            iFileName_Att = strNumberedFileName;

                                                            strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;
                                                        }

                                                        mapiAttachment.Save(strFileAttchPath_Prefix);

                                                        if (iFileName_Att.Length > 0)
                                                        {
                                                            strAccachments += iFileName_Att;
                                                            strAccachments += ", ";
                                                        }
                                                    }

                                                    string strFinalHTML = string.Empty;
                                                    string strBgColor = string.Empty;
                                                    string strSubjectClean = string.Empty;

                                                    try
                                                    {
                                                        strBgColor = "White";
                                                    }
                                                    catch { }

                                                    strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                    try
                                                    {
                                                        if (eMl.Date.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + eMl.Date.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.From.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.From.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.To.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.To.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                        {
                                                            string strAddress = eMl.CC.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Bcc.Count > 0)
                                                        {
                                                            string strAddress = eMl.Bcc.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Subject.Length > 0)
                                                        {
                                                            strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + eMl.Subject.ToString() + "<p>";
                                                            strSubjectClean = eMl.Subject.ToString();
                                                            strSubjectClean = strSubjectClean.Replace(':', '_');
                                                            strSubjectClean = strSubjectClean.Replace('*', '_');
                                                            strSubjectClean = strSubjectClean.Replace('?', '_');
                                                            strSubjectClean = strSubjectClean.Replace('>', '_');
                                                            strSubjectClean = strSubjectClean.Replace('<', '_');
                                                            strSubjectClean = strSubjectClean.Replace('|', '_');
                                                            strSubjectClean = strSubjectClean.Replace('"', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\\', '_');
                                                            strSubjectClean = strSubjectClean.Replace('/', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\t', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\n', '_');
                                                        }
                                                    }
                                                    catch { }

                                                    if (strAccachments.Length > 0)
                                                        strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";

                                                    strFinalHTML += "\r";
                                                    strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                    strFinalHTML += "</body></html>";

                                                    File.WriteAllBytes(filepath6, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                        num, strTreePath);

                                                    // The .doc name follows the usual subject, _num and
                                                    // probe rules, the same as for the direction 21
                                                    // branch.
                                                    strfilepath1 = folderPath + @"\" + strSubject + ".doc";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".doc";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".doc";
                                                    }

                                                    int resulte_save = useOfficeConverter.ConvertFile(filepath6, strfilepath1,
                                                         (SautinSoft.UseOffice.eDirection)19);

                                                    if (File.Exists(filepath6) == true)
                                                        File.Delete(filepath6);

                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 9)
                                            {
                                                // This is EML output whose file time follows the
                                                // message: after saving, the last-write time is set
                                                // to the message's Date, so a listing sorted by
                                                // modification time shows the mail dates.
                                                string strSubject = string.Empty;
                                                string strfilepath1 = string.Empty;

                                                strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                    num, strTreePath);

                                                strfilepath1 = folderPath + @"\" + strSubject + ".eml";

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    strfilepath1 = string.Empty;
                                                    strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".eml";
                                                }

                                                try
                                                {
                                                    FileStream fs1 = File.Create(strfilepath1);

                                                    try
                                                    {
                                                        File.Create(strfilepath1).Close();
                                                    }
                                                    finally
                                                    {
                                                        if (fs1 != null)
                                                            fs1.Dispose();
                                                    }
                                                }
                                                catch { }

                                                if (File.Exists(strfilepath1) == true)
                                                {
                                                    File.Delete(strfilepath1);
                                                }
                                                else
                                                {
                                                    strfilepath1 = folderPath + @"\" + num.ToString() + ".eml";
                                                }

                                                eMl.Save(strfilepath1, SaveOptions.DefaultEml);

                                                DateTime dtDate = eMl.Date;
                                                // SetLastWriteTime gets the message Date as it is.
                                                // It runs after the save, because the save itself
                                                // sets the time to now.
                                                File.SetLastWriteTime(strfilepath1, dtDate);
                                                a1++;
                                            }
                                            else if (iSavingType == 10)
                                            {
                                                // Notes output works in OutputPath, not in
                                                // folderPath. The message is saved there as num.msg,
                                                // reloaded and rendered to num.html.
                                                string strTempFile = OutputPath;
                                                string filepath5 = strTempFile + @"\" + num.ToString() + ".msg";

                                                eMl.Save(filepath5, SaveOptions.DefaultMsgUnicode);

                                                try
                                                {
                                                    MailMessage thumbnailMM = MailMessage.Load(filepath5);

                                                    string filepath6 = strTempFile + @"\" + num.ToString() + ".html";
                                                    thumbnailMM.Save(filepath6, SaveOptions.DefaultHtml);

                                                    // The Notes document is built only when the HTML
                                                    // file exists. Otherwise nothing is written and the
                                                    // message is not counted.
                                                    if (File.Exists(filepath6) == true)
                                                    {
                                                        try
                                                        {
                                                            string filepath7 = null;
                                                            // Linked resources are saved to
                                                            // OutputPath\.temp_Inline under the file name from
                                                            // their content type, and each saved path is
                                                            // remembered so it can be embedded. A resource that
                                                            // fails to save is skipped.
                                                            LinkedResourceCollection thumbnailresources = eMl.LinkedResources;
                                                            ArrayList resources_Saved = new ArrayList();

                                                            string strPathInlineImages1 = OutputPath + @"\" + ".temp_Inline" + @"\";

                                                            if (Directory.Exists(strPathInlineImages1) == false)
                                                            {
                                                                Directory.CreateDirectory(strPathInlineImages1);
                                                            }

                                                            foreach (LinkedResource resource in thumbnailresources)
                                                            {
                                                                try
                                                                {
                                                                    resource.Save(strPathInlineImages1 + Path.GetFileName(resource.ContentType.Name));

                                                                    resources_Saved.Add(strPathInlineImages1 + Path.GetFileName(resource.ContentType.Name));
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // A new document in OutputNotesDb gets a MIME Body
                                                            // of type text/html with UTF-8 charset. The content
                                                            // is the MAPI HTML body, or the rendered HTML file
                                                            // when that body is empty.
                                                            NotesDocument mdoc3 = OutputNotesDb.CreateDocument();

                                                            NotesStream memstream3 = OutputNotesSession.CreateStream();

                                                            if (msTempMail.BodyHtml.Length == 0)
                                                            {
                                                                byte[] emlfile1 = File.ReadAllBytes(filepath6);
                                                                string str1 = System.Text.Encoding.UTF8.GetString(emlfile1);

                                                                memstream3.WriteText(str1, EOL_TYPE.EOL_NONE);
                                                            }
                                                            else
                                                                memstream3.WriteText(msTempMail.BodyHtml, EOL_TYPE.EOL_NONE);

                                                            mdoc3.CreateMIMEEntity("Body").SetContentFromText(memstream3, "text/html;charset=UTF-8",
                                                                MIME_ENCODING.ENC_IDENTITY_8BIT);

                                                            // Form is set to Memo. Subject, SendTo, CopyTo,
                                                            // BlindCopyTo, From and PostedDate are then set one
                                                            // by one, and a field that throws is left unset.
                                                            mdoc3.ReplaceItemValue("Form", "Memo");

                                                            try
                                                            {
                                                                mdoc3.ReplaceItemValue("Subject", msTempMail.Subject);
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                mdoc3.ReplaceItemValue("SendTo", msTempMail.DisplayTo);
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                mdoc3.ReplaceItemValue("CopyTo", msTempMail.DisplayCc);
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                mdoc3.ReplaceItemValue("BlindCopyTo", msTempMail.DisplayBcc);
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // From comes from the reloaded copy, while the other
                                                                // address fields use the MAPI display strings.
                                                                mdoc3.ReplaceItemValue("From", thumbnailMM.From.ToString());
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                mdoc3.ReplaceItemValue("PostedDate", eMl.Date);
                                                            }
                                                            catch { }

                                                            // One rich-text item named Attachment holds every
                                                            // embedded file: first the linked resources, then
                                                            // the regular attachments.
                                                            NotesRichTextItem item4 = mdoc3.CreateRichTextItem("Attachment");

                                                            foreach (string thumbnailstr5 in resources_Saved)
                                                            {
                                                                try
                                                                {
                                                                    item4.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", thumbnailstr5, "Attachment");

                                                                    File.Delete(filepath7);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // The list is cleared after the resources are
                                                            // embedded and then refilled with the regular
                                                            // attachment paths, which are deleted once the
                                                            // document has been saved.
                                                            resources_Saved.Clear();

                                                            // Regular attachments are saved under the temp
                                                            // folder by their file-name part and embedded. An
                                                            // attachment that fails is skipped.
                                                            foreach (Attachment attachment in eMl.Attachments)
                                                            {
                                                                try
                                                                {
                                                                    string FileAttchPath = strPathInlineImages1 + Path.GetFileName(attachment.Name);
                                                                    attachment.Save(FileAttchPath);
                                                                    resources_Saved.Add(FileAttchPath);
                                                                    item4.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", FileAttchPath, "Attachment");
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // The document must be saved before PutInFolder, and
                                                            // it is then filed into strCurrentFolder with true,
                                                            // so the folder is created if it is missing.
                                                            mdoc3.Save(true, true, false);
                                                            mdoc3.PutInFolder(strCurrentFolder, true);

                                                            foreach (string thumbnailstr5 in resources_Saved)
                                                            {
                                                                try
                                                                {
                                                                    File.Delete(thumbnailstr5);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // The temp folder is removed recursively after each
                                                            // message, so the next message starts with an empty
                                                            // one.
                                                            try
                                                            {
                                                                string thumbnailDirectory1 = OutputPath + @"\" + ".temp_Inline";
                                                                Directory.Delete(thumbnailDirectory1, true);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // num.html and num.msg are deleted and the message
                                                        // is counted once the HTML exists, even when a Notes
                                                        // step above failed, because that inner catch is
                                                        // empty.
                                                        File.Delete(filepath6);
                                                        File.Delete(filepath5);
                                                        a1++;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 11)
                                            {
                                                // A source file of 31457280 bytes or more has its
                                                // attachments handed to AddBttachmnetFile together
                                                // with the subject and the output folder. They are
                                                // then cleared from both message objects, so the
                                                // append carries no attachments.
                                                try
                                                {
                                                    FileInfo fileInfo1 = new FileInfo(strTreePath);
                                                    long thumbnaillong2 = fileInfo1.Length;
                                                    if (thumbnaillong2 >= 31457280)
                                                    {
                                                        AddBttachmnetFile(msTempMail, eMl.Subject, folderPath);
                                                        eMl.Attachments.Clear();
                                                        msTempMail.Attachments.Clear();
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    // Calendar items, whose message class starts with
                                                    // IPM.Schedule or IPM.Appointment, are converted
                                                    // back from the MAPI form with ConvertAsTnef and
                                                    // with UTF-8 body and subject encodings before the
                                                    // append. Other messages are appended as loaded.
                                                    if (msTempMail.MessageClass != null && (msTempMail.MessageClass.IndexOf("IPM.Schedule", 0) == 0
                                                    || msTempMail.MessageClass.IndexOf("IPM.Appointment", 0) == 0))
                                                    {
                                                        MailConversionOptions mailConversionOptions = new MailConversionOptions();
                                                        mailConversionOptions.ConvertAsTnef = true;
                                                        MailMessage thumbnailMM_Mapi_New = msTempMail.ToMailMessage(mailConversionOptions);
                                                        try
                                                        {
                                                            thumbnailMM_Mapi_New.BodyEncoding = System.Text.Encoding.UTF8;
                                                            thumbnailMM_Mapi_New.SubjectEncoding = System.Text.Encoding.UTF8;
                                                        }
                                                        catch { }

                                                        // AppendMessage returns the new item's id, which is
                                                        // then used to set its read state from the file-name
                                                        // flag.
                                                        string istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, thumbnailMM_Mapi_New);

                                                        try
                                                        {
                                                            // A failure to set the read flag is ignored and does
                                                            // not undo the append; the message still counts as
                                                            // written.
                                                            if (blIsRead == false)
                                                                Client.SetReadFlag(istrm1, false);
                                                            else
                                                                Client.SetReadFlag(istrm1, true);
                                                        }
                                                        catch { }

                                                        a1++;

                                                        // On a retry pass a success removes this position
                                                        // from iListSkipIndex, using the index found when
                                                        // the pass reached it. A list of [3, 7] becomes [7]
                                                        // after position 3 succeeds, and the next lookup
                                                        // finds 7 at index 0.
                                                        if (blRetryPass == true)
                                                        {
                                                            iListSkipIndex.RemoveAt(iSkipIndex);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, eMl);

                                                        try
                                                        {
                                                            if (blIsRead == false)
                                                                Client.SetReadFlag(istrm1, false);
                                                            else
                                                                Client.SetReadFlag(istrm1, true);
                                                        }
                                                        catch { }

                                                        a1++;

                                                        if (blRetryPass == true)
                                                        {
                                                            iListSkipIndex.RemoveAt(iSkipIndex);
                                                        }
                                                    }
                                                }
                                                catch (System.Exception e1)
                                                {
                                                    try
                                                    {
                                                        bool exceptionFlag1 = false;
                                                        // A duplicate-identifier error, or a 504 5.7.4 error
                                                        // with output choice 24, reconnects through EachPst,
                                                        // which may refresh parentOffice365FolderThisPass.
                                                        // Any other error waits 3000 ms. In both cases the
                                                        // append is then tried once more.
                                                        if (e1.Message.IndexOf("Message with such unique identifier already exists", 0) != -1 || (e1.Message.IndexOf("504 5.7.4 ", 0) != -1 &&
                                                            iOutputChoice == 24))
                                                        {
                                                            exceptionFlag1 = true;
                                                            // EachPst receives strPstFolderPath_Standard and the
                                                            // form's account boxes. It replaces Client only when
                                                            // the new connection can be made.
                                                            EachPst(iSavingType, strPstFolderPath_Standard, ref parentOffice365FolderThisPass,
                                                                txtBox_OWAfromMailAddress, txt_Office3652_Password, txt_Office3652_Username,
                                                                txt_Office3652_Port, txt_Office3652_IMAP_Address, txtOffVersion1, txtOffVersion2,
                                                                txtCopyEmlFilePath1);
                                                        }
                                                        else
                                                        {
                                                            exceptionFlag1 = true;

                                                            Thread.Sleep(3000);
                                                        }

                                                        if (exceptionFlag1 == true)
                                                        {
                                                            try
                                                            {
                                                                string istrm1 = string.Empty;

                                                                // The second attempt repeats the calendar test and
                                                                // conversion, so a calendar item is sent in the same
                                                                // form both times.
                                                                if (msTempMail.MessageClass != null && (msTempMail.MessageClass.IndexOf("IPM.Schedule", 0) == 0
                                                                || msTempMail.MessageClass.IndexOf("IPM.Appointment", 0) == 0))
                                                                {
                                                                    MailConversionOptions mailConversionOptions = new MailConversionOptions();
                                                                    mailConversionOptions.ConvertAsTnef = true;
                                                                    MailMessage thumbnailMM_Mapi_New = msTempMail.ToMailMessage(mailConversionOptions);
                                                                    try
                                                                    {
                                                                        thumbnailMM_Mapi_New.BodyEncoding = System.Text.Encoding.UTF8;
                                                                        thumbnailMM_Mapi_New.SubjectEncoding = System.Text.Encoding.UTF8;
                                                                    }
                                                                    catch { }

                                                                    istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, thumbnailMM_Mapi_New);
                                                                    // Clearing the flag marks this retry as a success,
                                                                    // so the failure bookkeeping below is skipped.
                                                                    exceptionFlag1 = false;

                                                                    a1++;
                                                                    if (blRetryPass == true)
                                                                    {
                                                                        iListSkipIndex.RemoveAt(iSkipIndex);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, eMl);
                                                                    exceptionFlag1 = false;

                                                                    a1++;
                                                                    if (blRetryPass == true)
                                                                    {
                                                                        iListSkipIndex.RemoveAt(iSkipIndex);
                                                                    }
                                                                }

                                                                try
                                                                {
                                                                    if (blIsRead == false)
                                                                        Client.SetReadFlag(istrm1, false);
                                                                    else
                                                                        Client.SetReadFlag(istrm1, true);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                            catch (System.Exception)
                                                            {
                                                            }

                                                            // If the second try also fails, the first pass
                                                            // records the position for the retry passes. In a
                                                            // retry pass the failure is logged only while
                                                            // iRetryPass equals iMaxPasses - 1, the sixth pass;
                                                            // otherwise the position stays in the list for the
                                                            // next pass.
                                                            if (exceptionFlag1 == true)
                                                            {
                                                                if (blRetryPass == false)
                                                                {
                                                                    iListSkipIndex.Add(i2);
                                                                    exceptionFlag1 = false;
                                                                }
                                                                else
                                                                {
                                                                    if (iRetryPass == iMaxPasses - 1)
                                                                        LogFailedEmail(folderPath, strTreePath);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            LogFailedEmail(folderPath, strTreePath);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            else if (iSavingType == 12)
                                            {
                                                // Type 12 also writes through mbox_mbox, but this
                                                // method opens that writer only for type 4, so for
                                                // type 12 it must already be open when the call
                                                // starts.
                                                mbox_mbox.WriteMessage(eMl);
                                                a1++;
                                            }
                                            else if (iSavingType == 13)
                                            {
                                                // Each message goes into its own mbox file,
                                                // folderPath\.temp\num.mbox. The helper creates the
                                                // .temp directory and disposes the writer.
                                                string strMboxFilePath = folderPath + @"\" + ".temp" + @"\" + num.ToString() + ".mbox";
                                                // tempMessage is passed, which is the same object as
                                                // eMl, after the UTF-8 body encoding has been set.
                                                CopyEmlContentsToMboxFilePath(tempMessage, msTempMail, strMboxFilePath, folderPath);
                                                a1++;
                                            }
                                            else if (iSavingType == 16)
                                            {
                                                // The message is first saved to OutputPath followed
                                                // directly by num and _.eml, for example
                                                // C:\Out5_.eml for OutputPath C:\Out and num 5, so
                                                // that its size is known. A leftover file of that
                                                // name is deleted first.
                                                string filepath5 = OutputPath + num.ToString() + "_" + ".eml";
                                                if (File.Exists(filepath5) == true)
                                                    File.Delete(filepath5);

                                                eMl.Save(filepath5, SaveOptions.DefaultEml);
                                                if (File.Exists(filepath5) == true)
                                                {
                                                    // The size of the saved EML, not of the source file,
                                                    // goes into the final name.
                                                    long thumbnailLong = new FileInfo(filepath5).Length;
                                                    string strFileName = string.Empty;
                                                    // strFileName is the source name without its folder
                                                    // and last extension, so C:\m\abc.eml gives abc.
                                                    int i1 = strTreePath.LastIndexOf('\\');
                                                    if (i1 != -1)
                                                    {
                                                        strFileName = strTreePath.Substring(i1 + 1);
                                                        i1 = strFileName.LastIndexOf('.');
                                                        if (i1 != -1)
                                                            strFileName = strFileName.Substring(0, i1);
                                                    }

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                        num, strTreePath);

                                                    // The final name joins num, the subject, the source
                                                    // stem and the size, for example
                                                    // 5.Hello.abc_2048.eml.
                                                    strfilepath1 = folderPath + @"\" + num.ToString() + "." + strSubject + "." + strFileName + "_" + thumbnailLong + ".eml";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + "." + strSubject + "." + strFileName + "_" + thumbnailLong + ".eml";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        // When the probe fails, the name falls back to the
                                                        // number and size only, for example 5_2048.eml.
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + "_" + thumbnailLong + ".eml";
                                                    }

                                                    string strToSaveFileName = strfilepath1;
                                                    // The temporary EML is copied over any existing file
                                                    // of that name and then deleted.
                                                    File.Copy(filepath5, strToSaveFileName, true);

                                                    File.Delete(filepath5);

                                                    a1++;
                                                }
                                            }
                                            else if (iSavingType == 19)
                                            {
                                                string strfilepath1 = string.Empty;
                                                try
                                                {
                                                    // One opim.txt is built per output folder, in
                                                    // folderPath\.temp. The XML header is written only
                                                    // when the file is new, and every message then
                                                    // appends a carriage return and its base64 EML text.
                                                    string strOPIMFilePath = string.Empty;
                                                    strOPIMFilePath = folderPath + @"\" + ".temp" + @"\" + "opim.txt";
                                                    Directory.CreateDirectory(folderPath + @"\" + ".temp");
                                                    if (File.Exists(strOPIMFilePath) == false)
                                                    {
                                                        string strOpimXml = @"<opim xmlns = ""urn:iettf:params:xml:ns:opim"" version=""1.0"">
    <component name=""MailServicesProvider"" version=""1.0"" vendor=""University of Bremen"" >
      <MailStore type=""MBOX""/>
      <Queries>
        <Query id=""Emails"" target=""Messages"">
          <Select>
            <Property name=""flags"" op=""exist,not"">\Deleted</Property>
          </Select>
          <Project>
            <Property name=""uid""/>
          </Project>
        </Query>
      </Queries>
    </component>
</opim>";

                                                        // The header is written as UTF-8 once; later
                                                        // messages in the same folder, and later runs, only
                                                        // append to it.
                                                        File.WriteAllText(strOPIMFilePath, strOpimXml, Encoding.UTF8);
                                                    }

                                                    string strOPIM = string.Empty;
                                                    // An empty string from GetEmailBase64String still
                                                    // appends the separator, so a message that failed to
                                                    // convert leaves an empty entry and is still
                                                    // counted.
                                                    strOPIM = GetEmailBase64String(msTempMail);
                                                    File.AppendAllText(strOPIMFilePath, "\r");
                                                    File.AppendAllText(strOPIMFilePath, strOPIM);

                                                    a1++;
                                                }
                                                catch { }
                                            }
                                            else if (iSavingType == 20)
                                            {
                                                // This prepares the page like the direction 19 .doc
                                                // branch, with eMl rendered directly and the
                                                // addresses stripped of brackets. The page is
                                                // converted to .xlsx with direction value 24.
                                                string filepath5 = folderPath + @"\" + num.ToString() + ".eml";

                                                try
                                                {
                                                    eMl.BodyEncoding = System.Text.Encoding.UTF8;
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    string filepath6 = folderPath + @"\" + num.ToString() + ".html";
                                                    eMl.Save(filepath6, SaveOptions.DefaultHtml);

                                                    if (File.Exists(filepath5) == true)
                                                        File.Delete(filepath5);

                                                    var FileSharedBytes = File.ReadAllBytes(filepath6);

                                                    MapiMessage thumbnailMM_Mapi = MapiMessage.FromMailMessage(eMl, MapiConversionOptions.UnicodeFormat);

                                                    string strDate = string.Empty;
                                                    try
                                                    {
                                                        strDate = eMl.Date.ToString();
                                                    }
                                                    catch { }

                                                    string strCC = string.Empty;
                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                            strCC = eMl.CC.ToString();
                                                    }
                                                    catch { }

                                                    string strAccachments = string.Empty;
                                                    foreach (MapiAttachment mapiAttachment in thumbnailMM_Mapi.Attachments)
                                                    {
                                                        string iFileName_Att = string.Empty;

                                                        if (mapiAttachment.LongFileName != null)
                                                            iFileName_Att = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null)
                                                            iFileName_Att = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            iFileName_Att = mapiAttachment.FileName;
                                                        iFileName_Att = Path.GetFileName(iFileName_Att);

                                                        string strTempAttachPath = folderPath + @"\" + ".temp_Attach";

                                                        bool blExists = Directory.Exists(strTempAttachPath);
                                                        if (blExists == false)
                                                        {
                                                            Directory.CreateDirectory(strTempAttachPath);
                                                        }

                                                        string strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;

                                                        if (File.Exists(strFileAttchPath_Prefix) == true)
                                                        {
                                                            string strNumberedFileName = num.ToString() + "_" + iFileName_Att;
                                                            iFileName_Att = strNumberedFileName;

                                                            strFileAttchPath_Prefix = strTempAttachPath + @"\" + iFileName_Att;
                                                        }

                                                        mapiAttachment.Save(strFileAttchPath_Prefix);

                                                        if (iFileName_Att.Length > 0)
                                                        {
                                                            strAccachments += iFileName_Att;
                                                            strAccachments += ", ";
                                                        }
                                                    }

                                                    string strFinalHTML = string.Empty;
                                                    string strBgColor = string.Empty;
                                                    string strSubjectClean = string.Empty;

                                                    try
                                                    {
                                                        strBgColor = "White";
                                                    }
                                                    catch { }

                                                    strFinalHTML = "<html><body bgcolor='" + strBgColor + "'>";

                                                    try
                                                    {
                                                        if (eMl.Date.ToString().Length > 0)
                                                            strFinalHTML = strFinalHTML + "<b>" + "Date" + "</b>" + ": " + eMl.Date.ToString() + "<p>";
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.From.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.From.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "From" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.To.ToString().Length > 0)
                                                        {
                                                            string strAddress = eMl.To.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "To" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.CC.Count > 0)
                                                        {
                                                            string strAddress = eMl.CC.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "CC" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Bcc.Count > 0)
                                                        {
                                                            string strAddress = eMl.Bcc.ToString();
                                                            strAddress = strAddress.Replace("<", "");
                                                            strAddress = strAddress.Replace(">", "");
                                                            strFinalHTML = strFinalHTML + "<b>" + "Bcc" + "</b>" + ": " + strAddress + "<p>";
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        if (eMl.Subject.Length > 0)
                                                        {
                                                            strFinalHTML = strFinalHTML + "<b>" + "Subject" + "</b>" + ": " + eMl.Subject.ToString() + "<p>";
                                                            strSubjectClean = eMl.Subject.ToString();
                                                            strSubjectClean = strSubjectClean.Replace(':', '_');
                                                            strSubjectClean = strSubjectClean.Replace('*', '_');
                                                            strSubjectClean = strSubjectClean.Replace('?', '_');
                                                            strSubjectClean = strSubjectClean.Replace('>', '_');
                                                            strSubjectClean = strSubjectClean.Replace('<', '_');
                                                            strSubjectClean = strSubjectClean.Replace('|', '_');
                                                            strSubjectClean = strSubjectClean.Replace('"', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\\', '_');
                                                            strSubjectClean = strSubjectClean.Replace('/', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\t', '_');
                                                            strSubjectClean = strSubjectClean.Replace('\n', '_');
                                                        }
                                                    }
                                                    catch { }

                                                    if (strAccachments.Length > 0)
                                                        strFinalHTML = strFinalHTML + "<b>" + "Attachments" + "</b>" + ": " + strAccachments.ToString() + "<p>";

                                                    strFinalHTML += "\r";
                                                    strFinalHTML += System.Text.Encoding.UTF8.GetString(FileSharedBytes);
                                                    strFinalHTML += "</body></html>";

                                                    File.WriteAllBytes(filepath6, System.Text.Encoding.UTF8.GetBytes(strFinalHTML));

                                                    string strSubject = string.Empty;
                                                    string strfilepath1 = string.Empty;

                                                    strSubject = GetSubject_FilePath_Ensure_FilesCreation(msTempMail, eMl,
                                                        num, strTreePath);

                                                    // The .xlsx name follows the usual subject, _num and
                                                    // probe rules.
                                                    strfilepath1 = folderPath + @"\" + strSubject + ".xlsx";

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        strfilepath1 = string.Empty;
                                                        strfilepath1 = folderPath + @"\" + strSubject + "_" + num + ".xlsx";
                                                    }

                                                    try
                                                    {
                                                        FileStream fs1 = File.Create(strfilepath1);

                                                        try
                                                        {
                                                            File.Create(strfilepath1).Close();
                                                        }
                                                        finally
                                                        {
                                                            if (fs1 != null)
                                                                fs1.Dispose();
                                                        }
                                                    }
                                                    catch { }

                                                    if (File.Exists(strfilepath1) == true)
                                                    {
                                                        File.Delete(strfilepath1);
                                                    }
                                                    else
                                                    {
                                                        strfilepath1 = folderPath + @"\" + num.ToString() + ".xlsx";
                                                    }

                                                    int resulte_save = useOfficeConverter.ConvertFile(filepath6, strfilepath1,
                                                         (SautinSoft.UseOffice.eDirection)24);

                                                    if (File.Exists(filepath6) == true)
                                                        File.Delete(filepath6);

                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 21)
                                            {
                                                // For Chilkat, the message is saved as
                                                // OutputPath\num.eml, and only a file under 26214400
                                                // bytes is appended. A larger one leaves
                                                // blFlagCheck1 false, so the loop goes straight to
                                                // the question dialog.
                                                if (checkBox_Chilkat_Imap.Checked == true)
                                                {
                                                    bool blFlagCheck1 = false;
                                                    string strFilePathCheck1 = string.Empty;
                                                    try
                                                    {
                                                        strFilePathCheck1 = OutputPath;
                                                        strFilePathCheck1 = strFilePathCheck1 + @"\" + num.ToString() + ".eml";
                                                        eMl.Save(strFilePathCheck1, SaveOptions.DefaultEml);

                                                        FileInfo fiTemp = new FileInfo(strFilePathCheck1);
                                                        if (fiTemp.Length < 26214400)
                                                            blFlagCheck1 = true;
                                                    }
                                                    catch { }

                                                    while (true)
                                                    {
                                                        // strfilepath1 holds the append result here. It
                                                        // starts as the size check and becomes AppendMail's
                                                        // result, and true ends the loop after the temporary
                                                        // file is deleted.
                                                        bool strfilepath1 = blFlagCheck1;
                                                        try
                                                        {
                                                            if (blFlagCheck1 == true)
                                                            {
                                                                Chilkat.Email chilkatEmail = new Chilkat.Email();
                                                                // The Chilkat message is loaded from the saved file,
                                                                // so the upload carries the EML as eMl saves it. A
                                                                // failed load keeps the result true whenever the
                                                                // size check passed.
                                                                if (chilkatEmail.LoadEml(strFilePathCheck1) == true)
                                                                {
                                                                    strfilepath1 = clientImapTargetChilkat.AppendMail(folderPath, chilkatEmail);
                                                                }
                                                            }

                                                            if (strfilepath1 == true)
                                                            {
                                                                a1++;
                                                                File.Delete(strFilePathCheck1);
                                                                break;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            // An exception in the append counts as a failure and
                                                            // leads to the question below.
                                                            strfilepath1 = false;
                                                        }

                                                        if (strfilepath1 == false)
                                                        {
                                                            string message1 = @"File saving is getting stuck. Do you want to retry saving the File? 
                                                                                            
If you click [Abort], it will cancel the import process for all emails, 
otherwise it will continues with the next email for import process.";
                                                            MessageBoxButtons messageboxbuttons1 = MessageBoxButtons.AbortRetryIgnore;
                                                            // Abort sets Stop, which ends the item, pass and
                                                            // folder loops here. Retry reconnects with the
                                                            // stored account and tries the same message again,
                                                            // and Ignore deletes the temporary file and moves
                                                            // on.
                                                            DialogResult ret1 = MainWindow.TopMostMessageBox.Show(message1, strMessageBoxCaption, messageboxbuttons1);
                                                            if (ret1 == DialogResult.Abort)
                                                            {
                                                                Stop = true;
                                                                break;
                                                            }
                                                            else if (ret1 == DialogResult.Retry)
                                                            {
                                                                try
                                                                {
                                                                    clientImapTargetChilkat.Disconnect();
                                                                }
                                                                catch { }
                                                                try
                                                                {
                                                                    bool bConnect = clientImapTargetChilkat.Connect(strImapTargetAddress);
                                                                    bool bLoggedIn1 = true;
                                                                    if (bConnect == true)
                                                                    {
                                                                        bLoggedIn1 = clientImapTargetChilkat.Login(strImapTargetUsername, strImapTargetPassword);
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                            else
                                                            {
                                                                // Ignore leaves the message out of the count. The
                                                                // next message uses the current connection without a
                                                                // reconnect.
                                                                File.Delete(strFilePathCheck1);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (iImapClientType == 0)
                                                    {
                                                        // The MSG copy is written only to measure the size
                                                        // and is deleted right away. The append itself sends
                                                        // eMl.
                                                        bool blFlagCheck1 = false;
                                                        string strFilePathCheck1 = string.Empty;
                                                        try
                                                        {
                                                            strFilePathCheck1 = OutputPath;
                                                            strFilePathCheck1 = strFilePathCheck1 + @"\" + num.ToString() + ".msg";
                                                            eMl.Save(strFilePathCheck1, SaveOptions.DefaultMsgUnicode);

                                                            FileInfo fiTemp = new FileInfo(strFilePathCheck1);
                                                            if (fiTemp.Length < 26214400)
                                                                blFlagCheck1 = true;

                                                            File.Delete(strFilePathCheck1);
                                                        }
                                                        catch { }

                                                        while (true)
                                                        {
                                                            try
                                                            {
                                                                // A message of 26214400 bytes or more is not
                                                                // appended and not counted, and the loop ends
                                                                // without a question.
                                                                if (blFlagCheck1 == true)
                                                                {
                                                                    clientImapTarget.AppendMessage(folderPath, eMl);

                                                                    a1++;
                                                                }
                                                                // A normal return from AppendMessage ends the loop.
                                                                // Only an exception leads to the question.
                                                                break;
                                                            }
                                                            catch (System.Exception e1)
                                                            {
                                                                string message1 = @"File saving is getting stuck. Do you want to retry saving the File? 
                                                                                            
If you click [Abort], it will cancel the import process for all emails, 
otherwise it will continues with the next email for import process.";
                                                                MessageBoxButtons messageboxbuttons1 = MessageBoxButtons.AbortRetryIgnore;
                                                                DialogResult ret1 = MainWindow.TopMostMessageBox.Show(message1, strMessageBoxCaption, messageboxbuttons1);
                                                                if (ret1 == DialogResult.Abort)
                                                                {
                                                                    Stop = true;
                                                                    break;
                                                                }
                                                                else if (ret1 == DialogResult.Retry)
                                                                {
                                                                    try
                                                                    {
                                                                        clientImapTarget.Dispose();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                    try
                                                                    {
                                                                        // Retry replaces the client with a new ImapClient
                                                                        // built from the stored address, port and account,
                                                                        // with SecurityOptions.Auto and a timeout of 400000,
                                                                        // and then selects folderPath. The parameter is
                                                                        // reassigned, so the new client serves the rest of
                                                                        // this call only.
                                                                        clientImapTarget = new ImapClient(strImapTargetAddress,
                                                                            iImapTargetPort, strImapTargetUsername,
                                                                            strImapTargetPassword);

                                                                        clientImapTarget.SecurityOptions = SecurityOptions.Auto;
                                                                        clientImapTarget.Timeout = 400000;
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                    try
                                                                    {
                                                                        clientImapTarget.SelectFolder(folderPath);
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // MailBee uploads the saved EML file as a MailBee
                                                        // message, with the message's own date and the Seen
                                                        // flag set for every message uploaded here.
                                                        bool blFlagCheck1 = false;
                                                        string strFilePathCheck1 = OutputPath;
                                                        try
                                                        {
                                                            strFilePathCheck1 = strFilePathCheck1 + @"\" + num.ToString() + ".eml";
                                                            eMl.Save(strFilePathCheck1, SaveOptions.DefaultEml);

                                                            FileInfo fiTemp = new FileInfo(strFilePathCheck1);
                                                            if (fiTemp.Length < 26214400)
                                                                blFlagCheck1 = true;
                                                        }
                                                        catch { }

                                                        while (true)
                                                        {
                                                            // As in the Chilkat loop, the size check is the
                                                            // starting result, so a file too large to upload
                                                            // goes directly to the question.
                                                            bool strfilepath1 = blFlagCheck1;
                                                            try
                                                            {
                                                                if (blFlagCheck1 == true)
                                                                {
                                                                    MailBee.Mime.MailMessage thumbnailMM_Mapi_New1 = new MailBee.Mime.MailMessage();
                                                                    if (thumbnailMM_Mapi_New1.LoadMessage(strFilePathCheck1) == true)
                                                                    {
                                                                        strfilepath1 = clientImapTargetX.UploadMessage(thumbnailMM_Mapi_New1,
                                                                folderPath, MailBee.ImapMail.MessageFlagSet.SystemFlagsToString(MailBee.ImapMail.SystemMessageFlags.Seen),
                                                                thumbnailMM_Mapi_New1.Date);
                                                                    }
                                                                }

                                                                if (strfilepath1 == true)
                                                                {
                                                                    a1++;
                                                                    break;
                                                                }
                                                            }
                                                            catch (System.Exception e1)
                                                            {
                                                                strfilepath1 = false;
                                                                string strE1 = e1.Message;
                                                                // A Not connected to the message store error
                                                                // reconnects and selects folderPath again. When
                                                                // blCustomLogEnable is on, the client logs to
                                                                // mbee_log.log under strLogFilePath with a limit of
                                                                // 5 × 1024 × 1024 bytes.
                                                                if (e1.Message.IndexOf("Not connected to the message store", 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                                {
                                                                    try
                                                                    {
                                                                        if (clientImapTargetX.IsConnected == false)
                                                                        {
                                                                            clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                            if (clientImapTargetX.Connect(strImapTargetAddress, iImapTargetPort) == true)
                                                                            {
                                                                                if (clientImapTargetX.Login(strImapTargetUsername, strImapTargetPassword) == true)
                                                                                {
                                                                                    clientImapTargetX.SelectFolder(folderPath);
                                                                                    try
                                                                                    {
                                                                                        if (blCustomLogEnable == true)
                                                                                        {
                                                                                            clientImapTargetX.Log.Enabled = true;
                                                                                            clientImapTargetX.Log.Filename = strLogFilePath + @"\mbee_log.log";
                                                                                            clientImapTargetX.Log.MaxSize = 1024 * 1024 * 5;
                                                                                        }
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }

                                                                    // After a successful reconnect the same message is
                                                                    // tried again without asking. If the client is still
                                                                    // not connected, the question follows.
                                                                    if (clientImapTargetX.IsConnected == true)
                                                                        continue;
                                                                }
                                                            }

                                                            if (strfilepath1 == false)
                                                            {
                                                                string message1 = @"File saving is getting stuck. Do you want to retry saving the File? 
                                                                                            
If you click [Abort], it will cancel the import process for all emails, 
otherwise it will continues with the next email for import process.";
                                                                MessageBoxButtons messageboxbuttons1 = MessageBoxButtons.AbortRetryIgnore;
                                                                DialogResult ret1 = MainWindow.TopMostMessageBox.Show(message1, strMessageBoxCaption, messageboxbuttons1);
                                                                if (ret1 == DialogResult.Abort)
                                                                {
                                                                    Stop = true;
                                                                    break;
                                                                }
                                                                else if (ret1 == DialogResult.Retry)
                                                                {
                                                                    // Retry always builds a new connection before the
                                                                    // next attempt at the same message.
                                                                    try
                                                                    {
                                                                        clientImapTargetX.Disconnect();
                                                                    }
                                                                    catch { }
                                                                    try
                                                                    {
                                                                        clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                        if (clientImapTargetX.Connect(strImapTargetAddress, iImapTargetPort) == true)
                                                                        {
                                                                            if (clientImapTargetX.Login(strImapTargetUsername, strImapTargetPassword) == true)
                                                                            {
                                                                                clientImapTargetX.SelectFolder(folderPath);
                                                                                try
                                                                                {
                                                                                    if (blCustomLogEnable == true)
                                                                                    {
                                                                                        clientImapTargetX.Log.Enabled = true;
                                                                                        clientImapTargetX.Log.Filename = strLogFilePath + @"\mbee_log.log";
                                                                                        clientImapTargetX.Log.MaxSize = 1024 * 1024 * 5;
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }
                                                                else
                                                                {
                                                                    // Ignore rebuilds the connection only if it has
                                                                    // dropped, so the next message starts connected, and
                                                                    // then leaves this message uncounted.
                                                                    try
                                                                    {
                                                                        if (clientImapTargetX.IsConnected == false)
                                                                        {
                                                                            clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                            if (clientImapTargetX.Connect(strImapTargetAddress, iImapTargetPort) == true)
                                                                            {
                                                                                if (clientImapTargetX.Login(strImapTargetUsername, strImapTargetPassword) == true)
                                                                                {
                                                                                    clientImapTargetX.SelectFolder(folderPath);
                                                                                    try
                                                                                    {
                                                                                        if (blCustomLogEnable == true)
                                                                                        {
                                                                                            clientImapTargetX.Log.Enabled = true;
                                                                                            clientImapTargetX.Log.Filename = strLogFilePath + @"\mbee_log.log";
                                                                                            clientImapTargetX.Log.MaxSize = 1024 * 1024 * 5;
                                                                                        }
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        // The temporary EML is deleted after the loop,
                                                        // whatever the outcome.
                                                        try
                                                        {
                                                            File.Delete(strFilePathCheck1);
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else if (iSavingType == 22)
                                            {
                                                // Each message is written to its own mbox at
                                                // OutputPath\.temp followed by num and .mbox, for
                                                // example .temp5.mbox. It is then copied line by
                                                // line onto the folder's mbox file, which is created
                                                // or appended to.
                                                try
                                                {
                                                    string strFolderPath1 = string.Empty;
                                                    int i1 = folderPath.LastIndexOf('\\');
                                                    if (i1 != -1)
                                                    {
                                                        strFolderPath1 = folderPath.Substring(i1 + 1);
                                                    }

                                                    string strr1 = OutputPath + @"\.temp" + num.ToString() + ".mbox";
                                                    mbox_mbox = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(strr1, false);
                                                    mbox_mbox.WriteMessage(eMl);
                                                    // The temporary writer is disposed before the file
                                                    // is read back, and mbox_mbox is left null, so no
                                                    // writer stays in the field after a type 22 message.
                                                    mbox_mbox.Dispose();
                                                    mbox_mbox = null;

                                                    // The target is named after the last directory of
                                                    // folderPath, the same rule used when the mbox file
                                                    // is set up before the passes.
                                                    string strfilepath2 = folderPath + @"\" + strFolderPath1 + ".mbox";

                                                    FileStream sourcestream = null;
                                                    StreamWriter deststream = null;

                                                    if (!File.Exists(strfilepath2))
                                                    {
                                                        sourcestream = new FileStream(strfilepath2, FileMode.Create);
                                                        deststream = new StreamWriter(sourcestream);
                                                    }
                                                    else
                                                    {
                                                        sourcestream = new FileStream(strfilepath2, FileMode.Append);
                                                        sourcestream.Seek(0, SeekOrigin.End);
                                                        deststream = new StreamWriter(sourcestream);
                                                    }

                                                    StreamReader sr1 = new StreamReader(strr1);
                                                    string strVal = string.Empty;
                                                    // ReadLine drops CR and LF, and each line is written
                                                    // back with LF alone, so CRLF endings in the
                                                    // temporary file become LF in the folder's mbox.
                                                    while ((strVal = sr1.ReadLine()) != null)
                                                    {
                                                        char newline47 = '\n';
                                                        deststream.Write(strVal);
                                                        deststream.Write(newline47);
                                                    }
                                                    // The reader and the writer are closed before the
                                                    // temporary file is deleted, which releases the
                                                    // target's append stream as well.
                                                    sr1.Close();
                                                    deststream.Close();

                                                    File.Delete(strr1);
                                                    a1++;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (iSavingType == 24)
                                            {
                                                // This works like the type 11 Exchange branch,
                                                // without the second try or the retry passes; a
                                                // failed append is dropped silently and not
                                                // recorded.
                                                try
                                                {
                                                    FileInfo fileInfo1 = new FileInfo(strTreePath);
                                                    long thumbnaillong2 = fileInfo1.Length;
                                                    if (thumbnaillong2 >= 31457280)
                                                    {
                                                        AddBttachmnetFile(msTempMail, eMl.Subject, folderPath);
                                                        eMl.Attachments.Clear();
                                                        msTempMail.Attachments.Clear();
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    if (msTempMail.MessageClass != null && (msTempMail.MessageClass.IndexOf("IPM.Schedule", 0) == 0
                                                    || msTempMail.MessageClass.IndexOf("IPM.Appointment", 0) == 0))
                                                    {
                                                        MailConversionOptions mailConversionOptions = new MailConversionOptions();
                                                        mailConversionOptions.ConvertAsTnef = true;
                                                        MailMessage thumbnailMM_Mapi_New = msTempMail.ToMailMessage(mailConversionOptions);
                                                        try
                                                        {
                                                            thumbnailMM_Mapi_New.BodyEncoding = System.Text.Encoding.UTF8;
                                                            thumbnailMM_Mapi_New.SubjectEncoding = System.Text.Encoding.UTF8;
                                                        }
                                                        catch { }

                                                        string istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, thumbnailMM_Mapi_New);

                                                        try
                                                        {
                                                            if (blIsRead == false)
                                                                Client.SetReadFlag(istrm1, false);
                                                            else
                                                                Client.SetReadFlag(istrm1, true);
                                                        }
                                                        catch { }
                                                        a1++;
                                                    }
                                                    else
                                                    {
                                                        string istrm1 = Client.AppendMessage(parentOffice365FolderThisPass.Uri, eMl);

                                                        try
                                                        {
                                                            if (blIsRead == false)
                                                                Client.SetReadFlag(istrm1, false);
                                                            else
                                                                Client.SetReadFlag(istrm1, true);
                                                        }
                                                        catch { }

                                                        a1++;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }

                            // After a pass, an empty failure list ends the retries. Otherwise the
                            // next pass runs with blRetryPass set.
                            if (iListSkipIndex.Count == 0)
                                break;

                            blRetryPass = true;
                        }
                    }

                    try
                    {
                        // The folder label for the log is derived from strTreeFolderPath relative
                        // to strSourceDirectory. With C:\Src and C:\Src\Inbox\Sub, the relative
                        // part Inbox\Sub is cut to Inbox.
                        int iSourceLength = strSourceDirectory.Length;
                        string strFolderPath_Google_Size1 = string.Empty;
                        if (iSourceLength + 1 < strTreeFolderPath.Length && blEmlFileSave == true)
                        {
                            strFolderPath_Google_Size1 = strTreeFolderPath.Substring(iSourceLength + 1);

                            int iflag = strFolderPath_Google_Size1.LastIndexOf('\\');
                            if (iflag != -1)
                            {
                                strFolderPath_Google_Size1 = strFolderPath_Google_Size1.Substring(0, iflag);
                            }
                            else
                            {
                                // With C:\Src\Inbox the relative part has no backslash, so the
                                // label becomes Src, the last part of the source directory.
                                strFolderPath_Google_Size1 = strSourceDirectory;

                                iflag = strFolderPath_Google_Size1.LastIndexOf('\\');
                                if (iflag != -1)
                                {
                                    strFolderPath_Google_Size1 = strFolderPath_Google_Size1.Substring(iflag + 1);
                                }
                                else
                                    strFolderPath_Google_Size1 = "";
                            }
                        }
                        else
                        {
                            // Single files and paths no longer than the source directory plus one
                            // character log the whole strTreeFolderPath.
                            strFolderPath_Google_Size1 = strTreeFolderPath;
                        }

                        string strtemp25 = "Saving Password for the Folder " + strFolderPath_Google_Size1;

                        WriteToLogFile(strtemp25);

                        // Trial runs log only the written count. Other runs log written over
                        // content files, for example Processed--> Total_Mails:8/10 when 2 of 10
                        // were not written.
                        if (blTrialVersion == true)
                            strtemp25 = "Processed--> " + "Total_Mails:" + a1.ToString();
                        else
                        {
                            strtemp25 = "Processed--> " + "Total_Mails:" + a1.ToString() + "/" + iContentCount.ToString();
                        }

                        WriteToLogFile(strtemp25);
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The list is emptied at the end of the call.
                        lstEmlFileNames.Clear();
                    }
                    catch { }
                }
                catch
                {
                }

                // This clears the retry status text that the passes may have shown.
                ShowProgressStatus("", true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A readonly field can be set only here or in a constructor. It caps each directory call
        /// at 25 messages, adds the PDF watermark and shortens the final log line.
        /// </summary>
        private readonly bool blTrialVersion = true;
        /// <summary>
        /// Either uid flag, together with an existing uid.txt in OutputPath, makes every message
        /// load from that file.
        /// </summary>
        private bool blUidSequencing = false;
        private bool blUidFileMode = false;
        /// <summary>
        /// This switches the level separator for non-Chilkat IMAP folder paths from '/' to '.'.
        /// </summary>
        private bool blDotSeparator = false;
        /// <summary>
        /// Passed to EachPst as the folder to look up when there is no current Exchange folder
        /// info.
        /// </summary>
        private string strPstFolderPath_Standard = string.Empty;

        // A message file: not empty, and its first line a header field (or an mbox "From " line)
        private bool IsContent(string strFilePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(strFilePath);
                if (fileInfo.Exists == false || fileInfo.Length == 0)
                    return false;

                // Blank lines before the first text are skipped, and only the first non-blank line
                // is judged.
                using (StreamReader sr = new StreamReader(strFilePath))
                {
                    string strLine = string.Empty;
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        if (strLine.Trim().Length == 0)
                            continue;

                        // The pattern accepts a name of printable ASCII without space or colon,
                        // codes 0x21 to 0x39 and 0x3B to 0x7E, followed by a colon. So Received:
                        // from x passes, while <html> or a line starting with a space fails.
                        return strLine.StartsWith("From ") || Regex.IsMatch(strLine, @"^[\x21-\x39\x3B-\x7E]+:");
                    }
                }
            }
            catch
            {
            }
            // Unreadable files and files with only blank lines count as having no content.
            return false;
        }

        private void ThreadCount(int iCount)
        {
            try
            {
                // BeginInvoke queues the label update on the UI thread and returns at once, so the
                // counter may lag behind the real position. A form whose handle has not been
                // created yet throws, and the catch ignores it.
                BeginInvoke(new MethodInvoker(delegate
                {
                    lblStatus.Text = strCurrentFolderPath;
                    // The label shows iCount + 1, so a caller passing 0 shows Messages: 1.
                    lblFileProgress.Text = "Messages: " + (iCount + 1).ToString();
                }));
            }
            catch
            {
            }
        }

        private void ShowProgressStatus(string strStatus, bool blReset)
        {
            try
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    // blReset true clears lblProcess whatever strStatus holds. The update is
                    // queued on the UI thread like the counter.
                    lblProcess.Text = blReset == true ? string.Empty : strStatus;
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// A true result from IsEmailFiltered means the message is written; false skips it.
        /// </summary>
        private bool CheckDuplicateEmails(MapiMessage msg, string strFrom, DateTime dtDate) { return IsEmailFiltered(msg, strFrom, dtDate); }

        // The subject as a file name stem: no characters a file name can't hold, at most 64 long; the message number when nothing is left
        private string GetSubject_FilePath_Ensure_FilesCreation(MapiMessage msg, MailMessage eMl, int num, string strSourcePath)
        {
            string strSubject = string.Empty;
            try
            {
                // The MailMessage subject is preferred. A null or blank one falls back to the MAPI
                // subject, and null becomes empty below.
                strSubject = eMl.Subject;
                if (strSubject == null || strSubject.Trim().Length == 0)
                    strSubject = msg.Subject;
            }
            catch
            {
            }

            if (strSubject == null)
                strSubject = string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (char c in strSubject)
            {
                // Control characters, including tab, CR and LF, and the nine characters : * ? < >
                // | " \ / each become '_', so Re: Q4? gives Re_ Q4_.
                if (char.IsControl(c) || ":*?<>|\"\\/".IndexOf(c) != -1)
                    sb.Append('_');
                else
                    sb.Append(c);
            }
            strSubject = sb.ToString().Trim();

            if (strSubject.Length > 64)
            {
                // A cut at 64 would split a surrogate pair when the 64th character is a high
                // surrogate, so only 63 characters are kept in that case.
                strSubject = strSubject.Substring(0, char.IsHighSurrogate(strSubject[63]) ? 63 : 64);
            }
            // Trailing spaces and dots are removed after the cut, because Windows drops them from
            // file names. An all-dot subject such as ... ends up empty and gets the message
            // number.
            strSubject = strSubject.Trim().TrimEnd('.');

            if (strSubject.Length == 0)
                strSubject = num.ToString();

            return strSubject;
        }

        /// <summary>
        /// This passes the MAPI message, the subject and the output folder straight to
        /// GetAttachments.
        /// </summary>
        private void AddBttachmnetFile(MapiMessage msg, string subj, string newpath) { GetAttachments(msg, subj, newpath); }

        private void CopyEmlContentsToMboxFilePath(MailMessage eMl, MapiMessage msg, string strMboxFilePath, string strFolderPath)
        {
            try
            {
                // The parent directory is created first, so the .temp folder under the output
                // folder does not have to exist.
                int i = strMboxFilePath.LastIndexOf('\\');
                if (i != -1)
                    Directory.CreateDirectory(strMboxFilePath.Substring(0, i));

                // The writer is disposed in finally, so the file is closed even when the write
                // throws; the exception is then swallowed by the outer catch.
                MboxrdStorageWriter mboxWriter = new MboxrdStorageWriter(strMboxFilePath, false);
                try
                {
                    mboxWriter.WriteMessage(eMl);
                }
                finally
                {
                    mboxWriter.Dispose();
                }
            }
            catch
            {
            }
        }

        private string GetEmailBase64String(MapiMessage msg)
        {
            string strBase64 = string.Empty;
            try
            {
                // A fixed temporary name in OutputPath is overwritten for each message. The result
                // is the whole EML file in base64, so the bytes abc give YWJj.
                string strTempFile = OutputPath + @"\.opim.eml";
                msg.ToMailMessage(new MailConversionOptions()).Save(strTempFile, SaveOptions.DefaultEml);
                strBase64 = Convert.ToBase64String(File.ReadAllBytes(strTempFile));
                File.Delete(strTempFile);
            }
            catch
            {
            }
            // On any failure the method returns an empty string, and the temporary file may
            // remain.
            return strBase64;
        }

        // Connects again to the Exchange server with the account of the text boxes and looks the folder up again
        private void EachPst(int iSavingType, string strFolderPath, ref ExchangeFolderInfo parentFolder, TextBox txtMailAddress, TextBox txtPassword,
            TextBox txtUserName, TextBox txtPort, TextBox txtServer, TextBox txtVersion1, TextBox txtVersion2, TextBox txtEmlFilePath)
        {
            try
            {
                // The new client is built from the server, user and password boxes, with slashes
                // as folder separators, before the old one is disposed, so a failed connect leaves
                // Client as it was.
                IEWSClient clientNew = EWSClient.GetEWSClient(txtServer.Text.Trim(), txtUserName.Text.Trim(), txtPassword.Text);
                clientNew.UseSlashAsFolderSeparator = true;

                try
                {
                    Client.Dispose();
                }
                catch
                {
                }

                // The shared Client now points to the new connection, and every later append in
                // the run uses it.
                Client = clientNew;

                // The folder is looked up again by its Uri on the new connection. With no folder,
                // strFolderPath is used when it is not empty, and a failed lookup keeps the old
                // folder info.
                if (parentFolder != null)
                    parentFolder = Client.GetFolderInfo(parentFolder.Uri);
                else if (strFolderPath.Length > 0)
                    parentFolder = Client.GetFolderInfo(strFolderPath);
            }
            catch
            {
            }
        }

        private void LogFailedEmail(string strFolderPath, string strFilePath)
        {
            // Writes one line for each message that could not be appended: Failed to migrate, the
            // source file, to, the folder.
            WriteToLogFile("Failed to migrate " + strFilePath + " to " + strFolderPath);
        }

        // The IMAP name of a Lotus Notes system folder (($Inbox), ($Sent), ...); empty for any other folder
        private string get_folder_name(ref string strFolderName)
        {
            string strName = strFolderName.Trim();
            // Only a name wrapped as ($...) loses its wrapper, so ($Inbox) is read as Inbox; a
            // bare Inbox maps the same way.
            if (strName.StartsWith("($") && strName.EndsWith(")"))
                strName = strName.Substring(2, strName.Length - 3);

            // The lookup compares lowercase text, so ($SENT) and ($Sent) both give Sent.
            switch (strName.ToLower())
            {
                case "inbox":
                    return "Inbox";
                case "sent":
                    return "Sent";
                case "drafts":
                    return "Drafts";
                // Both trash and softdeletions map to Trash.
                case "trash":
                case "softdeletions":
                    return "Trash";
                case "junkmail":
                    return "Junk";
            }
            // An empty result tells the caller to keep its own name. strFolderName itself is not
            // changed, even though it is passed by ref.
            return string.Empty;
        }
    }
}
