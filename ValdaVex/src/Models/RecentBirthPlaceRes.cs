/*
 * Lists returned for country, birthplace and nationality pickers, each a full list paired with
 * recently used items. The countries reply also carries an earlier transaction to reuse and a flow
 * flag. RecentCountryModel is one row of such a list, marked as a heading or as data.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class RecentBirthPlaceRes
    {
        public List<Country> birth_place { get; set; }
        public List<Country> recent { get; set; }
    }

    public class RecentCountiresRes
    {
        public List<Country> countries { get; set; }
        public List<Country> recent { get; set; }
    }

    public class RecentCountryModel
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Flag { get; set; }
        public bool IsHeading { get; set; }
        public bool IsData { get; set; }
    }

    public class RecentCoutriesRes
    {
        public List<Country> all { get; set; }
        public List<Country> recent { get; set; }
        public ReuseData recent_transaction { get; set; }
        public bool transaction_flow { get; set; }
    }

    public class RecentNationalitiesRes
    {
        public List<Nationality> nationalities { get; set; }
        public List<Nationality> recent { get; set; }
    }
}
