using System;
using Newtonsoft.Json.Linq;

namespace ValdaVex.Models
{
    // Summary:
    //     Represents a component of a structured address for an address result.
    public class AddressComponent
    {
        // Summary:
        //     The full text of an address component.
        public string LongName { get; }

        // Summary:
        //     An abbreviated name, which may be the same as the long name if there is no
        //     abbreviated version.
        public string ShortName { get; }

        // Summary:
        //     Type classification of this address component.
        public System.Collections.Generic.IReadOnlyCollection<string> Types { get; }

        public AddressComponent(string longcomp, string shortcomp, System.Collections.Generic.IEnumerable<string> types)
        {
            // Diacritics are stripped from both names, so the text may differ from what the
            // service sent.
            LongName = Helpers.Utils.RemoveDiacritics(longcomp);
            ShortName = Helpers.Utils.RemoveDiacritics(shortcomp);
            // Copies the types into a new list, so later changes to the source are not seen.
            Types = System.Linq.Enumerable.ToList(types).AsReadOnly();
        }

        public static AddressComponent FromJSON(JObject json)
        {
            // Fails when long_name, short_name or types is missing, because the indexer yields
            // null.
            return new AddressComponent(json["long_name"].Value<string>(),
                    json["short_name"].Value<string>(),
                    System.Linq.Enumerable.Select(json["types"].Value<JArray>(), (p) => p.Value<string>()));
        }

        public override string ToString()
        {
            // A blank long name falls back to the short name, then to empty; never returns null.
            if (!string.IsNullOrWhiteSpace(LongName))
                return LongName;
            return ShortName??string.Empty;
        }
    }
}
