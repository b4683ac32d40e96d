using System;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public partial class MatterNotesView
{
    public MatterNotesView(MatterNotesViewModel model) : base(model)
    {
        InitializeComponent();
    }

    /// <summary>
    /// The base loads the notes here (InitializeAsync completes at once), so a note added from the
    /// main view is already in the box when the caret goes to its end.
    /// </summary>
    protected override void OnContentRendered(EventArgs e)
    {
        base.OnContentRendered(e);
        if (!Model.IsEditorFocused) return;

        NotesBox.Focus();
        NotesBox.CaretIndex = NotesBox.Text.Length;
    }
}
