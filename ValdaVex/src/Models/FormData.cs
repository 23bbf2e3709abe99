/*
 * Holds a transaction code, the total due as text, and an external_browser flag.
 */
namespace ValdaVex.Models
{
    public class FormData
    {
        public string transaction_code { get; set; }
        public string total_due { get; set; }
        public bool external_browser { get; set; }
    }
}
