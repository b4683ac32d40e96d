/*
 * Shows a caller-supplied list of items, and on initialization only sets a localized title in the
 * current language.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Data;
using Logic.HelperModels.Dto;

namespace Logic.ViewModels;

public class OznVozViewModel : BaseViewModel
{
    public List<OznVozDto> Items { get; }

    public OznVozViewModel(List<OznVozDto> items)
    {
        // The list reference is stored as given, so later changes by the caller show here.
        Items = items;
    }

    public override Task InitializeAsync()
    {
        using (var context = DbHelper.GetContext())
        {
            Title = DbHelper.GetWord(context, "SCarSign", "main", CurrentLanguage.ToString());
        }

        return Task.CompletedTask;
    }
}
