using System.Linq;

namespace ValdaVex.Models
{
    /// <summary>
    /// Address picked on the address lookup page, or typed by hand when IsManual is set.
    /// </summary>
    public class FetchifyPlace
    {
        public string HouseNo { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public bool IsManual { get; set; }

        /// <summary>
        /// The non-blank parts joined with ", "; empty when every part is blank.
        /// </summary>
        public string Address
        {
            get
            {
                return string.Join(", ", new[] { HouseNo, Street, PostalCode, City }.Where(p => !string.IsNullOrWhiteSpace(p)));
            }
        }
    }
}
