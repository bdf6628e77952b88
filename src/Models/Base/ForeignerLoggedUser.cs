namespace Models.Base
{
    /// <summary>
    /// The foreigner user, kept in Session["ForeignerLoggedUser"]
    /// </summary>
    public class ForeignerLoggedUser
    {
    }
}
