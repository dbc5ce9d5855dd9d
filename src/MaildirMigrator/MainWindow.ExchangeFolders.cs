/*
 * Reconnects the EWS client with a freshly acquired OAuth token, optionally impersonates a
 * specified user, then finds or creates the Exchange folder that one Maildir folder path should be
 * imported into. The chosen folder is handed back through the ref parameter folderColl. Several
 * form fields are shared with the rest of the window: Client and credentials are replaced on each
 * call, mbInfo supplies the parent folder URIs, and several checkboxes choose how the path is
 * mapped. On most failures folderColl is set to null, blSomeFoldersToBeRemoved is raised and the
 * error is written to the log file with the userId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Windows.Forms;
using System.Diagnostics;

using Microsoft.Win32;

using Aspose.Email.Mapi;

using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;

using Chilkat;

using NReco;
using System.Xml.Serialization;

using System.Xml.Linq;

using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients;
using Aspose.Email.Mime;

using Microsoft.Identity.Client;

using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;


namespace MaildirMigrator
{
    /// <summary>
    /// The main window for the application...
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Maps userId, a Maildir path such as "u1/Maildir/.Work", to an Exchange folder. With
        /// cbOverwriteFoldername checked, special Maildir names go to the matching well-known
        /// Exchange folders. Otherwise every path is nested under maildir_folder. specifiedUser is
        /// compared against the placeholder text of its input box.
        /// </summary>
        private void AddFolderExchange_NoTables(int protocol, string specifiedUser, ref ExchangeFolderInfo folderColl, string userId,
            string userName, bool insertFileNameHeaders, bool importOutbox, bool importJournals,
            bool importDrafts, bool importCalendar, bool importContacts)
        {
            try
            {
                // Discards the previous client before building a new one; if Client is still null
                // on the first call, the NullReferenceException is swallowed here.
                try
                {
                    Client.Dispose();
                }
                catch
                {
                }

                // The ".default" scope asks for the permissions already configured for the app on
                // the Exchange Online resource.
                string[] scopes = new string[] { "https://outlook.office365.com/.default" };

                // .Result blocks this thread until the async call ends; an exception surfaces
                // wrapped and is caught by the outermost handler. FirstOrDefault takes the first
                // cached account, or null when the cache holds none.
                var accounts = (_OutlookApp as IClientApplicationBase).GetAccountsAsync().Result;

                // WithForceRefresh(true) skips the cached token, so every folder processed gets a
                // newly issued access token.
                var result = (_OutlookApp
                    as IClientApplicationBase).AcquireTokenSilent(scopes, accounts.FirstOrDefault())
                    .WithForceRefresh(true).ExecuteAsync().Result;

                var accessToken = result.AccessToken;

                credentials = new OAuthNetworkCredential(
                    accessToken
                    );

                if (credentials != null)
                {
                    // Builds the EWS client for ewsUrl that sends the bearer token with its
                    // requests.
                    Client = EWSClient.GetEWSClient(ewsUrl, credentials);
                }
                else
                {
                    Client = EWSClient.GetEWSClient(ewsUrl, EWS_userID.Text, EWS_password.Text);
                }

                // With this set, a name like "a/b" passed to FolderExists or CreateFolder is
                // treated as a path of nested folders. This is set anew on each call because the
                // calendar and tasks branches below switch it off temporarily.
                Client.UseSlashAsFolderSeparator = true;

                // mbInfo's URIs (RootUri, InboxUri, CalendarUri and so on) are the parent folders
                // used by every lookup below. It may be replaced by the impersonated user's
                // mailbox.
                mbInfo = Client.GetMailboxInfo(EWS_userID.Text);

                // Impersonation is attempted only for these two protocol values and only once the
                // placeholder text has been replaced with an address.
                if (cbSpecifyUser.Checked && (protocol == (int)PROTOCOL.EXCHANGE_2010 || protocol == (int)PROTOCOL.EXCHANGE_SOAP))
                {
                    if (specifiedUser != @"Specify a user...")
                    {
                        try
                        {
                            try
                            {
                                // A failed impersonation is ignored here. Whether the specified
                                // mailbox is reachable is decided by the GetMailboxInfo call that
                                // follows.
                                Client.ImpersonateUser(ItemChoice.SmtpAddress, specifiedUser);
                            }
                            catch (Exception ex)
                            {
                            }

                            ExchangeMailboxInfo mbInfo2 = Client.GetMailboxInfo(specifiedUser);

                            mbInfo = mbInfo2;
                        }
                        catch (Exception ex)
                        {
                            // Not being able to read the specified user's mailbox ends the call
                            // for this folder: it is marked for removal and the error is logged.
                            folderColl = null;
                            blSomeFoldersToBeRemoved = true;
                            WriteToLogFile(userId + " " + ex.Message);
                            return;
                        }
                    }
                }

                string foldername;
                // Placeholder only; it is overwritten with the Calendar folder info before it is
                // used.
                ExchangeFolderInfo tmp_folder = new ExchangeFolderInfo();

                try
                {
                    // foldername and userId start equal but are trimmed separately below. Some
                    // branches build the Exchange name from one and some from the other.
                    foldername = userId;

                    if (cbOverwriteFoldername.Checked)
                    {
                        // insertFileNameHeaders selects the special-folder mapping. Without it the
                        // path is created as-is under the mailbox root.
                        if (insertFileNameHeaders)
                        {
                            if (userName.Length > 0)
                            {
                                // Strips the per-user prefix. Example: userName "u1" and userId
                                // "u1/Maildir/.Work.Old" give "Work.Old". userId is kept equal to
                                // the result.
                                foldername = foldername.Replace(userName + @"/Maildir/.", "");

                                userId = foldername;
                            }

                            // Default Maildir names of the special folders. inbox, deletedItems,
                            // drafts and sentItems are matched below with a trailing slash to spot
                            // subfolders.
                            string deletedItems = @".Trash";
                            string inbox = @".Process";
                            string outbox = @".Outbox";
                            string drafts = @".Drafts";
                            string sentItems = @".Sent";
                            string journal = @".Journal";
                            string contacts = @".Contact";

                            if (cbAlternateFolders.Checked)
                            {
                                // The names are passed by ref so the helper can replace them with
                                // the alternate Maildir names.
                                InitializeFolderFilterSpecialMaildir(ref deletedItems, ref inbox, ref outbox, ref drafts, ref sentItems, ref journal, ref contacts);
                            }

                            try
                            {
                                // compareTo keeps the untrimmed userId for the suffix tests, since
                                // userId and foldername are shortened later.
                                string compareTo = userId;
                                // Becomes true only when the contacts branch placed the folder;
                                // otherwise the suffix mapping below picks the folder.
                                bool rootFolderCreated = false;

                                // In this mode, folders are created beneath the default Calendar
                                // folder instead of the mail folders.
                                if (importContacts)
                                {
                                    try
                                    {
                                        // A name starting with "." loses its first 8 characters,
                                        // e.g. ".ABCDEFGHIJ" becomes "HIJ". A name of 8 characters
                                        // or fewer returns at once, leaving folderColl unchanged
                                        // and logging nothing.
                                        if (userId.IndexOf(@".", 0, System.StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (userId.Length > 8)
                                            {
                                                userId = userId.Remove(0, 8);
                                                foldername = foldername.Remove(0, 8);
                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }

                                        // Set before the Exchange calls so that any exception in
                                        // this block resets it to false and sends the folder to
                                        // the suffix mapping instead.
                                        rootFolderCreated = true;

                                        tmp_folder = Client.GetFolderInfo(mbInfo.CalendarUri); // Default 'Calendar' folder...

                                        // Paths not ending in .tasks or .calendar become plain
                                        // folders. If creating under the derived name fails, the
                                        // shared calendarContactFolder name is used instead.
                                        if (!compareTo.ToLower().EndsWith(@".tasks") && !compareTo.ToLower().EndsWith(@".calendar"))
                                        {
                                            // Example: "u1/Maildir/.Projects" becomes
                                            // "u1/Projects", which is two levels deep while slash
                                            // separation is on.
                                            string dn_2 = foldername.Replace(@"/Maildir/.", @"/");

                                            try
                                            {
                                                if (!Client.FolderExists(tmp_folder.Uri, dn_2, out folderColl))
                                                {
                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, dn_2);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                if (!Client.FolderExists(tmp_folder.Uri, calendarContactFolder, out folderColl))
                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, calendarContactFolder);
                                            }
                                        }
                                        else if (compareTo.ToLower().EndsWith(@".calendar"))
                                        {
                                            string dn_2 = foldername.Replace(@"/Maildir/.", @"/");

                                            try
                                            {
                                                if (!Client.FolderExists(tmp_folder.Uri, dn_2, out folderColl))
                                                {
                                                    // With slash separation off, the whole of dn_2
                                                    // becomes a single calendar-typed folder name. The
                                                    // setting is switched back on after creation so
                                                    // later path-based calls split on slashes again.
                                                    Client.UseSlashAsFolderSeparator = false; // This folder name can contain slash as path separator!

                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, dn_2, ExchangeFolderType.Calendar);

                                                    Client.UseSlashAsFolderSeparator = true;
                                                }
                                            }
                                            catch
                                            {
                                                // Fallback when the derived name fails: the calendar
                                                // folder goes under the shared calendarContactFolder
                                                // name instead.
                                                if (!Client.FolderExists(tmp_folder.Uri, calendarContactFolder, out folderColl))
                                                {
                                                    Client.UseSlashAsFolderSeparator = false; // This folder name can contain slash as path separator!

                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, calendarContactFolder, ExchangeFolderType.Calendar);

                                                    Client.UseSlashAsFolderSeparator = true;
                                                }
                                            }
                                        }
                                        else if (compareTo.ToLower().EndsWith(@".tasks"))
                                        {
                                            string dn_2 = foldername.Replace(@"/Maildir/.", @"/");

                                            try
                                            {
                                                if (!Client.FolderExists(tmp_folder.Uri, dn_2, out folderColl))
                                                {
                                                    // Same single-name handling as the calendar branch,
                                                    // but the folder is created with the Tasks folder
                                                    // type.
                                                    Client.UseSlashAsFolderSeparator = false; // This folder name can contain slash as path separator!

                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, dn_2, ExchangeFolderType.Tasks);

                                                    Client.UseSlashAsFolderSeparator = true;
                                                }
                                            }
                                            catch
                                            {
                                                if (!Client.FolderExists(tmp_folder.Uri, calendarContactFolder, out folderColl))
                                                {
                                                    Client.UseSlashAsFolderSeparator = false; // This folder name can contain slash as path separator!

                                                    folderColl = Client.CreateFolder(tmp_folder.Uri, calendarContactFolder, ExchangeFolderType.Tasks);

                                                    Client.UseSlashAsFolderSeparator = true;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        rootFolderCreated = false;
                                    }
                                }

                                // Suffix tests on the untrimmed path, checked in order; the first
                                // match wins. Exact special folders reuse the mailbox's well-known
                                // folders, and the later substring tests create subfolders under
                                // them.
                                if (!rootFolderCreated)
                                {
                                    if (compareTo.ToLower().EndsWith(@".calendar"))
                                        folderColl = Client.GetFolderInfo(mbInfo.CalendarUri);
                                    else if (compareTo.ToLower().EndsWith(@".tasks"))
                                        folderColl = Client.GetFolderInfo(mbInfo.TasksUri);
                                    else if (compareTo.ToLower().EndsWith(@".process"))
                                        folderColl = Client.GetFolderInfo(mbInfo.InboxUri);
                                    else if (compareTo.ToLower().EndsWith(@".trash"))
                                        folderColl = Client.GetFolderInfo(mbInfo.DeletedItemsUri);
                                    else if (compareTo.ToLower().EndsWith(@".drafts"))
                                        folderColl = Client.GetFolderInfo(mbInfo.DraftsUri);
                                    else if (compareTo.ToLower().EndsWith(@".sent") || compareTo.ToLower().EndsWith(sentItems.ToLower()))
                                        folderColl = Client.GetFolderInfo(mbInfo.SentItemsUri);
                                    else if (compareTo.ToLower().EndsWith(@".outbox"))
                                        folderColl = Client.GetFolderInfo(mbInfo.OutboxUri);
                                    else if (compareTo.ToLower().EndsWith(@".journal"))
                                        folderColl = Client.GetFolderInfo(mbInfo.JournalUri);
                                    else if (userId.IndexOf(@"calendar", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        foldername = foldername.Replace(@"calendar", "");

                                        string dn_2 = foldername.Replace("/Maildir/.", @"/");

                                        // Creation is decided by whether the out value is null,
                                        // not by the bool that FolderExists returns.
                                        Client.FolderExists(mbInfo.CalendarUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.CalendarUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@"tasks", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        foldername = foldername.Replace(@"tasks", "");

                                        string dn_2 = foldername.Replace("/Maildir/.", @"/");

                                        Client.FolderExists(mbInfo.TasksUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.TasksUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".inbox.", System.StringComparison.OrdinalIgnoreCase) != -1 || userId.IndexOf(inbox + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        if (userId.IndexOf(inbox + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            int removeStart = userId.IndexOf(inbox + @"/", System.StringComparison.OrdinalIgnoreCase);
                                            // Removes the inbox name plus its slash; only the
                                            // first occurrence is taken out.
                                            userId = userId.Remove(removeStart, inbox.Length + 1);
                                        }

                                        int removeStart_2 = userId.IndexOf(@".inbox", System.StringComparison.OrdinalIgnoreCase);
                                        if (removeStart_2 >= 0)
                                        {
                                            userId = userId.Remove(removeStart_2, @".inbox".Length);
                                        }

                                        string dn_2 = userId.Replace("/Maildir/.", @"/");
                                        Client.FolderExists(mbInfo.InboxUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.InboxUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".trash.", System.StringComparison.OrdinalIgnoreCase) != -1 || userId.IndexOf(deletedItems + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        if (userId.IndexOf(deletedItems + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            int removeStart = userId.IndexOf(deletedItems + @"/", System.StringComparison.OrdinalIgnoreCase);
                                            userId = userId.Remove(removeStart, deletedItems.Length + 1);
                                        }

                                        int removeStart_2 = userId.IndexOf(@".trash", System.StringComparison.OrdinalIgnoreCase);
                                        if (removeStart_2 >= 0)
                                        {
                                            userId = userId.Remove(removeStart_2, @".trash".Length);
                                        }

                                        string dn_2 = userId.Replace("/Maildir/.", @"/");
                                        Client.FolderExists(mbInfo.DeletedItemsUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.DeletedItemsUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".drafts.", System.StringComparison.OrdinalIgnoreCase) != -1 || userId.IndexOf(drafts + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        if (userId.IndexOf(drafts + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            int removeStart = userId.IndexOf(drafts + @"/", System.StringComparison.OrdinalIgnoreCase);
                                            userId = userId.Remove(removeStart, drafts.Length + 1);
                                        }

                                        int removeStart_2 = userId.IndexOf(@".drafts", System.StringComparison.OrdinalIgnoreCase);
                                        if (removeStart_2 >= 0)
                                        {
                                            userId = userId.Remove(removeStart_2, @".drafts".Length);
                                        }

                                        string dn_2 = userId.Replace("/Maildir/.", @"/");
                                        Client.FolderExists(mbInfo.DraftsUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.DraftsUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".sent.", System.StringComparison.OrdinalIgnoreCase) != -1 || userId.IndexOf(tilde_Sent + @"/", System.StringComparison.OrdinalIgnoreCase) != -1 || userId.IndexOf(sentItems + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        if (userId.IndexOf(sentItems + @"/", System.StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            int removeStart = userId.IndexOf(sentItems + @"/", System.StringComparison.OrdinalIgnoreCase);
                                            userId = userId.Remove(removeStart, sentItems.Length + 1);
                                        }

                                        int removeStart_2 = userId.IndexOf(tilde_Sent + @"/", System.StringComparison.OrdinalIgnoreCase);
                                        if (removeStart_2 >= 0)
                                        {
                                            userId = userId.Remove(removeStart_2, tilde_Sent.Length + 1);
                                        }

                                        int removeStart_3 = userId.IndexOf(@".sent", System.StringComparison.OrdinalIgnoreCase);
                                        if (removeStart_3 >= 0)
                                        {
                                            userId = userId.Remove(removeStart_3, @".sent".Length);
                                        }

                                        string dn_2 = userId.Replace("/Maildir/.", @"/");
                                        Client.FolderExists(mbInfo.SentItemsUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.SentItemsUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".outbox.", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        foldername = foldername.Replace(@".outbox", "");

                                        string dn_2 = foldername.Replace("/Maildir/.", @"/");

                                        Client.FolderExists(mbInfo.OutboxUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.OutboxUri, dn_2);
                                    }
                                    else if (userId.IndexOf(@".journal.", System.StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        foldername = foldername.Replace(@".journal", "");

                                        string dn_2 = foldername.Replace("/Maildir/.", @"/");

                                        Client.FolderExists(mbInfo.JournalUri, dn_2, out folderColl);
                                        if (folderColl == null)
                                            folderColl = Client.CreateFolder(mbInfo.JournalUri, dn_2);
                                    }
                                    else
                                    {
                                        string dn_2 = userId.Replace("/Maildir/.", @"/");
                                        try
                                        {
                                            Client.FolderExists(mbInfo.RootUri, dn_2, out folderColl);
                                            if (folderColl == null)
                                                folderColl = Client.CreateFolder(mbInfo.RootUri, dn_2);
                                        }
                                        catch (Exception ex)
                                        {
                                            folderColl = null;
                                            blSomeFoldersToBeRemoved = true;
                                            WriteToLogFile(userId + " " + ex.Message);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                folderColl = null;
                                blSomeFoldersToBeRemoved = true;
                                WriteToLogFile(userId + " " + ex.Message);
                            }
                        }
                        else
                        {
                            // Without the special-folder mapping, the converted path is created
                            // directly under the mailbox root.
                            string dn_2 = foldername.Replace("/Maildir/.", @"/");
                            try
                            {
                                Client.FolderExists(mbInfo.RootUri, dn_2, out folderColl);
                                if (folderColl == null)
                                    folderColl = Client.CreateFolder(mbInfo.RootUri, dn_2);
                            }
                            catch (Exception ex)
                            {
                                folderColl = null;
                                blSomeFoldersToBeRemoved = true;
                                WriteToLogFile(userId + " " + ex.Message);
                            }
                        }
                    }
                    else
                    {
                        // The parent is the mailbox root when cbMoveToSpecifiedFolder is hidden or
                        // checked, and the Inbox only when it is visible and unchecked.
                        string baseUri = string.Empty;

                        if (!cbMoveToSpecifiedFolder.Visible)
                        {
                            baseUri = mbInfo.RootUri;
                        }
                        else if (cbMoveToSpecifiedFolder.Checked)
                        {
                            baseUri = mbInfo.RootUri;
                        }
                        else
                        {
                            baseUri = mbInfo.InboxUri;
                        }

                        string dn_2 = userId.Replace("/Maildir/.", @"/");

                        // Example: maildir_folder "Import" with userId "u1/Maildir/.Work" gives
                        // "Import/u1/Work", which becomes nested folders because slash separation
                        // is on.
                        string dn_3 = maildir_folder + @"/" + dn_2;

                        Client.FolderExists(baseUri, dn_3, out folderColl);
                        if (folderColl == null)
                            folderColl = Client.CreateFolder(baseUri, dn_3);
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures in the mapping steps and in the branches that have no
                    // handler of their own.
                    folderColl = null;
                    blSomeFoldersToBeRemoved = true;
                    WriteToLogFile(userId + " " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Catches failures before mapping starts, such as token acquisition, client
                // creation or reading the mailbox info.
                folderColl = null;
                blSomeFoldersToBeRemoved = true;
                WriteToLogFile(userId + " " + ex.Message);
            }
        }
    }
}
