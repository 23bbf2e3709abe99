/*
 * Bundles a CustomerProfile with a list of Field entries in profile_validation.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class ProdileData
    {
        public CustomerProfile profile_details { get; set; }
        public List<Field> profile_validation { get; set; }
    }
}
