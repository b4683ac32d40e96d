using System.Windows;
using System.Windows.Controls;

namespace Pellato.Wpf.UiHelpers;

/// <summary>
/// Class defining password input of a view
/// </summary>
public class BoundPasswordBox
{
    /// <summary>
    /// Shared by every box; true only while a box is writing its own text back to the property.
    /// </summary>
    private static bool _updating = false;

    #region Dependancy Properties

    /// <summary>
    /// the dependency properties is holding the user input (password)
    /// </summary>
    public static readonly DependencyProperty BoundPasswordProperty 
        = DependencyProperty.RegisterAttached("BoundPassword",
            typeof(string), typeof(BoundPasswordBox),
            new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));

    /// <summary>
    /// Gets bound password value of provided content
    /// </summary>
    public static string GetBoundPassword(DependencyObject d)
    {
        return (string)d.GetValue(BoundPasswordProperty);
    }

    /// <summary>
    /// Sets bound password value of provided content
    /// </summary>
    public static void SetBoundPassword(DependencyObject d, string value)
    {
        d.SetValue(BoundPasswordProperty, value);
    }

    #endregion

    /// <summary>
    /// The handler is removed before and re-added after every change, so each box holds one
    /// subscription.
    /// </summary>
    private static void OnBoundPasswordChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        PasswordBox? passwordBox = d as PasswordBox;

        // only handle this event when the property is attached to a PasswordBox
        // and when the BoundPassword attached property has been set to a value
        if (passwordBox != null)
        {
            // avoid recursive updating by ignoring the box's changed event
            passwordBox.PasswordChanged -= PasswordChanged;
        }
        
        // Sets box value
        if (e.NewValue != null)
        {
            // A change that came from the box itself is not written back into it.
            if (!_updating)
            {
                passwordBox.Password = e.NewValue.ToString();
            }
        }
        else
        {
            // Password is empty
            passwordBox.Password = string.Empty;
        }

        // Re-attached after the box is set, so setting Password here does not echo back.
        passwordBox.PasswordChanged += PasswordChanged;
    }

    /// <summary>
    /// Handles a password change
    /// </summary>
    private static void PasswordChanged(object sender, RoutedEventArgs e)
    {
        var passwordBox = sender as PasswordBox;

        // Flag brackets the write so OnBoundPasswordChanged skips resetting the box text.
        _updating = true;
        SetBoundPassword(passwordBox, passwordBox.Password);
        _updating = false;
    }
}
