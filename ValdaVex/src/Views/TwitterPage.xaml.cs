/*
 * Runs a Twitter OAuth sign-in inside a WebView. On first appearance it requests a token and
 * points the browser at the authenticate page, then watches navigation for the callback URL. From
 * the callback's oauth_verifier it obtains an access token, fetches the user and sends it through
 * MessagingCenter as "TwitterLogin" or "TwitterRegister", depending on IsLogin. The token field
 * carries the request token from InitializeData to GetData, and GetData ends by leaving this page
 * whatever the outcome.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TwitterPage : ContentPage
    {
        #region Fields

        /// <summary>
        /// Set only once a request token is obtained, so a failed attempt is retried the next time
        /// the page appears.
        /// </summary>
        private bool isInitialized;
        private Models.Twitter twitter = new Models.Twitter();
        /// <summary>
        /// Request token from InitializeData; GetData passes it with the verifier to get the access
        /// token.
        /// </summary>
        private Models.TwitterToken token;

        #endregion

        #region Properties

        /// <summary>
        /// True makes GetData send "TwitterLogin"; false makes it send "TwitterRegister".
        /// </summary>
        public bool IsLogin { get; set; }
        public string PageTitle { set => txtTitle.Text = value; }


        #endregion

        #region Constructors

        public TwitterPage()
        {
            InitializeComponent();

            // Hides the loader and shows the browser after each completed load, and also handles
            // the callback if it finishes loading.
            browser.Navigated += (s, e) =>
            {
                try
                {
                    loader.IsVisible = false;
                    browser.IsVisible = true;
                    if (e.Url.Contains("/login/twitter/callback"))
                    {
                        GetData(e.Url);
                    }
                }
                catch
                {

                }
            };

            // Cancels every navigation whose URL lacks api.twitter.com, and stops the callback
            // from loading so its URL is handled here instead.
            browser.Navigating += (s, e) =>
            {
                try
                {
                    if (e.Url.Contains("/login/twitter/callback"))
                    {
                        e.Cancel = true;
                        GetData(e.Url);
                    }
                    else if (!e.Url.Contains("api.twitter.com"))
                    {
                        e.Cancel = true;
                    }
                }
                catch
                {

                }
            };
        }

        #endregion

        #region Methods

        protected override void OnAppearing()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Twitter Login Page Appeared");

            // Without this guard, every return to the page would request a new token and reload
            // the browser.
            if (!isInitialized)
            {
                InitializeData();
            }
        }

        private async void InitializeData()
        {
            try
            {
                loader.IsVisible = true;

                base.OnAppearing();

                token = await twitter.GetToken();
                if (token != null)
                {
                    browser.Source = "https://api.twitter.com/oauth/authenticate?oauth_token=" + token.Token;
                    // Success returns early, so the lines after the catch run only when no token
                    // came back or an exception was thrown.
                    isInitialized = true;
                    return;
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            loader.IsVisible = false;
        }

        private async void GetData(string url)
        {
            try
            {
                loader.IsVisible = true;
                // For a URL like ".../login/twitter/callback?oauth_token=a&oauth_verifier=b" this
                // yields "b". If the URL has no query or no oauth_verifier, an exception is thrown
                // and the catch shows the error message.
                var oauthVerifier = url.Split('?')[1].Split('&').Where(p => p.Contains("oauth_verifier")).FirstOrDefault().Split('=')[1];
                var accessToken = await twitter.GetAccessToken(token, oauthVerifier);
                if (accessToken != null)
                {
                    var twitterUser = await twitter.GetUser(accessToken);
                    if (twitterUser != null)
                    {
                        // Replaces the user's token with a new random GUID string before it is
                        // sent.
                        twitterUser.token = Guid.NewGuid().ToString();
                        if (IsLogin)
                        {
                            MessagingCenter.Send(((App)(Application.Current)), "TwitterLogin", twitterUser);
                        }
                        else
                        {
                            MessagingCenter.Send(((App)(Application.Current)), "TwitterRegister", twitterUser);
                        }
                        
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Runs after success and failure alike. If the page is still on the stack after
            // popping, it is removed explicitly.
            await Navigation.PopAsync();
            if (Navigation.NavigationStack.Contains(this))
            {
                Navigation.RemovePage(this);
            }
            loader.IsVisible = false;
        }

        #endregion

    }
}
