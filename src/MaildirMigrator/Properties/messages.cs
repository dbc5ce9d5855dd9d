namespace MaildirMigrator
{
    internal static class messages
    {
        public static string error_waiting_to_finish = "Please wait until the running migration has finished.";
        public static string error_halt = "Do you want to exit?";
    }
}
