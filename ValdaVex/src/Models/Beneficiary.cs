/*
 * Holds one beneficiary's personal, address and contact details as strings defaulting to empty,
 * with a computed full name.
 */
namespace ValdaVex.Models
{
    public class Beneficiary
    {
        public string beneficiary_id { get; set; } = "";
        public string first_name { get; set; } = "";
        public string middle_name { get; set; } = "";
        public string last_name { get; set; } = "";
        public string document_no { get; set; } = "";
        public string date_of_birth { get; set; } = "";
        public string email { get; set; } = "";
        public string gender { get; set; } = "";
        public string country { get; set; } = "";
        public string birth_place { get; set; } = "";
        public string iso2_code { get; set; } = "";
        public string iso_numeric_code { get; set; } = "";
        public string address { get; set; } = "";
        public string postal_code { get; set; } = "";
        public string city { get; set; } = "";
        public string birth_city { get; set; } = "";
        public string phone { get; set; } = "";
        public string relationship { get; set; } = "";
        public string nationality { get; set; } = "";
        public string cpf { get; set; } = "";
        /// <summary>
        /// Unlike most strings here, commercial_consent and receiver_status have no default and
        /// stay null until set.
        /// </summary>
        public string commercial_consent { get; set; }

        /// <summary>
        /// Trim drops the gap left by an empty middle name: "Ana", "" and "Lee" give "Ana Lee". If
        /// both first and middle are empty, the result starts with a space, as in " Lee".
        /// </summary>
        public string name => $"{first_name} {middle_name}".Trim() + " " + last_name;
        public string sender_name { get; set; } = "";
        public string mno { get; set; } = "";
        public string mno_name { get; set; } = "";

        /// <summary>
        /// is_verify is a string, not a bool, and defaults to empty.
        /// </summary>
        public string is_verify { get; set; } = "";

        public bool name_disable_decision { get; set; }

        public string receiver_status { get; set; }
    }
}
