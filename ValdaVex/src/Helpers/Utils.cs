/*
 * Holds app-wide state for a transfer app and fetches server data that screens share, along with
 * small local helpers for text, amounts, deep links, permissions and location. Most fetch methods
 * follow one pattern: create a RestClient, call a path, parse the reply into a Response envelope,
 * accept it only when code is 1000 (usually also requiring non-null data), then parse data again
 * into a typed model. Many methods keep that model in a static property that serves as a cache:
 * they call the server only while the property is null, and callers clear it by setting it to
 * null. A few methods reset their property and refetch on every call. Exceptions are caught and
 * discarded throughout, so a failed call returns the cached value, null, or an empty string rather
 * than throwing.
 */
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ValdaVex.Client;
using ValdaVex.Models;
using Diacritics.Extensions;
using Newtonsoft.Json;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Xamarin.Essentials.Permissions;
using Location = Xamarin.Essentials.Location;

namespace ValdaVex.Helpers
{
    /// <summary>
    /// All members are static, so every value set here is shared by the whole process until it is
    /// overwritten or cleared.
    /// </summary>
    public static class Utils
    {
        #region Variables
        /// <summary>
        /// Slot for a push-notification response; no method in this class reads or writes it.
        /// </summary>
        public static FirebasePushNotificationResponseEventArgs Notification;
        /// <summary>
        /// Starts false; no method in this class reads or writes it.
        /// </summary>
        public static bool AskRateApp { get; set; } = false;

        /// <summary>
        /// Each id is a language code and each name is the language's own spelling of itself;
        /// callers get the entries in this order. The list is a mutable static instance, so any
        /// change a caller makes is seen everywhere.
        /// </summary>
        public static List<DataItem> LanguagesList = new List<DataItem> {
            new DataItem { id = "en", name = "English"},
            new DataItem {id = "nl", name = "Nederlands" },
            new DataItem {id = "fil", name="Filipino" },
            new DataItem {id = "fr", name="Français" },
            new DataItem { id = "de", name = "Deutsch" },
            new DataItem { id = "el", name = "Ελληνικά" },
            new DataItem { id = "it", name = "Italiano" },
            new DataItem { id = "es", name = "Español" }
        };

        /// <summary>
        /// Kinds of list a DialogDropdown opens, by its Type value.
        /// </summary>
        public enum DialogTypes
        {
            /// <summary>
            /// The explicit values make each name stand for a fixed number, so renumbering changes
            /// which name a stored number maps to.
            /// </summary>
            beneficiaries = 1,
            beneficiary_banks = 2,
            payin_method = 3
        }
        #endregion

        #region Methods

