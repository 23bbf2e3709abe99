/*
 * A bank offered under a payer, with a flag for whether it has branches.
 */
namespace ValdaVex.Models
{
    public class PayerBank
    {
        public string id { get; set; }
        public string name { get; set; }
        public string suggestions { get; set; }
        public bool branches { get; set; }
    }
}
