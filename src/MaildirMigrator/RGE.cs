using System.IO;

namespace MaildirMigrator
{
    /// <summary>
    /// The kinds of part of an Entourage-style archive (FillMailboxesArchive, ReadFolderStructure type 22).
    /// </summary>
    public enum OPIMType
    {
        MBox,
        Text,
        Directory,
        Info,
        PkgInfo
    }

    /// <summary>
    /// Tags each part of an Entourage-style archive; in its plainest form a part is made sure to be there:
    /// a Directory as a folder, every other kind as a file (created empty when missing).
    /// </summary>
    public static class RGE
    {
        public static void WriteOPIM(string path, OPIMType type)
        {
            if (type == OPIMType.Directory)
            {
                System.IO.Directory.CreateDirectory(path);
            }
            else if (File.Exists(path) == false)
            {
                File.Create(path).Close();
            }
        }
    }
}
