/*
 * Walks the app's account jobs end to end, each test starting from a fresh AppDriver: sign-up, the
 * activation link, login, the quick-login PIN, sleep and resume, password reset and change, phone
 * verification, logout and the social sign-in icons. A test finds page parts by name with Part,
 * acts through the driver (Tap, TapGesture, TypeInto, TypePin, OpenLink), then waits for a page or
 * a condition before asserting. Results are checked on the driver's server state (users, sessions,
 * outbox, SMS), on Utils and on Preferences and secure storage. A test that needs a server setup
 * passes it to the AppDriver constructor, and stored quick-login data is written after
 * construction but before Launch.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Android.Gms.Auth.Api.Phone;
using ValdaVex.Models;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // Account and sign-in jobs, each walked from the app's first page.
    public class AccountJobTests
    {
        /// <summary>
        /// Aliases of AppDriver's constants, so LogIn's defaults and the assertions use the same
        /// credentials as the driver.
        /// </summary>
        const string DemoEmail = AppDriver.DemoEmail;
        const string DemoPassword = AppDriver.DemoPassword;

        /// <summary>A named part of a page: its x:Name, or the field a page built in code keeps it in.</summary>
        static T Part<T>(Element page, string name) where T : class
        {
            // FindByName only finds XAML x:Name parts, so pages built in code fall back to a field
            // of that name, public or not; Assert.True turns a missing field into a failure that
            // names the part.
            var found = page.FindByName<T>(name);
            if (found != null)
                return found;
            var field = page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.True(field != null, name + " is on " + page.GetType().Name);
            return (T)field.GetValue(page);
        }

        /// <summary>Types into the inner Entry of one of the app's entry controls.</summary>
        static void TypeInto(AppDriver app, View control, string text) => app.Run(() => control.FindByName<Entry>("txt").Text = text);

        /// <summary>Types a four-digit PIN box by box, as the user does.</summary>
        static void TypePin(AppDriver app, OtpEntry pin, string digits) => app.Run(() =>
        {
            // Digit i goes into box "txt(i+1)", so "1234" fills txt1 with "1" and so on up to txt4
            // with "4".
            for (var i = 0; i < digits.Length; i++)
                pin.FindByName<Entry>("txt" + (i + 1)).Text = digits[i].ToString();
        });

        /// <summary>Start → Login → email and password → MainPage.</summary>
        static MainPage LogIn(AppDriver app, string email = DemoEmail, string password = DemoPassword) => app.LogIn(email, password);

        /// <summary>
        /// Unlike LogIn this starts on a LoginPage that is already shown, as it is after the
        /// activation link or a password reset.
        /// </summary>
        static MainPage LogInOnLoginPage(AppDriver app, string email, string password)
        {
            app.SubmitLogin(email, password);
            return app.WaitFor<MainPage>();
        }

        /// <summary>
        /// First throws when no Image on the page has a file source with that name, which fails the
        /// test.
        /// </summary>
        static Image Icon(Page page, string file) => AppDriver.Descendants(page).OfType<Image>().First(i => (i.Source as FileImageSource)?.File == file);

        /// <summary>Credentials and a PIN kept from an earlier session with quick access on.</summary>
        static void RememberQuickLogin(string pin = "1234")
        {
            // The test calls this after constructing AppDriver and before Launch, and each Wait
            // makes sure a value is stored before the app starts and reads it.
            Preferences.Set("quickAccess", true);
            SecureStorage.SetAsync("email", DemoEmail).Wait();
            SecureStorage.SetAsync("password", DemoPassword).Wait();
            SecureStorage.SetAsync("pinCode", pin).Wait();
        }

        static void SleepAndResume(AppDriver app, int minutesAsleep)
        {
            // SendSleep and SendResume are reached by reflection, and Type.EmptyTypes picks their
            // parameterless overloads; SleepAt is backdated between the two calls, so resuming
            // sees minutesAsleep minutes gone without any real wait: 31 gives a time 31 minutes
            // before now.
            app.Run(() => typeof(Application).GetMethod("SendSleep", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, Type.EmptyTypes).Invoke(Application.Current, null));
            Utils.SleepAt = DateTime.Now.AddMinutes(-minutesAsleep);
            app.Run(() => typeof(Application).GetMethod("SendResume", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, Type.EmptyTypes).Invoke(Application.Current, null));
            app.Settle();
        }

        /// <summary>Taps a menu row of the More page (the app's ImageButton wraps a Button).</summary>
        static void TapRow(AppDriver app, MorePage more, string name) => app.Tap(Part<ValdaVex.Controls.ImageButton>(more, name).FindByName<Button>("btn"));

        /// <summary>
        /// Goes from MainPage to MorePage through the More button and returns the page that
        /// appears.
        /// </summary>
        static MorePage OpenMore(AppDriver app, MainPage main)
        {
            app.Tap(Part<Button>(main, "btnMore"));
            return app.WaitFor<MorePage>();
        }

        [Fact]
        public void SignUpCreatesTheAccountAndShowsTheSuccessPage()
        {
            // The using declaration disposes the driver when the test ends.
            using var app = new AppDriver().Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnCreateAccount"));
            var page = app.WaitFor<SignupPage>();
            // Typing waits until the country chosen from the IP reads Italy, because the stored
            // country and phone prefix below depend on it.
            app.WaitFor(() => Part<ImageDropdown>(page, "txtCountry").Text == "Italy", "the IP country is chosen");
            TypeInto(app, Part<IconEntry>(page, "txtEmail"), "new.user@example.com");
            TypeInto(app, Part<PasswordEntry>(page, "txtPassword"), "Secret123");
            TypeInto(app, Part<IconNumber>(page, "txtPhone"), "312 345 6789");
            // The recipient country is set straight on the dropdown's Text instead of through a
            // pick.
            app.Run(() => Part<ImageDropdown>(page, "txtRecCountry").Text = "Philippines");
            app.Tap(Part<Button>(page, "btnSignup"));

            app.WaitFor<SuccessPage>();
            var user = app.State.UserByEmail("new.user@example.com");
            Assert.NotNull(user);
            // With Italy chosen, "312 345 6789" is stored as "+393123456789": the +39 prefix is
            // added and the spaces are dropped. Both countries are kept as two-letter codes, and
            // the new account starts not activated.
            Assert.Equal(("+393123456789", "IT", "PH", false), (user.Phone, user.Country, user.SendTo, user.Activated));
            // The activation mail in the outbox must carry the user's activation token in its
            // link.
            Assert.Contains(app.State.Outbox, m => m.Link != null && m.Link.Contains(user.ActivationToken));
        }

        [Fact]
        public void SignUpWithAnEmptyOrInvalidFieldShowsThePagesMessageAndSendsNothing()
        {
            using var app = new AppDriver().Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnCreateAccount"));
            var page = app.WaitFor<SignupPage>();
            app.WaitFor(() => Part<ImageDropdown>(page, "txtCountry").Text == "Italy", "the IP country is chosen");
            // The user count is taken before any submit, so the last assertion shows that neither
            // failed attempt created an account.
            var users = app.State.Users.Count;
            var email = Part<IconEntry>(page, "txtEmail");

            // Submitting with every field empty must put the required-field message on the email
            // control.
            app.Tap(Part<Button>(page, "btnSignup"));
            app.Settle();
            Assert.Equal((true, "This field is required"), (email.IsErrorVisible, email.ErrorText));

            TypeInto(app, email, "not-an-email");
            app.Tap(Part<Button>(page, "btnSignup"));
            app.Settle();
            Assert.Equal((true, "Please enter a valid email address"), (email.IsErrorVisible, email.ErrorText));
            // The page stays in place after both refusals.
            Assert.Same(page, app.Page);
            Assert.Equal(users, app.State.Users.Count);
        }

        [Fact]
        public void TheActivationLinkActivatesTheAccountOnTheLoginPage()
        {
            // The setup adds an unactivated user, and the test never calls Launch, so the app
            // starts from opening the link.
            using var app = new AppDriver(s => s.AddUser("fresh@example.com", "Secret123", "+393120000001", "IT", "PH", activated: false));
            app.OpenLink(app.State.LastLink); // the e-mailed link, tapped while the app is closed

            app.WaitFor<LoginPage>();
            app.WaitFor(() => app.LastAlert?.Message == "Your account has been activated. You can now log in.", "the activation is confirmed");
            Assert.True(app.State.UserByEmail("fresh@example.com").Activated);
            // The activated account can now log in with its own password.
            LogInOnLoginPage(app, "fresh@example.com", "Secret123");
            Assert.Equal("fresh@example.com", Utils.User.email);
        }

        [Fact]
        public void LogInKeepsTheCredentialsAndShowsTheMainPage()
        {
            using var app = new AppDriver().Launch();
            LogIn(app);
            Assert.Equal(DemoEmail, Utils.User.email);
            // The token held by Utils must be the one from that user's latest server session.
            Assert.Equal(Utils.User.token, app.State.Sessions.Last(s => s.UserId == app.State.UserByEmail(DemoEmail).Id).Token);
            // Login keeps the email and password in secure storage.
            Assert.Equal((DemoEmail, DemoPassword), (Utils.GetStorage("email"), Utils.GetStorage("password")));
        }

        [Fact]
        public void LogInWithAWrongPasswordShowsTheServersMessage()
        {
            using var app = new AppDriver().Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnLogin"));
            var login = app.WaitFor<LoginPage>();
            TypeInto(app, Part<IconEntry>(login, "txtEmail"), DemoEmail);
            TypeInto(app, Part<PasswordEntry>(login, "txtPassword"), "Wrong999");
            app.Tap(Part<Button>(login, "btnLogin"));

            // The alert text is the server's own refusal, and a failed login leaves no user in
            // Utils and no session on the server.
            app.WaitFor(() => app.LastAlert?.Message == "These credentials do not match our records.", "the server's message is shown");
            Assert.Same(login, app.Page);
            Assert.Null(Utils.User);
            Assert.Empty(app.State.Sessions);
        }

        [Fact]
        public void APinSetAfterLoginLogsInFromQuickLogin()
        {
            using var app = new AppDriver().Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnLogin"));
            var login = app.WaitFor<LoginPage>();
            // Ticking quick access before login is what sends the user to the PIN setup instead of
            // straight to MainPage.
            app.TapGesture(Part<ImageCheck>(login, "quickAccess"));
            TypeInto(app, Part<IconEntry>(login, "txtEmail"), DemoEmail);
            TypeInto(app, Part<PasswordEntry>(login, "txtPassword"), DemoPassword);
            app.Tap(Part<Button>(login, "btnLogin"));

            var create = app.WaitFor<SetPinPage>();
            TypePin(app, Part<OtpEntry>(create, "txtPin"), "1234");
            app.Tap(Part<Button>(create, "btnSave"));
            // The confirming step is a second SetPinPage instance, told apart from the first by
            // reference.
            var confirm = app.WaitFor<SetPinPage>(p => p != create);
            // "9999" differs from "1234", so the confirmation is refused and the test stays on the
            // confirming page for a retry.
            TypePin(app, Part<OtpEntry>(confirm, "txtPin"), "9999");
            app.Tap(Part<Button>(confirm, "btnSave"));
            app.WaitFor(() => app.LastAlert?.Message == "The PIN codes do not match", "the mismatch is refused");
            Assert.Same(confirm, app.Page);
            TypePin(app, Part<OtpEntry>(confirm, "txtPin"), "1234");
            app.Tap(Part<Button>(confirm, "btnSave"));
            app.WaitFor<MainPage>();
            // A confirmed PIN turns the quick-access flag on, stores the PIN and makes quick login
            // possible.
            Assert.True(Preferences.Get("quickAccess", false));
            Assert.Equal("1234", Utils.GetStorage("pinCode"));
            Assert.True(Utils.CanQuickLogin());
        }

        [Fact]
        public void TheNextStartOffersQuickLoginAndQuickAccessCanBeDisabledWithThePin()
        {
            using var app = new AppDriver();
            RememberQuickLogin();
            app.Launch();
            var quick = app.WaitFor<QuickLoginPage>();
            // No button is tapped: filling every box submits the PIN. The wrong "4321" must leave
            // the server with no session.
            TypePin(app, Part<OtpEntry>(quick, "txtPin"), "4321");
            app.WaitFor(() => app.LastAlert?.Message == "The PIN code is incorrect", "a wrong PIN is refused");
            Assert.Empty(app.State.Sessions);
            TypePin(app, Part<OtpEntry>(quick, "txtPin"), "1234");
            var main = app.WaitFor<MainPage>();

            TapRow(app, OpenMore(app, main), "btnSettings");
            var settings = app.WaitFor<SettingsPage>();
            Assert.True(Part<Switch>(settings, "switchQuickAccess").IsToggled);
            // Turning quick access off goes through a SetPinPage that asks for the current PIN.
            app.Tap(Part<Button>(settings, "btnQuickAccess"));
            var disable = app.WaitFor<SetPinPage>();
            TypePin(app, Part<OtpEntry>(disable, "txtPin"), "1234");
            app.Tap(Part<Button>(disable, "btnSave"));
            app.WaitFor<SettingsPage>();
            Assert.False(Preferences.Get("quickAccess", true));
            // Disabling quick access stores an empty PIN instead of removing the entry, and quick
            // login is no longer offered.
            Assert.Equal("", Utils.GetStorage("pinCode"));
            Assert.False(Utils.CanQuickLogin());
        }

        [Fact]
        public void ResumingAfterThirtyMinutesAsleepAsksForTheQuickLoginPin()
        {
            using var app = new AppDriver();
            RememberQuickLogin();
            app.Launch();
            TypePin(app, Part<OtpEntry>(app.WaitFor<QuickLoginPage>(), "txtPin"), "1234");
            var main = app.WaitFor<MainPage>();

            // After 5 minutes asleep the same MainPage stays on top; after 31 minutes the
            // quick-login page comes back in its sleep mode. The test name puts the limit at
            // thirty minutes, and only these two values are tried.
            SleepAndResume(app, 5);
            Assert.Same(main, app.Page);
            SleepAndResume(app, 31);
            var quick = app.WaitFor<QuickLoginPage>();
            Assert.True(quick.IsSleep);
        }

        [Fact]
        public void AForgottenPasswordIsResetFromTheEmailedLinkAndTheNewOneLogsIn()
        {
            using var app = new AppDriver().Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnLogin"));
            var login = app.WaitFor<LoginPage>();
            TypeInto(app, Part<IconEntry>(login, "txtEmail"), DemoEmail);
            // "Forgot password?" is a Label, so it is tapped through its gesture. The email is
            // typed only on the login page, and Continue on the next page is tapped without typing
            // anything.
            app.TapGesture(AppDriver.Descendants(login).OfType<Label>().First(l => l.Text == "Forgot password?"));
            var forgot = app.WaitFor<ForgotPasswordPage>();
            app.Tap(Part<Button>(forgot, "btnContinue"));
            app.WaitFor(() => app.LastAlert?.Message == "We have e-mailed your password reset link.", "the link is sent");
            app.WaitFor<LoginPage>();

            // This time the link is opened while the app runs, and it goes to the reset page.
            app.OpenLink(app.State.LastLink); // the e-mailed link, tapped while the app runs
            var reset = app.WaitFor<ResetPasswordPage>();
            TypeInto(app, Part<PasswordEntry>(reset, "txtPassword"), "Fresh5678");
            TypeInto(app, Part<PasswordEntry>(reset, "txtConfirmPassword"), "Fresh5678");
            app.Tap(Part<Button>(reset, "btnResetPassword"));
            app.Tap(Part<Button>(app.WaitFor<SuccessPage>(), "btnLogin"));
            LogInOnLoginPage(app, DemoEmail, "Fresh5678");
            // The server must accept the new password for that account.
            Assert.True(app.State.CheckPassword(app.State.UserByEmail(DemoEmail), "Fresh5678"));
        }

        [Fact]
        public void ChangingThePasswordFromSettingsUpdatesTheServerAndTheStoredPassword()
        {
            using var app = new AppDriver().Launch();
            var main = LogIn(app);
            TapRow(app, OpenMore(app, main), "btnSettings");
            app.Tap(Part<Button>(app.WaitFor<SettingsPage>(), "btnChangePass"));
            var page = app.WaitFor<ChangePasswordPage>();
            // The current password must match the stored one, and the new password is typed twice.
            TypeInto(app, Part<PasswordEntry>(page, "txtCurrentPassword"), DemoPassword);
            TypeInto(app, Part<PasswordEntry>(page, "txtNewPassword"), "Newer2468");
            TypeInto(app, Part<PasswordEntry>(page, "txtConfirmPassword"), "Newer2468");
            app.Tap(Part<Button>(page, "btnChangePass"));

            app.WaitFor(() => app.LastAlert?.Message == "Your password has been changed.", "the change is confirmed");
            app.WaitFor<SettingsPage>();
            Assert.True(app.State.CheckPassword(app.State.UserByEmail(DemoEmail), "Newer2468"));
            // After the change the new password replaces the stored one in secure storage.
            Assert.Equal("Newer2468", Utils.GetStorage("password"));
        }

        /// <summary>
        /// The setup makes the server demand phone verification and adds a user with an unverified
        /// number.
        /// </summary>
        static readonly Action<RemitApi.RemitState> UnverifiedPhone = s =>
        {
            s.Settings.ForcePhoneVerification = true;
            s.AddUser("phone@example.com", "Secret123", "+393123450000", "IT", "PH");
        };

        [Fact]
        public void ThePhoneIsVerifiedWithTheCodeSentBySmsAndAWrongCodeIsRefused()
        {
            using var app = new AppDriver(UnverifiedPhone).Launch();
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnLogin"));
            app.SubmitLogin("phone@example.com", "Secret123");
            var phone = app.WaitFor<PhoneVerificationPage>();
            // Verify is tapped only once the number label is filled, which shows the page has
            // loaded the user's number.
            app.WaitFor(() => !string.IsNullOrEmpty(Part<Span>(phone, "lblNumber").Text), "the number is shown");
            app.Tap(Part<Button>(phone, "btnVerify"));
            var verify = app.WaitFor<VerifyOTPPage>();
            // The code goes by SMS to the user's full number.
            Assert.Equal("+393123450000", app.State.LastSms.To);

            // Picks a code that cannot be the one sent: "1111" when the real code is "0000",
            // otherwise "0000".
            TypePin(app, Part<OtpEntry>(verify, "txtPin"), app.State.LastOtp == "0000" ? "1111" : "0000");
            app.WaitFor(() => app.LastAlert?.Message == "The verification code is not valid.", "a wrong code is refused");
            app.Tap(Part<Button>(verify, "btnResendOTP"));
            app.WaitFor(() => app.LastAlert?.Message == "We have sent a new code to +393123450000.", "a new code is sent");
            // Resending replaces the code, so LastOtp is read again after the resend.
            TypePin(app, Part<OtpEntry>(verify, "txtPin"), app.State.LastOtp);

            var verified = app.WaitFor<TransactionStatusPage>();
            Assert.True(app.State.UserByEmail("phone@example.com").PhoneVerified);
            // Verifying lets this session skip the OTP step.
            Assert.True(Utils.User.otp.can_skip);
            app.Tap(Part<Button>(verified, "btnSave")); // go back; More shows the number verified in this session
            // The badge is read from the MorePage reached after going back, and it must show the
            // number verified in this session.
            var badge = Part<ValdaVex.Controls.ImageButton>(OpenMore(app, app.WaitFor<MainPage>()), "btnNumber").FindByName<Button>("btnIsVerified");
            app.WaitFor(() => badge.Text == "Verified", "the number shows as verified");
        }

        [Fact]
        public void TheSmsRetrieverPutsTheCodeInTheFieldOnTheChangeNumberPath()
        {
            using var app = new AppDriver(s => s.AddUser("phone@example.com", "Secret123", "+393123450000", "IT", "PH")).Launch();
            var main = LogIn(app, "phone@example.com", "Secret123");
            TapRow(app, OpenMore(app, main), "btnNumber");
            var change = app.WaitFor<ChangeNumberPage>();
            var number = Part<MaterialNumber>(change, "txtNumber");
            // The stored "+393123450000" is shown split into the "+39" code and the spaced
            // national number.
            app.WaitFor(() => (number.Code, number.Text) == ("+39", "312 345 0000"), "the user's number is shown");
            app.Tap(Part<Button>(change, "btnVerify"));
            var verify = app.WaitFor<VerifyOTPPage>();

            // DeliverSms hands the SMS text to the retriever and must report that it was taken.
            Assert.True(SmsRetriever.DeliverSms(app.State.LastSms.Text));
            app.WaitFor(() => Part<OtpEntry>(verify, "txtPin").Text == app.State.LastOtp, "the code lands in the field");
            // Nothing is tapped after the code lands: filling the field is enough to verify the
            // phone.
            app.WaitFor(() => app.State.UserByEmail("phone@example.com").PhoneVerified, "the phone is verified");
        }

        [Fact]
        public void LogoutForgetsTheUserAndShowsTheStartPage()
        {
            using var app = new AppDriver().Launch();
            var main = LogIn(app);
            app.Tap(Part<Button>(OpenMore(app, main), "btnLogout"));

            app.WaitFor<StartPage>();
            // Logout clears the user held by Utils.
            Assert.Null(Utils.User);
        }

        [Fact]
        public void SocialSignInButtonsReachTheirStandInsAndTheAppStaysOnItsPage()
        {
            using var app = new AppDriver().Launch();
            // The toast count is taken first, so the last check shows that none of the taps raised
            // a toast.
            var toasts = Android.Widget.Toast.Shown.Count;
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnLogin"));
            var login = app.WaitFor<LoginPage>();
            // The Apple icon is hidden on both login and sign-up.
            Assert.False(Part<Image>(login, "btnApple").IsVisible);
            foreach (var icon in new[] { "facebook.png", "google.png" })
            {
                app.TapGesture(Icon(login, icon));
                app.Settle();
                Assert.Same(login, app.Page);
            }
            // Twitter's sign-in runs on its own page, which the refused request token leaves empty.
            app.TapGesture(Icon(login, "twitter.png"));
            var twitter = app.WaitFor<TwitterPage>();
            // The page counts as given up once its loader is hidden.
            app.WaitFor(() => !twitter.FindByName<Loader>("loader").IsVisible, "the Twitter page gave up");
            // PressBack is true because an activity is shown; the back press leaves the social
            // sign-in page for the login page.
            Assert.True(Screen.PressBack());
            app.WaitFor<LoginPage>();

            // A second back press goes from the login page to the start page.
            Assert.True(Screen.PressBack());
            app.Tap(Part<Button>(app.WaitFor<StartPage>(), "btnCreateAccount"));
            var signup = app.WaitFor<SignupPage>();
            Assert.False(Part<Image>(signup, "btnApple").IsVisible);
            foreach (var icon in new[] { "facebook.png", "google.png" })
            {
                app.TapGesture(Icon(signup, icon));
                app.Settle();
                Assert.Same(signup, app.Page);
                // The password field stays visible after each social tap.
                Assert.True(Part<PasswordEntry>(signup, "txtPassword").IsVisible);
            }
            Assert.Equal(toasts, Android.Widget.Toast.Shown.Count);
            // None of the social attempts opens a session on the server.
            Assert.Empty(app.State.Sessions);
        }
    }
}
