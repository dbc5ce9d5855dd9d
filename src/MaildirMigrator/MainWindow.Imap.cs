using System;
using System.Windows.Forms;

namespace MaildirMigrator
{
    /// <summary>
    /// The IMAP account panel of MainWindow.ImapAccount.cs in the window: its start button, its starters and the reset of its inputs.
    /// </summary>
    public partial class MainWindow : Form
    {
        // the service is the number chosen in cmbFormat, as the format panel's start takes it
        private void btnStartToMigration_Click(object sender, EventArgs e)
        {
            // Takes the number before the first space, so "12 Name" gives 12. Text that does not
            // start with a number makes int.Parse throw before any account check.
            setMainOptionExecuted(int.Parse(cmbFormat.Text.Split(' ')[0]));
            GmailOption();
        }

        // the account is checked: the upload runs on the panel's thread (imapClient_CancelorCloseEvent starts DoMigration)
        private void MigrationToMethod() { imapClient_CancelorCloseEvent(); }
        private void DoMigration() { ImportToImapServer(); }

        // a check starts without the "[Total Mail]" folder; when the check had to make it, it becomes the target
        private void CreateTotalmail(int index) { _folders = false; }
        /// <summary>
        /// Writes the folder name back to the panel, so later reads of _txtMailID get the prefixed
        /// name.
        /// </summary>
        private void changeCheckTotalMail(string folder) { _txtMailID.Text = folder; }

        /// <summary>
        /// Undoes the lock set when the upload starts. Every failed check calls it, so the panel
        /// can be edited again.
        /// </summary>
        private void EnableElemnts()
        {
            btnStartToMigration.Text = "Start upload";
            btnContinue.Enabled = true;
            _txtPassword.Enabled = true;
            _txtEmailID.Enabled = true;
            txtServer.Enabled = true;
            txtPort.Enabled = true;
            // the wizard as before the start: Next starts the next run
            btn_Next.Text = "Next >";
            cboSourceMailReader.Enabled = cboEwsAuthenticationMethod.Enabled = btnMigrateMail.Enabled = true;
            control_btn_Back.Enabled = intWizardPageIndex > 2;
        }
    }
}
