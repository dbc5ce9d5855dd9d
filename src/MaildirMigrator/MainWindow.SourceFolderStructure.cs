/*
 * Drives a batch migration of the mailbox files listed in srcMboxFiles into the folder typed in
 * txtDestination, with one method per output kind. Each method walks the list in order and works
 * out the source root. It then recreates the file's folder chain under the destination and hands
 * the file, its srcFoldersList entry and the target folder to ReadFolderStructure with a
 * method-specific mode number. They share form state: strSourceDirectory and strCurrentFolderPath
 * are rewritten per file, blnStop is polled before each file, and blnMigrationError collects
 * failures. After the loop each method stops progress, reports through message boxes and the log,
 * and opens the log and the destination.
 */
using System;
using System.IO;
using System.Windows.Forms;

using MaildirMigrator.Properties;

namespace MaildirMigrator
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Migration pass that calls ReadFolderStructure with mode 19 for each listed file.
		/// srcMboxFiles and srcFoldersList are read at the same index, so a shorter srcFoldersList
		/// makes the extra files fail into the per-file catch. Per-file failures are logged and
		/// skipped. An exception outside the loop ends the run with a plain message box and skips
		/// the summary, log and explorer steps.
		/// </summary>
		private void SourceFolderStructure()
		{
			try
			{
                //Traversing SOurce Directory and Folders
                int initialPathLength = strSourceDirectory.Length;
				// previous_path holds the parent folder of the last file that had one, and
				// setMailboxIndex counts files within the current run of same-folder files; both
				// persist across loop iterations.
				string previous_path = string.Empty;
				int setMailboxIndex = 0;		

				// Files are handled strictly in list order, and the numbering below counts runs of
				// adjacent files, so a folder whose files are interleaved with another folder's
				// restarts at 1 each time it comes back.
				for(int folderLocationCounter=0;folderLocationCounter<srcMboxFiles.Count;folderLocationCounter++) 
				{
					try
					{
						// blnStop is checked once per file, so a stop request lets the current
						// ReadFolderStructure call finish, then breaks out of the loop; the
						// summary after the loop still runs.
						if (blnStop == false)
						{
							#region Finding initial source Mailbox path in migration Directory
							try
							{
								// When no source folder was selected, the root is taken from each
								// file's own path: everything before the first backslash at or
								// after index 3. For C:\Mail\Inbox\a.mbox that backslash is at
								// index 7, giving C:\Mail with length 7.
								if(strSelectedSourceFolder.Length==0)
								{
									int foundIndex = srcMboxFiles[folderLocationCounter].ToString().IndexOf("\\",3);
									if(foundIndex !=-1)
									{
										string temp_str = srcMboxFiles[folderLocationCounter].ToString().Substring(0,foundIndex);
										strSourceDirectory = temp_str;
										initialPathLength = strSourceDirectory.Length;
									}
									else
									{
										// No backslash after the drive part, as in C:\a.mbox, so
										// the root is the first three characters, C:\. A path
										// under three characters throws here and the empty catch
										// leaves the previous root in place.
										strSourceDirectory = srcMboxFiles[folderLocationCounter].ToString().Substring(0,3);
										initialPathLength = strSourceDirectory.Length;										
									}
								}								
							}
							catch{}
							#endregion
							
							
							string tempDirName = string.Empty;
							// Splits the file path at its last backslash into parent folder and
							// file name; a path with no backslash leaves strCurrentFolderPath as
							// it was for the previous file.
							int I = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");

							if(I != -1)
							{
								tempDirName = srcMboxFiles[folderLocationCounter].ToString().Substring(I+1);

								this.strCurrentFolderPath = srcMboxFiles[folderLocationCounter].ToString().Substring(0, I );
								string temp_d = this.strCurrentFolderPath;
								// strCurrentFolderPath keeps only the last 40 characters of the
								// parent folder, prefixed with three dots; a 55-character folder
								// loses its first 15 characters and ends up 43 characters long.
								if(temp_d.Length > 40)
								{
									temp_d = temp_d.Remove(0,temp_d.Length - 40);
									temp_d = "..." + temp_d;
								}
                                
															
								this.strCurrentFolderPath = temp_d;								

								// tempDirName becomes the file name without its last extension, so
								// a.mbox gives a and a.b.mbox gives a.b.
								I=tempDirName.LastIndexOf(".");
								if(I !=-1)						
									tempDirName=tempDirName.Substring(0,I);
							}

							//Migration Folder Creation
							string tempMigrationPathMore=string.Empty;
							string tempMigrationPath=string.Empty;
							// The destination's top folder is the last segment of the source root:
							// C:\Mail gives Mail, so output goes under txtDestination\Mail. For a
							// drive root C:\ the segment is empty and the path becomes the
							// destination followed by a trailing backslash. Creation errors here
							// are swallowed and the path is used anyway.
							I = strSourceDirectory.LastIndexOf("\\");
							if(I !=-1)
							{	
								tempMigrationPath=strSourceDirectory.Substring(I+1);
								tempMigrationPathMore=tempMigrationPath;

								try
								{
									tempMigrationPathMore=txtDestination.Text + "\\"+ tempMigrationPathMore ;
									if(Directory.Exists(tempMigrationPathMore)==false)
									{
										Directory.CreateDirectory(tempMigrationPathMore);
									}
                                 }
                                catch{} 
							}
							else
								tempMigrationPathMore = txtDestination.Text;
							
							// A root of exactly three characters is a drive root like C:\ that
							// already ends in a backslash. Dropping the length to 2 makes
							// Substring(initialPathLength+1) below start right after it, just as
							// length 7 for C:\Mail skips the backslash at index 7.
							if(initialPathLength == 3)
								initialPathLength=2;
							
							// Only paths longer than root plus separator have a relative part; for
							// C:\Mail\Inbox\a.mbox it is Inbox\a.mbox.
							if( initialPathLength+1 < srcMboxFiles[folderLocationCounter].ToString().Length)
							{
								string tempMigrationSubPath=srcMboxFiles[folderLocationCounter].ToString().Substring(initialPathLength+1);
								I = strSourceDirectory.LastIndexOf("\\");
								if(I !=-1)
								{
									// Each pass peels one leading folder name off the relative
									// part and appends it to the target. Inbox\a.mbox adds Inbox
									// and leaves a.mbox, which has no backslash and ends the loop.
									// The file name never becomes a folder, so the target is the
									// file's mirrored parent, e.g. D:\Out\Mail\Inbox.
									while(I !=-1)
									{
										I=tempMigrationSubPath.IndexOf("\\");
										if(I !=-1)
										{
											string folderName=tempMigrationSubPath.Substring(0,I);
											// Both branches extend the target path the same way;
											// creation is attempted only for missing folders, and
											// a creation failure escapes to the per-file catch,
											// skipping this file.
											if(Directory.Exists(tempMigrationPathMore + "\\" + folderName)==false)
											{
												tempMigrationPathMore = tempMigrationPathMore + "\\" +folderName;
												Directory.CreateDirectory(tempMigrationPathMore);
											}
											else
												tempMigrationPathMore = tempMigrationPathMore + "\\" +folderName;
											
											tempMigrationSubPath=tempMigrationSubPath.Remove(0,I+1);
										}
										else									
											break;
									}
								}
							}				
							
							string current_path = string.Empty;

							// find a previous path i.e. folder heirarchy							
							int J = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");
							// Numbers the file within its folder: files A\x, A\y, B\z get 1, 2, 1.
							// The first file gets 1 because previous_path starts empty and the
							// counter increments from 0. A path without a backslash uses the
							// zero-based loop position instead and leaves previous_path untouched.
							if(J != -1)
							{
								current_path = srcMboxFiles[folderLocationCounter].ToString().Substring(0,J);
								if ((current_path != previous_path) && (previous_path.Length != 0))
									setMailboxIndex = 1;
								else									
									setMailboxIndex++;

								previous_path = current_path;									
							}
							else
								setMailboxIndex=folderLocationCounter;

							// Hands the work to ReadFolderStructure with mode 19, the mirrored
							// target folder, the matching srcFoldersList entry and the full file
							// path. MigrateToMsg, MigrateToPdf and MigrateToMboxPerMessage pass 1,
							// 5 and 13 here. Any exception is caught just below, sets
							// blnMigrationError and logs the file path with the message.
							ReadFolderStructure(setMailboxIndex,19,null,tempMigrationPathMore,srcFoldersList[folderLocationCounter].ToString(),string.Empty,null,null,null,null,srcMboxFiles[folderLocationCounter].ToString());
						}
						else
							break;
					}
					catch(Exception ex){blnMigrationError = true; Log(srcMboxFiles[folderLocationCounter].ToString() + " " + ex.Message);}
				}

			 
				// Reached after the last file or after a stop; the label wording depends on
				// blnStop and always ends with the trimmed destination text.
				string LabelString;
				if (blnStop==true)
					LabelString =  Resources.LabelMessageComplete;
				else
					LabelString =  Resources.LabelMessageComplete_Folder;			

				LabelString = LabelString + Resources.LabelDestination + txtDestination.Text.Trim (); 
				
				// Writes the log location line and a closing entry that differs between stopped
				// and finished runs; a failing Log call is ignored so the dialogs still appear.
				try
				{
					string log_to_generate = Resources.LogsLocation + txtDestination.Text.Trim();
					Log(log_to_generate);
					if(blnStop == true) 
						Log(StringTable.Get(26249));
					else
						Log(Resources.FolderMigrationLogFilename);					
				}
				catch{}

				// destinationLocation keeps the untrimmed text box value, which is what the
				// explorer check at the end tests.
				string destinationLocation = txtDestination.Text;				

				// StopProgress runs before the message boxes, which are modal and block until
				// dismissed.
				StopProgress();

				DialogResult dr;
				dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);

				// A second box follows only when blnMigrationError is set, as happens whenever a
				// file reached the per-file catch during the loop.
				if(blnMigrationError == true)
				{
					LabelString = Resources.email_LabelMessage_Success;
					dr= MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);						
				}
				
				// The run log is opened with the program named in Resources.LogNotePad only if the
				// file exists; Process.Start does not wait for it to close.
				string strLogPath = strLogFilePath + Resources.MigrationLogFilename;
				if (File.Exists(strLogPath)==true)
				{
					System.Diagnostics.Process.Start(Resources.LogNotePad, strLogPath);
				}
				
				// Explorer is opened on the destination only when that path exists as a folder.
				if (Directory.Exists(destinationLocation )==true)
				{
					System.Diagnostics.Process.Start("explorer.exe", destinationLocation);
				}
			}
			catch(Exception ex)
			{
				// Failures outside the per-file handling end here, such as a null
				// strSourceDirectory before the loop. The message is shown, and StopProgress and
				// the summary are skipped.
				DialogResult dr;
				dr = MessageBox.Show(ex.Message);

			}
		}
		
		#region EVO_2
		/// <summary>
		/// Same traversal as SourceFolderStructure, but with mode 13 and an extra
		/// Resources.ChilkitTortariaSubDir level between the destination and the mirrored tree.
		/// After the loop it moves the run log into that subfolder under a date-stamped name and
		/// deletes the Resources.MainWindow_shedDir_E folder inside it, before the usual summary.
		/// </summary>
		private void MigrateToMboxPerMessage()
		{
			try
			{
				//Traversing SOurce Directory and Folders
				int initialPathLength = strSourceDirectory.Length;
				string previous_path = string.Empty;
				int setMailboxIndex = 0;		

				for(int folderLocationCounter=0;folderLocationCounter<srcMboxFiles.Count;folderLocationCounter++) 
				{
					try
					{
						if (blnStop == false)
						{
							// Root detection, display truncation and folder mirroring below follow
							// the same rules and worked examples as in SourceFolderStructure.
							try
							{
								if(strSelectedSourceFolder.Length == 0)
								{
									int foundIndex = srcMboxFiles[folderLocationCounter].ToString().IndexOf("\\",3);
									if(foundIndex !=-1)
									{
										string temp_str = srcMboxFiles[folderLocationCounter].ToString().Substring(0,foundIndex);
										strSourceDirectory = temp_str;
										initialPathLength = strSourceDirectory.Length;
									}
									else
									{
										strSourceDirectory = srcMboxFiles[folderLocationCounter].ToString().Substring(0,3);
										initialPathLength = strSourceDirectory.Length;										
									}
								}								
							}
							catch{}
							
							string tempDirName = string.Empty;
							int I = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");

							if(I != -1)
							{
								tempDirName = srcMboxFiles[folderLocationCounter].ToString().Substring(I+1);

								this.strCurrentFolderPath= srcMboxFiles[folderLocationCounter].ToString().Substring(0,I );
								string temp_d = this.strCurrentFolderPath;
								if(temp_d.Length > 40)
								{
									temp_d = temp_d.Remove(0,temp_d.Length - 40);
									temp_d = "..." + temp_d;
								}
                                
															
								this.strCurrentFolderPath = temp_d;								

								I=tempDirName.LastIndexOf(".");
								if(I !=-1)						
									tempDirName=tempDirName.Substring(0,I);
							}

							//Migration Folder Creation
							string tempMigrationPathMore=string.Empty;
							string tempMigrationPath=string.Empty;
							I = strSourceDirectory.LastIndexOf("\\");
							if(I !=-1)
							{	
								tempMigrationPath=strSourceDirectory.Substring(I+1);
								tempMigrationPathMore=tempMigrationPath;

								try
								{
									// For a root of C:\Mail, output goes to
									// txtDestination\ChilkitTortariaSubDir\Mail. When the root has
									// no backslash, the else branch uses the plain destination
									// without the extra subfolder.
									tempMigrationPathMore=this.txtDestination.Text + "\\"+ Resources.ChilkitTortariaSubDir+"\\" + tempMigrationPathMore ;
									if(Directory.Exists(tempMigrationPathMore)==false)
									{
										Directory.CreateDirectory(tempMigrationPathMore);
									}

								}
								catch{} 
							}
							else
								tempMigrationPathMore = this.txtDestination.Text;
							
							if(initialPathLength == 3)
								initialPathLength=2;
							
							if( initialPathLength+1 < srcMboxFiles[folderLocationCounter].ToString().Length)
							{
								string tempMigrationSubPath=srcMboxFiles[folderLocationCounter].ToString().Substring(initialPathLength+1);
								I = strSourceDirectory.LastIndexOf("\\");
								if(I !=-1)
								{
									while(I !=-1)
									{
										I=tempMigrationSubPath.IndexOf("\\");
										if(I !=-1)
										{
											string folderName=tempMigrationSubPath.Substring(0,I);
											if(Directory.Exists(tempMigrationPathMore + "\\" + folderName)==false)
											{
												tempMigrationPathMore= tempMigrationPathMore + "\\" +folderName;
												Directory.CreateDirectory(tempMigrationPathMore);
											}
											else
												tempMigrationPathMore= tempMigrationPathMore + "\\" +folderName;
											
											tempMigrationSubPath=tempMigrationSubPath.Remove(0,I+1);
										}
										else									
											break;
									}
								}
							}				
							
							string current_path = string.Empty;

							int J = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");
							if(J != -1)
							{
								current_path = srcMboxFiles[folderLocationCounter].ToString().Substring(0,J);
								if ((current_path != previous_path) && (previous_path.Length != 0))
									setMailboxIndex = 1;
								else									
									setMailboxIndex++;

								previous_path = current_path;									
							}
							else
								setMailboxIndex=folderLocationCounter;
							
							// The target folder passed here already includes the extra subfolder
							// level.
							ReadFolderStructure(setMailboxIndex,13,null,tempMigrationPathMore,srcFoldersList[folderLocationCounter].ToString(),string.Empty,null,null,null,null,srcMboxFiles[folderLocationCounter].ToString());
						}
						else
							break;
					}
					catch(Exception ex){blnMigrationError = true; Log(srcMboxFiles[folderLocationCounter].ToString() + " " + ex.Message);}
				}

				try
				{
					// The log name is a resource prefix, the current time formatted with a
					// resource format string, and a resource suffix, placed in the extra
					// subfolder. renameLog moves the log there only if the destination and the log
					// both exist. Any failure, including an existing target file, is swallowed.
					DateTime myDateTime = DateTime.Now;
					string mydate = myDateTime.ToString(Resources.MainWindow_MigrationLog_Render_E);					
					string rename_MigrationLog = Resources.MigratedMailsLocation + mydate + Resources.MainWindow_MigrationLog_E;

					string destinationandmigration = this.txtDestination.Text + "\\" + Resources.ChilkitTortariaSubDir + "\\" + rename_MigrationLog;

					renameLog(this.txtDestination.Text, destinationandmigration);
				}
				catch{}
				try
				{
					// Calls UpdateHandler with -2 through removeHeaderShedonJunkMails, then
					// deletes the named folder inside the extra subfolder together with all its
					// contents. If either step throws, the rest of the block is skipped silently.
					string temp_hide_sub_dir = this.txtDestination.Text + "\\" + Resources.ChilkitTortariaSubDir + "\\" + Resources.MainWindow_shedDir_E;
					removeHeaderShedonJunkMails(-2);
					Directory.Delete(temp_hide_sub_dir, true);
				}
				catch{}

				// create a log msg
				string LabelString;
				if (blnStop==true)
					LabelString = Resources.LabelMessageComplete;
				else
					LabelString = Resources.LabelMessageComplete_Folder;

				LabelString = LabelString + Resources.LabelDestination + txtDestination.Text.Trim (); 
				
				try
				{
					string log_to_generate = Resources.LogsLocation + txtDestination.Text.Trim();					
					Log(log_to_generate);
					if(blnStop == true) 
						Log(StringTable.Get(26249));
					else
						Log(Resources.FolderMigrationLogFilename);
				}
				catch{}

				string destinationLocation = txtDestination.Text;				

				StopProgress();

				DialogResult dr;
				dr= MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);

				if(blnMigrationError == true)
				{
					LabelString = Resources.email_LabelMessage_Success;
					dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);						
				}
				 
				// After a successful move above, the log is no longer at this path, so this check
				// is false and nothing is opened.
				string strLogPath = strLogFilePath + Resources.MigrationLogFilename;
				if ( File.Exists(strLogPath) == true )
				{
					System.Diagnostics.Process.Start(Resources.LogNotePad, strLogPath);
				}
				
				if(Directory.Exists(destinationLocation) == true )
				{
					System.Diagnostics.Process.Start("explorer.exe", destinationLocation);
				}
			}
			catch(Exception ex)
			{
				DialogResult dr;
				dr = MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region INDEXED
		/// <summary>
		/// Same traversal and summary as SourceFolderStructure, with mode 1 passed to
		/// ReadFolderStructure and output directly under txtDestination plus the root's last
		/// segment.
		/// </summary>
		private void MigrateToMsg()
		{
			try
			{
                //Traversing SOurce Directory and Folders
                int initialPathLength = strSourceDirectory.Length;
				string previous_path = string.Empty;
				int setMailboxIndex = 0;		

				for(int folderLocationCounter=0;folderLocationCounter<srcMboxFiles.Count;folderLocationCounter++) 
				{
					try
					{
						if (blnStop == false)
						{
							#region Finding initial source Mailbox path in migration Directory
							try
							{
								if(strSelectedSourceFolder.Length==0)
								{
									int foundIndex = srcMboxFiles[folderLocationCounter].ToString().IndexOf("\\",3);
									if(foundIndex !=-1)
									{
										string temp_str = srcMboxFiles[folderLocationCounter].ToString().Substring(0,foundIndex);
										strSourceDirectory = temp_str;
										initialPathLength = strSourceDirectory.Length;
									}
									else
									{
										strSourceDirectory = srcMboxFiles[folderLocationCounter].ToString().Substring(0,3);
										initialPathLength = strSourceDirectory.Length;										
									}
								}								
							}
							catch{}
							#endregion
							
							string tempDirName = string.Empty;
							int I = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");

							if(I != -1)
							{
								tempDirName=srcMboxFiles[folderLocationCounter].ToString().Substring(I+1);

								this.strCurrentFolderPath = srcMboxFiles[folderLocationCounter].ToString().Substring(0, I );
								string temp_d = this.strCurrentFolderPath;
								if(temp_d.Length > 40)
								{
									temp_d = temp_d.Remove(0,temp_d.Length - 40);
									temp_d = "..." + temp_d;
								}
															
								this.strCurrentFolderPath = temp_d;								

								I=tempDirName.LastIndexOf(".");
								if(I !=-1)						
									tempDirName=tempDirName.Substring(0,I);
							}

							//Migration Folder Creation
							string tempMigrationPathMore=string.Empty;
							string tempMigrationPath=string.Empty;
							I = strSourceDirectory.LastIndexOf("\\");
							if(I !=-1)
							{	
								tempMigrationPath=strSourceDirectory.Substring(I+1);
								tempMigrationPathMore=tempMigrationPath;

								try
								{
									tempMigrationPathMore=this.txtDestination.Text + "\\" + tempMigrationPathMore;
									if(Directory.Exists(tempMigrationPathMore)==false)
									{
										Directory.CreateDirectory(tempMigrationPathMore);
									}
								}
								catch{} 
							}
							else
								tempMigrationPathMore = this.txtDestination.Text;
							
							if(initialPathLength == 3)
								initialPathLength=2;
							
							if( initialPathLength+1 < srcMboxFiles[folderLocationCounter].ToString().Length)
							{
								string tempMigrationSubPath=srcMboxFiles[folderLocationCounter].ToString().Substring(initialPathLength+1);
								I = strSourceDirectory.LastIndexOf("\\");
								if(I !=-1)
								{
									while(I !=-1)
									{
										I=tempMigrationSubPath.IndexOf("\\");
										if(I !=-1)
										{
											string folderName=tempMigrationSubPath.Substring(0,I);
											if(Directory.Exists(tempMigrationPathMore + "\\" + folderName)==false)
											{
												tempMigrationPathMore = tempMigrationPathMore + "\\" + folderName;
												Directory.CreateDirectory(tempMigrationPathMore);
											}
											else
												tempMigrationPathMore = tempMigrationPathMore + "\\" + folderName;
											
											tempMigrationSubPath = tempMigrationSubPath.Remove(0,I+1);
										}
										else									
											break;
									}
								}
							}				
							
							string current_path = string.Empty;

							// find a previous path i.e. folder heirarchy							
							int J = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");
							if(J != -1)
							{
								current_path = srcMboxFiles[folderLocationCounter].ToString().Substring(0,J);
								if ((current_path != previous_path) && (previous_path.Length != 0))
									setMailboxIndex = 1;
								else									
									setMailboxIndex++;

								previous_path = current_path;									
							}
							else
								setMailboxIndex=folderLocationCounter;
							
							// Only the mode number, 1, differs from the call in
							// SourceFolderStructure.
							ReadFolderStructure(setMailboxIndex,1,null,tempMigrationPathMore,srcFoldersList[folderLocationCounter].ToString(),string.Empty,null,null,null,null,srcMboxFiles[folderLocationCounter].ToString());
						}
						else
							break;
					}
					catch(Exception ex){blnMigrationError = true; Log(srcMboxFiles[folderLocationCounter].ToString() + " " + ex.Message);}
				}
				// create a log msg
				string LabelString;
				if (blnStop==true)
					LabelString =  Resources.LabelMessageComplete;
				else
					LabelString =  Resources.LabelMessageComplete_Folder;

				LabelString = LabelString + Resources.LabelDestination + txtDestination.Text.Trim (); 
				
				try
				{
					string log_to_generate = Resources.LogsLocation + txtDestination.Text.Trim();
					Log(log_to_generate);
					if(blnStop == true) 
						Log(StringTable.Get(26249));
					else
						Log(Resources.FolderMigrationLogFilename);
				}
				catch{}

				string destinationLocation = txtDestination.Text;				

				StopProgress();

				DialogResult dr;
				dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);

				if(blnMigrationError == true)
				{
					LabelString = Resources.email_LabelMessage_Success;
					dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);						
				}
				 
				string strLogPath = strLogFilePath + Resources.MigrationLogFilename;
                if (File.Exists(strLogPath) == true )
				{
					System.Diagnostics.Process.Start(Resources.LogNotePad, strLogPath);
				}
				
				if (Directory.Exists(destinationLocation) == true)
                {
                    System.Diagnostics.Process.Start("explorer.exe", destinationLocation);
				}
			}
			catch(Exception ex)
			{
				DialogResult dr;
				dr = MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region ENTOURAGE
		/// <summary>
		/// Same traversal and summary as SourceFolderStructure with mode 5; unlike
		/// MigrateToMboxPerMessage, no log rename or folder deletion follows the loop.
		/// </summary>
		private void MigrateToPdf()
		{
			try
			{
                //Traversing SOurce Directory and Folders
                int initialPathLength = strSourceDirectory.Length;
				string previous_path = string.Empty;
				int setMailboxIndex = 0;		

				for(int folderLocationCounter=0;folderLocationCounter<srcMboxFiles.Count;folderLocationCounter++) 
				{
					try
					{
						if (blnStop == false)
						{
							#region Finding initial source Mailbox path in migration Directory
							try
							{
								if(strSelectedSourceFolder.Length==0)
								{
									int foundIndex = srcMboxFiles[folderLocationCounter].ToString().IndexOf("\\",3);
									if(foundIndex !=-1)
									{
										string temp_str = srcMboxFiles[folderLocationCounter].ToString().Substring(0,foundIndex);
										strSourceDirectory = temp_str;
										initialPathLength = strSourceDirectory.Length;
									}
									else
									{
										strSourceDirectory = srcMboxFiles[folderLocationCounter].ToString().Substring(0,3);
										initialPathLength = strSourceDirectory.Length;										
									}
								}								
							}
							catch{}
							#endregion
							
							string tempDirName = string.Empty;
							int I = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");

							if(I != -1)
							{
								tempDirName=srcMboxFiles[folderLocationCounter].ToString().Substring(I+1);

								this.strCurrentFolderPath = srcMboxFiles[folderLocationCounter].ToString().Substring(0, I );
								string temp_d = this.strCurrentFolderPath;
								if(temp_d.Length > 40)
								{
									temp_d = temp_d.Remove(0,temp_d.Length - 40);
									temp_d = "..." + temp_d;
								}
															
								this.strCurrentFolderPath = temp_d;								

								I=tempDirName.LastIndexOf(".");
								if(I !=-1)						
									tempDirName=tempDirName.Substring(0,I);
							}

							//Migration Folder Creation
							string tempMigrationPathMore=string.Empty;
							string tempMigrationPath=string.Empty;
							I = strSourceDirectory.LastIndexOf("\\");
							if(I !=-1)
							{	
								tempMigrationPath=strSourceDirectory.Substring(I+1);
								tempMigrationPathMore=tempMigrationPath;

								try
								{
									tempMigrationPathMore=this.txtDestination.Text + "\\" + tempMigrationPathMore;
									if(Directory.Exists(tempMigrationPathMore)==false)
									{
										Directory.CreateDirectory(tempMigrationPathMore);
									}
								}
								catch{} 
							}
							else
								tempMigrationPathMore = this.txtDestination.Text;
							
							if(initialPathLength == 3)
								initialPathLength=2;
							
							if( initialPathLength+1 < srcMboxFiles[folderLocationCounter].ToString().Length)
							{
								string tempMigrationSubPath=srcMboxFiles[folderLocationCounter].ToString().Substring(initialPathLength+1);
								I = strSourceDirectory.LastIndexOf("\\");
								if(I !=-1)
								{
									while(I !=-1)
									{
										I=tempMigrationSubPath.IndexOf("\\");
										if(I !=-1)
										{
											string folderName=tempMigrationSubPath.Substring(0,I);
											if(Directory.Exists(tempMigrationPathMore + "\\" + folderName)==false)
											{
												tempMigrationPathMore = tempMigrationPathMore + "\\" +folderName;
												Directory.CreateDirectory(tempMigrationPathMore);
											}
											else
												tempMigrationPathMore = tempMigrationPathMore + "\\" +folderName;
											
											tempMigrationSubPath = tempMigrationSubPath.Remove(0,I+1);
										}
										else									
											break;
									}
								}
							}				
							
							string current_path = string.Empty;

							// find a previous path i.e. folder heirarchy							
							int J = srcMboxFiles[folderLocationCounter].ToString().LastIndexOf("\\");
							if(J != -1)
							{
								current_path = srcMboxFiles[folderLocationCounter].ToString().Substring(0,J);
								if ((current_path != previous_path) && (previous_path.Length != 0))
									setMailboxIndex = 1;
								else									
									setMailboxIndex++;

								previous_path = current_path;									
							}
							else
								setMailboxIndex=folderLocationCounter;
							
							// Only the mode number, 5, differs from the call in
							// SourceFolderStructure.
							ReadFolderStructure(setMailboxIndex, 5, null, tempMigrationPathMore, srcFoldersList[folderLocationCounter].ToString(), string.Empty, null, null, null, null, srcMboxFiles[folderLocationCounter].ToString());
						}
						else
							break;
					}
					catch(Exception ex){blnMigrationError = true; Log(srcMboxFiles[folderLocationCounter].ToString() + " " + ex.Message);}
				}
				// create a log msg
				string LabelString;
				if (blnStop==true)
					LabelString = Resources.LabelMessageComplete;
				else
					LabelString = Resources.LabelMessageComplete_Folder;

				LabelString = LabelString + Resources.LabelDestination + txtDestination.Text.Trim(); 
				
				try
				{
					string log_to_generate = Resources.LogsLocation + txtDestination.Text.Trim();
					Log(log_to_generate);
					if(blnStop == true) 
						Log(StringTable.Get(26249));
					else
						Log(Resources.FolderMigrationLogFilename);
				}
				catch{}

				string destinationLocation = txtDestination.Text;				

				StopProgress();

				DialogResult dr;
				dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);

				if(blnMigrationError == true)
				{
					LabelString = Resources.email_LabelMessage_Success;
					dr = MainWindow.TopMostMessageBox.Show(LabelString, strMessageBoxCaption);						
				}
				 
				string strLogPath = strLogFilePath + Resources.MigrationLogFilename;
				if (File.Exists(strLogPath) == true )
				{
					System.Diagnostics.Process.Start(Resources.LogNotePad, strLogPath);
				}
				
				if(Directory.Exists(destinationLocation) == true )
				{
                    System.Diagnostics.Process.Start("explorer.exe", destinationLocation);
				}
			}
			catch(Exception ex)
			{
				DialogResult dr;
				dr = MessageBox.Show(ex.Message);
			}
		}
		#endregion

		// the run's log, renamed into the output under the dated name newPath
		private void renameLog(string destination, string newPath)
		{
			// Moves the log only when both the destination folder and the log file exist.
			// File.Move throws if newPath already exists or its folder is missing, and the caller
			// swallows that.
			string strLogPath = strLogFilePath + Resources.MigrationLogFilename;
			if (Directory.Exists(destination) && File.Exists(strLogPath))
			{
				File.Move(strLogPath, newPath);
			}
		}

		/// <summary>
		/// Forwards state straight to UpdateHandler; the only caller here passes -2.
		/// </summary>
		private void removeHeaderShedonJunkMails(int state) { UpdateHandler(state); }
	}

	
}
