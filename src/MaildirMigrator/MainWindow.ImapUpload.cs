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
                if (checkBox_Chilkat_Imap.Checked)
                {
                    try
                    {
                        _cum = new Chilkat.Imap();
                        _cum.UnlockComponent(StringTable.Get(23255));
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        System.Windows.Forms.MessageBox.Show(StringTable.Get(23310), this.strMessageBoxCaption, buttons, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    _cum.Ssl = true;
                    _cum.Port = iImapTargetPort;
                    Boolean connected = _cum.Connect(strImapTargetAddress);
                    if (connected)
                    {
                        _cht = _cum.Login(strImapTargetUsername, strImapTargetPassword);
                    }
                }
                else
                    if (iImapClientType == 0)
                    {
                        _dno = new ImapClient(strImapTargetAddress, iImapTargetPort, strImapTargetUsername, strImapTargetPassword);
                        _dno.Timeout = 400000;
                    }
                    else
                    {
                        try
                        {
                            _cch = new Imap();
                            if (_cch.Connect(strImapTargetAddress, iImapTargetPort))
                                if (_cch.Login(strImapTargetUsername, strImapTargetPassword))
                                    try
                                    {
                                        if (blCustomLogEnable)
                                        {
                                            _cch.Log.Enabled = true;
                                            _cch.Log.Filename = strLogFilePath + StringTable.Get(26986);
                                            _cch.Log.MaxSize = 5242880;
                                        }
                                    }
                                    catch { }
                        }
                        catch (Exception ex) { blnMigrationError = true; WriteToLogFile(strImapTargetAddress + " " + ex.Message); }
                    }
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        string newDir = string.Empty;
                        string sourceDirFirstCut = string.Empty;
                        int l = strSourceDirectory.LastIndexOf('\\');
                        if (l != -1)
                        {
                            sourceDirFirstCut = strSourceDirectory.Substring(l + 1);
                            int pos = srcMboxFiles[i].ToString().LastIndexOf('\\');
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
                                newDir = txtDestination.Text + '\\' + newDir;
                                if (newDir.Length > 5)
                                {
                                    string lastIrregularChars = newDir.Substring(newDir.Length - 5, 5);
                                    if (lastIrregularChars == StringTable.Get(27003))
                                        newDir = newDir.Replace(StringTable.Get(27003), "");
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            newDir = txtDestination.Text;
                        }
                        if (cbCreateRoot.Checked) newDir = string.Empty;
                        string relativePath = string.Empty;
                        try
                        {
                            relativePath = srcMboxFiles[i].ToString().Substring(_ind + 1);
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
                            if ((_cht) && (_cum != null))
                            {
                                if (blnStop)
                                    break;
                                chilkatImap = _cum;
                                newDir = newDir.Replace(StringTable.Get(27003), "");
                                this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", exchangeFolderInfo, null, _cum, null, this.srcMboxFiles[i].ToString());
                            }
                            else { blnMigrationError = true; WriteToLogFile(this.srcMboxFiles[i].ToString()); }
                        }
                        else
                        {
                            if (blnStop)
                                break;
                            if (!cbCreateRoot.Checked) //no replacing, keeping it
                            {
                                if (iImapClientType == 0)
                                {
                                    try
                                    {
                                        if (!_dno.ExistFolder(txtDestination.Text))
                                        {
                                            _dno.CreateFolder(txtDestination.Text);
                                        }
                                    }
                                    catch (Exception ex) { blnMigrationError = true; WriteToLogFile(srcMboxFiles[i] + " " + ex.Message); }
                                }
                                else
                                {
                                    try
                                    {
                                        FolderCollection folders = _cch.DownloadFolders(false, null, txtDestination.Text);
                                        if (folders.Count == 0)
                                        {
                                            _cch.CreateFolder(txtDestination.Text);
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else //replace
                            {
                                if (iImapClientType == 0)
                                {
                                    try
                                    {
                                        _dno.DeleteFolder(txtDestination.Text);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    try
                                    {
                                        _cch.DeleteFolder(txtDestination.Text);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            imapClient = _dno;
                            this.ReadFolderStructure(i, 21, null, newDir, this.srcFoldersList[i].ToString(), "", exchangeFolderInfo, _dno, null, _cch, this.srcMboxFiles[i].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        Do_last_steps();
                        return;
                    }
                }
                if (checkBox_Chilkat_Imap.Checked)
                {
                    try
                    {
                        _cum.Disconnect();
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        if (iImapClientType == 0)
                            _dno.Dispose();
                        else
                        {
                            _cch.Disconnect();
                        }
                    }
                    catch { }
                }
                string _ins;
                if (this.blnStop) _ins = StringTable.Get(26035);
                else _ins = StringTable.Get(26074);
                string lala = txtDestination.Text.Trim();
                if (cbCreateRoot.Checked)
                {
                    lala = StringTable.Get(27014);
                    if (iOutputChoice == 21)
                        _ins = _ins + StringTable.Get(27051) + lala;
                    else if (iOutputChoice == 27)
                        _ins = _ins + StringTable.Get(27215) + lala;
                    else if (iOutputChoice == 23)
                        _ins = _ins + StringTable.Get(27383) + lala;
                    else if (iOutputChoice == 28)
                        _ins = _ins + StringTable.Get(27547) + lala;
                    else if (iOutputChoice == 29)
                        _ins = _ins + StringTable.Get(27719) + lala;
                    else if (iOutputChoice == 30)
                        _ins = _ins + StringTable.Get(27903) + lala;
                }
                else
                {
                    if (iOutputChoice == 21)
                        _ins = _ins + StringTable.Get(28055) + lala;
                    else if (iOutputChoice == 27)
                        _ins = _ins + StringTable.Get(28187) + lala;
                    else if (iOutputChoice == 23)
                        _ins = _ins + StringTable.Get(28323) + lala;
                    else if (iOutputChoice == 28)
                        _ins = _ins + StringTable.Get(28455) + lala;
                    else if (iOutputChoice == 29)
                        _ins = _ins + StringTable.Get(28595) + lala;
                    else if (iOutputChoice == 30)
                        _ins = _ins + StringTable.Get(28747) + lala;
                }
                try
                {
                    string he = string.Empty;
                    if (iOutputChoice == 21)
                        he = StringTable.Get(28866) + lala;
                    else if (iOutputChoice == 27)
                        he = StringTable.Get(28897) + lala;
                    else if (iOutputChoice == 23)
                        he = StringTable.Get(28932) + lala;
                    else if (iOutputChoice == 28)
                        he = StringTable.Get(28963) + lala;
                    else if (iOutputChoice == 29)
                        he = StringTable.Get(29002) + lala;
                    else if (iOutputChoice == 30)
                        he = StringTable.Get(29053) + lala;
                    this.WriteToLogFile(he);
                    if (this.blnStop)
                        this.WriteToLogFile(StringTable.Get(26249));
                    else
                        this.WriteToLogFile(StringTable.Get(26304));
                }
                catch { }
                Do_last_steps();
                MainWindow.TopMostMessageBox.Show(_ins, this.strMessageBoxCaption);
                if (this.blnMigrationError)
                {
                    _ins = StringTable.Get(29082);
                    TopMostMessageBox.Show(_ins, this.strMessageBoxCaption);
                }
                string fileArchiv = strLogFilePath + StringTable.Get(5107);
                if (System.IO.File.Exists(fileArchiv))
                {
                    System.Diagnostics.Process.Start(StringTable.Get(26635), fileArchiv);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Do_last_steps();
            }
        }
	}
}
