/*
 * Drives the app end to end through an AppDriver over an in-memory RemitApi state. Each test
 * launches the app, sometimes seeding users, beneficiaries, cards or earlier payments in the
 * AppDriver constructor callback. It then walks the pages by tapping and setting controls found by
 * name, and asserts on both what the pages show and what RemitApi recorded. The static helpers
 * follow the flow and build on each other: OpenCalculator, then Calculate, then ChooseMaria and
 * PickPayin, with ToPaymentMethod chaining them. Each helper ends by awaiting the next page.
 * Control changes are made inside app.Run, and page state is polled with app.WaitFor, which takes
 * a description of what is awaited, because the pages update asynchronously after each action.
 */
using System;
using System.Linq;
using System.Reflection;
using JavaSdks;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // Check rates and send money, walked from the app's start through its own pages and RemitApi.
    public class SendMoneyJobTests
    {
        // A control a page builds in code (no x:Name) is read from the page's field of that name.
        static T Field<T>(object page, string name)
        {
            // Searches instance fields of either visibility on the page's runtime type. A private
            // field declared on a base class is not returned by GetField this way, so the field
            // must be declared on the page's own class.
            var field = page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // Asserting before GetValue turns a renamed or removed field into a failure that names
            // the field and the page, instead of a NullReferenceException on the next line.
            Assert.True(field != null, name + " is on " + page.GetType().Name);
            // A field of another type than T throws InvalidCastException here.
            return (T)field.GetValue(page);
        }

        // Typing into an AmountEntry: its inner Entry, then the pause its debounce waits for.
        static void TypeAmount(AppDriver app, AmountEntry amount, string text)
        {
            // Text is set on the inner Entry named txt, not on the AmountEntry, so the control
            // reacts as it would to typing. Callers then read the outer Text to see the formatted
            // value; for example, 200 typed becomes 200.00.
            app.Run(() => amount.FindByName<Entry>("txt").Text = text);
            // This is a fixed wait rather than a poll, so callers still poll afterwards for the
            // formatted amount or the new quote.
            app.Settle(2300);
        }

        /// <summary>
        /// Taps the tile whose Text equals method exactly, among the PayoutMethodItem children of
        /// the control's inner grid. First throws if no tile matches, so callers must make sure the
        /// tiles are listed before calling.
        /// </summary>
        static void PickPayoutMethod(AppDriver app, PayoutMethods methods, string method)
        {
            var tile = methods.FindByName<Layout<View>>("grid").Children.OfType<PayoutMethodItem>().First(i => i.Text == method);
            app.Tap(tile.FindByName<Button>("btn"));
        }

        // Answers the page's own alert control (AlertView) with its success (first) or error (second) button.
        static void Answer(AppDriver app, Page page, bool success)
        {
            var alert = page.FindByName<AlertView>("alert");
            // The alert is found once by name and then polled, since it may not yet be visible
            // when the tap that raises it returns.
            app.WaitFor(() => alert.IsVisible, "the page's alert is shown");
            // Every call in this file passes false, declining the wallet credit offer.
            app.Tap(alert.FindByName<Button>(success ? "btnSuccess" : "btnError"));
        }

        // An unpaid bank transfer of 200 EUR from the demo user to Maria Santos, as payment/create would have made it.
        static RemitApi.Payment SeedUnpaidTransfer(RemitApi.RemitState s, DateTime createdAt)
        {
            // Single throws unless exactly one user has the demo e-mail and that user has exactly
            // one beneficiary. A test that seeds a second beneficiary for the demo user would fail
            // here.
            var user = s.Users.Single(u => u.Email == "demo@valdavex.test");
            var bene = s.Beneficiaries.Single(b => b.UserId == user.Id);
            // Payer 101 is the payer whose rate and fee the Luzon Savings Bank tests compare
            // against.
            var payer = s.Data.Payers.Single(p => p.Id == "101");
            // Dest and Fee use the same rate and amount as the quote. For example, with a rate of
            // 60 and a fee of 3, Dest is 12000.00 and Total is 203. PayinMethodId 1 is the id the
            // bank transfer tests expect. CreatedAt comes from the caller: two minutes back for
            // the duplicate test, three hours back for the others.
            var payment = new RemitApi.Payment
            {
                Id = s.NextId(), Code = s.NewTransactionCode(), UserId = user.Id, PayerId = payer.Id, Method = "Bank", Country = "PH",
                BeneficiaryId = bene.Id, BeneFirstName = bene.FirstName, BeneLastName = bene.LastName, BenePhone = bene.Phone,
                BankId = bene.Banks[0].Id, BankName = bene.Banks[0].Name, BankAccount = bene.Banks[0].Account,
                Src = 200m, Rate = s.PayerRate(payer), Dest = Math.Round(200m * s.PayerRate(payer), 2), Fee = s.FeeFor(payer, 200m),
                Total = 200m + s.FeeFor(payer, 200m), PayinMethodId = "1", Reason = "Family support", CreatedAt = createdAt
            };
            // Callers keep the returned object and read its Status, PayinMethodId, PaidAt and
            // Timeline after the app has acted. They rely on the app's changes landing on this
            // same instance in the state's list.
            s.Payments.Add(payment);
            return payment;
        }

        // Logs in and opens the transfer from MainPage's history.
        static TransactionDetails OpenTransfer(AppDriver app, string code)
        {
            // The MainPage returned by LogIn holds the history view itself, so transView is found
            // on the same page after tapping btnHistory.
            var main = app.LogIn();
            app.Tap(main.FindByName<Button>("btnHistory"));
            var list = main.FindByName<TransactionView>("transView").FindByName<ListView>("list");
            // ItemsSource can be null until the history loads. The ?. together with == true treats
            // null as not listed yet.
            app.WaitFor(() => list.ItemsSource?.Cast<ValdaVex.Models.Payment>().Any(p => p.transaction_code == code) == true, "the transfer is listed");
            // The transfer is opened by setting SelectedItem rather than tapping a cell. The
            // lookup is repeated inside Run so it reads the list as it is at that moment.
            app.Run(() => list.SelectedItem = list.ItemsSource.Cast<ValdaVex.Models.Payment>().First(p => p.transaction_code == code));
            var details = app.WaitFor<TransactionDetails>();
            // The page can appear before its Transaction is filled, so it is returned only once
            // that value is non-null.
            app.WaitFor(() => details.Transaction != null, "the transfer's details are loaded");
            return details;
        }

        // Logs in (the demo user unless another e-mail is given; same password), MainPage Send →
        // TransferCalculatorPage with the country and payout method picked.
        static TransferCalculatorPage OpenCalculator(AppDriver app, string country, string method, string email = AppDriver.DemoEmail)
        {
            app.Tap(app.LogIn(email).FindByName<Button>("btnSendMoney"));
            var calc = app.WaitFor<TransferCalculatorPage>();
            var countries = calc.FindByName<MaterialDropdown>("txtCountry");
            // Setting a dropdown's Text to a display name only works once its ItemsList is loaded,
            // so each list is awaited before its Text is set.
            app.WaitFor(() => countries.ItemsList != null, "the payout countries are listed");
            app.Run(() => countries.Text = country);
            var methods = calc.FindByName<PayoutMethods>("txtPayoutMethod");
            // PickPayoutMethod calls First on the tiles, so the methods for the chosen country
            // must be listed before it runs.
            app.WaitFor(() => methods.HasItems, "the payout methods are listed");
            PickPayoutMethod(app, methods, method);
            return calc;
        }

        // MainPage Send → TransferCalculatorPage with the country, payout method and payer picked and an amount typed.
        static TransferCalculatorPage Calculate(AppDriver app, string country, string method, string payerName, string amount, string city = null, string branch = null, string email = AppDriver.DemoEmail)
        {
            var calc = OpenCalculator(app, country, method, email);
            var payer = calc.FindByName<MaterialDropdown>("txtPayer");
            // Payers are matched by name prefix, and the full listed name is then written back as
            // Text. For example, Luzon Savings Bank selects the first entry starting with those
            // words.
            app.WaitFor(() => payer.ItemsList?.Any(i => i.name.StartsWith(payerName)) == true, "the payers are listed");
            app.Run(() => payer.Text = payer.ItemsList.First(i => i.name.StartsWith(payerName)).name);
            // City and branch are only passed by the cash pickup test. The branch list is awaited
            // only after the city is set, so these steps run in this order.
            if (city != null)
            {
                var cities = calc.FindByName<MaterialDropdown>("txtCity");
                app.WaitFor(() => cities.ItemsList?.Any(c => c.name == city) == true, "the payer's cities are listed");
                app.Run(() => cities.Text = city);
                var branches = calc.FindByName<MaterialDropdown>("txtBranch");
                app.WaitFor(() => branches.ItemsList?.Any(b => b.name == branch) == true, "the city's pickup points are listed");
                app.Run(() => branches.Text = branch);
            }
            var rate = calc.FindByName<Label>("lblRate");
            var scroll = calc.FindByName<ScrollView>("scroll");
            // A non-empty rate label and an enabled scroll view are what this waits on as the sign
            // that the payer's quote is in.
            app.WaitFor(() => !string.IsNullOrEmpty(rate.Text) && scroll.IsEnabled, "the payer's quote is shown");
            app.Settle(500);
            var send = calc.FindByName<AmountEntry>("txtSendAmount");
            TypeAmount(app, send, amount);
            // The typed amount is expected back with .00 appended, so only whole amounts such as
            // 200 or 150 match this check.
            app.WaitFor(() => send.Text == amount + ".00" && scroll.IsEnabled, "the quote of the amount is shown");
            return calc;
        }

        // Calculator → ReceiverInformation (the demo user's saved beneficiary and bank account) → PaymentMethodPage
        // with a reason and the payin method picked; returns the page before Send is tapped.
        static PaymentMethodPage ToPaymentMethod(AppDriver app, string payinMethod, TransferCalculatorPage calc = null)
        {
            // With no calculator given, the default is the 200 EUR bank transfer to Luzon Savings
            // Bank in the Philippines, the same transfer that SeedUnpaidTransfer builds.
            calc ??= Calculate(app, "Philippines", "Bank", "Luzon Savings Bank", "200");
            // Next on the calculator raises the page's alert before ReceiverInformation is
            // awaited.
            app.Tap(calc.FindByName<Button>("btnNext"));
            Answer(app, calc, success: false); // the wallet credit offer: skip
            ChooseMaria(app);
            return PickPayin(app, payinMethod);
        }

        // ReceiverInformation: the saved beneficiary Maria Santos (and her bank account) is chosen and Next tapped.
        static void ChooseMaria(AppDriver app)
        {
            var receiver = app.WaitFor<ReceiverInformation>();
            var bene = receiver.FindByName<BorderedDropdown>("txtBene");
            app.WaitFor(() => bene.ItemsList?.Count > 0, "the beneficiaries are listed");
            // The beneficiary is chosen by setting SelectedValue to the id of the first entry
            // whose name contains Maria, not by setting Text.
            app.Run(() => bene.SelectedValue = bene.ItemsList.First(b => b.name.Contains("Maria")).id);
            var account = receiver.FindByName<MaterialEntry>("txtAcc");
            var first = receiver.FindByName<MaterialEntry>("txtFirstName");
            // The condition skips the account check when bankStack is hidden, which lets this
            // helper serve the cash pickup test as well as bank payouts.
            app.WaitFor(() => first.Text == "Maria" && (!receiver.FindByName<View>("bankStack").IsVisible || account.Text == "001234567890"), "the beneficiary (and bank account) is filled");
            app.Tap(receiver.FindByName<Button>("btnNext"));
        }

        // PaymentMethodPage: a reason and the payin method are picked; returns the page before Send is tapped.
        // Next on the calculator, the wallet credit offer skipped, then paid by card.
        static void PayByCardWithoutCredit(AppDriver app, TransferCalculatorPage calc)
        {
            // Unlike ToPaymentMethod, this neither passes through ReceiverInformation nor picks a
            // reason. After the offer it awaits PaymentMethodPage directly, which is the path the
            // top-up and bill tests follow.
            app.Tap(calc.FindByName<Button>("btnNext"));
            Answer(app, calc, success: false); // the wallet credit offer: skip
            var pay = app.WaitFor<PaymentMethodPage>();
            var stack = pay.FindByName<PayinMethodView>("txtPayinMethod").FindByName<StackLayout>("stack");
            app.WaitFor(() => stack.Children.Count > 0, "the payin methods are listed");
            app.Tap(stack.Children.OfType<PayinMethodItem>().First(m => m.Text == "Debit / Credit Card").FindByName<Button>("btn"));
            // This sends the payment without awaiting any page. Callers instead poll RemitApi
            // until the payment exists.
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));
        }

        /// <summary>
        /// Awaits PaymentMethodPage and waits until both its payin methods and its reasons are
        /// loaded. It sets the reason by display text and taps the payin method whose Text matches
        /// exactly. It returns without tapping btnPaymentMethod, so each caller decides when to
        /// send.
        /// </summary>
        static PaymentMethodPage PickPayin(AppDriver app, string payinMethod)
        {
            var pay = app.WaitFor<PaymentMethodPage>();
            var methods = pay.FindByName<PayinMethodView>("txtPayinMethod");
            var reasons = pay.FindByName<MaterialDropdown>("txtReasons");
            var stack = methods.FindByName<StackLayout>("stack");
            app.WaitFor(() => stack.Children.Count > 0 && reasons.ItemsList?.Count > 0, "the payin methods and reasons are listed");
            // This is the same reason that SeedUnpaidTransfer records on its payment.
            app.Run(() => reasons.Text = "Family support");
            app.Tap(stack.Children.OfType<PayinMethodItem>().First(m => m.Text == payinMethod).FindByName<Button>("btn"));
            return pay;
        }

        /// <summary>
        /// Covers cash pickup at Bayan Tondo in Manila, paid by bank transfer. The payment must
        /// carry payer 102 and that point's station, and the fraud check must see its code.
        /// </summary>
        [Fact]
        public void SendMoneyForCashPickupByBankTransferShowsOurBankDetailsAndTheCodeAndRunsTheFraudCheck()
        {
            using var app = new AppDriver().Launch();
            var calc = Calculate(app, "Philippines", "Cash", "Bayan Cash Pickup", "150", city: "Manila", branch: "Bayan Tondo");
            var pay = ToPaymentMethod(app, "Bank Transfer", calc);
            // FraudEngineStandIn.Checks is static and shared by every test, so the count is taken
            // just before sending and compared afterwards, instead of expecting an exact count.
            var checks = FraudEngineStandIn.Checks.Count;
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            var details = app.WaitFor<BankTransferDetailsPage>();
            var payment = app.State.Payments.Single();
            // Single expects this to be the only payment in the state. The tuple checks payer,
            // station, amount, payin id and status in a single assertion.
            Assert.Equal(("102", "S1022", 150m, "1", "T001"), (payment.PayerId, payment.StationId, payment.Src, payment.PayinMethodId, payment.Status));
            Assert.Equal(payment.Code, details.FindByName<Label>("lblTransCode").Text);
            app.WaitFor(() => details.FindByName<StackLayout>("banksStack").Children.OfType<BankDetails>().Any(), "our bank account is shown");
            app.WaitFor(() => FraudEngineStandIn.Checks.Count > checks, "the fraud check ran");
            // The code is searched for among all the check's custom variable values, not under a
            // particular key.
            Assert.Contains(payment.Code, FraudEngineStandIn.Checks.Last().CustomVariables.Values);

            app.TapGesture(details.FindByName<Label>("lblTransCode"));
            // Clipboard.GetTextAsync is blocked on with Result inside the poll, so each poll reads
            // the clipboard afresh.
            app.WaitFor(() => Xamarin.Essentials.Clipboard.GetTextAsync().Result == payment.Code, "the code is copied");
        }

        /// <summary>
        /// Ada has no birth date or nationality, so after ChooseMaria she meets
        /// SenderInformationPage. Her edits must reach RemitApi before she chooses how to pay.
        /// </summary>
        [Fact]
        public void ASenderWithAnIncompleteProfileFillsItInBeforeChoosingHowToPay()
        {
            const string email = "ada@valdavex.test";
            using var app = new AppDriver(s =>
            {
                var ada = s.AddUser(email, AppDriver.DemoPassword, "+31612345678", "NL", "PH", "Ada", "Visser"); // no birth date or nationality
                (ada.AddressCountry, ada.City, ada.Street, ada.House, ada.PostalCode) = ("NL", "Utrecht", "Oudegracht", "2", "3511AA");
                // Ada gets a verified phone, a document and Maria Santos with the same bank
                // account that ChooseMaria waits for.
                s.VerifyPhone(ada);
                s.AddDocument(ada);
                s.AddBeneficiaryBank(s.AddBeneficiary(ada, "Maria", "Santos", "+639171234567", "PH"), "101", "Luzon Savings Bank", "001234567890");
            }).Launch();
            // Unlike ToPaymentMethod, no wallet credit alert is answered here before ChooseMaria.
            app.Tap(Calculate(app, "Philippines", "Bank", "Luzon Savings Bank", "200", email: email).FindByName<Button>("btnNext"));
            ChooseMaria(app);

            var sender = app.WaitFor<SenderInformationPage>();
            var street = sender.FindByName<MaterialEntry>("txtAddress");
            app.WaitFor(() => sender.FindByName<MaterialEntry>("txtFirstName").Text == "Ada" && street.Text == "Oudegracht", "the saved profile and address are loaded");
            // The lookup replaces the saved address. The FetchifyEntry's single button opens the
            // search, and LookUpAddress fills it from a postcode and a line, which the later
            // assertion expects to give Amsterdam, Prinsengracht and house 12.
            app.TapGesture(sender.FindByName<Label>("lblFindAddress")); // another address, from the lookup
            app.Tap(sender.FindByName<FetchifyEntry>("txtGoogleAddress").Children.OfType<Button>().Single());
            app.LookUpAddress("1015 DV", "12 Prinsengracht");
            // The predicate waits for this same sender page instance to be on top again, not for a
            // new one.
            app.WaitFor<SenderInformationPage>(p => p == sender);
            Assert.Equal("Prinsengracht", street.Text);
            app.Run(() =>
            {
                // The date goes on the inner Xamarin.Forms DatePicker of the app's own DatePicker
                // control. Both types are in scope, hence the full names.
                sender.FindByName<ValdaVex.Controls.DatePicker>("txtDOB").FindByName<Xamarin.Forms.DatePicker>("datePicker").Date = new DateTime(1985, 3, 21);
                // Dropdowns take display names, while the saved nationality is expected below as
                // NL.
                sender.FindByName<MaterialDropdown>("txtNationality").Text = "Netherlands";
                sender.FindByName<MaterialDropdown>("txtPOB").Text = "Netherlands";
                sender.FindByName<MaterialEntry>("txtOccupation").FindByName<Entry>("txt").Text = "Engineer";
            });
            app.Tap(sender.FindByName<GenderButton>("txtGender").FindByName<Button>("btnRadioFemale"));
            app.Tap(sender.FindByName<Button>("btnNext"));

            // The RemitApi assertions below run only after PaymentMethodPage has loaded its lists,
            // which is after the sender page's Next.
            var pay = PickPayin(app, "Bank Transfer");
            var user = app.State.UserByEmail(email);
            Assert.True(app.State.ProfileComplete(user) && app.State.AddressComplete(user), "RemitApi holds the completed profile");
            Assert.Equal(("1985-03-21", "NL", "Amsterdam", "Prinsengracht", "12", "Engineer"), (user.DateOfBirth, user.Nationality, user.City, user.Street, user.House, user.Occupation));
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));
            app.WaitFor<BankTransferDetailsPage>();
            Assert.Equal(user.Id, app.State.Payments.Single().UserId);
        }

        [Fact]
        public void SendMoneyPaidThroughTheGatewayEndsOnTheStatusPageWithThePaymentTaken()
        {
            // Gateway approvals are turned on in the seeded state, and the Instant Bank Payment
            // path is expected to end paid.
            using var app = new AppDriver(s => s.ApproveGatewayPayments = true).Launch();
            var pay = ToPaymentMethod(app, "Instant Bank Payment");
            var checks = FraudEngineStandIn.Checks.Count;
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            var status = app.WaitFor<TransactionStatusPage>();
            // Screen.Shown is checked for a PayTransferPage, a step that comes before the status
            // page now shown.
            Assert.Contains(Screen.Shown, p => p is PayTransferPage);
            var payment = app.State.Payments.Single();
            // Instant Bank Payment is stored as payin id 3, and the status is T002 with PaidAt
            // set, against the T001 asserted for the bank transfer above.
            Assert.Equal(("3", "T002"), (payment.PayinMethodId, payment.Status));
            Assert.NotNull(payment.PaidAt);
            Assert.True(status.FindByName<View>("stackCode").IsVisible, "the success state with the code is shown");
            Assert.Equal(payment.Code, status.TransactionCode);
            // Unlike the cash pickup test, the fraud check is asserted directly rather than
            // awaited once the status page is up.
            Assert.True(FraudEngineStandIn.Checks.Count > checks, "the fraud check ran");
        }

        [Fact]
        public void SendMoneyPaidWithASavedCardAndItsCvvGoesThroughTheGateway()
        {
            // The card is captured from the seeding callback into a local, so the test can find
            // its CardView and gateway session by Id.
            RemitApi.Card card = null;
            using var app = new AppDriver(s =>
            {
                card = new RemitApi.Card { Id = s.NextId(), UserId = s.Users.Single(u => u.Email == "demo@valdavex.test").Id, Brand = "Visa", Last4 = "1111", Expiry = "12/30" };
                s.Cards.Add(card);
                s.ApproveGatewayPayments = true;
            }).Launch();
            var pay = ToPaymentMethod(app, "Debit / Credit Card");
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            var cards = app.WaitFor<CardsPage>();
            var list = cards.FindByName<StackLayout>("list");
            // Cards are matched by CardId rather than by position in the list.
            app.WaitFor(() => list.Children.OfType<CardView>().Any(c => c.CardId == card.Id), "the saved card is listed");
            var view = list.Children.OfType<CardView>().Single(c => c.CardId == card.Id);
            app.Tap(view.FindByName<Button>("btn"));
            // After the card's button is tapped, the CVV is typed through the card view's inner
            // txt Entry.
            app.Run(() => view.CVVEntry.FindByName<Entry>("txt").Text = "123");
            app.Tap(cards.FindByName<Button>("btnNext"));

            app.WaitFor<TransactionStatusPage>();
            var payment = app.State.Payments.Single();
            Assert.Equal(("T002", "2"), (payment.Status, payment.PayinMethodId));
            // A gateway session must link this payment's code to the chosen card.
            Assert.Contains(app.State.GatewaySessions, g => g.PaymentCode == payment.Code && g.CardId == card.Id);
        }

        [Fact]
        public void ARateChangedBeforeSendingIsShownAndTheTransferIsCreatedAtTheNewRateWhenTheUserContinues()
        {
            using var app = new AppDriver().Launch();
            var pay = ToPaymentMethod(app, "Bank Transfer");
            // The state is changed under its Sync lock because the app is running and RemitApi may
            // be reading Rates at the same moment. PHP is the payout currency changed for the
            // Philippines payer.
            lock (app.State.Sync)
                app.State.Rates["PHP"] = 64.00m;
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            app.WaitFor<BankTransferDetailsPage>();
            // The alert is matched by its opening sentence only.
            Assert.Contains(Screen.Alerts, a => a.Message.StartsWith("The exchange rate has changed."));
            var payer = app.State.Data.Payers.Single(p => p.Id == "101");
            // PayerRate is computed again after the change, so the created payment must carry the
            // new rate rather than the one quoted earlier.
            Assert.Equal(app.State.PayerRate(payer), app.State.Payments.Single().Rate);
        }

        [Fact]
        public void ADuplicateTransferOffersToPayTheEarlierOneInsteadOfCreatingAnother()
        {
            RemitApi.Payment earlier = null;
            // The earlier transfer is made two minutes before launch. The other seeded tests use
            // three hours.
            using var app = new AppDriver(s => earlier = SeedUnpaidTransfer(s, DateTime.Now.AddMinutes(-2))).Launch();
            var pay = ToPaymentMethod(app, "Instant Bank Payment");
            app.Tap(pay.FindByName<Button>("btnPaymentMethod")); // the alert's "pay transfer" is taken

            app.WaitFor<TransactionStatusPage>();
            Assert.Contains(Screen.Alerts, a => a.Message.Contains(earlier.Code));
            // Still only one payment exists, and the earlier one now has payin id 3, meaning it
            // was taken up rather than a new transfer being created.
            Assert.Equal((earlier, "3"), (app.State.Payments.Single(), earlier.PayinMethodId));
        }

        [Fact]
        public void PayAgainAnUnpaidTransferWhichTheGatewayDeclinesShowsTheFailedPageAndLeavesItUnpaid()
        {
            RemitApi.Payment unpaid = null;
            using var app = new AppDriver(s => unpaid = SeedUnpaidTransfer(s, DateTime.Now.AddHours(-3))).Launch();
            var details = OpenTransfer(app, unpaid.Code);
            var payAgain = details.FindByName<Button>("btnFundsTransfer");
            // Only visibility is awaited, since the details page can show btnFundsTransfer after
            // it has loaded.
            app.WaitFor(() => payAgain.IsVisible, "pay transfer is offered");
            app.Tap(payAgain);

            // Pay again lands straight on PaymentMethodPage, and no reason is picked on this path.
            var pay = app.WaitFor<PaymentMethodPage>();
            var stack = pay.FindByName<PayinMethodView>("txtPayinMethod").FindByName<StackLayout>("stack");
            app.WaitFor(() => stack.Children.Count > 0, "the payin methods are listed");
            app.Tap(stack.Children.OfType<PayinMethodItem>().First(m => m.Text == "Instant Bank Payment").FindByName<Button>("btn"));
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            var status = app.WaitFor<TransactionStatusPage>();
            // The expected heading goes through TranslateExtension with the key transFailed, so
            // the check holds in whatever language the app uses.
            Assert.Equal((string)new TranslateExtension { Text = "transFailed" }.ProvideValue(null), status.FindByName<Label>("txtHeading").Text);
            // The declined attempt still records payin id 3 on the transfer, while the status
            // stays T001 and PaidAt stays null.
            Assert.Equal(("T001", "3", (DateTime?)null), (unpaid.Status, unpaid.PayinMethodId, unpaid.PaidAt));
            Assert.Contains("Payment failed", unpaid.Timeline.Select(t => t.Name));
            // ApproveGatewayPayments is left unset here, and no gateway session may be recorded.
            Assert.Empty(app.State.GatewaySessions);
            Assert.Single(app.State.Payments);
        }

        [Fact]
        public void RepeatATransferFromItsDetailsCreatesTheSameTransferAgain()
        {
            RemitApi.Payment earlier = null;
            using var app = new AppDriver(s => earlier = SeedUnpaidTransfer(s, DateTime.Now.AddHours(-3))).Launch();
            var details = OpenTransfer(app, earlier.Code);
            app.Tap(details.FindByName<Button>("btnReuse"));

            var reuse = app.WaitFor<ReuseTrxPage>();
            var rate = reuse.FindByName<Label>("lblRate");
            // ReuseTrxPage fetches a new quote, so the rate text is awaited before Next is tapped.
            app.WaitFor(() => !string.IsNullOrEmpty(rate.Text), "the new quote is shown");
            Assert.Equal("Maria Santos", reuse.FindByName<Label>("lblBeneName").Text.Trim());
            app.Tap(reuse.FindByName<Button>("btnNext"));
            Answer(app, reuse, success: false); // the wallet credit offer: skip

            var bankDetails = app.WaitFor<BankTransferDetailsPage>();
            // The repeated transfer is picked out as the payment other than the seeded one.
            var again = app.State.Payments.Single(p => p != earlier);
            // It must repeat the seed's beneficiary, bank, amount of 200 and payin id 1.
            Assert.Equal((earlier.BeneficiaryId, earlier.BankId, 200m, "1"), (again.BeneficiaryId, again.BankId, again.Src, again.PayinMethodId));
            Assert.Equal(again.Code, bankDetails.FindByName<Label>("lblTransCode").Text);
        }

        [Fact]
        public void RepeatATransferWhoseBeneficiaryIsNoLongerActiveOpensTheCalculatorWithItsAmount()
        {
            RemitApi.Payment earlier = null;
            using var app = new AppDriver(s =>
            {
                earlier = SeedUnpaidTransfer(s, DateTime.Now.AddHours(-3));
                // The seeded beneficiary is marked Inactive, which is the case where Repeat is
                // expected to open the calculator instead of ReuseTrxPage.
                s.Beneficiaries.Single(b => b.Id == earlier.BeneficiaryId).Status = "Inactive";
            }).Launch();
            app.Tap(OpenTransfer(app, earlier.Code).FindByName<Button>("btnReuse"));

            var calc = app.WaitFor<TransferCalculatorPage>();
            // Only the amount is carried over, shown as 200.00.
            app.WaitFor(() => calc.FindByName<AmountEntry>("txtSendAmount").Text == "200.00", "the earlier amount is filled in");
            // No payment is created on this path.
            Assert.Single(app.State.Payments);
        }

        [Fact]
        public void ACouponAndTheWalletCreditLowerTheTotalDueTheServerComputes()
        {
            using var app = new AppDriver().Launch();
            var calc = Calculate(app, "Philippines", "Bank", "Luzon Savings Bank", "200");
            // The fee is recomputed from the state for payer 101 and 200. For example, with a fee
            // of 3 the totals checked are 203, then 193 with SAVE10, then 198 with 5 of credit.
            var fee = app.State.FeeFor(app.State.Data.Payers.Single(p => p.Id == "101"), 200m);
            var total = calc.FindByName<Label>("lblTotalDue");
            var oldTotal = calc.FindByName<Label>("lblOldTotalDue");
            var apply = calc.FindByName<Button>("btnApply");
            // Totals are parsed with the invariant culture, so the label must use a dot as the
            // decimal separator.
            Assert.Equal(200m + fee, decimal.Parse(total.Text, System.Globalization.CultureInfo.InvariantCulture));

            app.Tap(calc.FindByName<Button>("lblCoupon"));
            var coupon = calc.FindByName<MaterialEntry>("txtCoupen");
            app.WaitFor(() => coupon.IsVisible, "the coupon entry is shown");
            app.Run(() => coupon.FindByName<Entry>("txt").Text = "SAVE10");
            // The Apply button's own text is the toggle signal. It changes when a discount is
            // applied and returns when it is removed, while lblOldTotalDue is filled only while a
            // discount is applied.
            var applyText = apply.Text;
            app.Tap(apply);
            app.WaitFor(() => apply.Text != applyText && !string.IsNullOrWhiteSpace(oldTotal.Text), "the coupon is applied");
            Assert.Equal(200m + fee - 10m, decimal.Parse(total.Text, System.Globalization.CultureInfo.InvariantCulture));

            app.Tap(apply); // remove the coupon
            app.WaitFor(() => apply.Text == applyText && string.IsNullOrWhiteSpace(oldTotal.Text) && !string.IsNullOrWhiteSpace(total.Text), "the coupon is removed");
            // The coupon is removed first, so the next total reflects the credit alone.
            app.Tap(calc.FindByName<Button>("lblCredit"));
            var credit = calc.FindByName<WalletAmountEntry>("txtCredit");
            app.WaitFor(() => credit.IsVisible, "the wallet credit entry is shown");
            app.Run(() => credit.FindByName<Entry>("txt").Text = "5");
            app.Tap(apply);
            app.WaitFor(() => apply.Text != applyText && !string.IsNullOrWhiteSpace(oldTotal.Text), "the credit is applied");
            Assert.Equal(200m + fee - 5m, decimal.Parse(total.Text, System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void AMobileTopupIsValidatedQuotedAndSentToTheNumber()
        {
            using var app = new AppDriver().Launch();
            var calc = OpenCalculator(app, "Philippines", "Mobile Topup");
            var payer = calc.FindByName<MaterialDropdown>("txtPayer");
            // Exactly one payer and a visible Validate button are what mark the top-up form.
            app.WaitFor(() => payer.ItemsList?.Count == 1 && calc.FindByName<Button>("btnValidate").IsVisible, "the top-up number is asked");
            app.Run(() =>
            {
                calc.FindByName<MaterialEntry>("txtNick").FindByName<Entry>("txt").Text = "Mum";
                var number = calc.FindByName<MaterialNumber>("txtNumber");
                // The code and the number are set separately, and the stored ConsumerId is
                // expected as their concatenation, +639171234567.
                number.Code = "+63";
                number.FindByName<Entry>("txt").Text = "9171234567";
            });
            app.Tap(calc.FindByName<Button>("btnValidate"));

            // For a top-up, the found carrier is read from the txtCity dropdown.
            var carrier = calc.FindByName<MaterialDropdown>("txtCity");
            app.WaitFor(() => carrier.Text == "Isla Mobile", "the number's carrier is found");
            app.Settle(1000);
            var send = calc.FindByName<AmountEntry>("txtSendAmount");
            TypeAmount(app, send, "10");
            var rate = calc.FindByName<Label>("lblRate");
            app.WaitFor(() => send.Text == "10.00" && !string.IsNullOrEmpty(rate.Text), "the top-up of 10 EUR is quoted");
            PayByCardWithoutCredit(app, calc);

            app.WaitFor(() => app.State.Payments.Count == 1, "the top-up is created");
            var payment = app.State.Payments.Single();
            // The top-up must use payer 104 and keep the full number as ConsumerId.
            Assert.Equal(("104", "+639171234567"), (payment.PayerId, payment.ConsumerId));
        }

        [Fact]
        public void ABillIsValidatedAndItsAmountQuotedAndPaid()
        {
            using var app = new AppDriver().Launch();
            var calc = OpenCalculator(app, "Philippines", "Bill Payment");
            var company = calc.FindByName<MaterialDropdown>("txtPayer");
            // One company listed and Validate visible mark the bill form.
            app.WaitFor(() => company.ItemsList?.Count == 1 && calc.FindByName<Button>("btnValidate").IsVisible, "the bill's number is asked");
            app.Run(() =>
            {
                calc.FindByName<MaterialEntry>("txtNick").FindByName<Entry>("txt").Text = "Home power";
                calc.FindByName<MaterialEntry>("txtConsumerNo").FindByName<Entry>("txt").Text = "1234567890";
            });
            app.Tap(calc.FindByName<Button>("btnValidate"));

            var consumer = calc.FindByName<Label>("lblConsumerName");
            var scroll = calc.FindByName<ScrollView>("scroll");
            app.WaitFor(() => consumer.Text == "Maria Santos" && scroll.IsEnabled && calc.FindByName<Label>("lblTotalDue").Text?.Length > 0, "the bill is found and quoted");
            // The receive amount of 2500 is filled in by validation, not typed.
            Assert.Equal(2500m, decimal.Parse(calc.FindByName<AmountEntry>("txtRecAmount").Text, System.Globalization.CultureInfo.InvariantCulture));
            PayByCardWithoutCredit(app, calc);

            app.WaitFor(() => app.State.Payments.Count == 1, "the bill payment is created");
            var payment = app.State.Payments.Single();
            // The bill uses payer 105, with the consumer number as ConsumerId and 2500 as Dest.
            Assert.Equal(("105", "1234567890", 2500m), (payment.PayerId, payment.ConsumerId, payment.Dest));
        }

        [Fact]
        public void SendMoneyToAMobileWalletWithTheRecipientsProviderChosen()
        {
            using var app = new AppDriver().Launch();
            var calc = Calculate(app, "Philippines", "Wallet", "PisoPay Wallet", "50");
            app.Tap(calc.FindByName<Button>("btnNext"));
            // The flow is as in ToPaymentMethod, but ChooseMaria is not used because the wallet
            // provider must be picked before Next.
            Answer(app, calc, success: false); // the wallet credit offer: skip
            var receiver = app.WaitFor<ReceiverInformation>();
            var bene = receiver.FindByName<BorderedDropdown>("txtBene");
            app.WaitFor(() => bene.ItemsList?.Count > 0, "the beneficiaries are listed");
            app.Run(() => bene.SelectedValue = bene.ItemsList.First(b => b.name.Contains("Maria")).id);
            var mno = receiver.FindByName<MaterialDropdown>("txtMNO");
            app.WaitFor(() => mno.IsVisible && mno.ItemsList?.Count > 0 && receiver.FindByName<MaterialEntry>("txtFirstName").Text == "Maria", "the wallet provider is asked");
            // The provider is picked by its display name PisoPay, and the beneficiary is expected
            // to be saved with PISOPAY.
            app.Run(() => mno.Text = "PisoPay");
            app.Tap(receiver.FindByName<Button>("btnNext"));
            app.WaitFor<PaymentMethodPage>();

            var saved = app.State.Beneficiaries.Single(b => b.FirstName == "Maria");
            Assert.Equal("PISOPAY", saved.Mno);
        }

        [Fact]
        public void CheckRatesAsAGuestShowsTheQuoteOfThePickedPayerAndRecalculatesFromTheReceiveSide()
        {
            using var app = new AppDriver().Launch();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnCheckRates"));
            var page = app.WaitFor<CheckRatesPage>();
            var send = Field<MaterialDropdown>(page, "txtSendCountry");
            // IsIntialized is spelled as the page's member is named.
            app.WaitFor(() => send.Text == "Italy" && page.IsIntialized, "the sending country is the IP country");

            app.Run(() => Field<MaterialDropdown>(page, "txtRecCountry").Text = "Pakistan");
            var rateStack = Field<StackLayout>(page, "rateStack");
            app.WaitFor(() => rateStack.IsVisible, "the first quote is shown");
            PickPayoutMethod(app, Field<PayoutMethods>(page, "txtPayoutMethod"), "Cash");
            var payer = Field<MaterialDropdown>(page, "txtPayer");
            // Only one cash payer is listed, and payer 402 is the one whose rate is compared
            // below.
            app.WaitFor(() => payer.IsVisible && payer.ItemsList?.Count == 1, "the cash payers are listed");
            app.WaitFor(() => rateStack.IsVisible, "the cash payer's quote is shown");

            var cash = app.State.Data.Payers.Single(p => p.Id == "402");
            // RateText formats the payer rate, and the span must equal that text exactly.
            var rate = RemitApi.RemitState.RateText(app.State.PayerRate(cash));
            Assert.Equal(rate, Field<Span>(page, "lblRate").Text);
            // The default send amount of 100 is compared without its decimals.
            Assert.Equal("100", Field<AmountEntry>(page, "txtSendAmount").Text.Split('.')[0]);
            Assert.False(string.IsNullOrEmpty(Field<Span>(page, "lblFee").Text));
            var receive = Field<AmountEntry>(page, "txtRecAmount");
            Assert.Equal("PKR", receive.Currency);

            // Typing 30550 PKR on the receive side recalculates the send amount. The check accepts
            // any send amount starting with 10, so both 100.00 and 101.50 pass.
            TypeAmount(app, receive, "30550");
            app.WaitFor(() => Field<AmountEntry>(page, "txtSendAmount").Text.StartsWith("10") && rateStack.IsVisible, "the send amount is recalculated");
        }

        [Fact]
        public void CheckRatesWithTheAmountClearedShowsTheRequiredMessageAndKeepsTheQuote()
        {
            using var app = new AppDriver().Launch();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnCheckRates"));
            var page = app.WaitFor<CheckRatesPage>(p => p.IsIntialized);
            app.Run(() => Field<MaterialDropdown>(page, "txtRecCountry").Text = "Nigeria");
            var rate = Field<Span>(page, "lblRate");
            app.WaitFor(() => !string.IsNullOrEmpty(rate.Text), "the quote is shown");
            // The quote text is kept so it can be compared after the amount is cleared.
            var shown = rate.Text;

            var send = Field<AmountEntry>(page, "txtSendAmount");
            // An empty string is typed, and after the debounce pause the error is checked at once,
            // without a poll.
            TypeAmount(app, send, "");
            var error = send.FindByName<Label>("lblError");
            Assert.True(error.IsVisible && !string.IsNullOrEmpty(error.Text), "the amount's required message is shown");
            Assert.Equal(shown, rate.Text);
            // No alert may appear for the cleared amount.
            Assert.Empty(Screen.Alerts);
        }
    }
}
