using System;
using System.Linq;
using RemitApi;
using SkiaSharp;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // Profile, address, identity documents, profile picture, saved cards and the
    // remittance certificate, each walked from the app's first page.
    public class ProfileJobTests
    {
        /// <summary>
        /// Login of the seeded customer; `LoggedIn` creates the account and `Ada` looks it up again
        /// with these same values.
        /// </summary>
        const string Email = "ada@valdavex.test", Password = "Secret123";

        // Starts the app on a fresh server holding a Dutch customer (seeded further by the test)
        // and logs in through StartPage → LoginPage as the user would; ends on MainPage.
        static AppDriver LoggedIn(Action<RemitState, User> seed = null)
        {
            // The seed runs against the server state before `Launch`, so anything a test adds in
            // `seed` is already there when the app first loads.
            var app = new AppDriver(s =>
            {
                var user = s.AddUser(Email, Password, "+31612345678", "NL", "PH", "Ada", "Visser");
                // The callback gets the created user so a test can hang documents, cards or
                // payments on its id.
                seed?.Invoke(s, user);
            }).Launch();
            app.LogIn(Email, Password);
            return app;
        }

        // MainPage → More, then the More row with the given caption.
        static T OpenFromMore<T>(AppDriver app, string caption) where T : Page
        {
            app.Tap(app.Find<Button>("btnMore"));
            var more = app.WaitFor<MorePage>();
            // `Single` throws if no row, or more than one, has this caption, which fails the test
            // at the navigation step instead of later.
            var row = AppDriver.Descendants(more).OfType<ValdaVex.Controls.ImageButton>().Single(b => b.Text == caption);
            // The More row is a composite control; the tap goes to its inner button named "btn".
            app.Tap(row.FindByName<Button>("btn"));
            return app.WaitFor<T>();
        }

        /// <summary>
        /// Gives the translated text for a key, so captions and alert titles are compared in the
        /// current language rather than as literals.
        /// </summary>
        static string T(string key) => (string)new TranslateExtension { Text = key }.ProvideValue(null);

        static Plugin.Share.ShareStandIn Browser => (Plugin.Share.ShareStandIn)Plugin.Share.CrossShare.Current;

        /// <summary>
        /// Reads the user from server state on each call, so every assert sees the latest saved
        /// values.
        /// </summary>
        static User Ada(AppDriver app) => app.State.UserByEmail(Email);

        [Fact]
        public void PersonalDataIsLoadedEditedAndSaved()
        {
            using var app = LoggedIn();
            var page = OpenFromMore<PersonalDataPage>(app, T("personalData"));
            var first = page.FindByName<MaterialEntry>("txtFirstName");
            // Waits for the first name and for the birth-place list, so the edits below are made
            // only after loading has filled the form.
            app.WaitFor(() => first.Text == "Ada" && page.FindByName<MaterialDropdown>("txtPOB").ItemsList != null, "the profile is loaded");
            app.Run(() =>
            {
                // The text is set on the inner `Entry`, while the wait above reads the outer
                // `MaterialEntry`.
                first.FindByName<Entry>("txt").Text = "Adriana";
                page.FindByName<ValdaVex.Controls.DatePicker>("txtDOB").Text = "1985-03-21";
                page.FindByName<MaterialDropdown>("txtNationality").Text = "Netherlands";
                page.FindByName<MaterialDropdown>("txtPOB").Text = "Spain";
                page.FindByName<MaterialEntry>("txtOccupation").FindByName<Entry>("txt").Text = "Engineer";
            });
            app.Tap(page.FindByName<GenderButton>("txtGender").FindByName<Button>("btnRadioFemale"));
            app.Tap(page.FindByName<Button>("btnSave"));
            app.WaitFor(() => Screen.Current is MorePage, "the page closes after saving");
            Assert.Contains(Screen.Alerts, a => a.Title == T("success") && a.Message == "Your personal data has been updated.");
            var ada = Ada(app);
            // The dropdowns showed country names; the server holds codes, so "Netherlands" is
            // expected as "NL" and "Spain" as "ES".
            Assert.Equal(("Adriana", "1985-03-21", "NL", "ES", "Engineer"), (ada.FirstName, ada.DateOfBirth, ada.Nationality, ada.BirthPlace, ada.Occupation));
            Assert.Equal(T("female"), ada.Gender);
            // The app's session user is updated too and shows the new first name with the
            // unchanged surname.
            Assert.Equal("Adriana Visser", Utils.User.name);
        }

        [Fact]
        public void PersonalDataWithoutABirthDateShowsTheFieldMessageAndSendsNothing()
        {
            using var app = LoggedIn();
            var page = OpenFromMore<PersonalDataPage>(app, T("personalData"));
            app.WaitFor(() => page.FindByName<MaterialEntry>("txtFirstName").Text == "Ada", "the profile is loaded");
            app.Run(() =>
            {
                page.FindByName<MaterialDropdown>("txtNationality").Text = "Netherlands";
                page.FindByName<MaterialDropdown>("txtPOB").Text = "Netherlands";
            });
            app.Tap(page.FindByName<GenderButton>("txtGender").FindByName<Button>("btnRadioMale"));
            app.Tap(page.FindByName<Button>("btnSave"));
            // There is nothing to wait for when no request is sent, so the test pauses for a fixed
            // time before checking.
            app.Settle(500);
            var error = page.FindByName<ValdaVex.Controls.DatePicker>("txtDOB").FindByName<Label>("lblError");
            Assert.True(error.IsVisible);
            Assert.Equal(T("fieldRequired"), error.Text);
            Assert.Same(page, Screen.Current);
            // The seeded user has no nationality, so a null value after the tap shows the save
            // never reached the server.
            Assert.Null(Ada(app).Nationality);
        }

        [Fact]
        public void TheAddressIsFoundOnTheLookupPageOrEnteredByHandAndTheFoundOneIsSavedAsLookedUp()
        {
            using var app = LoggedIn();
            var page = OpenFromMore<AddressPage>(app, T("address"));
            app.WaitFor(() => page.FindByName<MaterialDropdown>("txtCity").ItemsList != null, "the address page is loaded");
            var lookup = page.FindByName<FetchifyEntry>("txtGoogleAddress");
            var street = page.FindByName<MaterialEntry>("txtAddress");

            // The only button inside the lookup control opens the address search page.
            app.Tap(lookup.Children.OfType<Button>().Single());
            // Choosing the manual-entry suggestion returns with the lookup hidden and the street
            // field enabled, holding the typed query.
            app.LookUpAddress("Nowhere Lane", "Enter the address manually");
            app.WaitFor<AddressPage>(p => p == page);
            Assert.False(lookup.IsVisible);
            Assert.True(street.Enabled && street.IsVisible);
            Assert.Equal("Nowhere Lane", street.Text);

            // Tapping this label brings the lookup back for a second search.
            app.TapGesture(page.FindByName<Label>("lblFindAddress"));
            app.Tap(lookup.Children.OfType<Button>().Single());
            app.LookUpAddress("Prinsengracht", "12 Prinsengracht");
            app.WaitFor<AddressPage>(p => p == page);
            // A found address is shown as "house, street, postcode, city", and the street field is
            // locked because the values came from the lookup.
            Assert.Equal("12, Prinsengracht, 1015DV, Amsterdam", lookup.Text);
            Assert.False(street.Enabled);
            app.Tap(page.FindByName<Button>("btnUpdate"));
            app.WaitFor(() => Screen.Current is MorePage, "the page closes after saving");
            Assert.Contains(Screen.Alerts, a => a.Title == T("success") && a.Message == "Your address has been updated.");
            var ada = Ada(app);
            Assert.Equal(("NL", "Amsterdam", "Prinsengracht", "12", "1015DV"), (ada.AddressCountry, ada.City, ada.Street, ada.House, ada.PostalCode));
            // `GoogleCheck` 1 is what the server keeps for an address taken from the lookup.
            Assert.Equal(("12, Prinsengracht, 1015DV, Amsterdam", 1), (ada.GoogleAddress, ada.GoogleCheck));
        }

        [Fact]
        public void ASavedAddressInAnotherCountryIsMovedByPickingTheCountryAndItsCity()
        {
            using var app = LoggedIn((s, u) =>
            {
                // Seeds a complete Madrid address, and the country is then set to Spain, so the
                // page opens with a foreign address already saved.
                s.CompleteProfile(u, city: "Madrid", street: "Calle Mayor", house: "5", postalCode: "28013");
                u.AddressCountry = "ES";
            });
            var page = OpenFromMore<AddressPage>(app, T("address"));
            var country = page.FindByName<MaterialDropdown>("txtCountry");
            var city = page.FindByName<MaterialDropdown>("txtCity");
            app.WaitFor(() => city.Text == "Madrid", "the saved address is shown");
            Assert.True(country.IsVisible);
            Assert.Equal("Spain", country.Text);
            // A typed-in address leaves the street field editable, unlike a looked-up one.
            Assert.True(page.FindByName<MaterialEntry>("txtAddress").Enabled);

            app.Run(() => country.Text = "Netherlands");
            app.WaitFor(() => city.ItemsList?.Any(c => c.name == "Amsterdam") == true, "the Dutch cities are offered");
            // Changing the country clears the chosen city and reloads the city list for the new
            // country.
            Assert.Equal("", city.Text);
            app.Run(() =>
            {
                city.Text = "Amsterdam";
                page.FindByName<MaterialEntry>("txtAddress").FindByName<Entry>("txt").Text = "Damrak";
            });
            app.Tap(page.FindByName<Button>("btnUpdate"));
            app.WaitFor(() => Screen.Current is MorePage, "the page closes after saving");
            var ada = Ada(app);
            // Only the city and street were edited, so house "5" and postcode "28013" stay as
            // seeded.
            Assert.Equal(("NL", "Amsterdam", "Damrak", "5", "28013"), (ada.AddressCountry, ada.City, ada.Street, ada.House, ada.PostalCode));
        }

        // A small real picture (PNG) for the camera / gallery stand-ins to return, in the app's
        // data folder (removed with the app).
        static string Photo(AppDriver app, string name, SKColor colour)
        {
            // `CreateDirectory` does nothing if the folder exists, so a second call with the same
            // name overwrites the earlier file.
            var path = System.IO.Path.Combine(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(app.DataDir, "phone")).FullName, name);
            // A 64×40 bitmap filled with one colour, so a pixel read anywhere in it after upload
            // should show that colour.
            using var bitmap = new SKBitmap(64, 40);
            bitmap.Erase(colour);
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            System.IO.File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        // More → Identity documents → Add, the type picked in the picker that opens by itself.
        static AddNewDocumentPage AddDocumentOfType(AppDriver app, string typeName)
        {
            var list = OpenFromMore<IdentityDocuments>(app, T("identityDocuments"));
            app.WaitFor(() => list.FindByName<ListView>("list").ItemsSource != null, "the documents are listed");
            // The list shows exactly the user's documents on the server; with the seeded document
            // that is one row.
            Assert.Equal(app.State.Documents.Count(d => d.UserId == Ada(app).Id), list.FindByName<ListView>("list").ItemsSource.Cast<object>().Count());
            app.Tap(list.FindByName<Button>("btnAdd"));
            var picker = app.WaitFor<SelectionPage>();
            // The type picker opens on top of the add page, so the add page is taken from the
            // shown-pages history rather than from `Screen.Current`.
            var add = (AddNewDocumentPage)Screen.Shown.Last(p => p is AddNewDocumentPage);
            // The add page must finish loading before a type is picked in the selection page.
            app.WaitFor(() => add.FindByName<MaterialDropdown>("txtDeliveryCountry").ItemsList != null, "the add page is loaded");
            app.Run(() =>
            {
                var items = picker.FindByName<ListView>("list");
                items.SelectedItem = items.ItemsSource.Cast<ValdaVex.Models.DataItem>().Single(i => i.name == typeName);
            });
            return add;
        }

        [Fact]
        public void AnIdentityCardIsPhotographedFrontAndBackUploadedAddedAndListed()
        {
            // One document is seeded first, so after the add the list should hold two.
            using var app = LoggedIn((s, u) => s.AddDocument(u, "4", "BILL-2026-11"));
            // The refusal list is static and grows across tests, so the count is read here and
            // compared as a difference.
            var refusals = JavaSdks.DocumentReaderStandIn.Refusals.Count;
            var add = AddDocumentOfType(app, "Identity card");
            app.Tap(app.WaitFor<DocGuidePage>().FindByName<Button>("btnAgree"));
            app.WaitFor<AddNewDocumentPage>();

            Environment.SetEnvironmentVariable("VALDAVEX_PICK_FILE", Photo(app, "front.png", SKColors.Teal));
            app.Tap(add.FindByName<Button>("btnUpload"));
            app.WaitFor(() => add.FindByName<ImageEx>("img").IsVisible, "the front photo is shown");
            Environment.SetEnvironmentVariable("VALDAVEX_PICK_FILE", Photo(app, "back.png", SKColors.Orange));
            app.Tap(add.FindByName<Button>("btn2Upload"));
            app.WaitFor(() => add.FindByName<ImageEx>("imgBack").IsVisible, "the back photo is shown");
            Assert.Equal(refusals + 2, JavaSdks.DocumentReaderStandIn.Refusals.Count);

            app.Run(() =>
            {
                add.FindByName<MaterialEntry>("txtDocNo").FindByName<Entry>("txt").Text = "NL7781234";
                // The expiry date is relative to today, so the test does not go stale.
                add.FindByName<ValdaVex.Controls.DatePicker>("txtExpiryDate").Text = DateTime.Today.AddYears(5).ToString("yyyy-MM-dd");
                add.FindByName<MaterialDropdown>("txtDeliveryCountry").Text = "Netherlands";
            });
            app.Tap(add.FindByName<Button>("btnSave"));
            var list = app.WaitFor<IdentityDocuments>();
            Assert.Contains(Screen.Alerts, a => a.Title == T("success") && a.Message == "The document has been added.");
            // Picking "Identity card" is expected to be saved with type id "2"; `Single` also
            // proves no duplicate was created.
            var document = Assert.Single(app.State.Documents, d => d.UserId == Ada(app).Id && d.TypeId == "2");
            Assert.Equal(("2", "NL7781234", "528"), (document.TypeId, document.DocumentNo, document.IssuanceCountry));
            var front = app.State.UploadByRef(document.Images["document_image"]);
            var back = app.State.UploadByRef(document.Images["document_image_back"]);
            // Both uploads start with the JPEG start-of-image bytes even though PNG files were
            // picked, so the app re-encodes the photos before sending.
            Assert.All(new[] { front, back }, u => Assert.Equal(new byte[] { 0xFF, 0xD8 }, u.Bytes.Take(2).ToArray()));
            // The back upload decodes to orange, which shows the back photo went under
            // "document_image_back"; `ColourNear` allows for re-encoding loss.
            Assert.Equal(SKColors.Orange, SKBitmap.Decode(back.Bytes).GetPixel(5, 5), new ColourNear());
            app.WaitFor(() => list.FindByName<ListView>("list").ItemsSource?.Cast<ValdaVex.Models.IdDocument>().Any(d => d.document_no == "NL7781234") == true, "the new document is listed");
            // The seeded document plus the new one.
            Assert.Equal(2, list.FindByName<ListView>("list").ItemsSource.Cast<object>().Count());
        }

        /// <summary>
        /// Treats two colours as equal when each of red, green and blue differs by less than 12;
        /// for example, orange (255,165,0) matches (250,160,5). The constant hash keeps hashing
        /// from separating colours that `Equals` treats as near.
        /// </summary>
        sealed class ColourNear : System.Collections.Generic.IEqualityComparer<SKColor>
        {
            public bool Equals(SKColor a, SKColor b) => Math.Abs(a.Red - b.Red) < 12 && Math.Abs(a.Green - b.Green) < 12 && Math.Abs(a.Blue - b.Blue) < 12;
            public int GetHashCode(SKColor c) => 0;
        }

        [Fact]
        public void CancellingTheCameraLeavesTheDocumentWithoutAPhotoAndSavingAsksForOne()
        {
            using var app = LoggedIn();
            var add = AddDocumentOfType(app, "Passport");
            app.Tap(app.WaitFor<DocGuidePage>().FindByName<Button>("btnAgree"));
            app.WaitFor<AddNewDocumentPage>();
            // No picked file is set up here, so the upload tap is expected to return without a
            // photo, as the asserts below check.
            app.Tap(add.FindByName<Button>("btnUpload"));
            // A fixed pause, because success means that nothing changes.
            app.Settle(500);
            Assert.False(add.FindByName<ImageEx>("img").IsVisible);
            Assert.True(add.FindByName<StackLayout>("btnImgStack").IsVisible);
            app.Tap(add.FindByName<Button>("btnSave"));
            app.WaitFor(() => app.LastAlert?.Title == T("error"), "the page asks for the photo");
            Assert.Equal(T("imgReq"), app.LastAlert.Message);
            // Neither an upload nor a document exists for the user, so saving stopped in the app.
            Assert.DoesNotContain(app.State.Uploads.Values, u => u.UserId == Ada(app).Id);
            Assert.DoesNotContain(app.State.Documents, d => d.UserId == Ada(app).Id);
        }

        [Fact]
        public void AProfilePicturePickedFromTheGalleryIsUploadedAndKeptForTheUser()
        {
            using var app = LoggedIn();
            app.Tap(app.Find<Button>("btnMore"));
            var more = app.WaitFor<MorePage>();
            Environment.SetEnvironmentVariable("VALDAVEX_PICK_FILE", Photo(app, "me.png", SKColors.Purple));
            // An alert whose cancel button reads the translated "pickPicture" text is answered
            // with that cancel button; every other alert is accepted.
            Screen.AlertAnswer = alert => alert.Cancel != T("pickPicture");
            // Opens the profile-picture choice by tapping the only SVG image on the More page that
            // has a gesture recognizer.
            app.TapGesture(AppDriver.Descendants(more).OfType<FFImageLoading.Svg.Forms.SvgCachedImage>().Single(i => i.GestureRecognizers.Count > 0));
            app.WaitFor(() => Ada(app).ProfilePicture != null, "the picture is saved for the user");
            // The user's stored picture resolves back to an upload and equals that upload's public
            // URL.
            Assert.Equal(Ada(app).ProfilePicture, app.State.UploadUrl(app.State.UploadByRef(Ada(app).ProfilePicture).Name));
            // The app's session copy gets the same URL, possibly after the server's, so the test
            // waits for it.
            app.WaitFor(() => Utils.User.user_profile_picture == Ada(app).ProfilePicture, "the app keeps the picture address");
            Assert.Equal(SKColors.Purple, SKBitmap.Decode(app.State.UploadByRef(Ada(app).ProfilePicture).Bytes).GetPixel(3, 3), new ColourNear());
        }

        [Fact]
        public void SavedCardsAreListedAndOneIsDeleted()
        {
            using var app = LoggedIn((s, u) =>
            {
                // `NextId` gives each seeded card its own id.
                s.Cards.Add(new Card { Id = s.NextId(), UserId = u.Id, Brand = "Visa", Last4 = "4242", Expiry = "12/29" });
                s.Cards.Add(new Card { Id = s.NextId(), UserId = u.Id, Brand = "Mastercard", Last4 = "5100", Expiry = "03/28" });
            });
            var page = OpenFromMore<CardsPage>(app, T("myCards"));
            var list = page.FindByName<StackLayout>("list");
            app.WaitFor(() => list.Children.Count == 2, "both cards are listed");
            // Finds the card view by the last four digits of the card number it is bound to.
            var visa = list.Children.OfType<CardView>().Single(c => ((ValdaVex.Models.CardData)c.BindingContext).card_no.EndsWith("4242"));
            // The next button stays hidden when the cards are opened from More.
            Assert.False(page.FindByName<Button>("btnNext").IsVisible);
            // Tapping the card's image starts the delete; the confirmation alert is answered by
            // the driver's default.
            app.TapGesture(visa.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("img"));
            app.WaitFor(() => list.Children.Count == 1, "the deleted card leaves the list");
            Assert.Equal(T("delCard"), app.LastAlert.Title);
            // Only the Mastercard remains on the server for the user.
            Assert.Equal("5100", Assert.Single(app.State.Cards, c => c.UserId == Ada(app).Id).Last4);
        }

        [Fact]
        public void ARemittanceCertificateForABeneficiaryOpensItsLinkInTheBrowser()
        {
            // Set inside the seed callback, which runs during `Launch`, so it already holds
            // Maria's id when it is read below.
            int mariaId = 0;
            using var app = LoggedIn((s, u) =>
            {
                var maria = s.AddBeneficiary(u, "Maria", "Santos", "+639171234567", "PH");
                var jose = s.AddBeneficiary(u, "Jose", "Reyes", "+639181234567", "PH");
                mariaId = maria.Id;
                // Each beneficiary gets one payment from two days ago, which falls inside the
                // certificate period asserted below; both then appear in the name dropdown.
                foreach (var b in new[] { maria, jose })
                    s.Payments.Add(new Payment { Id = s.NextId(), Code = s.NewTransactionCode(), UserId = u.Id, BeneficiaryId = b.Id, Country = "PH", Src = 100, Total = 103, Status = "T003", CreatedAt = DateTime.Now.AddDays(-2) });
            });
            var page = OpenFromMore<RemittanceCertificatePage>(app, T("remittanceCertificate"));
            var names = page.FindByName<MaterialDropdown>("txtNames");
            app.WaitFor(() => names.ItemsList?.Count == 2, "the paid beneficiaries are offered");
            app.Run(() => names.Text = "Maria Santos");
            app.Tap(page.FindByName<Button>("btnSave"));
            app.WaitFor(() => app.State.Certificates.Count == 1, "the certificate is made");
            var certificate = app.State.Certificates.Single();
            Assert.Equal(new[] { mariaId }, certificate.BeneficiaryIds);
            // The certificate covers seven days, from six days ago through today.
            Assert.Equal((DateTime.Today.AddDays(-6), DateTime.Today), (certificate.From, certificate.To));
            // The opened link is built from the server's public base, the certificate id and its
            // key.
            app.WaitFor(() => Browser.LastOpened == app.State.PublicBase + "/certificates/" + certificate.Id + "?key=" + certificate.Key, "the link opens in the browser");
        }

        [Fact]
        public void ACertificateForAPeriodWithoutPaidTransfersShowsTheServersMessage()
        {
            using var app = LoggedIn();
            var page = OpenFromMore<RemittanceCertificatePage>(app, T("remittanceCertificate"));
            var opened = Browser.LastOpened;
            app.WaitFor(() => page.FindByName<MaterialDropdown>("txtNames").ItemsList != null, "the beneficiaries are loaded");
            // The seeded user has no payments, so the server refuses and its message is shown
            // as-is.
            app.Tap(page.FindByName<Button>("btnSave"));
            app.WaitFor(() => app.LastAlert?.Title == T("error"), "the page shows the server's message");
            Assert.Equal("There are no paid transfers in this period.", app.LastAlert.Message);
            Assert.Empty(app.State.Certificates);
            Assert.Equal(opened, Browser.LastOpened);
        }
    }
}
