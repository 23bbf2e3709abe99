/*
 * Shows the outcome of a payment or number verification and offers the follow-up actions for it.
 * Callers set the public properties: Status picks which of four layouts to show, and the message
 * setters fill a banner. IsFinal must be set before Status, because the Status setter reads it.
 * The button handlers choose their action by comparing the current button or title text with
 * resource strings, so they depend on the text Status wrote. On appearing, the page refreshes the
 * history list and may offer to store the card, which StoreCard does through a REST call.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionStatusPage : ContentPage
    {
        public bool CardConsent { get; set; }
        public string SessionId { get; set; }


        /// <summary>
        /// Label text used in the code caption and the shared message; GetTransactionDetails
        /// replaces it with the transaction description.
        /// </summary>
        string codeLabel = AppResources.transactionCode;

        public string Message { get; set; }
        /// <summary>
        /// Reads and writes the on-screen code label directly, so the copy, share and details
        /// actions use whatever text is shown.
        /// </summary>
        public string TransactionCode { get { return txtCode.Text; } set { txtCode.Text = value; } }
        /// <summary>
        /// Sets the caption and text only. It does not reset colours, and a null or whitespace
        /// value hides the banner.
        /// </summary>
        public string ErrorMessage
        {
            set
            {
                lblCap.Text = AppResources.gatewayError;
                lblMessage.Text = value;
                message.IsVisible = !string.IsNullOrWhiteSpace(value);
            }
        }

        public string SuccessMessage
        {
            set
            {
                // Switches the banner to the success colours from the app resources before filling
                // it in.
                message.BackgroundColor = (Color)Application.Current.Resources["successBg"];
                lblCap.TextColor = lblMessage.TextColor = (Color)Application.Current.Resources["successTxt"];
                lblCap.Text = AppResources.gatewaySuccess;
                lblMessage.Text = value;
                message.IsVisible = !string.IsNullOrWhiteSpace(value);
            }
        }

        /// <summary>
        /// Handles 0 (failed), 1 (success), 2 (pending) and 3 (number verified); any other value
        /// leaves the layout unchanged.
        /// </summary>
        public int Status
        {
            set
            {
                if (value == 0)
                {
                    txtHeading.TextColor = (Color)Application.Current.Resources["errorRed"];
                    txtHeading.Text = AppResources.transFailed;
                    txt1.Text = AppResources.failedMsg;
                    img.Source = "transactionStatusFailed.svg";
                    btnSave.Text = AppResources.transactionDetail;
                    btnSave.IsVisible = true;
                }
                else if (value == 1)
                {
                    // A successful transfer marks the app as ready to ask for a rating.
                    Utils.AskRateApp = true;
                    txtHeading.Text = AppResources.transferSuccess;

                    // Builds the caption with codeLabel as it is now; a later
                    // GetTransactionDetails call rebuilds it with the description.
                    lblTransCode.Text = AppResources.transactionCodeFor.Replace("{transCode}", codeLabel);
                    txt1.Text = AppResources.confirmationEmail;
                    img.Source = "transactionSuccessful.svg";
                    stackCode.IsVisible = true;

                    btnSave.Text = AppResources.shareTransactionCode;
                    btnSave.IsVisible = true;
                }
                else if (value == 2)
                {
                    // The pending layout does not make btnSave visible, so only support is offered
                    // from here.
                    txtHeading.Text = AppResources.transPending;
                    txt1.Text = AppResources.pendingMsg;
                    img.Source = "todoList.svg";
                }
                else if (value == 3)
                {
                    // The title text set here is what the button, back and appearing handlers
                    // later test to recognise this mode.
                    txtTitle.Text = txtHeading.Text = AppResources.numVerified;
                   

                    // Reads IsFinal, so it has to be assigned before Status for the back target to
                    // be right.
                    if (!IsFinal)
                    {
                        txtTitle.BackPage = new MorePage();
                    }

                    img.Source = "check.svg";
                    img.Margin = 15;
                    btnSupport.IsVisible = false;
                    btnSave.Text = AppResources.goBack;
                    btnSave.IsVisible = true;
                }
            }
        }

        public bool IsFinal { get; set; }

        public bool ShowCollectionMsg
        {
            set
            {
                collectionMsg.IsVisible = value;
            }
        }

        public TransactionStatusPage()
        {
            InitializeComponent();

            btnCopy.Clicked += async (s, e) =>
            {
                await Clipboard.SetTextAsync(TransactionCode);

                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.copiedToClipboard);
                else
                    await DisplayAlert(AppResources.error, AppResources.copiedToClipboard, AppResources.ok);
            };


            btnSave.Clicked += async (s, e) =>
            {
                // The button text set by Status decides the branch. The failed layout's text falls
                // through to the details branch.
                if (btnSave.Text == AppResources.shareTransactionCode)
                {
                    Analytics.TrackEvent("Transaction Status - Share Button Clicked");

                    // Message must already be set. Any occurrence of the transactionCode resource
                    // text is replaced, so with codeLabel "Airtime" and code "X1" the message
                    // reads "Airtime: X1".
                    var result = Message.Replace(AppResources.transactionCode, codeLabel + ": " + TransactionCode);
                    await Share.RequestAsync(result);
                       
                }
                else if (txtTitle.Text == AppResources.numVerified)
                {
                    Analytics.TrackEvent("Transaction Status - Go Back Clicked");

                    if (!IsFinal)
                        await Navigation.PushAsync(new MorePage());
                    else
                        await Navigation.PopToRootAsync();
                }
                else
                {
                    Analytics.TrackEvent("Transaction Status - Transaction details");

                    // The details page is opened with IsFinal set for the current code.
                    await Navigation.PushAsync(new TransactionDetails { TransactionCode = TransactionCode, IsFinal = true });
                }
            };

            btnSupport.Clicked += async (s, e) =>
            {
                try
                {
                    // Disables scrolling while the push runs. It is re-enabled afterwards even
                    // when the push throws, because the empty catch swallows the exception.
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Transaction Status - Support Button Clicked");
                    await Navigation.PushAsync(new SupportPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };
        }

        protected override async void OnAppearing()
        {
            try
            {
                Analytics.TrackEvent("Transaction Completion Page Appeared");
                // The history refresh and the card offer apply only to transactions, not to number
                // verification.
                if (txtTitle.Text != AppResources.numVerified)
                {
                    TransactionView.RefreshList();
                    MessagingCenter.Send((App)Application.Current, "Show", AppResources.history);

                    if (CardConsent)
                    {
                        // The flag is cleared before the dialog, so the save-card prompt appears
                        // once even if the page appears again.
                        CardConsent = false;
                        if (await DisplayAlert(AppResources.gatewaySuccess, AppResources.saveCardMsg, AppResources.save, AppResources.noThanks))
                            StoreCard();
                    }
                }
            }
            catch { }
            base.OnAppearing();
        }

        public async Task GetTransactionDetails(string transactionCode)
        {
            try
            {
                // A null result leaves the caption and code as they were, and any exception is
                // swallowed.
                Payment payment = await Utils.GetSingleTransaction(transactionCode, "yes");
                if(payment != null)
                {
                    codeLabel = payment.transaction_details.description;
                    lblTransCode.Text = AppResources.transactionCodeFor.Replace("{transCode}", codeLabel);
                    txtCode.Text = payment.transaction_details.code;
                }
            }
            catch{ }
        }


        /// <summary>
        /// Always returns true to consume the hardware back press. The navigation it starts is not
        /// awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (txtTitle.Text == AppResources.numVerified && !IsFinal)
                    Navigation.PushAsync(new MorePage());
                else
                    Navigation.PopToRootAsync();
            }
            catch { }
            return true;
        }

        private async void StoreCard()
        {
            try
            {
                // Only full internet access counts; any other state shows the no-internet message
                // instead of calling the server.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Blocks scrolling and shows the loader while the request is in flight; both
                    // are restored at the end on every path.
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    RestClient restClient = new RestClient();

                    // The server is sent the shown transaction code together with the session id
                    // the caller supplied.
                    var payload = new { transaction_code = TransactionCode, session_id = SessionId };

                    var response = await restClient.PostAsync("customer/cards/store", payload);

                    var output = JsonConvert.DeserializeObject<Models.Response>(response);
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any failure in the request or parsing gives a generic error: a toast on Android,
                // a dialog elsewhere.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
