/*
 * Holds a running total for one sub-limit category number. The generated Sum property notifies
 * bindings on change, and Title is built once at construction.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Logic.HelperModels.Dto;

public partial class PodlimitCategorySumDto : ObservableObject
{
    [ObservableProperty]
    private decimal _sum;

    public string Title { get; }
    public int CategoryNumber { get; }

    public PodlimitCategorySumDto(int categoryNumber)
    {
        CategoryNumber = categoryNumber;
        Sum = 0;
        Title = $"{Localization.Gen.underLimit_category} {CategoryNumber}:";
    }
}
