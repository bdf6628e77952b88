namespace Models.Common
{
    /// <summary>
    /// The alert notifications, kept in Session["AlertNotification"]
    /// </summary>
    public class AlertNotification
    {
    }
}
