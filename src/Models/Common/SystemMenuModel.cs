namespace Models.Common
{
    /// <summary>
    /// The user's menu, kept in Session["menu"]
    /// </summary>
    public class SystemMenuModel
    {
    }
}
