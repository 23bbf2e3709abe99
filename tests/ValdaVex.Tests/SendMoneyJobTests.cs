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
    // Issue 8: check rates and send money, walked from the app's start through its own pages and RemitApi.
    public class SendMoneyJobTests
    {
        // A control a page builds in code (no x:Name) is read from the page's field of that name.
        static T Field<T>(object page, string name)
        {
            var field = page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.True(field != null, name + " is on " + page.GetType().Name);
            return (T)field.GetValue(page);
        }

        // Typing into an AmountEntry: its inner Entry, then the pause its debounce waits for.
        static void TypeAmount(AppDriver app, AmountEntry amount, string text)
        {
            app.Run(() => amount.FindByName<Entry>("txt").Text = text);
            app.Settle(2300);
        }

        static void PickPayoutMethod(AppDriver app, PayoutMethods methods, string method)
        {
            var tile = methods.FindByName<Layout<View>>("grid").Children.OfType<PayoutMethodItem>().First(i => i.Text == method);
            app.Tap(tile.FindByName<Button>("btn"));
        }


        // Answers the page's own alert control (CyvoNix) with its success (first) or error (second) button.
        static string Answer(AppDriver app, Page page, bool success)
        {
            var alert = page.FindByName<CyvoNix>("alert");
            app.WaitFor(() => alert.IsVisible, "the page's alert is shown");
            var message = alert.Message;
            app.Tap(alert.FindByName<Button>(success ? "btnSuccess" : "btnError"));
            return message;
        }

        static string Dbg(Page page)
        {
            var sb = new System.Text.StringBuilder();
            void Walk(Element e)
            {
                var iev = e.GetType().GetProperty("IsErrorVisible");
                if (iev != null && iev.CanRead && (bool)iev.GetValue(e)) sb.Append(e.GetType().Name + ":" + (e as VisualElement)?.StyleId + ":" + e.GetType().GetProperty("ErrorText")?.GetValue(e) + "; ");
                foreach (var c in ((IElementController)e).LogicalChildren) Walk(c);
            }
            Walk(page);
            return sb + " toasts=" + string.Join("|", Android.Widget.Toast.Shown) + " alerts=" + string.Join("|", Screen.Alerts.Select(a => a.Title + ":" + a.Message)) + " screen=" + Screen.Current;
        }

        // Logs in through StartPage and LoginPage and waits for MainPage.
        static MainPage LogIn(AppDriver app, string email = "demo@valdavex.test", string password = "Demo1234")
        {
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnLogin"));
            var login = app.WaitFor<LoginPage>();
            app.Run(() =>
            {
                login.FindByName<IconEntry>("txtEmail").FindByName<Entry>("txt").Text = email;
                login.FindByName<PasswordEntry>("txtPassword").FindByName<Entry>("txt").Text = password;
            });
            app.Tap(login.FindByName<Button>("btnLogin"));
            return app.WaitFor<MainPage>();
        }

        // MainPage Send → TransferCalculatorPage with the country, payout method and payer picked and an amount typed.
        static TransferCalculatorPage Calculate(AppDriver app, string country, string method, string payerName, string amount)
        {
            app.Tap(LogIn(app).FindByName<Button>("btnSendMoney"));
            var calc = app.WaitFor<TransferCalculatorPage>();
            var countries = calc.FindByName<MaterialDropdown>("txtCountry");
            app.WaitFor(() => countries.ItemsList != null, "the payout countries are listed");
            app.Run(() => countries.Text = country);
            var methods = calc.FindByName<PayoutMethods>("txtPayoutMethod");
            app.WaitFor(() => methods.HasItems, "the payout methods are listed");
            PickPayoutMethod(app, methods, method);
            var payer = calc.FindByName<MaterialDropdown>("txtPayer");
            app.WaitFor(() => payer.ItemsList?.Any(i => i.name.StartsWith(payerName)) == true, "the payers are listed");
            app.Run(() => payer.Text = payer.ItemsList.First(i => i.name.StartsWith(payerName)).name);
            var rate = calc.FindByName<Label>("lblRate");
            app.WaitFor(() => !string.IsNullOrEmpty(rate.Text), "the payer's quote is shown");
            var send = calc.FindByName<AmountEntry>("txtSendAmount");
            TypeAmount(app, send, amount);
            app.WaitFor(() => !string.IsNullOrEmpty(rate.Text) && send.Text.Split('.')[0] == amount, "the quote of the amount is shown");
            return calc;
        }

        // Calculator → ReceiverInformation (the demo user's saved beneficiary and bank account) → PaymentMethodPage
        // with a reason and the payin method picked; returns the page before Send is tapped.
        static PaymentMethodPage ToPaymentMethod(AppDriver app, string payinMethod)
        {
            var calc = Calculate(app, "Philippines", "Bank", "Luzon Savings Bank", "200");
            app.Tap(calc.FindByName<Button>("btnNext"));
            Answer(app, calc, success: false); // the wallet credit offer: skip
            var receiver = app.WaitFor<ReceiverInformation>();
            var bene = receiver.FindByName<BorderedDropdown>("txtBene");
            app.WaitFor(() => bene.ItemsList?.Count > 0, "the beneficiaries are listed");
            app.Run(() => bene.SelectedValue = bene.ItemsList.First(b => b.name.Contains("Maria")).id);
            var account = receiver.FindByName<MaterialEntry>("txtAcc");
            app.WaitFor(() => account.Text == "001234567890", "the beneficiary's bank account is filled");
            app.Tap(receiver.FindByName<Button>("btnNext"));
            var pay = app.WaitFor<PaymentMethodPage>();
            var methods = pay.FindByName<PayinMethodView>("txtPayinMethod");
            var reasons = pay.FindByName<MaterialDropdown>("txtReasons");
            var stack = methods.FindByName<StackLayout>("stack");
            app.WaitFor(() => stack.Children.Count > 0 && reasons.ItemsList?.Count > 0, "the payin methods and reasons are listed");
            app.Run(() => reasons.Text = "Family support");
            app.Tap(stack.Children.OfType<PayinMethodItem>().First(m => m.Text == payinMethod).FindByName<Button>("btn"));
            return pay;
        }

        [Fact]
        public void SendMoneyToABankAccountByBankTransferShowsOurBankDetailsAndRunsTheFraudCheck()
        {
            using var app = new AppDriver().Launch();
            var pay = ToPaymentMethod(app, "Bank Transfer");
            var checks = FraudEngineStandIn.Checks.Count;
            app.Tap(pay.FindByName<Button>("btnPaymentMethod"));

            var details = app.WaitFor<BankTransferDetailsPage>();
            var payment = app.State.Payments.Single();
            Assert.Equal(("101", "001234567890", 200m, "1", "T001"), (payment.PayerId, payment.BankAccount, payment.Src, payment.PayinMethodId, payment.Status));
            Assert.Equal(payment.Code, details.FindByName<Label>("lblTransCode").Text);
            app.WaitFor(() => details.FindByName<StackLayout>("banksStack").Children.OfType<BankDetails>().Any(), "our bank account is shown");
            app.WaitFor(() => FraudEngineStandIn.Checks.Count > checks, "the fraud check ran");
            Assert.Contains(payment.Code, FraudEngineStandIn.Checks.Last().CustomVariables.Values);

            app.TapGesture(details.FindByName<Label>("lblTransCode"));
            app.WaitFor(() => Xamarin.Essentials.Clipboard.GetTextAsync().Result == payment.Code, "the code is copied");
        }

        [Fact]
        public void CheckRatesAsAGuestShowsTheQuoteOfThePickedPayerAndRecalculatesFromTheReceiveSide()
        {
            using var app = new AppDriver().Launch();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnCheckRates"));
            var page = app.WaitFor<CheckRatesPage>();
            var send = Field<MaterialDropdown>(page, "txtSendCountry");
            app.WaitFor(() => send.Text == "Italy" && page.IsIntialized, "the sending country is the IP country");

            app.Run(() => Field<MaterialDropdown>(page, "txtRecCountry").Text = "Pakistan");
            var rateStack = Field<StackLayout>(page, "rateStack");
            app.WaitFor(() => rateStack.IsVisible, "the first quote is shown");
            PickPayoutMethod(app, Field<PayoutMethods>(page, "txtPayoutMethod"), "Cash");
            var payer = Field<MaterialDropdown>(page, "txtPayer");
            app.WaitFor(() => payer.IsVisible && payer.ItemsList?.Count == 1, "the cash payers are listed");
            app.WaitFor(() => rateStack.IsVisible, "the cash payer's quote is shown");

            var cash = app.State.Data.Payers.Single(p => p.Id == "402");
            var rate = RemitApi.RemitState.RateText(app.State.PayerRate(cash));
            Assert.Equal(rate, Field<Span>(page, "lblRate").Text);
            Assert.Equal("100", Field<AmountEntry>(page, "txtSendAmount").Text.Split('.')[0]);
            Assert.False(string.IsNullOrEmpty(Field<Span>(page, "lblFee").Text));
            var receive = Field<AmountEntry>(page, "txtRecAmount");
            Assert.Equal("PKR", receive.Currency);

            TypeAmount(app, receive, "30550");
            app.WaitFor(() => Field<AmountEntry>(page, "txtSendAmount").Text.StartsWith("10") && rateStack.IsVisible, "the send amount is recalculated");
        }
    }
}
