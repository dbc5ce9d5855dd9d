/*
 * Uploads every mailbox file in srcMboxFiles to an IMAP server through one of three client
 * libraries: Chilkat when its check box is ticked, otherwise Aspose when iImapClientType is 0 and
 * MailBee for any other value. One session is opened before the loop. For each file the code
 * builds a target folder path from the destination text box, the last segment of the source
 * directory and the file's relative subdirectories, prepares the destination root folder, stores
 * the client in a shared field and passes the work to ReadFolderStructure with output choice 21.
 * After the loop it closes the session, logs and shows a result message, runs Do_last_steps and
 * may start a process on a log archive file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Clients.Imap;
using MailBee.ImapMail;
namespace MaildirMigrator
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
    private void ImportToImapServer()
        {
            try
            {
                // Used to cut each file path down to its part below strSourceDirectory, plus one
                // for the separator: with source "C:\Mail" (7 chars), "C:\Mail\Inbox\a.mbox"
                // becomes "Inbox\a.mbox".
                int iSourceDirectoryLength = strSourceDirectory.Length;
                Chilkat.Imap imapChilkat = null;
                ImapClient imapAspose = null;
                // A MailBee client is created even when another library is chosen, so imapMailBee
                // is never null when it is passed to ReadFolderStructure.
                Imap imapMailBee = new Imap();
                // Stays false if connect or login fails; the loop then logs each file as a
                // migration error instead of uploading it.
                bool blChilkatLoggedIn = false;
                if (checkBox_Chilkat_Imap.Checked)
                {
                    try
                    {
                        imapChilkat = new Chilkat.Imap();
                        // If unlocking throws, a message is shown and the method returns before
                        // connecting, without running Do_last_steps.
                        imapChilkat.UnlockComponent(StringTable.Get(23255));
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        System.Windows.Forms.MessageBox.Show(StringTable.Get(23310), this.strMessageBoxCaption, buttons, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    // The Chilkat path always uses SSL, on the port held in iImapTargetPort.
                    imapChilkat.Ssl = true;
                    imapChilkat.Port = iImapTargetPort;
                    Boolean connected = imapChilkat.Connect(strImapTargetAddress);
                    if (connected)
                    {
                        blChilkatLoggedIn = imapChilkat.Login(strImapTargetUsername, strImapTargetPassword);
                    }
                }
                else
                    if (iImapClientType == 0)
                    {
                        imapAspose = new ImapClient(strImapTargetAddress, iImapTargetPort, strImapTargetUsername, strImapTargetPassword);
                        // Gives the Aspose client a timeout of 400000.
                        imapAspose.Timeout = 400000;
                    }
                    else
                    {
                        try
                        {
                            imapMailBee = new Imap();
                            // Logging is set up only after both connect and login succeed. A
                            // failed connect or login gives no exception here, so the loop still
                            // runs with an unconnected client.
                            if (imapMailBee.Connect(strImapTargetAddress, iImapTargetPort))
                                if (imapMailBee.Login(strImapTargetUsername, strImapTargetPassword))
                                    try
                                    {
                                        if (blCustomLogEnable)
                                        {
                                            imapMailBee.Log.Enabled = true;
                                            imapMailBee.Log.Filename = strLogFilePath + StringTable.Get(26986);
                                            // 5242880 is 5 × 1024 × 1024, a 5 MB cap on the log
                                            // file.
                                            imapMailBee.Log.MaxSize = 5242880;
                                        }
                                    }
                                    catch { }
                        }
                        catch (Exception ex) { blnMigrationError = true; WriteToLogFile(strImapTargetAddress + " " + ex.Message); }
                    }
                // An exception in any iteration shows its text, runs Do_last_steps and returns, so
                // the remaining files, the disconnect and the result messages are skipped.
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        string newDir = string.Empty;
                        string sourceDirFirstCut = string.Empty;
                        // When the source directory contains a backslash, newDir starts from the
                        // destination plus the source directory's last segment.
                        int l = strSourceDirectory.LastIndexOf('\\');
                        if (l != -1)
                        {
                            sourceDirFirstCut = strSourceDirectory.Substring(l + 1);
                            int pos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            // strCurrentFolderPath holds the file's containing folder. Paths
                            // longer than 40 chars keep only their last 40, behind a prefix: a
                            // 55-char path loses its first 15.
                            strCurrentFolderPath = srcMboxFiles[i].ToString().Substring(0, pos);
                            string bigLocalFolerName = strCurrentFolderPath;
                            if (bigLocalFolerName.Length > 40)
                            {
                                bigLocalFolerName = bigLocalFolerName.Remove(0, bigLocalFolerName.Length - 40);
                                bigLocalFolerName = StringTable.Get(7318) + bigLocalFolerName;
                            }
                            strCurrentFolderPath = bigLocalFolerName;
                            newDir = sourceDirFirstCut;
                            try
                            {
                                // With destination "Imported" and source "C:\Mail", newDir becomes
                                // "Imported\Mail".
                                newDir = txtDestination.Text + '\\' + newDir;
                                if (newDir.Length > 5)
                                {
                                    string lastIrregularChars = newDir.Substring(newDir.Length - 5, 5);
                                    // The check looks only at the last five characters, but
                                    // Replace removes every occurrence of that string anywhere in
                                    // newDir.
                                    if (lastIrregularChars == StringTable.Get(27003))
                                        newDir = newDir.Replace(StringTable.Get(27003), "");
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // With no backslash in the source directory, the destination text
                            // alone is the starting folder.
                            newDir = txtDestination.Text;
                        }
                        // When the root is recreated, newDir is cleared so the target path is
                        // built from the relative subdirectories alone.
                        if (cbCreateRoot.Checked) newDir = string.Empty;
                        string relativePath = string.Empty;
                        try
                        {
                            // If the file path is not longer than the source directory, Substring
                            // throws and relativePath falls back to empty.
                            relativePath = srcMboxFiles[i].ToString().Substring(iSourceDirectoryLength + 1);
                            // With exactly one entry in cboLstMsgIds and root creation on, the
                            // first directory segment of the relative path is dropped.
                            if (cboLstMsgIds.Count == 1 && cbCreateRoot.Checked)
                            {
                                l = relativePath.IndexOf('\\');
                                if (l != -1)
                                {
                                    relativePath = relativePath.Substring(l + 1);
                                }
                            }
                        }
                        catch
                        {
                            relativePath = string.Empty;
                        }
                        // Moves each directory segment of relativePath onto newDir until only the
                        // file name is left: "Inbox\Sub\a.mbox" appends "\Inbox\Sub" and leaves
                        // "a.mbox". The loop ends when relativePath has no more backslashes.
                        l = strSourceDirectory.LastIndexOf('\\');
                        if (l != -1)
                        {
                            while (l != -1)
                            {
                                l = relativePath.IndexOf('\\');
                                if (l != -1)
                                {
                                    string addkaSubDir = relativePath.Substring(0, l);
                                    newDir = newDir + '\\' + addkaSubDir;
                                    relativePath = relativePath.Remove(0, l + 1);
                                }
                            }
                        }
                        if (checkBox_Chilkat_Imap.Checked)
                        {
                            if ((blChilkatLoggedIn) && (imapChilkat != null))
                            {
                                // blnStop is checked before each file; break leaves the loop, and
                                // the stop message is shown after cleanup.
                                if (blnStop)
                                    break;
                                // ReadFolderStructure can also reach the client through the shared
                                // chilkatImap field, so it is set before each call.
                                chilkatImap = imapChilkat;
                                newDir = newDir.Replace(StringTable.Get(27003), "");
                                // Only the Chilkat slot is filled; the Aspose and MailBee
                                // arguments are null.
                                this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", exchangeFolderInfo, null, imapChilkat, null, this.srcMboxFiles[i].ToString());
                            }
                            else { blnMigrationError = true; WriteToLogFile(this.srcMboxFiles[i].ToString()); }
                        }
                        else
                        {
                            if (blnStop)
                                break;
                            // Without root recreation, the destination folder is created if it is
                            // missing and kept if it exists.
                            if (!cbCreateRoot.Checked) //no replacing, keeping it
                            {
                                if (iImapClientType == 0)
                                {
                                    try
                                    {
                                        // Aspose errors here set blnMigrationError and are logged
                                        // with the file path.
                                        if (!imapAspose.ExistFolder(txtDestination.Text))
                                        {
                                            imapAspose.CreateFolder(txtDestination.Text);
                                        }
                                    }
                                    catch (Exception ex) { blnMigrationError = true; WriteToLogFile(srcMboxFiles[i] + " " + ex.Message); }
                                }
                                else
                                {
                                    try
                                    {
                                        // DownloadFolders filtered on the destination name
                                        // returning no folders means it is absent, so it is
                                        // created; errors are ignored.
                                        FolderCollection folders = imapMailBee.DownloadFolders(false, null, txtDestination.Text);
                                        if (folders.Count == 0)
                                        {
                                            imapMailBee.CreateFolder(txtDestination.Text);
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else //replace
                            {
                                // With root recreation, the destination folder is deleted; a
                                // failed delete, for example when the folder does not exist, is
                                // ignored.
                                if (iImapClientType == 0)
                                {
                                    try
                                    {
                                        imapAspose.DeleteFolder(txtDestination.Text);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    try
                                    {
                                        imapMailBee.DeleteFolder(txtDestination.Text);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            // In MailBee mode imapAspose is null, so imapClient is set to null.
                            imapClient = imapAspose;
                            // Both the Aspose and MailBee clients are passed and the Chilkat slot
                            // is null; the unused one is either null or an unconnected instance.
                            this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", exchangeFolderInfo, imapAspose, null, imapMailBee, this.srcMboxFiles[i].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        Do_last_steps();
                        return;
                    }
                }
                // Closes whichever session was opened: Chilkat and MailBee are disconnected, the
                // Aspose client is disposed. Errors are ignored.
                if (checkBox_Chilkat_Imap.Checked)
                {
                    try
                    {
                        imapChilkat.Disconnect();
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        if (iImapClientType == 0)
                            imapAspose.Dispose();
                        else
                        {
                            imapMailBee.Disconnect();
                        }
                    }
                    catch { }
                }
                string strResultMessage;
                // The message base depends on whether the run was stopped or ran to the end.
                if (this.blnStop) strResultMessage = StringTable.Get(26035);
                else strResultMessage = StringTable.Get(26074);
                string strTargetFolder = txtDestination.Text.Trim();
                // With root recreation, the reported target is a fixed table string instead of the
                // destination box text. A suffix is added only for iOutputChoice 21, 27, 23, 28,
                // 29 or 30; any other value leaves the base message alone.
                if (cbCreateRoot.Checked)
                {
                    strTargetFolder = StringTable.Get(27014);
                    if (iOutputChoice == 21)
                        strResultMessage = strResultMessage + StringTable.Get(27051) + strTargetFolder;
                    else if (iOutputChoice == 27)
                        strResultMessage = strResultMessage + StringTable.Get(27215) + strTargetFolder;
                    else if (iOutputChoice == 23)
                        strResultMessage = strResultMessage + StringTable.Get(27383) + strTargetFolder;
                    else if (iOutputChoice == 28)
                        strResultMessage = strResultMessage + StringTable.Get(27547) + strTargetFolder;
                    else if (iOutputChoice == 29)
                        strResultMessage = strResultMessage + StringTable.Get(27719) + strTargetFolder;
                    else if (iOutputChoice == 30)
                        strResultMessage = strResultMessage + StringTable.Get(27903) + strTargetFolder;
                }
                else
                {
                    if (iOutputChoice == 21)
                        strResultMessage = strResultMessage + StringTable.Get(28055) + strTargetFolder;
                    else if (iOutputChoice == 27)
                        strResultMessage = strResultMessage + StringTable.Get(28187) + strTargetFolder;
                    else if (iOutputChoice == 23)
                        strResultMessage = strResultMessage + StringTable.Get(28323) + strTargetFolder;
                    else if (iOutputChoice == 28)
                        strResultMessage = strResultMessage + StringTable.Get(28455) + strTargetFolder;
                    else if (iOutputChoice == 29)
                        strResultMessage = strResultMessage + StringTable.Get(28595) + strTargetFolder;
                    else if (iOutputChoice == 30)
                        strResultMessage = strResultMessage + StringTable.Get(28747) + strTargetFolder;
                }
                try
                {
                    // Picks the log line from iOutputChoice in the same way; for any other value
                    // an empty string is logged.
                    string he = string.Empty;
                    if (iOutputChoice == 21)
                        he = StringTable.Get(28866) + strTargetFolder;
                    else if (iOutputChoice == 27)
                        he = StringTable.Get(28897) + strTargetFolder;
                    else if (iOutputChoice == 23)
                        he = StringTable.Get(28932) + strTargetFolder;
                    else if (iOutputChoice == 28)
                        he = StringTable.Get(28963) + strTargetFolder;
                    else if (iOutputChoice == 29)
                        he = StringTable.Get(29002) + strTargetFolder;
                    else if (iOutputChoice == 30)
                        he = StringTable.Get(29053) + strTargetFolder;
                    this.WriteToLogFile(he);
                    if (this.blnStop)
                        this.WriteToLogFile(StringTable.Get(26249));
                    else
                        this.WriteToLogFile(StringTable.Get(26304));
                }
                catch { }
                // Do_last_steps runs before the message boxes are shown.
                Do_last_steps();
                MainWindow.TopMostMessageBox.Show(strResultMessage, this.strMessageBoxCaption);
                // A second message follows whenever any file or connection step set
                // blnMigrationError.
                if (this.blnMigrationError)
                {
                    strResultMessage = StringTable.Get(29082);
                    TopMostMessageBox.Show(strResultMessage, this.strMessageBoxCaption);
                }
                // If this file exists in the log folder, a process is started with its path as the
                // argument.
                string fileArchiv = strLogFilePath + StringTable.Get(5107);
                if (System.IO.File.Exists(fileArchiv))
                {
                    System.Diagnostics.Process.Start(StringTable.Get(26635), fileArchiv);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-file loop, such as during client setup, show their text
                // and still run Do_last_steps.
                MessageBox.Show(ex.Message);
                Do_last_steps();
            }
        }
	}
}
