/*
 * Calls the Google Places autocomplete and place-details web endpoints over HTTP and maps the JSON
 * replies into prediction lists or a Place. GetPlaces turns typed text into GooglePrediction
 * items, each with a place_id that GetPlace can then resolve; passing the same sessionId to both
 * groups the calls into one session. Both methods send Utils.Locale as Accept-Language, build a
 * new HttpClient per call, and return null on a non-success status or any exception instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class GooglePrediction
    {
        public string description { get; set; }
        public string place_id { get; set; }
    }

    public class GooglePlaceAutoCompleteResult
    {
        public string status { get; set; }
        public List<GooglePrediction> predictions { get; set; }
    }

    public class Google
    {
        static string BaseUrl = "https://maps.googleapis.com/maps/";

        static string Key = "YOUR_GOOGLE_MAPS_API_KEY";

        /// <summary>
        /// The query always gets types=geocode and a sessiontoken, which is empty if sessionId is
        /// null; a country such as "it" adds "&amp;components=country:it".
        /// </summary>
        public static async Task<List<GooglePrediction>> GetPlaces(string text, string country, string sessionId)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Accept-Language", Utils.Locale);
                string queryTags = "input=" + System.Uri.EscapeUriString(text)
                                        + "&key=" + Key + "&types=geocode&sessiontoken=" + sessionId;
                if (!string.IsNullOrWhiteSpace(country))
                    queryTags += "&components=country:" + country;
                System.Uri uri = new System.Uri(string.Format(BaseUrl + "api/place/autocomplete/json?" + queryTags, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    var str = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    GooglePlaceAutoCompleteResult results =
                         JsonConvert.DeserializeObject<GooglePlaceAutoCompleteResult>(str);
                    // The list may itself be null if the reply has no predictions key, since the
                    // deserializer leaves missing properties unset.
                    return results.predictions;
                }
            }
            catch
            {
            }
            return null;
        }

        public static async Task<Place> GetPlace(string placeID, string sessionId)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Accept-Language", Utils.Locale);
                // Only address_component fields are requested, and the session token is appended
                // only when one is given.
                string url = BaseUrl + "api/place/details/json?placeid=" + placeID + "&key=" + Key + "&fields=address_component";
                if (!string.IsNullOrWhiteSpace(sessionId))
                    url += "&sessiontoken=" + sessionId;
                System.Uri uri = new System.Uri(string.Format(url, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    // Counted on every success status, before the body is read or parsed, so the
                    // count rises even if parsing then fails.
                    Utils.GAddressCount++;
                    var str = await response.Content.ReadAsStringAsync();
                    return new Place(Newtonsoft.Json.Linq.JObject.Parse(str));
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
