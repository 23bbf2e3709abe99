/*
 * Describes a cancellation status: name, code, colors, description and whether the beneficiary may
 * be edited.
 */
namespace ValdaVex.Models
{
    public class CancellationDetails
    {
        public string name { get; set; }
        public string code { get; set; }
        public ColorDetails color_details { get; set; }
        public string description { get; set; }
        public bool can_edit_beneficiary { get; set; }
    }
}
