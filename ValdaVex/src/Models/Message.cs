/*
 * A message with an optional link, whose helpers reformat the creation date for display and tell
 * whether a link exists.
 */
using System;

namespace ValdaVex.Models
{
    public class Message
    {
        public int id { get; set; }
        public string title { get; set; }
        public string body { get; set; }
        public string logo { get; set; }
        public string link { get; set; }
        public string created_at { get; set; }
        public string DisplayDate
        {
            get
            {
                try
                {
                    // Only the exact yyyy-MM-dd form parses. Anything else, including a trailing
                    // time part or null, lands in the catch and returns an empty string.
                    var date = DateTime.ParseExact(created_at, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    return date.ToString("dd MMM yyyy");
                }
                catch
                {

                }
                return "";
            }
        }
        /// <summary>
        /// A link made only of whitespace counts as absent.
        /// </summary>
        public bool HasLink { get { return !string.IsNullOrWhiteSpace(link); } }
    }
}
