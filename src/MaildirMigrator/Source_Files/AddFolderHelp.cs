/*
 * A fixed-size dialog whose OK and Cancel buttons, also bound to Enter and Escape, set its
 * DialogResult. On closing, the outcome and the chosen radio button are copied into two public
 * fields.
 */
using System;
using System.Windows.Forms;

namespace MaildirMigrator.Source_Files
{
    /// <summary>
    /// Asked before the folder dialog: is the source one mail folder, or a folder of users' mailboxes?
    /// </summary>
    public class AddFolderHelp : Form
    {
        public bool blMultipleUsers;
        public bool blClicked;

        private RadioButton rbSingleFolder;
        private RadioButton rbMultipleUsers;
        private Button btnOK;
        private Button btnCancel;

        public AddFolderHelp()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rbSingleFolder = new System.Windows.Forms.RadioButton();
            this.rbMultipleUsers = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbSingleFolder
            // 
            this.rbSingleFolder.AutoSize = true;
            this.rbSingleFolder.Checked = true;
            this.rbSingleFolder.Location = new System.Drawing.Point(15, 15);
            this.rbSingleFolder.Name = "rbSingleFolder";
            this.rbSingleFolder.Size = new System.Drawing.Size(200, 17);
            this.rbSingleFolder.TabIndex = 0;
            this.rbSingleFolder.TabStop = true;
            this.rbSingleFolder.Text = "One mail folder";
            this.rbSingleFolder.UseVisualStyleBackColor = true;
            // 
            // rbMultipleUsers
            // 
            this.rbMultipleUsers.AutoSize = true;
            this.rbMultipleUsers.Location = new System.Drawing.Point(15, 40);
            this.rbMultipleUsers.Name = "rbMultipleUsers";
            this.rbMultipleUsers.Size = new System.Drawing.Size(250, 17);
            this.rbMultipleUsers.TabIndex = 1;
            this.rbMultipleUsers.Text = "A folder of users' mailboxes";
            this.rbMultipleUsers.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(110, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(195, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // AddFolderHelp
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(285, 112);
            this.Controls.Add(this.rbSingleFolder);
            this.Controls.Add(this.rbMultipleUsers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFolderHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Source folder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddFolderHelp_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddFolderHelp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Anything but OK, such as the close box, counts as not clicked.
            blClicked = DialogResult == DialogResult.OK;
            blMultipleUsers = rbMultipleUsers.Checked;
        }
    }
}
