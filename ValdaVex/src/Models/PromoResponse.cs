/*
 * Holds promotion data: two observable string collections, which notify bound lists of changes,
 * and a plain list of links.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValdaVex.Models
{
    public class Promotions
    {
        public ObservableCollection<string> xs { get; set; }
        public ObservableCollection<string> md { get; set; }
        public List<string> links { get; set; }
    }

    public class PromoResponse
    {
        public Promotions promotions { get; set; }
    }
}
