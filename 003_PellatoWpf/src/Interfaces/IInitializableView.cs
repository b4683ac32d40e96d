using System.Threading.Tasks;

namespace Pellato.Wpf.Interfaces;

/// <summary>
/// Represents view that can be initialized and then shown based on availability or preferences set.
/// </summary>
internal interface IInitializableView
{
    /// <summary>
    /// Initializes startup view.
    /// </summary>
    Task InitializeModel();

    /// <summary>
    /// Gets value indicating if dialog is supported. This should be invoked after <see cref="InitializeModel"/> method is called.
    /// </summary>
    /// <returns>Value indicating if dialog is allowed to be shown.</returns>
    bool IsSupported();

    /// <summary>
    /// Shows dialog.
    /// </summary>
    void Show();
}
