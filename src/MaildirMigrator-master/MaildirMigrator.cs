using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        private void MigrateWithWordConversion()
        {
            try
            {
                try
                {
                    this.c5542e44cf6e9316c3354bdd2fdf16616 = new SautinSoft.UseOffice();
                    this.c5542e44cf6e9316c3354bdd2fdf16616.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch { }
                int num = 0;
                try
                {
                    num = this.c5542e44cf6e9316c3354bdd2fdf16616.InitWord();
                    if (num == 4)
                    {
                        string text = "UseONLINE_OFFICE# returned error code " + num.ToString() + ", unable to process MBOX file.";
                        DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text, this.c14718e18ee8eeed2427b55922313b01c);
                        this.cce20999e0e7c3c59a563cf22b7c84e3b();
                        return;
                    }
                }
                catch { }
                int length = this.strSourceDirectory.Length;
                string text2 = string.Empty;
                int num2 = 0;
                int num5 = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (this.c3626c55499dbbf5fa8b00cedd6930bb6) break;
                        try
                        {
                            if (this.c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {
                                int num3 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num3 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num3);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text3 = string.Empty;
                        num2 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num2 != -1)
                        {
                            text3 = this.srcMboxFiles[i].ToString().Substring(num2 + 1);
                            this.c79c041fab765ffa2a00e787c95cb5f75 = this.srcMboxFiles[i].ToString().Substring(0, num2);
                            string text4 = this.c79c041fab765ffa2a00e787c95cb5f75;
                            if (text4.Length > 40)
                            {
                                text4 = text4.Remove(0, text4.Length - 40);
                                text4 = "...\\" + text4;
                            }
                            this.c79c041fab765ffa2a00e787c95cb5f75 = text4;
                            num2 = text3.ToString().LastIndexOf('.');
                            if (num2 != -1) text3 = text3.ToString().Substring(0, num2);
                        }
                        string text5 = string.Empty;
                        string text6 = string.Empty;
                        num2 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                        if (num2 != -1)
                        {
                            text6 = this.strSourceDirectory.ToString().Substring(num2 + 1);
                            text5 = text6;
                            try
                            {
                                text5 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + text5;
                                bool flag = System.IO.Directory.Exists(text5);
                                if (!flag)
                                {
                                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text5);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text5 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }
                        if (length == 3) length = 2;
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            string text7 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num2 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                            if (num2 != -1)
                            {
                                for (; ; )
                                {
                                    num2 = text7.IndexOf('\\');
                                    if (num2 == -1)
                                    {
                                        break;
                                    }
                                    string text8 = text7.Substring(0, num2);
                                    bool flag2 = Directory.Exists(text5 + '\\' + text8);
                                    if (!flag2)
                                    {
                                        text5 = text5 + '\\' + text8;
                                        Directory.CreateDirectory(text5);
                                    }
                                    else text5 = text5 + '\\' + text8;
                                    text7 = text7.Remove(0, num2 + 1);
                                }
                            }
                        }
                        string text9 = string.Empty;
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text9 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text9 != text2 && text2.Length > 0) num5 = 1;
                            else num5++;
                            text2 = text9;
                        }
                        else num5 = i;
                        this.ReadFolderStructure(num5, 20, null, text5, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.c902e321dc0f9b4dd4dcb2008e63bf130 = true; this.cd41294938f8872b1d3779128cd0c41f9(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                try { this.c5542e44cf6e9316c3354bdd2fdf16616.CloseWord(); } catch { }
                string text10;
                if (this.c3626c55499dbbf5fa8b00cedd6930bb6) text10 = "Migration cancelled. ";
                else text10 = "Migration successful. ";
                text10 = text10 + "All emails from directory \r\n" + this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                try {
                    string str = StringTable.Get(26210) + this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    this.cd41294938f8872b1d3779128cd0c41f9(str);
                    if (this.c3626c55499dbbf5fa8b00cedd6930bb6) this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26249));
                    else this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26304));
                } catch { }
                string text11 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                this.cce20999e0e7c3c59a563cf22b7c84e3b();
                DialogResult dialogResult2 = MainWindow.TopMostMessageBox.Show(text10, this.c14718e18ee8eeed2427b55922313b01c);
                if (this.c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    text10 = StringTable.Get(26389);
                    DialogResult dialogResult3 = MainWindow.TopMostMessageBox.Show(text10, this.c14718e18ee8eeed2427b55922313b01c);
                }
                string text12 = this.c5a2cb5e50813a3583467c2903a9c817b + StringTable.Get(5107);
                if (System.IO.File.Exists(text12))
                {
                    Process process = Process.Start("notepad.exe", text12);
                }
                if (System.IO.Directory.Exists(text11))
                {
                    Process process2 = Process.Start("explorer.exe", text11);
                }
            }
            catch (Exception ex)
            {
                DialogResult dialogResult4 = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void MigrateToMboxSubstructure()
        {
            try
            {
                int length = this.strSourceDirectory.Length;
                string text = string.Empty;
                int num = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (this.c3626c55499dbbf5fa8b00cedd6930bb6) break;
                        try
                        {
                            if (this.c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {
                                int num2 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num2 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num2);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text2 = string.Empty;
                        int num3 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text2 = this.srcMboxFiles[i].ToString().Substring(num3 + 1);
                            this.c79c041fab765ffa2a00e787c95cb5f75 = this.srcMboxFiles[i].ToString().Substring(0, num3);
                            string text3 = this.c79c041fab765ffa2a00e787c95cb5f75;
                            if (text3.Length > 40)
                            {
                                text3 = text3.Remove(0, text3.Length - 40);
                                text3 = "...\\" + text3;
                            }
                            this.c79c041fab765ffa2a00e787c95cb5f75 = text3;
                            num3 = text2.ToString().LastIndexOf('.');
                            if (num3 != -1) text2 = text2.ToString().Substring(0, num3);
                        }
                        string text4 = string.Empty;
                        string text5 = string.Empty;
                        num3 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text5 = this.strSourceDirectory.ToString().Substring(num3 + 1);
                            text4 = text5;
                            try
                            {
                                text4 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + text4 + "-substructure\\";
                                bool flag = System.IO.Directory.Exists(text4);
                                if (!flag)
                                {
                                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text4);
                                    this.c13cb69d0f7a596aabacc6eb6054efb50 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + text5;
                                    bool flag2 = System.IO.File.Exists(this.c13cb69d0f7a596aabacc6eb6054efb50);
                                    if (!flag2)
                                    {
                                        bool flag3 = this.c09f26e8e5c2a33032c9ca3fcd0700d2a != null;
                                        if (flag3)
                                        {
                                            this.c09f26e8e5c2a33032c9ca3fcd0700d2a.Dispose();
                                            this.c09f26e8e5c2a33032c9ca3fcd0700d2a = null;
                                        }
                                        this.c09f26e8e5c2a33032c9ca3fcd0700d2a = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.c13cb69d0f7a596aabacc6eb6054efb50, false);
                                    }
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text4 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }
                        if (length == 3) length = 2;
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            string text6 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num3 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                            if (num3 != -1)
                            {
                                for (; ; )
                                {
                                    num3 = text6.IndexOf('\\');
                                    if (num3 == -1)
                                    {
                                        break;
                                    }
                                    string text7 = text6.Substring(0, num3);
                                    bool flag4 = Directory.Exists(text4 + '\\' + text7);
                                    if (!flag4)
                                    {
                                        string text8 = text4 + "\\" + text7;
                                        text4 = text4 + '\\' + text7 + "-substructure\\";
                                        DirectoryInfo directoryInfo = Directory.CreateDirectory(text4);
                                        this.c13cb69d0f7a596aabacc6eb6054efb50 = text8;
                                        bool flag5 = System.IO.File.Exists(this.c13cb69d0f7a596aabacc6eb6054efb50);
                                        if (!flag5)
                                        {
                                            bool flag6 = this.c09f26e8e5c2a33032c9ca3fcd0700d2a != null;
                                            if (flag6)
                                            {
                                                this.c09f26e8e5c2a33032c9ca3fcd0700d2a.Dispose();
                                                this.c09f26e8e5c2a33032c9ca3fcd0700d2a = null;
                                            }
                                            this.c09f26e8e5c2a33032c9ca3fcd0700d2a = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.c13cb69d0f7a596aabacc6eb6054efb50, false);
                                        }
                                        else
                                        {
                                            // the folder's mbox was made before (an earlier file of it, an earlier run): its writer appends
                                            if (this.c09f26e8e5c2a33032c9ca3fcd0700d2a != null) this.c09f26e8e5c2a33032c9ca3fcd0700d2a.Dispose();
                                            this.c09f26e8e5c2a33032c9ca3fcd0700d2a = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(new FileStream(this.c13cb69d0f7a596aabacc6eb6054efb50, FileMode.Append), false);
                                        }
                                    }
                                    else text4 = text4 + '\\' + text7;
                                    text6 = text6.Remove(0, num3 + 1);
                                }
                            }
                        }
                        string text9 = string.Empty;
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text9 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text9 != text && text.Length > 0) num = 1;
                            else num++;
                            text = text9;
                        }
                        else num = i;
                        this.ReadFolderStructure(num, 12, null, text4, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.c902e321dc0f9b4dd4dcb2008e63bf130 = true; this.cd41294938f8872b1d3779128cd0c41f9(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                bool flag7 = this.c09f26e8e5c2a33032c9ca3fcd0700d2a != null;
                if (flag7)
                {
                    this.c09f26e8e5c2a33032c9ca3fcd0700d2a.Dispose();
                    this.c09f26e8e5c2a33032c9ca3fcd0700d2a = null;
                }
                string text10;
                if (this.c3626c55499dbbf5fa8b00cedd6930bb6) text10 = "Migration cancelled. ";
                else text10 = "Migration successful. ";
                string text11 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                if (this.ce0acaf768455bd100ce065f009309ddd == 17) text10 += "All emails from 'qmail' Maildir01 directory \r\n" + text11;
                else text10 += "All emails from Maildir directory \r\n" + text11;
                try {
                    string str = StringTable.Get(26210) + this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    this.cd41294938f8872b1d3779128cd0c41f9(str);
                    if (this.c3626c55499dbbf5fa8b00cedd6930bb6) this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26249));
                    else this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26304));
                } catch { }
                string text12 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                this.cce20999e0e7c3c59a563cf22b7c84e3b();
                DialogResult dialogResult = MainWindow.TopMostMessageBox.Show(text10, this.c14718e18ee8eeed2427b55922313b01c);
                if (this.c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    text10 = StringTable.Get(26389);
                    DialogResult dialogResult2 = MainWindow.TopMostMessageBox.Show(text10, this.c14718e18ee8eeed2427b55922313b01c);
                }
                string text13 = this.c5a2cb5e50813a3583467c2903a9c817b + StringTable.Get(5107);
                if (System.IO.File.Exists(text13))
                {
                    Process process = Process.Start("notepad.exe", text13);
                }
                if (System.IO.Directory.Exists(text12))
                {
                    Process process2 = Process.Start("explorer.exe", text12);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MigrateFolderStructure()
        {
            try
            {
                int length = this.strSourceDirectory.Length;
                string text = string.Empty;
                int num = 0;
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (this.c3626c55499dbbf5fa8b00cedd6930bb6) break;
                        try
                        {
                            if (this.c981da3b75afa6d51f177665c2c37d5a0.Length == 0)
                            {
                                int num2 = this.srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (num2 != -1)
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, num2);
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch { }
                        string text2 = string.Empty;
                        int num3 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text2 = this.srcMboxFiles[i].ToString().Substring(num3 + 1);
                            this.c79c041fab765ffa2a00e787c95cb5f75 = this.srcMboxFiles[i].ToString().Substring(0, num3);
                            string text3 = this.c79c041fab765ffa2a00e787c95cb5f75;
                            if (text3.Length > 40)
                            {
                                text3 = text3.Remove(0, text3.Length - 40);
                                text3 = "...\\" + text3;
                            }
                            this.c79c041fab765ffa2a00e787c95cb5f75 = text3;
                            num3 = text2.ToString().LastIndexOf('.');
                            if (num3 != -1) text2 = text2.ToString().Substring(0, num3);
                        }
                        string text4 = string.Empty;
                        string text5 = string.Empty;
                        num3 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                        if (num3 != -1)
                        {
                            text5 = this.strSourceDirectory.ToString().Substring(num3 + 1);
                            text4 = text5;
                            try
                            {
                                text4 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + text4;
                                bool flag = System.IO.Directory.Exists(text4);
                                if (!flag)
                                {
                                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text4);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            text4 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }
                        if (length == 3) length = 2;
                        if (length + 1 < this.srcMboxFiles[i].ToString().Length)
                        {
                            string text6 = this.srcMboxFiles[i].ToString().Substring(length + 1);
                            num3 = this.strSourceDirectory.ToString().LastIndexOf('\\');
                            if (num3 != -1)
                            {
                                for (; ; )
                                {
                                    num3 = text6.IndexOf('\\');
                                    if (num3 == -1)
                                    {
                                        break;
                                    }
                                    string text7 = text6.Substring(0, num3);
                                    bool flag2 = Directory.Exists(text4 + '\\' + text7);
                                    if (!flag2)
                                    {
                                        text4 = text4 + '\\' + text7;
                                        Directory.CreateDirectory(text4);
                                    }
                                    else text4 = text4 + '\\' + text7;
                                    text6 = text6.Remove(0, num3 + 1);
                                }
                            }
                        }
                        string text8 = string.Empty;
                        int num4 = this.srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (num4 != -1)
                        {
                            text8 = this.srcMboxFiles[i].ToString().Substring(0, num4);
                            if (text8 != text && text.Length > 0) num = 1;
                            else num++;
                            text = text8;
                        }
                        else num = i;
                        this.ReadFolderStructure(num, 4, null, text4, this.srcFoldersList[i].ToString(), "", null, null, null, null, this.srcMboxFiles[i].ToString());
                    }
                    catch (Exception ex) { this.c902e321dc0f9b4dd4dcb2008e63bf130 = true; this.cd41294938f8872b1d3779128cd0c41f9(this.srcMboxFiles[i].ToString() + " " + ex.Message); }
                }
                bool flag3 = this.c09f26e8e5c2a33032c9ca3fcd0700d2a != null;
                if (flag3)
                {
                    this.c09f26e8e5c2a33032c9ca3fcd0700d2a.Dispose();
                    this.c09f26e8e5c2a33032c9ca3fcd0700d2a = null;
                }
                string text9;
                if (this.c3626c55499dbbf5fa8b00cedd6930bb6)
                {
                    text9 = "Migration cancelled. ";
                }
                else
                {
                    text9 = "Migration successful. ";
                }
                text9 = text9 + "All emails from directory \r\n" + this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                try
                {
                    string str = StringTable.Get(26210) + this.c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                    this.cd41294938f8872b1d3779128cd0c41f9(str);
                    if (this.c3626c55499dbbf5fa8b00cedd6930bb6) this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26249));
                    else this.cd41294938f8872b1d3779128cd0c41f9(StringTable.Get(26304));
                }
                catch
                {
                }
                string text10 = this.c16ccfe113d1ea506972cc18b3b78ae67.Text;
                this.cce20999e0e7c3c59a563cf22b7c84e3b();
                DialogResult dialogResult3 = MainWindow.TopMostMessageBox.Show(text9, this.c14718e18ee8eeed2427b55922313b01c);
                if (this.c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    text9 = StringTable.Get(26389);
                    DialogResult dialogResult4 = MainWindow.TopMostMessageBox.Show(text9, this.c14718e18ee8eeed2427b55922313b01c);
                }
                string text11 = this.c5a2cb5e50813a3583467c2903a9c817b + StringTable.Get(5107);
                if (File.Exists(text11))
                {
                    Process process = Process.Start("notepad.exe", text11);
                }
                if (Directory.Exists(text10))
                {
                    Process process2 = Process.Start("explorer.exe", text10);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private string c13cb69d0f7a596aabacc6eb6054efb50 = string.Empty;
    }
}
