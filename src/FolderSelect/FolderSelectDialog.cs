using System;
using System.Windows.Forms;

namespace FolderSelect
{
    /// <summary>
    /// The folder picker: a folder dialog whose choice comes back in the \ form the program's paths take.
    /// </summary>
    public class FolderSelectDialog
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();

        public string FileName
        {
            // The chosen folder is passed through MainWindow.ToWindowsPath, so callers get it in
            // the program's own path form rather than as the dialog returns it.
            get { return MaildirMigrator.MainWindow.ToWindowsPath(dialog.SelectedPath); }
        }

        public bool ShowDialog(IntPtr hWndOwner)
        {
            // True only when the user confirms with OK. Control.FromHandle gives null for a handle
            // that is not a WinForms control.
            return dialog.ShowDialog(Control.FromHandle(hWndOwner)) == DialogResult.OK;
        }
    }
}
