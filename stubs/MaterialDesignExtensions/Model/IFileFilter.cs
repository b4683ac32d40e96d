// Stand-in for MaterialDesignExtensions.Model.IFileFilter: a named list of file patterns for SaveFileControl.
using System.Collections.Generic;

namespace MaterialDesignExtensions.Model;

public interface IFileFilter
{
    string Label { get; }

    IList<string> Filters { get; }
}

public class FileFilter : IFileFilter
{
    public FileFilter(string label, IList<string> filters)
    {
        Label = label;
        Filters = filters;
    }

    public string Label { get; }

    public IList<string> Filters { get; }

    public override string ToString() => Label;
}
