using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ValdaVex.Models
{
    /// <summary>
    /// Place details reply reduced to its address components.
    /// </summary>
    public class Place
    {
        public IReadOnlyList<AddressComponent> AddressComponents { get; }

        public Place(JObject json)
        {
            // The details request asks only for address_component, so result.address_components
            // is all the reply carries; a reply without it gives an empty list.
            var components = json["result"]?["address_components"] as JArray;
            AddressComponents = (components ?? new JArray()).OfType<JObject>().Select(AddressComponent.FromJSON).ToList().AsReadOnly();
        }
    }
}
