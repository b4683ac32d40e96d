// Stand-in for MaterialDesignExtensions.Model.IFileFilter: one entry of a file dialog's filter list.
using System.Collections.Generic;

namespace MaterialDesignExtensions.Model;

public interface IFileFilter
{
    string Label { get; }

    /// <summary>Patterns such as "*.pdf".</summary>
    IList<string> Patterns { get; }
}

public class FileFilter : IFileFilter
{
    public FileFilter(string label, IList<string> patterns)
    {
        Label = label;
        Patterns = patterns;
    }

    public string Label { get; }
    public IList<string> Patterns { get; }

    public override string ToString() => Label;
}
