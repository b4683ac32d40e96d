using System;
using System.Threading.Tasks;

namespace Logic.Services.Abstractions;

public sealed class SaveFileOptions
{
    public static SaveFileOptions Default { get; } = new SaveFileOptions();
    public string? FileNameWithoutExtension { get; init; } = null;
    public string? InitialDirectory { get; init; } = null;
    public Func<string, Task>? Callback { get; init; } = null;
    public bool AskToOpen { get; init; }
}
