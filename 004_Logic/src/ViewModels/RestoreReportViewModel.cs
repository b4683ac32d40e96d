/*
 * Shows the result of a backup restore, passed in at construction. Its Close command pops this
 * page off the navigation stack.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Logic.Features.Backup;

namespace Logic.ViewModels;

public partial class RestoreReportViewModel : BaseViewModel
{
    public RestoreReport Report { get; }

    public RestoreReportViewModel(RestoreReport report)
    {
        Report = report;
    }

    [RelayCommand]
    private async Task Close()
    {
        await NavigatorService.PopAsync<RestoreReportViewModel>(this);
    }
}
