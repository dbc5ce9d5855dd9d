/*
 * Maps named settings onto the .NET application settings store. Each property reads the value
 * under its key, and the one user-scoped property also writes it; a property falls back to its
 * DefaultSettingValue when the configuration gives none. The values are a last used directory,
 * IMAP host names, Exchange web-service URL pieces and a client id. One synchronized instance,
 * made when the class is first used, is shared through Default.
 */
using System.Configuration;

namespace MaildirMigrator.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized, so callers should go through Default rather than make their own instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A user-scoped value can be set at run time, but the assignment stays in memory until
        /// Save is called on the settings object; the default is an empty string.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string last_used_directory
        {
            // The indexer key must match the setting's property name exactly; a mismatched key
            // throws SettingsPropertyNotFoundException.
            get { return (string)this["last_used_directory"]; }
            set { this["last_used_directory"] = value; }
        }

        /// <summary>
        /// Application-scoped settings are read-only at run time, which is why these properties
        /// have no setter; each comes from the application's configuration file, or else from its
        /// default.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("outlook.office365.com")]
        public string Office365ServerName
        {
            get { return (string)this["Office365ServerName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.gmail.com")]
        public string GmailServerName
        {
            get { return (string)this["GmailServerName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.aol.com")]
        public string aolServerName
        {
            get { return (string)this["aolServerName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.aim.com")]
        public string aolalText
        {
            get { return (string)this["aolalText"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.mail.me.com")]
        public string icloudServerh
        {
            get { return (string)this["icloudServerh"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("mail.me.com")]
        public string icloudText
        {
            get { return (string)this["icloudText"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.mail.mac.com")]
        public string icloudGrmlText
        {
            get { return (string)this["icloudGrmlText"]; }
        }
    

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.notes.na.collabserv.com")]
        public string IBM_Verse_IMAP_Server
        {
            get { return (string)this["IBM_Verse_IMAP_Server"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.notes.ap.collabserv.com")]
        public string IBM_Verse_Secondary_IMAP_Server
        {
            get { return (string)this["IBM_Verse_Secondary_IMAP_Server"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("imap.notes.ce.collabserv.com")]
        public string Office365_IBM_Verse_IMAP_Server
        {
            get { return (string)this["Office365_IBM_Verse_IMAP_Server"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://")]
        public string Exchange_Url_Prefix
        {
            get { return (string)this["Exchange_Url_Prefix"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("/EWS/Exchange.asmx")]
        public string Exchange_Url_Suffix
        {
            get { return (string)this["Exchange_Url_Suffix"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("00000000-0000-0000-0000-000000000000")]
        public string Office365_Client_Id
        {
            get { return (string)this["Office365_Client_Id"]; }
        }
    }
}
