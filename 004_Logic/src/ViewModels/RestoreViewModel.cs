/*
 * Restores one chosen backup through the JSON backup service after asking whether existing data
 * should be overwritten. Failures go to the shared error handler, and the page stays open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Logic.Features.Backup;
using Logic.Helpers;
using Logic.Localization;

namespace Logic.ViewModels;

public partial class RestoreViewModel : BaseViewModel
{
    private readonly IJsonBackupService _jsonBackupService = DI.Resolve<IJsonBackupService>();

    public Backup Backup { get; }

    public RestoreViewModel(Backup backup)
    {
        Backup = backup;
    }

    [RelayCommand]
    private async Task Restore()
    {
        // Answering no still restores; it only passes false for overwriting.
        bool shouldOverwrite = await AlertsService.DisplayAlert(
            Gen.restore_shouldOverwriteTitle, Gen.restore_shouldOverwriteText, Gen.common_yes, Gen.common_no);
        var restoreResult = await _jsonBackupService.RestoreAsync(Backup, shouldOverwrite);
        if (restoreResult.IsFailed)
        {
            await ResultErrorHandlerService.HandleAsync(restoreResult);
            return;
        }

        // The report page is pushed before this page is popped, so the user lands on the report.
        await NavigatorService.PushRestoreReport(restoreResult.Value);
        await NavigatorService.PopAsync<RestoreViewModel>(this);
    }
}
