/*
 * Holds the report parameters sent to the report viewer. Almost all of them are strings, so flags
 * such as IsConsolidatedReport and ReadPayRoll, and numbers such as SrchYear and ReportCode, must
 * be parsed by whatever reads them. IsEmployeePrivilege is the only bool, and SelectionFormula
 * carries Crystal record-selection text.
 */
namespace ElleRel.Helper
{
    /// <summary>
    /// Holds the query string data to be sent to the report viewer
    /// </summary>
    public sealed class ReportQueryString
    {
        #region"cryptography query string"
        public string ReportName { get; set; }
        public string ReportArea { get; set; }
        public string SrchYear { get; set; }
        public string SrchMonth { get; set; }
        public string IsConsolidatedReport { get; set; }
        public string LangId { get; set; }
        public string ReportCode { get; set; }
        public string DefaultGroupCode { get; set; }
        public string SeparatePage { get; set; }
        public string ReadPayRoll { get; set; }
        public string SelectionFormula { get; set; }
        public string SortableByCode { get; set; }
        public string SrchYear2 { get; set; }
        public string SrchMonth2 { get; set; }
        public string CalcNo { get; set; }
        public string Notes { get; set; }
        public bool IsEmployeePrivilege { get; set; }
        //- Encrypt
        public string IsEncrypt { get; set; }
        #endregion
    }
}
