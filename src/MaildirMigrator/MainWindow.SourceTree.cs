/*
 * Walks a mail directory tree recursively and mirrors it as nodes in the treeViewFolders control.
 * Each node is tagged with the directory it stands for and titled with a count of files marked as
 * coming from Exchange. SourceB takes a directory and the node it maps to, then sorts each
 * immediate subdirectory into one of three kinds: a cur, new or tmp folder folded into one inbox
 * node, a directory flattened into the current node, or an ordinary folder that gets its own node
 * and is descended into. Folder names that start with a dot are split into nested nodes, and
 * existing nodes are reused by name. Errors are swallowed, so an unreadable directory just drops
 * its branch.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MaildirMigrator
{
	public partial class MainWindow : Form
	{
        /// <summary>
        /// Fills curParentNode with nodes for the subdirectories of strDirectory, then calls itself
        /// for each ordinary subdirectory with that subdirectory's node as the new parent. The
        /// depth of curParentNode (TreeNode.Level, zero for a root node) steers the inbox and
        /// flattening rules below, so callers must pass the node that really stands for
        /// strDirectory. The method returns nothing; its only effect is the nodes added to the tree
        /// and the Tag, Name and child changes made on existing nodes.
        /// </summary>
        private void SourceB (string strDirectory, TreeNode curParentNode)
        {
            // The outer catch covers failures such as Directory.GetDirectories throwing on a
            // missing or unreadable directory; in that case no nodes are added for this directory
            // at all.
            try
            {
                // boolIsForInbound marks a subdirectory whose cur, new or tmp name should be
                // gathered into the inbox node instead of being skipped.
                bool boolIsForInbound = false;
                string strMaildirName = string.Empty;
                string strTempString = string.Empty;
                // strMaildirName becomes the last path segment of strDirectory, for example "john"
                // for "D:\mail\john". If there is no backslash it stays empty, and the Length
                // check further down then turns off the same-name flattening rule.
                try
                {
                    int pos1 = strDirectory.LastIndexOf(@"\");
                    if (pos1 != -1)
                    {
                        strMaildirName = strDirectory.Substring(pos1 + 1);
                    }
                }
                catch
                {
                }
                strTempString = string.Empty;
                // Only direct children are listed, and each path is passed through ToWindowsPath
                // so that the backslash searches below work on the converted form.
                string[] strDirectories = Array.ConvertAll(Directory.GetDirectories(strDirectory, "*", SearchOption.TopDirectoryOnly), ToWindowsPath);
                for (int intCounter = 0; intCounter < strDirectories.Length; intCounter++)
                {
                    strTempString = strDirectories[intCounter];
                    // strSubName is the last segment of the subdirectory path, compared
                    // case-insensitively against "cur" and against the parent's own name.
                    string strSubName = string.Empty;
                    try
                    {
                        int pos1 = strTempString.LastIndexOf(@"\");
                        if (pos1 != -1)
                        {
                            strSubName = strTempString.Substring(pos1 + 1);
                        }
                    }
                    catch
                    {
                    }
                    // Reset for every subdirectory, so an inbound decision never carries over from
                    // the previous one.
                    boolIsForInbound = false;
                    if (boolIncludeInboxFolder)
                    {
                        // Two cases flatten a level. Under a depth-2 node, a directory whose only
                        // subdirectory is "cur" is read through that subdirectory. A subdirectory
                        // that repeats its parent's name, as in "...\john\john", is also read
                        // through. In both cases the recursion reuses curParentNode, so no extra
                        // node appears.
                        if (((curParentNode.Level == 2) && (string.Compare(strSubName, "cur", true) == 0) && (strDirectories.Length == 1)) || ((string.Compare(strSubName, strMaildirName, true) == 0) && (strMaildirName.Length > 0)))
                        {
                            SourceB (strTempString, curParentNode);
                            continue;
                        }
                        // With the inbox included, every other subdirectory under a depth-2 node
                        // is treated as inbound. Only those named cur, new or tmp then go into the
                        // inbox branch, and the rest fall through to normal handling.
                        if (curParentNode.Level == 2)
                            boolIsForInbound = true;
                    }
                    else
                        if (strDirectory == strSourceDirectory)
                        {
                            // Without the inbox option, subdirectories of the top source directory
                            // are inbound. The check is an exact, case-sensitive string comparison
                            // with strSourceDirectory.
                            boolIsForInbound = true;
                        }
                        else
                        {
                            // Any other directory counts as inbound once it holds its own cur
                            // subdirectory, which marks it as a maildir in its own right.
                            if (Directory.Exists(strDirectory + @"\cur"))
                            {
                                boolIsForInbound = true;
                            }
                        }
                    if (boolIsForInbound)
                    {
                        // EndsWith checks the exact lowercase suffix, so "CUR" or "New" do not
                        // match here and are handled as ordinary folders instead.
                        if ((strDirectories[intCounter].EndsWith(@"\new")) || (strDirectories[intCounter].EndsWith(@"\cur")) || (strDirectories[intCounter].EndsWith(@"\tmp")))
                        {
                            // From here strTempString is the folder that holds cur, new and tmp,
                            // not the matched subdirectory, so the count covers the whole maildir.
                            strTempString = strDirectory;
                            int countExchangeMaildir = 0;
                            try
                            {
                                string[] possible_subfolder_path_array = Directory.GetFiles (strDirectory, "*", SearchOption.TopDirectoryOnly);
                                // The seven steps work as follows. Step 0 does nothing. Steps 1 to
                                // 3 count files directly inside cur, new and tmp. Steps 4 to 6
                                // count files one level deeper, inside each immediate subdirectory
                                // of cur, new and tmp. A file counts when its name starts with
                                // "Microsoft Exchange v", which is a case-sensitive prefix test.
                                for (int type_subfolder_counter = 0; type_subfolder_counter < 7; type_subfolder_counter++)
                                {
                                    switch (type_subfolder_counter)
                                    {
                                        case 0:
                                            break;
                                        case 1:
                                            // Each step checks that its folder exists first, so a
                                            // maildir that lacks one of the three folders just
                                            // adds nothing for it.
                                            if (Directory.Exists(strTempString + @"\cur"))
                                            {
                                                possible_subfolder_path_array = Directory.GetFiles(strTempString + @"\cur", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    int pos1 = possible_subfolder_path_array[possible_subfolder_path_counter].LastIndexOf(@"\");
                                                    if (pos1 != -1)
                                                    {
                                                        string tempFilename = possible_subfolder_path_array[possible_subfolder_path_counter].Substring(pos1 + 1);
                                                        if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                            countExchangeMaildir++;
                                                    }
                                                }
                                            }
                                            break;
                                        case 2:
                                            if (Directory.Exists(strTempString + @"\new"))
                                            {
                                                possible_subfolder_path_array = Directory.GetFiles(strTempString + @"\new", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    int pos1 = possible_subfolder_path_array[possible_subfolder_path_counter].LastIndexOf(@"\");
                                                    if (pos1 != -1)
                                                    {
                                                        string tempFilename = possible_subfolder_path_array[possible_subfolder_path_counter].Substring(pos1 + 1);
                                                        if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                            countExchangeMaildir++;
                                                    }
                                                }
                                            }
                                            break;
                                        case 3:
                                            if (Directory.Exists(strTempString + @"\tmp"))
                                            {
                                                possible_subfolder_path_array = Directory.GetFiles(strTempString + @"\tmp", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    int pos1 = possible_subfolder_path_array[possible_subfolder_path_counter].LastIndexOf(@"\");
                                                    if (pos1 != -1)
                                                    {
                                                        string tempFilename = possible_subfolder_path_array[possible_subfolder_path_counter].Substring(pos1 + 1);
                                                        if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                            countExchangeMaildir++;
                                                    }
                                                }
                                            }
                                            break;
                                        case 4:
                                            // Each subfolder of cur has its own try, so one
                                            // unreadable subfolder is skipped without losing the
                                            // counts already made.
                                            if (Directory.Exists(strTempString + @"\cur"))
                                            {
                                                string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strTempString + @"\cur", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    try
                                                    {
                                                        string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                        possible_subfolder_path_array = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                        for (int counter = 0; counter < possible_subfolder_path_array.Length; counter++)
                                                        {
                                                            int pos1 = possible_subfolder_path_array[counter].LastIndexOf(@"\");
                                                            if (pos1 != -1)
                                                            {
                                                                string tempFilename = possible_subfolder_path_array[counter].Substring(pos1 + 1);
                                                                if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                    countExchangeMaildir++;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            break;
                                        case 5:
                                            if (Directory.Exists(strTempString + @"\new"))
                                            {
                                                string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strTempString + @"\new", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    try
                                                    {
                                                        string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                        possible_subfolder_path_array = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                        for (int counter = 0; counter < possible_subfolder_path_array.Length; counter++)
                                                        {
                                                            int pos1 = possible_subfolder_path_array[counter].LastIndexOf(@"\");
                                                            if (pos1 != -1)
                                                            {
                                                                string tempFilename = possible_subfolder_path_array[counter].Substring(pos1 + 1);
                                                                if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                    countExchangeMaildir++;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            break;
                                        case 6:
                                            if (Directory.Exists(strTempString + @"\tmp"))
                                            {
                                                string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strTempString + @"\tmp", "*", SearchOption.TopDirectoryOnly);
                                                for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                                {
                                                    try
                                                    {
                                                        string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                        possible_subfolder_path_array = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                        for (int counter = 0; counter < possible_subfolder_path_array.Length; counter++)
                                                        {
                                                            int pos1 = possible_subfolder_path_array[counter].LastIndexOf(@"\");
                                                            if (pos1 != -1)
                                                            {
                                                                string tempFilename = possible_subfolder_path_array[counter].Substring(pos1 + 1);
                                                                if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                    countExchangeMaildir++;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // The inbox node is identified by the parent path plus "\__Inbox__".
                            // This name lets later hits on new or tmp in the same directory find
                            // the node made by the first hit instead of adding a second one.
                            strTempString = strDirectory + @"\__Inbox__";
                            // The title is built as "Archive__" + count + "__". For example, 5
                            // marked files give "Archive__5__".
                            object[] objFolderTitle = { @"Archive", @"__", countExchangeMaildir, @"__" };
                            string strTitle = string.Concat(objFolderTitle);
                            string strInboxNodeFound = strTempString;
                            bool boolFoundNode = false;
                            // The loop is a starts-with test on node Name, ignoring case, because
                            // IndexOf returning 0 means the name begins with the inbox key.
                            for (int intCounter2 = 0; intCounter2 < curParentNode.Nodes.Count; intCounter2++)
                            {
                                string tempString = curParentNode.Nodes[intCounter2].Name;
                                if (tempString.IndexOf (strInboxNodeFound, 0, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    boolFoundNode = true;
                                    // An existing inbox node gets its Tag reset to the inbox path
                                    // with a trailing backslash. It is then handed to
                                    // FindExchangeMaildirSubfolders together with the newly
                                    // computed title.
                                    curParentNode.Nodes[intCounter2].Tag = strTempString + @"\";
                                    FindExchangeMaildirSubfolders (curParentNode.Nodes[intCounter2], strTitle);
                                    break;
                                }
                            }
                            if (!boolFoundNode)
                            {
                                // Control.Invoke runs Add1 on the thread that owns the tree view
                                // and waits for it to finish. The new node is read from AddNode
                                // straight afterwards, so the Invoke call and that read must stay
                                // together.
                                this.treeViewFolders.Invoke(new Add(Add1), curParentNode, strTitle, 2, 2);
                                TreeNode curNode = this.AddNode;
                                curNode.Tag = strTempString + @"\";
                                // Name is set to the inbox key so the lookup above finds this node
                                // when the next of cur, new or tmp in the same directory is met.
                                curNode.Name = strInboxNodeFound;
                            }
                            // Inbound cur, new and tmp folders never get an ordinary node of their
                            // own and are not descended into.
                            continue;
                        }
                    }
                    else
                    {
                        // In a directory that is not inbound, cur, new and tmp are skipped
                        // entirely. No node is made for them and their files are not walked.
                        if ((strDirectories[intCounter].EndsWith(@"\new"))
                            || (strDirectories[intCounter].EndsWith(@"\cur"))
                            || (strDirectories[intCounter].EndsWith(@"\tmp")))
                            continue;
                    }
                    // The stop flag is checked once per subdirectory, before any node is made for
                    // it. Nodes already added stay in the tree.
                    if (boolStopMigration)
                        break;
                    string folderName = string.Empty;
                    int pos2 = (strDirectories[intCounter]).ToString().LastIndexOf(@"\");
                    if (pos2 != -1)
                    {
                        folderName = (strDirectories[intCounter]).ToString().Substring(pos2 + 1);
                    }
                    // Any failure for one subdirectory, such as an access error while listing,
                    // drops that subdirectory and its whole branch. The loop then continues with
                    // the next one.
                    try
                    {
                        string[] str_Messages = Directory.GetFiles(strDirectories[intCounter], "*", SearchOption.AllDirectories);
                        bool boolExchange = false;
                        // The end value picks how many counting steps run. The value 7 runs all of
                        // them. The value 1 runs only step 0, which tests top-level files. The
                        // value 1 is used directly under a depth-1 node when the inbox is
                        // included, and for a folder named exactly "cur".
                        int subfolder_type_counter_end = 7;
                        if ((boolIncludeInboxFolder) && (curParentNode.Level == 1))
                            subfolder_type_counter_end = 1;
                        if (folderName == @"cur")
                        {
                            subfolder_type_counter_end = 1;
                        }
                        int countExchangeMaildir = 0;
                        try
                        {
                            for (int subfolder_type_counter = 0; subfolder_type_counter < subfolder_type_counter_end; subfolder_type_counter++)
                            {
                                switch (subfolder_type_counter)
                                {
                                    case 0:
                                        // Step 0 tests each file directly in the subdirectory with
                                        // IsExchangeMessage instead of the filename prefix. A file
                                        // that makes that call throw counts as not Exchange, and
                                        // the stop flag ends this step early.
                                        str_Messages = Directory.GetFiles(strDirectories[intCounter], "*", SearchOption.TopDirectoryOnly);
                                        for (int message_counter2 = 0; message_counter2 < str_Messages.Length; message_counter2++)
                                        {
                                            if (boolStopMigration)
                                                break;
                                            string curFile = str_Messages[message_counter2];
                                            boolExchange = false;
                                            try
                                            {
                                                boolExchange = IsExchangeMessage(curFile);
                                            }
                                            catch
                                            {
                                            }
                                            if (boolExchange)
                                            {
                                                countExchangeMaildir++;
                                            }
                                        }
                                        break;
                                    case 1:
                                        // Steps 1 to 6 repeat the inbox counting, this time on the
                                        // subdirectory's own cur, new and tmp folders and their
                                        // immediate subfolders, using the "Microsoft Exchange v"
                                        // name prefix.
                                        if (Directory.Exists(strDirectories[intCounter] + @"\cur"))
                                        {
                                            str_Messages = Directory.GetFiles(strDirectories[intCounter] + @"\cur", "*", SearchOption.TopDirectoryOnly);
                                            for (int message_counter2 = 0; message_counter2 < str_Messages.Length; message_counter2++)
                                            {
                                                int pos1 = str_Messages[message_counter2].LastIndexOf(@"\");
                                                if (pos1 != -1)
                                                {
                                                    string tempFilename = str_Messages[message_counter2].Substring(pos1 + 1);
                                                    if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                        countExchangeMaildir++;
                                                }
                                            }
                                        }
                                        break;
                                    case 2:
                                        if (Directory.Exists(strDirectories[intCounter] + @"\new"))
                                        {
                                            str_Messages = Directory.GetFiles(strDirectories[intCounter] + @"\new", "*", SearchOption.TopDirectoryOnly);
                                            for (int message_counter2 = 0; message_counter2 < str_Messages.Length; message_counter2++)
                                            {
                                                int pos1 = str_Messages[message_counter2].LastIndexOf(@"\");
                                                if (pos1 != -1)
                                                {
                                                    string tempFilename = str_Messages[message_counter2].Substring(pos1 + 1);
                                                    if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                        countExchangeMaildir++;
                                                }
                                            }
                                        }
                                        break;
                                    case 3:
                                        if (Directory.Exists(strDirectories[intCounter] + @"\tmp"))
                                        {
                                            str_Messages = Directory.GetFiles(strDirectories[intCounter] + @"\tmp", "*", SearchOption.TopDirectoryOnly);
                                            for (int message_counter2 = 0; message_counter2 < str_Messages.Length; message_counter2++)
                                            {
                                                int pos1 = str_Messages[message_counter2].LastIndexOf(@"\");
                                                if (pos1 != -1)
                                                {
                                                    string tempFilename = str_Messages[message_counter2].Substring(pos1 + 1);
                                                    if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                        countExchangeMaildir++;
                                                }
                                            }
                                        }
                                        break;
                                    case 4:
                                        // As in the inbox count, each subfolder is read in its own
                                        // try so one failure only loses that subfolder's files.
                                        if (Directory.Exists(strDirectories[intCounter] + @"\cur"))
                                        {
                                            string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strDirectories[intCounter] + @"\cur", "*", SearchOption.TopDirectoryOnly);
                                            for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                            {
                                                try
                                                {
                                                    string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                    str_Messages = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                    for (int counter = 0; counter < str_Messages.Length; counter++)
                                                    {
                                                        int pos1 = str_Messages[counter].LastIndexOf(@"\");
                                                        if (pos1 != -1)
                                                        {
                                                            string tempFilename = str_Messages[counter].Substring(pos1 + 1);
                                                            if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                countExchangeMaildir++;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        break;
                                    case 5:
                                        if (Directory.Exists(strDirectories[intCounter] + @"\new"))
                                        {
                                            string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strDirectories[intCounter] + @"\new", "*", SearchOption.TopDirectoryOnly);
                                            for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                            {
                                                try
                                                {
                                                    string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                    str_Messages = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                    for (int counter = 0; counter < str_Messages.Length; counter++)
                                                    {
                                                        int pos1 = str_Messages[counter].LastIndexOf(@"\");
                                                        if (pos1 != -1)
                                                        {
                                                            string tempFilename = str_Messages[counter].Substring(pos1 + 1);
                                                            if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                countExchangeMaildir++;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        break;
                                    case 6:
                                        if (Directory.Exists(strDirectories[intCounter] + @"\tmp"))
                                        {
                                            string[] subfolder_possible_subfolder_path_array = Directory.GetDirectories(strDirectories[intCounter] + @"\tmp", "*", SearchOption.TopDirectoryOnly);
                                            for (int possible_subfolder_path_counter = 0; possible_subfolder_path_counter < subfolder_possible_subfolder_path_array.Length; possible_subfolder_path_counter++)
                                            {
                                                try
                                                {
                                                    string tempPath = subfolder_possible_subfolder_path_array[possible_subfolder_path_counter];
                                                    str_Messages = Directory.GetFiles(tempPath, "*", SearchOption.TopDirectoryOnly);
                                                    for (int counter = 0; counter < str_Messages.Length; counter++)
                                                    {
                                                        int pos1 = str_Messages[counter].LastIndexOf(@"\");
                                                        if (pos1 != -1)
                                                        {
                                                            string tempFilename = str_Messages[counter].Substring(pos1 + 1);
                                                            if (tempFilename.IndexOf(@"Microsoft Exchange v", 0) == 0)
                                                                countExchangeMaildir++;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // The title is built as the folder name, "__", the count and "__". For
                        // example, a folder "Sent" with 3 marked files becomes "Sent__3__".
                        object[] objFolderTitle = { folderName, @"__", countExchangeMaildir, @"__" };
                        string strTitle = string.Concat(objFolderTitle);
                        // Directly under a depth-1 node with the inbox included, the title is the
                        // bare folder name with no count. This matches step 0 being the only
                        // counting step there.
                        if ((boolIncludeInboxFolder) && (curParentNode.Level == 1))
                            strTitle = folderName;
                        // A leading dot marks a nested folder name. The dot is dropped and the
                        // remaining dots become backslashes, so ".Work.Projects" with a count of 2
                        // becomes "Work\Projects__2__". A title that is only "." is left as it is.
                        if (strTitle.IndexOf('.') == 0)
                        {
                            if (strTitle.Length > 1)
                            {
                                strTitle = strTitle.Substring(1);
                                strTitle = strTitle.Replace('.', '\\');
                            }
                        }
                        TreeNode curNodeParent = null;
                        // Each backslash in the title adds one nesting level. Every segment but
                        // the last names an intermediate node, and the last names the node for
                        // this directory.
                        string strRemainingPath = strTitle;
                        int posSeparator = strRemainingPath.IndexOf('\\');
                        if (posSeparator != -1)
                        {
                            TreeNode tempParent = curParentNode;
                            // For example, "Work\Projects__2__" is handled in two passes. The
                            // first pass takes "Work" and leaves "Projects__2__". The second pass
                            // finds no backslash and handles that text as the final node.
                            while (posSeparator != -1)
                            {
                                posSeparator = strRemainingPath.IndexOf('\\');
                                if (posSeparator != -1)
                                {
                                    string strPartName = strRemainingPath.Substring(0, posSeparator);
                                    strRemainingPath = strRemainingPath.Remove(0, posSeparator + 1);
                                    bool boolFoundNameProper = false;
                                    // The loop condition limits this search to the first segment,
                                    // while tempParent is still curParentNode. Appending "__" to
                                    // both sides makes "Work" match a node named "Work" or
                                    // "Work__5__", but not one named "Workshop__1__".
                                    for (int propercounter2 = 0; (tempParent == curParentNode) && (propercounter2 < curParentNode.Nodes.Count); propercounter2++)
                                    {
                                        if ((curParentNode.Nodes[propercounter2].Name + @"__").IndexOf(strPartName + @"__", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            boolFoundNameProper = true;
                                            tempParent = curParentNode.Nodes[propercounter2];
                                            break;
                                        }
                                    }
                                    // Segments after the first are looked up among the children of
                                    // the node found or made for the segment before. For the first
                                    // segment this block is skipped, so a missing first segment is
                                    // created directly under curParentNode.
                                    if ((!boolFoundNameProper) && (tempParent != curParentNode))
                                    {
                                        for (int propercounter2 = 0; propercounter2 < tempParent.Nodes.Count; propercounter2++)
                                        {
                                            if ((tempParent.Nodes[propercounter2].Name + @"__").IndexOf(strPartName + @"__", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                boolFoundNameProper = true;
                                                tempParent = tempParent.Nodes[propercounter2];
                                                break;
                                            }
                                        }
                                    }
                                    if (!boolFoundNameProper)
                                    {
                                        // A missing intermediate level gets a node with an empty
                                        // Tag, because no directory of its own stands behind it.
                                        this.treeViewFolders.Invoke(new Add(Add1), tempParent, strPartName, 2, 2);
                                        TreeNode curNode = this.AddNode;
                                        curNode.Tag = @"";
                                        tempParent = curNode;
                                    }
                                }
                                else
                                {
                                    // The final segment, count suffix included, is looked up by
                                    // key among tempParent's children. A match is reused as it is
                                    // and keeps its existing Tag.
                                    if (!tempParent.Nodes.ContainsKey(strRemainingPath))
                                    {
                                        this.treeViewFolders.Invoke(new Add(Add1), tempParent, strRemainingPath, 2, 2);
                                        curNodeParent = this.AddNode;
                                        // The Tag holds the subdirectory path with a trailing
                                        // backslash, the same form used for the inbox node.
                                        curNodeParent.Tag = strDirectories[intCounter] + @"\";
                                    }
                                    else
                                        curNodeParent = tempParent.Nodes[strRemainingPath];
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without a backslash, an existing child whose Name equals the title,
                            // ignoring case, is reused. Otherwise a new node is added and tagged
                            // with the subdirectory path.
                            bool boolFoundNode = false;
                            for (int intCounter2 = 0; intCounter2 < curParentNode.Nodes.Count; intCounter2++)
                            {
                                string tempString = curParentNode.Nodes[intCounter2].Name;
                                if (string.Compare(tempString, strTitle, true) == 0)
                                {
                                    boolFoundNode = true;
                                    curNodeParent = curParentNode.Nodes[intCounter2];
                                    break;
                                }
                            }
                            if (!boolFoundNode)
                            {
                                this.treeViewFolders.Invoke(new Add(Add1), curParentNode, strTitle, 2, 2);
                                curNodeParent = this.AddNode;
                                curNodeParent.Tag = strDirectories[intCounter] + @"\";
                            }
                        }
                        // The recursion uses the node just found or created, so the subdirectory's
                        // own folders nest under it. For a dotted name that is the deepest node of
                        // the split path.
                        SourceB(strDirectories[intCounter], curNodeParent);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
