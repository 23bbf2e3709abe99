/*
 * Settings page code-behind that, on appearing, syncs the language picker, the quick-access switch
 * (against biometric availability), the version label, the sign-in button and the promo switch
 * with the view model. Row buttons forward to OnSwitchToggled, which reverts the switch and runs
 * the matching request. Each request handler then sets the switch from its result and clears
 * _isSwitching, the shared flag that blocks re-entry. The PropertyChanged handler attached to the
 * row controls relabels a row's hint text. Rating, sign-in or sign-out, and password change open
 * the store, the login flow or modal pages.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Plugin.Multilingual;
using Plugin.StoreReview;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel._isSettingsPage = true;

            // Index 0 only when the culture name is exactly "en"; any other name, such as "en-GB",
            // selects 1.
            txtLanguage.SelectIndex(CrossMultilingual.Current.CurrentCultureInfo.Name == "en" ? 0 : 1);
            // Quick access can show on only when biometrics are available and a user can be
            // authenticated; otherwise the switch is turned off and any stored setting is
            // disabled.
            if (viewModel.CheckBiometricStatus() == Plugin.Fingerprint.Abstractions.FingerprintAvailability.Available &&
                 viewModel.IsAuthenticateUserAvailable)
            {
                switchQuickAccess.IsToggled = viewModel.QuickAccessEnabled;
            }
            else
            {
                // Guarded so an already-off switch and an already-disabled setting are left
                // untouched.
                if (switchQuickAccess.IsToggled)
                    switchQuickAccess.IsToggled = false;
                if (viewModel.QuickAccessEnabled)
                    viewModel.DisableBiometric();
            }

            btnNotify.PropertyChanged += PropertyChanged;
            btnPromo.PropertyChanged += PropertyChanged;
            btnQuickAccess.PropertyChanged += PropertyChanged;
            btnRateUs.PropertyChanged += PropertyChanged;
            btnChangePass.PropertyChanged += PropertyChanged;

            // The version text is followed by two spaces and the agent string from the Helper
            // dependency.
            lblVersion.Text = $"{viewModel.AppVersion}  {DependencyService.Get<Helper>().GetAgentStr()}";
            btnPromo.Text = !viewModel.UserLogged ? "Sign-in" : "Sign-Out";

            // The promo switch is synced only for a signed-in user who is not forced offline;
            // otherwise it keeps its current state.
            if (viewModel.UserLogged && viewModel.OfflineMode != App.OFFLINE_FORCED)
            {
                promoSwitch.IsToggled = viewModel.UserRegistered.promotionalNotificationsAccepted;
            }
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SvgCachedImage senders whose parent is a Grid are handled; the first child of
            // that grid is read as an SYBEFENLabel, so any other first child throws.
            if (sender.GetType() == typeof(SvgCachedImage))
            {
                var arrow = (SvgCachedImage)sender;

                if (arrow.Parent.GetType() == typeof(Grid))
                {
                    var grid = (Grid)arrow.Parent;
                    var nota = (SYBEFENLabel)grid.Children[0];
                    nota.Text = defineNota(nota);
                }
            }

        }

        /// <summary>
        /// Swaps an English or Portuguese enable/disable hint and sets promoSwitch to match, e.g.
        /// "Tap to enable" becomes "Tap to disable" and turns the switch on; any other text comes
        /// back unchanged and the switch is left as it is.
        /// </summary>
        private string defineNota(SYBEFENLabel nota)
        {
            string note = "";
            switch (nota.Text)
            {
                case "Toque para habilitar":
                    note = "Toque para desativar";
                    promoSwitch.IsToggled = true;
                    break;
                case "Tap to enable":
                    note = "Tap to disable";
                    promoSwitch.IsToggled = true;
                    break;
                case "Toque para desabilitar":
                    note = "Toque para habilitar";
                    promoSwitch.IsToggled = false;
                    break;
                case "Tap to disable":
                    note = "Tap to enable";
                    promoSwitch.IsToggled = false;
                    break;
                default:
                    note = nota.Text;
                    break;
            }

            return note;
        }

        /// <summary>
        /// Used for the off direction: no request is sent, and only the re-entry flag is released,
        /// leaving the switch in the state OnSwitchToggled reverted it to.
        /// </summary>
        void ShowSwitchOptions(Switch Switch)
        {
            _isSwitching = false;
        }

        async void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            var Switch = (Switch)sender;
            // _isSwitching blocks re-entry while a request runs, including the Toggled event
            // raised by the reset below. Each handler clears it when done.
            if (_isSwitching) return;

            _isSwitching = true;

            // The switch returns to its prior state until a request handler sets it from its
            // result.
            Switch.IsToggled = !e.Value;

            if (Switch == switchQuickAccess)
            {
                // Not awaited; DisableQuickAccess clears the flag itself on the main thread.
                // Passing !e.Value means turning the switch off asks to disable.
                DisableQuickAccess(!e.Value);
            }
            else if (Switch == switchNotify)
            {
                // Only turning the switch on sends a request; turning it off just releases the
                // flag.
                if (e.Value)
                    await ToggleNotification();
                else
                    ShowSwitchOptions(Switch);
            }
            else if (Switch == promoSwitch)
            {
                if (e.Value)
                    await TogglePromotions();
                else
                    ShowSwitchOptions(Switch);
            }
        }

        /// <summary>
        /// Each row button acts as a tap on its switch by passing the opposite of the switch's
        /// current state, e.g. an off notify switch gives Value true and so sends the enable
        /// request.
        /// </summary>
        void OnBtnSwitchClicked(object sender, EventArgs e)
        {
            var button = (Button)sender;

            if (button == btnQuickAccess)
                OnSwitchToggled(switchQuickAccess, new ToggledEventArgs(!switchQuickAccess.IsToggled));
            else if (button == btnNotify)
                OnSwitchToggled(switchNotify, new ToggledEventArgs(!switchNotify.IsToggled));
            else if (button == btnPromo)
                OnSwitchToggled(promoSwitch, new ToggledEventArgs(!promoSwitch.IsToggled));
        }

        #region Objectives

        /// <summary>
        /// On success the switch is forced off and the disableTouchID alert is shown; on failure
        /// the switch keeps its reverted state.
        /// </summary>
        async Task DisableQuickAccess(bool disable)
        {
            var result = await viewModel.ToggleQuickAccess(disable);

            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                if (result)
                {
                    switchQuickAccess.IsToggled = false;
                    DisplayAlert(viewModel.Translate("error"), viewModel.Translate("disableTouchID"), viewModel.Translate("ok"));
                }                    

                // Cleared after the main-thread update, so the Toggled event that update raises is
                // not taken as a new toggle.
                _isSwitching = false;
            });
        }

        async Task ToggleNotification()
        {
            App.SetStatusBar(false);
            
            // Users who are signed out or forced offline get the loginForChange alert, and the
            // switch is set off on the main thread after that alert closes.
            if (!viewModel.UserLogged || viewModel.OfflineMode == App.OFFLINE_FORCED)
            {
                txtLanguage.SelectedIndex = CrossMultilingual.Current.CurrentCultureInfo.Name == "pt" ? 1 : 0;

                await DisplayAlert(viewModel.Translate("error"), viewModel.Translate("loginForChange"), viewModel.Translate("ok"));

                this.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    switchNotify.IsToggled = false;
                });
            }
            else
            {
                // The switch shows the view model's result: on only when the request succeeds.
                switchNotify.IsToggled = await viewModel.TogglePushNotification(true);
            }

            // Reached on both paths, only after the awaited alert or request, so re-entry stays
            // blocked until then.
            _isSwitching = false;
        }

        /// <summary>
        /// Same rule as push notifications: a signed-in, online account is required, and the switch
        /// is on only when the request succeeds.
        /// </summary>
        async Task TogglePromotions()
        {
            if (!viewModel.UserLogged || viewModel.OfflineMode == App.OFFLINE_FORCED)
            {
                // On this path the notify switch is set off as well as promoSwitch.
                switchNotify.IsToggled = false;
                txtLanguage.SelectedIndex = CrossMultilingual.Current.CurrentCultureInfo.Name == "pt" ? 1 : 0;

                await DisplayAlert(viewModel.Translate("error"), viewModel.Translate("loginForChange"), viewModel.Translate("ok"));

                this.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    promoSwitch.IsToggled = false;
                });
            }
            else
            {
                promoSwitch.IsToggled = await viewModel.TogglePromotions(true);
            }

            _isSwitching = false;
        }

        /// <summary>
        /// After a short delay, supported devices report the tap with isRateTheAppStr and request
        /// an in-app review; other devices open the store page at AppStoreUri.
        /// </summary>
        async void OnRated(object sender, EventArgs e)
        {
            await Task.Delay(250);
            this.Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                if (CrossStoreReview.IsSupported)
                {
                    await viewModel.AreaClickTapped(viewModel.isRateTheAppStr);
                    CrossStoreReview.Current.RequestReview();
                }
                else
                {
                    await Launcher.OpenAsync(new Uri(viewModel.AppStoreUri));
                }

            });
        }

        void OnLoginClicked(object sender, EventArgs e)
        {
            Task.Delay(250);
            Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                // When signed out or forced offline, any open modal is closed and
                // loginPageFromDrawer is sent to subscribers. When signed in, LoginPage is pushed
                // with _isLogoutPressed true, and the flag is reset once the push completes rather
                // than when the page closes.
                if (!viewModel.UserLogged || viewModel.OfflineMode == App.OFFLINE_FORCED)
                {
                    viewModel._isLogoutPressed = false;
                    if (Navigation.ModalStack.Count > 0)
                    {
                        await Navigation.PopModalAsync();
                    }
                    MessagingCenter.Send(this, "loginPageFromDrawer");
                }
                else
                {
                    viewModel._isLogoutPressed = true;
                    await Navigation.PushModalAsync(new LoginPage(viewModel));
                    viewModel._isLogoutPressed = false;
                }
            });
        }

        async void OnChangePassword(object sender, EventArgs e)
        {
            // Password change needs a signed-in user who is not forced offline; otherwise the tap
            // does nothing.
            if (!viewModel.UserLogged || viewModel.OfflineMode == App.OFFLINE_FORCED) return;

            await Navigation.PushModalAsync(new ChangePasswordPage(viewModel));
        }
        #endregion
    }
}
