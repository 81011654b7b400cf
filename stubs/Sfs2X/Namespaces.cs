// Replacement of the SmartFoxServer 2X client API, written for this project: src/ imports these
// namespaces but uses nothing from them. A namespace only exists in a referenced assembly when it
// holds a type, hence one empty internal type in each.
namespace Sfs2X.Logging { internal static class NamespaceMarker { } }
namespace Sfs2X.Entities.Variables { internal static class NamespaceMarker { } }
namespace Sfs2X.Exceptions { internal static class NamespaceMarker { } }
namespace Sfs2X.Controllers { internal static class NamespaceMarker { } }
