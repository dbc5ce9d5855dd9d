using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;

namespace MaildirMigrator
{
    /// <summary>
    /// The Filters and Log tabs' buttons, the tree's menu, and the Mapping tab: its destination choice and the destination folder a row gives the run.
    /// </summary>
    public partial class MainWindow : Form
    {
        private void btnApplyFilters_Click(object sender, EventArgs e)
        {
            chkUseFilters.Checked = true;
        }

        private void btnResetFilters_Click(object sender, EventArgs e)
        {
            ResetFilters(pnlFilters.Controls);
            // Every field is cleared before filtering is switched off.
            chkUseFilters.Checked = false;
        }

        private void ResetFilters(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                // Only check boxes, text boxes and group boxes are handled; children of any other
                // container keep their values.
                if (control is CheckBox)
                    ((CheckBox)control).Checked = false;
                else if (control is TextBox)
                    control.Text = string.Empty;
                else if (control is GroupBox)
                    ResetFilters(control.Controls);
            }
        }

        /// <summary>Browse… beside the exclude box: the chosen folder's name joins the names it lists.</summary>
        private void btnBrowseExclude_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The trailing separator is trimmed first so the last name is still found:
                // "C:\Mail\Archive\" gives "Archive". A drive root such as "C:\" gives "C:".
                string strName = ToWindowsPath(folderBrowserDialog.SelectedPath).TrimEnd('\\');
                strName = strName.Substring(strName.LastIndexOf('\\') + 1);
                // Names are joined with a bare comma, and a name already listed is added again.
                txtExcludeFolders.Text = txtExcludeFolders.Text.Length == 0 ? strName : txtExcludeFolders.Text + "," + strName;
            }
        }

        /// <summary>Each line the run's log writer writes is a row of the Log tab, its text in the first column; the runs write from their threads.</summary>
        private void AddLogRow(string logMessage)
        {
            // A worker thread posts the row without waiting, and rows keep the order they were
            // posted in.
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new Action<string>(AddLogRow), logMessage);
                return;
            }
            dgvLog.Rows.Add(logMessage);
        }

        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            if (saveFileDialogLog.ShowDialog() == DialogResult.OK)
            {
                List<string> lines = new List<string>();
                foreach (DataGridViewRow row in dgvLog.Rows)
                    lines.Add(Convert.ToString(row.Cells[0].Value));
                File.WriteAllLines(saveFileDialogLog.FileName, lines);
            }
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            dgvLog.Rows.Clear();
        }

        /// <summary>Ticks or unticks every node; each goes through the tree's AfterCheck as a click does.</summary>
        private void CheckNodes(TreeNodeCollection nodes, bool blnChecked)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = blnChecked;
                CheckNodes(node.Nodes, blnChecked);
            }
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            CheckNodes(treeFolders.Nodes, true);
        }

        private void mnuUnselectAll_Click(object sender, EventArgs e)
        {
            CheckNodes(treeFolders.Nodes, false);
        }

        private void mnuExpandAll_Click(object sender, EventArgs e)
        {
            treeFolders.ExpandAll();
        }

        private void mnuCollapseAll_Click(object sender, EventArgs e)
        {
            treeFolders.CollapseAll();
        }

        private void mnuSelectFolder_Click(object sender, EventArgs e)
        {
            if (treeFolders.SelectedNode != null)
                treeFolders.SelectedNode.Checked = true;
        }

        private void mnuUnselectFolder_Click(object sender, EventArgs e)
        {
            if (treeFolders.SelectedNode != null)
                treeFolders.SelectedNode.Checked = false;
        }

        private void DstRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // When neither Office 365 nor Exchange is ticked, the destination is Lotus.
            if (rbDestOffice365.Checked)
                dRadioButton = DstRadioButton.Office365;
            else if (rbDestExchange.Checked)
                dRadioButton = DstRadioButton.Exchange;
            else
                dRadioButton = DstRadioButton.Lotus;
        }

        /// <summary>
        /// The destination folder of the run's folder at index: when the mapping grid's row of that folder was given another
        /// destination, the folder Migrate collected from it (arrStrSelectedFolders); else strFolder, the run's own.
        /// </summary>
        private string MappedFolder(int index, string strFolder)
        {
            try
            {
                DataGridViewRow row = dataGridView1.Rows[index];
                // The row counts only while its source cell still equals this run's folder at the
                // same index, its destination cell differs from its source, and the collected name
                // isn't "users". An index past the grid, a missing row or an empty collected name
                // falls into the empty catch, and strFolder is returned.
                if (Equals(row.Cells[0].Value, srcFoldersList[index]) && !Equals(row.Cells[1].Value, row.Cells[0].Value) && arrStrSelectedFolders[index] != "users")
                    return arrStrSelectedFolders[index].Trim();
            }
            catch
            {
            }
            return strFolder;
        }

        /// <summary>Exchange: a mapped folder goes to the mailbox folder of its destination's name ("Deleted Messages": Deleted Items).</summary>
        private ExchangeFolderInfo MappedMailboxFolder(int index, ExchangeFolderInfo objDestEWSFolder)
        {
            // Null goes in as the fallback, so a null result means the row gives no other
            // destination and the run's own folder stays.
            string strFolder = MappedFolder(index, null);
            if (strFolder == null)
                return objDestEWSFolder;
            // An empty name and "Deleted Messages" both go to Deleted Items rather than to a new
            // folder.
            if (strFolder.Length == 0 || strFolder == StringResources.Deleted_Messages)
                return Client.GetFolderInfo(Mailbox.DeletedItemsUri);
            ExchangeFolderInfo objMappedFolder;
            // The mailbox root is searched first; a folder is created only when none of that name
            // exists, so repeated runs reuse it.
            Client.FolderExists(Mailbox.RootUri, strFolder, out objMappedFolder);
            return objMappedFolder ?? Client.CreateFolder(Mailbox.RootUri, strFolder);
        }
    }
}
