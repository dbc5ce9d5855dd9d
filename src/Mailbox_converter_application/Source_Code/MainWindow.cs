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
            try
            {
                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                int iMails = 0;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (c3626c55499dbbf5fa8b00cedd6930bb6) break;

                        try
                        {
                            if (c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {

                                int idex = srcMboxFiles[i].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);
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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strTemp.Length > 40)
                            {
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strTemp;
                            }
                            c79c041fab765ffa2a00e787c95cb5f75 = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.ToString().LastIndexOf('.');
                            if (index != -1)
                               strMailboxName = strMailboxName.ToString().Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        index = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.ToString().Substring(index + 1); 
                            strMailAddress = strPath;

                            try
                            {
                                strMailAddress = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + strMailAddress;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(strMailAddress);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }


                    

                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            index = strSourceDirectory.ToString().LastIndexOf('\\');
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
                                            DirectoryInfo di = Directory.CreateDirectory(strMailAddress);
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

                        ReadFolderStructure(iMails, 2, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { c902e321dc0f9b4dd4dcb2008e63bf130 = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }

                }

                string strMessage = "";
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);

                strMessage  +=   A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();

                try
                {
                    String logLine =  A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26210) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteLog(logLine);
                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch { }

                string metaDataFilesPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;

                DeleteLogFile();


                DialogResult res = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26389);

                    DialogResult res2 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                string strLogFile = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(5107);

                if (File.Exists(strLogFile))
                {                                
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), strLogFile);
                }
                if (Directory.Exists(metaDataFilesPath))
                {               
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), metaDataFilesPath);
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
            try
            {
            #region fill mailboxes

                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                int iMails = 0;
                string strBaseOutput = c16ccfe113d1ea506972cc18b3b78ae67.Text;


                if (!File.Exists(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39409)))
                {
                    StreamWriter creator = new StreamWriter(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39409));
                    creator.Write(A.c9ccadce469568d7ba2e8b71a2ab7b3e4.Archive);
                    creator.Flush();
                    creator.Close();
                    RGE.WriteOPIM(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39409), OPIMType.Text);
                }

                strBaseOutput += A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39434);

                if (!Directory.Exists(strBaseOutput))
                {
                    DirectoryInfo di = Directory.CreateDirectory(strBaseOutput);
                    RGE.WriteOPIM(strBaseOutput, OPIMType.Directory);
                }

                if (!File.Exists(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482) + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39453)))
                {
                    
                    FileStream fsOut = new FileStream(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39474), FileMode.Create, FileAccess.Write);
                    fsOut.Write(A.c9ccadce469568d7ba2e8b71a2ab7b3e4.Info, 0, A.c9ccadce469568d7ba2e8b71a2ab7b3e4.Info.Length);
                    fsOut.Close();
                    RGE.WriteOPIM(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39474), OPIMType.Info);
                }


                if (!File.Exists(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482) + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(2530)))
                {
                    
                    FileStream fsOut = new FileStream(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39497), FileMode.Create, FileAccess.Write);
                    fsOut.Write(A.c9ccadce469568d7ba2e8b71a2ab7b3e4.PkgInfo, 0, A.c9ccadce469568d7ba2e8b71a2ab7b3e4.PkgInfo.Length);
                    fsOut.Close();
                    RGE.WriteOPIM(strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39497), OPIMType.PkgInfo);
                }



                strBaseOutput = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                strBaseOutput += A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39514);
                
                if (!Directory.Exists(strBaseOutput))
                {
                    DirectoryInfo di = Directory.CreateDirectory(strBaseOutput);
                    RGE.WriteOPIM(strBaseOutput, OPIMType.Directory);
                }

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {

                        if (c3626c55499dbbf5fa8b00cedd6930bb6) break;

                        try
                        {
                            if (c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {

                                int idex = srcMboxFiles[i].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);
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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strTemp.Length > 40)
                            {
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strTemp;
                            }
                            c79c041fab765ffa2a00e787c95cb5f75 = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.ToString().LastIndexOf('.');
                            if (index != -1)
                                strMailboxName = strMailboxName.ToString().Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        index = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.ToString().Substring(index + 1);
                            strMailAddress = strPath;
                            try
                            {
                                strMailAddress = strBaseOutput + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482) + strMailAddress ;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(strMailAddress);
                                    RGE.WriteOPIM(strMailAddress, OPIMType.Directory);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = strBaseOutput;
                        }




                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            index = strSourceDirectory.ToString().LastIndexOf('\\');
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

                        ReadFolderStructure(iMails, 22, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { c902e321dc0f9b4dd4dcb2008e63bf130 = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }
                }


            #endregion

                bool zip = false;
                String zipFileName = c16ccfe113d1ea506972cc18b3b78ae67.Text + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39525);                

            #region zip

            
                try
                {
                    CheckCanceledByUser(-1);
                    Chilkat.Zip zipComponent = new Chilkat.Zip();
                    bool res = zipComponent.UnlockComponent(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(23255));
                    if (res != false)
                    {
                        res = zipComponent.NewZip(zipFileName);
                        if (res != false)
                        {
                            bool recurse = true;
                            String folderToZip =  c16ccfe113d1ea506972cc18b3b78ae67.Text + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39534);
                            res = zipComponent.AppendFiles(folderToZip, recurse);
                            if (res != false)
                            {                            
                                zip = true;
                            }
                        }
                        zip = zipComponent.WriteZipAndClose() && zip;
                        if (zip)
                        {
                            CheckCanceledByUser(-2);
                            try
                            {
                                System.IO.Directory.Delete(c16ccfe113d1ea506972cc18b3b78ae67.Text, true);
                            }
                            catch { }                         
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(39539));
                }
            #endregion


                string strMessage = "";
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);

                strMessage  +=   A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143) + (zip ? zipFileName : c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim());


                string outputPath = string.Empty;
                if (zip)
                {
                    int lastIndex = c16ccfe113d1ea506972cc18b3b78ae67.Text.LastIndexOf('\\');
                    if (lastIndex != -1)
                    {
                        outputPath = c16ccfe113d1ea506972cc18b3b78ae67.Text.Substring(0);
                        outputPath = outputPath.Remove(lastIndex + 1);
                    }
                }
                else
                {
                    outputPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                }

                try
                {
                    String logLine = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26210) + outputPath;
                    WriteLog(logLine);
                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch { }

                DeleteLogFile();

                DialogResult res2 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26389);

                    DialogResult res22 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                string strLogFile = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(5107);

                if (File.Exists(strLogFile))
                {               
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), strLogFile);
                }
                if (Directory.Exists(outputPath))
                {
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), outputPath);
                }
            }
            catch (Exception ex)
            {
                DialogResult errorResult = MessageBox.Show(ex.Message);
            }

        }

        //fill mailboxes
        void FillMailboxesFormat16(  )
        {            
            try
            {
                int length = strSourceDirectory.Length;
                string strOldMailbox = string.Empty;
                int iMails = 0;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (c3626c55499dbbf5fa8b00cedd6930bb6) break;

                        try
                        {
                            if (c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {

                                int idex = srcMboxFiles[i].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), 3);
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
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[i].ToString().Substring(0, index);
                            string strTemp = c79c041fab765ffa2a00e787c95cb5f75;
                            if (strTemp.Length > 40)
                            {
                                strTemp = strTemp.Remove(0, strTemp.Length - 40);
                                strTemp = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + strTemp;
                            }
                            c79c041fab765ffa2a00e787c95cb5f75 = strTemp;

                            //remove extension .mbox
                            index = strMailboxName.ToString().LastIndexOf('.');
                            if (index != -1)
                               strMailboxName = strMailboxName.ToString().Substring(0, index);
                        }
                        string strMailAddress = string.Empty;
                        string strPath = string.Empty;
                        index = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            strPath = strSourceDirectory.ToString().Substring(index + 1);                                                 
                            strMailAddress = strPath;

                            try
                            {
                                strMailAddress = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + strMailAddress;
                                if (!Directory.Exists(strMailAddress))
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(strMailAddress);
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            strMailAddress = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }


                    

                        if (length == 3) length = 2;
                        if (length + 1 < srcMboxFiles[i].ToString().Length)
                        {
                            string temp = srcMboxFiles[i].ToString().Substring(length + 1);
                            index = strSourceDirectory.ToString().LastIndexOf('\\');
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
                                            DirectoryInfo di = Directory.CreateDirectory(strMailAddress);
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

                        ReadFolderStructure(iMails, 16, null, strMailAddress, srcFoldersList[i].ToString(), "", null, null, null, null, srcMboxFiles[i].ToString());

                    }
                    catch (Exception ex) { c902e321dc0f9b4dd4dcb2008e63bf130 = true; WriteLog(srcMboxFiles[i] + " " + ex.Message); }

                }

                string strMessage = "";
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);

                strMessage  +=   A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();

                try
                {
                    String logLine =  A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26210) + c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    WriteLog(logLine);
                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        WriteLog( A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch { }

                string metaDataPath = c16ccfe113d1ea506972cc18b3b78ae67.Text;

                DeleteLogFile();


                DialogResult res = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);

                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    strMessage = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26389);

                    DialogResult res2 = TopMostMessageBox.Show(strMessage, c14718e18ee8eeed2427b55922313b01c);
                }

                string strLogFile = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(5107);

                if (File.Exists(strLogFile))
                {                                
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), strLogFile);
                }
                if (Directory.Exists(metaDataPath))
                {               
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), metaDataPath);
                }
            }
            catch (Exception ex)
            {
                DialogResult errorResult = MessageBox.Show(ex.Message);
            }

        }

        private void CheckCanceledByUser(int state) { UpdateHandler(state); }
    }
}
