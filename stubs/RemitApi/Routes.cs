// Stands in for the app's REST server (which cannot be had): every sub-URL the app calls through
// RestClient.GetAsync/PostAsync/PostFileAsync, mapped under /api/, answering from the in-memory
// state, plus the pages its links open (payment gateway, receipts, certificates, uploads).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RemitApi
{
    /// <summary>Registers API routes: body read, caller resolved, state locked, envelope written.</summary>
    sealed class Registrar
    {
        readonly WebApplication app;
        readonly RemitState state;

        public Registrar(WebApplication app, RemitState state)
        {
            this.app = app;
            this.state = state;
        }

        public void Get(string pattern, Func<Call, Reply> handler, bool auth = true) => Add("GET", pattern, handler, auth);

        public void Post(string pattern, Func<Call, Reply> handler, bool auth = true) => Add("POST", pattern, handler, auth);

        void Add(string method, string pattern, Func<Call, Reply> handler, bool auth)
        {
            app.MapMethods("/api/" + pattern, new[] { method }, (RequestDelegate)(async ctx =>
            {
                var call = await Call.ReadAsync(ctx, state);
                Reply reply;
                lock (state.Sync)
                {
                    state.PublicBase = ctx.Request.Scheme + "://" + ctx.Request.Host;
                    call.User = state.UserByToken(call.Token);
                    if (auth && call.User == null)
                    {
                        reply = Reply.Unauthenticated();
                    }
                    else
                    {
                        try
                        {
                            reply = handler(call);
                        }
                        catch (Exception ex)
                        {
                            Console.Error.WriteLine($"RemitApi: {method} /api/{pattern} failed: {ex}");
                            reply = Reply.Fail("Something went wrong on our side. Please try again.");
                            reply.Http = 500;
                        }
                    }
                }
                if (reply.Html != null)
                {
                    ctx.Response.StatusCode = reply.Http;
                    ctx.Response.ContentType = "text/html; charset=utf-8";
                    await ctx.Response.WriteAsync(reply.Html);
                    return;
                }
                ctx.Response.StatusCode = reply.Http;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.WriteAsync(reply.ToJson().ToString(Formatting.None));
            }));
        }
    }

    public static partial class Routes
    {
        static readonly string[] PaidStatuses = { "T002", "T003", "T004", "T007", "T008" };

        public static void Map(WebApplication app, RemitState state)
        {
            var api = new Registrar(app, state);
            Account(api);
            Geo(api);
            Rates(api);
            Beneficiaries(api);
            Payments(api);
            Documents(api);
            Cards(api);
            Wallet(api);
            Pages(app, state);
        }

        static List<object> Items(IEnumerable<string> names) => names.Select((n, i) => (object)new { id = (i + 1).ToString(), name = n, icon = (string)null, group = (string)null }).ToList();

        /// <summary>A catalogue entry given by its id (1-based) or its name.</summary>
        static string ItemName(List<string> names, string idOrName)
        {
            if (string.IsNullOrWhiteSpace(idOrName))
                return null;
            var byName = names.FirstOrDefault(n => n.Equals(idOrName.Trim(), StringComparison.OrdinalIgnoreCase));
            if (byName != null)
                return byName;
            return int.TryParse(idOrName, out var i) && i >= 1 && i <= names.Count ? names[i - 1] : null;
        }

        static string Absolute(RemitState s, string link) => string.IsNullOrWhiteSpace(link) ? null : link.StartsWith("/") ? s.PublicBase + link : link;

        static string PasswordProblem(string password)
        {
            if (string.IsNullOrEmpty(password))
                return "The password field is required.";
            if (password.Length < 8)
                return "The password must be at least 8 characters.";
            if (!Regex.IsMatch(password, "[A-Za-z]") || !Regex.IsMatch(password, "[0-9]"))
                return "The password must contain letters and numbers.";
            return null;
        }

        static bool OlderThan(string version, string minimum)
        {
            if (string.IsNullOrWhiteSpace(version) || string.IsNullOrWhiteSpace(minimum))
                return false;
            return Version.TryParse(version, out var v) && Version.TryParse(minimum, out var m) && v < m;
        }

        #region Account

        static void Account(Registrar api)
        {
            api.Post("user/create", c =>
            {
                var s = c.State;
                var email = c.Text("email");
                var phone = c.Text("phone");
                var provider = c.Text("provider");
                var providerId = c.Text("provider_id");
                var social = provider != null && providerId != null;
                if (social && s.Users.Any(u => u.Provider == provider && u.ProviderId == providerId))
                    return Reply.Fail($"An account is already registered with this {provider} login. Please log in.", 1004);

                var errors = new FieldErrors();
                if (email == null)
                    errors.Add("email", "The email field is required.");
                else if (!RemitState.IsEmail(email))
                    errors.Add("email", "The email must be a valid email address.");
                else if (s.UserByEmail(email) != null)
                    errors.Add("email", "The email has already been taken.");
                if (phone == null)
                    errors.Add("phone", "The phone field is required.");
                else if (!RemitState.IsPhone(phone))
                    errors.Add("phone", "The phone number is not valid.");
                else if (s.Users.Any(u => RemitState.PhoneDigits(u.Phone) == RemitState.PhoneDigits(phone)))
                    errors.Add("phone", "The phone has already been taken.");
                var country = s.Country(c.Text("country_iso_code"));
                if (country == null || !country.Sending)
                    errors.Add("country_iso_code", country == null ? "The country field is required." : "We do not offer transfers from this country yet.");
                var receiving = s.Country(c.Text("send_to"));
                if (receiving == null || !receiving.Receiving)
                    errors.Add("send_to", receiving == null ? "Choose the country you send to." : "We do not send to this country yet.");
                var password = c.Str("password") ?? "";
                if (!social || password.Length > 0)
                {
                    var problem = PasswordProblem(password);
                    if (problem != null)
                        errors.Add("password", problem);
                    else if (c.Str("password_confirmation") != null && c.Str("password_confirmation") != password)
                        errors.Add("password", "The password confirmation does not match.");
                }
                User inviter = null;
                var referral = c.Text("referral_code");
                if (referral != null)
                {
                    inviter = s.Users.FirstOrDefault(u => u.ReferralCode.Equals(referral, StringComparison.OrdinalIgnoreCase));
                    if (inviter == null)
                        errors.Add("referral_code", "The referral code is not valid.");
                }
                if (errors.Count > 0)
                    return Reply.Invalid(errors);

                var user = s.AddUser(email, password.Length > 0 ? password : s.NewToken(), phone, country.Iso2, receiving.Iso2,
                    c.Text("first_name"), c.Text("last_name"), social);
                user.PromotionFlag = c.Int("promotion_flag") ?? 0;
                user.PrivacyFlag = 1;
                user.InvitedBy = inviter?.Id;
                user.AppToken = c.Text("app_token");
                user.DeviceInfo = c.Object("device_info");
                if (social)
                {
                    user.Provider = provider;
                    user.ProviderId = providerId;
                    s.Activate(user);
                    return Reply.Ok(new { user_id = user.Id.ToString(), email = user.Email }, "Your account has been created. You can now log in.");
                }
                return Reply.Ok(new { user_id = user.Id.ToString(), email = user.Email }, $"Your account has been created. We have sent an activation link to {user.Email}.");
            }, false);

            api.Post("user/login", c => Login(c, false), false);
            api.Post("v2/user/login/social", c => Login(c, true), false);

            api.Get("user/activate/{token}", c =>
            {
                var s = c.State;
                var token = c.Route("token");
                var user = s.Users.FirstOrDefault(u => u.ActivationToken != null && u.ActivationToken == token);
                Reply reply;
                if (user == null)
                {
                    reply = Reply.Fail("This activation link is invalid or has already been used.");
                }
                else
                {
                    s.Activate(user);
                    reply = Reply.Ok(null, "Your account has been activated. You can now log in.");
                }
                if (c.Query("format") != "json")
                    reply.Html = Page("Account activation", "<p>" + WebUtility.HtmlEncode(reply.Message) + "</p>");
                return reply;
            }, false);

            api.Post("user/send/otp/{type}", c => SendOtp(c, false));
            api.Post("user/resend/otp/{type}", c => SendOtp(c, true));

            api.Post("user/verify/otp/{type}", c =>
            {
                var s = c.State;
                var user = c.User;
                var type = (c.Route("type") ?? "").ToLowerInvariant();
                var otp = c.Text("otp", "code");
                if (otp == null)
                    return Reply.Field("otp", "Enter the code we sent you.");
                var pending = s.Otps.LastOrDefault(o => o.UserId == user.Id && o.Type == type && !o.Used);
                if (pending == null)
                    return Reply.Fail("Please request a new code first.");
                if (type == "sms" && c.Text("phone") != null && RemitState.PhoneDigits(c.Text("phone")) != RemitState.PhoneDigits(pending.Destination))
                    return Reply.Fail("This code was sent to another number. Please request a new code.");
                if (pending.ExpiresAt < DateTime.Now)
                    return Reply.Fail("The code has expired. Please request a new one.");
                if (pending.Attempts >= 5)
                    return Reply.Fail("Too many wrong codes. Please request a new one.");
                if (pending.Code != otp)
                {
                    pending.Attempts++;
                    return Reply.Fail("The verification code is not valid.");
                }
                pending.Used = true;
                if (type == "sms")
                {
                    s.VerifyPhone(user, pending.Destination);
                    user.EmailCodeVerified = false;
                    return Reply.Ok(Views.Otp(s, user), "Your mobile number is verified.");
                }
                user.EmailCodeVerified = true;
                return Reply.Ok(null, "Your code is verified. Enter your new mobile number.");
            });

            api.Post("user/password/forgot/link", c =>
            {
                var s = c.State;
                var email = c.Text("email");
                if (email == null)
                    return Reply.Field("email", "The email field is required.");
                var user = s.UserByEmail(email);
                if (user == null)
                    return Reply.Field("email", "We can't find a user with that e-mail address.");
                var token = new ResetToken { Token = s.NewToken(), UserId = user.Id, ExpiresAt = DateTime.Now.AddMinutes(s.Settings.ResetTtlMinutes) };
                s.ResetTokens.Add(token);
                s.SendEmail(user.Email, "Reset your password", "Open this link to choose a new password:", s.PublicBase + "/password/reset/" + token.Token);
                return Reply.Ok(null, "We have e-mailed your password reset link.");
            }, false);

            api.Get("user/password/verification/{token}", c =>
            {
                var token = ValidResetToken(c.State, c.Route("token"));
                return token == null ? Reply.Fail("This password reset link is invalid or has expired.") : Reply.Ok(null, "The link is valid. Choose a new password.");
            }, false);

            api.Post("user/password/reset/link", c =>
            {
                var s = c.State;
                var token = ValidResetToken(s, c.Text("token"));
                if (token == null)
                    return Reply.Fail("This password reset link is invalid or has expired.");
                var password = c.Str("password");
                var problem = PasswordProblem(password);
                if (problem != null)
                    return Reply.Field("password", problem);
                if (c.Str("password_confirmation") != password)
                    return Reply.Field("password_confirmation", "The password confirmation does not match.");
                var user = s.UserById(token.UserId);
                s.SetPassword(user, password);
                token.Used = true;
                s.Sessions.RemoveAll(x => x.UserId == user.Id);
                return Reply.Ok(null, "Your password has been reset. You can now log in.");
            }, false);

            api.Post("user/password/change", c =>
            {
                var s = c.State;
                var user = c.User;
                var errors = new FieldErrors();
                var old = c.Str("old_password");
                var password = c.Str("password");
                if (!s.CheckPassword(user, old))
                    errors.Add("old_password", "The current password is incorrect.");
                var problem = PasswordProblem(password);
                if (problem != null)
                    errors.Add("password", problem);
                else if (password == old)
                    errors.Add("password", "The new password must be different from the current one.");
                if (c.Str("password_confirmation") != password)
                    errors.Add("password_confirmation", "The password confirmation does not match.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                s.SetPassword(user, password);
                return Reply.Ok(null, "Your password has been changed.");
            });

            api.Get("v2/sender/profile/detail", c => Reply.Ok(new
            {
                profile_details = Views.Profile(c.State, c.User),
                profile_validation = Views.Fields(ProfileFields(c.State, c.User))
            }));

            api.Post("user/profile/update", c =>
            {
                var errors = ProfileErrors(c);
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                ApplyProfile(c);
                return Reply.Ok(null, "Your personal data has been updated.");
            });

            api.Post("user/address/update", c =>
            {
                var errors = AddressErrors(c);
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                ApplyAddress(c);
                return Reply.Ok(null, "Your address has been updated.");
            });

            api.Post("v2/payment/sender/profile/update", c =>
            {
                var errors = ProfileErrors(c);
                foreach (var e in AddressErrors(c))
                    errors[e.Key] = e.Value;
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                ApplyProfile(c);
                ApplyAddress(c);
                return Reply.Ok(null, "Your details have been saved.");
            });

            api.Post("v2/user/profile/update", c =>
            {
                var picture = c.Text("user_profile_picture", "profile_picture", "image");
                var upload = c.State.UploadByRef(picture);
                if (upload == null || upload.UserId != c.User.Id)
                    return Reply.Field("user_profile_picture", "Upload the picture first.");
                c.User.ProfilePicture = picture;
                return Reply.Ok(new { user_profile_picture = picture }, "Your picture has been updated.");
            });

            api.Get("user/preferences", c => Reply.Ok(Preferences(c.User)));

            api.Post("user/preferences", c =>
            {
                var user = c.User;
                var changed = false;
                if (c.Has("notification"))
                {
                    user.PromotionFlag = c.Int("notification") == 1 ? 1 : 0;
                    changed = true;
                }
                if (c.Has("promotion_flag"))
                {
                    user.PromotionFlag = c.Int("promotion_flag") == 1 ? 1 : 0;
                    changed = true;
                }
                if (c.Has("key"))
                {
                    // Preference 1 is the updated privacy notice: accepting it, with the
                    // promotions choice made on the same page.
                    if (c.Int("key") != 1)
                        return Reply.Fail("Unknown preference.");
                    user.PrivacyFlag = 1;
                    user.PromotionFlag = c.Int("value") == 1 ? 1 : 0;
                    changed = true;
                }
                if (c.Has("privacy_flag"))
                {
                    user.PrivacyFlag = c.Int("privacy_flag") == 1 ? 1 : 0;
                    changed = true;
                }
                if (c.Has("rate_flag"))
                {
                    user.RateFlag = c.Int("rate_flag") ?? 0;
                    changed = true;
                }
                if (c.Has("is_denied"))
                {
                    user.LocationDenied = c.Int("is_denied") == 1;
                    changed = true;
                }
                if (!changed)
                    return Reply.Fail("There is nothing to update.");
                return Reply.Ok(Preferences(user), "Your preferences have been saved.");
            });

            api.Post("device/notification", c =>
            {
                var token = c.Text("device_token");
                if (token == null)
                    return Reply.Field("device_token", "The device token is required.");
                c.User.DeviceToken = token;
                return Reply.Ok(null, "The device has been registered.");
            });

            api.Get("user/messages", c => Reply.Ok(c.State.Messages
                .Where(m => m.UserId == null || m.UserId == c.User.Id)
                .OrderByDescending(m => m.CreatedAt).ThenByDescending(m => m.Id)
                .Select(m => new
                {
                    id = m.Id,
                    title = m.Title,
                    body = m.Body,
                    logo = m.Logo ?? c.State.PublicBase + "/static/message.svg",
                    link = Absolute(c.State, m.Link),
                    created_at = Views.Day(m.CreatedAt)
                }).ToList()));

            api.Get("user/invite/friend", c =>
            {
                var s = c.State;
                var user = c.User;
                var invited = s.Users.Where(u => u.InvitedBy == user.Id).ToList();
                var accepted = invited.Count(u => s.Payments.Any(p => p.UserId == u.Id && p.PaidAt != null));
                var earned = s.Ledger.Where(l => l.UserId == user.Id && l.Amount > 0 && l.Narration.StartsWith("Invitation reward")).Sum(l => l.Amount);
                var currency = s.Settings.SendingCurrency;
                return Reply.Ok(new
                {
                    title = "Invite your friends",
                    message = $"Join me on ValdaVex to send money home. Sign up with my code {user.ReferralCode}: {s.PublicBase}/pages/invite?code={user.ReferralCode}",
                    description = $"Share your code. When a friend sends a first transfer, you both get {RemitState.Amount(s.Settings.ReferralBonus)} {currency}.",
                    code = user.ReferralCode,
                    amount_message = $"You have earned {RemitState.Amount(earned)} {currency} so far.",
                    status = new { accepted = accepted.ToString(), pending = (invited.Count - accepted).ToString() }
                });
            });

            api.Post("get/invited/customers", c =>
            {
                var s = c.State;
                var user = c.User;
                var from = RemitState.ParseDate(c.Str("from_date", "from"));
                var to = RemitState.ParseDate(c.Str("to_date", "to"));
                if (from != null && to != null && from > to)
                    return Reply.Field("from_date", "The start date must be before the end date.");
                var code = c.Text("promo_code");
                if (code != null && !code.Equals(user.ReferralCode, StringComparison.OrdinalIgnoreCase))
                    return Reply.Fail("This is not your invitation code.");
                var list = s.Users.Where(u => u.InvitedBy == user.Id && (from == null || u.CreatedAt.Date >= from) && (to == null || u.CreatedAt.Date <= to))
                    .OrderByDescending(u => u.CreatedAt)
                    .Select(u => new
                    {
                        sender_name = ((u.FirstName ?? "") + " " + (u.LastName ?? "")).Trim(),
                        country = s.Country(u.Country)?.Name,
                        country_iso2 = s.Country(u.Country)?.Iso2 ?? "",
                        phone = u.Phone,
                        email = u.Email,
                        gender = u.Gender,
                        qualified = s.Payments.Any(p => p.UserId == u.Id && p.PaidAt != null) ? "Yes" : "No",
                        trasaction_created = s.Payments.Any(p => p.UserId == u.Id) ? "Yes" : "No"
                    }).ToList();
                return Reply.Ok(new { invited_list = list });
            });

            api.Get("v2/user/promotions/{kind}", c =>
            {
                var s = c.State;
                var size = c.Route("kind") == "tab" ? "md" : "xs";
                var images = s.Data.Banners.Select(b => s.PublicBase + "/static/" + b.Image + "-" + size + ".svg").ToList();
                return Reply.Ok(new
                {
                    promotions = new
                    {
                        xs = images,
                        md = images,
                        links = s.Data.Banners.Select(b => Absolute(s, b.Link)).ToList()
                    }
                });
            }, false);

            api.Post("v2/user/feedback/add", c =>
            {
                var s = c.State;
                var errors = new FieldErrors();
                var satisfied = c.Text("is_satisfied");
                var message = c.Text("message");
                var file = c.Text("file");
                if (satisfied == null)
                    errors.Add("is_satisfied", "Tell us whether you are satisfied.");
                if (message == null)
                    errors.Add("message", "The message field is required.");
                if (file != null && s.UploadByRef(file)?.UserId != c.User.Id)
                    errors.Add("file", "Upload the picture first.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                s.Feedback.Add(new FeedbackEntry { UserId = c.User.Id, Satisfied = satisfied, Message = message, File = file, CreatedAt = DateTime.Now });
                return Reply.Ok(null, "Thank you for your feedback.");
            });

            api.Post("contact", c =>
            {
                var s = c.State;
                var message = c.Text("message");
                if (message == null)
                    return Reply.Field("message", "The message field is required.");
                var code = c.Text("transaction_code");
                Payment payment = null;
                if (code != null)
                {
                    payment = s.PaymentOf(c.User, code);
                    if (payment == null)
                        return Reply.Field("transaction_code", "The transfer was not found.");
                }
                var type = c.Text("type") ?? "GEN";
                s.Contacts.Add(new ContactRequest { UserId = c.User.Id, TransactionCode = payment?.Code, Type = type, Message = message, CreatedAt = DateTime.Now });
                if (payment != null)
                    payment.Notes.Add(new PaymentNote { Type = type == "MDR" ? "Modification request" : "Contact", Note = message, EnteredBy = c.User.Name, CreatedAt = DateTime.Now });
                return Reply.Ok(null, "Your request has been sent. We will get back to you soon.");
            });

            api.Get("v2/user/activity/transactions", c =>
            {
                var s = c.State;
                var payments = s.PaymentsOf(c.User);
                var months = Enumerable.Range(0, 6).Select(i => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-5 + i));
                return Reply.Ok(months.Select(m => new
                {
                    month = m.ToString("MMM", CultureInfo.InvariantCulture),
                    month_id = m.ToString("yyyy-MM", CultureInfo.InvariantCulture),
                    total = payments.Count(p => p.CreatedAt.Year == m.Year && p.CreatedAt.Month == m.Month)
                }).ToList());
            });

            api.Get("user/country", c =>
            {
                // Loopback callers have no location: a signed-in caller gets the account's
                // country, anyone else the configured default.
                var country = c.State.Country(c.User?.Country) ?? c.State.Country(c.State.Settings.DefaultGeoCountry);
                return Reply.Ok(new { iso2_code = country?.Iso2 });
            }, false);
        }

        static Reply Login(Call c, bool social)
        {
            var s = c.State;
            if (OlderThan(c.Header("App-Version"), s.Settings.MinAppVersion))
                return Reply.Fail("<p>A new version of the app is available.</p><p>Please update to continue.</p>", 1002);
            User user;
            if (social)
            {
                var provider = c.Text("provider");
                var providerId = c.Text("provider_id");
                if (provider == null || providerId == null)
                    return Reply.Fail("The social sign-in was not completed.");
                user = s.Users.FirstOrDefault(u => u.Provider == provider && u.ProviderId == providerId);
                if (user == null)
                    return Reply.Fail($"No account is linked to this {provider} login yet. Please register.", 1004);
            }
            else
            {
                var email = c.Text("email");
                var password = c.Str("password");
                var errors = new FieldErrors();
                if (email == null)
                    errors.Add("email", "The email field is required.");
                if (string.IsNullOrEmpty(password))
                    errors.Add("password", "The password field is required.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                user = s.UserByEmail(email);
                if (user == null || !s.CheckPassword(user, password))
                    return Reply.Fail("These credentials do not match our records.");
            }
            if (!user.Activated)
                return Reply.Fail("Your account is not activated yet. Please open the activation link we sent to your e-mail.");
            var session = s.Login(user, c.Header("Device-Id"));
            user.AppToken = c.Text("app_token") ?? user.AppToken;
            user.DeviceInfo = c.Object("device_info") ?? user.DeviceInfo;
            return Reply.Ok(Views.User(s, user, session.Token), "Welcome, " + user.Name + ".");
        }

        static Reply SendOtp(Call c, bool resend)
        {
            var s = c.State;
            var user = c.User;
            var type = (c.Route("type") ?? "").ToLowerInvariant();
            if (type != "sms" && type != "email")
                return Reply.Fail("Unknown verification channel.");
            string destination;
            if (type == "sms")
            {
                var phone = c.Text("phone");
                if (phone == null && resend)
                    phone = s.Otps.LastOrDefault(o => o.UserId == user.Id && o.Type == "sms")?.Destination;
                if (phone == null)
                    return Reply.Field("phone", "The phone field is required.");
                destination = "+" + RemitState.PhoneDigits(phone);
                if (!RemitState.IsPhone(destination))
                    return Reply.Field("phone", "The phone number is not valid.");
                if (s.Users.Any(u => u.Id != user.Id && u.PhoneVerified && RemitState.PhoneDigits(u.Phone) == RemitState.PhoneDigits(destination)))
                    return Reply.Field("phone", "This number is already registered with another account.");
                // A verified number is replaced only after the code sent by e-mail was confirmed.
                if (user.PhoneVerified && RemitState.PhoneDigits(user.Phone) != RemitState.PhoneDigits(destination) && !user.EmailCodeVerified)
                    return Reply.Fail("To change your verified number, first confirm the code we send to your e-mail.");
            }
            else
            {
                destination = user.Email;
            }
            if (resend && !s.Otps.Any(o => o.UserId == user.Id && o.Type == type && !o.Used))
                return Reply.Fail("Please request a code first.");
            foreach (var old in s.Otps.Where(o => o.UserId == user.Id && o.Type == type && !o.Used))
                old.Used = true;
            // The app's code boxes (OtpEntry) take four digits.
            var code = s.Digits(4);
            var ttl = s.Settings.OtpTtlMinutes;
            s.Otps.Add(new OtpCode { UserId = user.Id, Type = type, Destination = destination, Code = code, ExpiresAt = DateTime.Now.AddMinutes(ttl) });
            if (type == "sms")
                s.SendSms(destination, $"<#> your code is {code} - ValdaVex verification, valid for {ttl} minutes", code);
            else
                s.SendEmail(destination, "Your verification code", $"your code is {code} - ValdaVex verification, valid for {ttl} minutes", null, code);
            return Reply.Ok(null, (resend ? "We have sent a new code to " : "We have sent a code to ") + destination + ".");
        }

        static ResetToken ValidResetToken(RemitState s, string token) =>
            string.IsNullOrWhiteSpace(token) ? null : s.ResetTokens.FirstOrDefault(t => t.Token == token && !t.Used && t.ExpiresAt >= DateTime.Now);

        static object Preferences(User u) => new { promotion_flag = u.PromotionFlag, privacy_flag = u.PrivacyFlag, rate_flag = u.RateFlag };

        static List<FieldData> ProfileFields(RemitState s, User u)
        {
            // Once an identity document is on file, the name and birth date follow it.
            var locked = s.HasValidIdentity(u);
            return new List<FieldData>
            {
                new FieldData { Name = "first_name", Label = "First name", IsRequired = true, Disabled = locked },
                new FieldData { Name = "last_name", Label = "Last name", IsRequired = true, Disabled = locked },
                new FieldData { Name = "date_of_birth", Label = "Date of birth", IsRequired = true, Disabled = locked },
                new FieldData { Name = "nationality", Label = "Nationality", IsRequired = true },
                new FieldData { Name = "birth_place", Label = "Place of birth", IsRequired = true },
                new FieldData { Name = "occupation", Label = "Occupation", IsRequired = false },
                new FieldData { Name = "gender", Label = "Gender", IsRequired = false },
                new FieldData { Name = "fiscal_code", Label = "Fiscal code", IsRequired = false },
                new FieldData { Name = "birth_city", Label = "City of birth", IsRequired = false }
            };
        }

        static FieldErrors ProfileErrors(Call c)
        {
            var s = c.State;
            var user = c.User;
            var errors = new FieldErrors();
            var locked = s.HasValidIdentity(user);
            foreach (var f in new[] { ("first_name", "first name"), ("last_name", "last name"), ("date_of_birth", "date of birth"), ("nationality", "nationality"), ("birth_place", "place of birth") })
            {
                if (c.Text(f.Item1) == null)
                    errors.Add(f.Item1, $"The {f.Item2} field is required.");
            }
            var dob = c.Text("date_of_birth");
            if (dob != null)
            {
                var date = RemitState.ParseDate(dob);
                if (date == null)
                    errors.Add("date_of_birth", "The date of birth is not a valid date.");
                else if (date.Value.AddYears(18) > DateTime.Today)
                    errors.Add("date_of_birth", "You must be at least 18 years old.");
            }
            if (c.Text("nationality") != null && s.Country(c.Text("nationality")) == null)
                errors.Add("nationality", "Choose a valid nationality.");
            if (c.Text("birth_place") != null && s.Country(c.Text("birth_place")) == null)
                errors.Add("birth_place", "Choose a valid place of birth.");
            var fiscal = c.Text("fiscal_code");
            if (fiscal != null && user.Country == "IT" && !Regex.IsMatch(fiscal, "^[A-Za-z]{6}[0-9]{2}[A-Za-z][0-9]{2}[A-Za-z][0-9]{3}[A-Za-z]$"))
                errors.Add("fiscal_code", "The fiscal code is not valid.");
            if (locked)
            {
                if (c.Text("first_name") != null && !string.IsNullOrWhiteSpace(user.FirstName) && !c.Text("first_name").Equals(user.FirstName, StringComparison.OrdinalIgnoreCase))
                    errors.Add("first_name", "Your name follows your identity document and can no longer be changed here.");
                if (c.Text("last_name") != null && !string.IsNullOrWhiteSpace(user.LastName) && !c.Text("last_name").Equals(user.LastName, StringComparison.OrdinalIgnoreCase))
                    errors.Add("last_name", "Your name follows your identity document and can no longer be changed here.");
            }
            return errors;
        }

        static void ApplyProfile(Call c)
        {
            var s = c.State;
            var u = c.User;
            u.FirstName = c.Text("first_name");
            u.LastName = c.Text("last_name");
            u.DateOfBirth = c.Text("date_of_birth");
            u.Nationality = s.Country(c.Text("nationality"))?.Iso2;
            u.BirthPlace = s.Country(c.Text("birth_place"))?.Iso2;
            u.Occupation = c.Text("occupation") ?? u.Occupation;
            u.Gender = c.Text("gender") ?? u.Gender;
            u.FiscalCode = c.Text("fiscal_code")?.ToUpperInvariant() ?? u.FiscalCode;
            u.BirthCity = c.Text("birth_city") ?? u.BirthCity;
        }

        static FieldErrors AddressErrors(Call c)
        {
            var errors = new FieldErrors();
            var country = c.State.Country(c.Text("country"));
            if (c.Text("country") == null)
                errors.Add("country", "The country field is required.");
            else if (country == null)
                errors.Add("country", "Choose a valid country.");
            if (c.Text("city") == null)
                errors.Add("city", "The city field is required.");
            if (c.Text("street") == null)
                errors.Add("street", "The street field is required.");
            if (c.Text("postal_code") == null)
                errors.Add("postal_code", "The postal code field is required.");
            return errors;
        }

        static void ApplyAddress(Call c)
        {
            var u = c.User;
            u.AddressCountry = c.State.Country(c.Text("country"))?.Iso2;
            u.City = c.Text("city");
            u.Street = c.Text("street");
            u.House = c.Text("house");
            u.PostalCode = c.Text("postal_code");
            u.GoogleAddress = c.Text("google_address");
            u.GoogleCheck = c.Int("address_via_google") ?? 0;
        }

        #endregion

        #region Countries

        static void Geo(Registrar api)
        {
            api.Get("countries", c => Reply.Ok(c.State.Data.Countries.Select(Views.Country).ToList()), false);

            api.Get("countries/sending", c => Reply.Ok(c.State.Data.Countries.Where(x => x.Sending).Select(Views.Country).ToList()), false);

            api.Get("v2/countries/receiving", c => Reply.Ok(new
            {
                countries = c.State.Data.Countries.Where(x => x.Receiving).Select(Views.Country).ToList(),
                recent = RecentCountries(c.State, c.User).Select(Views.Country).ToList()
            }), false);

            api.Get("v2/birth-countries", c => Reply.Ok(new
            {
                birth_place = c.State.Data.Countries.Select(Views.Country).ToList(),
                recent = new[] { c.State.Country(c.User?.BirthPlace) }.Where(x => x != null).Select(Views.Country).ToList()
            }), false);

            api.Get("v2/nationalities", c =>
            {
                object Nationality(CountryData x) => new { id = x.Id, nationality = x.Nationality, country_code = x.Iso2, country_name = x.Name, iso_numeric_code = x.Numeric };
                return Reply.Ok(new
                {
                    nationalities = c.State.Data.Countries.Select(Nationality).ToList(),
                    recent = new[] { c.State.Country(c.User?.Nationality) }.Where(x => x != null).Select(Nationality).ToList()
                });
            }, false);

            api.Post("country/cities", c =>
            {
                var country = c.State.Country(c.Text("iso_numeric_code", "country_code", "country"));
                if (country == null)
                    return Reply.Field("iso_numeric_code", "Choose a country.");
                return Reply.Ok(country.Cities.Select(x => new { id = country.CityId(x), name = x }).ToList());
            }, false);

            api.Get("v2/rate/countries", c =>
            {
                var s = c.State;
                var last = s.PaymentsOf(c.User).FirstOrDefault();
                return Reply.Ok(new
                {
                    all = s.Data.Countries.Where(x => x.Receiving).Select(Views.Country).ToList(),
                    recent = RecentCountries(s, c.User).Select(Views.Country).ToList(),
                    recent_transaction = last == null ? null : ReuseData(s, last),
                    transaction_flow = s.Settings.TransactionFlow
                });
            });
        }

        static List<CountryData> RecentCountries(RemitState s, User user)
        {
            if (user == null)
                return new List<CountryData>();
            var list = s.PaymentsOf(user).Select(p => s.Country(p.Country)).Where(x => x != null).Distinct().ToList();
            if (list.Count == 0 && s.Country(user.SendTo) != null)
                list.Add(s.Country(user.SendTo));
            return list;
        }

        static object ReuseData(RemitState s, Payment p) => new
        {
            beneficiary_id = p.BeneficiaryId?.ToString(),
            station_id = p.StationId,
            sending_reason = p.Reason,
            send_amount = RemitState.Amount(p.Src),
            receive_amount = RemitState.Amount(p.Dest),
            receiving_method = p.Method,
            sending_method = p.PayinMethodId,
            receiving_country = s.Country(p.Country)?.Name,
            city_id = s.Payer(p.PayerId)?.Stations?.Where(x => x.Id == p.StationId).Select(x => s.Country(p.Country)?.CityId(x.City)).FirstOrDefault(),
            payer_id = p.PayerId,
            bank_id = p.BankId?.ToString(),
            utility_id = (p.Method == "Bill Payment" || p.Method == "Mobile Topup") ? p.BeneficiaryId?.ToString() : null,
            calculation_mode = p.CalcMode.ToString(),
            reuse_flag = CanRepeat(s, p)
        };

        // A transfer can be repeated as it was while its beneficiary is still active and its payer
        // is still offered for that country and method; otherwise the app opens the calculator.
        static bool CanRepeat(RemitState s, Payment p)
        {
            var payer = s.Payer(p.PayerId);
            return s.Beneficiaries.Any(b => b.Id == p.BeneficiaryId && b.UserId == p.UserId && b.Status == "Active")
                && payer != null && payer.Country == p.Country && payer.Method == p.Method;
        }

        #endregion
    }
}
