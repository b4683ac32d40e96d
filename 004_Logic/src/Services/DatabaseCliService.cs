/*
 * Runs pg_restore.exe from the configured PostgreSQL bin directory with connection details taken
 * from app settings. RestoreSchemaAsync restores the schema backup and RestoreDataAsync restores
 * the data backup into the configured database. Both hand their command to RunCommandAsync, which
 * streams every output line to the caller's progress, buffers stdout and stderr separately, and
 * lets HandleExit turn the exit code into a FluentResults result. The password travels only in the
 * PGPASSWORD environment variable, and the log line masks every variable value.
 */
using System.Diagnostics;
using System.Text;
using CliWrap;
using CliWrap.Buffered;
using CliWrap.EventStream;
using CliWrap.Exceptions;
using DarkHelpers;
using FluentResults;
using Logic.Features.Settings;
using Microsoft.Extensions.Logging;

namespace Logic.Services;

public class DatabaseCliService
{
    private readonly IAppSettings _appSettings;
    private readonly ILogger<DatabaseCliService> _logger;

    public DatabaseCliService(IAppSettings appSettings, ILogger<DatabaseCliService> logger)
    {
        _appSettings = appSettings;
        _logger = logger;
    }

    public async Task<Result> RestoreSchemaAsync(
        IProgress<string> progress,
        CancellationToken ct = default
    )
    {
        // With --create, pg_restore connects to the postgres database and creates the database
        // named inside the backup, so --dbname here is not the restore target. Validation is
        // turned off so a non-zero exit does not throw; HandleExit reports it instead.
        var command = Cli.Wrap(Path.Combine(_appSettings.PostgreBinDirPath.Value, "pg_restore.exe"))
            .WithWorkingDirectory(_appSettings.PostgreBinDirPath.Value)
            .WithArguments(
                [
                    "--host",
                    _appSettings.DatabaseHost.Value,
                    "--port",
                    $"{_appSettings.DatabasePort.Value}",
                    "--username",
                    _appSettings.DatabaseUsername.Value,
                    "--dbname",
                    "postgres",
                    "--create",
                    "--verbose",
                    _appSettings.PostgreSchemaBackupFilePath.Value
                ]
            )
            .WithEnvironmentVariables(env =>
                env.Set("PGPASSWORD", _appSettings.DatabasePassword.Value)
            )
            .WithValidation(CommandResultValidation.None);

        return await RunCommandAsync(command, progress, ct);
    }

    public async Task<Result> RestoreDataAsync(
        IProgress<string> progress,
        CancellationToken ct = default
    )
    {
        // Unlike the schema restore, this connects straight to the configured database, and
        // --clean drops existing objects before recreating them from the data backup.
        var command = Cli.Wrap(Path.Combine(_appSettings.PostgreBinDirPath.Value, "pg_restore.exe"))
            .WithWorkingDirectory(_appSettings.PostgreBinDirPath.Value)
            .WithArguments(
                [
                    "--host",
                    _appSettings.DatabaseHost.Value,
                    "--port",
                    $"{_appSettings.DatabasePort.Value}",
                    "--username",
                    _appSettings.DatabaseUsername.Value,
                    "--dbname",
                    _appSettings.DatabaseName.Value,
                    "--clean",
                    "--verbose",
                    _appSettings.PostgreDataBackupFilePath.Value
                ]
            )
            .WithEnvironmentVariables(env =>
                env.Set("PGPASSWORD", _appSettings.DatabasePassword.Value)
            )
            .WithValidation(CommandResultValidation.None);

        return await RunCommandAsync(command, progress, ct);
    }

    private async Task<Result> RunCommandAsync(
        Command command,
        IProgress<string> progress,
        CancellationToken ct = default
    )
    {
        // Only the variable names are logged; each value is replaced by ***, so the password never
        // reaches the log.
        var envVars = command.EnvironmentVariables.Select(x => $"{x.Key}: ***");
        var cmdText = $"{command.TargetFilePath} {command.Arguments}";
        _logger.LogInformation(
            "Running the following command: {Command}, with these environment variables: {EnvironmentVariables}",
            cmdText,
            envVars
        );

        var stdErr = new StringBuilder();
        var stdOut = new StringBuilder();

        // ListenAsync yields the process events in order, so the started event is reported before
        // any output and the exited event comes last.
        await foreach (var cmdEvent in command.ListenAsync(ct))
        {
            switch (cmdEvent)
            {
                case StartedCommandEvent started:
                    progress.Report($"Process started; ID: {started.ProcessId}");
                    break;
                case StandardOutputCommandEvent stdOutEvent:
                    stdOut.AppendLine(stdOutEvent.Text);
                    progress.Report(stdOutEvent.Text);
                    break;

                case StandardErrorCommandEvent stdErrEvent:
                    stdErr.AppendLine(stdErrEvent.Text);
                    progress.Report(stdErrEvent.Text);
                    break;

                case ExitedCommandEvent exited:
                    progress.Report($"Process exited; Code: {exited.ExitCode}");
                    // Returning here ends the loop on the exit event, so every line read before it
                    // is already in the buffers HandleExit receives.
                    return HandleExit(exited.ExitCode, stdOut, stdErr);
            }
        }

        // Reached only if the event stream ends without an exited event, and that case counts as
        // success.
        return Result.Ok();
    }

    /// <summary>
    /// Exit code 0 is success even when stderr has text, which matters because --verbose output
    /// goes to stderr. For example, exit code 1 with stderr text but no stdout gives a failure
    /// holding the error "Process exited with exit code 1" and one StdReason that starts "Standard
    /// error: ".
    /// </summary>
    private Result HandleExit(int exitCode, StringBuilder stdOutBuilder, StringBuilder stdErrBuilder)
    {
        if (exitCode == 0)
        {
            return Result.Ok();
        }

        var reasons = new List<StdReason>();

        if (stdOutBuilder.Length > 0)
        {
            reasons.Add(new StdReason("Standard output: " + stdOutBuilder.ToString()));
        }

        if (stdErrBuilder.Length > 0)
        {
            reasons.Add(new StdReason("Standard error: " + stdErrBuilder.ToString()));
        }

        return Result.Fail(new Error($"Process exited with exit code {exitCode}"))
            .WithReasons(reasons);
    }

    /// <summary>
    /// A reason that carries only text; every instance returns the same static empty dictionary as
    /// Metadata, so entries added to it would show on all of them.
    /// </summary>
    public class StdReason : IReason
    {
        private static readonly Dictionary<string, object> _emptyMetadata = new Dictionary<string, object>();

        public string Message { get; }
        public Dictionary<string, object> Metadata => _emptyMetadata;

        public StdReason(string message)
        {
            Message = message;
        }

        public override string ToString() => Message;
    }
}
