/*
 * A Xamarin.Forms page that sends one of three kinds of message about a single payment: an inquiry
 * note, a cancellation request with reasons, or a data modification request. The Type setter
 * relabels the title and save button and sets up the type picker, so it can only be set once
 * InitializeComponent has run in the constructor. When the page appears, InitializeData loads the
 * payment if only its code was given and fills the picker. Save validates both inputs and hands
 * off to SendInquiry, CancelRequest or AmendRequest. Those post to the REST client and then either
 * pop the page or show server errors on the matching fields. The loader and scroll.IsEnabled act
 * as a shared busy flag: the save handler turns it on and the chosen send method turns it off.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using ValdaVex.Models;
using ValdaVex.Client;
using System.Linq;
using ValdaVex.Controls;
using Microsoft.AppCenter.Analytics;
using System.Net.Http;
using ValdaVex.Helpers;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessagePage : ContentPage
    {
        /// <summary>
        /// The payment the message is about. If it is still null when the page appears, it is
        /// fetched using TransactionCode. A successful cancellation writes the new status into this
        /// object in place, so a caller holding the same reference sees the change.
        /// </summary>
        public Payment Transaction { get; set; }

        /// <summary>
        /// Read only when Transaction is null at appearance time.
        /// </summary>
        public string TransactionCode { get; set; }

        /// <summary>
        /// Matched against the MessageType constants. A value that matches none of them leaves the
        /// XAML defaults and makes save, load and picker clicks do nothing type-specific.
        /// </summary>
        public int Type
        {
            get => _type;

            set
            {
                _type = value;

                if (value == MessageType.Inquiry)
                {
                    txtTitle.Text = AppResources.inquiry;
                    btnSave.Text = AppResources.sendInquiry;
                    txtType.IsVisible = true;
                }
                else if (value == MessageType.Cancellation)
                {
                    txtTitle.Text = AppResources.reqCancel;
                    btnSave.Text = AppResources.submit;
                    txtType.Placeholder = AppResources.reasonTitle;
                    // Switches the picker to the mode that CancelRequest reads through
                    // SelectedItems; the inquiry path reads SelectedValue instead.
                    txtType.Type = 2;
                    txtType.IsVisible = true;
                }
                else if (value == MessageType.DataModification)
                {
                    txtTitle.Text = AppResources.modifyData;
                    // Only the data modification form shows this label; it neither shows nor loads
                    // the type picker.
                    lblText.IsVisible = true;
                    btnSave.Text = AppResources.submit;
                }
            }
        }

        /// <summary>
        /// Backing field; the getter returns it without touching any control.
        /// </summary>
        int _type;

        public SendMessagePage()
        {
            InitializeComponent();

            // Fetches the list again on every picker click, blocking scrolling and showing the
            // loader meanwhile. A null result keeps whatever list was already loaded, and any
            // exception is swallowed so the busy state below is still cleared.
            txtType.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    if (Type == MessageType.Inquiry)
                    {
                        var list = await Utils.GetNotesType();

                        if (list != null)
                            txtType.ItemsList = list;
                    }
                    else if (Type == MessageType.Cancellation)
                    {
                        var reasons = await Utils.GetCancellingReason();

                        if (reasons != null)
                            txtType.ItemsList = reasons;
                    }
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            btnCancel.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;

                    // PopAsync is started but not awaited, so scrolling is re-enabled straight
                    // away.
                    Navigation.PopAsync();
                }
                catch { }

                scroll.IsEnabled = true;
            };

            // Sets the busy state first. If either field fails validation, control falls through
            // to the reset at the end, so the user can correct the input and retry.
            btnSave.Clicked += (s, e) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;

                    if (txtType.IsValid() && txtMessage.IsValid())
                    {
                        if (Type == MessageType.Inquiry)
                        {
                            SendInquiry();
                        }
                        else if (Type == MessageType.Cancellation)
                        {
                            CancelRequest();
                        }
                        else if (Type == MessageType.DataModification)
                        {
                            AmendRequest();
                        }

                        // Skips the reset below on purpose: the send methods are async void and
                        // return at their first await. They clear the loader and re-enable
                        // scrolling themselves when they finish.
                        return;
                    }
                }
                catch { }

                loader.IsVisible = false;
                scroll.IsEnabled = true;
            };

            btnSupport.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;

                    Analytics.TrackEvent("Send Message - Support Button Clicked");

                    await Navigation.PushAsync(new SupportPage());
                }
                catch { }

                scroll.IsEnabled = true;
            };

        }
        /// <summary>
        /// Runs each time the page becomes visible, including on return from SupportPage. The
        /// picker list is therefore reloaded each time, and Transaction is fetched again only if it
        /// is still null. InitializeData is not awaited.
        /// </summary>
        protected override async void OnAppearing()
        {
            Analytics.TrackEvent("Add Note Appeared");

            base.OnAppearing();

            InitializeData();
        }

        async void InitializeData()
        {
            try
            {
                loader.IsVisible = true;

                // The fetch happens only when the caller supplied a code rather than a payment
                // object.
                if (Transaction == null)
                {
                    Transaction = await Utils.GetSingleTransaction(TransactionCode, "no");
                }

                // If the fetch returned null, this dereference throws, the catch skips the list
                // loading, and only the loader is hidden.
                txtName.Text = Transaction.BeneName;
                txtCode.Text = Transaction.transaction_code;

                if (Type == MessageType.Inquiry)
                {
                    var list = await Utils.GetNotesType();

                    if (list != null)
                        txtType.ItemsList = list;
                }
                else if (Type == MessageType.Cancellation)
                {
                    var reasons = await Utils.GetCancellingReason();

                    if (reasons != null)
                        txtType.ItemsList = reasons;
                }
                else if (Type == MessageType.DataModification)
                {
                    // Data modification has no picker to fill, so the message box gets focus
                    // instead.
                    txtMessage.IsTextFocused = true;
                }
            }
            catch { }

            loader.IsVisible = false;
        }

        /// <summary>
        /// Posts the payment id, the single selected note type and the text to payment/note/create.
        /// On success it appends a matching note to the shared Utils.NotesList, when that list
        /// exists, and pops the page.
        /// </summary>
        async void SendInquiry()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var client = new RestClient();

                    var request = new { reference = Transaction.id, type = txtType.SelectedValue, note = txtMessage.Text };

                    var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("payment/note/create", request));

                    // 1000 is the only response code that all three send methods treat as success.
                    if (response.code == 1000)
                    {
                        var note = new Notes()
                        {
                            note = request.note, enter_by = "Me",
                            created_at = DateTime.UtcNow, type = txtType.Text
                        };

                        if (Utils.NotesList != null)
                        {
                            Utils.NotesList.Add(note);
                        }

                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // Tracks whether any server error was attached to a field. For example,
                        // errors {"type": ["required"]} shows "required" under the picker and no
                        // alert. An error under a key not handled here falls through to the alert
                        // below.
                        bool show = false;

                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("type"))
                            {
                                txtType.ErrorText = response.errors["type"][0];
                                txtType.IsErrorVisible = true;
                                show = true;
                            }

                            if (response.errors.ContainsKey("note"))
                            {
                                txtMessage.ErrorText = response.errors["note"][0];
                                txtMessage.IsErrorVisible = true;
                                show = true;
                            }
                        }

                        if (!show)
                        {
                            // When no field matched, the first message of the first error key
                            // replaces the response message, so the alert shows the specific
                            // server error.
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }

                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // On Android the no-internet notice is a toast; other platforms get a modal
                    // alert.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Reached on a request or parse failure, or a null response. It shows a generic
                // message instead of the server's.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            // Clears the busy state that the save handler left on; this runs on success, failure
            // and exception alike.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Posts the payment id, every selected reason and the note to payment/cancel. On success
        /// it copies the returned status onto Transaction, confirms with an alert and pops the
        /// page.
        /// </summary>
        async void CancelRequest()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var client = new RestClient();

                    var request = new { id = Transaction.id, reasons = txtType.SelectedItems, note = txtMessage.Text };

                    var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("payment/cancel", request));

                    if (response.code == 1000)
                    {
                        // response.data is turned back into JSON text and parsed as
                        // CancellationDetails. Its code, description, colour details and name
                        // become the payment's new status.
                        var details = JsonConvert.DeserializeObject<CancellationDetails>(response.data.ToString());

                        Transaction.status_code = details.code;
                        Transaction.status_description = details.description;
                        Transaction.StatusColorDetails = details.color_details;
                        Transaction.StatusName = details.name;

                        await DisplayAlert(AppResources.success, response.message, AppResources.ok);

                        await Navigation.PopAsync();
                    }
                    else
                    {
                        bool show = false;

                        if (response.errors != null)
                        {
                            // The server reports reason errors under "reasons", which map to the
                            // picker, while "note" maps to the message box.
                            if (response.errors.ContainsKey("reasons"))
                            {
                                txtType.ErrorText = response.errors["reasons"][0];
                                txtType.IsErrorVisible = true;
                                show = true;
                            }

                            if (response.errors.ContainsKey("note"))
                            {
                                txtMessage.ErrorText = response.errors["note"][0];
                                txtMessage.IsErrorVisible = true;
                                show = true;
                            }
                        }

                        if (!show)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }

                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Posts the transaction code, the fixed type "MDR" and the trimmed message to the contact
        /// endpoint. It does not use the type picker. If the message text were null, Trim would
        /// throw and the generic error path would run.
        /// </summary>
        async void AmendRequest()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var client = new RestClient();

                    var request = new
                    {
                        transaction_code = Transaction.transaction_code,
                        type = "MDR",
                        message = txtMessage.Text.Trim()
                    };

                    var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("contact", request));

                    if (response.code == 1000)
                    {
                        await DisplayAlert(AppResources.success, response.message, AppResources.ok);

                        await Navigation.PopAsync();
                    }
                    else
                    {
                        bool show = false;

                        if (response.errors != null)
                        {
                            // Only a "message" key is mapped to a field here; any other key goes
                            // to the alert.
                            if (response.errors.ContainsKey("message"))
                            {
                                txtMessage.ErrorText = response.errors["message"][0];
                                txtMessage.IsErrorVisible = true;
                                show = true;
                            }
                        }

                        if (!show)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }

                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            // Same busy-state reset as the other send methods, run after every outcome.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
