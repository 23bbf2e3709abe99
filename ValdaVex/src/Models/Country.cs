/*
 * Country record whose computed Flag and DialingCode properties derive display strings from the
 * stored codes and name.
 */
using System;

namespace ValdaVex.Models
{
    public class Country
    {
        public int id { get; set; }
        public string name { get; set; }
        public string iso2_code { get; set; }
        public string iso3_code { get; set; }
        public string iso_numeric_code { get; set; }
        public string dial_code { get; set; }

        public string Key { get; set; } = "";
        /// <summary>
        /// Builds an uppercased file name, e.g. "it" gives "IT.svg"; "DO" in any case gives
        /// "DO1.svg"; a blank code gives null.
        /// </summary>
        public string Flag
        {
            get
            {
                if (string.IsNullOrWhiteSpace(iso2_code))
                    return null;

                if (iso2_code.ToUpper().Equals("DO"))
                    return iso2_code.ToUpper() + "1.svg";

                return iso2_code.ToUpper() + ".svg";
            }
        }

        /// <summary>
        /// Gives e.g. "Italy (+39)" for name "Italy" and dial_code "+39", or null when dial_code is
        /// blank.
        /// </summary>
        public string DialingCode
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(dial_code))
                    return name + " (" + dial_code + ")";
                return null;
            }
        }

        public bool IsVisible { get; set; }
    }
}
