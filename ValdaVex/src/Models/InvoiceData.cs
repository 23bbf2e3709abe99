/*
 * Holds a single link string, a property bag without logic.
 */
namespace ValdaVex.Models
{
    public class InvoiceData
    {
        public string link { get; set; }
    }
}
