/*
 * A note with its author, type and creation time, and an optional table held as rows of string
 * cells.
 */
using System;
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class Notes
    {
        public string type { get; set; }
        public string note { get; set; }
        public string enter_by { get; set; }
        public DateTime created_at { get; set; }

        public List<List<string>> note_table { get; set; }

        /// <summary>
        /// Formats the already-parsed time with a 12-hour clock and an AM/PM marker.
        /// </summary>
        public string DisplayDate
        {
            get
            {
                return created_at.ToString("dd MMM yyyy hh:mm:ss tt");
            }
        }
    }
}
