/*
 * Lets the user edit a payment's beneficiary name and phone and send the changes to the server.
 * OnAppearing fills the form once from Transaction, so that property must be set before the page
 * is shown. FillFields decides whether the middle-name field is shown and splits the stored phone
 * into a dialing code and a local number. Save checks the inputs and calls AmendRequest, which
 * posts the update and, on success, writes the trimmed values and the returned status back into
 * the same Payment object before closing the page. While work runs, the loader is shown and the
 * scroll is disabled.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmendmentPage : ContentPage
    {
        /// <summary>
        /// Keeps later appearances from overwriting the user's edits with the stored values. It is
        /// set only at the end of FillFields' try block, so a failed fill is retried the next time
        /// the page appears.
        /// </summary>
        public bool IsInitialized { get; set; }
        /// <summary>
        /// Read and also modified by this page, so the caller's object reflects the amended names,
        /// phone and status after a successful save.
        /// </summary>
        public Payment Transaction { get; set; }
        public AmendmentPage()
        {
            InitializeComponent();
            // PopAsync is started without await, so the scroll is re-enabled as soon as the pop
            // begins.
            btnCancel.Clicked += (s, e) => 
            {
                try
                {
                    scroll.IsEnabled = false;
                    Navigation.PopAsync();
                }
                catch
                {

                }
                scroll.IsEnabled = true;
            };
            // On the valid path the loader stays visible, because AmendRequest hides it when it
            // finishes.
            btnSave.Clicked += (s, e) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    // The && chain stops at the first field that fails IsValid.
                    if (txtFirstName.IsValid() && txtMiddleName.IsValid() && txtLastName.IsValid() && txtNumber.IsValid())
                    {
                        AmendRequest();
                    }
                    else
                    {
                        loader.IsVisible = false;
                        scroll.IsEnabled = true;
                    }
                }
                catch
                {
                    loader.IsVisible = false;
                    scroll.IsEnabled = true;
                }
            };
           
        }
        protected override void OnAppearing()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Amendment Page Appeared");
            base.OnAppearing();
            try
            {
                // The analytics event is tracked on every appearance, but the fields are filled
                // only until one fill succeeds.
                if (!IsInitialized)
                {
                    txtName.Text = Transaction.BeneName;
                    txtCode.Text = Transaction.transaction_code;
                    FillFields();
                }
            }
            catch
            {

            }
            
        }
        private async void FillFields()
        {
            try
            {
                loader.IsVisible = true;
                scroll.IsEnabled = false;
                // The middle-name field appears when the decision flag is set or a middle name
                // already exists, and it is required only when the flag is set. Last name is then
                // moved to row 3, spanning two columns, with new margins.
                if (Transaction.middle_name_decision || !string.IsNullOrWhiteSpace(Transaction.beneficiary_middle_name))
                {
                    txtMiddleName.Required = Transaction.middle_name_decision;
                    txtMiddleName.IsVisible = true;
                    txtLastName.Margin = new Thickness(20, 5, 20, 0);
                    Grid.SetRow(txtLastName, 3);
                    Grid.SetColumn(txtLastName, 0);
                    Grid.SetColumnSpan(txtLastName, 2);
                }
                txtFirstName.Text = Transaction.beneficiary_first_name ?? "";
                txtMiddleName.Text = Transaction.beneficiary_middle_name ?? "";
                txtLastName.Text = Transaction.beneficiary_last_name ?? "";
                if (Transaction.beneficiary_phone!= null)
                {
                    // This changes the stored phone before any save. For example, "447700900123"
                    // becomes "+447700900123".
                    if (!Transaction.beneficiary_phone.Contains("+"))
                    {
                        Transaction.beneficiary_phone = "+" + Transaction.beneficiary_phone;
                    }
                    string dialing_code = await Utils.GetDailingCode(Transaction.beneficiary_phone, Transaction.receiving_country);
                    // If the lookup returns "+44", the code box shows "+44" and the text becomes
                    // "7700900123". If the lookup gives nothing, the number field is left
                    // unfilled.
                    if (!string.IsNullOrWhiteSpace(dialing_code))
                    {
                        txtNumber.Code = dialing_code;
                        txtNumber.Text = Transaction.beneficiary_phone.Replace(txtNumber.Code, "");
                    }                   
                }                    
                 
                IsInitialized = true;                           
            }
            catch
            {

            }
            // This runs after the catch, so the form is unblocked even when filling throws.
            loader.IsVisible = false;
            scroll.IsEnabled = true;
        }
        /// <summary>
        /// commercial_consent is empty on the first attempt and "true" on the retry made after a
        /// 1001 response that the user chose to proceed with.
        /// </summary>
        private async void AmendRequest(string commercial_consent = "")
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Every non-digit is stripped from the local number and the trimmed code is
                    // put in front. For example, "+44" with "7700 900-123" sends "+447700900123".
                    Regex rgx = new Regex("[^0-9]");
                    RestClient client = new RestClient();
                    var request = new
                    {
                        id = Transaction.id,
                        first_name = txtFirstName.Text,
                        middle_name = txtMiddleName.Text,
                        last_name = txtLastName.Text,
                        commercial_consent = commercial_consent,
                        changed_by = Utils.User?.name,
                        phone = txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, "")
                    };
                    Response response = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(await client.PostAsync("v2/beneficiary/name/update", request));
                    if (response.code == 1000)
                    {
                        // The first name and middle name are joined and trimmed before the last
                        // name is added, so an empty middle name leaves one space. For example,
                        // "Ana ", "" and "Cruz" give "Ana Cruz".
                        Transaction.BeneName = (request.first_name.Trim() + " " + request.middle_name).Trim() + " " + request.last_name.Trim();
                        Transaction.beneficiary_first_name = request.first_name.Trim();
                        Transaction.beneficiary_middle_name = request.middle_name.Trim();
                        Transaction.beneficiary_last_name = request.last_name.Trim();
                        Transaction.beneficiary_phone = request.phone;

                        // The data payload is turned back into text and parsed as status details,
                        // so the caller's view of this payment shows the status returned by the
                        // server.
                        CancellationDetails details = Newtonsoft.Json.JsonConvert.DeserializeObject<CancellationDetails>(response.data.ToString());
                        if (details !=null)
                        {
                            Transaction.status_code = details.code;
                            Transaction.status_description = details.description;
                            Transaction.StatusColorDetails = details.color_details;
                            Transaction.StatusName = details.name;
                            Transaction.can_edit_beneficiary = details.can_edit_beneficiary;

                        }

                        await DisplayAlert(AppResources.success, response.message, AppResources.ok);
                        await Navigation.PopAsync();
                        
                    }
                    else if (response.code == 1001)
                    {
                        // This return skips the resets at the end, so the loader stays up while
                        // the retry runs. The retry resets them itself. If the user picks cancel
                        // instead, this call falls through to those resets and nothing changes.
                        if (await DisplayAlert(AppResources.error, response.message, AppResources.proceed, AppResources.cancel))
                        {
                            AmendRequest("true");
                            return;
                        }                        
                    }
                    else
                    {
                        // The first message for each of the four known keys is shown under its
                        // field.
                        bool hasErrors = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = response.errors["first_name"][0];
                                txtFirstName.IsErrorVisible = true;
                                hasErrors = true;

                            }
                            if (response.errors.ContainsKey("middle_name"))
                            {
                                txtMiddleName.ErrorText = response.errors["middle_name"][0];
                                txtMiddleName.IsErrorVisible = true;
                                hasErrors = true;
                            }
                            if (response.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = response.errors["last_name"][0];
                                txtLastName.IsErrorVisible = true;
                                hasErrors = true;
                            }
                            if (response.errors.ContainsKey("phone"))
                            {
                                txtNumber.ErrorText = response.errors["phone"][0];
                                txtNumber.IsErrorVisible = true;
                                hasErrors = true;
                            }
                        }
                        // When none of the four keys matched, the first message of any remaining
                        // key replaces the general message. For example, errors containing only
                        // "id" produce an alert with that key's first message.
                        if (!hasErrors)
                        {
                            if (response.errors != null && response.errors.Count > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                        
                    }
                    
                }
                else
                {
                    // With no internet, Android shows a toast and other platforms show an alert.
                    // No request is sent.
                    if (Device.RuntimePlatform == Device.Android)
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
                // Any exception, from the network, from parsing or from a missing value, is
                // reported with the same generic message.
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // This restores the form after success, failure, a cancelled 1001 prompt or no
            // connection.
            scroll.IsEnabled = true;
            loader.IsVisible = false;


        }
    }
}
