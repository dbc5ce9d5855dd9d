// Shared by the Chilkat and MailBee IMAP stand-ins: a folder's full name walked on MailKit's
// ImapClient, the missing levels above it made on the way.
using MailKit;
using MailKit.Net.Imap;

internal static class MailKitFolders
{
    public static IMailFolder ParentOf(ImapClient client, string fullName, out string leaf)
    {
        FolderNamespace ns = client.PersonalNamespaces[0];
        IMailFolder parent = client.GetFolder(ns);
        string[] parts = fullName.Split(ns.DirectorySeparator);
        for (int i = 0; i < parts.Length - 1; i++)
        {
            IMailFolder next;
            try
            {
                next = parent.GetSubfolder(parts[i]);
            }
            catch (FolderNotFoundException)
            {
                next = parent.Create(parts[i], true);
            }
            parent = next;
        }
        leaf = parts[parts.Length - 1];
        return parent;
    }

    public static bool Exists(IMailFolder parent, string name)
    {
        try
        {
            parent.GetSubfolder(name);
            return true;
        }
        catch (FolderNotFoundException)
        {
            return false;
        }
    }
}