        #region remove diacritics
        /// <summary>
        /// Returns null and empty input unchanged without calling the extension. For other text it
        /// uses the Diacritics.Extensions method, e.g. "Français" becomes "Francais". If that call
        /// throws, the original text comes back, so the result is never null for non-null input.
        /// </summary>
        public static string RemoveDiacritics(string text)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    return text.RemoveDiacritics();
                }
            }
            catch
            {
            }

            return text;
        }
        #endregion

        #region Get Mapped Page
        /// <summary>
        /// Turns a deep-link page name and its query values into a new page instance. Names must
        /// match exactly, including case. The result is null for an unknown name or when a case's
        /// required value is absent, so callers must check for null. The cases that read parameters
        /// dereference it, so it must not be null for them.
        /// </summary>
        public static Page GetMappedPage(string pageName, NameValueCollection parameters)
        {
            switch (pageName)
            {
                case "new-transfer":
                    {
                        // Missing query values become empty strings instead of null.
                        // CalculationMode is always 'S' on this route, and the wallet number is
                        // taken from the "waller_id" key.
                        var res = new Views.TransferCalculatorPage()
                        {
                            SendPacket = new SendDataPacket()
                            {
                                RecCountry = parameters.Get("country") ?? "",
                                RecMethod = parameters.Get("payout_method") ?? "",
                                PayinMethodId = parameters.Get("payin_method") ?? "",
                                CalculationMode = 'S'
                            },
                            WalletNo = parameters.Get("waller_id") ?? ""
                        };
                        return res;
                    }
                case "account-detail":
                    // The fragment is compared with its leading '#' and case-sensitively; any
                    // other fragment, or none, opens the personal data page.
                    if (parameters.Get("UriFragment") == "#IdentityDocuments")
                    {
                        return new Views.IdentityDocuments();
                    }
                    else
                    {
                        return new Views.PersonalDataPage();
                    }
                case "rewards":
                    return new Views.RewardPage();
                case "invite-friend":
                    return new Views.InviteaFriend();
                case "add-document":
                    return new Views.AddNewDocumentPage();
                case "feedback":
                    return new Views.FeedbackPage();
                case "address":
                    return new Views.AddressPage();
                case "change-password":
                    return new Views.ChangePasswordPage();
                case "transfer-details":
                    // Either value is enough. For example, a link with only transaction_code "T1"
                    // gives InvoiceNumber "" and TransactionCode "T1".
                    if (!string.IsNullOrWhiteSpace(parameters.Get("segment1"))
                        || !string.IsNullOrWhiteSpace(parameters.Get("transaction_code")))
                    {
                        return new Views.TransactionDetails
                        {
                            InvoiceNumber = parameters.Get("segment1") ?? "",
                            TransactionCode = parameters.Get("transaction_code") ?? ""
                        };
                    }
                    // Leaving the switch here, with neither value present, reaches the null
                    // return.
                    break;
                case "inquiry":
                    // An inquiry page is built only when a transaction code is present; without
                    // one this case falls through to null.
                    if (!string.IsNullOrWhiteSpace(parameters.Get("transaction_code")))
                    {
                        return new Views.SendMessagePage
                        {
                            Type = MessageType.Inquiry,
                            TransactionCode = parameters.Get("transaction_code")
                        };
                    }
                    break;

            }

            // Null means no page could be mapped from this name and these values.
            return null;
        }
        #endregion

        #region Can Quick Login
        /// <summary>
        /// Returns true only when the quickAccess preference is on and at least one of the stored
        /// email or providerId values is non-blank. Both reads block on secure storage through
        /// GetStorage.
        /// </summary>
        public static bool CanQuickLogin()
        {
            if (Preferences.Get("quickAccess", false))
            {
                var res = !(string.IsNullOrWhiteSpace(GetStorage("email"))
                    && string.IsNullOrWhiteSpace(GetStorage("providerId")));

                // When the flag is on but no credentials remain, the flag is switched off, so
                // later calls return false without reading storage again.
                if (!res)
                {
                    Preferences.Set("quickAccess", res);
                }

                return res;
            }

            return false;
        }
        #endregion

        #region Format amount
        public static string FormatAmount(string text)
        {
            try
            {
                text = Convert.ToDouble(text, CultureInfo.InvariantCulture).ToString("##,0.00", CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            return text;

        }
        #endregion

        #region Last Sleep Time
        /// <summary>
        /// Defaults to DateTime.MinValue until a caller assigns it; no method in this class uses
        /// it.
        /// </summary>
        public static DateTime SleepAt { get; set; }
        public static bool HasNotification { get; set; }
        public static string DeviceId { get; set; }
        #endregion

        #region locale
        public static string Locale { get; set; }
        #endregion

        #region iso2 code
        /// <summary>
        /// "GB" is used until GetUserCountry succeeds, and it is used again whenever the server
        /// sends no iso2 code.
        /// </summary>
        public static string IpCountryCode { get; set; } = "GB";

        /// <summary>
        /// The method is async void, so callers cannot await it; IpCountryCode changes at some
        /// later point, or not at all if the call fails. A null or unparsable reply throws inside
        /// the try block and leaves the current value in place.
        /// </summary>
        public static async void GetUserCountry()
        {
            try
            {
                var client = new RestClient();
                // The envelope's data is turned back into text with ToString and parsed a second
                // time into the typed model. Every fetch below uses this same two-step parse.
                var res = JsonConvert.DeserializeObject<Response>(await client.GetAsync("user/country"));

                if (res.code == 1000 && res.data != null)
                {
                    var o = JsonConvert.DeserializeObject<GeoLocation>(res.data.ToString());
                    if (o != null)
                    {
                        IpCountryCode = o.iso2_code ?? "GB";
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Data Storage

        /// <summary>
        /// Read by UpdateToken, which does nothing while this is null, and by UpdateBeneName for
        /// the name_updated_by field.
        /// </summary>
        public static UserData User { get; set; }
        public static RateData CalcRate { get; set; }

        /// <summary>
        /// A null or blank value removes the key instead of storing it. Because the method is async
        /// void, the write may still be pending when it returns, so a GetStorage call right after
        /// it can see the old value.
        /// </summary>
        public static async void SetStorage(string key, string val)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(val))
                    SecureStorage.Remove(key);
                else
                    await SecureStorage.SetAsync(key, val);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks on the asynchronous secure-storage read through Result. A missing key and any
        /// failure both give "", so callers only need to test for blank.
        /// </summary>
        public static string GetStorage(string key)
        {
            try
            {
                return SecureStorage.GetAsync(key).Result ?? "";
            }
            catch
            {
            }

            return "";
        }

        #endregion

        #region Get Device Token
        /// <summary>
        /// Returns whatever token the push plugin reports at the moment of the call, and "" if
        /// reading it throws. UpdateToken ignores blank results.
        /// </summary>
        public static string GetDeviceToken()
        {
            try
            {
                return CrossFirebasePushNotification.Current.Token;
            }
            catch
            {

            }

            return "";

        }
        #endregion

        #region Html to Plain text
        /// <summary>
        /// An extension method that turns HTML into text: only br tags become line breaks, and all
        /// other tags are removed. Null input makes a Replace call throw, so null comes back.
        /// </summary>
        public static string HtmlToPlainText(this string html)
        {
            try
            {
                const string tagWhiteSpace = @"(>|$)(\W|\n|\r)+<";//matches one or more (white space or line breaks) between '>' and '<'
                const string stripFormatting = @"<[^>]*(>|$)";//match any character between '<' and '>', even when end tag is missing
                const string lineBreak = @"<(br|BR)\s{0,1}\/{0,1}>";//matches: <br>,<br/>,<br />,<BR>,<BR/>,<BR />
                var lineBreakRegex = new Regex(lineBreak, RegexOptions.Multiline);
                var stripFormattingRegex = new Regex(stripFormatting, RegexOptions.Multiline);
                var tagWhiteSpaceRegex = new Regex(tagWhiteSpace, RegexOptions.Multiline);

                // Entities are decoded first, so encoded angle brackets become real ones and are
                // stripped as tags. Next, whitespace between tags is collapsed, so line breaks in
                // the markup do not survive, and then br tags become newlines. For example,
                // "<p>Hello</p>\n<p>World<br>Bye</p>" becomes "HelloWorld\nBye".
                string text = html;
                //Decode html specific characters
                text = WebUtility.HtmlDecode(text);
                //Remove tag whitespace/line breaks
                text = tagWhiteSpaceRegex.Replace(text, "><");
                //Replace <br /> with line breaks
                text = lineBreakRegex.Replace(text, Environment.NewLine);
                //Strip formatting
                text = stripFormattingRegex.Replace(text, string.Empty);

                return text;
            }
            catch
            {
            }

            return html;
        }
        #endregion

        #region Check User qualification
        /// <summary>
        /// Starts GetUserQualification only for its side effect of filling the qualify cache and
        /// discards the result. As an async void method it cannot be awaited, so qualify may still
        /// be null right after it returns.
        /// </summary>
        public static async void CheckQualification()
        {
            await GetUserQualification();
        }
        #endregion

        #region Get Dailing Code
        /// <summary>
        /// Finds the dialing code that appears in a phone number, falling back first to defaultCode
        /// and then to the code of the country whose name exactly equals country. It returns ""
        /// when none applies or when any step throws, for example on a null phone or a failed
        /// country fetch.
        /// </summary>
        public static async Task<string> GetDailingCode(string phone, string country, string defaultCode = "")
        {
            var code = "";

            try
            {
                var countries = await GetAllCountries();
                // Matching uses Contains, so a code counts anywhere in the phone string. The
                // Aggregate call keeps the longest match: if "+1" and "+123" both occur, "+123"
                // wins. On equal lengths the later entry wins, because the comparison is strict,
                // and with no match the empty seed "" is the result.
                code = countries.Where(s => phone.Contains(s.dial_code)).Select(s => s.dial_code)
                    .Aggregate("", (max, cur) => max.Length > cur.Length ? max : cur) ?? "";

                if (string.IsNullOrWhiteSpace(code))
                {
                    if (!string.IsNullOrWhiteSpace(defaultCode))
                    {
                        code = defaultCode;
                    }
                    else
                    {
                        // This fallback runs only when no code was found in the phone and no
                        // defaultCode was given.
                        code = countries.Where(s => s.name == country).Select(c => c.dial_code).FirstOrDefault() ?? "";
                    }
                }
            }
            catch
            {
            }


            return code;
        }
        #endregion

        #region Get total number of transactions
        /// <summary>
        /// Returns the count as text from the server, not cached. Blank data becomes "0". Null
        /// means a failed call or a code other than 1000; data that is null also ends here, because
        /// its ToString throws.
        /// </summary>
        public static async Task<string> GetTotalTransactions()
        {
            try
            {
                var client = new RestClient();
                var response = await client.GetAsync("sender/payments/count");

                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000)
                {
                    var result = res.data.ToString();
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        result = "0";
                    }

                    return result;
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Get user last transaction
        /// <summary>
        /// Not cached; every call asks the server. Null covers both "no last payment" and any
        /// failure.
        /// </summary>
        public static async Task<LastPaymentData> GetLastTransaction()
        {
            try
            {
                var client = new RestClient();
                var response = await client.GetAsync("v2/payment/last");
                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<LastPaymentData>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Activity data
        /// <summary>
        /// Not cached. Returns null on failure or when data is absent, so callers cannot tell an
        /// error from having no activity.
        /// </summary>
        public static async Task<List<TransActivity>> GetActivityData()
        {
            try
            {
                var client = new RestClient();
                var res = JsonConvert.DeserializeObject<Response>(await client.GetAsync("v2/user/activity/transactions"));

                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<List<TransActivity>>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Promo Banners
        /// <summary>
        /// Cache for GetPromotions. It holds the result for whichever idiom first filled it.
        /// </summary>
        public static PromoResponse Promos { get; set; }
        public static async Task<PromoResponse> GetPromotions()
        {
            try
            {
                // Fetches only while the cache is empty. After a successful reply whose data
                // parses to null, an empty PromoResponse is stored instead, so later calls stop
                // asking. After a failure the cache stays null and the next call tries again.
                if (Promos == null)
                {
                    var client = new RestClient();
                    // Phones request the "mobile" set; tablets, desktops and every other idiom
                    // request the "tab" set.
                    var suffix = Device.Idiom == TargetIdiom.Phone ? "mobile" : "tab";
                    var res = JsonConvert.DeserializeObject<Response>(await client.GetAsync($"v2/user/promotions/{suffix}"));

                    if (res.code == 1000 && res.data != null)
                    {
                        Promos = JsonConvert.DeserializeObject<PromoResponse>(res.data.ToString());
                        if (Promos == null)
                        {
                            Promos = new PromoResponse();
                        }
                    }
                }
            }
            catch
            {
            }
            return Promos;
        }
        #endregion

        #region Country Cities
        /// <summary>
        /// Not cached. The argument is sent as the iso_numeric_code of a Country object whose other
        /// fields are left at their defaults.
        /// </summary>
        public static async Task<List<City>> GetCities(string countryCode)
        {
            try
            {
                var client = new RestClient();
                var country = new Country { iso_numeric_code = countryCode };
                var response = await client.PostAsync("country/cities", country);

                var res = JsonConvert.DeserializeObject<Response>(response);

                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<List<City>>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region GetTimeline
        /// <summary>
        /// Not cached. The id is appended to the path exactly as given.
        /// </summary>
        public static async Task<Timeline> GetTimeline(string id)
        {
            try
            {
                var client = new RestClient();
                var response = await client.GetAsync("payment/timeline/" + id);

                var res = JsonConvert.DeserializeObject<Response>(response);

                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<Timeline>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Sending countries
        /// <summary>
        /// Cache for GetSendingCountries; it stays null after a failed fetch, so the next call
        /// retries.
        /// </summary>
        public static List<Country> SendingCountries { get; set; }
        public static async Task<List<Country>> GetSendingCountries()
        {
            try
            {
                if (SendingCountries == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("countries/sending");

                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        SendingCountries = JsonConvert.DeserializeObject<List<Country>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return SendingCountries;
        }
        #endregion

        #region receiving countries
        /// <summary>
        /// Cache for GetRecCountries, which holds both the recent and full country lists from a
        /// single reply.
        /// </summary>
        public static RecentCountiresRes ReceivingCountries { get; set; }
        public static async Task<RecentCountiresRes> GetRecCountries()
        {
            try
            {
                if (ReceivingCountries == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("v2/countries/receiving");

                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000)
                    {
                        if (res.data != null)
                        {
                            ReceivingCountries = JsonConvert.DeserializeObject<RecentCountiresRes>(res.data.ToString());
                        }

                        // After a successful reply, missing lists are replaced with empty ones so
                        // callers can iterate recent and countries without null checks. A
                        // code-1000 reply with null data leaves the whole cache null.
                        if (ReceivingCountries != null)
                        {
                            if (ReceivingCountries.recent == null)
                                ReceivingCountries.recent = new List<Country>();

                            if (ReceivingCountries.countries == null)
                                ReceivingCountries.countries = new List<Country>();
                        }
                    }
                }
            }
            catch
            {
            }

            return ReceivingCountries;
        }
        #endregion

        #region birthplace countries
        /// <summary>
        /// Cache for GetPOBCountries. It follows the same rules as ReceivingCountries, except that
        /// the full list is named birth_place.
        /// </summary>
        public static RecentBirthPlaceRes POBCountries { get; set; }
        public static async Task<RecentBirthPlaceRes> GetPOBCountries()
        {
            try
            {
                if (POBCountries == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("v2/birth-countries");

                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000)
                    {
                        if (res.data != null)
                        {
                            POBCountries = JsonConvert.DeserializeObject<RecentBirthPlaceRes>(res.data.ToString());
                        }

                        if (POBCountries != null)
                        {
                            if (POBCountries.recent == null)
                                POBCountries.recent = new List<Country>();

                            if (POBCountries.birth_place == null)
                                POBCountries.birth_place = new List<Country>();
                        }
                    }
                }
            }
            catch
            {
            }

            return POBCountries;
        }
        #endregion

        #region All countries
        /// <summary>
        /// Cache for GetAllCountries. GetDailingCode depends on it, so a failed fetch here makes
        /// dialing-code lookup return only defaultCode or "".
        /// </summary>
        public static List<Country> AllCountries { get; set; }

        public static async Task<List<Country>> GetAllCountries()
        {
            try
            {
                if (AllCountries == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("countries");

                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        AllCountries = JsonConvert.DeserializeObject<List<Country>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return AllCountries;
        }
        #endregion



        #region Can Create Payment
        /// <summary>
        /// Cache for GetUserQualification, filled either by awaiting that method or by
        /// CheckQualification in the background.
        /// </summary>
        public static Qualify qualify { get; set; }
        public static async Task<Qualify> GetUserQualification()
        {
            try
            {
                if (qualify == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/can-create");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        qualify = JsonConvert.DeserializeObject<Qualify>(res.data.ToString());
                        // After parsing, valid_phone is overwritten with valid_profile, so readers
                        // of valid_phone see the profile flag. If data parses to null, this line
                        // throws and the cache stays null.
                        qualify.valid_phone = qualify.valid_profile;
                    }
                }
            }
            catch
            {
            }

            return qualify;
        }
        #endregion

        #region Beneficiary list
        /// <summary>
        /// Cache for GetBeneList. It is not keyed by status, so the status argument matters only on
        /// the call that fills it; set BeneList to null to fetch with a different status.
        /// </summary>
        public static BeneficiaryData BeneList { get; set; }

        public static async Task<BeneficiaryData> GetBeneList(string status)
        {
            try
            {
                if (BeneList == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("beneficiaries?receiver_status=" + status);
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        BeneList = JsonConvert.DeserializeObject<BeneficiaryData>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return BeneList;
        }
        #endregion

        #region Bene relationship
        /// <summary>
        /// Cache for GetRelationShips; it stays null after a failed fetch so the next call retries.
        /// </summary>
        public static List<DataItem> Relationships { get; set; }

        public static async Task<List<DataItem>> GetRelationShips()
        {
            try
            {
                if (Relationships == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("beneficiary/relationships");
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        Relationships = JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return Relationships;
        }
        #endregion

        #region Transaction notes
        public static List<Notes> NotesList { get; set; }
        /// <summary>
        /// Records which transaction NotesList belongs to, making the notes cache hold one
        /// transaction at a time.
        /// </summary>
        private static string noteTransactionId = "";
        public static async Task<List<Notes>> GetNotes(string id)
        {
            try
            {
                // A different id clears the cache before the fetch. For example, GetNotes("A")
                // fetches, a second GetNotes("A") returns the cached list, and GetNotes("B")
                // discards A's notes and fetches B's.
                if (!noteTransactionId.Equals(id))
                {
                    noteTransactionId = "";
                    NotesList = null;
                }

                if (NotesList == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/notes/list/" + id);
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        NotesList = JsonConvert.DeserializeObject<List<Notes>>(res.data.ToString());
                        // The id is recorded only after a successful reply, so a failed fetch
                        // leaves both fields cleared and the next call fetches again.
                        noteTransactionId = id ?? "";

                        // A successful reply with no notes is cached as an empty list, so the same
                        // transaction is not fetched again.
                        if (NotesList == null)
                        {
                            NotesList = new List<Notes>();
                        }
                    }
                }
            }
            catch
            {
            }

            return NotesList;
        }
        #endregion

        #region Wallet Balance
        /// <summary>
        /// Null until GetWalletBalance succeeds, then holds the wallet_promotion value from the
        /// latest balance reply.
        /// </summary>
        public static bool? WalletPromotion { get; set; }

        /// <summary>
        /// Not cached; each call posts an empty body. A code-1000 reply with null data, or data
        /// that parses to null, throws inside the try block and returns null without touching
        /// WalletPromotion.
        /// </summary>
        public static async Task<WalletBalance> GetWalletBalance()
        {
            try
            {
                var client = new RestClient();
                var response = await client.PostAsync("wallet/balance", "");
                var res = JsonConvert.DeserializeObject<Response>(response);

                if (res.code == 1000)
                {
                    var data = JsonConvert.DeserializeObject<WalletBalance>(res.data.ToString());

                    WalletPromotion = data.wallet_promotion;
                    return data;
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Promotional Flags
        /// <summary>
        /// Null means "not fetched yet". The method returns false in that case, so callers cannot
        /// tell false from unknown.
        /// </summary>
        public static bool? PromotionFlag { get; set; }
        public static async Task<bool> GetPromotionalFlag()
        {
            try
            {
                if (PromotionFlag == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("user/preferences");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        var result = JsonConvert.DeserializeObject<PreferenceRequest>(res.data.ToString());
                        // If Convert.ToBoolean rejects the server value, the exception leaves the
                        // flag null, so the next call fetches again and this call returns false.
                        PromotionFlag = Convert.ToBoolean(result.promotion_flag);
                    }
                }
            }
            catch
            {
            }

            return PromotionFlag ?? false;
        }
        #endregion

        #region User Profile
        /// <summary>
        /// Profile and ProfileFields are set together from one reply. Only Profile is tested for
        /// caching, so a reply with null profile_details causes a refetch on the next call.
        /// </summary>
        public static CustomerProfile Profile { get; set; }
        public static List<Field> ProfileFields { get; set; }

        public static async Task<CustomerProfile> GetUserProfile()
        {
            try
            {
                if (Profile == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("v2/sender/profile/detail");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        var data = JsonConvert.DeserializeObject<ProdileData>(res.data.ToString());
                        Profile = data.profile_details;
                        ProfileFields = data.profile_validation;
                    }
                }
            }
            catch
            {
            }

            return Profile;
        }
        #endregion

        #region Nationalities
        /// <summary>
        /// Cache for GetNationalities, which holds the recent and full nationality lists.
        /// </summary>
        public static RecentNationalitiesRes Nationalities { get; set; }

        public static async Task<RecentNationalitiesRes> GetNationalities()
        {
            try
            {
                if (Nationalities == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("v2/nationalities");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000)
                    {
                        if (res.data != null)
                        {
                            Nationalities = JsonConvert.DeserializeObject<RecentNationalitiesRes>(res.data.ToString());
                        }

                        // After a successful reply, both lists are replaced with empty ones when
                        // missing; a code-1000 reply with null data leaves the cache null.
                        if (Nationalities != null)
                        {
                            if (Nationalities.recent == null)
                                Nationalities.recent = new List<Nationality>();

                            if (Nationalities.nationalities == null)
                                Nationalities.nationalities = new List<Nationality>();
                        }
                    }
                }
            }
            catch
            {
            }

            return Nationalities;
        }
        #endregion

        #region Deposit Banks
        /// <summary>
        /// Cache for GetDepositBanks; it stays null after a failed fetch so the next call retries.
        /// </summary>
        public static List<DepositBank> DepositBanks { get; set; }
        public static async Task<List<DepositBank>> GetDepositBanks()
        {
            try
            {
                if (DepositBanks == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/banks");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        DepositBanks = JsonConvert.DeserializeObject<List<DepositBank>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return DepositBanks;
        }
        #endregion

        #region Payout Countries
        public static RecentCoutriesRes PayoutCountries { get; set; }
        public static async Task<RecentCoutriesRes> GetPayoutCountries()
        {
            try
            {
                // The cache is cleared at the start of every call, so this always refetches, and a
                // failed call returns null even when an earlier call succeeded.
                PayoutCountries = null;

                var client = new RestClient();
                var response = await client.GetAsync("v2/rate/countries");

                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000)
                {
                    if (res.data != null)
                    {
                        PayoutCountries = JsonConvert.DeserializeObject<RecentCoutriesRes>(res.data.ToString());
                    }

                    // Missing recent or all lists become empty so callers can iterate both lists
                    // directly.
                    if (PayoutCountries != null)
                    {
                        if (PayoutCountries.recent == null)
                            PayoutCountries.recent = new List<Country>();

                        if (PayoutCountries.all == null)
                            PayoutCountries.all = new List<Country>();
                    }
                }
            }
            catch
            {
            }

            return PayoutCountries;
        }
        #endregion

        #region Documents
        /// <summary>
        /// Cache for GetDocuments. After a successful reply that parses to null it holds an empty
        /// list, which is not fetched again.
        /// </summary>
        public static List<IdDocument> IdDocs { get; set; }
        public static async Task<List<IdDocument>> GetDocuments()
        {
            try
            {
                if (IdDocs == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("v2/user/documents");
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        IdDocs = JsonConvert.DeserializeObject<List<IdDocument>>(res.data.ToString());
                        if (IdDocs == null)
                        {
                            IdDocs = new List<IdDocument>();
                        }
                    }
                }
            }
            catch
            {
            }
            return IdDocs;
        }
        #endregion

        #region Chat message list
        /// <summary>
        /// Cache for GetMessageList; set it to null to make the next call refetch.
        /// </summary>
        public static List<Message> MessageList { get; set; }

        public static async Task<List<Message>> GetMessageList()
        {
            try
            {
                if (MessageList == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("user/messages");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        MessageList = JsonConvert.DeserializeObject<List<Message>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return MessageList;
        }
        #endregion

        #region ID Types
        /// <summary>
        /// Replaced by every successful GetIdTypes call, whichever list that call fills.
        /// </summary>
        public static List<string> IdDocGuides { get; set; }
        public static List<IdType> IdTypes { get; set; }
        public static List<IdType> PrimaryIdTypes { get; set; }
        /// <summary>
        /// Keeps two caches and starts from the one chosen by isPrimary. The server's primary flag,
        /// not the argument, decides which cache the reply fills. So if GetIdTypes(true) gets a
        /// reply with primary false, the result lands in IdTypes and is returned, and the next
        /// primary request fetches again.
        /// </summary>
        public static async Task<List<IdType>> GetIdTypes(bool isPrimary)
        {
            var list = IdTypes;
            if (isPrimary)
            {
                list = PrimaryIdTypes;
            }

            try
            {
                if (list == null)
                {
                    var fragment = "";
                    if (isPrimary)
                    {
                        // Primary types come from the same path with "/primary" appended.
                        fragment = "/primary";
                    }

                    var client = new RestClient();
                    var response = await client.GetAsync("v2/user/document/types" + fragment);

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        var val = JsonConvert.DeserializeObject<TypesData>(res.data.ToString());

                        // If data parses to null, this line throws, and the method returns
                        // whatever cache was selected at the start, which is null here.
                        if (val.primary)
                        {
                            list = PrimaryIdTypes = val.types;
                        }
                        else
                        {
                            list = IdTypes = val.types;
                        }

                        IdDocGuides = val.document_message;
                    }
                }
            }
            catch
            {
            }

            return list;
        }
        #endregion

        #region Notes Type
        /// <summary>
        /// Cache for GetNotesType; it stays null after a failed fetch so the next call retries.
        /// </summary>
        public static List<DataItem> NoteTypes { get; set; }

        public static async Task<List<DataItem>> GetNotesType()
        {
            try
            {
                if (NoteTypes == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/notes/type/list");
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        NoteTypes = JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return NoteTypes;
        }
        #endregion

        #region Account Type
        public static List<DataItem> AccountTypes { get; set; }

        public static async Task<List<DataItem>> GetAccountTypes()
        {
            try
            {
                if (AccountTypes == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/account_type");
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    // Only the code is checked here; null data makes ToString throw, and the
                    // method returns the still-null cache.
                    if (res.code == 1000)
                    {
                        var val = JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                        AccountTypes = val;
                        return val;
                    }
                }
            }
            catch
            {
            }

            return AccountTypes;
        }
        #endregion

        #region Cancelltion Reasons
        /// <summary>
        /// Cache for GetCancellingReason; the fetched list is both stored and returned directly.
        /// </summary>
        public static List<DataItem> CancellationReasons { get; set; }
        public static async Task<List<DataItem>> GetCancellingReason()
        {
            try
            {
                if (CancellationReasons == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/canceling/reasons");
                    var res = JsonConvert.DeserializeObject<Response>(response);

                    if (res.code == 1000 && res.data != null)
                    {
                        var val = JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                        CancellationReasons = val;
                        return val;
                    }
                }
            }
            catch
            {
            }

            return CancellationReasons;
        }
        #endregion

        #region Reasons list
        /// <summary>
        /// Cache for GetReasonsList; it stays null after a failed fetch so the next call retries.
        /// </summary>
        public static List<DataItem> ReasonsList { get; set; }

        public static async Task<List<DataItem>> GetReasonsList()
        {
            try
            {
                if (ReasonsList == null)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("payment/reasons");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        ReasonsList = JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return ReasonsList;
        }
        #endregion

        #region Source of Income
        /// <summary>
        /// Not cached, because the list depends on the payer id appended to the path; null on
        /// failure.
        /// </summary>
        public static async Task<List<DataItem>> GetSOIList(string payerId)
        {
            try
            {
                var client = new RestClient();
                var response = await client.GetAsync("payment/source-of-funds/" + payerId);

                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<List<DataItem>>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Payin Payment Methods
        public static List<PaymentMethod> PayinMethods { get; set; }

        public static async Task<List<PaymentMethod>> GetPayinMethods(string method, string coupon)
        {
            try
            {
                // Cleared on every call, so a failed fetch returns null instead of an earlier
                // result.
                PayinMethods = null;

                var client = new RestClient();
                // The method argument is sent as country_code and the coupon as coupon_code.
                var req = new
                {
                    country_code = method,
                    coupon_code = coupon
                };
                var response = await client.PostAsync("payment/sending-methods", req);

                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000 && res.data != null)
                {
                    PayinMethods = JsonConvert.DeserializeObject<List<PaymentMethod>>(res.data.ToString());
                }
            }
            catch
            {
            }

            return PayinMethods;
        }
        #endregion

        #region Barcode info
        /// <summary>
        /// Not cached. The wari value is sent as a query parameter, "no" by default, and the code
        /// is placed into the path as given.
        /// </summary>
        public static async Task<Payment> GetSingleTransaction(string transactionCode, string wari = "no")
        {
            try
            {
                var client = new RestClient();
                var response = await client.GetAsync("payment/" + transactionCode + "?wari=" + wari);
                var res = JsonConvert.DeserializeObject<Response>(response);

                if (res.code == 1000 && res.data != null)
                {
                    return JsonConvert.DeserializeObject<Payment>(res.data.ToString());
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Invite a friend API
        /// <summary>
        /// Cache for GetInviteData.
        /// </summary>
        public static InvitesData InviteData { get; set; }
        #endregion

        #region Redirect Page
        /// <summary>
        /// Set and read by callers; no method in this class uses RedirectPage or RedirectQuery.
        /// </summary>
        public static string RedirectPage { get; set; }
        public static string RedirectQuery { get; set; }
        #endregion

        #region Get Location
        /// <summary>
        /// Cache for GetLocation. It is set only by a successful position lookup and then returned
        /// on every later call.
        /// </summary>
        public static Location location { get; set; }
        #endregion

        #region Comp notes
        public static bool IsReadCompNote { get; set; } = false;
        #endregion

        #region Permissions

        /// <summary>
        /// Asks for the camera first. Only if that is granted does it ask for Photos on iOS or
        /// storage read access on other platforms, so a refused camera stops before the second
        /// prompt. The name argument is only used in the settings alert text.
        /// </summary>
        public static async Task<bool> CheckMediaPermission()
        {
            var res = await CheckAndRequestPermission(new Camera(), "Camera");

            if (res && DeviceInfo.Platform == DevicePlatform.iOS)
            {
                res = await CheckAndRequestPermission(new Photos(), "Photos");
            }
            else if (res)
            {
                res = await CheckAndRequestPermission(new StorageRead(), "Storage");
            }

            return res;
        }

        /// <summary>
        /// Requests the permission only when it is not already granted. Only a Denied status shows
        /// the alert; Granted is the only status that returns true, so other statuses return false
        /// with no alert. The alert needs Application.Current.MainPage to exist.
        /// </summary>
        public static async Task<bool> CheckAndRequestPermission<T>(T permission, string name)
            where T : BasePermission
        {
            var status = await permission.CheckStatusAsync();

            if (status != PermissionStatus.Granted)
            {
                status = await permission.RequestAsync();
            }

            if (status == PermissionStatus.Denied)
            {
                // The permission name fills the platform-specific message. Choosing the settings
                // button opens the app's settings page, but the method still returns false,
                // because status is not read again.
                if (await Application.Current.MainPage.DisplayAlert(AppResources.error, string.Format(DeviceInfo.Platform == DevicePlatform.iOS ? AppResources.settingsMsgIos : AppResources.settingsMsgAndroid, name), AppResources.settings, AppResources.cancel))
                {
                    AppInfo.ShowSettingsUI();
                }
            }

            return status == PermissionStatus.Granted;
        }

        /// <summary>
        /// Returns the cached position if there is one. Otherwise it gets one with high accuracy
        /// and a 10-second timeout. A null result, a refusal or an error leaves the cache empty, so
        /// the next call tries again.
        /// </summary>
        public static async Task<Location> GetLocation()
        {
            if (location == null)
            {
                try
                {
                    if (Device.RuntimePlatform == "iOS" && DeviceInfo.Version.Major >= 14)
                    {
                        // On iOS 14 and later the request is started without awaiting it. The loop
                        // then checks the status every 100 ms until it is no longer Unknown, with
                        // no upper limit on the wait.
                        _ = RequestAsync<LocationWhenInUse>();

                        var res = PermissionStatus.Unknown;
                        while ((res = await CheckStatusAsync<LocationWhenInUse>()) == PermissionStatus.Unknown)
                        {
                            await Task.Delay(100);
                        }

                        // Any result other than Granted returns null without caching, so the next
                        // call asks again.
                        if (res != PermissionStatus.Granted)
                            return null;
                    }

                    var request = new GeolocationRequest(GeolocationAccuracy.High, TimeSpan.FromSeconds(10));
                    location = await Geolocation.GetLocationAsync(request);
                }
                catch (PermissionException)
                {
                    // When the position lookup reports a permission problem, the server is told
                    // through user/preferences with is_denied set to 1. Failure of that post is
                    // ignored, and the method returns null.
                    try
                    {
                        var client = new RestClient();
                        var req = new { is_denied = 1 };
                        await client.PostAsync("user/preferences", req);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            return location;
        }
        #endregion

        #region Get Invite Data
        /// <summary>
        /// Fetches when the cache is empty or refresh is true. A failed refresh keeps the previous
        /// InviteData, so callers may get stale data rather than null.
        /// </summary>
        public static async Task<InvitesData> GetInviteData(bool refresh = false)
        {
            try
            {
                if (InviteData == null || refresh)
                {
                    var client = new RestClient();
                    var response = await client.GetAsync("user/invite/friend");

                    var res = JsonConvert.DeserializeObject<Response>(response);
                    if (res.code == 1000 && res.data != null)
                    {
                        InviteData = JsonConvert.DeserializeObject<InvitesData>(res.data.ToString());
                    }
                }
            }
            catch
            {
            }

            return InviteData;
        }
        #endregion

        #region Update Beneficiary name
        /// <summary>
        /// Renames a beneficiary, reporting the current user's name as the editor, or null when no
        /// user is set. Code 1001 shows the server message with proceed and cancel buttons.
        /// Proceeding repeats the call with commercial_consent "true", so every further 1001 reply
        /// prompts again. It returns false on cancel, on other codes and on errors.
        /// </summary>
        public static async Task<bool> UpdateBeneName(string id, string name, string commercial_consent = "")
        {
            try
            {
                var client = new RestClient();
                var req = new { name = name, bene_id = id, commercial_consent = commercial_consent, name_updated_by = User?.name };
                var response = await client.PostAsync("beneficiary/update/name", req);

                var res = JsonConvert.DeserializeObject<Response>(response);
                if (res.code == 1000)
                {
                    return true;
                }
                else if (res.code == 1001)
                {
                    var ans = await Application.Current.MainPage.DisplayAlert(AppResources.error, res.message, AppResources.proceed, AppResources.cancel);

                    if (ans)
                    {
                        return await UpdateBeneName(id, name, "true");
                    }
                }
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region
        /// <summary>
        /// Posts the log entry without reading the reply. As an async void method it cannot be
        /// awaited, and failures are discarded.
        /// </summary>
        public static async void AddBeneLog(LogWarning request)
        {
            try
            {
                var client = new RestClient();
                await client.PostAsync("beneficiary/log/add", request);
            }
            catch
            {
            }
        }
        #endregion

        #region Get Message

        /// <summary>
        /// Builds a shareable English message about a new transfer, choosing the detail lines by
        /// method, compared case-insensitively. A null method throws at ToLower, which is caught,
        /// so "" is returned.
        /// </summary>
        public static string GetMessage(string method, string beneName, string amount, string ccy, string bankName, string accNo, string mno, string phone, string company, string carrier, string consumerId, string location = "", string accLabel = "Account Number")
        {
            var sendingMsg = "";
            try
            {
                var beneTxt = "";

                // The greeting names the beneficiary except for bill payment, mobile topup and au
                // wallet; those get a plain "Hi,".
                if (!new string[] { "bill payment", "mobile topup", "au wallet" }.Contains(method.ToLower()))
                {
                    beneTxt = " " + beneName;
                }

                // For example, method "Bank", beneName "B", amount "1500", ccy "EUR" gives "Hi B,
                // \nI’ve created a transaction of amount 1,500.00 EUR for you. \n" followed by the
                // localized transaction-code text, and the bank lines are added below it.
                sendingMsg = $"Hi{beneTxt}, \nI’ve created a transaction of amount {Utils.FormatAmount(amount)} {ccy} for you. \n{AppResources.transactionCode}";

                if (method.Equals("bank", StringComparison.OrdinalIgnoreCase))
                {
                    sendingMsg += $" \nBank Name: {bankName} \n{accLabel}: {accNo}";
                }
                else if (method.Equals("wallet", StringComparison.OrdinalIgnoreCase))
                {
                    sendingMsg += $" \nService Provider: {mno} \nWallet Number: {phone}";
                }
                else if (method.Equals("bill payment", StringComparison.OrdinalIgnoreCase))
                {
                    sendingMsg += $" \nConsumer Name: {beneName} \nCompany: {company} \nConsumer Number: {consumerId}";
                }
                else if (method.Equals("au wallet", StringComparison.OrdinalIgnoreCase))
                {
                    sendingMsg += $" \nWallet Number: {consumerId}";
                }
                else if (method.Equals("mobile topup", StringComparison.OrdinalIgnoreCase))
                {
                    // Topups change the wording from "a transaction" to "a mobile topup" before
                    // their own lines are appended.
                    sendingMsg = sendingMsg.Replace("a transaction", "a mobile topup");
                    sendingMsg += $" \nCarrier Name: {carrier} \nMobile Number: {phone}";
                }
                else
                {
                    // Any method not matched above gets a payout-location line, which is empty
                    // when location is not given.
                    sendingMsg += $" \nPayout Location: {location}";
                }
            }
            catch
            {
            }

            return sendingMsg;
        }

        #endregion

        #region Database Token Update

        /// <summary>
        /// Holds the last token sent to the server, so an unchanged token is not posted again.
        /// </summary>
        public static string OldToken { get; set; }
        /// <summary>
        /// Does nothing without a logged-in User. It posts the device token only when the token is
        /// non-blank and differs from OldToken, and it is async void, so callers cannot await it.
        /// </summary>
        public static async void UpdateToken()
        {
            try
            {
                if (User != null)
                {
                    var client = new RestClient();

                    var request = new
                    {
                        device_token = GetDeviceToken()
                    };

                    if (OldToken != request.device_token && !string.IsNullOrWhiteSpace(request.device_token))
                    {
                        await client.PostAsync("device/notification", request);
                        // OldToken is updated only after PostAsync returns without throwing; the
                        // reply code is not checked. If the post throws, the next call tries
                        // again.
                        OldToken = request.device_token;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region splash
        /// <summary>
        /// Starts false; no method in this class reads or writes it.
        /// </summary>
        public static bool SplashPromoLoaded { get; set; } = false;
        #endregion

        #region Get total gps address count
        /// <summary>
        /// Starts at 0; no method in this class reads or writes it.
        /// </summary>
        public static int GAddressCount { get; set; } = 0;
        #endregion

        #region Get mime type
        /// <summary>
        /// Guesses the type from the file extension of a path or URL; an unknown extension gives
        /// "application/octet-stream".
        /// </summary>
        public static string GetMimeType(string url)
        {
            var extension = System.IO.Path.GetExtension(url?.Split('?')[0] ?? "").TrimStart('.').ToLowerInvariant();
            switch (extension)
            {
                case "pdf": return "application/pdf";
                case "png": return "image/png";
                case "jpg":
                case "jpeg": return "image/jpeg";
                case "gif": return "image/gif";
                case "svg": return "image/svg+xml";
                case "txt": return "text/plain";
                case "doc": return "application/msword";
                case "docx": return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                case "xls": return "application/vnd.ms-excel";
                case "xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                case "xlsm": return "application/vnd.ms-excel.sheet.macroEnabled.12";
                default: return "application/octet-stream";
            }
        }
        #endregion
        #endregion
    }
}
