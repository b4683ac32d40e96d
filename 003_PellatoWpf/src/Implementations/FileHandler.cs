/*
 * Runs file save and open dialogs, opens or prints files through the Windows shell, and remembers
 * the last export folder in app settings. The typed save and open methods only choose an extension
 * and a filter, then hand off to the shared dialog routines. Saving runs the caller's callback
 * with the chosen path, then stores that path's folder as the next starting folder, and then may
 * ask whether to open the file. Dialogs are parented to the active window, or to the main window
 * when none is active.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Pellato.Wpf.Dialogs;
using DarkHelpers;
using FluentResults;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Pellato.Wpf.Implementations;

public class FileHandler : IFileHandler
{
    private readonly ILogger<FileHandler> _logger;
    private readonly IAppSettings _settings;
    private readonly IAlerts _alerts;

    public FileHandler(IAppSettings settings, IAlerts alerts, ILogger<FileHandler> logger)
    {
        _settings = settings;
        _alerts = alerts;
        _logger = logger;
    }

    public async Task<Result> SaveDocxAsync(SaveFileOptions? options = null)
    {
        return await SaveFileAsync(options ?? SaveFileOptions.Default, ".docx", "DOCX|*.docx");
    }

    public async Task<Result> SavePdfAsync(SaveFileOptions? options = null)
    {
        return await SaveFileAsync(options ?? SaveFileOptions.Default, ".pdf", "PDF|*.pdf");
    }

    public async Task<Result> SaveJsonAsync(SaveFileOptions? options = null)
    {
        return await SaveFileAsync(options ?? SaveFileOptions.Default, ".json", "JSON|*.json");
    }

    public Result<string> OpenJson(OpenFileOptions? options = null)
    {
        return OpenFile(options ?? OpenFileOptions.Default, ".json", "JSON|*.json");
    }

    public void OpenFileWithDefaultProgram(string filePath)
    {
        // UseShellExecute lets the shell pick the program registered for the file type, which a
        // plain process start would not do for a document.
        Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
    }

    public async Task AskToOpenFileAsync(string filePath)
    {
        // A missing file ends the method quietly, so a callback that wrote nothing causes no
        // prompt.
        if (!File.Exists(filePath))
        {
            return;
        }

        bool open = await _alerts.DisplayAlert(Gen.common_openFileQuestion, filePath, Gen.common_yes, Gen.common_no);
        if (!open)
        {
            return;
        }

        OpenFileWithDefaultProgram(filePath);
    }

    public Result PrintPdf(string pdfFilePath)
    {
        if (string.IsNullOrEmpty(pdfFilePath))
        {
            return Result.Fail(Gen.err_printPdf_filePathEmpty);
        }

        try
        {
            // The "print" verb asks the shell to print with the program registered for PDF files;
            // success here means only that the process started, not that printing finished.
            Process.Start(new ProcessStartInfo
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                FileName = pdfFilePath,
                Verb = "print",
            });
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to print PDF");
            return Result.Fail(new Error(Gen.err_printPdf_failure).CausedBy(e));
        }
    }

    private async Task<Result> SaveFileAsync(SaveFileOptions options, string defaultFileExtension, string fileExtensionFilters)
    {
        SaveFileDialog dialog = new()
        {
            FileName = options.FileNameWithoutExtension,
            DefaultExt = defaultFileExtension,
            Filter = fileExtensionFilters,
        };

        SetInitialDirectoryIfPossible(dialog, options.InitialDirectory ?? _settings.LastFileExportDirectory.Value);

        // Cancelling or closing the dialog gives a failed Result, so callers can tell it apart
        // from a save.
        if (dialog.ShowDialog(GetActiveWindow()) != true)
        {
            return Result.Fail(Gen.err_fileExport_saveFileDialogFailed);
        }

        string filename = dialog.FileName;

        // The callback writes the file; if it throws, the exception propagates and neither the
        // folder update nor the open prompt runs.
        if (options.Callback != null)
        {
            await options.Callback(filename);
        }

        string? exportDirectory = Path.GetDirectoryName(filename);
        // A path with no folder part, for which GetDirectoryName returns null, stores an empty
        // string, and that later skips setting the initial directory.
        SetLastExportDirectory(exportDirectory);

        if (options.AskToOpen)
        {
            await AskToOpenFileAsync(filename);
        }

        return Result.Ok();
    }

    private Result<string> OpenFile(OpenFileOptions options, string defaultFileExtension, string fileExtensionFilters)
    {
        if (options is null)
        {
            return Result.Fail(Gen.err_fileExport_optionsNull);
        }

        OpenFileDialog dialog = new()
        {
            FileName = options.FileNameWithoutExtension,
            DefaultExt = defaultFileExtension,
            Filter = fileExtensionFilters,
        };

        SetInitialDirectoryIfPossible(dialog, options.InitialDirectory ?? _settings.LastFileExportDirectory.Value);

        if (dialog.ShowDialog(GetActiveWindow()) != true)
        {
            return Result.Fail(Gen.file_openFileDialogFailed);
        }

        // The path is converted implicitly to a successful Result<string>; the file itself is not
        // read here.
        return dialog.FileName;
    }

    private void SetInitialDirectoryIfPossible(FileDialog dialog, string? initialDirectory)
    {
        if (string.IsNullOrEmpty(initialDirectory))
        {
            return;
        }

        // Folders that cannot be written to, such as read-only or missing ones, are skipped so
        // that the dialog uses its own default.
        bool dirWritable = IsDirectoryWritable(initialDirectory);
        if (!dirWritable)
        {
            return;
        }

        dialog.InitialDirectory = initialDirectory;
    }

    private bool IsDirectoryWritable(string dirPath)
    {
        // Probes by creating a randomly named file with a one-byte buffer, which DeleteOnClose
        // removes once it is disposed; any exception counts as not writable.
        try
        {
            using FileStream _ = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose);

            return true;
        }
        catch
        {
            return false;
        }
    }

    private void SetLastExportDirectory(string? exportDirectory)
    {
        _settings.LastFileExportDirectory.Set(exportDirectory ?? string.Empty);
        // Persists immediately rather than waiting for a later save.
        _settings.Save();
    }

    private Window GetActiveWindow()
    {
        return Application.Current.Windows.OfType<Window>().FirstOrDefault(a => a.IsActive) ?? Application.Current.MainWindow;
    }
}
