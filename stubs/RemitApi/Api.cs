// Stands in for the app's REST server (which cannot be had): the plumbing of its JSON API — the
// request as a handler sees it (body, caller, route values), the answer envelope
// Response {code, message, data, errors} the app deserializes with Newtonsoft, and the JSON shapes
// of the records in the field names the app's models read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RemitApi
{
    /// <summary>One request as a handler sees it.</summary>
    public sealed class Call
    {
        public HttpContext Http { get; private set; }
        public RemitState State { get; private set; }
        public JObject Body { get; private set; } = new JObject();
        public IFormCollection Form { get; private set; }
        public string Token { get; private set; }
        public User User { get; set; }

        public static async Task<Call> ReadAsync(HttpContext http, RemitState state)
        {
            var call = new Call { Http = http, State = state };
            var auth = http.Request.Headers["Authorization"].ToString();
            if (auth.StartsWith("token ", StringComparison.OrdinalIgnoreCase))
                call.Token = auth.Substring(6).Trim();
            else if (auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                call.Token = auth.Substring(7).Trim();

            if (http.Request.HasFormContentType)
            {
                call.Form = await http.Request.ReadFormAsync();
            }
            else if (http.Request.ContentLength != 0 && !HttpMethods.IsGet(http.Request.Method))
            {
                using (var reader = new StreamReader(http.Request.Body))
                {
                    var text = await reader.ReadToEndAsync();
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        try
                        {
                            if (JToken.Parse(text) is JObject o)
                                call.Body = o;
                        }
                        catch (JsonException)
                        {
                        }
                    }
                }
            }
            return call;
        }

        public string Route(string name) => Http.Request.RouteValues.TryGetValue(name, out var v) ? Uri.UnescapeDataString(v?.ToString() ?? "") : null;

        public string Query(string name)
        {
            var v = Http.Request.Query[name].ToString();
            return string.IsNullOrEmpty(v) ? null : v;
        }

        public string Header(string name)
        {
            var v = Http.Request.Headers[name].ToString();
            return string.IsNullOrEmpty(v) ? null : v;
        }

        JToken Find(string[] names)
        {
            foreach (var name in names)
            {
                var token = Body.GetValue(name, StringComparison.OrdinalIgnoreCase);
                if (token != null && token.Type != JTokenType.Null)
                    return token;
            }
            return null;
        }

        public bool Has(string name) => Body.GetValue(name, StringComparison.OrdinalIgnoreCase) != null;

        /// <summary>The first of the named body fields that is present, as text (trimmed; "" stays "").</summary>
        public string Str(params string[] names)
        {
            var token = Find(names);
            if (token == null || token is JContainer)
                return null;
            if (token.Type == JTokenType.Float)
                return ((double)token).ToString(CultureInfo.InvariantCulture);
            if (token.Type == JTokenType.Boolean)
                return (bool)token ? "true" : "false";
            return token.ToString().Trim();
        }

        /// <summary>Like Str, but blank text counts as missing.</summary>
        public string Text(params string[] names)
        {
            var s = Str(names);
            return string.IsNullOrWhiteSpace(s) ? null : s;
        }

        public decimal? Dec(params string[] names) => RemitState.ParseAmount(Str(names));

        public int? Int(params string[] names)
        {
            var s = Str(names);
            if (s == "true")
                return 1;
            if (s == "false")
                return 0;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : (int?)null;
        }

        /// <summary>A list field: an array of texts or of objects carrying an id (or name), or a comma list.</summary>
        public List<string> List(params string[] names)
        {
            var token = Find(names);
            var list = new List<string>();
            if (token is JArray array)
            {
                foreach (var item in array)
                {
                    if (item is JObject o)
                    {
                        var v = o.GetValue("id", StringComparison.OrdinalIgnoreCase) ?? o.GetValue("name", StringComparison.OrdinalIgnoreCase);
                        if (v != null && v.Type != JTokenType.Null)
                            list.Add(v.ToString());
                    }
                    else if (item.Type != JTokenType.Null)
                    {
                        list.Add(item.ToString());
                    }
                }
            }
            else if (token != null && !(token is JContainer))
            {
                list.AddRange(token.ToString().Split(',').Select(s => s.Trim()).Where(s => s.Length > 0));
            }
            return list;
        }

        public JObject Object(params string[] names) => Find(names) as JObject;
    }

    /// <summary>Field errors, keyed by request field, as the app's Response.errors reads them.</summary>
    public sealed class FieldErrors : Dictionary<string, List<string>>
    {
        public void Add(string field, string message)
        {
            if (!TryGetValue(field, out var list))
                this[field] = list = new List<string>();
            list.Add(message);
        }

        public string First => Values.First()[0];
    }

    /// <summary>The answer envelope: Response {code, message, status_code, data, errors}.</summary>
    public sealed class Reply
    {
        public int Code { get; set; } = 1000;
        public string Message { get; set; } = "OK";
        public object Data { get; set; }
        public Dictionary<string, List<string>> Errors { get; set; }
        public int Http { get; set; } = 200;
        /// <summary>When set, the answer is this HTML page instead of the envelope (links opened in a browser).</summary>
        public string Html { get; set; }

        public static Reply Ok(object data = null, string message = "OK") => new Reply { Data = data, Message = message };

        public static Reply Fail(string message, int code = 1003, Dictionary<string, List<string>> errors = null, object data = null) =>
            new Reply { Code = code, Message = message, Errors = errors, Data = data };

        public static Reply Field(string field, string message) => Fail(message, 1003, RemitState.Errors(field, message));

        public static Reply Invalid(FieldErrors errors) => Fail(errors.First, 1003, errors);

        public static Reply From(Refusal refusal) => Fail(refusal.Message, refusal.Code, refusal.Errors);

        public static Reply Unauthenticated() => new Reply { Code = 401, Message = "Unauthenticated.", Http = 401 };

        public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            DateFormatString = "yyyy-MM-ddTHH:mm:ss"
        });

        /// <summary>data is left out when there is none, so the app's JRaw stays null.</summary>
        public JObject ToJson()
        {
            var o = new JObject
            {
                ["code"] = Code,
                ["status_code"] = Http,
                ["message"] = Message
            };
            if (Data != null)
                o["data"] = Data is JToken t ? t : JToken.FromObject(Data, Serializer);
            if (Errors != null && Errors.Count > 0)
                o["errors"] = JToken.FromObject(Errors);
            return o;
        }
    }

    /// <summary>The records in the JSON shapes the app's models read.</summary>
    public static class Views
    {
        public static string Date(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        public static string Day(DateTime d) => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        public static object Country(CountryData c) => c == null ? null : new
        {
            id = c.Id,
            name = c.Name,
            iso2_code = c.Iso2,
            iso3_code = c.Iso3,
            iso_numeric_code = c.Numeric,
            dial_code = c.DialCode
        };

        public static object Colors(StatusData s) => new { bg_color = s.BgColor, color = s.Color, border_color = s.BorderColor };

        public static object User(RemitState state, User u, string token)
        {
            var country = state.Country(u.Country);
            return new
            {
                token,
                client_code = u.ClientCode,
                user_id = u.Id.ToString(),
                name = u.Name,
                first_name = u.FirstName ?? "",
                email = u.Email,
                phone = u.Phone ?? "",
                country = country?.Name ?? u.Country,
                iso2_code = country?.Iso2,
                iso3_code = country?.Iso3,
                user_iso_numeric_code = country?.Numeric,
                currency = country?.Currency ?? state.Settings.SendingCurrency,
                helpline = state.Settings.Helpline,
                ticket_id = u.ClientCode,
                privacy_url = state.PublicBase + state.Settings.PrivacyPath,
                wallet_url = state.PublicBase + state.Settings.WalletPath,
                user_profile_picture = u.ProfilePicture,
                privacy_flag = u.PrivacyFlag,
                rate_flag = u.RateFlag,
                wallet_flag = state.Settings.WalletPromotion,
                splash = new { status = state.Settings.SplashPath != null, payload = state.Settings.SplashPath == null ? null : state.PublicBase + state.Settings.SplashPath },
                otp = Otp(state, u),
                account = new
                {
                    status = u.Activated && !u.Blocked,
                    message = u.Blocked ? (u.BlockMessage ?? "Your account is under review. Please contact us.") : ""
                }
            };
        }

        public static object Otp(RemitState state, User u) => new
        {
            phone_verified_at = u.PhoneVerifiedAt == null ? null : Date(u.PhoneVerifiedAt.Value),
            message = u.PhoneVerified ? "Your mobile number is verified." : "Verify your mobile number to send money.",
            can_skip = !state.Settings.ForcePhoneVerification,
            force = state.Settings.ForcePhoneVerification,
            isVerifed = u.PhoneVerified
        };

        public static object Profile(RemitState state, User u) => new
        {
            first_name = u.FirstName,
            last_name = u.LastName,
            date_of_birth = u.DateOfBirth,
            phone = u.Phone,
            email = u.Email,
            nationality = state.Country(u.Nationality)?.Numeric,
            occupation = u.Occupation,
            gender = u.Gender,
            birth_place = state.Country(u.BirthPlace)?.Numeric,
            country = state.Country(u.AddressCountry)?.Numeric,
            street = u.Street,
            house = u.House,
            city = u.City,
            postal_code = u.PostalCode,
            birth_city = u.BirthCity,
            fiscal_code = u.FiscalCode,
            google_check = u.GoogleCheck,
            google_address = u.GoogleAddress,
            regex = new { fiscal_code = u.Country == "IT" ? "^[A-Za-z]{6}[0-9]{2}[A-Za-z][0-9]{2}[A-Za-z][0-9]{3}[A-Za-z]$" : "" }
        };

        public static object Beneficiary(RemitState state, Beneficiary b)
        {
            var country = state.Country(b.Country);
            var user = state.UserById(b.UserId);
            return new
            {
                beneficiary_id = b.Id.ToString(),
                first_name = b.FirstName ?? "",
                middle_name = b.MiddleName ?? "",
                last_name = b.LastName ?? "",
                document_no = b.DocumentNo ?? "",
                date_of_birth = b.DateOfBirth ?? "",
                email = b.Email ?? "",
                gender = b.Gender ?? "",
                country = country?.Name ?? "",
                birth_place = state.Country(b.BirthPlace)?.Name ?? "",
                iso2_code = country?.Iso2 ?? "",
                iso_numeric_code = country?.Numeric ?? "",
                address = b.Address ?? "",
                postal_code = b.PostalCode ?? "",
                city = b.City ?? "",
                birth_city = b.BirthCity ?? "",
                phone = b.Phone ?? "",
                relationship = b.Relationship ?? "",
                nationality = state.Country(b.Nationality)?.Numeric ?? "",
                cpf = b.Cpf ?? "",
                commercial_consent = b.CommercialConsent,
                sender_name = user?.Name ?? "",
                mno = b.Mno ?? "",
                mno_name = MnoName(state, b.Mno) ?? "",
                is_verify = b.Verified ? "t" : "f",
                name_disable_decision = b.NameLocked,
                receiver_status = b.Status
            };
        }

        public static string MnoName(RemitState state, string mno) =>
            string.IsNullOrWhiteSpace(mno) ? null : state.Data.Payers.Where(p => p.Mnos != null).SelectMany(p => p.Mnos).FirstOrDefault(m => m.Id == mno)?.Name ?? mno;

        public static object Bank(BeneficiaryBank b) => new
        {
            name = b.Name ?? "",
            branch = b.Branch ?? "",
            branch_code = b.BranchCode ?? "",
            account = b.Account ?? "",
            account_type = b.AccountType ?? "",
            iban = b.Iban ?? "",
            beneficiary_bank_id = b.Id.ToString(),
            disabled_message = "",
            account_verification = b.Verified,
            disabled = false
        };

        public static List<object> Fields(IEnumerable<FieldData> fields) => fields.Select(f => (object)new
        {
            name = f.Name,
            label = f.Label,
            is_required = f.IsRequired,
            regex = f.Regex ?? "",
            message = f.Message ?? "",
            disabled = f.Disabled
        }).ToList();

        public static object Payer(RemitState state, PayerData p) => new
        {
            payer_name = p.Name,
            payer_id = p.Id,
            beneficiary_id = (string)null,
            payer_method = p.Method,
            method_masking = p.Method,
            payer_currency = p.Currency,
            rate = (double)state.PayerRate(p),
            station_id = p.Station?.Id,
            station_name = p.Station?.Name,
            station_address = p.Station?.Address,
            guideline = p.Guideline ?? new JObject(),
            account_verification = new
            {
                verification = p.Verification,
                verification_endpoint = p.Method == "Bill Payment" ? "bill/validate" : "payer/account/verify"
            },
            group = p.Group ?? "",
            bill_url = state.PublicBase + "/static/payer-" + p.Id + ".svg",
            bill_sample_url = p.Method == "Bill Payment" ? state.PublicBase + "/static/bill-sample-" + p.Id + ".svg" : null,
            bill_caption = p.BillCaption,
            company_code = p.CompanyCode,
            country_id = state.Country(p.Country)?.Numeric
        };

        public static object Payment(RemitState state, Payment p)
        {
            var status = state.Status(p.Status);
            var payer = state.Payer(p.PayerId);
            var user = state.UserById(p.UserId);
            var payin = state.PayinMethod(p.PayinMethodId);
            var isCash = p.Method == "Cash";
            return new
            {
                id = p.Id.ToString(),
                transaction_code = p.Code,
                total_due = RemitState.Amount(p.Total),
                fee = (double)p.Fee,
                created_at = Date(p.CreatedAt),
                status = status.Name,
                sending_method = payin?.Name,
                beneficiary_name = p.BeneName,
                beneficiary_first_name = p.BeneFirstName ?? "",
                beneficiary_middle_name = p.BeneMiddleName ?? "",
                beneficiary_last_name = p.BeneLastName ?? "",
                beneficiary_phone = p.BenePhone ?? "",
                receiving_method = p.Method,
                method_masking = p.Method,
                station_address = p.StationAddress ?? "",
                dest_amount = RemitState.Amount(p.Dest),
                dest_currency = payer?.Currency,
                src_amount = RemitState.Amount(p.Src),
                src_currency = state.Settings.SendingCurrency,
                rate = RemitState.RateText(p.Rate),
                sending_reason = p.Reason,
                sender_name = user?.Name,
                receiving_country = state.Country(p.Country)?.Name,
                beneficiary_bank_name = p.BankName ?? "",
                beneficiary_bank_branch_name = p.BankBranch ?? "",
                beneficiary_bank_account = p.BankAccount ?? "",
                beneficiary_bank_iban = p.BankIban ?? "",
                payer_name = payer?.Name,
                notification = "",
                invoice_url = state.PublicBase + "/receipts/" + p.Code + "?key=" + p.ReceiptKey,
                status_name = status.Name,
                status_code = status.Code,
                status_color = status.Color,
                status_description = status.Description,
                mno_name = MnoName(state, p.Mno) ?? "",
                consumer_id = p.ConsumerId ?? "",
                coupon_id = p.CouponCode,
                transaction_details = new
                {
                    description = isCash ? "Pickup code" : "Transaction code",
                    code = isCash ? p.PickupCode : p.Code,
                    timeline = p.Timeline.Count > 0
                },
                nick = p.Nick ?? p.BeneName,
                payagain_message = p.Status == "T001" ? $"Pay {RemitState.Amount(p.TotalToPay)} {state.Settings.SendingCurrency} to send this transfer." : "",
                color_details = Colors(status),
                promotion = new
                {
                    coupon = p.DiscountKind == "coupon",
                    wallet = p.DiscountKind == "wallet",
                    promotion = p.PromotionId != null,
                    details = new
                    {
                        discount = (double)p.Discount,
                        is_fee = p.DiscountKind == "coupon" && state.Coupon(p.CouponCode)?.Kind == "fee",
                        orginal_prices = new
                        {
                            src_amount = RemitState.Amount(p.Src),
                            dest_amount = RemitState.Amount(p.Dest),
                            exchange_rate = RemitState.RateText(p.Rate),
                            transfer_fee = RemitState.Amount(p.Fee),
                            payment_gateway_fee = RemitState.Amount(p.GatewayFee),
                            total_due = RemitState.Amount(p.Total),
                            description = "",
                            discount_amount = RemitState.Amount(p.Discount)
                        }
                    }
                },
                can_edit_beneficiary = p.CanEditBeneficiary && new[] { "T001", "T002", "T003", "T004" }.Contains(p.Status) && p.Method != "Bill Payment" && p.Method != "Mobile Topup",
                middle_name_decision = false
            };
        }

        public static object StatusDetails(RemitState state, Payment p)
        {
            var status = state.Status(p.Status);
            return new
            {
                name = status.Name,
                code = status.Code,
                color_details = Colors(status),
                description = status.Description,
                can_edit_beneficiary = p.CanEditBeneficiary && new[] { "T001", "T002", "T003", "T004" }.Contains(p.Status)
            };
        }

        public static object Timeline(IEnumerable<TimelineEntry> entries) => entries.Select(t => new
        {
            name = t.Name,
            description = t.Description,
            date = Date(t.Date)
        }).ToList();

        /// <summary>The rate answer both calculators read (RateResponse / RateDataResponse).</summary>
        public static JObject Quote(RemitState state, Quote q)
        {
            var currency = state.Settings.SendingCurrency;
            var o = new JObject
            {
                ["src_amount"] = RemitState.Amount(q.Src),
                ["dest_amount"] = RemitState.Amount(q.Dest),
                ["exchange_rate"] = RemitState.RateText(q.Rate),
                ["transfer_fee"] = RemitState.Amount(q.Fee),
                ["payment_gateway_fee"] = RemitState.Amount(q.GatewayFee),
                ["total_due"] = RemitState.Amount(q.Total),
                ["src_currency"] = currency,
                ["dest_currency"] = q.Payer.Currency,
                ["promotion_applied"] = q.Promotion != null,
                ["discount_applied"] = q.DiscountApplied,
                ["source_of_funds"] = q.SourceOfFunds,
                ["description"] = Delivery(q.Payer.Method),
                ["mobile_topup"] = new JObject { ["src_amount"] = RemitState.Amount(q.EffSrc) },
                ["rules"] = new JObject
                {
                    ["status"] = q.RulesStatus,
                    ["restrict"] = q.RulesRestrict,
                    ["message"] = q.RulesMessage,
                    ["compliance_error_title"] = q.RulesTitle,
                    ["compliance_error_logo"] = state.PublicBase + "/static/compliance.svg"
                }
            };
            if (q.Promotion != null)
            {
                o["promotion_id"] = q.Promotion.Id;
                o["promotions"] = new JObject
                {
                    ["src_amount"] = RemitState.Amount(q.PromoSrc),
                    ["dest_amount"] = RemitState.Amount(q.PromoDest),
                    ["exchange_rate"] = RemitState.RateText(q.PromoRate),
                    ["transfer_fee"] = RemitState.Amount(state.FeeFor(q.Payer, q.PromoSrc)),
                    ["total_due"] = RemitState.Amount(q.PromoTotal),
                    ["payment_gateway_fee"] = RemitState.Amount(q.GatewayFee),
                    ["promotion_detail"] = new JObject { ["promotion_id"] = q.Promotion.Id, ["promotion_description"] = q.Promotion.Description }
                };
            }
            if (q.DiscountApplied)
            {
                o["discount"] = new JObject
                {
                    ["src_amount"] = RemitState.Amount(q.EffSrc),
                    ["dest_amount"] = RemitState.Amount(q.EffDest),
                    ["exchange_rate"] = RemitState.RateText(q.EffRate),
                    ["transfer_fee"] = RemitState.Amount(q.DiscFee),
                    ["payment_gateway_fee"] = RemitState.Amount(q.GatewayFee),
                    ["total_due"] = RemitState.Amount(q.DiscTotal),
                    ["description"] = q.DiscountDescription,
                    ["discount_amount"] = RemitState.Amount(q.DiscountAmount)
                };
                if (q.Coupon != null)
                {
                    o["coupon_code"] = q.Coupon.Code;
                    o["coupon_title"] = q.Coupon.Title;
                    o["coupon_message"] = q.Coupon.Description;
                }
            }
            else if (q.WalletBalance > 0)
            {
                var applicable = Math.Min(q.WalletBalance, q.EffTotal - 0.01m);
                o["wallet_packet"] = new JObject
                {
                    ["wallet_original_amount"] = (double)q.WalletBalance,
                    ["wallet_applied_amount"] = (double)RemitState.Money(applicable),
                    ["wallet_message"] = $"You have {RemitState.Amount(q.WalletBalance)} {currency} of credit. Use it on this transfer?"
                };
            }
            return o;
        }

        static string Delivery(string method)
        {
            switch (method)
            {
                case "Bank": return "Usually credited within one business day.";
                case "Cash": return "Ready for pickup within minutes of your payment.";
                case "Wallet": return "Credited to the wallet within minutes.";
                default: return "";
            }
        }

        public static object Notes(IEnumerable<PaymentNote> notes) => notes.Select(n => new
        {
            type = n.Type,
            note = n.Note,
            enter_by = n.EnteredBy,
            created_at = Date(n.CreatedAt),
            note_table = n.Table
        }).ToList();

        public static object Document(RemitState state, Document d)
        {
            d.Images.TryGetValue("document_image", out var image);
            d.Images.TryGetValue("document_image_back", out var back);
            d.Images.TryGetValue("document_image_front", out var front);
            return new
            {
                document_id = d.Id,
                document_no = d.DocumentNo,
                document_type = d.TypeId,
                document_type_name = d.TypeName,
                document_issuance_date = d.IssuanceDate,
                document_expiry_date = d.ExpiryDate,
                document_issuance_country = d.IssuanceCountry,
                document_issuance_authority = d.IssuanceAuthority,
                document_extension = image == null ? "" : Path.GetExtension(image).TrimStart('.').ToLowerInvariant(),
                document_is_primary = d.IsPrimary ? "1" : "0",
                created_at = Day(d.CreatedAt),
                is_poi = d.IsPoi,
                group = d.Group,
                document_image = image,
                document_image_back = back,
                document_image_front = front
            };
        }

        public static object Card(Card c) => new
        {
            reference_id = c.Id,
            card_type = c.Brand,
            card_no = "**** **** **** " + c.Last4,
            expiry_date = c.Expiry
        };
    }
}
