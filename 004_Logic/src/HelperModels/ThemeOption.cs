/*
 * Theme choice; SystemDefault comes first, so it is the default value.
 */
namespace Logic.HelperModels;

public enum ThemeOption
{
    SystemDefault,
    Light,
    Dark,
}
