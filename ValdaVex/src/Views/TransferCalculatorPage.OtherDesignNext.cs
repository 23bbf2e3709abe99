/*
 * Handles the Next tap on the transfer calculator. It either opens a second calculator page, or
 * runs a qualification request and then sends the user to a review page, an external redirect or a
 * validation page. The loader flags are raised before any awaited work and cleared on each path
 * that leaves the loading state. In demo mode the qualification request is skipped, and every
 * destination receives the parameters built by GetParams.
 */
using ValdaVex.Configuration;
using ValdaVex.Controls;
using ValdaVex.Models;
using ValdaVex.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Only its sending country's ISO code is read here, for the qualify request, so it must be
        /// populated before a non-demo, non-"java" tap reaches that call.
        /// </summary>
        RateResponse rate;

        async void btnNext_Tapped(System.Object sender, System.EventArgs e)
        {
            // Any opacity other than exactly 1 is treated as a disabled button, so the tap is
            // ignored.
            if (this.btnNext.Opacity != 1) return;
            var parameters = GetParams();
            // A "java" key in the parameters skips loading and qualification entirely and goes
            // straight to the second calculator page.
            if (parameters.ContainsKey("java"))
            {
                await Navigation.PushAsync(new TransferCalculatorPage2(parameters));
            }
            else
            {
                // Ignores repeat taps while a request is running, and blocks the tap when the
                // agreement box is shown but unchecked.
                if (loader.IsLoading || (agreeStack.IsVisible && !cbAgree.IsChecked)) return;
                loader.Visibility = loader.IsLoading = true;
                bool isDemo = await Constants.isDemo();
                if (isDemo)
                {
                    loader.Visibility = loader.IsLoading = false;
                    await Navigation.PushAsync(new ReviewPage(parameters));
                    return;
                }
                loader.QualifyLoading = true;
                var customer = await Constants.GetCustomer();
                var jparams = Constants.GetFormattedParams(parameters);
                var mobile = txtConsumerNo.Text;
                // Demo mode has already returned above, so isDemo is false here and the device
                // number is always requested when the customer has service countries; a non-empty
                // result replaces the typed consumer number.
                if (customer.services_countries.Count > 0)
                {
                    var mn = isDemo ? "" : await DependencyService.Get<ISmsListener>().GetPhoneNumber();
                    if (!string.IsNullOrEmpty(mn))
                    {
                        mobile = mn;
                    }
                }
                string resp = await new APIService().QualifyAsyncJava(mobile, this.rate.sending_country.iso_code, customer, jparams);
                QualifyResponse response = JsonConvert.DeserializeObject<QualifyResponse>(resp);
                // Qualified means a "success" status with a header that is null or "0"; anything
                // else goes to the validation branch.
                if (response.status == "success" && (response.data.header == null || response.data.header == "0"))
                {
                    loader.QualifyLoading = false;
                    loader.Visibility = loader.IsLoading = false;
                    if (response.data.redirect)
                    {
                        // Stored products are cleared before the external URL opens, and no page
                        // is pushed afterwards.
                        UISettings.products?.Clear();
                        await Launcher.OpenAsync(new Uri(response.data.redirect_url));
                        return;
                    }
                    await Navigation.PushAsync(new ReviewPage(parameters));
                }
                else
                {
                    bool conf = false;
                    // Only header "32" without a redirect asks for confirmation; otherwise conf
                    // stays false and no MFA resend happens.
                    if (response.data.header == "32" && !response.data.redirect)
                    {
                        conf = await DisplayAlert(TextResources.Confirm, response.data.email_conf_msg, TextResources.Yes, TextResources.No);
                    }
                    if (conf && !response.data.redirect)
                    {
                        var qualify = JsonConvert.DeserializeObject<Qualify>(response.data.content);
                        // Without either form of the token, the loader is reset and this returns
                        // so the screen leaves its loading state.
                        if ((qualify.AccessToken == null && qualify.access_token == null))
                        {
                            loader.QualifyLoading = false;
                            loader.Visibility = loader.IsLoading = false;
                            return;
                        }
                        var ResendMFAController = Constants.GetBaseAddress() + "ResendMFA";
                        // The token is taken from AccessToken when set, falling back to
                        // access_token, and both MFA fields are sent empty.
                        var MFAData = new Dictionary<string, string>
                    {
                        { "customer_id", customer.id},
                        {"connect_sid",customer.connect_sid },
                        { "mfa_email", "" },
                        { "mfa_mobile", "" },
                        { "access_token", qualify.AccessToken != null ? qualify.AccessToken : qualify.access_token}
                    };
                        var MFAContent = new FormUrlEncodedContent(MFAData);
                        await new APIService().PostAsync(ResendMFAController, MFAContent);
                    }
                    loader.QualifyLoading = false;
                    loader.Visibility = loader.IsLoading = false;
                    // Header "70" forces the first argument to false even if the user confirmed;
                    // for example, header "32" with Yes passes true.
                    await Navigation.PushAsync(new ValidatePage(
                        response.data.header == "70" ? false : conf, parameters, response.data.json_params, response.data.message, response.data.event1,
                        response.data.title, response.data.subtitle, response.data.input_label, response.data.qlist,
                        response.data.checks
                        ));
                }
            }
        }

    }
}
