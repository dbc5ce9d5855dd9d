/*
 * Runs batch migrations over the source files listed in srcMboxFiles, through three entry points
 * that share one per-file loop and differ mainly in the mode number they pass to
 * ReadFolderStructure (6, 7 or 8). For each file the loop works out a source root, mirrors the
 * file's relative folder path under the destination text box path, creating directories as it
 * goes, and keeps a running count of files per folder that it hands on with the file. The two
 * later methods also set up a UseOffice converter and call InitWord before the loop, then
 * CloseWord after it. A failure on one file is logged and sets blnMigrationError while the loop
 * moves on, and blnStop ends the loop early. After the loop each method writes log entries, calls
 * ClearAll, shows a summary and opens the log file and the destination folder through
 * explorer.exe.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using MailBee.Mime;
using MailBee.ImapMail;
using MailBee;

using NReco.PdfGenerator;

using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using System.Net.Mail;
using System.Linq;
using SautinSoft;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Form Event

        /// <summary>
        /// Runs the mode 6 migration. It expects strSourceDirectory, strSelectedSourceFolder,
        /// srcMboxFiles and srcFoldersList to be filled beforehand, with srcFoldersList indexed in
        /// step with srcMboxFiles. Any exception that escapes the per-file handler, including one
        /// from the final message boxes, is shown in a MessageBox.
        /// </summary>
        private void MigratePSTFilesToOutlook()
        {
            try
            {
                // colrt holds the length of the source root, so colrt + 1 is where the part below
                // the root starts in each file path. It is recomputed whenever the root is derived
                // again for a file further down.
                int colrt = strSourceDirectory.Length;
                // strLastFolderPath and colrt2 carry over from one iteration to the next to number
                // files within a folder. colrt1 is a scratch index reused by every search.
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    // Each file gets its own handler, so a bad file is logged and the loop goes on
                    // with the next one. blnStop is checked first, so a stop request takes effect
                    // before any work starts on the next file.
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (blnStop)
                            break;

                        // With no selected source folder, the root is derived from each file's own
                        // path, so files from different locations can each get their own root.
                        // Failures here are swallowed and leave the previous root in place.
                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((strSelectedSourceFolder.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString()
                                    .IndexOf(StringTable.Get(4482), 3);

                                // The search starts at index 3, past a drive prefix such as C:\.
                                // When a match is found, the root becomes everything in the path
                                // before that match.
                                if (colrt1 != -1)
                                {
                                    var mozillamailfolderpath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                                    strSourceDirectory = mozillamailfolderpath;
                                    colrt = strSourceDirectory.Length;
                                }
                                else
                                {
                                    // With no match, the root falls back to the first three
                                    // characters, for example C:\ for C:\Mail\Inbox, which gives
                                    // colrt 3. A path shorter than three characters throws here,
                                    // and the empty catch absorbs it.
                                    strSourceDirectory = srcMboxFiles[srcCounter].ToString().Substring(0, 3);
                                    colrt = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        //Read PST file name
                        var filenoname = string.Empty;

                        // Splits the path at its last backslash into a file name and its folder.
                        // With no backslash, filenoname stays empty and the shared field
                        // strCurrentFolderPath keeps its earlier value.
                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            filenoname = srcMboxFiles[srcCounter].ToString().Substring(colrt1 + 1);
                            strCurrentFolderPath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = strCurrentFolderPath;
                            // Long folder paths keep only their last 40 characters, behind a fixed
                            // table prefix. For example, a 55-character path has its first 15
                            // characters removed.
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = StringTable.Get(7318) + strPath_New;
                            }

                            strCurrentFolderPath = strPath_New;

                            // Drops only the last extension: Inbox.mbox becomes Inbox, and a.b.c
                            // becomes a.b.
                            colrt1 = filenoname.LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.LastIndexOf('\\');
                        // When the root contains a backslash, the base output folder is the
                        // destination plus the root's last segment. For example, root
                        // D:\Mail\Export with destination E:\Out gives E:\Out\Export. For a root
                        // of C:\ that segment is empty, so the base is the destination followed by
                        // a backslash.
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            // Errors while creating the folder are swallowed, and outDirectory
                            // keeps the composed path either way.
                            try
                            {
                                outDirectory = txtDestination.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // A root with no backslash maps straight onto the destination folder.
                            outDirectory = txtDestination.Text;
                        }

                        // A three-character root such as C:\ already ends in its separator, so
                        // lowering colrt to 2 makes colrt + 1 point at the first character after
                        // it rather than skipping one. For a longer root such as D:\Mail\Export
                        // (length 14), index 15 is the first character after the separator that
                        // follows the root.
                        if (colrt == 3)
                            colrt = 2;

                        // Runs only when something follows the root. That relative part is then
                        // split at backslashes into folder names.
                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            // The mirroring loop runs only when the root has a backslash. Each
                            // pass peels one leading folder name off subfolderpath, appends it to
                            // outDirectory and creates the folder if missing. For example,
                            // Work\Clients\Inbox.mbox under the base E:\Out\Export yields
                            // E:\Out\Export\Work\Clients.
                            colrt1 = strSourceDirectory.LastIndexOf('\\');
                            if (colrt1 != -1)
                                do
                                {
                                    colrt1 = subfolderpath.IndexOf('\\');
                                    if (colrt1 == -1)
                                        break;
                                    var filename2 = subfolderpath.Substring(0, colrt1);
                                    //this condition is used in order to create a nested folder
                                    if (!Directory.Exists(outDirectory + '\\' + filename2))
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                        Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    // Removing the segment and its backslash lets the next IndexOf
                                    // find the following folder. The loop always ends through the
                                    // break above, once only the file name is left.
                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

                        // colrt2 numbers files in runs that share a folder: it counts up while
                        // consecutive files have the same folder and restarts at 1 when the folder
                        // changes. For example, A\x, A\y, B\z give 1, 2, 1. The first file goes
                        // from 0 to 1 because strLastFolderPath is still empty.
                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            strtmpFile = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                            if (strtmpFile == strLastFolderPath || strLastFolderPath.Length == 0)
                                colrt2++;
                            else
                                colrt2 = 1;

                            strLastFolderPath = strtmpFile;
                        }
                        else
                        {
                            // A path with no backslash takes the zero-based loop index instead.
                            colrt2 = srcCounter;
                        }

                        // Hands the file to ReadFolderStructure with mode 6. It passes the
                        // per-folder count, the mirrored output folder, the matching
                        // srcFoldersList entry and the full file path, and leaves the other slots
                        // null or empty.
                        ReadFolderStructure
                        (colrt2, 6, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        // Marks the run as having errors, which adds the follow-up log message at
                        // the end, and logs the file path with the exception text.
                        blnMigrationError = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                // The summary text depends on whether the run was stopped, and it ends with the
                // trimmed destination path.
                string strMessage;
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);
                strMessage += string.Concat(StringTable.Get(26143),
                    txtDestination.Text.Trim());
                try
                {
                    // These log writes are wrapped so that a logging failure cannot block the
                    // summary and the explorer.exe steps.
                    var strLogFilePath = "Logs\\" + txtDestination.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (blnStop)
                        WriteLogFile(StringTable.Get(26249));
                    else
                        WriteLogFile(StringTable.Get(26304));
                }
                catch
                {
                }

                // The destination is read into a local before ClearAll is called, so the folder
                // opened at the end doesn't depend on what ClearAll does to the form.
                var strOutputPath = txtDestination.Text;
                ClearAll();

                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                if (blnMigrationError)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";

                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                // The log file sits in a Logs subfolder under strLogPath. If it exists it is
                // handed to explorer.exe, and then the destination folder is opened the same way.
                var strFilePath = strLogPath + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath))
                {
                    Process.Start("explorer.exe", strOutputPath);
                }
            }
            catch (Exception ex)
            {
                // Anything that escapes the loop and the wrap-up ends here as a plain message box,
                // for example a null strSourceDirectory at the first line.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same per-file pipeline as MigratePSTFilesToOutlook, but it passes mode 7 to
        /// ReadFolderStructure and wraps the loop in a UseOffice converter: InitWord before the
        /// first file and CloseWord after the last.
        /// </summary>
        private void MigratePSTFilesToOffice365_and_GoogleWorkspace()
        {
            try
            {
                // Errors from construction are swallowed, and useOfficeConverter then keeps
                // whatever it held before. A failing InitWord call below is swallowed too, so the
                // loop still runs.
                try
                {
                    useOfficeConverter = new UseOffice();
                    useOfficeConverter.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch
                {
                }

                try
                {
                    // An InitWord result of 4 ends the whole run before any file is read: a
                    // warning is shown, the form is reset with ClearAll, and nothing is logged or
                    // opened.
                    var resAr = useOfficeConverter.InitWord();
                    if (resAr == 4)
                    {
                        var strWarning = StringTable.Get(40006);

                        TopMostMessageBox.Show(strWarning, strMessageBoxCaption);
                        ClearAll();
                        return;
                    }
                }
                catch
                {
                }

                // From here to the final explorer.exe launches, the steps match the mode 6 method
                // except for the mode value and the CloseWord call.
                var colrt = strSourceDirectory.Length;
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (blnStop)
                            break;

                        // The root is derived per file only when strSelectedSourceFolder is empty.
                        // Otherwise the strSourceDirectory set before the call is used for every
                        // file.
                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((strSelectedSourceFolder.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString()
                                    .IndexOf(StringTable.Get(4482), 3);

                                if (colrt1 != -1)
                                {
                                    var mozillamailfolderpath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                                    strSourceDirectory = mozillamailfolderpath;
                                    colrt = strSourceDirectory.Length;
                                }
                                else
                                {
                                    // The fallback root is the first three characters, so colrt
                                    // becomes 3, and it is lowered to 2 further down.
                                    strSourceDirectory = srcMboxFiles[srcCounter].ToString().Substring(0, 3);
                                    colrt = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        //Read PST file name
                        var filenoname = string.Empty;

                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            filenoname = srcMboxFiles[srcCounter].ToString().Substring(colrt1 + 1);
                            strCurrentFolderPath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //'If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = strCurrentFolderPath;
                            // Keeps the last 40 characters of a long folder path behind a table
                            // prefix. strCurrentFolderPath is a shared field, so the shortened
                            // value outlives this iteration.
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = StringTable.Get(7318) + strPath_New;
                            }

                            strCurrentFolderPath = strPath_New;

                            colrt1 = filenoname.LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //'check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.LastIndexOf('\\');
                        // The base output folder is the destination plus the root's last segment,
                        // created if missing.
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            try
                            {
                                outDirectory = txtDestination.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            outDirectory = txtDestination.Text;
                        }

                        // The same root-length adjustment as in the mode 6 method, so that colrt +
                        // 1 indexes the first character below the root.
                        if (colrt == 3)
                            colrt = 2;

                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            colrt1 = strSourceDirectory.LastIndexOf('\\');
                            // Mirrors each folder of the relative path under outDirectory and
                            // creates any that are missing. The segment holding the file name ends
                            // the loop.
                            if (colrt1 != -1)
                                do
                                {
                                    colrt1 = subfolderpath.IndexOf('\\');
                                    if (colrt1 == -1)
                                        break;
                                    var filename2 = subfolderpath.Substring(0, colrt1);
                                    //this condition is used in order to create a nested folder
                                    if (!Directory.Exists(outDirectory + '\\' + filename2))
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                        Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

                        // Per-folder numbering: consecutive files in one folder get 1, 2, 3, and a
                        // new folder restarts at 1.
                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            strtmpFile = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                            if (strtmpFile == strLastFolderPath || strLastFolderPath.Length == 0)
                                colrt2++;
                            else
                                colrt2 = 1;

                            strLastFolderPath = strtmpFile;
                        }
                        else
                        {
                            colrt2 = srcCounter;
                        }

                        // The mode 7 call, with arguments laid out as in the mode 6 method.
                        ReadFolderStructure
                        (colrt2, 7, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged and flagged, and the loop continues with
                        // the next file.
                        blnMigrationError = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                try
                {
                    // CloseWord runs after the loop whether it finished or was stopped. Its errors
                    // are swallowed so the summary still appears.
                    useOfficeConverter.CloseWord();
                }
                catch
                {
                }

                string strMessage;
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);
                strMessage += string.Concat(StringTable.Get(26143),
                    txtDestination.Text.Trim());
                try
                {
                    var strLogFilePath = "Logs\\" + txtDestination.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (blnStop)
                        WriteLogFile(StringTable.Get(26249));
                    else
                        WriteLogFile(StringTable.Get(26304));
                }
                catch
                {
                }

                // The destination is captured before ClearAll, then the summary, the optional
                // error notice and the two explorer.exe launches follow.
                var strOutputPath = txtDestination.Text;
                ClearAll();

                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                if (blnMigrationError)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";
                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                var strFilePath = strLogPath + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath))
                {
                    Process.Start("explorer.exe", strOutputPath);
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-file handler, including ones from the wrap-up, end here
                // as a message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// An identical pipeline to MigratePSTFilesToOffice365_and_GoogleWorkspace, including the
        /// InitWord and CloseWord bracket, except that ReadFolderStructure receives mode 8.
        /// </summary>
        private void MigratePSTFilesToO365andGoogle()
        {
            try
            {
                try
                {
                    useOfficeConverter = new UseOffice();
                    useOfficeConverter.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch
                {
                }

                try
                {
                    // As in the mode 7 method, an InitWord result of 4 shows a warning, clears the
                    // form and returns before the loop starts.
                    var resAr = useOfficeConverter.InitWord();
                    if (resAr == 4)
                    {
                        var strWarning = StringTable.Get(40006);

                        TopMostMessageBox.Show(strWarning, strMessageBoxCaption);
                        ClearAll();
                        return;
                    }
                }
                catch
                {
                }

                // colrt and the counters start fresh on each call. strSourceDirectory,
                // strCurrentFolderPath and blnMigrationError are fields this method does not
                // reset, so they hold whatever earlier steps left in them.
                var colrt = strSourceDirectory.Length;
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (blnStop)
                            break;

                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((strSelectedSourceFolder.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString().IndexOf(StringTable.Get(4482), 3);

                                // With a match after index 3, the root is the file path up to that
                                // point, and colrt follows its length.
                                if (colrt1 != -1)
                                {
                                    var mozillamailfolderpath =
                                        srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                                    strSourceDirectory = mozillamailfolderpath;
                                    colrt = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[srcCounter].ToString().Substring(0, 3);
                                    colrt = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        //Read PST file name
                        var filenoname = string.Empty;

                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            filenoname = srcMboxFiles[srcCounter].ToString().Substring(colrt1 + 1);
                            strCurrentFolderPath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //'If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = strCurrentFolderPath;
                            // For example, a 52-character folder path loses its first 12
                            // characters before the prefix is added.
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = StringTable.Get(7318) + strPath_New;
                            }

                            strCurrentFolderPath = strPath_New;

                            // Strips only the final extension from the file name.
                            colrt1 = filenoname.LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //'check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.LastIndexOf('\\');
                        // When the root has a backslash, its last segment becomes a folder
                        // directly under the destination text box path.
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            try
                            {
                                outDirectory = txtDestination.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            outDirectory = txtDestination.Text;
                        }

                        // Lowers a three-character root length to 2 so the relative part starts
                        // right after the drive separator.
                        if (colrt == 3)
                            colrt = 2;

                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            colrt1 = strSourceDirectory.LastIndexOf('\\');
                            if (colrt1 != -1)
                                do
                                {
                                    // Each pass takes the text before the next backslash as a
                                    // folder name. When no backslash remains, the rest is the file
                                    // name and the loop stops.
                                    colrt1 = subfolderpath.IndexOf('\\');
                                    if (colrt1 == -1)
                                        break;
                                    var filename2 = subfolderpath.Substring(0, colrt1);
                                    //this condition is used in order to create a nested folder
                                    if (!Directory.Exists(outDirectory + '\\' + filename2))
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                        Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

                        // The numbering restarts at 1 whenever the folder differs from the
                        // previous file's folder.
                        colrt1 = srcMboxFiles[srcCounter].ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            strtmpFile = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
                            if (strtmpFile == strLastFolderPath || strLastFolderPath.Length == 0)
                                colrt2++;
                            else
                                colrt2 = 1;

                            strLastFolderPath = strtmpFile;
                        }
                        else
                        {
                            colrt2 = srcCounter;
                        }

                        // The mode 8 call, with the same argument layout as the other two methods.
                        ReadFolderStructure
                        (colrt2, 8, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        // Flags the run and logs the failing path with the exception message.
                        blnMigrationError = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                try
                {
                    // Releases the converter after the loop, swallowing any error so the wrap-up
                    // still runs.
                    useOfficeConverter.CloseWord();
                }
                catch
                {
                }

                string strMessage;
                if (blnStop)
                    strMessage = StringTable.Get(26035);
                else
                    strMessage = StringTable.Get(26074);
                strMessage += string.Concat(StringTable.Get(26143),
                    txtDestination.Text.Trim());
                try
                {
                    var strLogFilePath = "Logs\\" + txtDestination.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (blnStop)
                        WriteLogFile(StringTable.Get(26249));
                    else
                        WriteLogFile(StringTable.Get(26304));
                }
                catch
                {
                }

                // The destination is read before ClearAll so the final explorer.exe launch uses
                // the value from the run.
                var strOutputPath = txtDestination.Text;
                ClearAll();

                TopMostMessageBox.Show(strMessage, strMessageBoxCaption);

                if (blnMigrationError)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";
                    TopMostMessageBox.Show(strMessage, strMessageBoxCaption);
                }

                // Opens the log file if present, then the destination folder.
                var strFilePath = strLogPath + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath)) Process.Start("explorer.exe", strOutputPath);
            }
            catch (Exception ex)
            {
                // Errors outside the per-file handler end here as a message box.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
