/*
 * Holds user-facing texts, a log file name, an editor executable, a subfolder name and file-name
 * pieces as public static fields. Because they are mutable fields rather than constants, each is
 * read at the moment of use and can be reassigned while the program runs.
 */
namespace MaildirMigrator.Properties
{
    internal static class Resources
    {
        public static string error_only_one_folder = "Please drop a single folder.";

        /// <summary>
        /// The trailing space lets a further message be appended directly.
        /// </summary>
        public static string LabelMessageComplete = "Migration stopped. ";
        public static string LabelMessageComplete_Folder = "Migration completed successfully. ";
        /// <summary>
        /// Ends in a carriage return and line feed, so text appended to it starts on a new line.
        /// </summary>
        public static string LabelDestination = "All output has been written to:\r\n";
        public static string LogsLocation = "The output folder: ";
        public static string MigrationLogFilename = "MigrateLog.txt";
        public static string FolderMigrationLogFilename = "The migration is complete for all folders.";
        public static string email_LabelMessage_Success = "Some folders or messages could not be migrated. Please see the log file for details.";
        public static string LogNotePad = "notepad.exe";
        public static string ChilkitTortariaSubDir = "MboxFiles";
        public static string MigratedMailsLocation = "MigrationLog_";
        /// <summary>
        /// A custom DateTime format pattern: four-digit year, month and day, an underscore, then
        /// 24-hour hours, minutes and seconds.
        /// </summary>
        public static string MainWindow_MigrationLog_Render_E = "yyyyMMdd_HHmmss";
        public static string MainWindow_MigrationLog_E = ".txt";
        public static string MainWindow_shedDir_E = "~shed_tmp";

        public static string sStrErrorMessageSelections = "Please map at least one folder to a destination folder.";
        public static string sStrToolTip2 = "Select the destination of the migration";
        public static string sStrsChecks0 = "The folder names are kept in the destination.";
        public static string sStrsChecks2 = "The folders are mapped as the grid shows.";
        public static string sStrErrorMessageInvalid = "This is not a valid filter file.";
        public static string sStrSuccessMessageLoadedFilter = "The filters have been loaded.";
    }
}
