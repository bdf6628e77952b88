namespace Models.Base
{
    /// <summary>
    /// The application settings, kept in Application["AppSettings"]
    /// </summary>
    public class AppSettings
    {
    }
}
