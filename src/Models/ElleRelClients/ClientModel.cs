namespace Models.ElleRelClients
{
    /// <summary>
    /// The client of the signed-in user
    /// </summary>
    public class ClientModel
    {
        public string HasWhatsAppService { get; set; }
    }
}
