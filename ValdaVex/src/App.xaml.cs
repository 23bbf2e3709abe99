/*
 * Application entry class that sets up styles, language, push notifications and link handling,
 * then routes the user to pages. The constructor picks a culture from a stored preference or from
 * the device and installs the root navigation page. OnStart registers or removes push topics based
 * on the stored consent flag and attaches handlers that refresh caches or push pages for incoming
 * notifications. OnSleep stores the sleep time, which OnResume and the notification-opened handler
 * both compare against a 30-minute window to force a new login. OnAppLinkRequestReceived matches
 * the link path against fixed patterns, then falls back to a page lookup, and saves the target for
 * later when nobody is signed in.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.ViewModels;
using ValdaVex.Views;

using Newtonsoft.Json;

using Plugin.FirebasePushNotification;


using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace ValdaVex
{
    public partial class App : Application
    {
        #region Initialize
        public App()
        {
            InitializeComponent();
            // Static view flags are reset on every construction, so a fresh App instance starts
            // from the same view state.
            TransactionView.IsInitialized = false;
            TransactionViewModel.IsFirst = "true";
            BeneficiariesView.UpdateList = true;
            // The font family string differs per platform because Android resolves fonts by file
            // name plus "#family", while other platforms use the bare font name.
            var extraLargeStyle = new Style(typeof(Label))
            {
                Setters = {
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black },
                    new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize (NamedSize.Title, typeof (Label))*1.5 },
                    new Setter { Property = Label.FontFamilyProperty, Value = Device.RuntimePlatform == "Android" ? "PoppinsLatin-Light.ttf#Poppins Latin Light" : "PoppinsLatin-Light" },
                    new Setter { Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.VerticalOptionsProperty, Value = LayoutOptions.Center }
                }
            };
            // Registered in code under a fixed key, so any XAML that refers to this key needs
            // InitializeComponent to have already run.
            Resources.Add("ExtraLargeBlackCenterPopinsLight", extraLargeStyle);
            try
            {
                // A non-empty stored locale wins over the device culture, which keeps a language
                // the user chose across launches.
                Utils.Locale = Preferences.Get("locale", "");
                if (!string.IsNullOrWhiteSpace(Utils.Locale))
                {
                    Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = new System.Globalization.CultureInfo(Utils.Locale);
                    AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;
                }
                else
                {

                    // Only the language part of the device culture is kept, e.g. "fr-CA" becomes
                    // "fr"; a language that is not in LanguagesList falls back to "en".
                    Utils.Locale = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo.Name.Split('-')[0];
                    if (string.IsNullOrEmpty(Utils.LanguagesList.Where(s => s.id == Utils.Locale).Select(s => s.id).FirstOrDefault()))
                        Utils.Locale = "en";

                    // The resolved locale is saved, so the next launch takes the stored-preference
                    // branch.
                    Preferences.Set("locale", Utils.Locale);
                    Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = new System.Globalization.CultureInfo(Utils.Locale);
                    AppResources.Culture = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;
                }
                // The decimal separator is forced to "." whatever language is chosen, so numbers
                // are formatted the same way in every culture.
                AppResources.Culture.NumberFormat.NumberDecimalSeparator = ".";
            }
            catch { }
          
            // The navigation page wraps the root so that later PushAsync calls from handlers and
            // links have a stack to push onto.
            MainPage = new NavigationPage( new  MainPage());
            InitializeData();
        }
        private void InitializeData()
        {
            try
            {
                // Both calls run on background tasks and their results are discarded; the catch
                // only covers starting the tasks, not exceptions raised inside them.
                Task.Factory.StartNew(() => (Validator.IsValidNumber("+92", "3001234567")));
                Task.Factory.StartNew(() => Utils.GetUserCountry());
            }
            catch
            { }
        }
        #endregion
        #region Events
        protected override void OnStart()
        {
            // Handle when your app starts
            Analytics.TrackEvent("App Started");
            try
            {
                // Starts App Center with per-platform keys and enables the Analytics and Crashes
                // services.
                AppCenter.Start("ios=<ios-app-secret>;android=<android-app-secret>;",
                typeof(Analytics),typeof(Crashes));

                // Consent defaults to true, so push registration happens unless the preference has
                // been set to false.
                if (Preferences.Get("notifyConsent", true))
                {
                    CrossFirebasePushNotification.Current.RegisterForPushNotifications();
                    
                    // Each subscription is checked first so that repeated launches do not
                    // subscribe to the same topic again.
                    if (!CrossFirebasePushNotification.Current.SubscribedTopics.Contains("all"))
                    {
                        CrossFirebasePushNotification.Current.Subscribe("all");
                    }


                    // The country topic is the lowercased country with spaces removed, e.g.
                    // "United Kingdom" becomes "unitedkingdom".
                    if (Utils.User?.country != null)
                    {
                        if(!CrossFirebasePushNotification.Current.SubscribedTopics.Contains(Utils.User?.country.ToLower().Replace(" ", "")))
                        {
                            CrossFirebasePushNotification.Current.Subscribe(Utils.User?.country.ToLower().Replace(" ", ""));
                        }                        
                    }
                }
                else
                {
                    // When consent is off, all topics are dropped before unregistering, so no
                    // topic stays subscribed.
                    CrossFirebasePushNotification.Current.UnsubscribeAll();
                    CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                }
                // On token refresh the same consent logic is applied again, and Utils.UpdateToken
                // is also called when consent is on.
                CrossFirebasePushNotification.Current.OnTokenRefresh += (s, e) =>
                {
                    try
                    {
                        if (Preferences.Get("notifyConsent", true))
                        {
                            CrossFirebasePushNotification.Current.RegisterForPushNotifications();
                            if (!CrossFirebasePushNotification.Current.SubscribedTopics.Contains("all"))
                            {
                                CrossFirebasePushNotification.Current.Subscribe("all");
                            }
                            if (Utils.User?.country != null)
                            {
                                if (!CrossFirebasePushNotification.Current.SubscribedTopics.Contains(Utils.User?.country.ToLower().Replace(" ", "")))
                                {
                                    CrossFirebasePushNotification.Current.Subscribe(Utils.User?.country.ToLower().Replace(" ", ""));
                                }
                            }
                            Utils.UpdateToken();
                        }
                        else
                        {
                            CrossFirebasePushNotification.Current.UnsubscribeAll();
                            CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                        }

                    }
                    catch { }
                };
                // Handles notifications received while the app runs by clearing cached data for
                // the category; any exception, such as a missing Category key, ends in the empty
                // catch.
                CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
                {
                    try {
                        if ((p.Data["Category"].ToString() ?? "").Equals("General"))
                        {
                            // Setting the cached list to null drops the stored messages; notes are
                            // dropped the same way for the "Note" category.
                            Utils.MessageList = null;
                        }
                        else if ((p.Data["Category"].ToString() ?? "").Equals("Note"))
                        {
                            Utils.NotesList = null;
                        }
                        else if ((p.Data["Category"].ToString() ?? "").Equals("AUWallet"))
                        {
                            if (Utils.User != null)
                            {
                                // The payload is a JSON string that must hold wallet_flag as a
                                // boolean and wallet_url; the new values are written to the
                                // signed-in user before the "WalletFlag" message is sent to
                                // subscribers.
                                var payload = Newtonsoft.Json.Linq.JObject.Parse(p.Data["Payload"].ToString());
                                Utils.Promos = null;
                                Utils.User.wallet_flag = (bool)payload.GetValue("wallet_flag");
                                Utils.User.wallet_url = payload.GetValue("wallet_url").ToString();
                                MessagingCenter.Send((App)Application.Current, "WalletFlag");
                            }
                                
                        }
                    }
                    catch { }
                };
                // Handles a tapped notification by pushing the page for its category, or by
                // setting a pending flag when nobody is signed in.
                CrossFirebasePushNotification.Current.OnNotificationOpened += async (s, p) =>
                {
                    try
                    {
                        // The reference check against the last handled notification stops the same
                        // args object from being processed twice.
                        if (p != Utils.Notification && p.Data.ContainsKey("Category"))
                        {
                            Utils.Notification = p;
                            // DateTime.MinValue means the app has not slept yet; otherwise a sleep
                            // longer than 30 minutes signs the user out, e.g. sleep at 10:00 and
                            // open at 10:31 clears User.
                            if (Utils.SleepAt != DateTime.MinValue)
                            {
                                DateTime dateTime = Utils.SleepAt.AddMinutes(30);
                                if (dateTime < DateTime.Now)
                                {
                                    Utils.User = null;
                                }
                            }

                            if (Utils.User != null)
                            {
                                var Type = p.Data["Category"].ToString() ?? "";
                                if (Type.Equals("Payment") || Type.Equals("Note"))
                                {
                                    // Payment and Note notifications need a TransactionCode entry,
                                    // which is passed to the detail page.
                                    var tCode = p.Data["TransactionCode"].ToString() ?? "";
                                    if (Type.Equals("Note"))
                                    {
                                        await Current.MainPage.Navigation.PushAsync(new InquiryPage { TransactionCode = tCode });
                                    }
                                    else if (Type.Equals("Payment"))
                                    {
                                        await Current.MainPage.Navigation.PushAsync(new TransactionDetails { TransactionCode = tCode });
                                    }
                                }
                                else if (Type.Equals("Document"))
                                {
                                    await Current.MainPage.Navigation.PushAsync(new AddNewDocumentPage());
                                }
                                else if (Type.Equals("Rates"))
                                {
                                    await Current.MainPage.Navigation.PushAsync(new TransferCalculatorPage());
                                }
                                else if (Type.Equals("General"))
                                {
                                    await Current.MainPage.Navigation.PushAsync(new MessagesPage());
                                }  
                                else if (Type.Equals("Wallet"))
                                {
                                    await Current.MainPage.Navigation.PushAsync(new RewardPage());
                                }
                                else if (Type.Equals("Redirect"))
                                {
                                    // Redirect notifications carry a Page name, compared in
                                    // lowercase; "webview" opens a web page and any other name
                                    // goes through GetMappedPage.
                                    var page = (p.Data["Page"].ToString()??"").ToLower();
                                    if (page == "webview")
                                    {
                                        var payload = Newtonsoft.Json.Linq.JObject.Parse(p.Data["Payload"].ToString());
                                        // Both redirect_url and redirect_title are needed; if
                                        // either is missing, no page is pushed.
                                        if(payload.ContainsKey("redirect_url") && payload.ContainsKey("redirect_title"))
                                        {
                                            var redirect_title = payload.GetValue("redirect_title").ToString();
                                            var redirect_url = payload.GetValue("redirect_url").ToString();
                                            await Current.MainPage.Navigation.PushAsync(new WebViewPage { IsRedirect = true, WebURL = redirect_url, PageTitle = redirect_title });
                                        }
                                    }
                                    else
                                    {
                                        var _page = Utils.GetMappedPage(page, new NameValueCollection { });
                                        // An unknown page name gives null, in which case nothing
                                        // is pushed.
                                        if (_page != null)
                                        {
                                            await Current.MainPage.Navigation.PushAsync(_page);
                                        }
                                    }
                                }
                                

                                // Cleared once the notification has been routed for a signed-in
                                // user.
                                Utils.HasNotification = false;
                            }
                            else
                            {
                                // Records that a tapped notification arrived while no user was
                                // signed in.
                                Utils.HasNotification = true;
                            }
                        }
                    }
                    catch { }
                };
            }
            catch { }
         }
        protected override void OnSleep()
        {
            // Handle when your app sleeps
            Analytics.TrackEvent("App Sleeped");
            // This timestamp is what OnResume and the notification-opened handler measure the
            // 30-minute timeout against.
            Utils.SleepAt = DateTime.Now;
        }

        protected override async void OnResume()
        {
            // Handle when your app resumes
            Analytics.TrackEvent("App Resumed");
            try
            {
                if (Utils.User != null)
                {
                    DateTime dateTime = Utils.SleepAt.AddMinutes(30);
                    // A login page is only shown when no modal is already open, so a login page is
                    // never stacked on top of another modal.
                    if (dateTime < DateTime.Now && Current.MainPage.Navigation.ModalStack.Count == 0)
                    {
                        // Quick login is offered when Utils.CanQuickLogin allows it; otherwise the
                        // full login page is shown, both without animation.
                        if (Utils.CanQuickLogin())
                        {
                            await Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new QuickLoginPage { IsSleep = true }), false);
                        }
                        else
                        {
                            await Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new LoginPage()), false);
                        }
                        // Popping to root behind the modal login makes sure the user lands on the
                        // root page once signed in again.
                        await Current.MainPage.Navigation.PopToRootAsync();
                    }
                }
            }
            catch { }
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            // Handle the activation of the app with custom parameters
            try
            {
                // Link paths are checked in a fixed order: transfer gateway, transaction list,
                // account activation, password reset, then the generic page lookup.
                if (uri.Segments != null)
                {
                    // Paths starting with "/transfer-" are sent as a "GetewayURL" message carrying
                    // the full link, except for "/transfer-details".
                    if (uri.AbsolutePath.StartsWith("/transfer-") && !uri.AbsolutePath.StartsWith("/transfer-details"))
                    {
                        MessagingCenter.Send((App)Application.Current, "GetewayURL", uri.OriginalString);
                    }
                    else if (uri.AbsolutePath.StartsWith("/my-transactions"))
                    {
                        TransactionView.RefreshList();
                        // The list is refreshed and the history tab is shown through a "Show"
                        // message before returning to the root page.
                        MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "Show", ValdaVex.AppResources.history);
                        await Current.MainPage.Navigation.PopToRootAsync();
                    }
                    else if (uri.Segments.Length == 5 && uri.Segments[3].Replace("/", "") == "activate")
                    {
                        var token = uri.Segments[4].Replace("/", "");
                        // Every open modal is closed first, so the activation login page becomes
                        // the only modal.
                        while (Current.MainPage.Navigation.ModalStack.Count != 0)
                        {
                            await Current.MainPage.Navigation.PopModalAsync(false);
                        }
                        await Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new LoginPage { IsActivate = true, ActivateToken = token }), false);
                    }
                    else if (uri.Segments.Length == 4 && uri.Segments[1].Replace("/", "") == "password" && uri.Segments[2].Replace("/", "") == "reset")
                    {
                        try
                        {
                            if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                            {
                                var token = uri.Segments[3].Replace("/", "");
                                var restApi = new RestClient();
                                // The token is checked with the server before the reset page
                                // opens; a response code of 1000 counts as valid, and any other
                                // code shows the server message.
                                var inputData = JsonConvert.DeserializeObject<Response>(await restApi.GetAsync("user/password/verification/" + token));

                                if (inputData.code == 1000)
                                {
                                    while (Current.MainPage.Navigation.ModalStack.Count != 0)
                                    {
                                        await Current.MainPage.Navigation.PopModalAsync(false);
                                    }
                                    await Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new ResetPasswordPage { Token = token }), false);
                                }
                                else
                                {
                                    await Current.MainPage.DisplayAlert(AppResources.error, inputData.message, AppResources.ok);
                                }
                            }
                            else
                            {
                                // Android shows a toast, and other platforms show an alert dialog.
                                if (Device.RuntimePlatform == "Android")
                                {
                                    Toast.LongMessage(AppResources.msgNoInternet);
                                }
                                else
                                {
                                    await Current.MainPage.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                                }
                            }
                        }
                        catch
                        {
                            // Any failure during the check, such as a request or parse error, ends
                            // here with a generic error message.
                            if (Device.RuntimePlatform == "Android")
                            {
                                Toast.LongMessage(AppResources.msgSomethingWrong);
                            }
                            else
                            {
                                await Current.MainPage.DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                            }
                        }
                    }
                    else
                    {
                        // The "page" query value is tried first, e.g. "?page=rewards" gives
                        // "rewards"; a link with no query gives an empty name.
                        string SegmentPage = (HttpUtility.ParseQueryString(uri.Query?.TrimStart('?'))["page"]??"").ToLower();
                        var mappedPage = Utils.GetMappedPage(SegmentPage, HttpUtility.ParseQueryString(uri.Query?.TrimStart('?')));
                        if (mappedPage != null)
                        {
                            if (Utils.User != null)
                                await Current.MainPage.Navigation.PushAsync(mappedPage);
                            else
                            {
                                // With no signed-in user, the query and page name are stored so
                                // the target can be opened after login.
                                Utils.RedirectQuery = uri.Query?.TrimStart('?');
                                Utils.RedirectPage = SegmentPage;
                            }
                        }
                        else if(uri.Segments.Length > 1)
                        {
                            // Fallback: the first path segment becomes the page name, e.g.
                            // "/rewards/abc?x=1#top" gives "rewards", with x=1, UriFragment "#top"
                            // and segment1 "abc" added to the parameters.
                            SegmentPage = (uri.Segments[1]??"").ToLower().Trim('/');
                            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(uri.Query?.TrimStart('?'));
                            if (!string.IsNullOrWhiteSpace(uri.Fragment))
                            {
                                nameValueCollection.Add("UriFragment", uri.Fragment);
                            }
                            if (uri.Segments.Length > 2)
                            {
                                // The raw segment is added as it is, so segment1 keeps a trailing
                                // slash when more segments follow it.
                                nameValueCollection.Add("segment1", uri.Segments[2]);
                            }
                            mappedPage = Utils.GetMappedPage(SegmentPage, nameValueCollection);
                            if (mappedPage != null)
                            {
                                if (Utils.User != null)
                                    await Current.MainPage.Navigation.PushAsync(mappedPage);
                                else
                                {
                                    var RedirectQuery = uri.Query?.TrimStart('?');
                                    if(uri.Segments.Length > 2)
                                    {
                                        // The saved query is rebuilt as a string with the same
                                        // extra keys that were added to the collection above.
                                        RedirectQuery = RedirectQuery + "&segment1=" + uri.Segments[2];
                                    }
                                    if (!string.IsNullOrWhiteSpace(uri.Fragment))
                                    {
                                        RedirectQuery = RedirectQuery + "&UriFragment=" + uri.Fragment;
                                    }
                                    // Trimming '&' removes the leading separator when the original
                                    // query was empty, e.g. "&segment1=abc" becomes
                                    // "segment1=abc".
                                    Utils.RedirectQuery = RedirectQuery.Trim('&');
                                    Utils.RedirectPage = SegmentPage;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }


        #endregion
    }
}
