/*
 * Dashboard scroll view showing a promotion carousel, a wallet button and a card for the user's
 * last payment. The constructor sizes the carousel and subscribes to the "WalletFlag" message,
 * which refreshes the wallet button and reloads promotions. InitializeData shows the splash
 * promotion at most once, loads promotions or restarts sliding, then refreshes the last payment.
 * Auto-sliding uses scrollCount as a generation token: each AutoSlide call captures the current
 * value, and its one-shot 4-second timer scrolls only if no newer call happened and isOpened is
 * still true; Disappear clears isOpened so pending timers do nothing.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using FFImageLoading.Work;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardView : ScrollView
    {
        /// <summary>
        /// Gate for pending auto-slide timers; set when sliding starts and cleared by Disappear.
        /// </summary>
        public bool isOpened
        {
            set; get;
        }

        /// <summary>
        /// True once Utils.GetPromotions returned a non-null response, even one without images;
        /// InitializeData then restarts sliding instead of fetching again.
        /// </summary>
        public bool promosLoaded
        {
            set; get;
        }

        /// <summary>
        /// Generation counter for AutoSlide; only the timer whose captured value still equals it
        /// may scroll.
        /// </summary>
        int scrollCount = 0;

        /// <summary>
        /// Last payment kept so LastTransaction_Tapped can open its details.
        /// </summary>
        LastPaymentData transaction;

        public DashboardView()
        {
            InitializeComponent();
            ResetData();
            // Screen width in device-independent units minus 20, scaled by an idiom ratio; e.g.
            // 1080 px at density 3 gives (360 - 20) * 0.8451 ≈ 287.3 on a phone.
            this.carouselView.HeightRequest = ((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) - 20) * (Device.Idiom == TargetIdiom.Phone ? 0.8451 : 0.37426);

            // MessagingCenter keys subscriptions by subscriber, here Application.Current, so
            // removing first leaves only this instance's handler registered.
            MessagingCenter.Unsubscribe<App>(Application.Current, "WalletFlag");
            MessagingCenter.Subscribe<App>(Application.Current, "WalletFlag", (page) =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    btnWallet.IsVisible = Utils.User?.wallet_flag ?? false;
                    // Hidden until GetPromotions sets visibility from its result.
                    carouselView.IsVisible = false;
                });
                GetPromotions();
            });
        }

        /// <summary>
        /// Clearing promosLoaded makes the next InitializeData fetch promotions again.
        /// </summary>
        public void ResetData()
        {
            try
            {
                promosLoaded = false;
                this.lastTrans.IsVisible = false;
            }
            catch
            {

            }
        }

        public async void InitializeData()
        {
            Analytics.TrackEvent("Dashboard Page Appeared");
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Toggles a visible carousel off and on; a hidden one stays hidden.
                if (carouselView.IsVisible)
                {
                    carouselView.IsVisible = false;
                    carouselView.IsVisible = true;
                }
                btnWallet.IsVisible = Utils.User?.wallet_flag ?? false;
            });
            if (Utils.User != null)
            {
                try
                {
                    if (!Utils.SplashPromoLoaded)
                    {
                        // Flag is set before the call so the splash shows once; ShowSplashPromo
                        // clears it on failure so a later call retries.
                        Utils.SplashPromoLoaded = true;
                        ShowSplashPromo(Utils.User?.splash);
                    }
                }
                catch
                {

                }
                // GetPromotions starts sliding itself when it finds images, so sliding is
                // restarted here only when promotions are already loaded.
                if (!promosLoaded)
                {
                    carouselView.IsVisible = false;
                    GetPromotions();
                }

                else if (!isOpened)
                {
                    isOpened = true;
                    AutoSlide(++scrollCount);
                }
                // Runs on every InitializeData call while a user is set.
                GetLastTransaction();
            }
        }

        private async void GetLastTransaction()
        {
            this.transaction = await Utils.GetLastTransaction();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (transaction != null)
                    {
                        // A nickname on the utility takes precedence over p_b_name.
                        if (!string.IsNullOrWhiteSpace(transaction.utility?.consumer_nick))
                        {
                            lblBeneName.Text = transaction.utility?.consumer_nick;
                        }
                        else
                        {
                            lblBeneName.Text = transaction.transaction_details.p_b_name;
                        }
                        lblCountry.Text = transaction.transaction_details.c_name;
                        // Total due minus discount, with a null discount counted as 0; e.g. 100
                        // due and 5 discount shows 95.
                        lblSendAmount.Text = (transaction.transaction_details.p_total_due - (transaction.transaction_details.discount ?? 0)).ToString();
                        lblSendCcy.Text = transaction.transaction_details.agent_cur;
                        lblRecAmount.Text = transaction.transaction_details.p_amount;
                        lblRecCcy.Text = transaction.transaction_details.p_currency_symbol;
                        sybefenTimeLine.Items = transaction.timeline;
                        lblDate.Text = transaction.transaction_details.GetDate();
                        lastTrans.IsVisible = true;
                    }
                    else
                    {
                        // A null result hides the card.
                        lastTrans.IsVisible = false;
                    }
                }
                catch
                {

                }
            });
        }

        /// <summary>
        /// Builds one PromoLinks per entry in xs, taking the image from xs on phones and from md at
        /// the same index otherwise; has_link is true only for a non-blank link.
        /// </summary>
        async void GetPromotions()
        {
            var hasPromo = false;
            var promos = await Utils.GetPromotions();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (promos != null)
                    {
                        if (promos.promotions?.xs != null && promos.promotions?.xs.Count > 0)
                        {
                            var items = new List<PromoLinks>();
                            for(var i = 0; i < promos.promotions.xs.Count; ++i)
                            {
                                items.Add(new PromoLinks { image = Device.Idiom == TargetIdiom.Phone ? promos.promotions.xs[i] : promos.promotions.md[i], link = promos.promotions.links?[i], has_link = !string.IsNullOrWhiteSpace(promos.promotions.links?[i])});
                            }

                            carouselView.ItemsSource = items;
                            hasPromo = true;
                            isOpened = true;
                            AutoSlide(++scrollCount);
                        }
                    }
                    else
                    {
                        hasPromo = false;
                    }

                    // Marked loaded for any non-null response, so an empty one is not refetched by
                    // InitializeData.
                    if (promos != null)
                    {
                        promosLoaded = true;
                    }
                }
                catch
                {

                }

                // Runs even if the try block threw; hasPromo is true only after ItemsSource was
                // assigned.
                carouselView.IsVisible = hasPromo;
            });
        }

        /// <summary>
        /// Downloads the splash payload URL and shows it modally in a PromotionPage; the stream
        /// factory builds a new MemoryStream per call, so the image can be read more than once.
        /// </summary>
        async void  ShowSplashPromo(SplashData splash)
        {
            try
            {
                if (splash?.status ?? false)
                {
                    byte[] imageBytes;

                    using (var webClient = new System.Net.WebClient())
                    {
                        imageBytes = await webClient.DownloadDataTaskAsync(new Uri(splash?.payload));
                    }

                    var imgData = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));

                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        if (Navigation.ModalStack.Count != 0)
                            await Task.Delay(300);
                        await Application.Current.MainPage.Navigation.PushModalAsync(new PromotionPage { PromoImage = imgData });
                    });
                }
            }
            catch
            {
                // Lets a later InitializeData try the splash again.
                Utils.SplashPromoLoaded = false;
            }
        }

        private async void LastTransaction_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Disables the view while navigating so repeated taps don't push twice; IsEnabled
                // is restored after the catch, even when navigation throws.
                IsEnabled = false;

                if (transaction != null)
                {
                    await Navigation.PushAsync(new TransactionDetails { TransactionCode = transaction.transaction_details.p_s_payment_no });
                }
            }
            catch
            {

            }
            IsEnabled = true;
        }

        private async void InviteFriend_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                Analytics.TrackEvent("Dashboard - Invite a Friend Button Clicked");
                await Navigation.PushAsync(new InviteaFriend());
            }
            catch
            {

            }
            IsEnabled = true;
        }

        private async void Promo_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                Analytics.TrackEvent("Dashboard - Promotion clicked");
                // The tapped StackLayout's binding context is its carousel item.
                var item = (sender as StackLayout).BindingContext as PromoLinks;
                if (item.has_link)
                {
                    await Launcher.OpenAsync(item.link);
                }
            }
            catch
            {

            }
            IsEnabled = true;
        }

        private async void btnWallet_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                Analytics.TrackEvent("Dashboard - Wallet button clicked");
                await Launcher.OpenAsync(Utils.User.wallet_url);
            }
            catch
            {

            }
            IsEnabled = true;
        }

        /// <summary>
        /// Stops pending auto-slide timers from scrolling; InitializeData sets isOpened again.
        /// </summary>
        public void Disappear()
        {
            isOpened = false;
        }

        /// <summary>
        /// Schedules one scroll 4 s later only when there are at least two items; returning false
        /// keeps the timer one-shot. E.g. AutoSlide(5) does nothing if scrollCount has become 6 by
        /// then.
        /// </summary>
        public void AutoSlide(int count)
        {
            int items;
            try
            {
                items = (carouselView.ItemsSource as List<PromoLinks>)?.Count ?? 0;
                if (items > 1)
                    Device.StartTimer(TimeSpan.FromSeconds(4), () =>
                    {
                        try
                        {
                            if (scrollCount == count && isOpened)
                            {
                                int slidePosition = carouselView.Position;
                                // Wraps past the end; with 3 items, position 2 becomes 3, which
                                // equals items, so it returns to 0.
                                if (++slidePosition == items)
                                {
                                    slidePosition = 0;
                                }
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    try
                                    {
                                        carouselView.ScrollTo(slidePosition, position: ScrollToPosition.MakeVisible);
                                    }
                                    catch
                                    {

                                    }
                                });
                            }
                        }
                        catch
                        {

                        }
                        return false;
                    });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Each position change, manual or automatic, starts a new generation, so a swipe postpones
        /// the next automatic scroll by 4 s and the chain keeps going. The counter restarts at 1
        /// after exceeding 1000.
        /// </summary>
        private void carouselView_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            if (scrollCount > 1000)
            {
                scrollCount = 0;
            }
            AutoSlide(++scrollCount);
        }
    }
}
