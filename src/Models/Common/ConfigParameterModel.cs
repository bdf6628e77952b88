namespace Models.Common
{
    /// <summary>
    /// A config parameter by its key, kept in Session["AllConfigParameters"]
    /// </summary>
    public class ConfigParameterModel
    {
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
