using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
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
                        if (c3626c55499dbbf5fa8b00cedd6930bb6 == true)
                            break;
                        try
                        {
                            if (c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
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
                        if (len != -1)
                        {
                            sMboxFileName = this.srcMboxFiles[MboxCount].ToString().Substring(len + 1);
                            c79c041fab765ffa2a00e787c95cb5f75 = this.srcMboxFiles[MboxCount].ToString().Substring(0, len);
                            string tmp_LoFgDir = c79c041fab765ffa2a00e787c95cb5f75;
                            if (tmp_LoFgDir.Length > 40)  // max folder name
                            {
                                tmp_LoFgDir = tmp_LoFgDir.Remove(0, tmp_LoFgDir.Length - 40);
                                tmp_LoFgDir = StringTable.Get(7318) + tmp_LoFgDir;
                            }
                            c79c041fab765ffa2a00e787c95cb5f75 = tmp_LoFgDir;
                            len = sMboxFileName.ToString().LastIndexOf('.');
                            if (len != -1)
                                sMboxFileName = sMboxFileName.ToString().Substring(0, len);
                        }
                        string strDirCreate = string.Empty;
                        string TSName = string.Empty;
                        len = this.strSourceDirectory.ToString().LastIndexOf('\\');
                        if (len != -1)
                        {
                            TSName = this.strSourceDirectory.ToString().Substring(len + 1);
                            strDirCreate = TSName;
                            try
                            {
                                strDirCreate = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + strDirCreate;
                                if (!Directory.Exists(strDirCreate))
                                    Directory.CreateDirectory(strDirCreate);
                            }
                            catch
                            {
                            }
                        }
                        else
                            strDirCreate = c16ccfe113d1ea506972cc18b3b78ae67.Text;

                        #region

                        if (lenOfSource == 3)
                            lenOfSource = 2;
                        if (lenOfSource + 1 < this.srcMboxFiles[MboxCount].ToString().Length)
                        {
                            string tempFileName = this.srcMboxFiles[MboxCount].ToString().Substring(lenOfSource + 1);
                            len = this.strSourceDirectory.ToString().LastIndexOf('\\');
                            if (len != -1)
                            {
                                while (len != -1)
                                {
                                    len = tempFileName.IndexOf('\\');
                                    if (len != -1)
                                    {
                                        string str = tempFileName.Substring(0, len);
                                        if (!Directory.Exists(strDirCreate + '\\' + str))
                                        {
                                            strDirCreate = strDirCreate + '\\' + str;
                                            DirectoryInfo di = Directory.CreateDirectory(strDirCreate);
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

                            if (strPathOfFile == strPreviousRoot || strPreviousRoot.Length == 0)
                                ListIndex++;
                            else
                                ListIndex = 1;
                            strPreviousRoot = strPathOfFile;
                        }
                        else
                            ListIndex = MboxCount;

                        ReadFolderStructure(ListIndex, 3, null, strDirCreate, this.srcFoldersList[MboxCount].ToString(), "",
                            null, null, null, null, this.srcMboxFiles[MboxCount].ToString());

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        WriteToLogFile(this.srcMboxFiles[MboxCount].ToString() + " " + ex.Message);
                    }
                }

                #region Migration completion message
                string sStartMessage = string.Empty;
                if (c3626c55499dbbf5fa8b00cedd6930bb6 == true)
                    sStartMessage = StringTable.Get(26035);
                else
                    sStartMessage = StringTable.Get(26074);
                sStartMessage += StringTable.Get(26143) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();

                try
                {
                    string sLogPath = StringTable.Get(26210) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteToLogFile(sLogPath);
                    if (c3626c55499dbbf5fa8b00cedd6930bb6 == true)
                        WriteToLogFile(StringTable.Get(26249));
                    else
                        WriteToLogFile(StringTable.Get(26304));
                }
                catch
                {
                }
                #endregion

                string strDestinationFolder;
                strDestinationFolder = c16ccfe113d1ea506972cc18b3b78ae67.Text;

                RestoreDefaultCursor();
                MainWindow.TopMostMessageBox.Show(sStartMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130 == true)
                {
                    sStartMessage = StringTable.Get(26389);
                    System.Windows.Forms.DialogResult dlgres1 = MainWindow.TopMostMessageBox.Show(sStartMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                string strFilePath = c5a2cb5e50813a3583467c2903a9c817b + StringTable.Get(5107);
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
                DialogResult res = MessageBox.Show(eSM.Message);
            }
        }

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
        private void MainWindow_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                String strMsg;
                MessageBoxButtons buttons;
                DialogResult result;

                try
                {
                    if (c02a09a7aba64d5432d2a5cb86e5207c5 != null)
                    {
                        if (c02a09a7aba64d5432d2a5cb86e5207c5.IsAlive != false)
                        {
                            if (c02a09a7aba64d5432d2a5cb86e5207c5 != null)
                                c02a09a7aba64d5432d2a5cb86e5207c5.Suspend();

                            c3626c55499dbbf5fa8b00cedd6930bb6 = true;
                            strMsg = StringTable.Get(40363);

                            buttons = MessageBoxButtons.OK;
                            DialogResult mesgResult = MessageBox.Show(strMsg, c14718e18ee8eeed2427b55922313b01c, buttons, MessageBoxIcon.Warning);

                            if (c02a09a7aba64d5432d2a5cb86e5207c5 != null)
                                c02a09a7aba64d5432d2a5cb86e5207c5.Resume();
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
                result = MessageBox.Show(strMsg, c14718e18ee8eeed2427b55922313b01c, buttons, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(c8f171e6749fa21600e99245905eae7fd, true);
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

        private void optSourceOption_Click(object sender, System.EventArgs e)
        {
            string strNewPath;
            int L;
            if (c41b36f168c3f999d76e9781b0a4c457c.Visible == true)
            {
                if (c41b36f168c3f999d76e9781b0a4c457c.Checked == true)
                {
                    L = strSourceDirectory.ToString().LastIndexOf('\\');
                    if (L != -1)
                    {
                        c16ccfe113d1ea506972cc18b3b78ae67.Text = strSourceDirectory.Substring(0, L);
                    }
                    else
                        c16ccfe113d1ea506972cc18b3b78ae67.Text = strSourceDirectory;
                    c20aa813523a08a86721c08350b3c26ea = StringTable.Get(6794);
                    ce629ff7a15267b7113df8caea4e02868.Enabled = false;

                }
                else
                {
                    DateTime time = DateTime.Now;
                    String strCurrTime = time.ToString(StringTable.Get(5136));
                    String DesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    DesktopPath = DesktopPath + StringTable.Get(4482) + c00772f598114a7b6596cfdce41a0363b + StringTable.Get(6791) + strCurrTime;
                    c16ccfe113d1ea506972cc18b3b78ae67.Text = DesktopPath;

                    c20aa813523a08a86721c08350b3c26ea = StringTable.Get(6794);
                    ce629ff7a15267b7113df8caea4e02868.Enabled = true;
                }
            }
        }


        private void LaunchPDF(object sender, EventArgs e)
        {
            if (File.Exists(StringTable.Get(40580)))
            {
                System.Diagnostics.Process proc3 = System.Diagnostics.Process.Start(StringTable.Get(40580), c0fa960b43d122edc16cbe182965fdacc);
                proc3.WaitForExit();
                Boolean blog = DocIntegrityCheck();
                ReWriteLogFile();
            }
        }

        private void AppleMigrator_Load(object sender, EventArgs e)
        {
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(
            new System.Diagnostics.ProcessStartInfo(StringTable.Get(7227)));
        }
        private void btnSourcePath_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult result = c9d5920d3b53f473f6d6642ed2793e7f2.ShowDialog();
                string[] files;
                int nFilesCnt;
                if (result != DialogResult.Cancel)
                {
                    cf9d35e2ce8efac8fcb404bca92372586 = true;
                    files = c9d5920d3b53f473f6d6642ed2793e7f2.FileNames;
                    nFilesCnt = files.Length;
                    if (nFilesCnt > 0)
                    {
                        int len;
                        string temp;
                        len = files[0].ToString().LastIndexOf(Path.DirectorySeparatorChar);
                        if (len != -1)
                        {
                            temp = files[0].Substring(0, len);
                            c78c24d1506e0c7d453a4b810cedfa78a.Text = ToWindowsPath(temp);
                        }
                    }
                }
            }
            catch
            {
                cd2c75f155c35824fb35fefcf399f3d92.Visible = false;
            }
        }
        private void btnDestPath_Click(object sender, System.EventArgs e)
        {
            String sCapErrorDirectory = StringTable.Get(4494);

            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(sCapErrorDirectory, c14718e18ee8eeed2427b55922313b01c, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
                cbc79a200288a5ea21f1e332524b1a2fa = true;
            else
                cbc79a200288a5ea21f1e332524b1a2fa = false;

        }
         
        public void Add1(TreeNode treeNodes, string strSource, int iImage, int yImage)
        {
            cd0aa34ef7fd4ba048454dea31717b273.Text = strSource + StringTable.Get(40605);
            if (c6eb13a586acb54a08e50a15b021cde6b.Nodes.Count == 0)
            {
                ce0fcac4d6a3cd61cb210249dab0eff17 = c6eb13a586acb54a08e50a15b021cde6b.Nodes.Add(strSource, strSource, iImage, yImage);
                c6eb13a586acb54a08e50a15b021cde6b.SelectedNode = c6eb13a586acb54a08e50a15b021cde6b.Nodes[0]; bool blnretVal = c6eb13a586acb54a08e50a15b021cde6b.Focus();
            }
            else
            {
                if ((treeNodes.Level == 1) && (cdf9d2d34bef5390d519079c871f276a2 == true))
                    ce0fcac4d6a3cd61cb210249dab0eff17 = treeNodes.Nodes.Add(strSource, strSource, 25, 25);
                else
                    ce0fcac4d6a3cd61cb210249dab0eff17 = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
            }
        }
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
            try
            {
                cae79c76f799285d75668db8855be8a5c = false;
                cc4f74c67c3532a87fa558b6c28fd3dc4 = false;

                if (cbaf819c8b759f3c7b121298176019c36 == true)
                {
                    byte[] memarray = null;
                    FileStream fs;
                    BinaryReader r;

                    fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    r = new BinaryReader(fs);
                    long flen = new FileInfo(filePath).Length;
                    if (flen >= 5)
                    {
                        memarray = r.ReadBytes(10);
                        // Determine the actual compression, based on the header signature:
                        if (memarray[0] == 0x1F && memarray[1] == 0x8B && memarray[2] == 0x08)
                            cc4f74c67c3532a87fa558b6c28fd3dc4 = true; // GZIP          
                        else if (memarray[0] == 0x28 && memarray[1] == 0xB5 && memarray[2] == 0x2F)
                            cae79c76f799285d75668db8855be8a5c = true; // Zstd
                    }
                    fs.Close();
                    if (cc4f74c67c3532a87fa558b6c28fd3dc4 == true)
                    {
                        string sMigFolder = c8f171e6749fa21600e99245905eae7fd;
                        sMigFolder = sMigFolder + StringTable.Get(37932);
                        if (File.Exists(sMigFolder))
                            File.Delete(sMigFolder);
                        if (cfd420a79561adb2d168a6f9ce9b558ca.UncompressFile(filePath, sMigFolder) == true)
                            Msgfilename = sMigFolder;
                    }
                    else if (cae79c76f799285d75668db8855be8a5c == true)
                    {
                        //Zstd
                        string sMigFolder = c8f171e6749fa21600e99245905eae7fd;
                        sMigFolder = sMigFolder + StringTable.Get(37932);
                        if (File.Exists(sMigFolder))
                            File.Delete(sMigFolder);
                        //Use System.IO.File.ReadAllBytes method to read all bytes at once
                        byte[] memArr = System.IO.File.ReadAllBytes(filePath);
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

                if (length > 5000)
                {
                    bytes = reader.ReadBytes(5000);
                    strTempHead = Encoding.UTF8.GetString(bytes);
                    if (strTempHead.IndexOf(StringTable.Get(40810), 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        if (strTempHead.IndexOf(StringTable.Get(40821), 0, StringComparison.OrdinalIgnoreCase) != -1 &&
                            cae79c76f799285d75668db8855be8a5c == true)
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
         
        private string c00772f598114a7b6596cfdce41a0363b = "MaildirMigrator";
        private string c20aa813523a08a86721c08350b3c26ea = string.Empty;
        private string c0fa960b43d122edc16cbe182965fdacc = string.Empty;
        private bool cbc79a200288a5ea21f1e332524b1a2fa;
        private TreeNode ce0fcac4d6a3cd61cb210249dab0eff17;
        private bool cbaf819c8b759f3c7b121298176019c36;
        private bool cae79c76f799285d75668db8855be8a5c;
        private bool cc4f74c67c3532a87fa558b6c28fd3dc4;
        private Chilkat.Gzip cfd420a79561adb2d168a6f9ce9b558ca { get { if (gzip == null) gzip = new Chilkat.Gzip(); return gzip; } set { gzip = value; } }

        // the document the PDF viewer had open is still a whole PDF
        private bool DocIntegrityCheck()
        {
            try
            {
                byte[] head = new byte[5];
                using (FileStream fs = new FileStream(c0fa960b43d122edc16cbe182965fdacc, FileMode.Open, FileAccess.Read))
                    return fs.Read(head, 0, 5) == 5 && Encoding.ASCII.GetString(head) == "%PDF-";
            }
            catch
            {
                return false;
            }
        }

        private void ReWriteLogFile()
        {
            WriteToLogFile(c0fa960b43d122edc16cbe182965fdacc);
        }
    }
}
