/*
 * Handles main-window events: choosing a source folder, cascading check marks through the folder
 * tree, hiding check boxes on top-level tree nodes, and opening web pages. Choosing a source
 * folder takes two steps in order: a help dialog must report a click before the folder picker
 * opens. The chosen path is stored in the form's shared fields `txtSourcePath`,
 * `strSourceDirectory` and `bSelectFiles`. Hiding check boxes relies on the `TreeNodeExtensions`
 * class, which sends a Win32 message that clears a node's state image.
 */
#pragma warning disable CA1416
using System;
using System.Windows.Forms;
using System.Diagnostics;
using MaildirMigrator.Source_Files;
using FolderSelect;

namespace MaildirMigrator
{
    public partial class MainWindow : Form
    {
        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        private void label_ExpandCollapseConvert_MouseDown(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        private void ExpandLeftTOBoth_MouseDown(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        /// <summary>
        /// Shows the help dialog first; the folder picker opens only when the help dialog reports a
        /// click.
        /// </summary>
        private void btnSelectFolderFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AddFolderHelp Help = new AddFolderHelp();
                Help.ShowDialog();
                // Copied even when the user doesn't go on to pick a folder, so closing the help
                // dialog still updates the multiple-mailbox choice.
                blMultipleMailboxes = Help.blMultipleUsers;
                if (Help.blClicked)
                {
                    FolderSelectDialog fsd = new FolderSelectDialog();
                    // `ShowDialog` takes this form's handle as owner and returns true only when
                    // the user confirms a folder.
                    if (fsd.ShowDialog(Handle))
                    {
                        txtSourcePath.Text = fsd.FileName;
                        // Both the text box and `strSourceDirectory` get the same path, and
                        // `bSelectFiles` is cleared because the source is now a folder.
                        bSelectFiles = false;
                        strSourceDirectory = fsd.FileName;
                    }
                }
            }
            catch
            {
                // Any exception from either dialog ends the attempt without changing the source
                // fields; only the wait label is hidden.
                lbl_imgmsg_wait.Visible = false;
            }
        }
        private void gtSKU_KeyUp(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Cascades a node's check state down its whole subtree. Setting `Checked` on a child
        /// raises `AfterCheck` again for that child, so each level handles the next one down.
        /// </summary>
        private void treeFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {            
            // Expands the node and all its descendants so the cascaded check marks are visible.
            e.Node.ExpandAll();
            // Leaf nodes have nothing to cascade to.
            if (e.Node.Nodes.Count != 0)
            {
                if (e.Node.Checked == true)
                    CheckChildren(e.Node);
                else
                    UncheckChildren(e.Node);
            }
        }
        /// <summary>
        /// Sets only the direct children to the parent's state; deeper levels are reached through
        /// the `AfterCheck` events those assignments raise.
        /// </summary>
        private void CheckChildren(TreeNode rootNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                node.Checked = rootNode.Checked;
            }
        }
        /// <summary>
        /// Does the same copy as `CheckChildren`, so an unchecked parent clears its children, and
        /// through re-raised events their descendants too.
        /// </summary>
        private void UncheckChildren(TreeNode rootNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                node.Checked = rootNode.Checked;
            }
        }
        private void TreeFiles_AfterCheck(object sender, TreeViewEventArgs e)
        {
            
        }
        /// <summary>
        /// Runs on each node draw, so top-level nodes lose their check box every time they are
        /// painted, not only once.
        /// </summary>
        private void Choose_Location_Folder_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Node.HideCheckBox();
            }
            // Tells the control to draw the node itself after the check box has been removed.
            e.DrawDefault = true;
        }
        private void Choose_Location_Folder_Click_1(object sender, EventArgs e)
        {

        }
        private void Exclude_subject_with_test_SAP_Tools_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void Exclude_Folders_Name_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void Email_Address_Filter_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void Exclude_subject_with_test_SAP_Tools_CheckedChanged_1(object sender, EventArgs e)
        {
            
        }
        private void textBox33_TextChanged(object sender, EventArgs e)
        {
            
        }
        private void textBox32_Paint(object sender, PaintEventArgs e)
        {
            
        }
        private void textBox31_TextChanged(object sender, EventArgs e)
        {
            
        }
        private void textBox30_Paint(object sender, EventArgs e)
        {
            
        }
        private void Email_Address_Filter_CheckedChanged_1(object sender, PaintEventArgs e)
        {
            
        }
        private void flowLayoutPanel1_Paint(object sender, EventArgs e)
        {
            
        }
        private void radioButton14_CheckedChanged(object sender, PaintEventArgs e)
        {
            
        }
        private void Exclude_Email_Address_Filter_Paint(object sender, PaintEventArgs e)
        {
            
        }
        private void Exclude_Email_Address_Filter_CheckedChanged(object sender, PaintEventArgs e)
        {
            
        }
        private void textBox35_TextChanged(object sender, EventArgs e)
        {
            
        }
        private void listBox8_Paint(object sender, PaintEventArgs e)
        {
            
        }
        private void radioButton13_CheckedChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }
        private void groupBoxGetFiles_Paint(object sender, EventArgs e)
        {
            
        }
        private void cbo_type_of_e_FormClosing(object sender, EventArgs e)
        {
            
        }
        private void orderby_newest_second_file_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void orderby_newest_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void orderby_newest_second_file_CheckedChanged_1(object sender, EventArgs e)
        {
            
        }
        private void orderby_newest_CheckedChanged_1(object sender, PaintEventArgs e)
        {
            
        }
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        private void label_ExpandCollapseConvert_MouseDown_1(object sender, EventArgs e)
        {
            
        }
        private void ExpandSourceNameToNorth2_MouseDown(object sender, EventArgs e)
        {
            
        }
        private void Chilkat_ExpandSourceNameToNorth2_MouseDown(object sender, EventArgs e)
        {
            
        }
        private void eWS_Filesfrombasicstructure_Click(object sender, EventArgs e)
        {
            
        }
        private void exchangeEWSDownloadtoolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }
        private void msOfficeOutlookProSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void eWS_Filesfrombasicstructure_MouseDown(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands the link target to `Process.Start` so it opens outside the application.
            System.Diagnostics.Process.Start (new ProcessStartInfo("https://aka.ms/eus")); 
        }

        private void exchangeEWSDownloadtoolToolStripMenuItem_MouseDown(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo("https://learn.microsoft.com/en-us/exchange/client-developer/exchange-web-services/download-and-install-ews-managed-api-2-2"));
        }

        private void msOfficeOutlookProSoftwareToolStripMenuItem_MouseDown(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.microsoft.com/en-ww/microsoft-365/outlook/outlook-pro-software?activetab=tab%3aprimaryr1"));
        }
        private void orderby_newest_Click(object sender, System.EventArgs e)
        {

        }
    }

    /// <summary>
    /// Adds a tree-node extension that removes a node's check box by clearing its state image
    /// through a native tree-view message.
    /// </summary>
    internal static class TreeNodeExtensions
    {
        /// <summary>
        /// Tells the control that only the `state` and `stateMask` fields of the item are
        /// meaningful.
        /// </summary>
        private const int TVIF_STATE = 0x8;
        /// <summary>
        /// Selects bits 12–15, where the tree view stores the state image index that draws the
        /// check box.
        /// </summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        /// <summary>
        /// The tree-view message base plus 63 gives the Unicode set-item message.
        /// </summary>
        private const int TVM_SETITEM = 0x1100 + 63;

        /// <summary>
        /// Sequential layout keeps the field order identical to the native item structure so
        /// marshaling lines up.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Sends the message synchronously to the tree view's window and returns its result, which
        /// is ignored here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>Takes the check box off a tree node (Windows' tree view state images).</summary>
        public static void HideCheckBox(this TreeNode node)
        {
            try
            {
                // With the mask limited to the state image bits, a state of 0 sets the image index
                // to 0. Index 0 means no image, so the check box disappears while the other state
                // bits stay unchanged.
                TVITEM item = new TVITEM { hItem = node.Handle, mask = TVIF_STATE, stateMask = TVIS_STATEIMAGEMASK, state = 0 };
                // The message goes to the owning tree view's handle and identifies the node by its
                // own handle in `hItem`.
                SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref item);
            }
            catch
            {
            }
        }
    }
}
