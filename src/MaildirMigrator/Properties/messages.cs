/*
 * Holds two user-facing prompts about a running migration as reassignable static strings.
 */
namespace MaildirMigrator
{
    internal static class messages
    {
        public static string error_waiting_to_finish = "Please wait until the running migration has finished.";
        public static string error_halt = "No migration is running. Do you want to reset the running state and enable Start?";
    }
}
