namespace Models.Base
{
    /// <summary>
    /// A language of the system, kept in Session["SystemLanguageList"] and Session["CurentSysLanguage"]
    /// </summary>
    public class SystemLanguageModel
    {
    }
}
