namespace Models.Base
{
    /// <summary>
    /// The WhatsApp provider that sends the notifications
    /// </summary>
    public enum WhatsAppNotificationSettings
    {
        Default,
        Valreza
    }
}
