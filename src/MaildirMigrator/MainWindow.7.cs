using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using MailBee.Mime;
using MailBee.SmtpMail;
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

        private void MigratePSTFilesToOutlook()
        {
            try
            {
                int colrt = strSourceDirectory.Length;
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (c3626c55499dbbf5fa8b00cedd6930bb6)
                            break;

                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((c981da3b75afa6d51f177665c2c37d5a0.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString()
                                    .IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);

                                if (colrt1 != -1)
                                {
                                    var mozillamailfolderpath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strPath_New;
                            }

                            c79c041fab765ffa2a00e787c95cb5f75 = strPath_New;

                            colrt1 = filenoname.ToString().LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.ToString().Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.ToString().Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            try
                            {
                                outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    var di = Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }

                        if (colrt == 3)
                            colrt = 2;

                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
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
                                        var di = Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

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

                        ReadFolderStructure
                        (colrt2, 6, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                string strMessage;
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);
                strMessage += string.Concat(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143),
                    c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim());
                try
                {
                    var strLogFilePath = "Logs\\" + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch
                {
                }

                var strOutputPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                ClearAll();

                var dr = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";

                    var dr1 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                var strFilePath = c5a2cb5e50813a3583467c2903a9c817b + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath))
                {
                    var di = Process.Start("explorer.exe", strOutputPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MigratePSTFilesToOffice365_and_GoogleWorkspace()
        {
            try
            {
                try
                {
                    c5542e44cf6e9316c3354bdd2fdf16616 = new UseOffice();
                    c5542e44cf6e9316c3354bdd2fdf16616.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch
                {
                }

                try
                {
                    var resAr = c5542e44cf6e9316c3354bdd2fdf16616.InitWord();
                    if (resAr == 4)
                    {
                        var strWarning = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(40006);

                        var drWarning = TopMostMessageBox.Show(strWarning, c14718e18ee8eeed2427b55922313b01c);
                        ClearAll();
                        return;
                    }
                }
                catch
                {
                }

                var colrt = strSourceDirectory.Length;
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (c3626c55499dbbf5fa8b00cedd6930bb6)
                            break;

                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((c981da3b75afa6d51f177665c2c37d5a0.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString()
                                    .IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);

                                if (colrt1 != -1)
                                {
                                    var mozillamailfolderpath = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);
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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //'If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strPath_New;
                            }

                            c79c041fab765ffa2a00e787c95cb5f75 = strPath_New;

                            colrt1 = filenoname.ToString().LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.ToString().Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //'check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.ToString().Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            try
                            {
                                outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    var di = Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }

                        if (colrt == 3)
                            colrt = 2;

                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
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
                                        var di = Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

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

                        ReadFolderStructure
                        (colrt2, 7, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                try
                {
                    c5542e44cf6e9316c3354bdd2fdf16616.CloseWord();
                }
                catch
                {
                }

                string strMessage;
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);
                strMessage += string.Concat(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143),
                    c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim());
                try
                {
                    var strLogFilePath = "Logs\\" + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch
                {
                }

                var strOutputPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                ClearAll();

                var dr = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";
                    var dr1 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                var strFilePath = c5a2cb5e50813a3583467c2903a9c817b + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath))
                {
                    var di = Process.Start("explorer.exe", strOutputPath);
                }
            }
            catch (Exception ex)
            {
                var dr = MessageBox.Show(ex.Message);
            }
        }

        private void MigratePSTFilesToO365andGoogle()
        {
            try
            {
                try
                {
                    c5542e44cf6e9316c3354bdd2fdf16616 = new UseOffice();
                    c5542e44cf6e9316c3354bdd2fdf16616.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch
                {
                }

                try
                {
                    var resAr = c5542e44cf6e9316c3354bdd2fdf16616.InitWord();
                    if (resAr == 4)
                    {
                        var strWarning = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(40006);

                        var drWarning = TopMostMessageBox.Show(strWarning, c14718e18ee8eeed2427b55922313b01c);
                        ClearAll();
                        return;
                    }
                }
                catch
                {
                }

                var colrt = strSourceDirectory.Length;
                string strLastFolderPath = string.Empty;
                int colrt1 = 0, colrt2 = 0;

                //Iterating through all the available files
                for (var srcCounter = 0; srcCounter < srcMboxFiles.Count; srcCounter++)
                {
                    try
                    {
                        //Verifying if the folder is a subfolder or not
                        if (c3626c55499dbbf5fa8b00cedd6930bb6)
                            break;

                        try
                        {
                            //Check if it is mozilla thunderbird or maildir
                            //If condition for checking the file type in case of thunderbird
                            if ((c981da3b75afa6d51f177665c2c37d5a0.Length == 0))
                            {
                                //In this case Directory exists in file name, so we need to remove directory info from source directory
                                colrt1 = srcMboxFiles[srcCounter].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);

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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[srcCounter].ToString().Substring(0, colrt1);

                            //'If we try to open the outlook pst in explorer because file path is length not, it calls exception so for that we are using below code which uses only numbers.
                            var strPath_New = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strPath_New.Length > 40)
                            {
                                strPath_New = strPath_New.Remove(0, strPath_New.Length - 40);
                                strPath_New = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strPath_New;
                            }

                            c79c041fab765ffa2a00e787c95cb5f75 = strPath_New;

                            colrt1 = filenoname.ToString().LastIndexOf('.');
                            if (colrt1 != -1)
                                filenoname = filenoname.ToString().Substring(0, colrt1);
                        }

                        var outDirectory = string.Empty;
                        var subFolderName = string.Empty;

                        //'check the last \ is available in source directory or not

                        colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (colrt1 != -1)
                        {
                            subFolderName = strSourceDirectory.ToString().Substring(colrt1 + 1);
                            outDirectory = subFolderName;
                            try
                            {
                                outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + outDirectory;

                                if (!Directory.Exists(outDirectory))
                                    // Try to create the directory.
                                {
                                    var di = Directory.CreateDirectory(outDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            outDirectory = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }

                        if (colrt == 3)
                            colrt = 2;

                        if (colrt + 1 < srcMboxFiles[srcCounter].ToString().Length)
                        {
                            //This directory is being read from the filepath
                            var subfolderpath = srcMboxFiles[srcCounter].ToString().Substring(colrt + 1);

                            colrt1 = strSourceDirectory.ToString().LastIndexOf('\\');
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
                                        var di = Directory.CreateDirectory(outDirectory);
                                    }
                                    else
                                    {
                                        outDirectory = outDirectory + '\\' + filename2;
                                    }

                                    subfolderpath = subfolderpath.Remove(0, colrt1 + 1);
                                } while (colrt1 != -1);
                        }

                        var strtmpFile = string.Empty;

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

                        ReadFolderStructure
                        (colrt2, 8, null, outDirectory, srcFoldersList[srcCounter].ToString(),
                            "", null, null, null, null,
                            srcMboxFiles[srcCounter].ToString());
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        WriteLogFile(srcMboxFiles[srcCounter] + " " + ex.Message);
                    }
                }

                try
                {
                    c5542e44cf6e9316c3354bdd2fdf16616.CloseWord();
                }
                catch
                {
                }

                string strMessage;
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);
                strMessage += string.Concat(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143),
                    c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim());
                try
                {
                    var strLogFilePath = "Logs\\" + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteLogFile(strLogFilePath);

                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLogFile(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch
                {
                }

                var strOutputPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                ClearAll();

                var dr = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage =
                        "Would you like to open the log folder for detailed information?";
                    var dr1 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                var strFilePath = c5a2cb5e50813a3583467c2903a9c817b + @"\Logs\MaildirTransfer.mmi";

                //Read log file
                if (File.Exists(strFilePath))
                    Process.Start("explorer.exe", strFilePath);

                //This condition is used to open the output directory where pst is generated after migration completed
                if (Directory.Exists(strOutputPath)) Process.Start("explorer.exe", strOutputPath);
            }
            catch (Exception ex)
            {
                var de = MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
