// Plain stand-in for Aspose.Email namespaces that the MaildirMigrator code names only in `using`
// lines (Aspose.Email needs a paid licence): one internal marker class each, so the namespace exists.
namespace Aspose.Email.Clients.Mbox
{
    internal class NamespaceMarker
    {
    }
}

namespace Aspose.Email.Exceptions
{
    internal class NamespaceMarker
    {
    }
}

namespace Aspose.Email.Outlook.Pst
{
    internal class NamespaceMarker
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService.Schema
{
    internal class NamespaceMarker
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService.Messages
{
    internal class NamespaceMarker
    {
    }
}

namespace Aspose.Email.Clients.Exchange.WebService.ServiceTypes
{
    internal class NamespaceMarker
    {
    }
}

// MainWindow.ExchangeFolders.cs names this only in an alias that nothing uses (`using Attachment = ...WebService.Attachment;`).
// A namespace satisfies the alias; a type here would clash with Aspose.Email.Attachment in the files
// that import both Aspose.Email and Aspose.Email.Clients.Exchange.WebService.
namespace Aspose.Email.Clients.Exchange.WebService.Attachment
{
    internal class NamespaceMarker
    {
    }
}
