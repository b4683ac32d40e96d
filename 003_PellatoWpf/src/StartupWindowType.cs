/*
 * Startup window choices with fixed values 0 to 3, Main being zero.
 */
namespace Pellato.Wpf;

internal enum StartupWindowType
{
    Main = 0,
    Predpisy = 1,
    Obaly = 2,
    Prevodnik = 3
}
