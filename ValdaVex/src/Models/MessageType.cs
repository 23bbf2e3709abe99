namespace ValdaVex.Models
{
    /// <summary>
    /// Kinds of message a user sends about a transaction.
    /// </summary>
    public static class MessageType
    {
        public const int Inquiry = 0;
        public const int Cancellation = 1;
        public const int DataModification = 2;
    }
}
