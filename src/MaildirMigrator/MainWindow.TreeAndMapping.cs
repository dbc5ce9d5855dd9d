/*
 * Builds the source tree of mail files and handles the form events for folder selection,
 * destination options, target paths and loading saved filter settings. FillTree runs on a
 * background worker through TreeWorkerDoWork. It adds nodes through Invoke calls on the tree, then
 * calls FinishBuildingTree, which re-invokes itself on the UI thread to sort, select and expand.
 * Directory mode counts message files in the source folder and adds its subfolders; file mode
 * lists the picked files under the first file's folder. FolderTransferClick reads the chosen grid
 * rows and starts the Lotus or Exchange migration, while the other handlers switch controls and
 * shared fields such as dRadioButton, sTipStr and tex1Form.
 */
using System;
using System.Text;
using System.IO;
using System.Timers;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.ComponentModel;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Domino;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NReco.PdfGenerator;
using System.Linq;

namespace MaildirMigrator
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every node is added through nMainTree.Invoke, because this runs on the worker thread;
		/// after each Add1 call the code reads this.myNode as the node just added.
		/// </summary>
		public void FillTree() {
			try {
				// Directory mode: one machine node, one node for the source folder, then its
				// subfolders.
				if(this.bSelectFiles == false) {
					this.nMainTree.Invoke(new Add(Add1), new object[] { null, Environment.MachineName, 0, 0 });
					TreeNode myNode = this.myNode;
					
					string sCmd = string.Empty;
					try {
						// Only top-level .eml files are counted, and only those
						// IsTextPickerMessage accepts; a file whose check throws counts as not
						// accepted.
						string[] arrFiles = Directory.GetFiles(this.strSourceDirectory,"*.eml",SearchOption.TopDirectoryOnly);
						int iFiles = 0;
						for(int i=0;i < arrFiles.Length;++i) {
							string sFile = arrFiles[i];

							bool berg = false;
							try {
								berg = IsTextPickerMessage(sFile);
							}
							catch {}
						    if (berg)
						    {
						        iFiles++;
						    }
						}
						// For example, a folder with 3 accepted files gets the label "C:\Mail [3
						// Mails]".
						sCmd = this.strSourceDirectory + @" [" + iFiles.ToString() + @" Mails]";
					}
					catch {
						// If the listing fails, the node still appears, without a count.
						sCmd = this.strSourceDirectory;
					}
					this.nMainTree.Invoke(new Add(Add1), new object[] { myNode, sCmd, 2, 2 });
					myNode = this.myNode;
					// The folder path with a trailing backslash is kept in the Tag for later
					// lookups.
					myNode.Tag = this.strSourceDirectory + @"\";
					AddSubDirectories(this.txtSourcePath.Text, myNode);
					FinishBuildingTree();
				}
				else {
					// File mode: paths from the open-file dialog, converted to Windows form so
					// that splitting on backslashes works.
					string[] arrSelected = Array.ConvertAll(this.dlgOpenFiles.FileNames, ToWindowsPath);
					int il = arrSelected.Length;
					if(arrSelected.Length> 0) {
						string sFile = string.Empty;
						int iPos = -1;
						string sStrFolder = string.Empty;
						
						#region split
                        // The folder is taken from the first selected file only; if that path has
                        // no backslash, no nodes are added, but the tree is still finished.
                        iPos = arrSelected[0].LastIndexOf('\\');
                        //found
                        if (iPos != -1)
                        {
                            sStrFolder = arrSelected[0].Substring(0, iPos + 1);
                            strSourceDirectory = arrSelected[0].Substring(0, iPos);
                        #endregion split

                            #region show treeview nodes
                            this.nMainTree.Invoke(new Add(Add1), new object[] { null, Environment.MachineName, 0, 0 });
                            TreeNode myNode = this.myNode;
                            this.nMainTree.Invoke(new Add(Add1), new object[] { myNode, strSourceDirectory, 2, 2 });
                            myNode = this.myNode;
                            myNode.Tag = strSourceDirectory;
                            #endregion show treeview nodes

                            #region "set nodes"
                            // With bLimitFiles set, at most the first 25 selected files are
                            // listed.
                            if ((this.bLimitFiles) && (il >= 25)) { il = 25; }

                            for (int i=0;i < il;++i) {
							    sFile = arrSelected[i];
							    string sFName = string.Empty;
							    iPos = sFile.LastIndexOf('\\');
							    //found
							    if(iPos != -1) {
								    sFName = sFile.Substring(iPos + 1);
							    }
							    // A trailing ".A.n4" is dropped from the shown name, so
							    // "msg.eml.A.n4" is shown as "msg.eml"; Replace removes every
							    // occurrence of that text, not only the suffix.
							    if(sFName.Length>5)
							    {
								    string sEnde = sFName.Substring(sFName.Length-5,5);
								    if (sEnde == ".A.n4") sFName = sFName.Replace(".A.n4","");
							    }
							
							    // Mime
							    bool berg1 = false;
							    try {
								    berg1 = IsTextPickerMessage(sFile);
							    }
							    catch {}
							    // Only files that IsTextPickerMessage accepts get a node (image
							    // 23); the full path goes into the Tag.
							    if (berg1 == true)
							    {
								    this.nMainTree.Invoke(new Add(Add1), new object[] { myNode, sFName, 23, 23 });
								    TreeNode myFileNode = this.myNode;
                                    myFileNode.Tag = sFile;
							    }
						    }
						    #endregion
                        }

						dlgOpenFiles.FileName = arrSelected[0];
						this.sCurDir = dlgOpenFiles.FileName.ToString();
						FinishBuildingTree();
					}
				}
			}
			catch(System.Exception ex1) {}
		}

		/// <summary>
		/// Callable from any thread: off the UI thread it re-invokes itself through FinishBufTreeD,
		/// so the control work below always runs on the tree's thread.
		/// </summary>
		void FinishBuildingTree() {
			try {
				//Delegate for calling from backgroundworker
				if(this.nMainTree.InvokeRequired == false) {
					panelMainConvert.Visible = false;
					this.bDrivesFinishedAndEnabled = false;
					this.PanelTarget.Visible = false;
					
					this.nMainTree.Sort();
					if(this.nMainTree.Nodes.Count > 0) {
						this.sCurDir = this.nMainTree.Nodes[0].FullPath;
						this.nMainTree.SelectedNode = this.nMainTree.Nodes[0];
						this.nMainTree.Focus();
						// Directory mode opens only the root and its first child; FirstNode can be
						// null, and the resulting exception is swallowed.
						if(this.bDirectoryMode == true) {
							try {
								this.nMainTree.SelectedNode.Expand();
								TreeNode myNextNode = this.nMainTree.SelectedNode.FirstNode;
								myNextNode.Expand();
							}
							catch {}
						}
						else {
							this.nMainTree.ExpandAll();
						}
					}
					else {
						this.sCurDir = this.strSourceDirectory;
						this.nMainTree.ExpandAll();
						this.nMainTree.Focus();
					}
				}
				else {
					FinishBufTreeD myDelegateTree = new FinishBufTreeD(FinishBuildingTree);
					this.Invoke(myDelegateTree, new object[0]);
				}
			}
			catch {}
		}

	    
        /// <summary>
        /// BackgroundWorker entry point; exceptions from FillTree are swallowed here, so a failed
        /// scan leaves a partial tree.
        /// </summary>
        void TreeWorkerDoWork(object sender,DoWorkEventArgs e) {
			try {
				FillTree();
			}
			catch {}
		}
		void DataGridCellMouseClick(object sender,DataGridViewCellEventArgs e) {
			// Only data rows (index 0 and up) in the third column open the context menu; the row
			// index is kept in the menu's Tag for its handlers.
			if(e.RowIndex >= 0 && e.ColumnIndex == 2) {
				this.rcMenu.Tag = e.RowIndex as object;
				this.rcMenu.Show(System.Windows.Forms.Cursor.Position);
			}
		}

		void FolderTransferClick(object sender,EventArgs e) {
			bool berg = true;
			this.arrStrSelectedFolders.Clear();
			
			foreach (DataGridViewRow row in this.dataGridView1.Rows) {
				try {
					string value = row.Cells[1].Value.ToString();
					try {
						int iPos = value.IndexOf(@"\",0);
						if(iPos != -1) {
							
							value = value.Remove(0,iPos + 1);
							value = value.Replace("[Sub]","");
							value = value.Replace("[Mails]","");
                        }
					}
					catch {}
					this.arrStrSelectedFolders.Add(value);
					if(value != @"users") {
						berg = false;
					}
				}
				catch {}
			}
			// berg stays true when every collected value is "users", and also when the grid has no
			// usable rows; either case shows the selection error instead of migrating.
			if(berg == true) {
				string mess = Properties.Resources.sStrErrorMessageSelections;
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(mess, this.sStrCaption, buttons, MessageBoxIcon.Exclamation);
			}
			else {
				// The button stays disabled during migration, and the first tab is shown before
				// the Lotus or Exchange path starts.
				this.btnMigrateMail.Enabled = false;
				this.MainTabControl.SelectedIndex = 0;
				if(this.dRadioButton == DstRadioButton.Lotus) {
					MigrateLotus();
				}
				else if(this.dRadioButton == DstRadioButton.Office365 || this.dRadioButton == DstRadioButton.Exchange) {
					MigrateExchange();
                }
			}
		}
		
		void SelectDistinationClick(object sender,EventArgs e) {
			this.MainTabControl.SelectedIndex = 0;
			this.cftpPicture.Visible = false;
			this.ftpNotava.Visible = false;
			this.ftpNotava.Text = @"";
			this.sTipStr = Properties.Resources.sStrToolTip2;
			
			this.groupBoxAlias.Enabled = false;
			this.groupBoxAlias.Visible = false;
			this.cbAliasCSV.Visible = false;
			this.cbAliasJSON.Visible = false;
			this.txtTargetPath.Visible = false;
			this.lblTargetPath.Visible = false;
			
			this.btnCancelMigrate.Visible = true;
			this.groupBoxLotusOptions.Visible = true;
			// The mapping options are shown only for Exchange-type destinations, not for Lotus.
			if(this.dRadioButton == DstRadioButton.Lotus) {
				this.lblMapping.Visible = false;
				this.groupBoxMapping.Visible = false;
			}
			else {
				this.lblMapping.Visible = true;
				this.groupBoxMapping.Visible = true;
			}
			this.groupBoxLotusOptions.Enabled = true;
			this.groupBoxMapping.Enabled = true;
			this.groupBoxConvertTime.Enabled = true;
			this.groupBoxSender.Enabled = true;
			this.tex1Form.Text = Properties.Resources.sStrsChecks0;
        }
		
		void TabControlMigratorSelectedIndexChanged(object sender, EventArgs e)
		{
			string tabSelected = this.MainTabControl.SelectedTab.Text.Trim();
			
			if(tabSelected == "Source")
			{
				// Returning to the Source tab clears the status text; it is restored only for the
				// three listed destinations when CheckBox4 is checked.
				if(this.tex1Form.Text != "") 
				{
					this.tex1Form.Text  = @"";
					
					if (this.dRadioButton == DstRadioButton.Office365 || this.dRadioButton == DstRadioButton.Exchange || this.dRadioButton == DstRadioButton.Lotus)
					{
						if (this.CheckBox4.Checked)
						{
							this.tex1Form.Text = Properties.Resources.sStrsChecks0;
						}
					}
				}
			}
		}

	    
        void NotescodeCheckedChanged(object sender, EventArgs e)
		{
			if(NotesCodePage.Checked)
			{
				this.cstrEncode.Enabled = true;
			}
			else
			{
				this.cstrEncode.Enabled = false;
			}
		}

		void CstrEncodeSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected.
			this.iEncodeIndex = this.cstrEncode.SelectedIndex;
		}

	    
        void CheckBox4CheckedChanged(object sender, EventArgs e)
		{
			if(this.CheckBox4.Checked)
			{
				this.tex1Form.Text = Properties.Resources.sStrsChecks0;
			}
			else
			{
				this.tex1Form.Text = Properties.Resources.sStrsChecks2;
			}
		}

		void DefaultTargetCheckedChanged(object sender, EventArgs e)
		{
			string sDate, sFileName, sPath;
			// When checked, the target is a Desktop path named prefix_yyyyMMdd_HHmmss with no
			// extension; when unchecked, it is the same name with ".txt".
			if(this.cbDefaultTarget.Checked)
			{
				this.txtTargetPath.Text = string.Empty;
				this.dlgTargetFolder.SelectedPath = string.Empty;
				sDate = DateTime.Now.ToString(@"yyyyMMdd_HHmmss");
				sFileName = this.sStrFilePrefix + @"_" + sDate;
				this.dlgSaveTarget.FileName = sFileName;
				sPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				sPath += string.Concat(@"\", this.sStrFilePrefix, @"_", sDate);
				this.txtTargetPath.Text = sPath;
				this.sTipStr = @"Select the target folder";
			}
			else
			{
				this.sTipStr = @"Select the target folder";
				sDate = DateTime.Now.ToString(@"yyyyMMdd_HHmmss");
				sFileName = this.sStrFilePrefix + @"_" + sDate;
				this.dlgSaveTarget.FileName = sFileName;
				this.txtTargetPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				this.txtTargetPath.Text = this.txtTargetPath.Text + @"\" + sFileName + @".txt";
			}
		}

	    
        void OtherPictureFileShowClick(object sender, EventArgs e) {
			ProcessStartInfo psi = new ProcessStartInfo(@"IEXPLORE.EXE");
			Process.Start(psi);
		}
		
		/// <summary>
		/// The file holds Base64 text: raw bytes are read as UTF-8, Base64-decoded, then read as
		/// UTF-8 again.
		/// </summary>
		void OpenLoginFileClick(object sender,EventArgs e) {
			DialogResult result = this.openFileLoad.ShowDialog();
			if(result != DialogResult.Cancel) {
				try {
					//file path
					string filepath = this.openFileLoad.FileName;
					//read bytes from file
					byte[] fromBase64 = System.IO.File.ReadAllBytes(filepath);
					//bytes to UTF8 string
					string str = System.Text.Encoding.UTF8.GetString(fromBase64);
					//get bytes from base  64 string
					byte[] fromBase6432 = Convert.FromBase64String(str);
					//bytes to UTF8 string
					string str1 = System.Text.Encoding.UTF8.GetString(fromBase6432);
					
					// Content without the "MaildirMigratorData" marker is rejected before any
					// control changes.
					if(str1.IndexOf(@"MaildirMigratorData",0) == -1) {
						string message = Properties.Resources.sStrErrorMessageInvalid;
						MessageBox.Show(message,sStrCaption,MessageBoxButtons.OK,MessageBoxIcon.Hand);
						return;
					}
					else {
						// Empty entries are dropped, so every value written after a "1" flag must
						// be non-empty, and text containing "|" would split; either case shifts
						// all later fields.
						string[] aryText = str1.Split(@"|".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
						// Entry 0 is skipped; iI walks the fields in a fixed order: date flag
						// (then start and end), five text filters as flag plus text, then four
						// plain flags.
						int iI = 1;
						//date time filter
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbDateFilter.Checked = true;
			
							// The dates are parsed with the current culture's rules.
							DateTime dtStart = Convert.ToDateTime(aryText[iI]);
							iI = iI + 1;
							DateTime dtEnd = Convert.ToDateTime(aryText[iI]);
							iI = iI + 1;
							
							DtStart.Value = dtStart;
							DtEnd.Value = dtEnd;
						}
						else {
							iI = iI + 1;
							this.cbDateFilter.Checked = false;
						}
						
						//filter
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.CheckEmlFileiIdSubject.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.textEmlFileSubject.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.CheckEmlFileiIdSubject.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbEmlSender.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.txtEmlSender.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.cbEmlSender.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbEmlSenderDomain.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.txtEmlSenderDomain.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.cbEmlSenderDomain.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbEmlRecipient.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.txtEmlRecipient.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.cbEmlRecipient.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbEmlRecipientDomain.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.txtEmlRecipientDomain.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.cbEmlRecipientDomain.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbBody.Checked = true;
							string txt0 = aryText[iI];
							iI = iI + 1;
							this.txtBody.Text = txt0;
						}
						else {
							iI = iI + 1;
							this.cbBody.Checked = false;
						}
						// The last four entries are plain flags with no value after them.
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbSendAndDelivers.Checked = true;
						}
						else {
							iI = iI + 1;
							this.cbSendAndDelivers.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbAppointmentRelated.Checked = true;
						}
						else {
							iI = iI + 1;
							this.cbAppointmentRelated.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbContactRelated.Checked = true;
						}
						else {
							iI = iI + 1;
							this.cbContactRelated.Checked = false;
						}
						if(aryText[iI] == "1") {
							iI = iI + 1;
							this.cbTaskRelated.Checked = true;
						}
						else {
							iI = iI + 1;
							this.cbTaskRelated.Checked = false;
						}
						string mess = Properties.Resources.sStrSuccessMessageLoadedFilter;
						MessageBox.Show(mess, this.sStrCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
				}
				catch {
					string message = Properties.Resources.sStrErrorMessageInvalid;
					MessageBox.Show(message,sStrCaption,MessageBoxButtons.OK,MessageBoxIcon.Hand);
				}
			}
		}
	}
}
