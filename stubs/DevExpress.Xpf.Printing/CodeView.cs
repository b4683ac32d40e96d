// Stand-in for the DevExpress.Xpf.CodeView namespace (DevExpress WPF package): 003's ReportView imports it and uses
// nothing from it, so it holds only this internal marker that makes the namespace exist.
namespace DevExpress.Xpf.CodeView;

internal static class CodeViewNamespace
{
}
