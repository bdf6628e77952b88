namespace Models.Common
{
    /// <summary>
    /// The application version, kept in Session["AppVersion"]
    /// </summary>
    public class ConfigurationUpdateModel
    {
    }
}
