/*
 * Invitation data types: counts of accepted and pending invites, a promo code request, and
 * per-invitee records whose computed properties give icon names, colors and presence flags for
 * display.
 */
namespace ValdaVex.Models
{
    public class InvitesStatus
    {
        public string accepted { get; set; }
        public string pending { get; set; }
    }

    public class InvitesRequest
    {
        public string promo_code { get; set; }
    }

    public class Invities
    {
        public string sender_name { get; set; }
        public string country { get; set; }
        public string country_iso2 { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string gender { get; set; }
        public string qualified { get; set; }
        public string trasaction_created { get; set; }

        public string img
        {
            get
            {
                // Blank gender yields "user.svg"; otherwise it is lowercased, so "Male" gives
                // "male.svg".
                return (string.IsNullOrWhiteSpace(gender) ? "user": gender.ToLower()) + ".svg";
            }
        }
        public string countryFlag
        {
            get
            {
                // Requires country_iso2 to be non-null; "it" becomes "IT.svg".
                return country_iso2.ToUpper() + ".svg";
            }
        }
        public string colorTrans
        {
            get
            {
                // Only the exact, case-sensitive string "Yes" picks #34A853; "yes", null or
                // anything else gives #C4161C. colorQualify applies the same rule to qualified.
                if (trasaction_created =="Yes")
                    return "#34A853";
                else
                    return "#C4161C";
            }
        }

        public string colorQualify
        {
            get
            {
                if (qualified == "Yes")
                    return "#34A853";
                else
                    return "#C4161C";
            }
        }

        public bool HasName
        {
            get
            {
                // HasName and HasPhone treat null, empty and whitespace-only values as absent.
                return !string.IsNullOrWhiteSpace(sender_name);
            }
        }
        public bool HasPhone
        {
            get
            {
                return !string.IsNullOrWhiteSpace(phone);
            }
        }
    }

    public class InvitedList
    {
        public System.Collections.Generic.List<Invities> invited_list { get; set;}
    }
}
