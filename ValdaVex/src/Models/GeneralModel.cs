/*
 * Generic record of id, name, notification and description strings with no behavior.
 */
namespace ValdaVex.Models
{
    public class GeneralModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public string notification { get; set; }
        public string description { get; set; }
    }
}
