/*
 * Drives a mailbox migration from a WinForms window. Start walks the selected mbox files in order,
 * rebuilds each file's folder path under the destination and hands the file to
 * ReadFolderStructure; it then reports the outcome and opens the log and the destination with an
 * external program. Start, the closing handler and the option handlers share form fields such as
 * strSourceDirectory, txtDestination, blnStop and blnMigrationError, and blnStop, set when the
 * window is closed during a run, ends the loop before the next file. isNotesFile screens a
 * candidate file by its path, can unpack a gzip or Zstandard file to a temp file, and then tests
 * the opening bytes for a marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// A failure on one file is logged and the loop moves on, while the outer catch shows any
        /// other exception in a message box. strPreviousRoot and ListIndex carry state from one
        /// file to the next, so the per-folder numbering restarts whenever a file's folder differs
        /// from the one before it.
        /// </summary>
        private void Start()
        {
            try
            {
                int lenOfSource = strSourceDirectory.Length;
                string strPreviousRoot = string.Empty;
                int ListIndex = 0;

                for (int MboxCount = 0; MboxCount < this.srcMboxFiles.Count; MboxCount++)
                {
                    try
                    {
                        // Checked at the top of each pass, so a stop request takes effect only
                        // between files, never in the middle of one.
                        if (blnStop == true)
                            break;
                        try
                        {
                            // When no source folder was chosen, the source root is worked out
                            // again for each file. The table string is searched from index 3,
                            // skipping the first three characters, and the root is everything
                            // before the match, or just the first three characters when there is
                            // no match. Errors here are swallowed and strSourceDirectory keeps its
                            // previous value.
                            if (strSelectedSourceFolder.Length == 0)
                            {
                                int lenOfSource_Min = srcMboxFiles[MboxCount].ToString().IndexOf(StringTable.Get(4482), 3);
                                if (lenOfSource_Min != -1)
                                {
                                    string strSourceDir_Min = srcMboxFiles[MboxCount].ToString().Substring(0, lenOfSource_Min);
                                    strSourceDirectory = strSourceDir_Min; lenOfSource = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[MboxCount].ToString().Substring(0, 3);
                                    lenOfSource = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }
                        string sMboxFileName = string.Empty;
                        int len = 0;
                        //take only file name minus path
                        len = this.srcMboxFiles[MboxCount].ToString().LastIndexOf('\\');
                        // Splits the path at its last backslash into file name and folder. With no
                        // backslash, sMboxFileName stays empty and strCurrentFolderPath is left
                        // unchanged.
                        if (len != -1)
                        {
                            sMboxFileName = this.srcMboxFiles[MboxCount].ToString().Substring(len + 1);
                            strCurrentFolderPath = this.srcMboxFiles[MboxCount].ToString().Substring(0, len);
                            string tmp_LoFgDir = strCurrentFolderPath;
                            // Folder text longer than 40 characters keeps only its last 40
                            // characters, led by a table string; for example, a 52-character
                            // folder drops its first 12 characters.
                            if (tmp_LoFgDir.Length > 40)  // max folder name
                            {
                                tmp_LoFgDir = tmp_LoFgDir.Remove(0, tmp_LoFgDir.Length - 40);
                                tmp_LoFgDir = StringTable.Get(7318) + tmp_LoFgDir;
                            }
                            strCurrentFolderPath = tmp_LoFgDir;
                            // The extension is cut at the last dot, so "Inbox.mbox" gives "Inbox";
                            // a name with no dot is kept whole.
                            len = sMboxFileName.LastIndexOf('.');
                            if (len != -1)
                                sMboxFileName = sMboxFileName.Substring(0, len);
                        }
                        string strDirCreate = string.Empty;
                        string TSName = string.Empty;
                        // The destination base is a folder named after the last segment of the
                        // source root, made under txtDestination; for example, the root
                        // D:\Mail\Export gives <destination>\Export. A root without a backslash
                        // writes straight into the destination, and errors while creating the
                        // folder are ignored.
                        len = this.strSourceDirectory.LastIndexOf('\\');
                        if (len != -1)
                        {
                            TSName = this.strSourceDirectory.Substring(len + 1);
                            strDirCreate = TSName;
                            try
                            {
                                strDirCreate = txtDestination.Text + '\\' + strDirCreate;
                                if (!Directory.Exists(strDirCreate))
                                    Directory.CreateDirectory(strDirCreate);
                            }
                            catch
                            {
                            }
                        }
                        else
                            strDirCreate = txtDestination.Text;

                        #region

                        // A three-character root such as C:\ is cut to 2 so that
                        // Substring(lenOfSource + 1) starts right after the backslash at index 2,
                        // and "C:\a\b\x.mbox" gives "a\b\x.mbox". For longer roots, adding 1 skips
                        // the one character that follows the root.
                        if (lenOfSource == 3)
                            lenOfSource = 2;
                        if (lenOfSource + 1 < this.srcMboxFiles[MboxCount].ToString().Length)
                        {
                            string tempFileName = this.srcMboxFiles[MboxCount].ToString().Substring(lenOfSource + 1);
                            len = this.strSourceDirectory.LastIndexOf('\\');
                            if (len != -1)
                            {
                                // Each pass peels one folder name off the front of tempFileName,
                                // appends it to strDirCreate and creates that folder if it is
                                // missing; the loop ends when only the file name is left. For
                                // a\b\x.mbox it ensures <base>\a and then <base>\a\b, mirroring
                                // the source tree. This runs only when the source root contains a
                                // backslash.
                                while (len != -1)
                                {
                                    len = tempFileName.IndexOf('\\');
                                    if (len != -1)
                                    {
                                        string str = tempFileName.Substring(0, len);
                                        if (!Directory.Exists(strDirCreate + '\\' + str))
                                        {
                                            strDirCreate = strDirCreate + '\\' + str;
                                            Directory.CreateDirectory(strDirCreate);
                                        }
                                        else
                                            strDirCreate = strDirCreate + '\\' + str;

                                        tempFileName = tempFileName.Remove(0, len + 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        string strPathOfFile = string.Empty;
                        int lenOfNotesWithPath = 0;
                        lenOfNotesWithPath = this.srcMboxFiles[MboxCount].ToString().LastIndexOf('\\');
                        if (lenOfNotesWithPath != -1)
                        {
                            strPathOfFile = this.srcMboxFiles[MboxCount].ToString().Substring(0, lenOfNotesWithPath);

                            // ListIndex numbers the files within one folder: the first file counts
                            // as 1, each further file in the same folder adds 1, and a file in a
                            // new folder restarts at 1. Files in folders a, a, b get 1, 2, 1. A
                            // path without a backslash uses the loop index instead.
                            if (strPathOfFile == strPreviousRoot || strPreviousRoot.Length == 0)
                                ListIndex++;
                            else
                                ListIndex = 1;
                            strPreviousRoot = strPathOfFile;
                        }
                        else
                            ListIndex = MboxCount;

                        // Hands the file over with its per-folder number, the destination folder
                        // just built and the entry of srcFoldersList at the same index, so the two
                        // lists are matched by position.
                        ReadFolderStructure(ListIndex, 3, null, strDirCreate, this.srcFoldersList[MboxCount].ToString(), "",
                            null, null, null, null, this.srcMboxFiles[MboxCount].ToString());

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The flag stays set for the rest of the run and triggers the extra error
                        // message after the summary.
                        blnMigrationError = true;
                        WriteToLogFile(this.srcMboxFiles[MboxCount].ToString() + " " + ex.Message);
                    }
                }

                #region Migration completion message
                // The summary text depends on whether the run was stopped, and in both cases it
                // ends with the destination path trimmed of spaces.
                string sStartMessage = string.Empty;
                if (blnStop == true)
                    sStartMessage = StringTable.Get(26035);
                else
                    sStartMessage = StringTable.Get(26074);
                sStartMessage += StringTable.Get(26143) + txtDestination.Text.Trim();

                // The summary log writes are best effort; a failure here does not stop the message
                // boxes from showing.
                try
                {
                    string sLogPath = StringTable.Get(26210) + txtDestination.Text.Trim();
                    WriteToLogFile(sLogPath);
                    if (blnStop == true)
                        WriteToLogFile(StringTable.Get(26249));
                    else
                        WriteToLogFile(StringTable.Get(26304));
                }
                catch
                {
                }
                #endregion

                // Captured untrimmed, unlike the path in the messages, so Directory.Exists below
                // tests the text exactly as it was typed.
                string strDestinationFolder;
                strDestinationFolder = txtDestination.Text;

                // The cursor is restored before the modal message box blocks this method.
                RestoreDefaultCursor();
                MainWindow.TopMostMessageBox.Show(sStartMessage, strMessageBoxCaption);

                if (blnMigrationError == true)
                {
                    sStartMessage = StringTable.Get(26389);
                    MainWindow.TopMostMessageBox.Show(sStartMessage, strMessageBoxCaption);
                }

                // The log file and the destination folder are each opened with the program named
                // in the string table, and only if they exist. Each path is wrapped in quotes so
                // that spaces keep it as one argument.
                string strFilePath = strLogFilePath + StringTable.Get(5107);
                if (File.Exists(strFilePath))
                {
                    System.Diagnostics.Process.Start(StringTable.Get(26635), "\"" + strFilePath + "\"");
                }

                if (Directory.Exists(strDestinationFolder))
                {
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start(StringTable.Get(26635),
                    "\"" + strDestinationFolder + "\"");
                }
            }
            catch (System.Exception eSM)
            {
                MessageBox.Show(eSM.Message);
            }
        }

        /// <summary>
        /// Returns the part of PathNm before the last occurrence of the table string, or the whole
        /// path when the string does not occur; a match at index 0 gives an empty result.
        /// </summary>
        private string getRootPath(string PathNm)
        {
            string RootPth;
            int len = PathNm.LastIndexOf(StringTable.Get(4482));
            if (len != -1)
                RootPth = PathNm.Substring(0, len);
            else
                RootPth = PathNm;
            return RootPth;
        }
        /// <summary>
        /// While the worker thread is alive, closing is refused. The thread is suspended while the
        /// warning shows, blnStop is set so Start leaves its loop before the next file, then the
        /// thread is resumed and the close is cancelled, so the user must close again once the work
        /// ends. Errors in this check are swallowed and fall through to the exit question.
        /// </summary>
        private void MainWindow_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                String strMsg;
                MessageBoxButtons buttons;
                DialogResult result;

                try
                {
                    if (workThread != null)
                    {
                        if (workThread.IsAlive != false)
                        {
                            if (workThread != null)
                                workThread.Suspend();

                            blnStop = true;
                            strMsg = StringTable.Get(40363);

                            buttons = MessageBoxButtons.OK;
                            MessageBox.Show(strMsg, strMessageBoxCaption, buttons, MessageBoxIcon.Warning);

                            if (workThread != null)
                                workThread.Resume();
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                catch
                {
                }
                strMsg = StringTable.Get(40539);

                buttons = MessageBoxButtons.YesNo;
                result = MessageBox.Show(strMsg, strMessageBoxCaption, buttons, MessageBoxIcon.Question);

                // On Yes, the temporary folder and everything under it is deleted, with any
                // failure ignored, and the process is killed outright rather than letting the form
                // finish closing. On No, the close is cancelled.
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(strTempPath, true);
                    }
                    catch
                    {
                    }
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch
            {
            }
        }

        private void frmReportMissingFiles_Closing(object sender, System.EventArgs e)
        {
        }

        private void frmReportMissingFiles_Load(object sender, System.EventArgs e)
        {
        }

        private void frmReportMissingFiles_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing unless the save-beside-source box is visible. When it is checked, the
        /// destination becomes the parent of the source root (D:\Mail\Inbox gives D:\Mail) and
        /// browsing is disabled; a root without a backslash is used as it is. When unchecked, a
        /// folder name on the desktop is built from the file prefix and the current time in the
        /// table format, and browsing is enabled.
        /// </summary>
        private void optSourceOption_Click(object sender, System.EventArgs e)
        {
            string strNewPath;
            int L;
            if (chkSaveBesideSource.Visible == true)
            {
                if (chkSaveBesideSource.Checked == true)
                {
                    L = strSourceDirectory.LastIndexOf('\\');
                    if (L != -1)
                    {
                        txtDestination.Text = strSourceDirectory.Substring(0, L);
                    }
                    else
                        txtDestination.Text = strSourceDirectory;
                    strTargetFolderTitle = StringTable.Get(6794);
                    btnBrowseDestination.Enabled = false;

                }
                else
                {
                    DateTime time = DateTime.Now;
                    String strCurrTime = time.ToString(StringTable.Get(5136));
                    String DesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    DesktopPath = DesktopPath + StringTable.Get(4482) + sStrFilePrefix + StringTable.Get(6791) + strCurrTime;
                    txtDestination.Text = DesktopPath;

                    strTargetFolderTitle = StringTable.Get(6794);
                    btnBrowseDestination.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Runs the program at the table path only if that file exists, passing it the PDF path,
        /// and blocks the UI thread until the program exits. Only after that is the document
        /// checked and its path logged.
        /// </summary>
        private void LaunchPDF(object sender, EventArgs e)
        {
            if (File.Exists(StringTable.Get(40580)))
            {
                System.Diagnostics.Process proc3 = System.Diagnostics.Process.Start(StringTable.Get(40580), strPdfDocumentPath);
                proc3.WaitForExit();
                DocIntegrityCheck();
                ReWriteLogFile();
            }
        }

        /// <summary>
        /// Starts whatever the table string names when the form loads, without waiting for it.
        /// </summary>
        private void AppleMigrator_Load(object sender, EventArgs e)
        {
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(
            new System.Diagnostics.ProcessStartInfo(StringTable.Get(7227)));
        }
        /// <summary>
        /// Any result other than Cancel counts as a selection and sets bSelectFiles. The source
        /// text box gets the folder of the first file only, cut at the last directory separator and
        /// passed through ToWindowsPath. On an error, the wait label is hidden and nothing else
        /// changes.
        /// </summary>
        private void btnSourcePath_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult result = dlgOpenFiles.ShowDialog();
                string[] files;
                int nFilesCnt;
                if (result != DialogResult.Cancel)
                {
                    bSelectFiles = true;
                    files = dlgOpenFiles.FileNames;
                    nFilesCnt = files.Length;
                    if (nFilesCnt > 0)
                    {
                        int len;
                        string temp;
                        len = files[0].LastIndexOf(Path.DirectorySeparatorChar);
                        if (len != -1)
                        {
                            temp = files[0].Substring(0, len);
                            txtSourcePath.Text = ToWindowsPath(temp);
                        }
                    }
                }
            }
            catch
            {
                lbl_imgmsg_wait.Visible = false;
            }
        }
        /// <summary>
        /// The answer to the yes/no question is stored in blCreateOutputFolder, with Yes giving
        /// true.
        /// </summary>
        private void btnDestPath_Click(object sender, System.EventArgs e)
        {
            String sCapErrorDirectory = StringTable.Get(4494);

            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(sCapErrorDirectory, strMessageBoxCaption, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
                blCreateOutputFolder = true;
            else
                blCreateOutputFolder = false;

        }
         
        /// <summary>
        /// Updates the count label, then adds a node whose key and text are both strSource and
        /// stores it in myNode. An empty tree gets the node as its first root, which is selected
        /// and focused, and treeNodes is not touched in that case, so it may be null. Otherwise the
        /// node goes under treeNodes; under a level-1 parent when several mailboxes are loaded,
        /// image 25 replaces the passed images for both states.
        /// </summary>
        public void Add1(TreeNode treeNodes, string strSource, int iImage, int yImage)
        {
            lblCount.Text = strSource + StringTable.Get(40605);
            if (treeViewFolders.Nodes.Count == 0)
            {
                myNode = treeViewFolders.Nodes.Add(strSource, strSource, iImage, yImage);
                treeViewFolders.SelectedNode = treeViewFolders.Nodes[0]; bool blnretVal = treeViewFolders.Focus();
            }
            else
            {
                if ((treeNodes.Level == 1) && (blMultipleMailboxes == true))
                    myNode = treeNodes.Nodes.Add(strSource, strSource, 25, 25);
                else
                    myNode = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
            }
        }
        /// <summary>
        /// Paths containing any of eight table strings are rejected at once. Otherwise the file may
        /// be unpacked first, then up to 5000 opening bytes are read as UTF-8, and the file is
        /// accepted when they contain the table marker, compared ignoring case. A read error leaves
        /// the result false. The compression flags are fields reset on each call, so they describe
        /// only the last file checked.
        /// </summary>
        private bool isNotesFile(string filePath)
        {
            if (filePath.LastIndexOf(StringTable.Get(40650)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40663)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40682)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40691)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40710)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40741)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40756)) != -1 ||
                filePath.LastIndexOf(StringTable.Get(40783)) != -1)
            {
                return false;
            }
            string Msgfilename = filePath;
            // Msgfilename starts as the original path and changes only after a successful unpack;
            // any error in this block is swallowed and the original file is read below.
            try
            {
                blZstdFile = false;
                blGzipFile = false;

                if (blCheckCompression == true)
                {
                    byte[] memarray = null;
                    FileStream fs;
                    BinaryReader r;

                    fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    r = new BinaryReader(fs);
                    long flen = new FileInfo(filePath).Length;
                    // The format is judged from the first three bytes: 1F 8B 08 marks gzip and 28
                    // B5 2F marks Zstandard. Files shorter than 5 bytes are never treated as
                    // compressed.
                    if (flen >= 5)
                    {
                        memarray = r.ReadBytes(10);
                        // Determine the actual compression, based on the header signature:
                        if (memarray[0] == 0x1F && memarray[1] == 0x8B && memarray[2] == 0x08)
                            blGzipFile = true; // GZIP          
                        else if (memarray[0] == 0x28 && memarray[1] == 0xB5 && memarray[2] == 0x2F)
                            blZstdFile = true; // Zstd
                    }
                    fs.Close();
                    // Both formats unpack to the same temp file, which is deleted first so that
                    // output from an earlier file cannot be read by mistake. If gzip unpacking
                    // fails, the original path is read instead.
                    if (blGzipFile == true)
                    {
                        string sMigFolder = strTempPath;
                        sMigFolder = sMigFolder + StringTable.Get(37932);
                        if (File.Exists(sMigFolder))
                            File.Delete(sMigFolder);
                        if (chilkatGzip.UncompressFile(filePath, sMigFolder) == true)
                            Msgfilename = sMigFolder;
                    }
                    else if (blZstdFile == true)
                    {
                        //Zstd
                        string sMigFolder = strTempPath;
                        sMigFolder = sMigFolder + StringTable.Get(37932);
                        if (File.Exists(sMigFolder))
                            File.Delete(sMigFolder);
                        //Use System.IO.File.ReadAllBytes method to read all bytes at once
                        byte[] memArr = System.IO.File.ReadAllBytes(filePath);
                        // The whole compressed file and all of its unpacked bytes are held in
                        // memory before being written out, so memory use grows with file size.
                        var dataToDecompress = new MemoryStream(memArr);
                        //Decompress Zstd
                        using (var resultStream = new Zstandard.Net.ZstandardStream(dataToDecompress, System.IO.Compression.CompressionMode.Decompress))
                        using (var uncompressedData = new MemoryStream())
                        {
                            resultStream.CopyTo(uncompressedData);
                            byte[] decompressedData = uncompressedData.ToArray();

                            //store to file
                            System.IO.File.WriteAllBytes(sMigFolder, decompressedData);
                        }

                        Msgfilename = sMigFolder;
                    }
                }
            }
            catch
            {
            }

            bool IsNotesFile = false;
            try
            {
                byte[] bytes = null;
                FileStream stream;
                BinaryReader reader;
                string strTempHead;

                stream = new FileStream(Msgfilename, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(stream);
                long length = new FileInfo(Msgfilename).Length;

                // Files over 5000 bytes have only their first 5000 bytes read, and smaller files
                // are read whole. Either way, the marker alone decides the result.
                if (length > 5000)
                {
                    bytes = reader.ReadBytes(5000);
                    strTempHead = Encoding.UTF8.GetString(bytes);
                    if (strTempHead.IndexOf(StringTable.Get(40810), 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        if (strTempHead.IndexOf(StringTable.Get(40821), 0, StringComparison.OrdinalIgnoreCase) != -1 &&
                            blZstdFile == true)
                            IsNotesFile = true;
                        else
                            IsNotesFile = true;
                    }
                    else
                    {
                        IsNotesFile = false;
                    }
                }
                else
                {
                    bytes = reader.ReadBytes((int)length);
                    strTempHead = Encoding.UTF8.GetString(bytes);
                    if (strTempHead.IndexOf(StringTable.Get(40810), 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        if (strTempHead.IndexOf(StringTable.Get(40821), 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            IsNotesFile = true;
                        }
                        else
                            IsNotesFile = true;
                    }
                    else
                        IsNotesFile = false;
                }
                stream.Close();
            }
            catch
            {
            }
            return IsNotesFile;
        }
         
        /// <summary>
        /// Leading part of the desktop folder name built in optSourceOption_Click.
        /// </summary>
        private string sStrFilePrefix = "MaildirMigrator";
        private string strTargetFolderTitle = string.Empty;
        private string strPdfDocumentPath = string.Empty;
        private bool blCreateOutputFolder;
        /// <summary>
        /// The node most recently created by Add1.
        /// </summary>
        private TreeNode myNode;
        /// <summary>
        /// Turns on the header check and unpacking in isNotesFile.
        /// </summary>
        private bool blCheckCompression;
        private bool blZstdFile;
        private bool blGzipFile;
        /// <summary>
        /// Creates the gzip object on first read and keeps it in gzip for later calls; setting the
        /// property replaces the stored instance.
        /// </summary>
        private Chilkat.Gzip chilkatGzip { get { if (gzip == null) gzip = new Chilkat.Gzip(); return gzip; } set { gzip = value; } }

        // the document the PDF viewer had open is still a whole PDF
        private bool DocIntegrityCheck()
        {
            // Reads only the first five bytes. The result is true when all five arrive and spell
            // %PDF-, and false for a shorter file or when opening or reading throws.
            try
            {
                byte[] head = new byte[5];
                using (FileStream fs = new FileStream(strPdfDocumentPath, FileMode.Open, FileAccess.Read))
                    return fs.Read(head, 0, 5) == 5 && Encoding.ASCII.GetString(head) == "%PDF-";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the PDF path to the log through WriteToLogFile.
        /// </summary>
        private void ReWriteLogFile()
        {
            WriteToLogFile(strPdfDocumentPath);
        }
    }
}
