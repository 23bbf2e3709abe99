/*
 * Walks transfer and beneficiary jobs through the app from its first page. Each test seeds the
 * RemitApi state through the AppDriver constructor's callback, launches the app, taps and types as
 * a user would, and then checks both what the screen shows and what the server state holds. The
 * helpers build transfers directly in the server state, open History, a transfer's details or the
 * add-beneficiary form, and pick dropdown items through the selection page. Each helper waits
 * until the page's data has loaded before the test goes on. Server state is read under its Sync
 * lock.
 */
using System;
using System.Collections;
using System.Linq;
using Plugin.Share;
using RemitApi;
using ValdaVex.Controls;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // Transactions and beneficiaries, each job walked from the app's first page.
    public class TransactionJobTests
    {
        /// <summary>
        /// The customer RemitApi holds from its start; every test logs in as this user.
        /// </summary>
        const string Email = AppDriver.DemoEmail;
        const string Password = AppDriver.DemoPassword;

        #region Helpers

        /// <summary>Logs in, Beneficiaries tab → Add; the form once its relationships are loaded.</summary>
        static AddBenePage OpenAddBeneficiary(AppDriver app)
        {
            // Logging in waits for MainPage, so the tab buttons exist when tapped.
            var main = app.LogIn(Email, Password);
            app.Tap(main.FindByName<Button>("btnBeneficiary"));
            var view = main.FindByName<BeneficiariesView>("beneView");
            // The demo customer starts with one beneficiary, so one row means the list has loaded.
            // Tapping Add earlier could race the load.
            app.WaitFor(() => Rows(view.FindByName<ListView>("list")).Count == 1, "the beneficiaries are listed");
            app.Tap(view.FindByName<Button>("btnAdd"));
            // The form counts as ready only once the relationship dropdown has its items. Choosing
            // a relationship before then would find no entries.
            return app.WaitFor<AddBenePage>(a => a.FindByName<MaterialDropdown>("txtRelationship").ItemsList != null);
        }

        /// <summary>The inner view named "txt" of one of the app's own controls.</summary>
        static T Inner<T>(Element root, string control) where T : Element => AppDriver.Find<T>(AppDriver.Find<Element>(root, control), "txt");

        /// <summary>
        /// The demo customer as the server holds it; AddPayment and the beneficiary seeds attach
        /// their data to this user.
        /// </summary>
        static User Demo(RemitState s) => s.UserByEmail(Email);

        /// <summary>A transfer of the demo user to its beneficiary, made the given days ago, in the given status.</summary>
        static Payment AddPayment(RemitState s, int daysAgo = 0, string status = "T002")
        {
            // Takes the demo user's first beneficiary, so every seeded transfer goes to the same
            // receiver. On the dashboard and in amendments this receiver is Maria Santos.
            var user = Demo(s);
            var bene = s.Beneficiaries.First(b => b.UserId == user.Id);
            // The amounts fit together: 100 sent at rate 60 gives 6000 received, and the fee of 3
            // makes a total of 103. The dashboard test checks these figures.
            var payment = new Payment
            {
                Id = s.NextId(), Code = s.NewTransactionCode(), UserId = user.Id, PayerId = "101", Method = "Bank", Country = "PH",
                BeneficiaryId = bene.Id, BeneFirstName = bene.FirstName, BeneLastName = bene.LastName, BenePhone = bene.Phone,
                BankName = "Luzon Savings Bank", BankAccount = "001234567890", Src = 100m, Dest = 6000m, Rate = 60m, Fee = 3m, Total = 103m,
                PayinMethodId = s.Data.PayinMethods.First().Id, Reason = "Family support", ReceiptKey = s.NewToken(12),
                CreatedAt = DateTime.Now.AddDays(-daysAgo).AddMinutes(-s.Payments.Count)
            };
            // The payment must be in the list before SetStatus is called. Its Count also fed the
            // minute offset above, so the first payment is 0 minutes earlier, the third 2 minutes
            // earlier, and creation times never tie.
            s.Payments.Add(payment);
            // Every transfer first gets the created status with its note, so the details timeline
            // starts with that entry.
            s.SetStatus(payment, "T001", "Transfer created.");
            // For any other status a paid time is set and a second status step is added. A
            // transfer seeded with a later status therefore has two timeline entries, and the
            // details test checks for exactly those two.
            if (status != "T001")
            {
                payment.PaidAt = DateTime.Now;
                s.SetStatus(payment, status);
            }
            return payment;
        }

        /// <summary>
        /// Tapping the History tab shows the TransactionView; the list it returns may still be
        /// empty while its first page loads.
        /// </summary>
        static ListView HistoryList(AppDriver app, MainPage main)
        {
            app.Tap(main.FindByName<Button>("btnHistory"));
            return main.FindByName<TransactionView>("transView").FindByName<ListView>("list");
        }

        /// <summary>
        /// Before the first load ItemsSource is null; an empty array lets Count and Cast work in
        /// wait conditions without a null check.
        /// </summary>
        static IList Rows(ListView list) => (IList)list.ItemsSource ?? new object[0];

        /// <summary>
        /// Transaction codes of the listed rows, in the list's order; TapRow uses an index into
        /// this array.
        /// </summary>
        static string[] Codes(ListView list) => Rows(list).Cast<Models.Payment>().Select(p => p.transaction_code).ToArray();

        /// <summary>The user picks a date in a date field's calendar.</summary>
        static void PickDate(AppDriver app, Controls.DatePicker field, DateTime date) =>
            app.Run(() => field.FindByName<Xamarin.Forms.DatePicker>("datePicker").Date = date.Date);

        /// <summary>
        /// Raises the ListView's row tap for the given index, as a finger on that row would, on the
        /// main looper.
        /// </summary>
        static void TapRow(AppDriver app, ListView list, int index) => app.Run(() => list.NotifyRowTapped(index, null));

        /// <summary>Logs in, opens History and taps the transfer's row: its details page, loaded.</summary>
        static TransactionDetails OpenTransfer(AppDriver app, string code)
        {
            // Each call logs in afresh, so it must be the first navigation after Launch.
            var list = HistoryList(app, app.LogIn(Email, Password));
            // The row index is looked up only after the code appears. Before that, IndexOf would
            // give -1.
            app.WaitFor(() => Codes(list).Contains(code), "the transfer is listed");
            TapRow(app, list, Array.IndexOf(Codes(list), code));
            // The details page is shown before its data arrives; a visible scroll view and a
            // filled status label mark the loaded state.
            return app.WaitFor<TransactionDetails>(d => d.FindByName<ScrollView>("scroll").IsVisible && d.FindByName<Label>("lblStatus").Text != null);
        }

        /// <summary>The user opens a dropdown and taps the item of that name on the selection page.</summary>
        static void Choose(AppDriver app, MaterialDropdown dropdown, string name)
        {
            // Opening the dropdown before its items are loaded would show an empty selection page.
            app.WaitFor(() => dropdown.ItemsList != null, "the dropdown has its items");
            app.Tap(dropdown.FindByName<Button>("btn"));
            var page = app.WaitFor<SelectionPage>();
            var list = page.FindByName<ListView>("list");
            // Matches on the item's name; the row tapped is that item's position in the selection
            // list.
            var index = ((IList)list.ItemsSource).Cast<Models.DataItem>().ToList().FindIndex(i => i.name == name);
            TapRow(app, list, index);
            // Waits for the page to close, so the caller continues on the page that owns the
            // dropdown.
            app.WaitFor(() => !(Screen.Current is SelectionPage), "the selection page closes");
        }

        #endregion

        /// <summary>
        /// Seeded data: twelve transfers spread over 0 to 3 days ago (three on each day), plus two
        /// made 30 and 31 days ago.
        /// </summary>
        [Fact]
        public void HistoryListsTransfersPageByPageAndTheDateRangeNarrowsIt()
        {
            string[] old = null;
            // The seed runs in the AppDriver constructor, before Launch. The two old codes are
            // captured there for the range checks.
            using var app = new AppDriver(s =>
            {
                for (int i = 0; i < 12; i++)
                    AddPayment(s, i % 4);
                old = new[] { AddPayment(s, 30).Code, AddPayment(s, 31).Code };
            }).Launch();
            // The view is the list's parent; its BindingContext holds the paging state and the
            // summary text.
            var list = HistoryList(app, app.LogIn(Email, Password));
            var view = (TransactionView)list.Parent;

            // With the default range, the twelve recent transfers are in range and a page holds
            // 10. The two old ones are out of range.
            app.WaitFor(() => Rows(list).Count == 10, "the first page of the last week is listed");
            // Making the tenth and last row appear is what requests the next page. The two
            // remaining transfers bring the count to 12.
            app.Run(() => list.SendCellAppearing(list.TemplatedItems[9]));
            app.WaitFor(() => Rows(list).Count == 12, "scrolling to the end loads the next page");
            Assert.Empty(Codes(list).Intersect(old));

            // From 40 days ago the range covers all 14 transfers. The summary reports 14, and the
            // list restarts at a first page of 10.
            PickDate(app, view.FindByName<Controls.DatePicker>("txtFrom"), DateTime.Today.AddDays(-40));
            var model = (ViewModels.TransactionViewModel)view.BindingContext;
            app.WaitFor(() => !model.IsBusy && model.TransactionsInfo?.Contains("14") == true && Rows(list).Count == 10, "the wider range is listed");
            // From 40 to 20 days ago leaves only the transfers made 30 and 31 days ago. The
            // comparison ignores their order.
            PickDate(app, view.FindByName<Controls.DatePicker>("txtTo"), DateTime.Today.AddDays(-20));
            app.WaitFor(() => Codes(list).OrderBy(c => c).SequenceEqual(old.OrderBy(c => c)), "only the transfers of the range are listed");

            // Both ends changed at once: the two reloads overlap, and paging still goes on from page 2.
            app.Run(() =>
            {
                // Both dates are set in one main-looper call, so the second change starts a reload
                // before the first has finished.
                view.FindByName<Controls.DatePicker>("txtFrom").FindByName<Xamarin.Forms.DatePicker>("datePicker").Date = DateTime.Today.AddDays(-35);
                view.FindByName<Controls.DatePicker>("txtTo").FindByName<Xamarin.Forms.DatePicker>("datePicker").Date = DateTime.Today.AddDays(-1);
            });
            // From 35 days ago to yesterday: nine transfers made 1 to 3 days ago plus the two old
            // ones give 11. The three made today fall outside this range.
            app.WaitFor(() => !model.IsBusy && model.TransactionsInfo?.Contains("11") == true && Rows(list).Count == 10, "the first page of the new range is listed");
            // The 11th transfer arrives only if paging goes on from page 2 of the new range.
            app.Run(() => list.SendCellAppearing(list.TemplatedItems[9]));
            app.WaitFor(() => Rows(list).Count == 11, "scrolling to the end loads the second page");

            // The first row opens the details page for that row's code.
            TapRow(app, list, 0);
            Assert.Equal(Codes(list)[0], app.WaitFor<TransactionDetails>().TransactionCode);
        }

        [Fact]
        public void AnEmptyHistoryOffersToMakeATransactionWhichOpensTheCalculator()
        {
            // No seed, so the demo customer has no transfers and History has nothing to list.
            using var app = new AppDriver().Launch();
            var view = (TransactionView)HistoryList(app, app.LogIn(Email, Password)).Parent;
            var notFound = view.FindByName<Grid>("notFound");
            app.WaitFor(() => notFound.IsVisible, "the empty history is shown");
            // The empty state's send button leads to the transfer calculator.
            app.Tap(view.FindByName<Button>("btnSend"));
            app.WaitFor<TransferCalculatorPage>();
        }

        [Fact]
        public void TransferDetailsShowStatusTimelineNoteReceiptShareAndCopy()
        {
            // The seed creates the transfer made one day ago and adds a note, which the details
            // page should show as the last note.
            Payment p = null;
            using var app = new AppDriver(s =>
            {
                p = AddPayment(s, 1, "T003");
                p.Notes.Add(new PaymentNote { Type = "Delay", Note = "Your transfer is with the bank.", EnteredBy = "ValdaVex Support", CreatedAt = DateTime.Now });
            }).Launch();
            var details = OpenTransfer(app, p.Code);

            // The status label shows a readable name rather than the stored code.
            Assert.Equal("In progress", details.FindByName<Label>("lblStatus").Text);
            var timeline = details.FindByName<SYBEFENTimeline>("sybefenTimeLine");
            app.WaitFor(() => timeline.Items != null, "the timeline is shown");
            // One timeline entry comes from the created step and one from the seeded status; see
            // AddPayment.
            Assert.Equal(new[] { "Awaiting payment", "In progress" }, timeline.Items.Select(t => t.name));
            app.WaitFor(() => details.FindByName<Frame>("frameNote").IsVisible, "the last note is shown");
            Assert.Equal("Delay", details.FindByName<Label>("lblNoteType").Text);

            app.Tap(details.FindByName<Button>("btnReceipt"));
            // The receipt opens through the share plugin, whose current object records the last
            // address it opened.
            var browser = (ShareStandIn)CrossShare.Current;
            // The receipt address carries both the transfer code and the receipt key generated at
            // seeding.
            app.WaitFor(() => browser.LastOpened?.Contains("/receipts/" + p.Code + "?key=" + p.ReceiptKey) == true, "the receipt opens");

            // The title bar's item button shares the details; the shared text must include the
            // code.
            app.Tap(details.FindByName<TitleBar>("txtPageTitle").FindByName<Button>("btnItem"));
            app.WaitFor(() => Xamarin.Essentials.Share.LastShared?.Contains(p.Code) == true, "the details are shared");

            // The code label has a tap recognizer that copies the code to the clipboard.
            app.TapGesture(details.FindByName<Label>("txtCode"));
            app.WaitFor(() => Xamarin.Essentials.Clipboard.GetTextAsync().Result == p.Code, "the code is copied");
        }

        [Fact]
        public void AGuestTracksATransferByItsCode()
        {
            Payment p = null;
            // The guest never logs in; tracking starts from StartPage's track button.
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T004")).Launch();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btntrackYourTransaction"));
            var track = app.WaitFor<TrackYourTransaction>();

            // A code the server has not issued. The error appears under the code field, and the
            // status grid stays hidden.
            app.Run(() => Inner<Entry>(track, "txtTrxCode").Text = "VV00000000");
            app.Tap(track.FindByName<Button>("btnTrack"));
            var code = track.FindByName<IconEntry>("txtTrxCode");
            app.WaitFor(() => code.FindByName<Label>("lblError").IsVisible, "the unknown code is refused");
            Assert.Equal("No transfer was found with this code.", code.FindByName<Label>("lblError").Text);

            // Typing into the same field again and tracking once more shows this transfer's status
            // and code.
            app.Run(() => Inner<Entry>(track, "txtTrxCode").Text = p.Code);
            app.Tap(track.FindByName<Button>("btnTrack"));
            app.WaitFor(() => track.FindByName<Grid>("statusGrid").IsVisible, "the status is shown");
            Assert.Equal("Available", track.FindByName<Label>("lblStatus").Text);
            Assert.Equal(p.Code, track.FindByName<Label>("lblTrxCode").Text);
        }

        [Fact]
        public void AnInquiryIsSentFromTheTransferAndThenListed()
        {
            Payment p = null;
            // No note is seeded, so the inquiry page opens on its empty state.
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T002")).Launch();
            app.Tap(OpenTransfer(app, p.Code).FindByName<Button>("btnInquiry"));
            var inquiry = app.WaitFor<InquiryPage>(i => i.FindByName<Grid>("notFound").IsVisible);

            app.Tap(inquiry.FindByName<Button>("btnAdd"));
            var message = app.WaitFor<SendMessagePage>();
            // The subject is chosen through the single-choice selection page.
            Choose(app, message.FindByName<MaterialDropdown>("txtType"), "Delay");
            app.Run(() => Inner<Editor>(message, "txtMessage").Text = "When will the money arrive?");
            app.Tap(message.FindByName<Button>("btnSave"));

            // The new inquiry appears as the single child of the inquiry page's stack.
            app.WaitFor<InquiryPage>(i => i.FindByName<StackLayout>("list").Children.Count == 1);
            // Checks the server state under its Sync lock, the lock used for every state read in
            // these tests.
            lock (app.State.Sync)
                Assert.Contains(p.Notes, n => n.Type == "Delay" && n.Note == "When will the money arrive?");
        }

        [Fact]
        public void ATransferIsCancelledWithAReasonAndItsStatusFollows()
        {
            Payment p = null;
            // The cancel flow reuses SendMessagePage, but its reason dropdown opens a
            // multiple-choice page.
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T002")).Launch();
            app.Tap(OpenTransfer(app, p.Code).FindByName<Button>("btnCancel"));
            var cancel = app.WaitFor<SendMessagePage>();

            var reasons = cancel.FindByName<MaterialDropdown>("txtType");
            app.WaitFor(() => reasons.ItemsList != null, "the reasons are loaded");
            app.Tap(reasons.FindByName<Button>("btn"));
            // Rows here are MultipleSelection items matched on Name. The choice is only confirmed
            // by btnOk.
            var pick = app.WaitFor<MultipleSelect>();
            var list = pick.FindByName<ListView>("list");
            TapRow(app, list, ((IList)list.ItemsSource).Cast<Models.MultipleSelection>().ToList().FindIndex(i => i.Name == "Wrong amount"));
            app.Tap(pick.FindByName<Button>("btnOk"));
            // Waits for the message page to return before typing the message.
            app.WaitFor<SendMessagePage>();
            app.Run(() => Inner<Editor>(cancel, "txtMessage").Text = "I typed the wrong amount.");
            app.Tap(cancel.FindByName<Button>("btnSave"));

            // After the cancel is saved, the app returns to the details page, and its status label
            // is refreshed.
            var details = app.WaitFor<TransactionDetails>(d => d.FindByName<Label>("lblStatus").Text == "Cancelled");
            Assert.Contains(Screen.Alerts, a => a.Message == "Your transfer has been cancelled.");
            lock (app.State.Sync)
            {
                // The server records the cancelled status and exactly the one chosen reason.
                Assert.Equal("T006", p.Status);
                Assert.Equal(new[] { "Wrong amount" }, p.CancelReasons);
            }
        }

        [Fact]
        public void TheReceiversNameAndPhoneAreAmended()
        {
            Payment p = null;
            // The transfer was seeded with a receiver whose first name is Maria; see AddPayment.
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T002")).Launch();
            app.Tap(OpenTransfer(app, p.Code).FindByName<Button>("btnAmendment"));
            // IsInitialized marks the form as filled from the transfer, so the name check that
            // follows is meaningful.
            var amend = app.WaitFor<AmendmentPage>(a => a.IsInitialized);
            Assert.Equal("Maria", Inner<Entry>(amend, "txtFirstName").Text);

            app.Run(() =>
            {
                Inner<Entry>(amend, "txtFirstName").Text = "Mariela";
                // Only the digits are typed. The number field's country code is prefixed, giving
                // +639179876543 on the server.
                amend.FindByName<MaterialNumber>("txtNumber").FindByName<Entry>("txt").Text = "9179876543";
            });
            app.Tap(amend.FindByName<Button>("btnSave"));

            var details = app.WaitFor<TransactionDetails>();
            Assert.Contains(Screen.Alerts, a => a.Message == "The recipient's details have been changed.");
            lock (app.State.Sync)
            {
                Assert.Equal("Mariela", p.BeneFirstName);
                Assert.Equal("+639179876543", p.BenePhone);
            }
        }

        [Fact]
        public void BeneficiariesAreListedFilteredByStatusAndEdited()
        {
            // Adds a second beneficiary and sets it inactive, so the two status filters list
            // different people.
            using var app = new AppDriver(s =>
            {
                var b = s.AddBeneficiary(Demo(s), "Jose", "Reyes", "+639181112222", "PH", "Friend");
                b.Status = "Inactive";
            }).Launch();
            var main = app.LogIn(Email, Password);
            app.Tap(main.FindByName<Button>("btnBeneficiary"));
            var view = main.FindByName<BeneficiariesView>("beneView");
            var list = view.FindByName<ListView>("list");
            // Names are read from the list's rows on every call, so each wait sees the current
            // rows.
            Func<string[]> names = () => Rows(list).Cast<Models.Beneficiary>().Select(b => b.name).ToArray();
            app.WaitFor(() => names().SequenceEqual(new[] { "Maria Santos" }), "the active beneficiaries are listed");

            // Switching on lists only inactive beneficiaries. Switching off again must bring back
            // the active list.
            app.Run(() => view.FindByName<Switch>("switchStatus").IsToggled = true);
            app.WaitFor(() => names().SequenceEqual(new[] { "Jose Reyes" }), "the inactive beneficiaries are listed");
            app.Run(() => view.FindByName<Switch>("switchStatus").IsToggled = false);
            app.WaitFor(() => names().SequenceEqual(new[] { "Maria Santos" }), "the active beneficiaries are listed again");

            TapRow(app, list, 0);
            // Tapping a row opens the same form for editing, filled with that beneficiary.
            var edit = app.WaitFor<AddBenePage>(a => Inner<Entry>(a, "txtLastName").Text == "Santos");
            // When editing, the last name field stays enabled.
            Assert.True(edit.FindByName<MaterialEntry>("txtLastName").Enabled, "the name can be corrected");
            app.Run(() => Inner<Entry>(edit, "txtLastName").Text = "Santos Cruz");
            app.Tap(edit.FindByName<Button>("btnSave"));
            // After saving, the app returns to MainPage. The wait also gives the server time to
            // store the change.
            app.WaitFor<MainPage>();
            lock (app.State.Sync)
                Assert.Equal("Santos Cruz", app.State.Beneficiaries.Single(b => b.FirstName == "Maria").LastName);
        }

        [Fact]
        public void ABeneficiaryIsAddedFromAPickedContactWithConsentForABusinessName()
        {
            using var app = new AppDriver().Launch();
            var add = OpenAddBeneficiary(app);

            // The app's contact picker reads this process-wide variable as the picked contact.
            Environment.SetEnvironmentVariable("VALDAVEX_PICK_CONTACT", "{\"GivenName\":\"Rosa\",\"FamilyName\":\"Trading\",\"Phones\":[\"+639175550101\"]}");
            try
            {
                // The pick button is the one Button among the PickContactButton's children.
                app.Tap(add.FindByName<PickContactButton>("btnContact").Children.OfType<Button>().Single());
                app.WaitFor(() => Inner<Entry>(add, "txtLastName").Text == "Trading", "the contact fills the form");
            }
            finally
            {
                // Cleared in finally, because the variable belongs to the whole process and would
                // leak into later tests even after a failure.
                Environment.SetEnvironmentVariable("VALDAVEX_PICK_CONTACT", null);
            }
            Assert.Equal("Rosa", Inner<Entry>(add, "txtFirstName").Text);
            // The number field's country code is taken from the contact's number.
            Assert.Equal("+63", add.FindByName<MaterialNumber>("txtNumber").Code);
            Choose(app, add.FindByName<MaterialDropdown>("txtRelationship"), "Friend");
            app.Tap(add.FindByName<Button>("btnSave"));

            app.WaitFor<MainPage>();
            // A last name such as "Trading" triggers the business-name consent alert. It starts
            // with this text.
            Assert.Contains(Screen.Alerts, a => a.Message.StartsWith("The recipient's name looks like a business."));
            lock (app.State.Sync)
            {
                var rosa = app.State.Beneficiaries.Single(b => b.FirstName == "Rosa");
                // Shows how the picked phone, the accepted consent and the Friend relationship are
                // stored on the server.
                Assert.Equal(("+639175550101", "true", "6"), (rosa.Phone, rosa.CommercialConsent, rosa.Relationship));
            }
        }

        [Fact]
        public void AnInquiryWithoutASubjectShowsTheFieldMessageAndSendsNothing()
        {
            Payment p = null;
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T002")).Launch();
            app.Tap(OpenTransfer(app, p.Code).FindByName<Button>("btnInquiry"));
            app.Tap(app.WaitFor<InquiryPage>(i => i.FindByName<Grid>("notFound").IsVisible).FindByName<Button>("btnAdd"));
            var message = app.WaitFor<SendMessagePage>();
            app.Run(() => Inner<Editor>(message, "txtMessage").Text = "When will the money arrive?");
            // No subject was chosen. Saving must show the dropdown's error and stay on the page.
            app.Tap(message.FindByName<Button>("btnSave"));
            // Settle gives any request time to arrive, so the empty note list proves that nothing
            // was sent.
            app.Settle();

            Assert.True(message.FindByName<MaterialDropdown>("txtType").IsErrorVisible);
            Assert.Same(message, Screen.Current);
            lock (app.State.Sync)
                Assert.Empty(p.Notes);
        }

        [Fact]
        public void AnAmendmentTheServerRefusesShowsItsMessageUnderTheNameAndChangesNothing()
        {
            Payment p = null;
            using var app = new AppDriver(s => p = AddPayment(s, 0, "T002")).Launch();
            app.Tap(OpenTransfer(app, p.Code).FindByName<Button>("btnAmendment"));
            var amend = app.WaitFor<AmendmentPage>(a => a.IsInitialized);
            // A first name with a digit in it passes the app and is refused by the server.
            app.Run(() => Inner<Entry>(amend, "txtFirstName").Text = "Mar1a");
            app.Tap(amend.FindByName<Button>("btnSave"));

            var first = amend.FindByName<MaterialEntry>("txtFirstName");
            // The server's refusal text is shown as the first-name field's error.
            app.WaitFor(() => first.IsErrorVisible && first.ErrorText == "The first name may only contain letters.", "the server's message is shown");
            lock (app.State.Sync)
                Assert.Equal(("Maria", true), (p.BeneFirstName, p.CanEditBeneficiary));
        }

        [Fact]
        public void DecliningTheConsentForABusinessNameAddsNoBeneficiary()
        {
            using var app = new AppDriver().Launch();
            var add = OpenAddBeneficiary(app);
            app.Run(() =>
            {
                Inner<Entry>(add, "txtFirstName").Text = "Rosa";
                Inner<Entry>(add, "txtLastName").Text = "Trading";
                // The country code is set directly, unlike the contact test where it came from the
                // picked contact.
                add.FindByName<MaterialNumber>("txtNumber").Code = "+63";
                add.FindByName<MaterialNumber>("txtNumber").FindByName<Entry>("txt").Text = "9175550101";
            });
            Choose(app, add.FindByName<MaterialDropdown>("txtRelationship"), "Friend");
            // Every confirmation alert is answered "no", which declines the consent.
            Screen.AlertAnswer = a => false;
            app.Tap(add.FindByName<Button>("btnSave"));

            app.WaitFor(() => Screen.Alerts.Any(a => a.Message.StartsWith("The recipient's name looks like a business.")), "the consent is asked");
            // Waits for any follow-up, then checks that the form is still shown and nothing was
            // stored.
            app.Settle();
            Assert.Same(add, Screen.Current);
            lock (app.State.Sync)
                Assert.DoesNotContain(app.State.Beneficiaries, b => b.FirstName == "Rosa");
        }

        [Fact]
        public void ATransferLinkOpenedBeforeLoginOpensTheTransferAfterLogin()
        {
            Payment payment = null;
            // AddPayment's defaults: a transfer made today with the default seeded status.
            using var app = new AppDriver(s => payment = AddPayment(s)).Launch();
            // The link arrives while the app runs on StartPage, before anyone has logged in.
            app.OpenLink("https://api.remitportal.example/transfer-details?page=transfer-details&transaction_code=" + payment.Code);
            // Settle lets the app take in the link before the user moves on.
            app.Settle();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnLogin"));
            app.SubmitLogin(Email, Password);
            // After login, the app opens the linked transfer's details instead of stopping at the
            // dashboard.
            app.WaitFor<TransactionDetails>(d => d.TransactionCode == payment.Code);
        }

        [Fact]
        public void TheDashboardShowsTheLastTransferAndOpensIt()
        {
            Payment last = null;
            // Two transfers, made 3 days ago and today; the dashboard's last-transfer card must
            // show the one made today.
            using var app = new AppDriver(s => { AddPayment(s, 3); last = AddPayment(s, 0, "T004"); }).Launch();
            var main = app.LogIn(Email, Password);
            var dashboard = main.FindByName<DashboardView>("dashboardView");
            var card = dashboard.FindByName<Frame>("lastTrans");
            app.WaitFor(() => card.IsVisible, "the last transfer is shown");
            Assert.Equal("Maria Santos", dashboard.FindByName<Span>("lblBeneName").Text);
            // The send amount is the Total, 100 sent plus 3 fee, in EUR.
            Assert.Equal(("103", "EUR"), (dashboard.FindByName<Span>("lblSendAmount").Text, dashboard.FindByName<Span>("lblSendCcy").Text));
            // The received amount is 100 × 60, shown with two decimals, in PHP.
            Assert.Equal(("6000.00", "PHP"), (dashboard.FindByName<Span>("lblRecAmount").Text, dashboard.FindByName<Span>("lblRecCcy").Text));

            // The card opens the transfer through its tap recognizer.
            app.TapGesture(card);
            Assert.Equal(last.Code, app.WaitFor<TransactionDetails>().TransactionCode);
        }
    }
}
