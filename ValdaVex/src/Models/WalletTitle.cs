namespace ValdaVex.Models
{
    /// <summary>
    /// Owner of a wallet number as the payer's account check returns it.
    /// </summary>
    public class WalletTitle
    {
        public string name { get; set; }
        public string beneficiary_id { get; set; }
    }
}
