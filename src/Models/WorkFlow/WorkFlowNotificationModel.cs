namespace Models.WorkFlow
{
    /// <summary>
    /// The workflow notifications, kept in Session["WorkFlowNotifications"]
    /// </summary>
    public class WorkFlowNotificationModel
    {
    }
}
