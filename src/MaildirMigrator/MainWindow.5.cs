using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        public void CheckPstSize(ref FolderInfo folderInfo_Write, string strTreePath, string strCurrentFolder)
        {
            try
            {
                long length = new FileInfo(cf09df52dc54df7ccc020cc6aed911552).Length;
                long num = 2147483648L;
                if (ca5a12032e57827420d5fc811bc876217 == 0)
                {
                    num = 2147483648L;
                }
                else if (ca5a12032e57827420d5fc811bc876217 == 1)
                {
                    num = 5368709120L;
                }
                else if (ca5a12032e57827420d5fc811bc876217 == 2)
                {
                    num = 10737418240L;
                }
                if (length > num)
                {
                    c00db9f589f71378392f841b098703cb3 = true;
                    c17e04518557d4543aa496ce1f626756b++;
                    ca882df8359bb22525323027c1453d3ed.Dispose();
                    string text = c64ac61bbae440a60d1f54939c2f8a37b;
                    text = text.Remove(text.Length - 4, 4);
                    text = text + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(6791) + c17e04518557d4543aa496ce1f626756b.ToString() + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(16393);
                    cf09df52dc54df7ccc020cc6aed911552 = text;
                    ca882df8359bb22525323027c1453d3ed = PersonalStorage.Create(text, FileFormatVersion.Unicode);
                    string displayName = cdf13b692b75c7c1868e1a3d6681beeee + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(6791) + c17e04518557d4543aa496ce1f626756b.ToString();
                    ca882df8359bb22525323027c1453d3ed.Store.ChangeDisplayName(displayName);
                    folderInfo_Write = ca882df8359bb22525323027c1453d3ed.RootFolder;
                    try
                    {
                        string text2 = strCurrentFolder.Substring(0, strCurrentFolder.Length - 1);
                        int num2 = 1;
                        while (num2 != -1)
                        {
                            num2 = text2.IndexOf('\\');
                            if (num2 != -1)
                            {
                                string text3 = text2.Substring(0, num2);
                                FolderInfo subFolder = folderInfo_Write.GetSubFolder(text3);
                                if (subFolder == null)
                                {
                                    folderInfo_Write = folderInfo_Write.AddSubFolder(text3);
                                }
                                else
                                {
                                    folderInfo_Write = subFolder;
                                }
                                text2 = text2.Remove(0, num2 + 1);
                                continue;
                            }
                            FolderInfo subFolder2 = folderInfo_Write.GetSubFolder(text2);
                            if (subFolder2 == null)
                            {
                                FolderInfo folderInfo = folderInfo_Write.AddSubFolder(text2);
                                folderInfo_Write = folderInfo;
                            }
                            else
                            {
                                folderInfo_Write = subFolder2;
                            }
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        cd41294938f8872b1d3779128cd0c41f9(strTreePath + " " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                cd41294938f8872b1d3779128cd0c41f9(strTreePath + " " + ex.Message);
            }
        }

        private void ConvertMboxFilesToPst()
        {
            try
            {
                bool flag = false;
                string text2 = string.Empty;
                int num = -1;
                string text3 = string.Empty;
                if (!c24e0b399b6fbcd34ca3e75769469b51d.Checked || flag)
                {
                    c64ac61bbae440a60d1f54939c2f8a37b = c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    cf09df52dc54df7ccc020cc6aed911552 = c64ac61bbae440a60d1f54939c2f8a37b;
                    cdf13b692b75c7c1868e1a3d6681beeee = c7487e84a4d8c5899e596859a8f073add.FileName;
                    c17e04518557d4543aa496ce1f626756b = 0;
                    ca882df8359bb22525323027c1453d3ed = PersonalStorage.Create(c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim(), FileFormatVersion.Unicode);
                    ca882df8359bb22525323027c1453d3ed.Store.ChangeDisplayName(c7487e84a4d8c5899e596859a8f073add.FileName);
                    num = strSourceDirectory.Length;
                }
                else
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim());
                }
                c3f138b6ce0acd041a49731463dd6bd73 = true;
                cbda27ea032e214ebc6255b9a8d315e6c = false;
                string text5 = string.Empty;
                int i = 0;
                for (int num2 = 0; num2 < srcMboxFiles.Count; num2++)
                {
                    try
                    {
                        try
                        {
                            if (cc3201db058b93ed106912e4ee2e5d79a.Checked)
                            {
                                try
                                {
                                    if (cc8f034f7e8883dbcaa708506632d55b1.Checked)
                                    {
                                        string text6 = srcMboxFiles[num2].ToString();
                                        bool flag2 = false;
                                        string text7 = c38f7f139ce7d834d4b9908d7255a28ff.Text;
                                        string[] array = text7.Split(',');
                                        for (int j = 0; j < array.Length; j++)
                                        {
                                            text7 = array[j].Trim();
                                            string text8 = text6;
                                            if (text8.Length > 0 && text7.Length > 0 && text6.IndexOf(text7, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                flag2 = true;
                                                break;
                                            }
                                        }
                                        if (flag2)
                                        {
                                            continue;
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
                        if (c3626c55499dbbf5fa8b00cedd6930bb6)
                        {
                            break;
                        }
                        cbda27ea032e214ebc6255b9a8d315e6c = false;
                        string text9 = string.Empty;
                        if (c24e0b399b6fbcd34ca3e75769469b51d.Checked && c3f138b6ce0acd041a49731463dd6bd73)
                        {
                            num = strSourceDirectory.Length;
                            bool flag3 = false;
                            int num3 = -1;
                            if (cdf9d2d34bef5390d519079c871f276a2)
                            {
                                num3 = srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);
                                int num4 = num3 == -1 ? -1 : srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), num3 + 1, StringComparison.CurrentCultureIgnoreCase);
                                if (num4 != -1)
                                {
                                    cbda27ea032e214ebc6255b9a8d315e6c = true;
                                    num = num4;
                                }
                                if (num3 != -1)
                                {
                                    num3++;
                                }
                            }
                            else
                            {
                                num3 = srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);
                                if (num3 != -1)
                                {
                                    num3++;
                                }
                                else
                                {
                                    c3f138b6ce0acd041a49731463dd6bd73 = false;
                                    c17e04518557d4543aa496ce1f626756b = 0;
                                    c64ac61bbae440a60d1f54939c2f8a37b = c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                                    cf09df52dc54df7ccc020cc6aed911552 = c64ac61bbae440a60d1f54939c2f8a37b;
                                    cdf13b692b75c7c1868e1a3d6681beeee = c7487e84a4d8c5899e596859a8f073add.FileName;
                                    ca882df8359bb22525323027c1453d3ed = PersonalStorage.Create(c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim(), FileFormatVersion.Unicode);
                                    ca882df8359bb22525323027c1453d3ed.Store.ChangeDisplayName(c7487e84a4d8c5899e596859a8f073add.FileName);
                                    num = strSourceDirectory.Length;
                                }
                            }
                            if (num3 != -1)
                            {
                                if (!flag3)
                                {
                                    int num4 = srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), num3);
                                    if (num4 != -1)
                                    {
                                        text3 = srcMboxFiles[num2].ToString().Substring(num3, num4 - num3);
                                    }
                                    else
                                    {
                                        text3 = srcMboxFiles[num2].ToString().Substring(num3, srcMboxFiles[num2].ToString().Length - num3);
                                    }
                                }
                                else
                                {
                                    num3 += 8;
                                    int num4 = srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), num3);
                                    if (num4 != -1)
                                    {
                                        num4++;
                                        int num5 = srcMboxFiles[num2].ToString().IndexOf(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482), num4);
                                        if (num5 != -1)
                                        {
                                            cbda27ea032e214ebc6255b9a8d315e6c = true;
                                            text3 = srcMboxFiles[num2].ToString().Substring(num4, num5 - num4);
                                            num = num4 + num5 - num4;
                                        }
                                        else
                                        {
                                            text3 = srcMboxFiles[num2].ToString().Substring(num4, srcMboxFiles[num2].ToString().Length - num4);
                                        }
                                    }
                                }
                            }
                            if (text2 != text3 && text3.Length > 0)
                            {
                                if (ca882df8359bb22525323027c1453d3ed != null)
                                {
                                    ca882df8359bb22525323027c1453d3ed.Dispose();
                                }
                                string text10 = c16ccfe113d1ea506972cc18b3b78ae67.Text.Substring(0, c16ccfe113d1ea506972cc18b3b78ae67.Text.Length);
                                text10 = text10 + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(4482) + text3 + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(16393);
                                c17e04518557d4543aa496ce1f626756b = 0;
                                ca882df8359bb22525323027c1453d3ed = PersonalStorage.Create(text10.Trim(), FileFormatVersion.Unicode);
                                c64ac61bbae440a60d1f54939c2f8a37b = text10.Trim();
                                cf09df52dc54df7ccc020cc6aed911552 = c64ac61bbae440a60d1f54939c2f8a37b;
                                cdf13b692b75c7c1868e1a3d6681beeee = c7487e84a4d8c5899e596859a8f073add.FileName;
                                text9 = c7487e84a4d8c5899e596859a8f073add.FileName + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(14204) + text3;
                                ca882df8359bb22525323027c1453d3ed.Store.ChangeDisplayName(text9);
                                text2 = text3;
                            }
                        }
                        cc50d1b221c3fc8b3fbbeeeb0b46cf438 = srcMboxFiles[num2].ToString();
                        FolderInfo folderInfo = null;
                        int num6 = 0;
                        if (cbda27ea032e214ebc6255b9a8d315e6c)
                        {
                            try
                            {
                                folderInfo = ca882df8359bb22525323027c1453d3ed.RootFolder;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            string text11 = string.Empty;
                            num6 = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (num6 != -1)
                            {
                                int num7 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                                if (num7 != -1)
                                {
                                    c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[num2].ToString().Substring(0, num7);
                                    string text8 = c79c041fab765ffa2a00e787c95cb5f75;
                                    if (text8.Length > 40)
                                    {
                                        text8 = text8.Remove(0, text8.Length - 40);
                                        text8 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + text8;
                                    }
                                    c79c041fab765ffa2a00e787c95cb5f75 = text8;
                                }
                                text11 = strSourceDirectory.ToString().Substring(num6 + 1);
                                if (text11 == string.Empty)
                                {
                                    text11 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(32099);
                                }
                                try
                                {
                                    folderInfo = ca882df8359bb22525323027c1453d3ed.CreatePredefinedFolder(text11, StandardIpmFolder.Inbox);
                                }
                                catch
                                {
                                    folderInfo = ca882df8359bb22525323027c1453d3ed.GetPredefinedFolder(StandardIpmFolder.Inbox);
                                }
                            }
                            else
                            {
                                folderInfo = ca882df8359bb22525323027c1453d3ed.CreatePredefinedFolder(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(25228), StandardIpmFolder.Inbox);
                            }
                        }
                        if (num == 3)
                        {
                            num = 2;
                        }
                        string text13 = string.Empty;
                        if (num + 1 < srcMboxFiles[num2].ToString().Length)
                        {
                            string text14 = srcMboxFiles[num2].ToString().Substring(num + 1);
                            text13 = text14;
                            num6 = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (num6 != -1)
                            {
                                int num7 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                                if (num7 != -1)
                                {
                                    c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[num2].ToString().Substring(0, num7);
                                    string text10 = c79c041fab765ffa2a00e787c95cb5f75;
                                    if (text10.Length > 40)
                                    {
                                        text10 = text10.Remove(0, text10.Length - 40);
                                        text10 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + text10;
                                    }
                                    c79c041fab765ffa2a00e787c95cb5f75 = text10;
                                }
                                while (true)
                                {
                                    num6 = text14.IndexOf('\\');
                                    if (num6 != 0)
                                    {
                                        if (num6 == -1)
                                        {
                                            break;
                                        }
                                        string text15 = text14.Substring(0, num6);
                                        if (text15 != A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(32108) && text15 != A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(32115) && text15 != A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(32122))
                                        {
                                            FolderInfo subFolder = folderInfo.GetSubFolder(text15);
                                            if (subFolder == null)
                                            {
                                                folderInfo = folderInfo.AddSubFolder(text15);
                                            }
                                            else
                                            {
                                                folderInfo = subFolder;
                                            }
                                        }
                                        text14 = text14.Remove(0, num6 + 1);
                                        continue;
                                    }
                                    text14 = text14.Remove(0, num6 + 1);
                                }
                            }
                        }
                        string text16 = string.Empty;
                        num6 = srcMboxFiles[num2].ToString().LastIndexOf('\\');
                        if (num6 != -1)
                        {
                            text16 = srcMboxFiles[num2].ToString().Substring(0, num6);
                            if (text16 == text5 || text5.Length == 0)
                            {
                                i++;
                            }
                            else
                            {
                                i = 1;
                            }
                            text5 = text16;
                        }
                        else
                        {
                            i = num2;
                        }
                        ReadFolderStructure(i, 0, folderInfo, "", srcFoldersList[num2].ToString(), text13, null, null, null, null, srcMboxFiles[num2].ToString());
                    }
                    catch (Exception ex)
                    {
                        c902e321dc0f9b4dd4dcb2008e63bf130 = true;
                        cd41294938f8872b1d3779128cd0c41f9(srcMboxFiles[num2] + " " + ex.Message);
                    }
                }
                ca882df8359bb22525323027c1453d3ed.Dispose();
                string text17;
                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                {
                    text17 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                }
                else
                {
                    text17 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);
                }
                string text18 = c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                if (c24e0b399b6fbcd34ca3e75769469b51d.Checked)
                {
                    text18 = text18.Substring(0, text18.Length);
                    text18 += A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(32129);
                }
                text17 += A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26143) + text18;
                try
                {
                    string logLine = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26210) + text18;
                    cd41294938f8872b1d3779128cd0c41f9(logLine);
                    if (c3626c55499dbbf5fa8b00cedd6930bb6)
                    {
                        cd41294938f8872b1d3779128cd0c41f9(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    }
                    else
                    {
                        cd41294938f8872b1d3779128cd0c41f9(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                    }
                }
                catch
                {
                }
                string text19 = string.Empty;
                int num8 = c16ccfe113d1ea506972cc18b3b78ae67.Text.LastIndexOf('\\');
                if (num8 != -1)
                {
                    if (c24e0b399b6fbcd34ca3e75769469b51d.Checked)
                    {
                        text19 = c16ccfe113d1ea506972cc18b3b78ae67.Text.Substring(0);
                    }
                    else
                    {
                        text19 = c16ccfe113d1ea506972cc18b3b78ae67.Text.Substring(0);
                        text19 = text19.Remove(num8 + 1);
                    }
                }
                cce20999e0e7c3c59a563cf22b7c84e3b();
                MainWindow.TopMostMessageBox.Show(text17, c14718e18ee8eeed2427b55922313b01c);
                if (c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    text17 = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26389);
                    DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text17, c14718e18ee8eeed2427b55922313b01c);
                }
                string text20 = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(5107);
                if (File.Exists(text20))
                {
                    Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), text20);
                }
                if (Directory.Exists(text19))
                {
                    Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), text19);
                }
            }
            catch (Exception ex)
            {
                DialogResult dialogResult = MessageBox.Show(ex.Message);
                cce20999e0e7c3c59a563cf22b7c84e3b();
            }
        }

        private PersonalStorage ca882df8359bb22525323027c1453d3ed { get { return pst; } set { pst = value; } }
        private string cf09df52dc54df7ccc020cc6aed911552 = string.Empty;
        private string c64ac61bbae440a60d1f54939c2f8a37b = string.Empty;
        private string cdf13b692b75c7c1868e1a3d6681beeee = string.Empty;
        private string cc50d1b221c3fc8b3fbbeeeb0b46cf438 = string.Empty;
        private int c17e04518557d4543aa496ce1f626756b = 0;
        private int ca5a12032e57827420d5fc811bc876217 { get { return int.TryParse(txtSplitSize.Text.Trim(), out int iSize) ? (iSize >= 10 ? 2 : (iSize >= 5 ? 1 : 0)) : 0; } }
        private bool c00db9f589f71378392f841b098703cb3 = false;
        private bool c3f138b6ce0acd041a49731463dd6bd73 = false;
        private bool cbda27ea032e214ebc6255b9a8d315e6c = false;
    }
}
