using System.Windows.Forms;

namespace MaildirMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (ccaebec85d251aa401a20da628b413ada != null))
            {
                ccaebec85d251aa401a20da628b413ada.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

       
    }
}
