// Stand-in for MaterialDesignExtensions.Controls.FileSelectedEventArgs: carries the file a SaveFileControl chose.
using System.IO;
using System.Windows;

namespace MaterialDesignExtensions.Controls;

public class FileSelectedEventArgs : RoutedEventArgs
{
    public FileSelectedEventArgs(RoutedEvent routedEvent, object source, FileInfo fileInfo)
        : base(routedEvent, source)
    {
        FileInfo = fileInfo;
    }

    public FileInfo FileInfo { get; }
}
