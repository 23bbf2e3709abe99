namespace ValdaVex.Models
{
    /// <summary>
    /// Invite-a-friend details: the user's code, the texts to show and share, and the invite
    /// counts.
    /// </summary>
    public class InvitesData
    {
        public string title { get; set; }
        public string message { get; set; }
        public string description { get; set; }
        public string code { get; set; }
        public string amount_message { get; set; }
        public InvitesStatus status { get; set; }
    }
}
