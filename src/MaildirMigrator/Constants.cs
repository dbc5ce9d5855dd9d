/*
 * Holds the texts that the IMAP account upload shows to the user. These are the prompts for an
 * account's address and password, the messages for an empty server or port, the login and
 * connection errors, and the start button's running text. The host names of the mail services are
 * not fixed here. Each property reads the application settings on every access, so a changed
 * setting is seen by the next read.
 */
namespace MaildirMigrator
{
    /// <summary>
    /// The texts of the IMAP account upload (MainWindow.ImapAccount.cs) and the hosts of its mail services; the hosts are settings (App.config).
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// One prompt for each listed mail service, plus a custom prompt that asks for a user name
        /// instead of an email address.
        /// </summary>
        public static string YahooNewuserNameAndPassword = "Please enter the email address and the password of your Yahoo account.";
        public static string HotmailNewuserNameAndPassword = "Please enter the email address and the password of your Hotmail account.";
        public static string GmailNewuserNameAndPassword = "Please enter the email address and the password of your Gmail account.";
        public static string aolNewuserNameAndPassword = "Please enter the email address and the password of your AOL account.";
        public static string icloudNewuserNameAndPassword = "Please enter the email address and the password of your iCloud account.";
        public static string customNewuserNameAndPassword = "Please enter the user name and the password of your IMAP account.";
        /// <summary>
        /// The two custom-server messages, for an empty server box and for an empty port box.
        /// </summary>
        public static string customEmptyServer = "Please enter the name of the IMAP server.";
        public static string customEmptyPort = "Please enter the port of the IMAP server.";

        /// <summary>
        /// Address suffixes that begin with @, kept apart from the host names that the settings
        /// supply.
        /// </summary>
        public static string Regioffice365 = "@outlook.com";
        public static string Reggmail = "@gmail.com";

        /// <summary>
        /// Two variants for the same service: the longer one also asks the user to allow IMAP
        /// access in the account's settings.
        /// </summary>
        public static string yahooErrorMsg = "The account could not be reached. Please check the email address and the password, and allow mail programs (IMAP) in the settings of the account.";
        public static string yahooNoMail = "The account could not be reached. Please check the email address and the password.";
        public static string gmailErrorMsg = "The Gmail account could not be reached. Please check the email address and the password, and turn on IMAP access and an app password in the Google account.";
        public static string googleLink = "https://support.google.com/mail/answer/7126229";
        /// <summary>
        /// General fallback for a server that cannot be reached or that refuses the login, as
        /// opposed to the plain login failure text below.
        /// </summary>
        public static string ErrorTryAgainMsg = "The IMAP server could not be reached or refused the login. Please check the server, the user name and the password, and try again.";
        public static string authenticationError = "The login failed. Please check the user name and the password.";
        /// <summary>
        /// Text for the start button once an upload has begun.
        /// </summary>
        public static string buttonTextAfterStart = "Uploading...";

        /// <summary>
        /// Nothing is cached: each getter goes to Properties.Settings.Default on every read.
        /// </summary>
        public static string Office365ServerName { get { return Properties.Settings.Default.Office365ServerName; } }
        public static string GmailServerName { get { return Properties.Settings.Default.GmailServerName; } }
        public static string aolServerName { get { return Properties.Settings.Default.aolServerName; } }
        public static string aolalText { get { return Properties.Settings.Default.aolalText; } }
        public static string icloudServerh { get { return Properties.Settings.Default.icloudServerh; } }
        public static string icloudText { get { return Properties.Settings.Default.icloudText; } }
        public static string icloudGrmlText { get { return Properties.Settings.Default.icloudGrmlText; } }
    }
}
