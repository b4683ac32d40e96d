namespace Logic.HelperModels
{
    /// <summary>
    /// Values are implicit, starting at ZenrenexDocPath = 0, so inserting or reordering members shifts
    /// every later number.
    /// </summary>
    public enum SettingCode
    {
        ZenrenexDocPath,
        ZenrenexLastLoadedLatkaId,
        BootstrapPath,
        LogsPath,
        ConnStringProvider,
        ConnStringHost,
        ConnStringPort,
        ConnStringDatabase,
        ConnStringUsername,
        ConnStringPassword,
        ConnStringPath,
        LastFileExportDirectory,
        PrevodnikLastOdpadKod,
        ProtCheckOrgan,
        ProtDefaultVersion,
        MatterNotes,
        ChecklistNumberPrefix,
        ChecklistNumberSeriesStart,
    }
}
