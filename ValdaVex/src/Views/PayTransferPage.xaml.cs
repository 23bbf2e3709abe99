/*
 * Hosts a payment transfer page in an in-app web view and watches its URLs to learn the outcome.
 * On first appearance it opens RedirectURL in the system browser or the web view; for the trustly
 * gateway the URL first passes through AppServices.OpenGatewayPage. Both the Navigating and
 * Navigated events send each URL to GetResponse, which matches path fragments and hands the result
 * to ShowResponse. ShowResponse builds a TransactionStatusPage and swaps it in for this page. The
 * pushed flag is shared by ShowResponse, OnBackButtonPressed and the Navigated handler so that the
 * page navigates away only once.
 */
using System;
using System.Web;
using ValdaVex.Helpers;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayTransferPage : ContentPage
    {
        /// <summary>
        /// Both Navigating and Navigated report the same URL, so without this flag the status page
        /// would be pushed twice. It is set when a push or back navigation starts and cleared only
        /// if that fails.
        /// </summary>
        bool pushed = false;

        public bool Initialized { get; set; }

        public string TransferCode { get; set; }

        public bool FetchDetails { get; set; }

        public string InfoMsg { get; set; }

        public string Message { get; set; }

        public string RedirectURL { get; set; }

        /// <summary>
        /// A result of "close" backs out of the page instead of loading anything.
        /// </summary>
        async void SetURL(string value)
        {
            var Url = value;

            if (Gateway == "trustly")
            {
                Url = await AppServices.OpenGatewayPage(value);
            }
            
            if (Url == "close")
            {
                OnBackButtonPressed();
            }
            else
            {
                browser.Source = Url;
            }
        }

        public bool IsFinal
        {
            get { return txtTitle.IsFinal; }
            set { txtTitle.IsFinal = value; }
        }

        public bool ExternalBrowser { get; set; }

        public string Gateway { get; set; }

        public string RecMethod { get; set; }

        public PayTransferPage()
        {
            InitializeComponent();

            // Unsubscribing first means a new page replaces the earlier handler rather than adding
            // another one.
            MessagingCenter.Unsubscribe<App, string>(Application.Current, "GetewayURL");
            MessagingCenter.Subscribe<App, string>(Application.Current, "GetewayURL", (page, url) =>
            {
                // URLs sent under this key load straight into the web view and skip SetURL's
                // gateway step.
                browser.Source = url;
            });

            browser.Navigated += (s, e) =>
            {
                try
                {
                    GetResponse(e.Url);
                    // While a status page push is under way the loader stays visible, so it
                    // remains up during the detail fetch.
                    if (!pushed)
                    {
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    
                }
            };

            browser.Navigating += (s, e) =>
            {
                GetResponse(e.Url);
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Pay Transfer Page Appeared");
            base.OnAppearing();

            // The redirect runs only on the first appearance; later appearances leave the web view
            // as it is.
            if (!Initialized)
            {
                Initialized = true;
                
                if (ExternalBrowser)
                {
                    Launcher.OpenAsync(RedirectURL);
                }
                else
                {
                    SetURL(RedirectURL);
                }                
            }
        }

        async void GetResponse(string url)
        {
            try
            {
                // A relative or malformed URL throws here, and the empty catch then ignores that
                // navigation.
                var uri = new Uri(url);
                var message = "";
                var sessionId = "";
                var cardConsent = false;

                if (uri != null)
                {
                    // For example, "…/transfer-failed?gateway_error_message=Declined" yields
                    // message "Declined". Missing keys become "", and a missing or unparseable
                    // card_consent stays false.
                    var query = HttpUtility.ParseQueryString(uri.Query?.TrimStart('?'));
                    message = query.Get("gateway_error_message") ?? "";
                    sessionId = query.Get("session_id") ?? "";
                    bool.TryParse(query.Get("card_consent") ?? "false", out cardConsent);
                }

                // These are substring checks on the whole URL, tried in this order, so success
                // wins if several markers appear. Status 1 means success, 0 failure and 2 pending.
                if (url.Contains("/transfer-success")) //success
                {
                    ShowResponse(1, InfoMsg, cardConsent, sessionId);
                }
                else if (url.Contains("/transfer-failed")) //error
                {
                    ShowResponse(0, message);
                }
                else if (url.Contains("/transfer-pending")) //pending
                {
                    ShowResponse(2, InfoMsg);
                }
                else if (url.Contains("/my-transactions"))
                {
                    // Reaching the transactions list pops the whole navigation stack.
                    await Navigation.PopToRootAsync();
                }
            }
            catch
            {

            }
        }

        async void ShowResponse(int status, string msg, bool cardConsent = false, string sessionId = "")
        {
            if (!pushed)
            {
                // The flag is set before any await, so a call that arrives during the detail fetch
                // returns at once.
                pushed = true;
                try
                {
                    var page = new TransactionStatusPage
                    {
                        Status = status,
                        TransactionCode = TransferCode, 
                        Message = Message,
                        ShowCollectionMsg = RecMethod == "Cash",
                        CardConsent = cardConsent,
                        SessionId = sessionId
                    };

                    if (status == 0)
                    {
                        page.ErrorMessage = msg;
                    }
                    else
                    {
                        page.SuccessMessage = msg;
                    }

                    // Details are fetched only for a successful transfer, and only when
                    // FetchDetails is set.
                    if (FetchDetails && status == 1)
                    {
                        //get from webservice
                        loader.IsVisible = true;
                        await page.GetTransactionDetails(TransferCode);
                    }

                    await Navigation.PushAsync(page);
                    // Removing this page leaves the status page in its place, so going back from
                    // it skips the web view.
                    Navigation.RemovePage(this);
                }
                catch
                {
                    // Resetting the flag lets a later outcome URL or back press try again.
                    pushed = false;
                    loader.IsVisible = false;
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {   
            try
            {
                if (!pushed)
                {
                    pushed = true;

                    if (IsFinal)
                    {
                        Navigation.PopToRootAsync();
                    }
                    else
                    {
                        Navigation.PopAsync();
                    }                    
                }
            }
            catch
            {
                pushed = false;
            }

            // Returning true always suppresses the platform's default back handling, because
            // navigation is done above.
            return true;
        }

        protected override void OnDisappearing()
        {
            // Only a final page refreshes the transaction list and sends "Show" with the history
            // resource.
            if (IsFinal)
            {
                TransactionView.RefreshList();
                MessagingCenter.Send((App)Application.Current, "Show", AppResources.history);
            }

            base.OnDisappearing();
        }
    }
}
