/*
 * Describes one form field: name, label, required flag, a regex pattern string with its message,
 * and a disabled flag.
 */
namespace ValdaVex.Models
{
    public class Field
    {
        public string name { get; set; }
        public string label { get; set; }
        public bool is_required { get; set; }
        public string regex { get; set; }
        public string message { get; set; }
        public bool disabled { get; set; }
    }
}
