/*
 * Binding whose converters use the current culture, captured once at construction.
 */
using System.Globalization;
using System.Windows.Data;

namespace Pellato.Wpf.Binding;
public class CultureCorrectBinding : System.Windows.Data.Binding
{
    public CultureCorrectBinding()
    {
        ConverterCulture = CultureInfo.CurrentCulture;
    }
}
