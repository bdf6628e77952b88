namespace Models.ElleRelClients
{
    /// <summary>
    /// The keys of the settings a branch holds
    /// </summary>
    public enum ClientKeySetting
    {
        Country,
        DateReportTypeCalendar,
        AppAuditingDataEnabled
    }
}
