/*
 * Shows the customer's saved cards fetched from the server, and either lets the user pick one and
 * enter its CVV to continue a transfer, or, when ShowOnly is set, lets them delete cards.
 * OnAppearing calls LoadCards when the list is empty, and LoadCards assigns ItemsList, which
 * builds one CardView per card and wires it to either the selection handler or the remove handler.
 * Selecting a card stores its id in cardReference and its CVV entry in txtCVV; the Next button
 * reads both before VerifyCard posts them and pushes NextPage with the returned redirect URL.
 * ShowOnly must be set before the page appears, because ItemsList and OnAppearing read it. Each
 * request first checks for internet access and reports failures with a toast on Android or an
 * alert elsewhere.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardsPage : ContentPage
    {
        /// <summary>
        /// Read only when cards are built and when the page appears, so changing it later does not
        /// rewire cards already in the list.
        /// </summary>
        public Boolean ShowOnly { get; set; } = false;
        /// <summary>
        /// CVV entry of the selected card; it stays null until Card_Selected runs, which is why the
        /// Next handler uses a null-conditional read.
        /// </summary>
        MaterialEntry txtCVV = null;
        /// <summary>
        /// Id of the selected card, where 0 means none is selected; it is reset to 0 whenever the
        /// list is emptied.
        /// </summary>
        int cardReference = 0;
        /// <summary>
        /// Forwards to the title control and decides whether the back button returns to the root or
        /// to the previous page.
        /// </summary>
        public bool IsFinal
        {
            get { return txtTitle.IsFinal; }
            set { txtTitle.IsFinal = value; }
        }
        public string RedirectUrl { get; set; }
        public string SendingMethod { get; set; }
        /// <summary>
        /// Must be set before AddNew_Tapped or VerifyCard runs, since both use it without a null
        /// check; VerifyCard also reads its TransferCode.
        /// </summary>
        public PayTransferPage NextPage { get; set; }
        /// <summary>
        /// Appends a CardView for each card to whatever the list already holds; only a null or
        /// empty value, or an exception while building, clears the list and the selection.
        /// </summary>
        public List<CardData> ItemsList
        {
            set
            {
                try
                {
                    if (value != null && value.Count > 0)
                    {
                        notFound.IsVisible = false;
                        list.IsVisible = true;
                        foreach (var item in value)
                        {
                            var card = new CardView { Item = item };

                            // In ShowOnly mode a card gets a remove icon bound to
                            // RemoveCardTapped; otherwise clicking it selects it.
                            if (ShowOnly)
                            {
                                card.IconConfig(RemoveCardTapped);
                            }
                            else
                            {
                                card.OnClicked = Card_Selected;
                            }

                            list.Children.Add(card);
                        }
                    }
                    else
                    {
                        notFound.IsVisible = true;
                        list.IsVisible = false;
                        cardReference = 0;
                        list.Children.Clear();
                    }
                }
                catch
                {
                    // Any failure while building leaves no cards and no selection rather than a
                    // partly filled list.
                    cardReference = 0;
                    list.Children.Clear();
                }
            }
        }

        public CardsPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only this constructor hooks the Next button, so a page built with the parameterless one
        /// has no selection-to-verify path.
        /// </summary>
        public CardsPage(string sendAmount, string recAmount, string recCurrency)
        {
            InitializeComponent();
            txtData.SendAmount = sendAmount;
            txtData.RecAmount = recAmount;
            txtData.RecCcy = recCurrency;

            btnNext.Clicked += async (s, e) =>
            {
                // A cardReference of 0 means no card is chosen; a chosen card with a blank CVV
                // does nothing and shows no message.
                if (cardReference == 0)
                {
                    await DisplayAlert(AppResources.error, AppResources.reqCard, AppResources.ok);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(txtCVV?.Text))
                    {
                        VerifyCard();
                    }
                }
            };
        }
        /// <summary>
        /// Cards load only while the list is empty, so returning to the page does not fetch them
        /// again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (ShowOnly)
                {
                    txtTitle.Text = AppResources.myCards;
                    txtData.IsVisible = btnNext.IsVisible = btnAddNew.IsVisible = false;
                }

                // IF LIST IS EMPTY THEN LOAD CARDS
                if (list.Children.Count == 0)
                {
                    LoadCards();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sender is taken to be a Button two levels inside a CardView; any other layout throws
        /// and the tap is ignored. Tapping the card that is already selected changes nothing;
        /// otherwise every other selected card is cleared and the new card's CVV entry becomes
        /// txtCVV.
        /// </summary>
        private void Card_Selected(object sender, EventArgs e)
        {
            try
            {
                if (!ShowOnly)
                {
                    CardView view = (CardView)((Button)sender).Parent.Parent;

                    if (cardReference != view.CardId)
                    {
                        cardReference = view.CardId;

                        var selectedCards = list.Children.Where(x => ((CardView)x).IsSelected);

                        foreach (CardView item in selectedCards)
                        {
                            if (view.CardId != item.CardId)
                            {
                                item.IsSelected = false;
                            }
                        }
                        view.IsSelected = true;
                        txtCVV = view.CVVEntry;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The page is disabled to block repeated taps. It passes RedirectUrl to NextPage, pushes
        /// that page and removes itself, so going back skips this page. It is re-enabled even if
        /// navigation throws.
        /// </summary>
        private async void AddNew_Tapped(object sender, EventArgs e)
        {
            try
            {
                this.IsEnabled = false;
                NextPage.RedirectURL = RedirectUrl;
                await this.Navigation.PushAsync(NextPage);
                this.Navigation.RemovePage(this);
            }
            catch
            {

            }
            this.IsEnabled = true;
        }

        /// <summary>
        /// Returning true suppresses the default back handling; the page then pops itself, either
        /// to the root when IsFinal is set or by one page. The pop tasks are not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (IsFinal)
                {
                    this.Navigation.PopToRootAsync();
                }
                else
                {
                    this.Navigation.PopAsync();
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Posts the transfer code, sending method, selected card id and CVV to the reuse endpoint.
        /// On success the data is parsed as a CardResponse and its redirect_url goes to NextPage
        /// before that page is pushed. The page is re-enabled and the loader hidden after every
        /// path, including failures.
        /// </summary>
        async void VerifyCard()
        {
            try
            {
                // IF CONNECTED TO A NETWORK THEN SEND REQUEST TO THE SERVER
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    this.IsEnabled = false;
                    loader.IsVisible = true;

                    var client = new Client.RestClient();

                    var body = new
                    {
                        transfer_code = NextPage.TransferCode,
                        sending_method_code = SendingMethod,
                        card_id = cardReference,
                        cvv = txtCVV.Text
                    };

                    var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("customer/cards/reuse", body));

                    // 1000 is the success code that all three requests on this page check.
                    if (response.code == 1000)
                    {
                        var model = JsonConvert.DeserializeObject<CardResponse>(response.data.ToString());

                        NextPage.RedirectURL = model.redirect_url;
                        await this.Navigation.PushAsync(NextPage);
                    }
                    else
                    {
                        await this.DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    // Without internet, Android shows a toast and other platforms show an alert
                    // with a title.
                    switch (Device.RuntimePlatform)
                    {
                        case "Android":
                            Toast.LongMessage(AppResources.msgNoInternet);
                            break;

                        default:

                            await this.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);

                            break;
                    }
                }
            }
            catch
            {
                // Covers request, parsing and navigation failures alike, with one generic message.
                switch (Device.RuntimePlatform)
                {
                    case "Android":

                        Toast.LongMessage(AppResources.msgSomethingWrong);

                        break;

                    default:

                        await this.DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);

                        break;
                }
            }
            this.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Fetches the card list and hands the parsed cards to ItemsList, which decides between the
        /// list and the not-found view. Unlike the other requests it shows the loader but does not
        /// disable the page.
        /// </summary>
        public async void LoadCards()
        {
            try
            {
                // IF CONNECTED TO A NETWORK THEN SEND REQUEST TO THE SERVER
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    var client = new Client.RestClient();
                    var response = JsonConvert.DeserializeObject<Response>(await client.GetAsync("customer/cards/list"));

                    if (response.code == 1000)
                    {
                        ItemsList = JsonConvert.DeserializeObject<List<CardData>>(response.data.ToString());
                    }
                    else
                    {
                        // When the server returns field errors, the first message of the first
                        // entry replaces the general message shown to the user.
                        if (response.errors != null && response.errors.Count() > 0)
                        {
                            response.message = response.errors.Values.First().First();
                        }

                        await this.DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    switch (Device.RuntimePlatform)
                    {
                        case "Android":

                            Toast.LongMessage(AppResources.msgNoInternet);

                            break;

                        default:

                            await this.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);

                            break;
                    }

                }
            }
            catch
            {
                switch (Device.RuntimePlatform)
                {
                    case "Android":

                        Toast.LongMessage(AppResources.msgSomethingWrong);

                        break;

                    default:

                        await this.DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);

                        break;
                }
            }

            // Runs after both success and failure so the loader never stays visible.
            loader.IsVisible = false;
        }

        /// <summary>
        /// Acts only in ShowOnly mode and only after the user confirms. The card id is read from
        /// the tapped element's BindingContext, which must hold an int or the cast throws and is
        /// ignored.
        /// </summary>
        private async void RemoveCardTapped(object sender, EventArgs e)
        {
            try
            {
                if (ShowOnly)
                {
                    var answer = await DisplayAlert(AppResources.delCard, AppResources.delCardMsg, AppResources.delCard, AppResources.cancel);

                    if (answer)
                    {
                        var card_id = (int)((Element)sender).BindingContext;
                        DeleteCard(card_id);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes a card by id through a GET request. On success only the matching view is removed
        /// locally, without reloading the list, and the not-found view is shown once no cards
        /// remain. The list is disabled while the request runs.
        /// </summary>
        private async void DeleteCard(int cardId)
        {
            try
            {
                // IF CONNECTED TO A NETWORK THEN SEND REQUEST TO THE SERVER
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    list.IsEnabled = false;
                    loader.IsVisible = true;
                    var client = new Client.RestClient();
                    var response = JsonConvert.DeserializeObject<Response>(await client.GetAsync(string.Format("customer/cards/delete/{0}", cardId)));

                    if (response.code == 1000)
                    {
                        // Finds the view whose CardId matches the deleted id.
                        var cardView = (CardView)list.Children.Where(x => ((CardView)x).CardId == cardId).FirstOrDefault();
                        list.Children.Remove(cardView);

                        if (list.Children.Count == 0)
                        {
                            notFound.IsVisible = true;
                            list.IsVisible = false;
                        }
                    }
                    else
                    {
                        if (response.errors != null && response.errors.Count() > 0)
                        {
                            response.message = response.errors.Values.First().First();
                        }
                        await this.DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    switch (Device.RuntimePlatform)
                    {
                        case "Android":
                            Toast.LongMessage(AppResources.msgNoInternet);
                            break;

                        default:

                            await this.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);

                            break;
                    }
                }
            }
            catch
            {
                switch (Device.RuntimePlatform)
                {
                    case "Android":
                        Toast.LongMessage(AppResources.msgSomethingWrong);
                        break;

                    default:

                        await this.DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);

                        break;
                }
            }

            // Restores the list and hides the loader whatever the outcome.
            list.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
