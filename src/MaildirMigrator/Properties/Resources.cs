namespace MaildirMigrator.Properties
{
    internal static class Resources
    {
        public static string error_only_one_folder = "Please drop a single folder.";
    }
}
