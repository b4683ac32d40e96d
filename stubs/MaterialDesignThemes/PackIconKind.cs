// Stand-in for MaterialDesignThemes.Wpf.PackIconKind: only the kinds this project names.
namespace MaterialDesignThemes.Wpf;

public enum PackIconKind
{
    LinkOff,
}
