/*
 * One timeline step: a name, a description and a date kept as text.
 */
namespace ValdaVex.Models
{
    public class TimelineData
    {
        public string name { get; set; }

        public string description { get; set; }

        public string date { get; set; }
    }
}
