/*
 * Builds a tree of regulation entries: each node keeps its parent in Superior and its children in
 * an ObservableCollection, and displays as Kapitola plus Nazev.
 */
using System.Collections.ObjectModel;
using Logic.HelperModels.Predpisy;

namespace Logic.HelperModels.Dto;


public class PredpisDto
{
    public PredpisDto(
        long id,
        string kapitola,
        string nazev,
        int? level,
        PredpisDto superior,
        bool isHidden)
    {
        Id = id;
        Kapitola = kapitola;
        Level = level;
        Nazev = nazev;
        Superior = superior;
        IsHidden = isHidden;
    }

    public long Id { get; set; }
    public string Kapitola { get; set; }
    public string? Nazev { get; set; }
    public int? Level { get; set; }
    /// <summary>
    /// Recomputed on each read; with a null Nazev the result ends in " - ", because concatenating
    /// null adds nothing.
    /// </summary>
    public string DisplayName => Kapitola + " - " + Nazev;
    public bool IsHidden { get; set; }
    public HtmlCode HtmlCode { get; set; } = new HtmlCode();
    public ObservableCollection<PredpisDto> Children { get; set; } = new ObservableCollection<PredpisDto>();
    public PredpisDto Superior { get; set; }

    public override string ToString()
    {
        return DisplayName;
    }
}
