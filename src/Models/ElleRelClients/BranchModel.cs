using System.Collections.Generic;

namespace Models.ElleRelClients
{
    /// <summary>
    /// A branch of the client with its databases and settings
    /// </summary>
    public class BranchModel
    {
        public int? BranchId { get; set; }
        public int ClientCode { get; set; }
        public string NameAr { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string LogDatabaseName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        /// <summary>
        /// The values of the branch settings by their keys
        /// </summary>
        public Dictionary<ClientKeySetting, string> AppSettings { get; set; }

        /// <summary>
        /// Gets the branch value of the setting, null when the branch does not hold it
        /// </summary>
        public string GetAppSettingByKey(ClientKeySetting key)
        {
            string value;
            AppSettings.TryGetValue(key, out value);
            return value;
        }
    }
}
