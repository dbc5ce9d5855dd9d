/*
 * Holds the form's startup, stop, drag-and-drop and folder-tree selection logic, along with the
 * fields they share. On load, a time-stamped work folder is created under the system temp path,
 * settings are read, the controls are prepared, and a certificate callback is attached.
 * BuildRootNode shows the source path under a machine-name root. GetCheckedPaths later walks the
 * checked nodes to collect the files or folders to migrate. btnStop_Click and
 * threadEndDisableSettings use workThread and iRunningThreads to decide whether Start is enabled.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


using MailBee.Mime;
using MailBee.ImapMail;
using MailBee;


namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {


        private void btnStop_Click(object sender, EventArgs e)
        {

            // A worker counts as running whenever the thread object exists, even if it has already
            // finished.
            bool threadRunning = workThread != null;

            if (threadRunning)
            {
                if (workThread != null)
                {
                    // The thread is paused only while the warning box is open, then resumed so it
                    // can see blStop and finish on its own.
                    if (workThread.IsAlive)
                        workThread.Suspend();
                }

                blnStop = true;
                string lv_error_msg = messages.error_waiting_to_finish;
                MessageBoxButtons lv_msg_box1 = MessageBoxButtons.OK;               
                
                MessageBox.Show(lv_error_msg, strMessageBoxCaption, lv_msg_box1, MessageBoxIcon.Warning);

                if (workThread != null)
                {
                    if (workThread.IsAlive)
                        workThread.Resume();
                }
             
            }
            else
            {

                String lv_error_msg = messages.error_halt;
                MessageBoxButtons lv_msg_box1 = MessageBoxButtons.YesNo;
                DialogResult lv_result = MessageBox.Show(lv_error_msg, strMessageBoxCaption, lv_msg_box1, MessageBoxIcon.Question);

                if (lv_result == DialogResult.Yes)
                {
                    // With no thread object, confirming lowers the running count so that Start can
                    // be re-enabled.
                    iRunningThreads--;
                    threadEndDisableSettings(iRunningThreads);
                }    
 

            }
        }
        

        private void lnkWebsite_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(c_PROG_LINK));
        }

        private void BuildRootNode()
        {
            //root

            rootNode = new TreeNode(System.Environment.MachineName, 0, 0);           

            // Image index 2 of the tree image list is used for the source node and index 0 for the
            // root. The Tag holds the path that GetCheckedPaths reads back later.
            TreeNode lv_local_node = new TreeNode(txtSourcePath.Text, 2, 2);
            lv_local_node.Tag = txtSourcePath.Text;   //full path
            lv_local_node.Text = txtSourcePath.Text;   //shortname
                       
            
           
            // The placeholder child gives the source node an expand arrow before its real
            // subfolders are loaded.
            lv_local_node.Nodes.Add(c_PROG_SEL_DIR);
            rootNode.Nodes.Add(lv_local_node);

            // Invoke runs ShowRootTree on the UI thread, so the node building above may run on a
            // worker thread.
            this.Invoke(new MethodInvoker(ShowRootTree));

        }

       

        /// <summary>
        /// Recurses depth first through every node, including the children of unchecked nodes. Each
        /// checked path is added to both current_dirs and the returned list. In folder mode,
        /// current_dirs gets a trailing backslash and the returned list does not.
        /// </summary>
        private List<string> GetCheckedPaths(TreeNodeCollection treenodes, ref List<string> current_dirs)
        {

            List<string> listall = new List<string>();

            if (treenodes != null)
            {
                foreach (TreeNode node in treenodes)
                {
                   


                    if (node.Checked)
                    {  
                        try
                        {                           
                            
                            // A node with a null Tag throws here, and the outer catch skips that
                            // node without stopping the walk.
                            String path = node.Tag.ToString();
                            if (path != null)
                            {
                                FileAttributes attr = (FileAttributes)0;
                                try
                                {
                                     attr = File.GetAttributes(path);
                                }
                                catch
                                {
                                    // A path whose attributes cannot be read is treated as a
                                    // folder. It is then dropped in file mode and kept in folder
                                    // mode.
                                    attr = FileAttributes.Directory;
                                }
                                                       

                                if (bSelectFiles)
                                {
                                   //only files...
                                    if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                                    {
                                        current_dirs.Add(path);
                                        listall.Add(path);
                                    }

                                }
                                else
                                {
                                    //only folders...
                                    if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                                    {

                                        bool exception = false;

                                        if (blMultipleMailboxes)
                                        {
                                            // TreeView levels start at 0: the machine root is 0,
                                            // the source node is 1, and the mailbox nodes are 2.
                                            // Only folders inside a mailbox are collected.
                                            if (node.Level <= 2)
                                                exception = true;
                                        }
                                        else
                                        {
                                            // In single-source mode, only the selected source
                                            // folder itself is left out; its subfolders are still
                                            // collected.
                                            if (path == strSourceDirectory)
                                            {
                                                exception = true;
                                            }                         
                                        }

                                        if (!exception)
                                        {
                                            



                                            // For example, "C:\Mail\Inbox\" becomes
                                            // "C:\Mail\Inbox" in the returned list and
                                            // "C:\Mail\Inbox\" in current_dirs, so neither ends up
                                            // with a doubled delimiter.
                                            String lv_fullpath_clean = path.TrimEnd('\\');
                                            current_dirs.Add(lv_fullpath_clean + c_folder_delimiter);
                                          
                                            listall.Add(lv_fullpath_clean);
                                        }
                                    }       
                                } 
                            }                            
                        }
                        catch
                        {

                        }
                        
                    }
                    // This runs for every node whether or not it is checked, so a checked
                    // subfolder under an unchecked parent is still found.
                    listall.AddRange(GetCheckedPaths(node.Nodes, ref current_dirs));
                }
            }
            return listall;
        }


        private void lblTitle_Click(object sender, EventArgs e)
        {
        }


        /* Drag and Drop*/
        private void MainWindow_DragDrop(object sender, DragEventArgs e)
        {
            string[] e_files = (string[]) e.Data.GetData(DataFormats.FileDrop, false);

            //maximum of 1 directories
            if (e_files.Length != 1)
            {
                MessageBox.Show(this, Properties.Resources.error_only_one_folder);
                return;
            }
            else
            {
                // The saved setting keeps the trimmed path as dropped, while the text box shows it
                // after ToWindowsPath.
                Properties.Settings.Default.last_used_directory = e_files[0].Trim();
                txtSourcePath.Text = ToWindowsPath(e_files[0].Trim());
                return;
            }

        }


        private void MainWindow_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-system drops show the copy cursor; any other data is refused before
            // DragDrop can run.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }


        public static void BypassCertificateError()
        {
            RemoteCertificateValidationCallback pv_plugin = ServicePointManager.ServerCertificateValidationCallback;

            // The callback delegate is created once and cached in a static field.
            if (certificateValidationCallback == null)
            {
                certificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            }
            // Combining keeps any existing callback. A multicast delegate returns the result of
            // its last target, so ValidateServerCertificate decides the outcome. Each call appends
            // the callback again.
            ServicePointManager.ServerCertificateValidationCallback =
                Delegate.Combine(pv_plugin, certificateValidationCallback) as RemoteCertificateValidationCallback;
        }
        private void MainWindow_Load(object sender, EventArgs e)
        {
            
            strTempPath = Path.GetTempPath();

            try
            {
                string lv_date = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                // The folder name is the temp path followed by "MaildirMigrator_tmp_" and a
                // yyyy-MM-dd_HH-mm-ss stamp, so each start-up normally gets its own folder.
                strTempPath = strTempPath + c_EXT_MIGR + c_TMP_NAME + lv_date;

                try
                {                    
                    if (!Directory.Exists(strTempPath))
                    {
                        Directory.CreateDirectory(strTempPath);
                    }
                    else
                    {
                        // A folder with the same stamp is deleted with its contents and recreated,
                        // so the run starts from an empty folder.
                        Directory.Delete(strTempPath, true);
                        Directory.CreateDirectory(strTempPath);
                    }
                }
                catch
                {

                }

                // The delimiter is added even if creation failed, so later code can append file
                // names directly.
                strTempPath = strTempPath + c_folder_delimiter;  
            }
            catch
            {
                
            }


            // This must come after the temp path is built, because LoadSettings copies strTempPath
            // into strLogPath.
            LoadSettings();

            // Called while iRunningThreads is still 0, so Start begins enabled.
            PrepareControls();


            BypassCertificateError();

        }

        private const string c_PROG_LINK = "https://github.com/maildirmigrator/maildirmigrator";
        private const string c_PROG_SEL_DIR = "...";
        private const string c_folder_delimiter = "\\";
        private const string c_EXT_MIGR = "MaildirMigrator";
        private const string c_TMP_NAME = "_tmp_";

        private static RemoteCertificateValidationCallback certificateValidationCallback;
        private System.Threading.Thread workThread;
        /// <summary>
        /// Starts at 0. btnStop_Click lowers it, and threadEndDisableSettings compares it against
        /// 0.
        /// </summary>
        private int iRunningThreads;
        private TreeNode rootNode;
        /// <summary>
        /// When true, GetCheckedPaths collects only files; when false, it collects only folders.
        /// </summary>
        private bool bSelectFiles;
        /// <summary>
        /// Switches GetCheckedPaths from skipping only the source folder to skipping every node at
        /// level 2 or above.
        /// </summary>
        private bool blMultipleMailboxes;
        private string strTempPath;
        private string strMessageBoxCaption = "MaildirMigrator";

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the platform reported no policy errors at all.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private void LoadSettings()
        {
            txtSourcePath.Text = Properties.Settings.Default.last_used_directory;
            // Log output is sent to the session's temp folder, so strTempPath must already be set.
            strLogPath = strTempPath;
        }

        private void PrepareControls()
        {
            this.Text = strMessageBoxCaption;
            treeFolders.PathSeparator = c_folder_delimiter;
            threadEndDisableSettings(iRunningThreads);
        }

        private void ShowRootTree()
        {
            // The tree is cleared first so that repeated builds replace the old root instead of
            // adding a second one.
            treeFolders.Nodes.Clear();
            treeFolders.Nodes.Add(rootNode);
            rootNode.Expand();
        }

        private void threadEndDisableSettings(int running)
        {
            // Start is enabled only when the count is 0 or below; for example, 1 disables it, and
            // 0 or -1 enables it.
            btnConvert.Enabled = running <= 0;
        }

        
    
    }
}
