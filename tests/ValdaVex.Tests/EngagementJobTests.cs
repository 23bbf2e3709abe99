/*
 * End-to-end tests that start RemitApi and the app through AppDriver, log in as the demo customer
 * and walk the app's pages by tapping and typing. Each then checks what the app shows, what
 * RemitApi's RemitState recorded, or what a device API such as Launcher, Share or Clipboard was
 * last given. Helpers find views by name, by text, through a page's non-public fields or by
 * walking the logical tree. Notifications are simulated through
 * CrossFirebasePushNotification.Current, cast to FirebasePushNotificationStandIn. Process-wide
 * state (Utils flags, the current culture, push registration) is set or restored by the tests that
 * depend on it, because the tests run one after another in one process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.Views;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // Messages, feedback, support, settings, invites and rewards, dashboard promotions,
    // the privacy update, push notifications and the web pages, each walked from the app's start.
    public class EngagementJobTests
    {
        /// <summary>
        /// These are consts so LogIn can use them as default parameter values, which must be
        /// compile-time constants.
        /// </summary>
        const string DemoEmail = AppDriver.DemoEmail;
        const string DemoPassword = AppDriver.DemoPassword;

        /// <summary>Starts RemitApi and the app (its web pages are pointed at RemitApi too).</summary>
        static AppDriver Start(Action<RemitApi.RemitState> seed = null) => new AppDriver(seed).Launch();

        /// <summary>Logs in through StartPage and LoginPage; returns the dashboard (another page may come on top of it).</summary>
        static MainPage LogIn(AppDriver app, string email = DemoEmail, string password = DemoPassword)
        {
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnLogin"));
            app.SubmitLogin(email, password);
            // The wait is not for MainPage itself: after login a PrivacyUpdatePage or
            // PromotionPage may be pushed above the dashboard. The test only needs a logged-in
            // user and LoginPage gone.
            app.WaitFor(() => Utils.User != null && !(app.Page is LoginPage), "the user is logged in");
            // The dashboard is read as the root of the NavigationPage, whatever sits on top. The
            // cast throws if the main page is not a NavigationPage or its root is not a MainPage.
            return (MainPage)((NavigationPage)Application.Current.MainPage).RootPage;
        }

        /// <summary>Taps a row of the More page (the app's ImageButton) by its text.</summary>
        static void TapRow(AppDriver app, string text)
        {
            // Matches the app's own ImageButton control, not Xamarin's, by its Text. On duplicates
            // the first in depth-first tree order wins. The tap goes to the inner Button named
            // btn, which the control wraps.
            var row = AppDriver.Descendants(app.Page).OfType<ValdaVex.Controls.ImageButton>().FirstOrDefault(b => b.Text == text);
            Assert.True(row != null, "a row '" + text + "' is on " + app.Page.GetType().Name);
            app.Tap(row.FindByName<Button>("btn"));
        }

        static MorePage OpenMore(AppDriver app)
        {
            // Every caller of OpenMore starts logged out, since LogIn begins by waiting for
            // StartPage.
            var main = LogIn(app);
            app.Tap(main.FindByName<Button>("btnMore"));
            return app.WaitFor<MorePage>();
        }

        /// <summary>
        /// Yields null when the WebView's source is not a URL source, which makes the equality and
        /// StartsWith checks fail rather than throw.
        /// </summary>
        static string BrowserUrl(WebViewPage page) => (page.FindByName<WebView>("browser").Source as UrlWebViewSource)?.Url;

        /// <summary>
        /// Resolves a resource key exactly as the XAML markup would, in the current culture.
        /// Assertions therefore hold in whatever language the app is showing.
        /// </summary>
        static string T(string key) => (string)new TranslateExtension { Text = key }.ProvideValue(null);

        static T FindView<T>(Element root, Func<T, bool> match) where T : Element
        {
            // Descendants yields a parent before its children, so the first depth-first match is
            // returned.
            var found = AppDriver.Descendants(root).OfType<T>().FirstOrDefault(match);
            Assert.True(found != null, "a " + typeof(T).Name + " is on " + root.GetType().Name);
            return found;
        }

        static string PictureFile()
        {
            // A fresh GUID in the name keeps each run's picture separate in the shared temp
            // folder.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valdavex-feedback-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new SkiaSharp.SKBitmap(20, 20))
            {
                bitmap.Erase(SkiaSharp.SKColors.Orange);
                System.IO.File.WriteAllBytes(path, bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray());
            }
            return path;
        }

        /// <summary>A view of a page whose layout is built in code without names (SettingsPage).</summary>
        static T Field<T>(object page, string name) =>
            (T)page.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);

        /// <summary>What the app prints on standard output while <paramref name="action"/> runs (stand-ins report there).</summary>
        static string Printed(Action action)
        {
            // The writer is put back in finally, so an exception in action does not leave later
            // output going into the StringWriter.
            var original = Console.Out;
            var copy = new System.IO.StringWriter();
            Console.SetOut(copy);
            try { action(); }
            finally { Console.SetOut(original); }
            return copy.ToString();
        }

        /// <summary>
        /// Throws InvalidCastException if the plugin's Current is any other implementation.
        /// </summary>
        static FirebasePushNotificationStandIn Push => (FirebasePushNotificationStandIn)CrossFirebasePushNotification.Current;

        [Fact]
        public void MessagesFromTheBellListTheUsersMessagesAndALinkOpensTheWebPage()
        {
            // The seed runs before launch, so the message with its relative link /pages/rates
            // already exists when the app first asks for messages.
            using var app = Start(s => s.Notify(s.UserByEmail(DemoEmail), "Rates are up", "Better rates to PH today.", "/pages/rates"));
            var main = LogIn(app);
            app.Tap(main.FindByName<Button>("btnNotification"));
            var page = app.WaitFor<MessagesPage>();
            var list = page.FindByName<ListView>("list");
            // ItemsSource is filled only after the server answers, so it is null until then.
            app.WaitFor(() => list.ItemsSource != null, "the messages are listed");
            var messages = ((IEnumerable<Message>)list.ItemsSource).ToList();
            Assert.Equal("Rates are up", messages[0].title);

            // Selecting a row is how the page opens a message. The expected URL is the server
            // address plus the link's path, followed by app=true.
            app.Run(() => list.SelectedItem = messages[0]);
            var web = app.WaitFor<WebViewPage>();
            Assert.StartsWith(app.Server.Address + "/pages/rates?app=true", BrowserUrl(web));
        }

        [Fact]
        public void FeedbackWithAPhotoFromTheGalleryReachesTheServer()
        {
            using var app = Start();
            OpenMore(app);
            TapRow(app, T("feedback"));
            var page = app.WaitFor<FeedbackPage>();
            // Points the file picker at the new PNG. AppDriver's constructor clears this variable,
            // so it does not leak into the next test.
            Environment.SetEnvironmentVariable("VALDAVEX_PICK_FILE", PictureFile());
            // Each alert is answered from its own buttons: false when its accept button reads the
            // translated takePicture text or has none, true otherwise.
            Screen.AlertAnswer = a => a.Accept != T("takePicture") && a.Accept != null;   // "pick picture", then OK
            app.Tap(page.FindByName<Button>("btnUpload"));
            // The label shows feedback.jpg, not the temp file's name, so the attachment is renamed
            // on the way.
            app.WaitFor(() => page.FindByName<Label>("lblbtnUpload").Text == "feedback.jpg", "the picture is attached");

            // The rating is chosen by firing the tap gesture on the view named rate4. RemitApi
            // stores it as the string 4.
            app.TapGesture(page.FindByName<FeebackControl>("feeback").FindByName<View>("rate4"));
            app.Run(() => page.FindByName<MessageEditor>("txtMessage").FindByName<Editor>("txt").Text = "Quick and easy.");
            app.Tap(page.FindByName<Button>("btnSave"));

            // Saving returns the user to MorePage and leaves a thank-you alert as the last one
            // shown.
            app.WaitFor<MorePage>();
            Assert.Equal("Thank you for your feedback.", app.LastAlert.Message);
            var feedback = Assert.Single(app.State.Feedback);
            Assert.Equal(("4", "Quick and easy."), (feedback.Satisfied, feedback.Message));
            // The feedback record refers to its upload by reference, and RemitState must resolve
            // that reference to a stored file.
            Assert.NotNull(app.State.UploadByRef(feedback.File));
        }

        [Fact]
        public void FeedbackWithoutAMessageShowsThePagesMessageAndSendsNothing()
        {
            using var app = Start();
            OpenMore(app);
            TapRow(app, T("feedback"));
            var page = app.WaitFor<FeedbackPage>();
            app.TapGesture(page.FindByName<FeebackControl>("feeback").FindByName<View>("rate2"));
            app.Tap(page.FindByName<Button>("btnSave"));
            // Settle gives any request time to leave, so the empty Feedback list below shows
            // nothing was sent, not just nothing yet.
            app.Settle();

            var message = page.FindByName<MessageEditor>("txtMessage");
            Assert.True(message.IsErrorVisible);
            // The error text is the translated fieldRequired string, shown on the MessageEditor
            // itself, not in an alert.
            Assert.Equal(T("fieldRequired"), message.ErrorText);
            Assert.Same(page, app.Page);
            Assert.Empty(app.State.Feedback);
        }

        [Fact]
        public void SupportCallsTheHelplineAndOpensTheFaq()
        {
            using var app = Start();
            OpenMore(app);
            TapRow(app, T("support"));
            var page = app.WaitFor<SupportPage>();
            // The helpline button is found by its text, the number in RemitApi's settings.
            // LastNumber then holds the number the dialer was asked to call.
            app.Tap(FindView<Button>(page, b => b.Text == app.State.Settings.Helpline));
            Assert.Equal(app.State.Settings.Helpline, Xamarin.Essentials.PhoneDialer.LastNumber);

            app.Tap(FindView<Button>(page, b => b.Text == T("faqs")));
            var web = app.WaitFor<WebViewPage>();
            // The FAQ address carries app=true and the country code as query values.
            Assert.StartsWith(app.Server.Address + "/faq?app=true&country=IT", BrowserUrl(web));
        }

        [Fact]
        public void SettingsSwitchNotificationsAndPromotionsAndAskForAReview()
        {
            using var app = Start();
            OpenMore(app);
            TapRow(app, T("settings"));
            var page = app.WaitFor<SettingsPage>();
            var promo = Field<Switch>(page, "promoSwitch");
            // The switch starts on only after user/preferences answers, so its first state is
            // waited for.
            app.WaitFor(() => promo.IsToggled, "the promotions flag is read from user/preferences");

            // Promotions go through the server: the switch turns off once RemitApi has stored
            // PromotionFlag 0 for the demo user.
            app.Tap(Field<Button>(page, "btnPromo"));
            app.WaitFor(() => !promo.IsToggled, "the promotions switch follows the server");
            Assert.Equal(0, app.State.UserByEmail(DemoEmail).PromotionFlag);

            app.Tap(Field<Button>(page, "btnNotify"));
            Assert.False(Field<Switch>(page, "switchNotify").IsToggled);
            // The default passed to Preferences.Get is the opposite of the expected value. A
            // missing key fails the check: here true is the default, so only a stored false
            // passes.
            Assert.False(Preferences.Get("notifyConsent", true));
            Assert.False(Push.IsRegistered);
            app.Tap(Field<Button>(page, "btnNotify"));
            // Tapping again restores both the consent preference and the push registration.
            Assert.True(Preferences.Get("notifyConsent", false) && Push.IsRegistered);

            // The review request is observed only as console text, so the tap and the settle
            // happen inside Printed's capture.
            Assert.Contains("StoreReview: review requested", Printed(() => { app.Tap(Field<Button>(page, "btnRateUs")); app.Settle(); }));

            // Quick access leads to setting a PIN.
            app.Tap(Field<Button>(page, "btnQuickAccess"));
            app.WaitFor<SetPinPage>();
        }

        [Fact]
        public void ChoosingAnotherLanguageInSettingsShowsTheAppInItAlsoAfterARestart()
        {
            // The culture is process-wide, and T() in later tests reads it, so it is restored in
            // finally even if an assertion fails.
            var culture = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;
            try
            {
                using var app = Start();
                var main = LogIn(app);
                app.Tap(main.FindByName<Button>("btnMore"));
                app.WaitFor<MorePage>();
                TapRow(app, T("settings"));
                var page = app.WaitFor<SettingsPage>();
                app.Tap(Field<MaterialDropdown>(page, "txtLanguage").FindByName<Button>("btn"));
                var languages = app.WaitFor<SelectionPage>().FindByName<ListView>("list");
                // Picks the entry whose id is it from the SelectionPage list; selecting it applies
                // the language.
                app.Run(() => languages.SelectedItem = ((IEnumerable<DataItem>)languages.ItemsSource).First(l => l.id == "it"));

                // Changing the language builds a new MainPage, so the old instance is excluded
                // from the wait.
                var rebuilt = app.WaitFor<MainPage>(p => p != main);
                Assert.Equal("it", Preferences.Get("locale", ""));
                // Literal Italian text is checked, so the result does not rest on T(), which now
                // also returns Italian.
                FindView<Label>(rebuilt, l => l.Text == "Invia denaro");
                app.Tap(rebuilt.FindByName<Button>("btnMore"));
                app.WaitFor<MorePage>();
                // The More page's rows are now found by their Italian text.
                TapRow(app, "Impostazioni");
                app.WaitFor<SettingsPage>();

                // Restart keeps the same data folder. The login button reading Accedi shows that
                // the stored locale is applied when the app starts again.
                Assert.Equal("Accedi", app.Restart().WaitFor<StartPage>().FindByName<Button>("btnLogin").Text);
            }
            finally
            {
                Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = culture;
            }
        }

        [Fact]
        public void InviteAFriendSharesAndCopiesTheUsersCode()
        {
            using var app = Start();
            OpenMore(app);
            TapRow(app, T("inviteaFriend"));
            var page = app.WaitFor<InviteaFriend>();
            // The expected code comes from RemitApi's record of the demo user, not from the page.
            var code = app.State.UserByEmail(DemoEmail).ReferralCode;
            app.WaitFor(() => page.FindByName<Label>("txtCode").Text == code, "user/invite/friend answered");

            app.Tap(page.FindByName<Button>("btnShare"));
            app.WaitFor(() => Share.LastShared?.Contains(code) == true, "the invitation is shared");
            app.Tap(page.FindByName<Button>("btnCode"));
            app.WaitFor(() => Clipboard.GetTextAsync().Result == code, "the code is copied");
            // Copying shows a toast with the translated copiedToClipboard text, checked as the
            // last toast shown.
            Assert.Equal(T("copiedToClipboard"), Android.Widget.Toast.Shown.Last());
        }

        [Fact]
        public void RewardsShowTheCreditAndTheLedgerByDatesAndTheInvitedCustomers()
        {
            using var app = Start(s =>
            {
                var demo = s.UserByEmail(DemoEmail);
                // The extra customer is marked as invited by the demo user, which makes the
                // invitation count 1 and gives InvitationPage one row.
                s.AddUser("friend@valdavex.test", "Friend1234", "+393339876543", "IT", "PH", "Luca", "Bianchi").InvitedBy = demo.Id;
            });
            OpenMore(app);
            TapRow(app, T("myRewards"));
            var page = app.WaitFor<RewardPage>();
            var ledger = page.FindByName<StackLayout>("list");
            // One entry is expected in the default date range: the demo user's welcome credit of
            // 10.
            app.WaitFor(() => ledger.Children.Count == 1, "wallet/ledger of the last days is listed");
            Assert.Equal("10", page.FindByName<Label>("lblAvailCredit").Text);
            Assert.Equal("Welcome credit", ((RewardControl)ledger.Children[0]).Naration);
            Assert.Equal("1", page.FindByName<Label>("txtInvitations").Text);

            // A range that ends before the credit was given lists nothing.
            app.Run(() => page.FindByName<ValdaVex.Controls.DatePicker>("txtTo").FindByName<Xamarin.Forms.DatePicker>("datePicker").Date = DateTime.Today.AddDays(-1));
            // No button is tapped: changing the date alone reloads the list, which drops to zero
            // rows.
            app.WaitFor(() => ledger.Children.Count == 0, "the ledger follows the dates");

            app.Tap(page.FindByName<Button>("btnInivitations"));
            var invitations = app.WaitFor<InvitationPage>().FindByName<ListView>("list");
            app.WaitFor(() => invitations.ItemsSource != null, "get/invited/customers answered");
            // Assert.Single also returns the one invited customer, whose name is joined from the
            // seeded first and last name.
            var invited = Assert.Single((IEnumerable<Invities>)invitations.ItemsSource);
            Assert.Equal("Luca Bianchi", invited.sender_name);
        }

        [Fact]
        public void DashboardPromotionsOpenTheirLinksAndTheWalletButtonOpensTheWallet()
        {
            // With WalletPromotion on, the dashboard's wallet button is visible.
            using var app = Start(s => s.Settings.WalletPromotion = true);
            var main = LogIn(app);
            var carousel = main.FindByName<DashboardView>("dashboardView").FindByName<CarouselView>("carouselView");
            app.WaitFor(() => carousel.IsVisible, "v2/user/promotions/mobile is shown");
            var promos = ((IEnumerable<PromoLinks>)carousel.ItemsSource).ToList();
            // Assert.Equal compares sequences in order, so the rates promotion must come before
            // the invite promotion.
            Assert.Equal(new[] { app.Server.Address + "/static/promo-rates-xs.svg", app.Server.Address + "/static/promo-invite-xs.svg" }, promos.Select(p => p.image));

            View slide = null;
            app.Run(() =>
            {
                // The carousel's item template is built by hand on the UI thread and bound to the
                // second promotion. This lets its tap gesture be fired without depending on which
                // slide the native carousel shows.
                slide = (View)carousel.ItemTemplate.CreateContent();
                slide.BindingContext = promos[1];
            });
            app.TapGesture(slide);
            // Promotion links open outside the app, through Launcher, not in a WebViewPage.
            app.WaitFor(() => Launcher.LastOpened == app.Server.Address + "/pages/invite", "the promotion's link is opened");

            var wallet = main.FindByName<DashboardView>("dashboardView").FindByName<Button>("btnWallet");
            Assert.True(wallet.IsVisible);
            app.Tap(wallet);
            app.WaitFor(() => Launcher.LastOpened == app.Server.Address + "/pages/wallet", "the wallet is opened");
        }

        [Fact]
        public void TheSplashPromotionsSendMoneyOpensTheCalculator()
        {
            Utils.SplashPromoLoaded = false;   // a new process has not shown the splash yet
            // A splash path in the settings makes the app show PromotionPage over the dashboard
            // after login.
            using var app = Start(s => s.Settings.SplashPath = "/static/splash.svg");
            LogIn(app);
            var promotion = app.WaitFor<PromotionPage>();
            var send = promotion.FindByName<Button>("btnSend");
            // Waits at most 10 seconds, half the default 20, for the send button to appear.
            app.WaitFor(() => send.IsVisible, "Send Money is offered", TimeSpan.FromSeconds(10));
            app.Tap(send);
            app.WaitFor<TransferCalculatorPage>();
        }

        [Fact]
        public void AUserAskedToAcceptTheUpdatedPrivacyNoticeSeesItAfterLoginAndAcceptingIsStored()
        {
            // PrivacyFlag 0 asks for the updated notice after login. PromotionFlag also starts at
            // 0, so checking cbNotify is what turns it to 1.
            using var app = Start(s => { var demo = s.UserByEmail(DemoEmail); demo.PrivacyFlag = 0; demo.PromotionFlag = 0; });
            LogIn(app);
            var page = app.WaitFor<PrivacyUpdatePage>();
            Assert.StartsWith(app.Server.Address + "/pages/privacy?app=true", (page.FindByName<WebView>("browser").Source as UrlWebViewSource)?.Url);

            app.Run(() => page.FindByName<CheckBox>("cbNotify").IsChecked = true);
            app.Tap(page.FindByName<Button>("btnAgree"));
            app.WaitFor<MainPage>();
            var demo = app.State.UserByEmail(DemoEmail);
            // Agreeing stores both flags on the server: privacy accepted and promotions allowed.
            Assert.Equal((1, 1), (demo.PrivacyFlag, demo.PromotionFlag));
        }

        static void ResetPushDevice()
        {
            // The push object outlives each app, and earlier launches leave registration and
            // topics on it, so both are cleared.
            Push.UnsubscribeAll();
            Push.UnregisterForPushNotifications();
        }

        [Fact]
        public void TheAppRegistersForPushAtStartSubscribesTopicsAndSendsARefreshedToken()
        {
            // Cleared before Start, so the registration and the all topic seen next come from this
            // launch.
            ResetPushDevice();
            using var app = Start();
            Assert.True(Push.IsRegistered);
            Assert.Equal(new[] { "all" }, Push.Topics);

            LogIn(app);
            // Logging in adds a second topic after all, and the order of the two is checked.
            Assert.Equal(new[] { "all", "italy" }, Push.Topics);
            // The token registered at start is sent with the login and stored as the user's
            // AppToken.
            Assert.Equal(Push.Token, app.State.UserByEmail(DemoEmail).AppToken);

            var token = Push.RefreshToken();
            // A refreshed token is sent separately, to device/notification, and lands in
            // DeviceToken, not AppToken.
            app.WaitFor(() => app.State.UserByEmail(DemoEmail).DeviceToken == token, "device/notification got the new token");
        }

        [Fact]
        public void ANotificationReceivedDropsTheCachedMessagesOrTurnsOnTheWallet()
        {
            // Wallet promotion starts off, so the button is hidden until a notification turns it
            // on.
            using var app = Start(s => s.Settings.WalletPromotion = false);
            var main = LogIn(app);
            app.Tap(main.FindByName<Button>("btnNotification"));
            // Visiting the messages page fills Utils.MessageList, the cache the General
            // notification is expected to drop.
            app.WaitFor(() => app.Page is MessagesPage && Utils.MessageList != null, "the messages are cached");
            app.Run(() => app.Page.Navigation.PopAsync());
            app.WaitFor<MainPage>();

            // The new message is added on the server after the cache was filled. It can only be
            // listed first if the app asks the server again.
            app.State.Notify(app.State.UserByEmail(DemoEmail), "Your transfer was paid", "Maria has received the money.");
            app.Run(() => Push.Receive(new Dictionary<string, object> { ["Category"] = "General" }));
            app.Tap(main.FindByName<Button>("btnNotification"));
            var list = app.WaitFor<MessagesPage>().FindByName<ListView>("list");
            app.WaitFor(() => list.ItemsSource != null, "the messages are listed again");
            Assert.Equal("Your transfer was paid", ((IEnumerable<Message>)list.ItemsSource).First().title);
            app.Run(() => app.Page.Navigation.PopAsync());
            app.WaitFor<MainPage>();

            var wallet = main.FindByName<DashboardView>("dashboardView").FindByName<Button>("btnWallet");
            Assert.False(wallet.IsVisible);
            // The AUWallet payload is JSON that both shows the wallet button and replaces the
            // address it opens.
            app.Run(() => Push.Receive(new Dictionary<string, object> { ["Category"] = "AUWallet", ["Payload"] = "{\"wallet_flag\":true,\"wallet_url\":\"" + app.Server.Address + "/pages/wallet-au\"}" }));
            app.WaitFor(() => wallet.IsVisible, "the wallet button is shown");
            app.Tap(wallet);
            app.WaitFor(() => Launcher.LastOpened == app.Server.Address + "/pages/wallet-au", "the new wallet address is opened");
        }

        [Fact]
        public void ANotificationOpenedRoutesToItsPage()
        {
            using var app = Start();
            LogIn(app);
            // Each row pairs a notification's data with a test for the page it must open.
            var routes = new (Dictionary<string, object> data, Func<Page, bool> shown)[]
            {
                (new Dictionary<string, object> { ["Category"] = "Payment", ["TransactionCode"] = "VV12345678" }, p => p is TransactionDetails d && d.TransactionCode == "VV12345678"),
                (new Dictionary<string, object> { ["Category"] = "Note", ["TransactionCode"] = "VV12345678" }, p => p is InquiryPage i && i.TransactionCode == "VV12345678"),
                (new Dictionary<string, object> { ["Category"] = "Document" }, p => p is AddNewDocumentPage),
                (new Dictionary<string, object> { ["Category"] = "Rates" }, p => p is TransferCalculatorPage),
                (new Dictionary<string, object> { ["Category"] = "General" }, p => p is MessagesPage),
                (new Dictionary<string, object> { ["Category"] = "Wallet" }, p => p is RewardPage),
                (new Dictionary<string, object> { ["Category"] = "Redirect", ["Page"] = "WebView", ["Payload"] = "{\"redirect_url\":\"" + app.Server.Address + "/pages/summer\",\"redirect_title\":\"Summer\"}" },
                    p => p is WebViewPage w && BrowserUrl(w) == app.Server.Address + "/pages/summer"),
                (new Dictionary<string, object> { ["Category"] = "Redirect", ["Page"] = "invite-friend" }, p => p is InviteaFriend),
            };
            // After each route the stack is popped to the dashboard, so every notification is
            // opened from the same place.
            foreach (var (data, shown) in routes)
            {
                app.Run(() => Push.Open(data));
                // Joining the data's values names the failing notification in the timeout message.
                app.WaitFor(() => shown(app.Page), "the notification " + string.Join(",", data.Values) + " opens its page");
                app.Run(() => Application.Current.MainPage.Navigation.PopToRootAsync());
                app.WaitFor<MainPage>();
            }
        }

        [Fact]
        public void ANotificationOpenedBeforeLoginOpensItsPageAfterLogin()
        {
            using var app = Start();
            app.WaitFor<StartPage>();
            app.Run(() => Push.Open(new Dictionary<string, object> { ["Category"] = "Wallet" }));
            // Before login, opening a notification only records it and the StartPage stays.
            Assert.True(Utils.HasNotification);
            Assert.IsType<StartPage>(app.Page);

            LogIn(app);
            app.WaitFor<RewardPage>();
            // Login consumes the recorded notification: its page opens and the flag is cleared.
            Assert.False(Utils.HasNotification);
        }

        [Fact]
        public void TheAboutPrivacyAndTermsRowsOpenTheirWebPages()
        {
            using var app = Start();
            OpenMore(app);
            // Each pair is a row's translation key and the path its page must load.
            foreach (var (row, path) in new[] { ("aboutUs", "/company-profile"), ("privacyPolicy", "/privacy-policy"), ("termsandConditions", "/terms-and-conditions") })
            {
                TapRow(app, T(row));
                var web = app.WaitFor<WebViewPage>();
                // The full URL is compared, including app=true, country=IT and locale=en in that
                // order.
                Assert.Equal(app.Server.Address + path + "?app=true&country=IT&locale=en", BrowserUrl(web));
                // Waiting until the loader hides lets the page finish loading before it is popped,
                // so the next row starts from MorePage.
                app.WaitFor(() => !web.FindByName<View>("loader").IsVisible, "the page is loaded");
                app.Run(() => web.Navigation.PopAsync());
                app.WaitFor<MorePage>();
            }
        }
    }
}
