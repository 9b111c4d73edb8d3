/*
 * STAND-IN for DevExpress: namespaces that the program imports without using a type of them.
 * Each holds one empty marker class so that the namespace exists.
 */
namespace DevExpress.Office { public static class NamespaceMarker { } }
namespace DevExpress.Xpf.Editors.Helpers { public static class NamespaceMarker { } }
namespace DevExpress.Xpf.Editors.Settings.Extension { public static class NamespaceMarker { } }
namespace DevExpress.Xpf.Editors.Validation { public static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Helpers { public static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Preview { public static class NamespaceMarker { } }
namespace DevExpress.XtraPrintingLinks { public static class NamespaceMarker { } }
namespace DevExpress.XtraRichEdit.Commands { public static class NamespaceMarker { } }
namespace DevExpress.XtraRichEdit.Export { public static class NamespaceMarker { } }
namespace DevExpress.XtraRichEdit.Views { public static class NamespaceMarker { } }
