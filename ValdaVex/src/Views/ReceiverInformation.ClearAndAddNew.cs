/*
 * Loads a payer's bank list from the REST service and resets the beneficiary or bank selection so
 * the user can enter a new one. GetBanksList returns the deserialized banks, or null, and sets
 * isBanktext when the service reports none. The tap handlers clear shared page state (bene,
 * bankData, visibility flags) before rebuilding fields.
 */
namespace ValdaVex.Views
{
    using ValdaVex.Client;
    using ValdaVex.Controls;
    using ValdaVex.Helpers;
    using ValdaVex.Models;
    using Newtonsoft.Json;
    using PhoneNumbers;
    using Plugin.Multilingual;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Microsoft.AppCenter.Analytics;

    public partial class ReceiverInformation : ContentPage
    {
        public async Task<List<PayerBank>> GetBanksList(string payerId)
        {
            try
            {
                RestClient client = new RestClient();
                var response = JsonConvert.DeserializeObject<Response>
                    (await client.GetAsync("payer/banks/" + payerId));
                // Only code 1000 counts as success; any other code returns null without setting
                // isBanktext.
                if (response.code == 1000)
                {
                    // Payload text "false" means the payer has no banks, so isBanktext is set and
                    // null is returned.
                    if (response.data != null && !response.data.ToString().Equals("false"))
                        return JsonConvert.DeserializeObject<List<PayerBank>>
                            (response.data.ToString());
                    else
                        isBanktext = true;
                }
            }
            catch
            {
                // On failure, Android shows a long toast and other platforms await an alert, then
                // null is returned.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            return null;
        }
        async void ClrBeneAddNew_Tapped(object sender, EventArgs e)
        {
            try
            {
                btnContact.IsSmall = true;
                btnContact.IsVisible = true;
                txtBene.SelectedValue = "";
                // The names grid is hidden only for bank delivery once SendPacket.IsValidate is
                // set.
                if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase) && SendPacket.IsValidate)
                {
                    namesGrid.IsVisible = false;
                }
                // An empty bank list replaces the previous beneficiary's banks.
                bankData = new BankData() { beneficiary_banks = new List<Bank>() };
                stackBeneOrAdd.IsVisible = true;
                lblClrBene.IsVisible = false;
                txtBeneBank.IsVisible = stackOrAddBank.IsVisible = false;
                lblClrBank.IsVisible = false;
                bene = null;
                // Runs after bene is cleared, so fields are rebuilt for the receiver country with
                // no beneficiary selected.
                await InitializeFields(SendPacket.RecCountry);
            }
            catch { }
        }
        void ClrBankAddNew_Tapped(object sender, EventArgs e)
        {
            try
            {
                SetBankFields();
                stackOrAddBank.IsVisible = true;
                lblClrBank.IsVisible = false;
            }
            catch { }
        }
    }
}
