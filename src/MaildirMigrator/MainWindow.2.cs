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


using MailBee.Security;
using MailBee.SmtpMail;
using MailBee.Mime;
using MailBee.ImapMail;
using MailBee.Outlook;
using MailBee;


namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {


        private void btnStop_Click(object sender, EventArgs e)
        {

            bool threadRunning = c02a09a7aba64d5432d2a5cb86e5207c5 != null;

            if (threadRunning)
            {
                if (c02a09a7aba64d5432d2a5cb86e5207c5 != null)
                {
                    if (c02a09a7aba64d5432d2a5cb86e5207c5.IsAlive)
                        c02a09a7aba64d5432d2a5cb86e5207c5.Suspend();
                }

                c3626c55499dbbf5fa8b00cedd6930bb6 = true;
                string lv_error_msg = messages.error_waiting_to_finish;
                MessageBoxButtons lv_msg_box1 = MessageBoxButtons.OK;               
                
                DialogResult lv_result = MessageBox.Show(lv_error_msg, c14718e18ee8eeed2427b55922313b01c, lv_msg_box1, MessageBoxIcon.Warning);

                if (c02a09a7aba64d5432d2a5cb86e5207c5 != null)
                {
                    if (c02a09a7aba64d5432d2a5cb86e5207c5.IsAlive)
                        c02a09a7aba64d5432d2a5cb86e5207c5.Resume();
                }
             
            }
            else
            {

                String lv_error_msg = messages.error_halt;
                MessageBoxButtons lv_msg_box1 = MessageBoxButtons.YesNo;
                DialogResult lv_result = MessageBox.Show(lv_error_msg, c14718e18ee8eeed2427b55922313b01c, lv_msg_box1, MessageBoxIcon.Question);

                if (lv_result == DialogResult.Yes)
                {
                    c6c683b881a7db9f17e1d558dfbe1470b--;
                    threadEndDisableSettings(c6c683b881a7db9f17e1d558dfbe1470b);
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

            c2f76d2b6421d14e115fa401bd6c6f8a7 = new TreeNode(System.Environment.MachineName, 0, 0);           

            TreeNode lv_local_node = new TreeNode(c78c24d1506e0c7d453a4b810cedfa78a.Text, 2, 2);
            lv_local_node.Tag = c78c24d1506e0c7d453a4b810cedfa78a.Text;   //full path
            lv_local_node.Text = c78c24d1506e0c7d453a4b810cedfa78a.Text;   //shortname
                       
            
           
            TreeNode a_empty_node = lv_local_node.Nodes.Add(c_PROG_SEL_DIR);
            c2f76d2b6421d14e115fa401bd6c6f8a7.Nodes.Add(lv_local_node);

            Object obj = this.Invoke(new MethodInvoker(ShowRootTree));

        }

       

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
                                    attr = FileAttributes.Directory;
                                }
                                                       

                                if (cf9d35e2ce8efac8fcb404bca92372586)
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

                                        if (cdf9d2d34bef5390d519079c871f276a2)
                                        {
                                            if (node.Level <= 2)
                                                exception = true;
                                        }
                                        else
                                        {
                                            if (path == strSourceDirectory)
                                            {
                                                exception = true;
                                            }                         
                                        }

                                        if (!exception)
                                        {
                                            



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
                DialogResult lv_data = MessageBox.Show(this, Properties.Resources.error_only_one_folder);
                return;
            }
            else
            {
                Properties.Settings.Default.last_used_directory = e_files[0].Trim();
                c78c24d1506e0c7d453a4b810cedfa78a.Text = ToWindowsPath(e_files[0].Trim());
                return;
            }

        }


        private void MainWindow_DragEnter(object sender, DragEventArgs e)
        {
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

            if (c4852244f0f46f74c850619256d2bb228 == null)
            {
                c4852244f0f46f74c850619256d2bb228 = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            }
            ServicePointManager.ServerCertificateValidationCallback =
                Delegate.Combine(pv_plugin, c4852244f0f46f74c850619256d2bb228) as RemoteCertificateValidationCallback;
        }
        private void MainWindow_Load(object sender, EventArgs e)
        {
            
            c8f171e6749fa21600e99245905eae7fd = Path.GetTempPath();

            try
            {
                string lv_date = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                c8f171e6749fa21600e99245905eae7fd = c8f171e6749fa21600e99245905eae7fd + c_EXT_MIGR + c_TMP_NAME + lv_date;

                try
                {                    
                    if (!Directory.Exists(c8f171e6749fa21600e99245905eae7fd))
                    {
                        DirectoryInfo di = Directory.CreateDirectory(c8f171e6749fa21600e99245905eae7fd);
                    }
                    else
                    {
                        Directory.Delete(c8f171e6749fa21600e99245905eae7fd, true);
                        DirectoryInfo di = Directory.CreateDirectory(c8f171e6749fa21600e99245905eae7fd);
                    }
                }
                catch
                {

                }

                c8f171e6749fa21600e99245905eae7fd = c8f171e6749fa21600e99245905eae7fd + c_folder_delimiter;  
            }
            catch
            {
                
            }


            LoadSettings();

            PrepareControls();


            BypassCertificateError();

        }

        private const string c_PROG_LINK = "https://github.com/maildirmigrator/maildirmigrator";
        private const string c_PROG_SEL_DIR = "...";
        private const string c_folder_delimiter = "\\";
        private const string c_EXT_MIGR = "MaildirMigrator";
        private const string c_TMP_NAME = "_tmp_";

        private static RemoteCertificateValidationCallback c4852244f0f46f74c850619256d2bb228;
        private System.Threading.Thread c02a09a7aba64d5432d2a5cb86e5207c5;
        private int c6c683b881a7db9f17e1d558dfbe1470b;
        private TreeNode c2f76d2b6421d14e115fa401bd6c6f8a7;
        private bool cf9d35e2ce8efac8fcb404bca92372586;
        private bool cdf9d2d34bef5390d519079c871f276a2;
        private string c8f171e6749fa21600e99245905eae7fd;
        private string c14718e18ee8eeed2427b55922313b01c = "MaildirMigrator";

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private void LoadSettings()
        {
            c78c24d1506e0c7d453a4b810cedfa78a.Text = Properties.Settings.Default.last_used_directory;
            strLogPath = c8f171e6749fa21600e99245905eae7fd;
        }

        private void PrepareControls()
        {
            this.Text = c14718e18ee8eeed2427b55922313b01c;
            treeFolders.PathSeparator = c_folder_delimiter;
            threadEndDisableSettings(c6c683b881a7db9f17e1d558dfbe1470b);
        }

        private void ShowRootTree()
        {
            treeFolders.Nodes.Clear();
            treeFolders.Nodes.Add(c2f76d2b6421d14e115fa401bd6c6f8a7);
            c2f76d2b6421d14e115fa401bd6c6f8a7.Expand();
        }

        private void threadEndDisableSettings(int running)
        {
            btnConvert.Enabled = running <= 0;
        }

        
    
    }
}
