/*
 * Holds an init-only file name and starting directory; Default is one shared instance with neither
 * set.
 */
namespace Logic.Services.Abstractions;

public sealed class OpenFileOptions
{
    public static OpenFileOptions Default { get; } = new OpenFileOptions();

    public string FileNameWithoutExtension { get; init; }
    public string InitialDirectory { get; init; }
}
