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
                int _ind = strSourceDirectory.Length;
                Chilkat.Imap _cum = null;
                ImapClient _dno = null;
                Imap _cch = new Imap();
                bool _cht = false;
                if (c2c8998b2e68aa35932e2050b07236c20.Checked)
                {
                    try
                    {
                        _cum = new Chilkat.Imap();
                        Boolean success = _cum.UnlockComponent(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(23255));
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult unlockResult = System.Windows.Forms.MessageBox.Show(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(23310), this.c14718e18ee8eeed2427b55922313b01c, buttons, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    _cum.Ssl = true;
                    _cum.Port = c23f265ef853394f8b2c2337605b513fb;
                    Boolean connected = _cum.Connect(c7d20c26a88deceee3ae058e3fb1cef88);
                    if (connected)
                    {
                        _cht = _cum.Login(c16804bb5ca41494327e305d3be2fd076, c030fb16f5b464538daa7d644451c8cfa);
                    }
                }
                else
                    if (c5283429fbc4785c66aab1361d2c5526f == 0)
                    {
                        _dno = new ImapClient(c7d20c26a88deceee3ae058e3fb1cef88, c23f265ef853394f8b2c2337605b513fb, c16804bb5ca41494327e305d3be2fd076, c030fb16f5b464538daa7d644451c8cfa);
                        _dno.Timeout = 400000;
                    }
                    else
                    {
                        try
                        {
                            _cch = new Imap();
                            if (_cch.Connect(c7d20c26a88deceee3ae058e3fb1cef88, c23f265ef853394f8b2c2337605b513fb))
                                if (_cch.Login(c16804bb5ca41494327e305d3be2fd076, c030fb16f5b464538daa7d644451c8cfa))
                                    try
                                    {
                                        if (cec4c428ce42d1182bd01fb6df6f1da96)
                                        {
                                            _cch.Log.Enabled = true;
                                            _cch.Log.Filename = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26986);
                                            _cch.Log.MaxSize = 5242880;
                                        }
                                    }
                                    catch { }
                        }
                        catch (Exception ex) { c902e321dc0f9b4dd4dcb2008e63bf130 = true; cd41294938f8872b1d3779128cd0c41f9(c7d20c26a88deceee3ae058e3fb1cef88 + " " + ex.Message); }
                    }
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        string newDir = string.Empty;
                        string sourceDirFirstCut = string.Empty;
                        int l = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (l != -1)
                        {
                            sourceDirFirstCut = strSourceDirectory.ToString().Substring(l + 1);
                            int pos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            c79c041fab765ffa2a00e787c95cb5f75 = srcMboxFiles[i].ToString().Substring(0, pos);
                            string bigLocalFolerName = c79c041fab765ffa2a00e787c95cb5f75;
                            if (bigLocalFolerName.Length > 40)
                            {
                                bigLocalFolerName = bigLocalFolerName.Remove(0, bigLocalFolerName.Length - 40);
                                bigLocalFolerName = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(7318) + bigLocalFolerName;
                            }
                            c79c041fab765ffa2a00e787c95cb5f75 = bigLocalFolerName;
                            newDir = sourceDirFirstCut;
                            try
                            {
                                newDir = c16ccfe113d1ea506972cc18b3b78ae67.Text + '\\' + newDir;
                                if (newDir.Length > 5)
                                {
                                    string lastIrregularChars = newDir.Substring(newDir.Length - 5, 5);
                                    if (lastIrregularChars == A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27003))
                                        newDir = newDir.Replace(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27003), "");
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            newDir = c16ccfe113d1ea506972cc18b3b78ae67.Text;
                        }
                        if (c91fa9c00914cf39bf9d01d9d1524985e.Checked) newDir = string.Empty;
                        string relativePath = string.Empty;
                        try
                        {
                            relativePath = srcMboxFiles[i].ToString().Substring(_ind + 1);
                            if (cea033451eb0c7d2a8d53c16b16815212.Count == 1 && c91fa9c00914cf39bf9d01d9d1524985e.Checked)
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
                        l = strSourceDirectory.ToString().LastIndexOf('\\');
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
                        if (c2c8998b2e68aa35932e2050b07236c20.Checked)
                        {
                            if ((_cht) && (_cum != null))
                            {
                                if (c3626c55499dbbf5fa8b00cedd6930bb6)
                                    break;
                                cdb074113e8894a35468863eda0d8b443 = _cum;
                                newDir = newDir.Replace(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27003), "");
                                this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", ca5a3be9cb51888d4b65f28805be885e8, null, _cum, null, this.srcMboxFiles[i].ToString());
                            }
                            else { c902e321dc0f9b4dd4dcb2008e63bf130 = true; cd41294938f8872b1d3779128cd0c41f9(this.srcMboxFiles[i].ToString()); }
                        }
                        else
                        {
                            if (c3626c55499dbbf5fa8b00cedd6930bb6)
                                break;
                            if (!c91fa9c00914cf39bf9d01d9d1524985e.Checked) //no replacing, keeping it
                            {
                                if (c5283429fbc4785c66aab1361d2c5526f == 0)
                                {
                                    try
                                    {
                                        if (!_dno.ExistFolder(c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString()))
                                        {
                                            _dno.CreateFolder(c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString());
                                        }
                                    }
                                    catch (Exception ex) { c902e321dc0f9b4dd4dcb2008e63bf130 = true; cd41294938f8872b1d3779128cd0c41f9(srcMboxFiles[i] + " " + ex.Message); }
                                }
                                else
                                {
                                    try
                                    {
                                        FolderCollection folders = _cch.DownloadFolders(false, null, c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString());
                                        if (folders.Count == 0)
                                        {
                                            bool created = _cch.CreateFolder(c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString());
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else //replace
                            {
                                if (c5283429fbc4785c66aab1361d2c5526f == 0)
                                {
                                    try
                                    {
                                        _dno.DeleteFolder(c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString());
                                    }
                                    catch { }
                                }
                                else
                                {
                                    try
                                    {
                                        bool deleted = _cch.DeleteFolder(c16ccfe113d1ea506972cc18b3b78ae67.Text.ToString());
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            cebf10cd0ba418bbaabef6145879dfc55 = _dno;
                            this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", ca5a3be9cb51888d4b65f28805be885e8, _dno, null, _cch, this.srcMboxFiles[i].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        DialogResult errorResult = System.Windows.Forms.MessageBox.Show(ex.Message);
                        Do_last_steps();
                        return;
                    }
                }
                if (c2c8998b2e68aa35932e2050b07236c20.Checked)
                {
                    try
                    {
                        bool disconnected = _cum.Disconnect();
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        if (c5283429fbc4785c66aab1361d2c5526f == 0)
                            _dno.Dispose();
                        else
                        {
                            bool disconnected = _cch.Disconnect();
                        }
                    }
                    catch { }
                }
                string _ins;
                if (this.c3626c55499dbbf5fa8b00cedd6930bb6) _ins = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26035);
                else _ins = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26074);
                string lala = c16ccfe113d1ea506972cc18b3b78ae67.Text.Trim();
                if (c91fa9c00914cf39bf9d01d9d1524985e.Checked)
                {
                    lala = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27014);
                    if (ce0acaf768455bd100ce065f009309ddd == 21)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27051) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 27)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27215) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 23)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27383) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 28)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27547) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 29)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27719) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 30)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(27903) + lala;
                }
                else
                {
                    if (ce0acaf768455bd100ce065f009309ddd == 21)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28055) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 27)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28187) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 23)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28323) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 28)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28455) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 29)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28595) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 30)
                        _ins = _ins + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28747) + lala;
                }
                try
                {
                    string he = string.Empty;
                    if (ce0acaf768455bd100ce065f009309ddd == 21)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28866) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 27)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28897) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 23)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28932) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 28)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(28963) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 29)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(29002) + lala;
                    else if (ce0acaf768455bd100ce065f009309ddd == 30)
                        he = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(29053) + lala;
                    this.cd41294938f8872b1d3779128cd0c41f9(he);
                    if (this.c3626c55499dbbf5fa8b00cedd6930bb6)
                        this.cd41294938f8872b1d3779128cd0c41f9(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26249));
                    else
                        this.cd41294938f8872b1d3779128cd0c41f9(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26304));
                }
                catch { }
                Do_last_steps();
                MainWindow.TopMostMessageBox.Show(_ins, this.c14718e18ee8eeed2427b55922313b01c);
                if (this.c902e321dc0f9b4dd4dcb2008e63bf130)
                {
                    _ins = A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(29082);
                    DialogResult noticeResult = TopMostMessageBox.Show(_ins, this.c14718e18ee8eeed2427b55922313b01c);
                }
                string fileArchiv = c5a2cb5e50813a3583467c2903a9c817b + A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(5107);
                if (System.IO.File.Exists(fileArchiv))
                {
                    System.Diagnostics.Process.Start(A.c91a6dc22e1d10c1a628c1e7fd1b625de.c44a36a096a26f1130c61998dc87b1630(26635), fileArchiv);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Do_last_steps();
            }
        }

        // The IMAP clients and EWS folder of a run under this generation's names (fields in MaildirMigrator/MainWindow.cs)
        private Chilkat.Imap cdb074113e8894a35468863eda0d8b443 { get { return chilkatImap; } set { chilkatImap = value; } }
        private ImapClient cebf10cd0ba418bbaabef6145879dfc55 { get { return imapClient; } set { imapClient = value; } }
        private Aspose.Email.Clients.Exchange.ExchangeFolderInfo ca5a3be9cb51888d4b65f28805be885e8 { get { return exchangeFolderInfo; } set { exchangeFolderInfo = value; } }
	}
}
