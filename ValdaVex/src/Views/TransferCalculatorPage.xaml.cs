/*
 * Constructor-side wiring for a transfer calculator page, where each picker or field event resets
 * the fields that depend on it and loads or reveals the next step. The chain runs from country to
 * payers, then to the payout method and payer, then to city, branch or product, and finally to a
 * rate. Typing in either amount sets calcMode and asks GetRate for a fresh quote. The handlers
 * share cached lists, looked up by id, and an optional preselection in rateData used to fill city,
 * station and saved utility automatically. scroll.IsEnabled serves as a busy lock: handlers
 * disable it first, and only paths that reach their final line or catch block turn it back on
 * here.
 */
using ValdaVex.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using ValdaVex.Helpers;
using ValdaVex.Models;
using PhoneNumbers;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Matches every character that is not an ASCII digit, so Replace(text, "") keeps digits
        /// only; for example "(202) 555-0100" becomes "2025550100".
        /// </summary>
        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9]");

        /// <summary>
        /// Which amount drives the quote: the send-amount handler sets 'S' and the receive-amount
        /// handler sets 'R' before calling GetRate. It also decides which amount field a chosen
        /// top-up product fills.
        /// </summary>
        char calcMode = 'S';

        /// <summary>
        /// Filled by the screen that opens the calculator (reuse, deep link) to preselect the
        /// transfer, and then built up here and handed on to the next pages.
        /// </summary>
        public SendDataPacket SendPacket { get; set; }
        /// <summary>
        /// Wallet number prefilled into the consumer number for the "au wallet" method.
        /// </summary>
        public string WalletNo { get; set; }

        /// <summary>
        /// Preselection taken once from Utils.CalcRate; its CityId, StationId and UtilityId are
        /// matched against the loaded lists to pick entries without user input.
        /// </summary>
        RateData rateData;
        RateResponse rate;
        Response response;
        WalletBalance BalanceData;
        CarrierData topupData;
        /// <summary>
        /// Payers for the selected country; handlers find the current payer by payer_id, or by
        /// display name with the " (rate)" suffix removed.
        /// </summary>
        List<Payer> payersList;
        List<City> citiesList;
        List<Station> stationsList;
        /// <summary>
        /// Saved billers or numbers matched by id against txtUtility.SelectedValue; the
        /// null-conditional lookups leave utility null when this is unset.
        /// </summary>
        List<BillData> utilityData;
        /// <summary>
        /// When true, changing the payer clears the source-of-income list and hands the payer id to
        /// the beneficiary picker.
        /// </summary>
        bool NewFlow;
        bool IsInitialized;
        bool TransactionCreated;

        /// <summary>
        /// Builds the page, takes over any pending preselection and attaches every event handler;
        /// nothing is loaded from the network here.
        /// </summary>
        public TransferCalculatorPage()
        {
            InitializeComponent();
            // Name fields get a keyboard that capitalises each word as it is typed.
            txtFirstName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            txtLastName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            // Registers the coupon, credit and apply controls with discountDailog so the dialog
            // can manage them as a group.
            discountDailog.AddControls(new List<View> { txtCoupen, txtCredit, btnApply });
            txtNick.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            // The pending rate is copied and then Utils.CalcRate is set to null, so the
            // preselection is used by this page only and not by a later one.
            if (Utils.CalcRate != null)
            {
                rateData = Utils.CalcRate;
                calcMode = rateData.CalcMode;
                Utils.CalcRate = null;
            }

            // Picking a saved utility fills nick and names from it, then fills either the payer
            // and consumer number (bill payment) or the phone field (other methods).
            txtUtility.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    stackNewOrAdd.IsVisible = false;
                    lblClrUtility.IsVisible = true;
                    var utility = utilityData?.Where(b => b.id == txtUtility.SelectedValue).FirstOrDefault();
                    txtNick.Text = utility.nick;
                    txtFirstName.Text = utility.first_name;
                    txtLastName.Text = utility.last_name;
                    if (new[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        Payer payer = payersList.Where(p => p.payer_id == utility.payer_id).FirstOrDefault();
                        if (payer != null)
                        {
                            // The payer picker shows "name (rate)"; the lookups at bene, bank and
                            // bill-payment steps reverse this by removing " (" + rate + ")", e.g.
                            // "Alpha (1.5)" becomes "Alpha".
                            txtPayer.Text = payer.payer_name + " (" + payer.rate.ToString() + ")";
                        }
                        txtConsumerNo.Text = utility.consumer_id;
                    }
                    else
                    {
                        // Stored numbers get a leading '+' so the dial code in txtNumber.Code can
                        // be cut off; with Code "+1", "12025550100" becomes "+12025550100" and
                        // then "2025550100". The cached utility itself is changed.
                        if (!utility.consumer_id.Contains("+"))
                            utility.consumer_id = "+" + utility.consumer_id;
                        txtNumber.Text = utility.consumer_id.Replace(txtNumber.Code, "");
                    }
                }
                catch { }
            };
            // Every text change in the send amount makes the send side drive the calculation and
            // requests a new rate.
            txtSendAmount.OnTextChanged += (s, e) =>
            {
                scroll.IsEnabled = false;
                calcMode = 'S';
                GetRate();
            };
            txtRecAmount.OnTextChanged += (s, e) =>
            {
                scroll.IsEnabled = false;
                calcMode = 'R';
                GetRate();
            };

            // Opening the country picker triggers InitializeData rather than using a preloaded
            // list here.
            txtCountry.OnClicked = (s, e) =>
            {
                InitializeData();
            };
            // A new country clears every downstream field, picker and label, then loads payers for
            // the country's numeric ISO code.
            txtCountry.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    // One chained assignment sets all of these visibility and Required flags to
                    // false, hiding the utility, number, name and validate controls at once.
                    txtUtility.IsVisible = lblClrUtility.IsVisible = stackNewOrAdd.IsVisible = btnValidate.IsVisible = txtConsumerNo.IsVisible = txtConsumerNo.Required = txtNumber.IsVisible = txtNumber.Required = txtNick.IsVisible = txtNick.Required = txtFirstName.IsVisible = txtFirstName.Required = txtLastName.IsVisible = txtLastName.Required = false;
                    txtPayoutMethod.ItemsList = null;
                    lblMethod.IsVisible = false;
                    lblMethod.Text = "";
                    txtPayer.IsBusy = true;
                    txtPayer.Text = "";
                    lblPayer.IsVisible = false;
                    lblPayer.Text = "";
                    txtCity.IsVisible = false;
                    txtCity.Text = "";
                    txtBranch.IsVisible = false;
                    txtBranch.Text = "";
                    rateStack.IsVisible = false;
                    // Maps the displayed country name to its iso_numeric_code; an unmatched name
                    // yields "" and GetPayers is still called with it.
                    var country = Utils.PayoutCountries.all.Where(n => n.name == txtCountry.Text).Select(n => n.iso_numeric_code).FirstOrDefault() ?? "";
                    GetPayers(country);
                }
                catch
                {
                    scroll.IsEnabled = true;
                }
            };
            // Method changes are handled by PaymentMethodChanged with the same sender and args.
            txtPayoutMethod.OnSelectionChanged = (s, e) => {
                PaymentMethodChanged(s, e);
            };
            // Picking a payer resets the city, branch and validation fields, sets the receive
            // currency, and then branches on the payout method to decide which inputs to show
            // next.
            txtPayer.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    if (NewFlow)
                    {
                        txtSOI.ItemsList = null;
                        txtBene.Param1 = txtPayer.SelectedValue;
                    }
                    btnValidate.IsVisible = txtConsumerNo.IsVisible = txtConsumerNo.Required = txtNick.IsVisible = txtNick.Required = txtFirstName.IsVisible = txtFirstName.Required = txtLastName.IsVisible = txtLastName.Required = false;
                    txtCity.IsVisible = false;
                    txtCity.Text = "";
                    txtBranch.IsVisible = false;
                    txtBranch.Text = "";
                    rateStack.IsVisible = false;
                    var payer = payersList.Where(p => p.payer_id == txtPayer.SelectedValue).FirstOrDefault();
                    // Receive currency comes from the payer; if no payer matches, both the amount
                    // field and label get null.
                    txtRecAmount.Currency = lblRecCcy.Text = payer?.payer_currency;
                    lblPayer.Text = payer?.guideline?.payout_location;
                    // Guideline text is coloured with the "sybefenBlue" entry from the application
                    // resources and shown only when non-blank.
                    lblPayer.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                    if (!string.IsNullOrWhiteSpace(lblPayer.Text))
                        lblPayer.IsVisible = true;
                    else lblPayer.IsVisible = false;
                    // Method names are compared after ToLower, so "Cash" and "cash" both take this
                    // branch.
                    if (new[] { "cash", "home delivery" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        txtCity.IsVisible = true;
                        await GetPayoutCities();
                        // If loading the cities already set a city, stop here; otherwise try the
                        // preselected CityId. Both returns skip the final re-enable of scroll.
                        if (!string.IsNullOrWhiteSpace(txtCity.Text)) return;
                        if (rateData != null)
                        {
                            City city = citiesList.Where(c => c.id == rateData.CityId).FirstOrDefault();
                            if (city != null)
                            {
                                txtCity.Text = city.name;
                                return;
                            }
                        }
                    }
                    else if (new[] { "bill payment", "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        // The preselected utility is applied once; rateData is then set to null,
                        // so later payer changes no longer use city, station or utility
                        // preselection.
                        if (rateData != null)
                        {
                            var utility = utilityData?.Where(b => b.id == rateData.UtilityId).FirstOrDefault();
                            if (utility != null) {
                              if (new[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower())) {
                                    txtUtility.SelectedValue = utility.id;
                              } else {
                                txtUtility.SelectedValue = utility.id;
                                }
                            }
                            rateData = null;
                        }
                        // A saved utility that belongs to a different payer is dropped, and the
                        // new/add options are shown instead; for bill payment the names taken from
                        // it are also cleared.
                        if (!string.IsNullOrWhiteSpace(txtUtility.Text))
                        {
                            var utility = utilityData?.Where(b => b.id == txtUtility.SelectedValue).FirstOrDefault();
                            if (utility != null && utility.payer_id != txtPayer.SelectedValue)
                            {
                                if (new[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower()))
                                    txtFirstName.Text = txtLastName.Text = "";

                                txtUtility.SelectedValue = "";
                                lblClrUtility.IsVisible = false;
                                stackNewOrAdd.IsVisible = true;
                            }
                        }
                        if (new[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower()))
                        {
                            // Finds the payer by display name; bill_caption, when present, becomes
                            // the consumer-number placeholder and is inserted into the billWhere
                            // text in place of "{0}".
                            var payerData = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate.ToString() + ")", "")).FirstOrDefault();
                            if (!string.IsNullOrWhiteSpace(payerData.bill_caption))
                                txtConsumerNo.Placeholder = payerData.bill_caption;
                            // The bill example frame appears only when the payer supplies a
                            // bill_sample_url.
                            frameBillExample.IsVisible = !string.IsNullOrWhiteSpace(payerData.bill_sample_url);
                            lblBillInfo.Text = AppResources.billWhere.Replace("{0}", txtConsumerNo.Placeholder);

                            // Bill payment asks for a consumer number and nick; mobile topup asks
                            // for a phone number and nick; both need the validate button.
                            btnValidate.IsVisible = txtConsumerNo.IsVisible = txtConsumerNo.Required = txtNick.IsVisible = txtNick.Required = true;
                        }
                        else
                        {
                            btnValidate.IsVisible = txtNumber.IsVisible = txtNumber.Required = txtNick.IsVisible = txtNick.Required = true;
                        }
                    }
                    else if (new[] { "au wallet" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        // Wallet payouts start from WalletNo, or empty when none was passed in,
                        // and also reveal titleGrid.
                        txtConsumerNo.Text = WalletNo ?? "";
                        btnValidate.IsVisible = txtConsumerNo.IsVisible = txtConsumerNo.Required = titleGrid.IsVisible = true;
                    }
                    else
                    {
                        // Any other method needs no extra lookup, so the rate is shown straight
                        // away.
                        ShowRate();
                        return;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
            };

            // Clicking the city picker reloads cities unless the method is mobile topup, then
            // applies the preselected CityId if one matches.
            txtCity.OnClicked = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    if (!new[] { "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        await GetPayoutCities();
                    }
                    if (rateData != null)
                    {
                        City city = citiesList.Where(c => c.id == rateData.CityId).FirstOrDefault();
                        if (city != null)
                        {
                            txtCity.Text = city.name;
                            return;
                        }
                    }
                }
                catch { }
                scroll.IsEnabled = true;
            };
            txtCity.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    // "Cash Anywhere" (exact, case-sensitive) needs no branch, so the rate is
                    // shown directly.
                    if (!txtCity.Text.Equals("Cash Anywhere"))
                    {
                        txtBranch.IsVisible = false;
                        txtBranch.Text = "";
                        rateStack.IsVisible = false;

                        // For mobile topup, the branch picker holds top-up products instead of
                        // stations, so a city choice loads products.
                        if (new[] { "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                        {
                            await GetTopupProducts();
                            return;
                        }
                        txtBranch.IsVisible = true;
                        // The branch picker is marked busy only while stations load; afterwards
                        // any loaded branch, or else the preselected StationId, is kept.
                        txtBranch.IsBusy = true;
                        await GetPayoutBranchies();
                        txtBranch.IsBusy = false;
                        if (!string.IsNullOrWhiteSpace(txtBranch.Text))
                            return;
                        if (rateData != null)
                        {
                            var station = stationsList.Where(c => c.station_id == rateData.StationId).FirstOrDefault();
                            if (station != null)
                            {
                                txtBranch.Text = station.station_name;
                                return;
                            }
                        }
                    }
                    else
                    {
                        ShowRate();
                        return;
                    }
                }
                catch
                { }
                scroll.IsEnabled = true;
            };

            // Reopening the branch picker reloads products (mobile topup) or stations, then
            // reapplies the preselected station if it matches.
            txtBranch.OnClicked = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    if (new[] { "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        await GetTopupProducts();
                        return;
                    }

                    await GetPayoutBranchies();
                    if (rateData != null)
                    {
                        var station = stationsList.Where(c => c.station_id == rateData.StationId).FirstOrDefault();
                        if (station != null)
                        {
                            txtBranch.Text = station.station_name;
                            return;
                        }
                    }
                }
                catch { }
                scroll.IsEnabled = true;
            };

            // A branch or product choice ends the cascade in ShowRate; scroll is re-enabled here
            // only on failure.
            txtBranch.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    if (new[] { "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        // Product values are ProductId followed by MinAmount, e.g. "P1" with 10
                        // gives "P110"; the matching MinAmount is written into whichever amount
                        // field calcMode says drives the quote.
                        if (calcMode == 'S')
                            txtSendAmount.Text = topupData.Products.Where(p => p.ProductId + p.MinAmount.ToString() == txtBranch.SelectedValue).Select(p => p.MinAmount).FirstOrDefault().ToString();
                        else
                            txtRecAmount.Text = topupData.Products.Where(p => p.ProductId + p.MinAmount.ToString() == txtBranch.SelectedValue).Select(p => p.MinAmount).FirstOrDefault().ToString();
                    }
                    ShowRate();
                }
                catch {
                    scroll.IsEnabled = true;
                }
            };
            // Editing the consumer number away from the saved utility's consumer_id unlinks that
            // utility and offers new/add again.
            txtConsumerNo.OnTextChanged = (s, e) =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(txtUtility.Text))
                    {
                        var utility = utilityData?.Where(b => b.id == txtUtility.SelectedValue).FirstOrDefault();
                        if (utility != null && utility.consumer_id != txtConsumerNo.Text)
                        {
                            if (new[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower()))
                                txtFirstName.Text = txtLastName.Text = "";
                            txtUtility.SelectedValue = "";
                            lblClrUtility.IsVisible = false;
                            stackNewOrAdd.IsVisible = true;
                        }
                    }
                    // A hidden validate button is shown again and the rate hidden, so after any
                    // edit the number must be validated again before a rate appears.
                    if (!btnValidate.IsVisible)
                    {
                        btnValidate.IsVisible = true;
                        rateStack.IsVisible = false;
                    }
                }
                catch { }
            };
            txtNumber.OnTextChanged = (s, e) =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(txtUtility.Text))
                    {
                        var utility = utilityData?.Where(b => b.id == txtUtility.SelectedValue).FirstOrDefault();
                        // The saved id is compared with the trimmed dial code plus the digits
                        // typed; with Code "+1" and text "202-555-0100" the value compared is
                        // "+12025550100".
                        if (utility != null && utility.consumer_id != (txtNumber.Code.Trim()) + rgx.Replace(txtNumber.Text, ""))
                        {
                            txtUtility.SelectedValue = "";
                            lblClrUtility.IsVisible = false;
                            stackNewOrAdd.IsVisible = true;
                        }
                    }
                    if (!btnValidate.IsVisible)
                    {
                        btnValidate.IsVisible = true;
                        txtCity.IsVisible = txtBranch.IsVisible = false;
                        rateStack.IsVisible = false;
                    }
                }
                catch { }
            };
            btnCancel.Clicked += (s, e) =>
            {
                message.IsVisible = false;
            };
            // Apply locks the discount dialog and marks both inputs busy before ApplyDiscount
            // runs.
            btnApply.Clicked += (s, e) =>
            {
                discountDailog.IsEnabled = false;
                txtCoupen.IsBusy =
                    txtCredit.IsBusy = true;
                ApplyDiscount();
            };
            // Validation requires every listed field to pass IsValid, then calls the lookup for
            // the method: bill payment, au wallet, or otherwise a top-up. The success path returns
            // without re-enabling scroll here.
            btnValidate.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    if (txtPayer.IsValid() && txtConsumerNo.IsValid() && txtNumber.IsValid() && txtNick.IsValid() && txtFirstName.IsValid() && txtLastName.IsValid())
                    {
                        if (txtPayoutMethod.Text.Equals("bill payment", StringComparison.OrdinalIgnoreCase))
                            GetBillDetails();
                        else if (txtPayoutMethod.Text.Equals("au wallet", StringComparison.OrdinalIgnoreCase))
                            GetWalletDetails();
                        else
                            GetTopupDetails();
                        return;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
            };

            txtReasons.OnClicked = (object sender, EventArgs e) =>
            {
                InitializeReasons();
            };
            // Source-of-income options are fetched for the current payer each time the picker is
            // opened, and only when a payer is valid.
            txtSOI.OnClicked = async (object sender, EventArgs e) =>
            {
                if (txtPayer.IsValid())
                    txtSOI.ItemsList = await Utils.GetSOIList(txtPayer.SelectedValue);
            };

            txtBene.OnSelectionChanged = async (string id, string text) =>
            {
                try
                {
                    // For bank payouts, the bank picker is given the payer and beneficiary ids and
                    // shown only once a beneficiary is chosen.
                    if (txtPayoutMethod.Text.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                    {
                        txtBank.Param1 = txtPayer.SelectedValue;
                        txtBank.Param2 = id;
                        txtBank.IsVisible = !string.IsNullOrWhiteSpace(id);
                    }
                    else if (!string.IsNullOrWhiteSpace(id))
                    {
                        if (txtPayoutMethod.Text.Equals("Wallet", StringComparison.OrdinalIgnoreCase))
                        {
                            // Wallet beneficiaries are verified on selection; a failed check
                            // clears the selection, and the loader is hidden in both cases.
                            bool isValid = await VerifyWalletAccount((BeneficiaryData)txtBene.GetData, id);
                            if (!isValid) txtBene.SelectItem("");
                            loader.IsVisible = false;
                        }
                    }
                }
                catch { loader.IsVisible = false; }
            };
            txtBank.OnSelectionChanged = async (string id, string text) =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        // A selected bank account is verified the same way; an invalid one is
                        // deselected.
                        bool isValid = await VerifyBankAccount((BankData)txtBank.GetData, id);
                        if (!isValid) txtBank.SelectItem("");
                        loader.IsVisible = false;
                    }
                }
                catch { loader.IsVisible = false; }
            };

            // Adding or editing a beneficiary copies payer, country and verification settings into
            // SendPacket, clears BankId, and opens ReceiverInformation with OnAddEditBankBene as
            // its callback.
            txtBene.OnAddEditClicked = async (string id) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate.ToString() + ")", "")).FirstOrDefault();
                    SendPacket.RecCurrency = payer.payer_currency;
                    SendPacket.RecCountry = txtCountry.Text;
                    SendPacket.RecCountryCode = txtCountry.SelectedValue;
                    SendPacket.RecMethod = payer.payer_method;
                    SendPacket.PayerId = payer.payer_id;
                    SendPacket.IsValidate = payer.account_verification.verification;
                    SendPacket.ValidationURL = payer.account_verification.verification_endpoint;
                    SendPacket.BeneId = id;
                    SendPacket.BankId = "";
                    await Task.Delay(100);

                    var oaPage = new ReceiverInformation { IsFinal = true, SendPacket = SendPacket, beneData = (BeneficiaryData)txtBene.GetData, OnSelectionChanged = OnAddEditBankBene };
                    await Navigation.PushAsync(oaPage);
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Same as the beneficiary case, but keeps the selected beneficiary id, passes the bank
            // id, and also hands over the current bank data.
            txtBank.OnAddEditClicked = async (string id) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate.ToString() + ")", "")).FirstOrDefault();
                    SendPacket.RecCurrency = payer.payer_currency;
                    SendPacket.RecCountry = txtCountry.Text;
                    SendPacket.RecCountryCode = txtCountry.SelectedValue;
                    SendPacket.RecMethod = payer.payer_method;
                    SendPacket.PayerId = payer.payer_id;
                    SendPacket.IsValidate = payer.account_verification.verification;
                    SendPacket.ValidationURL = payer.account_verification.verification_endpoint;
                    SendPacket.BeneId = txtBene.SelectedId;
                    SendPacket.BankId = id;
                    await Task.Delay(100);

                    var bankPage = new ReceiverInformation { IsFinal = true, SendPacket = SendPacket, beneData = (BeneficiaryData)txtBene.GetData, bankTempData = (BankData)txtBank.GetData, OnSelectionChanged = OnAddEditBankBene };
                    await Navigation.PushAsync(bankPage);
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // The currency switch on the send field switches with 'R', and the one on the receive
            // field with 'S'.
            txtSendAmount.OnSwitchCurrency = () =>
            {
                SwitchAmount('R');
            };
            txtRecAmount.OnSwitchCurrency = () =>
            {
                SwitchAmount('S');
            };
        }
    }
}
