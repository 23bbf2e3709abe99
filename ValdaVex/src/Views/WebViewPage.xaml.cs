/*
 * Shows a web page in the app and closes itself when the page signals it is done. Setting
 * PageTitle picks the address: help and legal pages are built from baseURL with country and
 * locale, while redirects, messages and the address form use WebURL. Navigating and Navigated both
 * watch each address: cancel=true closes the chat page, and an address-form reply with house_no,
 * or ending in manually=true, fills FetchifyEntry.SelectedPlace and txt. A shared closed flag
 * makes the page pop at most once, since both handlers can see the same address.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        /// <summary>
        /// The opener sets this before an address reply arrives; the handlers write the chosen
        /// place's Address into it.
        /// </summary>
        public MaterialEntry txt { get; set; }

        /// <summary>
        /// When true, PageTitle loads WebURL whatever the title, so IsRedirect and WebURL must both
        /// be set before PageTitle.
        /// </summary>
        public bool IsRedirect { get; set; }

        public string WebURL { get; set; }

        public WebViewPage()
        {
            InitializeComponent();
            // Captured by both handlers. Once either handles a closing address, later events are
            // ignored, so PopAsync runs only once.
            bool closed = false;

            browser.Navigated += async (s, e) =>
            {
                try
                {
                    loader.IsVisible = false;
                    browser.IsVisible = true;

                    // Repeats the Navigating check so the chat page still closes when only the
                    // completed navigation reports the cancel address.
                    if (e.Url.Contains("cancel=true") && 
                            txtTitle.Text.Equals(AppResources.chatTitle) && !closed)
                    {
                        closed = true;
                        await Navigation.PopAsync();
                        return;
                    }

                    // Matches when house_no= directly follows a '?' or the address ends with
                    // manually=true. The title check keeps other pages from reacting.
                    if (e.Url.Contains("?house_no=") || e.Url.EndsWith("manually=true"))
                    {
                        if (txtTitle.Text.Equals(AppResources.enterAddress) && !closed)
                        {
                            closed = true;

                            // Parses the text after the first '?' into pairs, and missing keys
                            // become empty strings. For example, ?house_no=12&city=Leeds gives
                            // HouseNo "12", City "Leeds" and empty PostalCode and Street.
                            NameValueCollection query = HttpUtility.ParseQueryString(e.Url.Split('?')[1]);
                            FetchifyEntry.SelectedPlace = new FetchifyPlace
                            {
                                PostalCode = query.Get("postal_code") ?? "",
                                HouseNo = query.Get("house_no") ?? "",
                                City = query.Get("city") ?? "",
                                Street = query.Get("street_address") ?? "",
                                IsManual = e.Url.EndsWith("manually=true")
                            };
                            txt.Text = FetchifyEntry.SelectedPlace.Address;
                            await Navigation.PopAsync();
                        }
                    }
                }
                catch
                {

                }
            };

            // Same checks as Navigated, but run before loading, so e.Cancel keeps the browser from
            // opening the closing address.
            browser.Navigating += async (s, e) =>
            {
                try
                {
                    if ( e.Url.Contains("cancel=true") && 
                            txtTitle.Text.Equals(AppResources.chatTitle) && !closed)
                    {
                        closed = true;
                        e.Cancel = true;
                        await Navigation.PopAsync();
                        return;
                    }

                    if (e.Url.Contains("?house_no=") || e.Url.EndsWith("manually=true"))
                    {
                        if (txtTitle.Text.Equals(AppResources.enterAddress) && !closed)
                        {
                            closed = true;

                            NameValueCollection query = HttpUtility.ParseQueryString(e.Url.Split('?')[1]);


                            e.Cancel = true;
                            FetchifyEntry.SelectedPlace = new FetchifyPlace
                            {
                                PostalCode = query.Get("postal_code") ?? "",
                                HouseNo = query.Get("house_no") ?? "",
                                City = query.Get("city") ?? "",
                                Street = query.Get("street_address") ?? "",
                                IsManual = e.Url.EndsWith("manually=true")
                            };
                            txt.Text = FetchifyEntry.SelectedPlace.Address;
                            await Navigation.PopAsync();

                        }

                    }
                }
                catch
                {

                }
            };
        }

        /// <summary>
        /// Write-only. Sets the header with all leading underscores stripped, then picks the
        /// address by comparing the raw value. A leading "_" selects the wallet FAQ or terms
        /// variant, and a title matching nothing leaves the browser source unchanged.
        /// </summary>
        public string PageTitle
        {
            set
            {
                txtTitle.Text = value.TrimStart('_');

                if (IsRedirect)
                {
                    browser.Source = WebURL;
                }
                else if (value.Equals(AppResources.faqs))
                {
                    // For example, country code "GB" and locale "en" append
                    // /faq?app=true&country=GB&locale=en to baseURL. A null user leaves country
                    // empty.
                    browser.Source = baseURL + "/faq?app=true&country=" 
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals("_" + AppResources.faqs))
                {
                    browser.Source = baseURL + "/faq-wallet?app=true&country="
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals(AppResources.termsandConditions))
                {
                    browser.Source = baseURL + "/terms-and-conditions?app=true&country="
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals("_" + AppResources.termsandConditions))
                {
                    browser.Source = baseURL + "/terms-and-conditions-wallet?app=true&country="
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals(AppResources.privacyPolicy))
                {
                    browser.Source = baseURL + "/privacy-policy?app=true&country="
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals(AppResources.aboutUs))
                {
                    browser.Source = baseURL + "/company-profile?app=true&country="
                        + Helpers.Utils.User?.iso2_code + "&locale="
                        + Helpers.Utils.Locale;
                }
                else if (value.Equals(AppResources.message))
                {
                    // A '?' is added here, so WebURL is expected to carry no query of its own; the
                    // user's token is appended last.
                    browser.Source = WebURL + "?app=true&locale="
                        + Utils.Locale + "&token="
                        + Helpers.Utils.User?.token;
                }
                else if (value.Equals(AppResources.chatTitle))
                {
                    // Only the header is hidden; its text still identifies the chat page in the
                    // navigation handlers.
                    txtTitle.IsVisible = false;
                    // Free-text profile values are URL-encoded before being concatenated.
                    browser.Source = baseURL + "/app/chat?client_code="
                        + Helpers.Utils.User?.client_code
                        + "&first_name="
                        + HttpUtility.UrlEncode(Helpers.Utils.User?.first_name)
                        + "&phone=" + HttpUtility.UrlEncode(Helpers.Utils.User?.phone)
                        + "&email=" + HttpUtility.UrlEncode(Helpers.Utils.User?.email)
                        + "&country=" + HttpUtility.UrlEncode(Helpers.Utils.User?.country)
                        + "&locale=" + Helpers.Utils.Locale
                        + "&id=" + Helpers.Utils.User?.user_id;
                }
                else if (value.Equals(AppResources.enterAddress))
                {
                    // The form's reply is handled by the house_no and manually=true checks in the
                    // constructor's handlers.
                    browser.Source = WebURL;
                }
            }
        }

        // The setting VALDAVEX_WEB_URL (an environment variable, the site's address without a
        // trailing slash) points the web pages at another site; unset, the constant is used.
        string baseURL = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("VALDAVEX_WEB_URL")) ? "https://remit.example" : Environment.GetEnvironmentVariable("VALDAVEX_WEB_URL");

        protected override void OnAppearing()
        {
            // The event name uses the current header text, so PageTitle should be set before the
            // page appears.
            Analytics.TrackEvent(txtTitle.Text + " Page Appeared");

            base.OnAppearing();
        }
    }
}
