/*
 * Shows an invite page that loads a referral code and share text, lets the user share that text or
 * copy the code, and opens terms or FAQ pages in a web view. OnAppearing calls InitializeData
 * every time the page shows, and the isInitialized flag skips the load once it has succeeded. The
 * share handler reads MessageTitle and MessageToShare, which InitializeData fills, so sharing
 * before loading finishes sends empty strings. The loader is shown and scrolling is disabled
 * around each load or navigation.
 */
using System;
using System.Collections.Generic;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InviteaFriend : ContentPage
    {
        private string MessageToShare = "";
        private string MessageTitle = "";
        /// <summary>
        /// Stays false if fetching the invite data throws, so the load is retried on the next
        /// OnAppearing.
        /// </summary>
        private bool isInitialized;

        public InviteaFriend()
        {
            InitializeComponent();
            // Any exception from tracking or sharing, such as a failed share, is swallowed so the
            // page stays usable.
            btnShare.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Invite a Friend Page - Share Button Clicked");
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Subject = MessageTitle,
                        Text = MessageToShare
                    });
                }
                catch { }
            };
            btnCode.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Invite a Friend Page - Click to Copy Button Clicked");
                    await Clipboard.SetTextAsync(txtCode.Text);
                    // Only Android gets a copy confirmation; other platforms copy silently.
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.copiedToClipboard);
                    }
                }
                catch { }
            };
        }

        protected override void OnAppearing()
        {
            InitializeData();
        }

        /// <summary>
        /// Declared async void, so OnAppearing returns without waiting, and the page stays locked
        /// until the loads finish.
        /// </summary>
        async void InitializeData()
        {
            if (!isInitialized)
            {
                try
                {
                    this.scroll.IsEnabled = false;
                    this.loader.IsVisible = true;
                    InvitesData mInviteData = await Utils.GetInviteData(false);
                    txtCode.Text = mInviteData.code;
                    lblMessage.Text = mInviteData.description;
                    lblAmountMsg.Text = mInviteData.amount_message;
                    MessageTitle = mInviteData.title;
                    MessageToShare = mInviteData.message;
                    // Set before the wallet check, so a failure there keeps the invite text on
                    // screen and does not cause a reload.
                    isInitialized = true;
                    // Uses the cached WalletPromotion when it has a value and otherwise fetches
                    // the wallet balance; a null wallet_promotion hides the terms and FAQ label.
                    if (!Utils.WalletPromotion.HasValue)
                    {
                        var mStatus = await Utils.GetWalletBalance();
                        lblTermsandFaq.IsVisible = mStatus.wallet_promotion.GetValueOrDefault();
                    }
                    else
                    {
                        lblTermsandFaq.IsVisible = Utils.WalletPromotion.GetValueOrDefault();
                    }
                }
                catch
                {
                }
                finally
                {
                    // Unlocks the page whether loading succeeds or fails.
                    this.scroll.IsEnabled = true;
                    this.loader.IsVisible = false;
                }
            }
        }

        private void Terms_Tapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Referal Page - Terms and Condition Label Tapped");
            OpenWebview(AppResources.termsandConditions);
        }

        private void FAQs_Tapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Referal Page - FAQ Label Tapped");
            OpenWebview(AppResources.faqs);
        }

        /// <summary>
        /// Pushes the web view only when the network reports Internet access; otherwise it warns
        /// the user and stays on this page.
        /// </summary>
        public async void OpenWebview(string pageTitle)
        {
            try
            {
                this.loader.IsVisible = true;
                this.scroll.IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var nextPage = new WebViewPage();
                    nextPage.PageTitle = "_" + pageTitle;
                    await this.Navigation.PushAsync(nextPage);
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }

            catch
            {
                // Android reports errors with a toast, other platforms with a modal alert.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            finally
            {
                // Restores the page after navigation, a warning or an error, matching the lock set
                // at the start.
                this.scroll.IsEnabled = true;
                this.loader.IsVisible = false;
            }
        }
    }
}
