/*
 * Takes every file in srcMboxFiles, rebuilds its folder path under the destination, and passes it
 * to ReadFolderStructure with a format code of 2, 16 or 22. All three fill methods share the same
 * steps for each file. They find the source root when no source folder was selected, mirror the
 * relative subfolders, and number the files within each parent folder. A failure on one file is
 * logged and marks blnMigrationError, and the loop goes on. The archive variant also writes
 * package files from embedded resources, registers each file and folder it creates through
 * RGE.WriteOPIM, zips the output tree and deletes the tree once the zip is written. Every variant
 * then stops progress, shows a summary, and opens the log file and the output folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using System.IO;
using System.Resources;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Aspose.Email.Mime;
using Aspose.Email;
using Microsoft.Identity.Client;
using Microsoft.Win32;
using NReco.PdfGenerator;
using XmlWriter = System.Xml.XmlWriter;

namespace MaildirMigrator
{
    public partial class MainWindow
    {
        //fill mailboxes
        void FillMailboxesFormat2(  )
        {            
            // Migrates each listed file with format code 2 into txtDestination.Text. The outer
            // catch only shows the exception text, so an exception after the loop skips the
            // summary steps that follow it.
            try
            {
                // length holds the character count of the source root and is used to cut each file
                // path down to its part relative to that root. It is refreshed whenever the root
                // is found again below.
                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                // strOldMailbox and iMails together number the files within one parent folder; see
                // the counting step further down.
                int iMails = 0;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    // An exception for one file sets blnMigrationError and logs the file path with
                    // the message, then the loop moves on to the next file.
                    try
                    {
                        // blnStop is read once per file, so a stop request lets the current file
                        // finish and skips the rest. The summary below still runs.
                        if (blnStop) break;

                        try
                        {
                            // When no source folder was selected, each file sets the source root
                            // again, so files from different trees each get their own root.
                            if (strSelectedSourceFolder.Length == 0)
                            {

                                // The search starts at position 3 to pass over the first three
                                // characters, such as a drive root, and the root is everything
                                // before the first match. If nothing matches, the root falls back
                                // to those first three characters, e.g. "D:\" for "D:\a.mbox". A
                                // path shorter than three characters throws, and the empty catch
                                // keeps the previous root.
                                int idex = srcMboxFiles[i].ToString().IndexOf(StringTable.Get(4482), 3);
                                if (idex != -1)
                                {
                                    string temp = srcMboxFiles[i].ToString().Substring(0, idex);
                                    strSourceDirectory = temp;
                                    length = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = strSourceDirectory.Length;
                                }

                            }
                        }
                        catch
                        {
                        
                        }

                        string strMailboxName = string.Empty;
                        // Splits the file path at its last backslash: the tail is the file name
                        // and the head is the parent folder, stored in the shared
                        // strCurrentFolderPath field.
                        int index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strMailboxName = srcMboxFiles[i].ToString().Substring(index + 1);
                            strCurrentFolderPath = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = strCurrentFolderPath;
                            // Paths longer than 40 characters keep only their last 40, behind a
                            // string-table prefix; a 55-character folder path loses its first 15
                            // characters.
                            if (strTemp.Length > 40)
                            {
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = StringTable.Get(7318) + strTemp;
                            }
                            strCurrentFolderPath = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.LastIndexOf('.');
                            // Only the text after the last dot is dropped, so "Sent.old.mbox"
                            // gives "Sent.old", and a name with no dot is left whole.
                            if (index != -1)
                               strMailboxName = strMailboxName.Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        // The output root is the destination plus the last segment of the source
                        // root: a root of "D:\Export\Mail" gives "<destination>\Mail", created if
                        // missing. For a drive root like "D:\" the segment is empty. A root with
                        // no backslash writes straight into the destination, and errors while
                        // creating the folder are ignored.
                        index = strSourceDirectory.LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.Substring(index + 1); 
                            strMailAddress = strPath;

                            try
                            {
                                strMailAddress = txtDestination.Text + '\\' + strMailAddress;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    Directory.CreateDirectory(strMailAddress);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = txtDestination.Text;
                        }


                    

                        // For a three-character root such as "D:\", length drops to 2 so that
                        // Substring(length + 1) starts right after the backslash at index 2. For
                        // "D:\Mail" (length 7) it starts at 8, just past "D:\Mail\".
                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            // temp is the file path relative to the source root. The loop takes it
                            // one backslash-separated segment at a time and mirrors each folder
                            // under the output root, stopping at the last segment, the file name.
                            // Example: root "D:\Mail" and file "D:\Mail\Work\Projects\a.mbox" give
                            // temp "Work\Projects\a.mbox"; the loop creates "Work", then
                            // "Work\Projects", and leaves strMailAddress pointing at the latter.
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            // Mirroring runs only when the source root contains a backslash. index
                            // is reused as the loop variable, so the loop ends through the break
                            // once temp has no backslash left.
                            index = strSourceDirectory.LastIndexOf('\\');
                            if (index != -1)
                            {

                                while (index != -1)
                                {
                                    index = temp.IndexOf('\\');
                                    if (index != -1)
                                    {
                                        string subFolder =  temp.Substring(0, index);
                                        // Existing folders are reused; in both branches
                                        // strMailAddress goes down one level.
                                        if (!Directory.Exists(strMailAddress + '\\' + subFolder))
                                        {
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                            Directory.CreateDirectory(strMailAddress);
                                        }
                                        else
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                        temp = temp.Remove(0, index + 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                            }

                        }
                    
                        //Mails
                        string mailPath = string.Empty;
                        // Numbers files per parent folder. Consecutive files in the same folder
                        // get 1, 2, 3 and so on, and a change of folder starts again at 1, so
                        // "a\x", "a\y", "b\z" give 1, 2, 1. The first file counts as 1 because
                        // strOldMailbox starts empty and iMails starts at 0. A path with no
                        // backslash uses its zero-based list position instead.
                        int newIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (newIndex != -1)
                        {
                            mailPath = srcMboxFiles[i].ToString().Substring(0, newIndex);
                            if (mailPath == strOldMailbox || strOldMailbox.Length == 0)
                                iMails++;
                            else
                                iMails = 1;

                            strOldMailbox = mailPath;
                        }
                        else
                            iMails = i;

                        // Passes the file to ReadFolderStructure with format code 2 and the output
                        // folder built above. srcFoldersList is read at the same index i, so it
                        // needs at least as many entries as srcMboxFiles.
                        ReadFolderStructure(iMails, 2, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { blnMigrationError = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }

                }

                // The summary text depends on whether the run was stopped, and it always ends with
                // the trimmed destination path.
                string strMessage = "";
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);

                strMessage  +=   StringTable.Get(26143) + txtDestination.Text.Trim();

                try
                {
                    // Log writes have their own catch, so a logging failure does not block the
                    // progress stop and message boxes that follow.
                    String logLine =  StringTable.Get(26210) + txtDestination.Text.Trim();
                    WriteLog(logLine);
                    if (blnStop)
                        WriteLog( StringTable.Get(26249));
                    else
                        WriteLog( StringTable.Get(26304));
                }
                catch { }

                string metaDataFilesPath = txtDestination.Text;

                // Progress is stopped before the blocking message boxes are shown.
                StopProgress();


                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                // A second box appears only if at least one file failed in the loop.
                if (blnMigrationError)
                {
                    strMessage = StringTable.Get(26389);

                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                // After the boxes are closed, the log file and the destination folder are each
                // opened with the program named in the string table, each only if it exists.
                string strLogFile = strLogFilePath + StringTable.Get(5107);

                if (File.Exists(strLogFile))
                {                                
                    System.Diagnostics.Process.Start(StringTable.Get(26635), strLogFile);
                }
                if (Directory.Exists(metaDataFilesPath))
                {               
                    System.Diagnostics.Process.Start(StringTable.Get(26635), metaDataFilesPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }


        //fill mailboxes
        void FillMailboxesArchive(  )
        {            
            // Follows the same steps as FillMailboxesFormat2 but with format code 22. It adds a
            // fixed package layout under the destination, registers what it creates through
            // RGE.WriteOPIM, and zips the result at the end.
            try
            {
            #region fill mailboxes

                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                int iMails = 0;
                // strBaseOutput is first the destination root, then the package subfolder, then
                // the mail subfolder; each time it is built again from txtDestination.Text.
                string strBaseOutput = txtDestination.Text;


                // Writes the text resource EntourageArchive.Files.Archive to a file in the
                // destination root only when that file is absent, and registers the file as text.
                if (!File.Exists(strBaseOutput + StringTable.Get(39409)))
                {
                    StreamWriter creator = new StreamWriter(strBaseOutput + StringTable.Get(39409));
                    creator.Write(EntourageArchive.Files.Archive);
                    creator.Flush();
                    creator.Close();
                    RGE.WriteOPIM(strBaseOutput + StringTable.Get(39409), OPIMType.Text);
                }

                // Creates and registers the package subfolder when it does not exist; an existing
                // folder is not registered again.
                strBaseOutput += StringTable.Get(39434);

                if (!Directory.Exists(strBaseOutput))
                {
                    Directory.CreateDirectory(strBaseOutput);
                    RGE.WriteOPIM(strBaseOutput, OPIMType.Directory);
                }

                // The info and package-info files are binary resources copied byte for byte. Each
                // is written only when the path checked just before it is absent, and each is
                // registered with its own OPIMType.
                if (!File.Exists(strBaseOutput + StringTable.Get(4482) + StringTable.Get(39453)))
                {
                    
                    FileStream fsOut = new FileStream(strBaseOutput + StringTable.Get(39474), FileMode.Create, FileAccess.Write);
                    fsOut.Write(EntourageArchive.Files.Info, 0, EntourageArchive.Files.Info.Length);
                    fsOut.Close();
                    RGE.WriteOPIM(strBaseOutput + StringTable.Get(39474), OPIMType.Info);
                }


                if (!File.Exists(strBaseOutput + StringTable.Get(4482) + StringTable.Get(2530)))
                {
                    
                    FileStream fsOut = new FileStream(strBaseOutput + StringTable.Get(39497), FileMode.Create, FileAccess.Write);
                    fsOut.Write(EntourageArchive.Files.PkgInfo, 0, EntourageArchive.Files.PkgInfo.Length);
                    fsOut.Close();
                    RGE.WriteOPIM(strBaseOutput + StringTable.Get(39497), OPIMType.PkgInfo);
                }



                // Mail output goes under a separate subfolder of the destination, built from
                // txtDestination.Text rather than from the package path.
                strBaseOutput = txtDestination.Text;
                strBaseOutput += StringTable.Get(39514);
                
                if (!Directory.Exists(strBaseOutput))
                {
                    Directory.CreateDirectory(strBaseOutput);
                    RGE.WriteOPIM(strBaseOutput, OPIMType.Directory);
                }

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {

                        // A stop request skips the remaining files, but the zip step and the
                        // summary below still run on what was written.
                        if (blnStop) break;

                        try
                        {
                            // Same root detection as in FillMailboxesFormat2; the empty catch
                            // keeps the previous root if the path is too short.
                            if (strSelectedSourceFolder.Length == 0)
                            {

                                int idex = srcMboxFiles[i].ToString().IndexOf(StringTable.Get(4482), 3);
                                if (idex != -1)
                                {
                                    string temp = srcMboxFiles[i].ToString().Substring(0, idex);
                                    strSourceDirectory = temp;
                                    length = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = strSourceDirectory.Length;

                                }

                            }
                        }
                        catch { }

                        string strMailboxName = string.Empty;
                        int index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strMailboxName = srcMboxFiles[i].ToString().Substring(index + 1); 
                            strCurrentFolderPath = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = strCurrentFolderPath;
                            // Same 40-character trim of the shared strCurrentFolderPath as in the
                            // other fill methods.
                            if (strTemp.Length > 40)
                            {
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = StringTable.Get(7318) + strTemp;
                            }
                            strCurrentFolderPath = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.LastIndexOf('.');
                            if (index != -1)
                                strMailboxName = strMailboxName.Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        // Here the output root sits under the mail subfolder rather than the bare
                        // destination, joined with a string-table separator, and it is registered
                        // when newly created.
                        index = strSourceDirectory.LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.Substring(index + 1);
                            strMailAddress = strPath;
                            try
                            {
                                strMailAddress = strBaseOutput + StringTable.Get(4482) + strMailAddress ;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    Directory.CreateDirectory(strMailAddress);
                                    RGE.WriteOPIM(strMailAddress, OPIMType.Directory);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = strBaseOutput;
                        }




                        // Same relative-path cut as FillMailboxesFormat2 ("D:\" becomes length 2).
                        // In this variant each newly created subfolder is also registered, and
                        // existing ones are not.
                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            index = strSourceDirectory.LastIndexOf('\\');
                            if (index != -1)
                            {

                                while (index != -1)
                                {
                                    index = temp.IndexOf('\\');
                                    if (index != -1)
                                    {
                                        string subFolder =  temp.Substring(0, index);
                                        if (!Directory.Exists(strMailAddress + '\\' + subFolder))
                                        {
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                             Directory.CreateDirectory(strMailAddress);
                                            RGE.WriteOPIM(strMailAddress, OPIMType.Directory);
                                            }
                                        else
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                        temp = temp.Remove(0, index + 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                }

                            }
                        //Mails
                        string mailPath = string.Empty;
                        // Same numbering per parent folder: "a\x", "a\y", "b\z" give 1, 2, 1.
                        int newIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (newIndex != -1)
                        {
                            mailPath = srcMboxFiles[i].ToString().Substring(0, newIndex);
                            if (mailPath == strOldMailbox || strOldMailbox.Length == 0)
                                iMails++;
                            else
                                iMails = 1;

                            strOldMailbox = mailPath;
                        }
                        else
                            iMails = i;

                        // Format code 22 selects this variant's output in ReadFolderStructure;
                        // srcFoldersList is read at index i as in the other methods.
                        ReadFolderStructure(iMails, 22, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { blnMigrationError = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }
                }


            #endregion

                // zip becomes true only when files were appended and the archive was written. It
                // decides whether the output tree is deleted and which path the summary and the
                // folder-open step use.
                bool zip = false;
                String zipFileName = txtDestination.Text + StringTable.Get(39525);                

            #region zip

            
                try
                {
                    // CheckCanceledByUser passes -1 to UpdateHandler before zipping and -2 before
                    // deleting the output tree.
                    CheckCanceledByUser(-1);
                    Chilkat.Zip zipComponent = new Chilkat.Zip();
                    // Each zip call reports success as a bool. A failed unlock skips the whole zip
                    // step, leaving zip false and the output tree in place.
                    bool res = zipComponent.UnlockComponent(StringTable.Get(23255));
                    if (res != false)
                    {
                        res = zipComponent.NewZip(zipFileName);
                        if (res != false)
                        {
                            bool recurse = true;
                            String folderToZip =  txtDestination.Text + StringTable.Get(39534);
                            res = zipComponent.AppendFiles(folderToZip, recurse);
                            if (res != false)
                            {                            
                                zip = true;
                            }
                        }
                        // WriteZipAndClose runs whenever the component was unlocked, even if
                        // NewZip or AppendFiles failed. zip stays true only if both the append and
                        // the write succeeded.
                        zip = zipComponent.WriteZipAndClose() && zip;
                        if (zip)
                        {
                            CheckCanceledByUser(-2);
                            try
                            {
                                // The whole destination directory is deleted recursively, and any
                                // error during deletion is ignored.
                                System.IO.Directory.Delete(txtDestination.Text, true);
                            }
                            catch { }                         
                        }
                    }
                }
                catch
                {
                    // Any exception in the zip step shows a string-table message. zip keeps
                    // whatever value it had reached, so an exception thrown after a successful
                    // write still leaves the summary naming the zip file.
                    MessageBox.Show(StringTable.Get(39539));
                }
            #endregion


                string strMessage = "";
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);

                // The summary names the zip file when zipping succeeded and the destination
                // otherwise.
                strMessage  +=   StringTable.Get(26143) + (zip ? zipFileName : txtDestination.Text.Trim());


                string outputPath = string.Empty;
                // After a zip, the folder to open is the parent of the destination, kept with its
                // trailing backslash: "C:\Out\Mail" gives "C:\Out\". A destination with no
                // backslash leaves outputPath empty, so no folder is opened.
                if (zip)
                {
                    int lastIndex = txtDestination.Text.LastIndexOf('\\');
                    if (lastIndex != -1)
                    {
                        outputPath = txtDestination.Text.Substring(0);
                        outputPath = outputPath.Remove(lastIndex + 1);
                    }
                }
                else
                {
                    outputPath = txtDestination.Text;
                }

                try
                {
                    // The log records that same folder path rather than the zip file name.
                    String logLine = StringTable.Get(26210) + outputPath;
                    WriteLog(logLine);
                    if (blnStop)
                        WriteLog( StringTable.Get(26249));
                    else
                        WriteLog( StringTable.Get(26304));
                }
                catch { }

                // Progress is stopped before the blocking message boxes, as in the other fill
                // methods.
                StopProgress();

                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                if (blnMigrationError)
                {
                    strMessage = StringTable.Get(26389);

                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                // The log file and outputPath are opened only if they exist, after both message
                // boxes are closed.
                string strLogFile = strLogFilePath + StringTable.Get(5107);

                if (File.Exists(strLogFile))
                {               
                    System.Diagnostics.Process.Start(StringTable.Get(26635), strLogFile);
                }
                if (Directory.Exists(outputPath))
                {
                    System.Diagnostics.Process.Start(StringTable.Get(26635), outputPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        //fill mailboxes
        void FillMailboxesFormat16(  )
        {            
            // Follows the same steps as FillMailboxesFormat2, with format code 16 passed to
            // ReadFolderStructure and no package files, registration or zip step.
            try
            {
                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                int iMails = 0;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Checked once per file; stopping skips the remaining files but still
                        // shows the summary.
                        if (blnStop) break;

                        try
                        {
                            if (strSelectedSourceFolder.Length == 0)
                            {

                                // Without a selected source folder the root is everything before
                                // the first match from position 3, or the first three characters
                                // when nothing matches.
                                int idex = srcMboxFiles[i].ToString().IndexOf(StringTable.Get(4482), 3);
                                if (idex != -1)
                                {
                                    string temp = srcMboxFiles[i].ToString().Substring(0, idex);
                                    strSourceDirectory = temp;
                                    length = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = strSourceDirectory.Length;
                                
                                }

                            }
                        }
                        catch
                        {
                        
                        }

                        string strMailboxName = string.Empty;
                        int index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strMailboxName = srcMboxFiles[i].ToString().Substring(index + 1);
                            strCurrentFolderPath = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = strCurrentFolderPath;
                            if (strTemp.Length > 40)
                            {
                                // A folder path longer than 40 characters keeps only its last 40,
                                // behind the string-table prefix.
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = StringTable.Get(7318) + strTemp;
                            }
                            strCurrentFolderPath = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.LastIndexOf('.');
                            if (index != -1)
                               strMailboxName = strMailboxName.Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        // The last segment of the source root becomes a folder under the
                        // destination; a root with no backslash writes straight into the
                        // destination.
                        index = strSourceDirectory.LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.Substring(index + 1);                                                 
                            strMailAddress = strPath;

                            try
                            {
                                strMailAddress = txtDestination.Text + '\\' + strMailAddress;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    Directory.CreateDirectory(strMailAddress);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = txtDestination.Text;
                        }


                    

                        // A root like "D:\" gives length 2, so the relative path starts right
                        // after its backslash.
                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            // Each folder segment of the relative path is mirrored under the
                            // output root, and strMailAddress ends at the file's own folder.
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            index = strSourceDirectory.LastIndexOf('\\');
                            if (index != -1)
                            {

                                while (index != -1)
                                {
                                    index = temp.IndexOf('\\');
                                    if (index != -1)
                                    {
                                        string subFolder =  temp.Substring(0, index);
                                        if (!Directory.Exists(strMailAddress + '\\' + subFolder))
                                        {
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                            Directory.CreateDirectory(strMailAddress);
                                        }
                                        else
                                            strMailAddress = strMailAddress + '\\' + subFolder;
                                        temp = temp.Remove(0, index + 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                            }

                        }
                    
                        //Mails
                        string mailPath = string.Empty;
                        // Files in one parent folder are numbered 1, 2, 3 and so on, starting
                        // again at 1 when the folder changes; a path with no backslash uses its
                        // list position.
                        int newIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (newIndex != -1)
                        {
                            mailPath = srcMboxFiles[i].ToString().Substring(0, newIndex);
                            if (mailPath == strOldMailbox || strOldMailbox.Length == 0)
                                iMails++;
                            else
                                iMails = 1;

                            strOldMailbox = mailPath;
                        }
                        else
                            iMails = i;

                        // srcFoldersList must have at least as many entries as srcMboxFiles, since
                        // both are read at index i.
                        ReadFolderStructure(iMails, 16, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { blnMigrationError = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }

                }

                string strMessage = "";
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);

                // The summary depends on blnStop and ends with the trimmed destination path.
                strMessage  +=   StringTable.Get(26143) + txtDestination.Text.Trim();

                try
                {
                    String logLine =  StringTable.Get(26210) + txtDestination.Text.Trim();
                    WriteLog(logLine);
                    if (blnStop)
                        WriteLog( StringTable.Get(26249));
                    else
                        WriteLog( StringTable.Get(26304));
                }
                catch { }

                string metaDataPath = txtDestination.Text;

                // Progress stops before the message boxes; a second box follows only when a file
                // failed.
                StopProgress();


                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                if (blnMigrationError)
                {
                    strMessage = StringTable.Get(26389);

                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                string strLogFile = strLogFilePath + StringTable.Get(5107);

                if (File.Exists(strLogFile))
                {                                
                    System.Diagnostics.Process.Start(StringTable.Get(26635), strLogFile);
                }
                // The log file and the destination folder are opened only if they exist.
                if (Directory.Exists(metaDataPath))
                {               
                    System.Diagnostics.Process.Start(StringTable.Get(26635), metaDataPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Forwards the state value to UpdateHandler; the archive method passes -1 before zipping
        /// and -2 before deleting the output tree.
        /// </summary>
        private void CheckCanceledByUser(int state) { UpdateHandler(state); }
    }
}
