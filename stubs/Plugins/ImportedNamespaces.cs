// Stand-in for the in-house libraries whose namespaces the files import but use nothing from: one internal marker type each, so that each `using` resolves.
namespace GameLib.Event { internal static class NamespaceMarker { } }
namespace Kit { internal static class NamespaceMarker { } }
namespace FreeTDollClp { internal static class NamespaceMarker { } }
namespace CustomLib { internal static class NamespaceMarker { } }
namespace Baby.Model { internal static class NamespaceMarker { } }
namespace XmlConfig.Bean { internal static class NamespaceMarker { } }
namespace SdkInfo { internal static class NamespaceMarker { } }
