using System.Text.Json.Serialization;
using Data.Models;
using Logic.Localization;

namespace Logic.Features.Backup;

/// <summary>
/// The user's own data as written to a backup file: transport documents, checklists, protocols and
/// accident reports, each table with its rows as stored (Ids included).
/// </summary>
public class Backup
{
    public DateTime Created { get; set; }

    public List<Nl> TransportDocuments { get; set; } = new();
    public List<NlAdresy> TransportDocumentAddresses { get; set; } = new();
    public List<NlItems> TransportDocumentItems { get; set; } = new();
    public List<Chl> Checklists { get; set; } = new();
    public List<ChlItems> ChecklistItems { get; set; } = new();
    public List<Prot> Protocols { get; set; } = new();
    public List<ProtValues> ProtocolValues { get; set; } = new();
    public List<Zon> AccidentReports { get; set; } = new();
    public List<ZonItems> AccidentReportItems { get; set; } = new();

    /// <summary>
    /// One line per table: its name and the number of rows.
    /// </summary>
    [JsonIgnore]
    public string? Summary => string.Join(Environment.NewLine, new[]
    {
        $"{Gen.backup_item_transportDocuments}: {TransportDocuments?.Count ?? 0}",
        $"{Gen.backup_item_transportDocumentAddresses}: {TransportDocumentAddresses?.Count ?? 0}",
        $"{Gen.backup_item_transportDocumentItems}: {TransportDocumentItems?.Count ?? 0}",
        $"{Gen.backup_item_checklists}: {Checklists?.Count ?? 0}",
        $"{Gen.backup_item_checklistItems}: {ChecklistItems?.Count ?? 0}",
        $"{Gen.backup_item_protocols}: {Protocols?.Count ?? 0}",
        $"{Gen.backup_item_protocolValues}: {ProtocolValues?.Count ?? 0}",
        $"{Gen.backup_item_accidentReports}: {AccidentReports?.Count ?? 0}",
        $"{Gen.backup_item_accidentReportItems}: {AccidentReportItems?.Count ?? 0}",
    });
}
