// Stands in for the app's REST server (which cannot be had): the money side of its API — payers,
// rates and fees, beneficiaries and their accounts, payments (creation, history, timeline, notes,
// cancellation, receipts), documents and uploads, saved cards, wallet — and the pages its links
// open: the payment gateway that redirects to the app's success or failed address, receipts,
// certificates, uploaded files.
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
using Newtonsoft.Json.Linq;

namespace RemitApi
{
    public static partial class Routes
    {
        static bool IsUtility(PayerData p) => p.Method == "Bill Payment" || p.Method == "Mobile Topup";

        #region Payers and rates

        static void Rates(Registrar api)
        {
            api.Post("rate/payers", c =>
            {
                var s = c.State;
                var country = s.Country(c.Text("country_code", "country"));
                if (country == null)
                    return Reply.Field("country_code", "Choose the country you send to.");
                var payers = s.Data.Payers.Where(p => p.Country == country.Iso2).OrderByDescending(s.PayerRate).ToList();
                if (payers.Count == 0)
                    return Reply.Fail($"We have no payout partners in {country.Name} yet.");
                return Reply.Ok(payers.Select(p => Views.Payer(s, p)).ToList());
            }, false);

            api.Post("rate/calculator", c =>
            {
                var s = c.State;
                var from = s.Country(c.Text("fromCtry"));
                if (from == null || !from.Sending)
                    return Reply.Field("fromCtry", "Choose the country you send from.");
                var to = s.Country(c.Text("toCtry"));
                if (to == null || !to.Receiving)
                    return Reply.Field("toCtry", "Choose the country you send to.");
                var payers = s.Data.Payers.Where(p => p.Country == to.Iso2 && !IsUtility(p)).ToList();
                if (payers.Count == 0)
                    return Reply.Fail($"We have no payout partners in {to.Name} yet.");
                var mode = (c.Text("calcMode") ?? "S").StartsWith("R", StringComparison.OrdinalIgnoreCase) ? 'R' : 'S';
                var src = c.Dec("fromsum");
                var dest = c.Dec("tosum");
                if ((mode == 'S' && src == null) || (mode == 'R' && dest == null))
                    return Reply.Field(mode == 'S' ? "fromsum" : "tosum", "Enter an amount.");
                decimal Effective(PayerData p) => s.PayerRate(p) + (s.PromotionFor(p)?.RateBonus ?? 0m);
                var best = payers.OrderByDescending(Effective).First();
                var payer = payers.FirstOrDefault(p => p.Id == c.Text("payerId")) ?? best;
                var q = s.Quote(payer, mode, src, dest, null, null, null, null, out var refusal);
                if (refusal != null)
                    return Reply.From(refusal);
                var data = Views.Quote(s, q);
                data["all_payer"] = JArray.FromObject(payers.Select(p => new
                {
                    company_name = p.Name,
                    company_id = p.Id,
                    buyer_id = p.Id,
                    company_method = p.Method,
                    method_masking = p.Method,
                    company_currency = p.Currency,
                    company_country = to.Name,
                    station_id = p.Station?.Id,
                    station_name = p.Station?.Name,
                    station_address = p.Station?.Address,
                    company_rate = RemitState.RateText(s.PayerRate(p)),
                    rate_after_network_spread = RemitState.RateText(s.PayerRate(p)),
                    network_rate = RemitState.RateText(s.Rates.TryGetValue(p.Currency, out var mid) ? mid : 0m),
                    partner_spread = RemitState.RateText(p.Spread),
                    network_spread = "0"
                }));
                data["high_rates"] = new JObject { ["payer_id"] = best.Id, ["rate"] = RemitState.RateText(s.PayerRate(best)) };
                return Reply.Ok(data);
            }, false);

            api.Post("rate/calculate", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("payer_id"));
                if (payer == null)
                    return Reply.Field("payer_id", "Choose a payout partner.");
                var mode = (c.Text("calculation_mode") ?? "S").StartsWith("R", StringComparison.OrdinalIgnoreCase) ? 'R' : 'S';
                decimal? fixedRate = null;
                if (payer.Method == "Mobile Topup" && c.Dec("mobile_topup_exchange_rate") > 0)
                    fixedRate = c.Dec("mobile_topup_exchange_rate");
                var q = s.Quote(payer, mode, c.Dec("src_amount"), c.Dec("dest_amount"), c.User, c.Text("coupon_code"), c.Dec("wallet_amount"), fixedRate, out var refusal);
                if (refusal != null)
                    return Reply.From(refusal);
                return Reply.Ok(Views.Quote(s, q));
            });

            api.Post("payment/payer/cities", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("payer_id"));
                if (payer == null)
                    return Reply.Field("payer_id", "Choose a payout partner.");
                var country = s.Country(payer.Country);
                var cities = payer.Stations != null ? payer.Stations.Select(x => x.City).Distinct().ToList() : country.Cities;
                return Reply.Ok(cities.Select(x => new { id = country.CityId(x), name = x }).ToList());
            }, false);

            api.Post("payment/payer/stations", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("payer_id"));
                if (payer == null)
                    return Reply.Field("payer_id", "Choose a payout partner.");
                var city = s.Country(payer.Country).CityName(c.Text("city_id"));
                var stations = payer.Station != null ? new List<StationData> { payer.Station }
                    : (payer.Stations ?? new List<StationData>()).Where(x => x.City.Equals(city ?? "", StringComparison.OrdinalIgnoreCase)).ToList();
                return Reply.Ok(stations.Select(x => new { station_id = x.Id, station_name = x.Name, station_address = x.Address }).ToList());
            }, false);

            api.Get("payer/banks/{payerId}", c =>
            {
                var payer = c.State.Payer(c.Route("payerId"));
                if (payer == null)
                    return Reply.Fail("Unknown payout partner.");
                if (payer.Banks == null)
                    return Reply.Ok(false);
                return Reply.Ok(payer.Banks.Select(b => new { id = b.Id, name = b.Name, suggestions = "", branches = b.Branches }).ToList());
            });

            api.Get("payer/banks/{payerId}/branches/{bankName}", c =>
            {
                var payer = c.State.Payer(c.Route("payerId"));
                // The app form-encodes the name into the path, so spaces arrive as '+'.
                var bankName = (c.Route("bankName") ?? "").Replace('+', ' ');
                var bank = payer?.Banks?.FirstOrDefault(b => b.Name.Equals(bankName, StringComparison.OrdinalIgnoreCase) || b.Id == bankName);
                if (bank == null)
                    return Reply.Fail("Unknown bank.");
                return Reply.Ok(bank.BranchList.Select(b => new { branch_name = b.Name, branch_code = b.Code }).ToList());
            });

            api.Get("beneficiary/mno/{payerId}", c =>
            {
                var payer = c.State.Payer(c.Route("payerId"));
                if (payer == null)
                    return Reply.Fail("Unknown payout partner.");
                return Reply.Ok((payer.Mnos ?? new List<MnoData>()).Select(m => new { id = m.Id, name = m.Name, icon = (string)null, group = (string)null }).ToList());
            });

            api.Post("payer/account/verify", VerifyAccount);

            api.Post("bill/validate", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("payer_id"));
                if (payer == null || payer.Method != "Bill Payment")
                    return Reply.Field("company_code", "Choose the company.");
                var errors = new FieldErrors();
                var consumer = c.Text("consumer_id");
                if (c.Text("company_code") != null && !c.Text("company_code").Equals(payer.CompanyCode, StringComparison.OrdinalIgnoreCase))
                    errors.Add("company_code", "The company code does not match the company.");
                if (consumer == null)
                    errors.Add("consumer_id", "The consumer number is required.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                var bill = s.Data.Bills.FirstOrDefault(b => b.CompanyCode.Equals(payer.CompanyCode, StringComparison.OrdinalIgnoreCase) && b.ConsumerId == consumer);
                if (bill == null)
                    return Reply.Field("consumer_id", "No open bill was found for this consumer number.");
                var bene = UtilityBeneficiary(s, c.User, payer, "bill", consumer, c.Text("first_name"), c.Text("last_name"), bill.Name);
                return Reply.Ok(new
                {
                    BeneficaryName = bill.Name,
                    Amount = RemitState.Amount(bill.Amount),
                    DueDate = Views.Date(DateTime.Today.AddDays(bill.DueInDays)),
                    AmountAfterDueDate = RemitState.Amount(bill.AmountAfterDue),
                    beneficiary_id = bene.Id.ToString()
                });
            });

            api.Post("topup/validate", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("payingagent", "payer_id"));
                if (payer == null || payer.Method != "Mobile Topup")
                    return Reply.Fail("Choose the mobile top-up service.");
                var number = "+" + RemitState.PhoneDigits(c.Text("consumer_number"));
                if (!RemitState.IsPhone(number))
                    return Reply.Field("consumer_number", "Enter the mobile number with its country code.");
                var carrier = payer.Carriers?.FirstOrDefault(x => x.Prefixes.Any(p => number.StartsWith(p)));
                if (carrier == null)
                    return Reply.Field("consumer_number", "This number does not belong to an operator we can top up.");
                var bene = UtilityBeneficiary(s, c.User, payer, "topup", number, c.Text("first_name"), c.Text("last_name"), null);
                return Reply.Ok(new
                {
                    BuyerCurrency = s.Settings.SendingCurrency,
                    CalcBy = "R",
                    CountryCode = payer.Country,
                    CurrencyCode = payer.Currency,
                    Products = Products(s, payer, carrier),
                    Carriers = payer.Carriers.Select(x => new { CarrierId = x.Id, CarrierName = x.Name, ProductType = x.ProductType, CarrierUrl = s.PublicBase + "/static/carrier-" + x.Id + ".svg" }).ToList(),
                    beneficiary_id = bene.Id.ToString(),
                    CarrierId = carrier.Id,
                    CarrierName = carrier.Name,
                    ProductType = carrier.ProductType,
                    CarrierUrl = s.PublicBase + "/static/carrier-" + carrier.Id + ".svg"
                });
            });

            api.Post("topup/get/products", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Text("pay_id", "payer_id"));
                var carrier = payer?.Carriers?.FirstOrDefault(x => x.Id == c.Text("carrier_id"));
                if (carrier == null)
                    return Reply.Fail("Choose the operator.");
                return Reply.Ok(Products(s, payer, carrier));
            });

            foreach (var kind in new[] { "topup", "bill" })
            {
                api.Get(kind + "/payment/reuse/{countryId}", c =>
                {
                    var s = c.State;
                    var country = s.Country(c.Route("countryId"));
                    return Reply.Ok(s.Beneficiaries.Where(b => b.UserId == c.User.Id && b.Kind == kind && (country == null || b.Country == country.Iso2))
                        .OrderByDescending(b => b.CreatedAt)
                        .Select(b => new
                        {
                            id = b.Id.ToString(),
                            nick = b.Nick,
                            payer_id = b.PayerId,
                            payer_name = s.Payer(b.PayerId)?.Name,
                            consumer_id = b.ConsumerId,
                            first_name = b.FirstName,
                            last_name = b.LastName
                        }).ToList());
                });
            }
        }

        static List<object> Products(RemitState s, PayerData payer, CarrierRecord carrier)
        {
            var rate = (double)s.PayerRate(payer);
            if (carrier.ProductType == 1)
            {
                return new List<object>
                {
                    new { ProductType = 1, ProductId = carrier.Id + "-FLEX", MinAmount = (double)carrier.Min, MaxAmount = (double)carrier.Max, ExchangeRate = rate, IsTaxApplied = false, IsDecimalAllowed = false, Commission = 0.0, CurrencyCode = payer.Currency }
                };
            }
            return carrier.Denominations.Select(d => (object)new
            {
                ProductType = carrier.ProductType,
                ProductId = carrier.Id + "-" + d.ToString(CultureInfo.InvariantCulture),
                MinAmount = (double)d,
                MaxAmount = (double)d,
                ExchangeRate = rate,
                IsTaxApplied = false,
                IsDecimalAllowed = false,
                Commission = 0.0,
                CurrencyCode = payer.Currency
            }).ToList();
        }

        static Beneficiary UtilityBeneficiary(RemitState s, User user, PayerData payer, string kind, string consumerId, string firstName, string lastName, string defaultName)
        {
            var bene = s.Beneficiaries.FirstOrDefault(b => b.UserId == user.Id && b.Kind == kind && b.PayerId == payer.Id && b.ConsumerId == consumerId);
            if (bene == null)
            {
                var parts = (defaultName ?? "").Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                bene = new Beneficiary
                {
                    Id = s.NextId(),
                    UserId = user.Id,
                    Kind = kind,
                    PayerId = payer.Id,
                    ConsumerId = consumerId,
                    Country = payer.Country,
                    FirstName = firstName ?? parts.ElementAtOrDefault(0),
                    LastName = lastName ?? parts.ElementAtOrDefault(1),
                    Phone = kind == "topup" ? consumerId : null,
                    Verified = true,
                    CreatedAt = DateTime.Now
                };
                s.Beneficiaries.Add(bene);
            }
            else
            {
                bene.FirstName = firstName ?? bene.FirstName;
                bene.LastName = lastName ?? bene.LastName;
            }
            var name = ((bene.FirstName ?? "") + " " + (bene.LastName ?? "")).Trim();
            bene.Nick = name.Length > 0 ? name : consumerId;
            return bene;
        }

        /// <summary>
        /// The payer's account check (its verification_endpoint): a bank account is looked up in
        /// the partner's register, a wallet number must be a mobile number of the payer's country.
        /// </summary>
        static Reply VerifyAccount(Call c)
        {
            var s = c.State;
            var payer = s.Payer(c.Text("payer_id", "payer_Id"));
            if (payer == null)
                return Reply.Fail("Unknown payout partner.");
            var name = (c.Text("beneficiary_name") ?? "").Trim();
            var account = c.Text("account_no", "account_number", "account");
            var wallet = c.Text("receiver_number", "phone", "wallet_id");
            object Result(bool verified, string title, string messageTitle, string description) => new
            {
                is_verified = verified,
                account_title = title,
                message_title = messageTitle,
                message_description = description,
                warning_message = verified ? "" : description,
                service_error = false,
                partner_reference_code = verified ? "PR" + s.Digits(10) : null,
                proceed_decision = (bool?)null
            };
            if (account != null)
            {
                account = account.Replace(" ", "");
                if (!string.IsNullOrEmpty(payer.AccountRegex) && !Regex.IsMatch(account, payer.AccountRegex))
                    return Reply.Ok(Result(false, null, "Account number not valid", $"{payer.Name} accounts have another format. Please check the number."));
                var registered = s.Data.VerifiedAccounts.FirstOrDefault(a => a.PayerId == payer.Id && a.Account == account);
                if (registered == null)
                    return Reply.Ok(Result(false, null, "Account not found", "The bank could not find this account. Please check the number."));
                foreach (var bank in s.Beneficiaries.Where(b => b.UserId == c.User.Id).SelectMany(b => b.Banks).Where(b => b.PayerId == payer.Id && b.Account == account))
                    bank.Verified = true;
                return Reply.Ok(Result(true, registered.Holder, "Check the recipient's name",
                    $"The bank holds this account under the name {registered.Holder}. Use this name instead of {name}?"));
            }
            if (wallet != null)
            {
                var number = "+" + RemitState.PhoneDigits(wallet);
                var country = s.Country(payer.Country);
                if (!RemitState.IsPhone(number) || !number.StartsWith(country.DialCode))
                    return Reply.Ok(Result(false, null, "Wallet not found", $"Enter a {country.Name} mobile number registered with the wallet."));
                var bene = s.BeneficiaryOf(c.User, c.Text("beneficiary_id", "receiver_beneficiary_id"));
                if (bene != null)
                    bene.Verified = true;
                return Reply.Ok(Result(true, name, "Check the recipient's name", "The wallet is registered to this name."));
            }
            return Reply.Fail("Enter the account or wallet number to check.");
        }

        #endregion

        #region Beneficiaries

        static object Guideline => new
        {
            name = "Enter the name exactly as it appears on the recipient's ID.",
            phone = "The recipient receives an SMS when the money is on its way."
        };

        static List<FieldData> BeneficiaryFieldsFor(RemitState s, PayerData payer)
        {
            var fields = s.Data.BeneficiaryFields.Select(f => new FieldData { Name = f.Name, Label = f.Label, IsRequired = f.IsRequired, Regex = f.Regex, Message = f.Message }).ToList();
            if (payer?.Method == "Wallet")
                fields.Add(new FieldData { Name = "mno", Label = "Wallet provider", IsRequired = true, Message = "Choose the wallet provider." });
            return fields;
        }

        static List<FieldData> BankFieldsFor(RemitState s, PayerData payer) => s.Data.BankFields.Select(f => new FieldData
        {
            Name = f.Name,
            Label = f.Label,
            IsRequired = f.IsRequired,
            Regex = f.Name == "account" && !string.IsNullOrEmpty(payer?.AccountRegex) ? payer.AccountRegex : f.Regex,
            Message = f.Message
        }).ToList();

        static void Beneficiaries(Registrar api)
        {
            api.Get("beneficiaries", c =>
            {
                var s = c.State;
                var status = c.Query("receiver_status");
                var list = s.Beneficiaries.Where(b => b.UserId == c.User.Id && b.Kind == "person"
                        && (string.IsNullOrWhiteSpace(status) || b.Status.Equals(status, StringComparison.OrdinalIgnoreCase)))
                    .OrderBy(b => b.FirstName).ThenBy(b => b.LastName).ToList();
                return Reply.Ok(new
                {
                    beneficiaries = list.Select(b => Views.Beneficiary(s, b)).ToList(),
                    fields = Views.Fields(BeneficiaryFieldsFor(s, null)),
                    bank_fields = Views.Fields(BankFieldsFor(s, null)),
                    beneficiary_guideline = Guideline
                });
            });

            api.Get("beneficiaries/{payerId}", c =>
            {
                var s = c.State;
                var payer = s.Payer(c.Route("payerId"));
                if (payer == null)
                    return Reply.Fail("Unknown payout partner.");
                var list = s.Beneficiaries.Where(b => b.UserId == c.User.Id && b.Kind == "person" && b.Status == "Active" && b.Country == payer.Country)
                    .OrderBy(b => b.FirstName).ThenBy(b => b.LastName).ToList();
                return Reply.Ok(new
                {
                    beneficiaries = list.Select(b => Views.Beneficiary(s, b)).ToList(),
                    fields = Views.Fields(BeneficiaryFieldsFor(s, payer)),
                    bank_fields = Views.Fields(BankFieldsFor(s, payer)),
                    beneficiary_guideline = Guideline
                });
            });

            api.Post("beneficiary/create", c => SaveBeneficiary(c, false));
            api.Post("beneficiary/update", c => SaveBeneficiary(c, true));
            api.Post("v2/bank/beneficiary/add", c => SaveBankBeneficiary(c, false));
            api.Post("v2/bank/beneficiary/update", c => SaveBankBeneficiary(c, true));

            api.Post("beneficiary/banks", c =>
            {
                var s = c.State;
                var bene = s.BeneficiaryOf(c.User, c.Text("beneficiary_id"));
                if (bene == null)
                    return Reply.Fail("The beneficiary was not found.");
                var payer = s.Payer(c.Text("payer_id"));
                return Reply.Ok(new
                {
                    beneficiary_banks = bene.Banks.Where(b => payer == null || b.PayerId == payer.Id).Select(Views.Bank).ToList(),
                    fields = Views.Fields(BankFieldsFor(s, payer))
                });
            });

            api.Get("beneficiary/relationships", c => Reply.Ok(Items(c.State.Data.Relationships)));

            api.Post("beneficiary/log/add", c =>
            {
                var entry = (JObject)c.Body.DeepClone();
                entry["user_id"] = c.User.Id;
                entry["logged_at"] = Views.Date(DateTime.Now);
                c.State.BeneficiaryLogs.Add(entry);
                return Reply.Ok(null, "Logged.");
            });

            api.Post("beneficiary/update/name", c =>
            {
                var s = c.State;
                var bene = s.BeneficiaryOf(c.User, c.Text("bene_id", "beneficiary_id"));
                if (bene == null)
                    return Reply.Fail("The beneficiary was not found.");
                var name = c.Text("name");
                if (name == null)
                    return Reply.Field("name", "The name field is required.");
                if (s.LooksCommercial(name) && c.Str("commercial_consent") != "true")
                    return Reply.Fail(CommercialMessage, 1001);
                var index = name.LastIndexOf(' ');
                bene.FirstName = index > 0 ? name.Substring(0, index).Trim() : name;
                bene.MiddleName = "";
                bene.LastName = index > 0 ? name.Substring(index + 1) : "NA";
                bene.NameLocked = true;
                bene.CommercialConsent = c.Text("commercial_consent") ?? bene.CommercialConsent;
                return Reply.Ok(Views.Beneficiary(s, bene), "The beneficiary's name has been updated.");
            });

            api.Post("v2/beneficiary/name/update", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Text("id", "transaction_code"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                if (!payment.CanEditBeneficiary || !new[] { "T001", "T002", "T003", "T004" }.Contains(payment.Status))
                    return Reply.Fail("The recipient of this transfer can no longer be changed.");
                var errors = NameErrors(s, c);
                var phone = c.Text("phone");
                if (phone == null || !RemitState.IsPhone(phone))
                    errors.Add("phone", "Enter the number with its country code.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                if (s.LooksCommercial(c.Text("first_name"), c.Text("middle_name"), c.Text("last_name")) && c.Str("commercial_consent") != "true")
                    return Reply.Fail(CommercialMessage, 1001);
                var before = payment.BeneName.Trim() + ", " + payment.BenePhone;
                payment.BeneFirstName = c.Text("first_name");
                payment.BeneMiddleName = c.Text("middle_name") ?? "";
                payment.BeneLastName = c.Text("last_name");
                payment.BenePhone = phone;
                payment.CanEditBeneficiary = false;
                var bene = payment.BeneficiaryId == null ? null : s.Beneficiaries.FirstOrDefault(b => b.Id == payment.BeneficiaryId);
                if (bene != null)
                {
                    bene.FirstName = payment.BeneFirstName;
                    bene.MiddleName = payment.BeneMiddleName;
                    bene.LastName = payment.BeneLastName;
                    bene.Phone = phone;
                }
                s.AddTimeline(payment, "Recipient details changed", $"The recipient was changed from {before} to {payment.BeneName.Trim()}, {phone}.");
                payment.Notes.Add(new PaymentNote { Type = "Amendment", Note = $"Recipient changed from {before} to {payment.BeneName.Trim()}, {phone}.", EnteredBy = c.Text("changed_by") ?? c.User.Name, CreatedAt = DateTime.Now });
                return Reply.Ok(Views.StatusDetails(s, payment), "The recipient's details have been changed.");
            });

            api.Get("v2/get/user/beneficiaries", c =>
            {
                var s = c.State;
                var paidTo = s.Payments.Where(p => p.UserId == c.User.Id && PaidStatuses.Contains(p.Status) && p.BeneficiaryId != null).Select(p => p.BeneficiaryId.Value).ToHashSet();
                return Reply.Ok(s.Beneficiaries.Where(b => b.UserId == c.User.Id && paidTo.Contains(b.Id))
                    .Select(b => new { id = b.Id.ToString(), name = b.Name, icon = (string)null, group = (string)null }).ToList());
            });
        }

        const string CommercialMessage = "The recipient's name looks like a business. Transfers are for personal purposes only: proceed only if this is a person or you agree to send to this business.";

        static FieldErrors NameErrors(RemitState s, Call c)
        {
            var errors = new FieldErrors();
            var letters = new Regex("^[A-Za-zÀ-ÿ' .-]{1,40}$");
            foreach (var f in new[] { ("first_name", "first name"), ("last_name", "last name") })
            {
                var v = c.Text(f.Item1);
                if (v == null)
                    errors.Add(f.Item1, $"The {f.Item2} field is required.");
                else if (!letters.IsMatch(v))
                    errors.Add(f.Item1, $"The {f.Item2} may only contain letters.");
            }
            var middle = c.Text("middle_name");
            if (middle != null && !letters.IsMatch(middle))
                errors.Add("middle_name", "The middle name may only contain letters.");
            return errors;
        }

        /// <summary>beneficiary/create and beneficiary/update (the beneficiaries list).</summary>
        static Reply SaveBeneficiary(Call c, bool update)
        {
            var s = c.State;
            Beneficiary bene = null;
            if (update)
            {
                bene = s.BeneficiaryOf(c.User, c.Text("beneficiary_id"));
                if (bene == null)
                    return Reply.Fail("The beneficiary was not found.");
            }
            var errors = NameErrors(s, c);
            var phone = c.Text("phone");
            CountryData country = null;
            if (phone == null || !RemitState.IsPhone(phone))
            {
                errors.Add("phone", "Enter the number with its country code.");
            }
            else
            {
                country = s.CountryByPhone(phone);
                if (country == null || !country.Receiving)
                    errors.Add("phone", "Enter a number in a country we send to.");
            }
            var relationship = s.RelationshipId(c.Text("relationship"));
            if (relationship == null)
                errors.Add("relationship", "Choose the relationship.");
            if (c.Text("date_of_birth") != null && RemitState.ParseDate(c.Text("date_of_birth")) == null)
                errors.Add("date_of_birth", "The date of birth is not a valid date.");
            if (errors.Count > 0)
                return Reply.Invalid(errors);
            if (!update && s.LooksCommercial(c.Text("first_name"), c.Text("middle_name"), c.Text("last_name")) && c.Str("commercial_consent") != "true")
                return Reply.Fail(CommercialMessage, 1001);
            if (bene == null)
            {
                bene = new Beneficiary { Id = s.NextId(), UserId = c.User.Id, CreatedAt = DateTime.Now, CommercialConsent = c.Text("commercial_consent") };
                s.Beneficiaries.Add(bene);
            }
            bene.FirstName = c.Text("first_name");
            bene.MiddleName = c.Text("middle_name") ?? "";
            bene.LastName = c.Text("last_name");
            bene.Phone = phone;
            bene.Country = country.Iso2;
            bene.Relationship = relationship;
            bene.DateOfBirth = c.Text("date_of_birth") ?? bene.DateOfBirth;
            bene.Gender = c.Text("gender") ?? bene.Gender;
            bene.BirthPlace = s.Country(c.Text("birth_place"))?.Iso2 ?? bene.BirthPlace;
            bene.BirthCity = c.Text("birth_city") ?? bene.BirthCity;
            bene.Status = (c.Text("receiver_status") ?? bene.Status).Equals("Inactive", StringComparison.OrdinalIgnoreCase) ? "Inactive" : "Active";
            return Reply.Ok(Views.Beneficiary(s, bene), update ? "The beneficiary has been updated." : "The beneficiary has been added.");
        }

        /// <summary>v2/bank/beneficiary/add|update: the recipient of a transfer, with the bank account for bank payouts.</summary>
        static Reply SaveBankBeneficiary(Call c, bool update)
        {
            var s = c.State;
            var payer = s.Payer(c.Text("payer_id"));
            if (payer == null)
                return Reply.Field("payer_id", "Choose a payout partner.");
            var bene = s.BeneficiaryOf(c.User, c.Text("location", "beneficiary_id"));
            if (update && bene == null)
                return Reply.Fail("The beneficiary was not found.");
            var country = s.Country(payer.Country);
            var errors = NameErrors(s, c);
            var phone = c.Text("phone");
            if (phone == null || !RemitState.IsPhone(phone))
                errors.Add("phone", "Enter the number with its country code.");
            else if (payer.Method == "Wallet" && !phone.StartsWith(country.DialCode))
                errors.Add("phone", $"Enter a {country.Name} mobile number.");
            var relationship = s.RelationshipId(c.Text("relationship"));
            if (relationship == null)
                errors.Add("relationship", "Choose the relationship.");
            if (c.Text("iso_numeric_code") != null && s.Country(c.Text("iso_numeric_code"))?.Iso2 != payer.Country)
                errors.Add("iso_numeric_code", $"{payer.Name} pays out in {country.Name} only.");
            if (payer.Method == "Wallet" && payer.Mnos != null && !payer.Mnos.Any(m => m.Id == c.Text("mno")))
                errors.Add("mno", "Choose the wallet provider.");
            var bankName = c.Text("name");
            var account = c.Text("account")?.Replace(" ", "");
            PayerBankData payerBank = null;
            if (payer.Method == "Bank")
            {
                if (bankName == null)
                {
                    errors.Add("name", "Choose the bank.");
                }
                else if (payer.Banks != null)
                {
                    payerBank = payer.Banks.FirstOrDefault(b => b.Name.Equals(bankName, StringComparison.OrdinalIgnoreCase));
                    if (payerBank == null)
                        errors.Add("name", $"{payer.Name} does not pay out to this bank.");
                }
                if (account == null)
                    errors.Add("account", "The account number is required.");
                else if (!string.IsNullOrEmpty(payer.AccountRegex) && !Regex.IsMatch(account, payer.AccountRegex))
                    errors.Add("account", $"The account number is not valid for {payer.Name}.");
                if (payerBank != null && payerBank.Branches && c.Text("branch_code", "branch") == null)
                    errors.Add("branch", "Choose the branch.");
            }
            if (errors.Count > 0)
                return Reply.Invalid(errors);
            var nameChanged = bene == null || bene.FirstName != c.Text("first_name") || bene.LastName != c.Text("last_name") || (bene.MiddleName ?? "") != (c.Text("middle_name") ?? "");
            if (nameChanged && s.LooksCommercial(c.Text("first_name"), c.Text("middle_name"), c.Text("last_name")) && c.Str("commercial_consent") != "true")
                return Reply.Fail(CommercialMessage, 1001);

            var created = bene == null;
            if (created)
            {
                bene = new Beneficiary { Id = s.NextId(), UserId = c.User.Id, CreatedAt = DateTime.Now };
                s.Beneficiaries.Add(bene);
            }
            if (!bene.NameLocked)
            {
                bene.FirstName = c.Text("first_name");
                bene.MiddleName = c.Text("middle_name") ?? "";
                bene.LastName = c.Text("last_name");
            }
            bene.Phone = phone;
            bene.Country = payer.Country;
            bene.Relationship = relationship;
            bene.City = c.Text("city") ?? bene.City;
            bene.Address = c.Text("address") ?? bene.Address;
            bene.PostalCode = c.Text("postal_code") ?? bene.PostalCode;
            bene.Email = c.Text("email") ?? bene.Email;
            bene.Gender = c.Text("gender") ?? bene.Gender;
            bene.DateOfBirth = c.Text("date_of_birth") ?? bene.DateOfBirth;
            bene.BirthPlace = s.Country(c.Text("birth_place"))?.Iso2 ?? bene.BirthPlace;
            bene.BirthCity = c.Text("birth_city") ?? bene.BirthCity;
            bene.Nationality = s.Country(c.Text("nationality"))?.Iso2 ?? bene.Nationality;
            bene.DocumentNo = c.Text("document_no") ?? bene.DocumentNo;
            bene.Cpf = c.Text("cpf") ?? bene.Cpf;
            bene.Mno = c.Text("mno") ?? bene.Mno;
            bene.CommercialConsent = c.Text("commercial_consent") ?? bene.CommercialConsent;
            bene.Verified = true;

            var data = JObject.FromObject(Views.Beneficiary(s, bene));
            if (payer.Method == "Bank")
            {
                BeneficiaryBank bank = null;
                if (c.Str("new") == "0")
                    bank = bene.Banks.FirstOrDefault(b => b.Id.ToString() == c.Text("bank_id"));
                bank = bank ?? bene.Banks.FirstOrDefault(b => b.PayerId == payer.Id && b.Account == account);
                if (bank == null)
                {
                    bank = new BeneficiaryBank { Id = s.NextId(), PayerId = payer.Id };
                    bene.Banks.Add(bank);
                }
                bank.Name = bankName;
                bank.Branch = c.Text("branch") ?? payerBank?.BranchList.FirstOrDefault(b => b.Code == c.Text("branch_code"))?.Name;
                bank.BranchCode = c.Text("branch_code");
                bank.Account = account;
                bank.Iban = c.Text("iban")?.Replace(" ", "");
                bank.AccountType = c.Text("account_type");
                bank.Verified = !payer.Verification || s.Data.VerifiedAccounts.Any(a => a.PayerId == payer.Id && a.Account == account);
                foreach (var p in JObject.FromObject(Views.Bank(bank)).Properties())
                    data[p.Name] = p.Value;
            }
            return Reply.Ok(data, created ? "The beneficiary has been added." : "The beneficiary has been updated.");
        }

        #endregion

        #region Payments

        static void Payments(Registrar api)
        {
            api.Post("payment/create", CreatePayment);

            api.Post("payments", c =>
            {
                var s = c.State;
                int.TryParse(c.Query("page") ?? "1", out var page);
                page = Math.Max(1, page);
                var from = RemitState.ParseDate(c.Str("from"))?.Date;
                var to = RemitState.ParseDate(c.Str("to"))?.Date;
                var all = s.PaymentsOf(c.User);
                string third = null;
                if (c.Str("first") == "true" && all.Count > 0)
                {
                    // The first load reaches back far enough to show the three latest transfers.
                    var t = all.Count >= 3 ? all[2] : all.Last();
                    if (from == null || t.CreatedAt.Date < from)
                    {
                        from = t.CreatedAt.Date;
                        third = Views.Day(t.CreatedAt);
                    }
                }
                var filtered = all.Where(p => (from == null || p.CreatedAt.Date >= from) && (to == null || p.CreatedAt.Date <= to)).ToList();
                var size = Math.Max(1, s.Settings.PageSize);
                var lastPage = Math.Max(1, (filtered.Count + size - 1) / size);
                return Reply.Ok(new
                {
                    payments = filtered.Skip((page - 1) * size).Take(size).Select(p => Views.Payment(s, p)).ToList(),
                    pagination = new { total = filtered.Count.ToString(), last_page = lastPage },
                    third_last_trans_date = third
                });
            });

            api.Get("payment/{code}", c =>
            {
                var payment = c.State.PaymentOf(c.User, c.Route("code"));
                return payment == null ? Reply.Fail("The transfer was not found.") : Reply.Ok(Views.Payment(c.State, payment));
            });

            api.Post("payment/track", c =>
            {
                var s = c.State;
                var code = c.Text("payment_code");
                if (code == null)
                    return Reply.Field("payment_code", "The transaction code is required.");
                var payment = s.PaymentOf(null, code);
                if (payment == null)
                    return Reply.Field("payment_code", "No transfer was found with this code.");
                var status = s.Status(payment.Status);
                return Reply.Ok(new { name = status.Name, description = status.Description, color_details = Views.Colors(status) });
            }, false);

            api.Get("payment/timeline/{id}", c =>
            {
                var payment = c.State.PaymentOf(c.User, c.Route("id"));
                return payment == null ? Reply.Fail("The transfer was not found.") : Reply.Ok(new { timeline = Views.Timeline(payment.Timeline) });
            });

            api.Get("payment/notes/list/{id}", c =>
            {
                var payment = c.State.PaymentOf(c.User, c.Route("id"));
                return payment == null ? Reply.Fail("The transfer was not found.") : Reply.Ok(Views.Notes(payment.Notes.OrderByDescending(n => n.CreatedAt)));
            });

            api.Get("payment/notes/type/list", c => Reply.Ok(Items(c.State.Data.NoteTypes)));

            api.Post("payment/note/create", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Text("reference", "id"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                if (payment.Status == "T006" || payment.Status == "T007")
                    return Reply.Fail("This transfer is closed. Please contact us for help.");
                var errors = new FieldErrors();
                var type = ItemName(s.Data.NoteTypes, c.Text("type"));
                var note = c.Text("note");
                if (type == null)
                    errors.Add("type", "Choose the subject.");
                if (note == null)
                    errors.Add("note", "The message field is required.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                payment.Notes.Add(new PaymentNote { Type = type, Note = note, EnteredBy = c.User.Name, CreatedAt = DateTime.Now });
                return Reply.Ok(null, "Your message has been sent. We will answer here.");
            });

            api.Post("payment/cancel", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Text("id", "reference"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                // A transfer past its payout (or already closed) can't be cancelled: the refused
                // request changes nothing.
                if (!new[] { "T001", "T002", "T003", "T004" }.Contains(payment.Status))
                    return Reply.Fail("This transfer can no longer be cancelled.");
                var reasons = c.List("reasons").Select(r => ItemName(s.Data.CancelReasons, r) ?? r).ToList();
                if (reasons.Count == 0)
                    return Reply.Field("reasons", "Choose at least one reason.");
                var note = c.Text("note");
                payment.CancelReasons = reasons;
                payment.Notes.Add(new PaymentNote
                {
                    Type = "Cancellation",
                    Note = "Cancellation requested: " + string.Join(", ", reasons) + (note != null ? ". " + note : ""),
                    EnteredBy = c.User.Name,
                    CreatedAt = DateTime.Now
                });
                if (payment.Status == "T001" || payment.Status == "T002")
                {
                    var refund = payment.PaidAt != null ? $" We refund {RemitState.Amount(payment.TotalToPay)} {s.Settings.SendingCurrency} to your payment method." : "";
                    if (payment.WalletAmount > 0)
                        s.Credit(c.User, payment.WalletAmount, "Credit returned: transfer " + payment.Code + " cancelled");
                    s.SetStatus(payment, "T006", "The transfer was cancelled." + refund);
                    return Reply.Ok(Views.StatusDetails(s, payment), "Your transfer has been cancelled.");
                }
                s.SetStatus(payment, "T005", "We asked the payout partner to stop the transfer. We will let you know.");
                return Reply.Ok(Views.StatusDetails(s, payment), "Your cancellation request has been received.");
            });

            api.Get("payment/canceling/reasons", c => Reply.Ok(Items(c.State.Data.CancelReasons)));
            api.Get("payment/reasons", c => Reply.Ok(Items(c.State.Data.SendingReasons)));
            api.Get("payment/source-of-funds/{payerId}", c => Reply.Ok(Items(c.State.Data.SourceOfFunds)));
            api.Get("payment/account_type", c => Reply.Ok(Items(c.State.Data.AccountTypes)));
            api.Get("payment/banks", c => Reply.Ok(c.State.Data.DepositBanks));

            api.Post("payment/sending-methods", c =>
            {
                var s = c.State;
                var method = c.Text("country_code", "method");
                var methods = s.Data.PayinMethods.Where(m => method == null || !s.Data.Payers.Any(p => p.Method.Equals(method, StringComparison.OrdinalIgnoreCase))
                    || m.Methods.Any(x => x.Equals(method, StringComparison.OrdinalIgnoreCase))).ToList();
                return Reply.Ok(methods.Select(m => new
                {
                    id = m.Id,
                    payment_method = m.Name,
                    suggestion = m.Suggestion,
                    guideline = new JObject { ["default"] = m.Guideline, ["specific"] = "" },
                    notification = new List<object>()
                }).ToList());
            });

            api.Get("payment/can-create", c =>
            {
                var s = c.State;
                var u = c.User;
                var profile = s.ProfileComplete(u);
                return Reply.Ok(new
                {
                    valid_phone = u.PhoneVerified,
                    valid_profile = profile,
                    valid_address = s.AddressComplete(u),
                    valid_document = s.HasValidIdentity(u),
                    phone_verification_decision = u.PhoneVerified,
                    transaction_allowed = u.Activated && !u.Blocked
                });
            });

            api.Get("payment/gateway/pay-again/{code}/{method}", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Route("code"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                if (payment.Status != "T001")
                    return Reply.Fail("This transfer is already paid or closed.");
                var payin = s.PayinMethod(c.Route("method"));
                if (payin == null)
                    return Reply.Fail("Choose how you want to pay.");
                payment.PayinMethodId = payin.Id;
                return Reply.Ok(GatewayData(s, c.User, payment, payin), "Complete the payment of your transfer.");
            });

            api.Get("v2/payment/last", c =>
            {
                var s = c.State;
                var p = s.PaymentsOf(c.User).FirstOrDefault();
                if (p == null)
                    return Reply.Ok(null, "No transfers yet.");
                return Reply.Ok(new
                {
                    transaction_details = new
                    {
                        p_currency_symbol = s.Payer(p.PayerId)?.Currency,
                        agent_cur = s.Settings.SendingCurrency,
                        c_name = s.Country(p.Country)?.Name,
                        p_s_payment_no = p.Code,
                        p_total_due = (double)p.Total,
                        discount = p.Discount > 0 ? (double?)p.Discount : null,
                        transaction_date = Views.Date(p.CreatedAt),
                        p_b_name = p.BeneName.Trim(),
                        p_amount = RemitState.Amount(p.Dest),
                        p_status = s.Status(p.Status).Name
                    },
                    utility = new { consumer_nick = p.Nick },
                    timeline = Views.Timeline(p.Timeline)
                });
            });

            api.Get("v2/payment/receipt/{code}", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Route("code"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                if (!PaidStatuses.Contains(payment.Status))
                    return Reply.Fail("The receipt is available once the transfer is paid.");
                return Reply.Ok(new { link = s.PublicBase + "/receipts/" + payment.Code + "?key=" + payment.ReceiptKey });
            });

            api.Get("v2/reuse/payment/{code}", c =>
            {
                var payment = c.State.PaymentOf(c.User, c.Route("code"));
                return payment == null ? Reply.Fail("The transfer was not found.") : Reply.Ok(ReuseData(c.State, payment));
            });

            api.Get("sender/payments/count", c => Reply.Ok(c.State.Payments.Count(p => p.UserId == c.User.Id)));

            api.Post("v2/sender/certificate", c =>
            {
                var s = c.State;
                var errors = new FieldErrors();
                var from = RemitState.ParseDate(c.Str("from"));
                var to = RemitState.ParseDate(c.Str("to"));
                if (from == null)
                    errors.Add("from", "The start date is required.");
                if (to == null)
                    errors.Add("to", "The end date is required.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                if (from > to)
                    return Reply.Field("from", "The start date must be before the end date.");
                var ids = new List<int>();
                foreach (var n in c.List("names"))
                {
                    var bene = s.BeneficiaryOf(c.User, n) ?? s.Beneficiaries.FirstOrDefault(b => b.UserId == c.User.Id && b.Name.Trim().Equals(n.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (bene != null)
                        ids.Add(bene.Id);
                }
                var cert = new Certificate { Id = s.NextId(), Key = s.NewToken(12), UserId = c.User.Id, From = from.Value.Date, To = to.Value.Date, BeneficiaryIds = ids, CreatedAt = DateTime.Now };
                if (CertificatePayments(s, cert).Count == 0)
                    return Reply.Fail("There are no paid transfers in this period.");
                s.Certificates.Add(cert);
                return Reply.Ok(new Dictionary<string, string> { { "link", s.PublicBase + "/certificates/" + cert.Id + "?key=" + cert.Key } }, "Your certificate is ready.");
            });
        }

        static List<Payment> CertificatePayments(RemitState s, Certificate cert) => s.Payments
            .Where(p => p.UserId == cert.UserId && PaidStatuses.Contains(p.Status) && p.CreatedAt.Date >= cert.From && p.CreatedAt.Date <= cert.To
                && (cert.BeneficiaryIds.Count == 0 || (p.BeneficiaryId != null && cert.BeneficiaryIds.Contains(p.BeneficiaryId.Value))))
            .OrderBy(p => p.CreatedAt).ToList();

        /// <summary>What payment/create and pay-again answer: the payment step of the payin method.</summary>
        static object GatewayData(RemitState s, User user, Payment p, PayinMethodData payin)
        {
            var cards = s.Cards.Where(x => x.UserId == user.Id).ToList();
            var isCard = payin.Gateway == "card";
            return new
            {
                gateway = payin.Gateway,
                payment_processing_message = payin.ProcessingMessage,
                fetch_details_on_success = true,
                redirect = s.PublicBase + "/gateway/" + payin.Gateway,
                form_data = new { transaction_code = p.Code, total_due = RemitState.Amount(p.TotalToPay), external_browser = false },
                card_decision = isCard && cards.Count > 0,
                card_data = isCard ? cards.Select(Views.Card).ToList() : new List<object>()
            };
        }

        static Reply CreatePayment(Call c)
        {
            var s = c.State;
            var user = c.User;
            if (user.Blocked)
                return Reply.Fail(user.BlockMessage ?? "Your account is under review. Please contact us.");
            var payer = s.Payer(c.Text("payer_id", "PayerId"));
            if (payer == null)
                return Reply.Field("payer_id", "Choose a payout partner.");
            var utility = IsUtility(payer);
            var errors = new FieldErrors();
            var payin = s.PayinMethod(c.Text("payin_method", "SendPayinMethod"));
            if (payin == null)
                errors.Add("payin_method", "Choose how you want to pay.");
            else if (!payin.Methods.Contains(payer.Method))
                errors.Add("payin_method", $"{payin.Name} is not available for {payer.Method}.");
            var reason = ItemName(s.Data.SendingReasons, c.Text("sending_reason", "Text")) ?? c.Text("sending_reason", "Text");
            if (!utility && reason == null)
                errors.Add("sending_reason", "The sending reason field is required.");
            var bene = s.BeneficiaryOf(c.User, c.Text("beneficiary_id", "bene_id", "BeneId"));
            if (bene == null)
                errors.Add("beneficiary_id", "Choose the recipient.");
            else if (bene.Country != payer.Country)
                errors.Add("beneficiary_id", $"The recipient is not in the payout partner's country.");
            BeneficiaryBank bank = null;
            if (payer.Method == "Bank" && bene != null)
            {
                bank = bene.Banks.FirstOrDefault(b => b.Id.ToString() == c.Text("bank_id", "BankId"));
                if (bank == null)
                    errors.Add("bank_id", "Choose the recipient's bank account.");
                else if (payer.Verification && !bank.Verified)
                    errors.Add("bank_id", "The bank has not confirmed this account.");
            }
            var station = payer.Station;
            if (payer.Method == "Cash" && station == null)
            {
                station = payer.Stations?.FirstOrDefault(x => x.Id == c.Text("station_id", "StationId"));
                if (station == null)
                    errors.Add("station_id", "Choose the pickup location.");
            }
            if (errors.Count > 0)
                return Reply.Invalid(errors);

            var mode = (c.Text("calc_mode", "calculation_mode", "CalculationMode") ?? "S").StartsWith("R", StringComparison.OrdinalIgnoreCase) ? 'R' : 'S';
            var coupon = c.Text("coupon_code", "CouponCode");
            var wallet = c.Dec("wallet_amount", "WallletAmount");
            var q = s.Quote(payer, mode, c.Dec("src_amount", "SendAmount"), c.Dec("dest_amount", "RecAmount"), user, coupon, wallet, null, out var refusal);
            if (refusal != null)
                return Reply.From(refusal);
            var sof = c.Text("source_of_funds", "Soi", "senderOccupation");
            if (q.SourceOfFunds && sof == null)
                return Reply.Field("source_of_funds", "Tell us where the money for this transfer comes from.");

            var duplicate = s.FindDuplicate(user, payer, bene.Id, bene.ConsumerId, q.EffSrc);
            if (duplicate != null)
            {
                return Reply.Fail($"You created a transfer of {RemitState.Amount(duplicate.Src)} {s.Settings.SendingCurrency} to {duplicate.BeneName.Trim()} a few minutes ago ({duplicate.Code}).",
                    1005, null, GatewayData(s, user, duplicate, s.PayinMethod(duplicate.PayinMethodId) ?? payin));
            }

            var clientRate = RemitState.ParseAmount(c.Text("exchange_rate", "ExchangeRate"));
            if (clientRate != null && Math.Round(clientRate.Value, 4) != Math.Round(q.EffRate, 4))
            {
                // The new quote with the promoted figures in the main fields, as the app retries
                // with exactly these.
                var quote = Views.Quote(s, q);
                quote["src_amount"] = RemitState.Amount(q.EffSrc);
                quote["dest_amount"] = RemitState.Amount(q.EffDest);
                quote["exchange_rate"] = RemitState.RateText(q.EffRate);
                quote["transfer_fee"] = RemitState.Amount(s.FeeFor(payer, q.EffSrc));
                quote["total_due"] = RemitState.Amount(q.EffTotal);
                return Reply.Fail("The exchange rate has changed.", 1004, null, quote);
            }

            var payment = new Payment
            {
                Id = s.NextId(),
                Code = s.NewTransactionCode(),
                UserId = user.Id,
                PayerId = payer.Id,
                Method = payer.Method,
                Country = payer.Country,
                BeneficiaryId = bene.Id,
                BeneFirstName = bene.FirstName,
                BeneMiddleName = bene.MiddleName,
                BeneLastName = bene.LastName,
                BenePhone = bene.Phone,
                BankId = bank?.Id,
                BankName = bank?.Name,
                BankBranch = bank?.Branch,
                BankAccount = bank?.Account,
                BankIban = bank?.Iban,
                StationId = station?.Id,
                StationName = station?.Name,
                StationAddress = station?.Address,
                Mno = bene.Mno,
                ConsumerId = utility ? bene.ConsumerId : c.Text("consumer_no", "consumer_id", "ConsumerNo"),
                Nick = utility ? (c.Text("consumer_nick", "consumer_name", "ConsumerNick") ?? bene.Nick) : null,
                Carrier = c.Text("carrier_name", "telco_name", "CarrierName"),
                CalcMode = mode,
                Src = q.EffSrc,
                Dest = q.EffDest,
                Rate = q.EffRate,
                Fee = s.FeeFor(payer, q.EffSrc),
                GatewayFee = q.GatewayFee,
                Total = q.EffTotal,
                Discount = q.DiscountApplied ? q.DiscountAmount : 0m,
                DiscountKind = q.DiscountKind,
                CouponCode = q.Coupon?.Code,
                WalletAmount = q.DiscountKind == "wallet" ? q.DiscountAmount : 0m,
                PromotionId = q.Promotion?.Id,
                PartnerReference = c.Text("partner_refrence_code", "reference", "PartnerRefrenceCode"),
                PayinMethodId = payin.Id,
                Reason = reason,
                SourceOfFunds = sof,
                PickupCode = payer.Method == "Cash" ? s.Digits(10) : null,
                ReceiptKey = s.NewToken(12),
                CreatedAt = DateTime.Now
            };
            s.Payments.Add(payment);
            if (payment.WalletAmount > 0)
                s.Credit(user, -payment.WalletAmount, "Credit used on transfer " + payment.Code);
            s.SetStatus(payment, "T001", $"Transfer created. Pay {RemitState.Amount(payment.TotalToPay)} {s.Settings.SendingCurrency} by {payin.Name} to send it.");
            return Reply.Ok(GatewayData(s, user, payment, payin), "Your transfer has been created.");
        }

        #endregion

        #region Documents

        static readonly Dictionary<string, string> DocumentFieldLabels = new Dictionary<string, string>
        {
            { "document_no", "document number" },
            { "document_issuance_date", "issue date" },
            { "document_expiry_date", "expiry date" },
            { "document_issuance_country", "issuing country" },
            { "document_issuance_authority", "issuing authority" }
        };

        static void Documents(Registrar api)
        {
            api.Get("v2/user/documents", c => Reply.Ok(c.State.Documents.Where(d => d.UserId == c.User.Id).OrderByDescending(d => d.CreatedAt)
                .Select(d => Views.Document(c.State, d)).ToList()));

            api.Get("v2/user/document/types", c => Reply.Ok(DocumentTypes(c.State, false)));
            api.Get("v2/user/document/types/primary", c => Reply.Ok(DocumentTypes(c.State, true)));

            api.Post("user/document/upload", c =>
            {
                var s = c.State;
                if (c.Form == null || c.Form.Files.Count == 0)
                    return Reply.Field("document_image", "Choose a file to upload.");
                var errors = new FieldErrors();
                var result = new JObject();
                foreach (var file in c.Form.Files)
                {
                    var field = (file.Name ?? "document_image").Trim('"');
                    if (file.Length == 0)
                    {
                        errors.Add(field, "The file is empty.");
                        continue;
                    }
                    if (file.Length > 10 * 1024 * 1024)
                    {
                        errors.Add(field, "The file may not be larger than 10 MB.");
                        continue;
                    }
                    var extension = Path.GetExtension((file.FileName ?? "").Trim('"'));
                    if (string.IsNullOrEmpty(extension))
                        extension = ".jpeg";
                    byte[] bytes;
                    using (var stream = new MemoryStream())
                    {
                        file.CopyTo(stream);
                        bytes = stream.ToArray();
                    }
                    var name = s.NewToken(12) + extension.ToLowerInvariant();
                    s.Uploads[name] = new Upload { Name = name, UserId = c.User.Id, Field = field, Bytes = bytes, ContentType = ContentType(extension), CreatedAt = DateTime.Now };
                    result[field] = s.UploadUrl(name);
                }
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                return Reply.Ok(result, "The file has been uploaded.");
            });

            api.Post("user/document/add", c =>
            {
                var s = c.State;
                var type = s.Data.DocumentTypes.FirstOrDefault(t => t.Id == c.Text("document_type"));
                if (type == null)
                    return Reply.Field("document_type", "Choose the document type.");
                var errors = DocumentErrors(c, type);
                var images = new Dictionary<string, string>();
                foreach (var key in new[] { "document_image", "document_image_front", "document_image_back", "document_image_ghost_profile", "document_image_profile", "document_image_signature", "document_image_thumb" })
                {
                    var value = c.Text(key);
                    if (value == null)
                        continue;
                    if (s.UploadByRef(value)?.UserId != c.User.Id)
                        errors.Add(key, "Upload the picture first.");
                    else
                        images[key] = value;
                }
                if (!images.ContainsKey("document_image") && !errors.ContainsKey("document_image"))
                    errors.Add("document_image", "Upload a photo of the document.");
                if (type.UploadMapping.Contains("back_side") && !images.ContainsKey("document_image_back") && !errors.ContainsKey("document_image_back"))
                    errors.Add("document_image_back", "Upload a photo of the back of the document.");
                if (errors.Count > 0)
                    return Reply.Invalid(errors);
                var document = new Document
                {
                    Id = s.NextId(),
                    UserId = c.User.Id,
                    TypeId = type.Id,
                    TypeName = type.Name,
                    Group = type.Group,
                    IsPoi = type.IsPoi,
                    IsPrimary = type.Primary && !s.Documents.Any(d => d.UserId == c.User.Id && d.IsPrimary),
                    Images = images,
                    CreatedAt = DateTime.Now
                };
                ApplyDocument(c, document);
                s.Documents.Add(document);
                return Reply.Ok(Views.Document(s, document), "The document has been added.");
            });

            foreach (var route in new[] { "user/document/udpate", "user/document/update" })
            {
                api.Post(route, c =>
                {
                    var s = c.State;
                    var document = s.Documents.FirstOrDefault(d => d.UserId == c.User.Id && d.Id.ToString() == c.Text("document_id"));
                    if (document == null)
                        return Reply.Fail("The document was not found.");
                    var type = s.Data.DocumentTypes.FirstOrDefault(t => t.Id == document.TypeId);
                    var errors = DocumentErrors(c, type);
                    if (errors.Count > 0)
                        return Reply.Invalid(errors);
                    ApplyDocument(c, document);
                    return Reply.Ok(Views.Document(s, document), "The document has been updated.");
                });
            }
        }

        static object DocumentTypes(RemitState s, bool primary) => new
        {
            primary,
            types = s.Data.DocumentTypes.Where(t => !primary || t.Primary).Select(t => new
            {
                id = t.Id,
                name = t.Name,
                group = t.Group,
                mask_group = t.MaskGroup,
                message = new { image = s.PublicBase + "/static/document-" + t.Id + ".svg", text = t.Guide, upload_mapping = t.UploadMapping },
                validation = Views.Fields(DocumentFieldLabels.Select(f => new FieldData { Name = f.Key, Label = f.Value, IsRequired = t.Required.Contains(f.Key) })),
                scan_only = t.ScanOnly
            }).ToList(),
            document_message = s.Data.DocumentMessages
        };

        static FieldErrors DocumentErrors(Call c, DocumentTypeData type)
        {
            var errors = new FieldErrors();
            foreach (var field in type?.Required ?? new List<string>())
            {
                if (c.Text(field) == null)
                    errors.Add(field, $"The {DocumentFieldLabels[field]} field is required.");
            }
            var expiry = c.Text("document_expiry_date");
            if (expiry != null)
            {
                var date = RemitState.ParseDate(expiry);
                if (date == null)
                    errors.Add("document_expiry_date", "The expiry date is not a valid date.");
                else if (date < DateTime.Today)
                    errors.Add("document_expiry_date", "The document has expired.");
            }
            var issued = c.Text("document_issuance_date");
            if (issued != null)
            {
                var date = RemitState.ParseDate(issued);
                if (date == null)
                    errors.Add("document_issuance_date", "The issue date is not a valid date.");
                else if (date > DateTime.Today)
                    errors.Add("document_issuance_date", "The issue date cannot be in the future.");
            }
            if (c.Text("document_issuance_country") != null && c.State.Country(c.Text("document_issuance_country")) == null)
                errors.Add("document_issuance_country", "Choose a valid issuing country.");
            return errors;
        }

        static void ApplyDocument(Call c, Document d)
        {
            d.DocumentNo = c.Text("document_no") ?? d.DocumentNo;
            d.IssuanceDate = c.Text("document_issuance_date") ?? d.IssuanceDate;
            d.ExpiryDate = c.Text("document_expiry_date") ?? d.ExpiryDate;
            d.IssuanceCountry = c.State.Country(c.Text("document_issuance_country"))?.Numeric ?? d.IssuanceCountry;
            d.IssuanceAuthority = c.Text("document_issuance_authority") ?? d.IssuanceAuthority;
        }

        static string ContentType(string extension)
        {
            switch (extension.ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".pdf": return "application/pdf";
                case ".gif": return "image/gif";
                default: return "image/jpeg";
            }
        }

        #endregion

        #region Cards and wallet

        static void Cards(Registrar api)
        {
            api.Get("customer/cards/list", c => Reply.Ok(c.State.Cards.Where(x => x.UserId == c.User.Id).Select(Views.Card).ToList()));

            api.Get("customer/cards/delete/{id}", c =>
            {
                var card = c.State.Cards.FirstOrDefault(x => x.UserId == c.User.Id && x.Id.ToString() == c.Route("id"));
                if (card == null)
                    return Reply.Fail("The card was not found.");
                c.State.Cards.Remove(card);
                return Reply.Ok(null, "The card has been deleted.");
            });

            api.Post("customer/cards/store", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Text("transaction_code"));
                var session = s.GatewaySessions.FirstOrDefault(g => g.Id == c.Text("session_id") && payment != null && g.PaymentCode == payment.Code);
                if (session == null || session.CardLast4 == null)
                    return Reply.Fail("There is no card to save for this payment.");
                var existing = s.Cards.FirstOrDefault(x => x.UserId == c.User.Id && x.Brand == session.CardBrand && x.Last4 == session.CardLast4 && x.Expiry == session.CardExpiry);
                if (existing != null || session.CardStored)
                    return Reply.Ok(existing == null ? null : Views.Card(existing), "This card is already saved.");
                var card = new Card { Id = s.NextId(), UserId = c.User.Id, Brand = session.CardBrand, Last4 = session.CardLast4, Expiry = session.CardExpiry };
                s.Cards.Add(card);
                session.CardStored = true;
                return Reply.Ok(Views.Card(card), "Your card has been saved.");
            });

            api.Post("customer/cards/reuse", c =>
            {
                var s = c.State;
                var payment = s.PaymentOf(c.User, c.Text("transfer_code", "transaction_code"));
                if (payment == null)
                    return Reply.Fail("The transfer was not found.");
                if (payment.Status != "T001")
                    return Reply.Fail("This transfer is already paid or closed.");
                var card = s.Cards.FirstOrDefault(x => x.UserId == c.User.Id && x.Id.ToString() == c.Text("card_id"));
                if (card == null)
                    return Reply.Fail("The card was not found.");
                if (!Regex.IsMatch(c.Text("cvv") ?? "", "^[0-9]{3,4}$"))
                    return Reply.Field("cvv", "The CVV is not valid.");
                var payin = s.PayinMethod(c.Text("sending_method_code")) ?? s.Data.PayinMethods.First(m => m.Gateway == "card");
                payment.PayinMethodId = payin.Id;
                return Reply.Ok(new
                {
                    redirect_url = $"{s.PublicBase}/gateway/card?transaction_code={payment.Code}&total_due={RemitState.Amount(payment.TotalToPay)}&card_id={card.Id}"
                }, "Confirm the payment with your card.");
            });
        }

        static void Wallet(Registrar api)
        {
            api.Post("wallet/balance", c =>
            {
                var s = c.State;
                var balance = s.Balance(c.User);
                var currency = s.Settings.SendingCurrency;
                return Reply.Ok(new
                {
                    total_balance = (double)balance,
                    description = balance > 0
                        ? $"You have {RemitState.Amount(balance)} {currency} of credit to use on your transfers."
                        : $"You have no credit yet. Invite friends: you both get {RemitState.Amount(s.Settings.ReferralBonus)} {currency} when they send a first transfer.",
                    wallet_promotion = s.Settings.WalletPromotion
                });
            });

            api.Post("wallet/ledger", c =>
            {
                var s = c.State;
                var from = RemitState.ParseDate(c.Str("from_date", "from"))?.Date;
                var to = RemitState.ParseDate(c.Str("to_date", "to"))?.Date;
                if (from != null && to != null && from > to)
                    return Reply.Field("from_date", "The start date must be before the end date.");
                var currency = s.Settings.SendingCurrency;
                return Reply.Ok(new
                {
                    walletLedger = s.Ledger.Where(l => l.UserId == c.User.Id && (from == null || l.Date.Date >= from) && (to == null || l.Date.Date <= to))
                        .OrderByDescending(l => l.Date)
                        .Select(l => new
                        {
                            Amount = (l.Amount >= 0 ? "+" : "-") + RemitState.Amount(Math.Abs(l.Amount)),
                            Currency = currency,
                            narration = l.Narration,
                            ValueDate = l.Date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture),
                            WalletText = l.Amount >= 0 ? "Credit" : "Used",
                            AmountColor = l.Amount >= 0 ? "#34A853" : "#C4161C"
                        }).ToList()
                });
            });
        }

        #endregion

        #region Pages the links open

        static string Page(string title, string body) =>
            "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><h1>"
            + WebUtility.HtmlEncode(title) + "</h1>" + body + "</body></html>";

        static void Pages(WebApplication app, RemitState state)
        {
            Task Html(HttpContext ctx, string title, string body, int status = 200)
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/html; charset=utf-8";
                return ctx.Response.WriteAsync(Page(title, body));
            }

            string Base(HttpContext ctx) => ctx.Request.Scheme + "://" + ctx.Request.Host;

            app.MapGet("/", (RequestDelegate)(ctx => Html(ctx, "RemitApi", "<p>Stand-in for the app's REST server. The API is under /api/.</p>")));

            // The payment page payment/create points to: it declines (no money taken) and redirects
            // to /transfer-failed with the reason, unless a test approved payments
            // (ApproveGatewayPayments): then it takes the payment and redirects to the app's success
            // address (/transfer-success).
            app.MapGet("/gateway/{gateway}", (RequestDelegate)(ctx =>
            {
                var gateway = ctx.Request.RouteValues["gateway"]?.ToString() ?? "";
                var code = ctx.Request.Query["transaction_code"].ToString();
                string target;
                lock (state.Sync)
                {
                    state.PublicBase = Base(ctx);
                    var payment = state.PaymentOf(null, code);
                    string Failed(string reason)
                    {
                        if (payment != null)
                            state.AddTimeline(payment, "Payment failed", reason);
                        return state.PublicBase + "/transfer-failed?transaction_code=" + Uri.EscapeDataString(code) + "&gateway_error_message=" + Uri.EscapeDataString(reason);
                    }
                    var totalDue = ctx.Request.Query["total_due"].ToString();
                    if (payment == null)
                    {
                        target = Failed("Unknown transfer.");
                    }
                    else if (payment.Status != "T001")
                    {
                        // Coming back to the page of a payment this gateway already took lands on
                        // the success address again; anything else is refused.
                        var earlier = state.GatewaySessions.LastOrDefault(g => g.PaymentCode == payment.Code && g.Gateway == gateway);
                        if (payment.Status == "T002" && earlier != null)
                            target = state.PublicBase + "/transfer-success?transaction_code=" + Uri.EscapeDataString(payment.Code)
                                + "&session_id=" + earlier.Id + "&card_consent=" + (earlier.CardLast4 != null && !earlier.CardStored ? "true" : "false");
                        else
                            target = Failed("This transfer is already paid or closed.");
                    }
                    else if (!string.IsNullOrEmpty(totalDue) && RemitState.ParseAmount(totalDue) != RemitState.Money(payment.TotalToPay))
                    {
                        target = Failed("The amount does not match the transfer.");
                    }
                    else if (!state.ApproveGatewayPayments)
                    {
                        target = Failed("The payment was declined. No money was taken.");
                    }
                    else
                    {
                        var session = new GatewaySession { Id = state.NewToken(16), PaymentCode = payment.Code, Gateway = gateway };
                        state.GatewaySessions.Add(session);
                        var cardConsent = false;
                        string how = gateway == "trustly" ? "instant bank payment" : gateway;
                        if (gateway == "card")
                        {
                            var card = state.Cards.FirstOrDefault(x => x.UserId == payment.UserId && x.Id.ToString() == ctx.Request.Query["card_id"].ToString());
                            if (card != null)
                            {
                                session.CardId = card.Id;
                                how = $"saved card {card.Brand} ****{card.Last4}";
                            }
                            else
                            {
                                // When no saved card matches, the card details come from the
                                // card_brand and card_last4 query values, or default to Visa and
                                // 4242, and the expiry is set to December three years ahead;
                                // unlike a real card gateway, no card number is asked for or
                                // checked, and nothing is charged.
                                session.CardBrand = string.IsNullOrEmpty(ctx.Request.Query["card_brand"]) ? "Visa" : ctx.Request.Query["card_brand"].ToString();
                                session.CardLast4 = string.IsNullOrEmpty(ctx.Request.Query["card_last4"]) ? "4242" : ctx.Request.Query["card_last4"].ToString();
                                session.CardExpiry = "12/" + ((DateTime.Today.Year + 3) % 100).ToString("D2");
                                cardConsent = !state.Cards.Any(x => x.UserId == payment.UserId && x.Brand == session.CardBrand && x.Last4 == session.CardLast4);
                                how = $"card {session.CardBrand} ****{session.CardLast4}";
                            }
                        }
                        state.MarkPaid(payment, how);
                        target = state.PublicBase + "/transfer-success?transaction_code=" + Uri.EscapeDataString(payment.Code)
                            + "&session_id=" + session.Id + "&card_consent=" + (cardConsent ? "true" : "false");
                    }
                }
                ctx.Response.Redirect(target);
                return Task.CompletedTask;
            }));

            app.MapGet("/transfer-success", (RequestDelegate)(ctx => Html(ctx, "Payment received", "<p>Your payment was received. You can go back to the app.</p>")));
            app.MapGet("/transfer-failed", (RequestDelegate)(ctx => Html(ctx, "Payment failed", "<p>" + WebUtility.HtmlEncode(ctx.Request.Query["gateway_error_message"].ToString()) + "</p>")));
            app.MapGet("/transfer-pending", (RequestDelegate)(ctx => Html(ctx, "Payment pending", "<p>Your payment is being processed.</p>")));
            app.MapGet("/my-transactions", (RequestDelegate)(ctx => Html(ctx, "My transfers", "<p>Open the app to see your transfers.</p>")));

            // The address lookup the app's address entry opens (/app/fetchify?country_code=XX): a
            // search by postal code or street over the country's addresses in the data file; each
            // match links to the result address the app reads, and one link lets the user enter the
            // address by hand, starting from what they typed (as the street).
            app.MapGet("/app/fetchify", (RequestDelegate)(ctx =>
            {
                var iso = ctx.Request.Query["country_code"].ToString();
                var query = ctx.Request.Query["q"].ToString().Trim();
                var country = state.Country(iso);
                string Compact(string text) => Regex.Replace(text ?? "", @"\s", "").ToLowerInvariant();
                var matches = country == null || query.Length == 0 ? new List<AddressData>() : country.Addresses.Where(a =>
                    Compact(a.PostalCode).StartsWith(Compact(query)) || (a.Street ?? "").Contains(query, StringComparison.OrdinalIgnoreCase)).ToList();
                string Link(string text, string href) => "<li><a href=\"" + WebUtility.HtmlEncode(href) + "\">" + WebUtility.HtmlEncode(text) + "</a></li>";
                string Result(AddressData a) => "/app/fetchify/result?house_no=" + Uri.EscapeDataString(a.HouseNo ?? "") + "&street_address=" + Uri.EscapeDataString(a.Street ?? "")
                    + "&postal_code=" + Uri.EscapeDataString(a.PostalCode ?? "") + "&city=" + Uri.EscapeDataString(a.City ?? "");
                var body = new StringBuilder("<form method=\"get\" action=\"/app/fetchify\"><input type=\"hidden\" name=\"country_code\" value=\"" + WebUtility.HtmlEncode(iso)
                    + "\"><input type=\"text\" name=\"q\" value=\"" + WebUtility.HtmlEncode(query) + "\" placeholder=\"Postal code or street\"><button type=\"submit\">Search</button></form>");
                if (query.Length > 0)
                    body.Append(matches.Count == 0 ? "<p>No address found.</p>" : "<ul>" + string.Concat(matches.Select(a => Link($"{a.HouseNo} {a.Street}, {a.PostalCode} {a.City}", Result(a)))) + "</ul>");
                body.Append("<ul>" + Link("Enter the address manually", Result(new AddressData { Street = query }) + "&manually=true") + "</ul>");
                return Html(ctx, "Find your address", body.ToString());
            }));
            app.MapGet("/app/fetchify/result", (RequestDelegate)(ctx => Html(ctx, "Address chosen", "<p>You can go back to the app.</p>")));

            app.MapGet("/password/reset/{token}", (RequestDelegate)(ctx => Html(ctx, "Reset your password", "<p>Open this link on your phone to choose a new password in the app.</p>")));

            app.MapGet("/uploads/{name}", (RequestDelegate)(async ctx =>
            {
                Upload upload;
                lock (state.Sync)
                    upload = state.UploadByRef(ctx.Request.RouteValues["name"]?.ToString());
                if (upload == null)
                {
                    ctx.Response.StatusCode = 404;
                    return;
                }
                ctx.Response.ContentType = upload.ContentType;
                await ctx.Response.Body.WriteAsync(upload.Bytes);
            }));

            app.MapGet("/receipts/{code}", (RequestDelegate)(ctx =>
            {
                string html = null;
                lock (state.Sync)
                {
                    var p = state.PaymentOf(null, ctx.Request.RouteValues["code"]?.ToString());
                    if (p != null && p.ReceiptKey == ctx.Request.Query["key"].ToString() && PaidStatuses.Contains(p.Status))
                    {
                        var payer = state.Payer(p.PayerId);
                        var currency = state.Settings.SendingCurrency;
                        html = "<table>"
                            + Row("Transaction code", p.Code) + Row("Date", p.CreatedAt.ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture))
                            + Row("Sender", state.UserById(p.UserId)?.Name) + Row("Recipient", p.BeneName.Trim())
                            + Row("Payout", payer?.Name + " (" + p.Method + ")") + Row("Amount sent", RemitState.Amount(p.Src) + " " + currency)
                            + Row("Fee", RemitState.Amount(p.Fee) + " " + currency) + Row("Discount", RemitState.Amount(p.Discount) + " " + currency)
                            + Row("Total paid", RemitState.Amount(p.TotalToPay) + " " + currency) + Row("Exchange rate", RemitState.RateText(p.Rate))
                            + Row("Amount received", RemitState.Amount(p.Dest) + " " + payer?.Currency) + Row("Status", state.Status(p.Status).Name)
                            + "</table>";
                    }
                }
                return html == null ? Html(ctx, "Not found", "<p>No receipt.</p>", 404) : Html(ctx, "Receipt", html);
            }));

            app.MapGet("/certificates/{id}", (RequestDelegate)(ctx =>
            {
                string html = null;
                lock (state.Sync)
                {
                    var cert = state.Certificates.FirstOrDefault(x => x.Id.ToString() == ctx.Request.RouteValues["id"]?.ToString() && x.Key == ctx.Request.Query["key"].ToString());
                    if (cert != null)
                    {
                        var user = state.UserById(cert.UserId);
                        var payments = CertificatePayments(state, cert);
                        var sb = new StringBuilder();
                        sb.Append("<p>We certify that ").Append(WebUtility.HtmlEncode(user?.Name)).Append(" (").Append(user?.ClientCode).Append(") sent the following transfers between ")
                            .Append(cert.From.ToString("dd MMM yyyy", CultureInfo.InvariantCulture)).Append(" and ").Append(cert.To.ToString("dd MMM yyyy", CultureInfo.InvariantCulture)).Append(".</p><table>");
                        foreach (var p in payments)
                            sb.Append(Row(p.CreatedAt.ToString("dd MMM yyyy", CultureInfo.InvariantCulture) + " " + p.Code, p.BeneName.Trim() + ": " + RemitState.Amount(p.Src) + " " + state.Settings.SendingCurrency));
                        sb.Append("</table><p>Total: ").Append(RemitState.Amount(payments.Sum(p => p.Src))).Append(' ').Append(state.Settings.SendingCurrency).Append("</p>");
                        html = sb.ToString();
                    }
                }
                return html == null ? Html(ctx, "Not found", "<p>No certificate.</p>", 404) : Html(ctx, "Remittance certificate", html);
            }));

            app.MapGet("/pages/{slug}", (RequestDelegate)(ctx =>
            {
                var slug = ctx.Request.RouteValues["slug"]?.ToString() ?? "";
                var title = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(slug.Replace('-', ' '));
                return Html(ctx, title, "<p>" + WebUtility.HtmlEncode(title) + " — served by the RemitApi stand-in.</p>");
            }));

            // The site's pages the app's web view opens at the site's address (WebViewPage: FAQ,
            // terms, privacy policy, about us, chat), each with its wallet variant where it has one.
            foreach (var path in new[] { "/faq", "/faq-wallet", "/terms-and-conditions", "/terms-and-conditions-wallet", "/privacy-policy", "/company-profile", "/app/chat" })
            {
                var title = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(path.Substring(path.LastIndexOf('/') + 1).Replace('-', ' '));
                app.MapGet(path, (RequestDelegate)(ctx => Html(ctx, title, "<p>" + WebUtility.HtmlEncode(title) + " — served by the RemitApi stand-in.</p>")));
            }

            // Stands in for the Twitter sign-in service (the app's VALDAVEX_TWITTER_URL points at
            // /twitter/): a sign-in service is not rebuilt, so every OAuth step is refused and the
            // sign-in never completes.
            app.MapPost("/twitter/{**step}", (RequestDelegate)(ctx =>
            {
                // Only POST is mapped under /twitter/, so a GET to any step finds no route here;
                // that includes the authorize page that a real OAuth 1.0a sign-in opens in the
                // browser.
                ctx.Response.StatusCode = 401;
                return ctx.Response.WriteAsync("sign-in not completed");
            }));

            app.MapGet("/static/{name}", (RequestDelegate)(ctx =>
            {
                var name = Path.GetFileNameWithoutExtension(ctx.Request.RouteValues["name"]?.ToString() ?? "");
                ctx.Response.ContentType = "image/svg+xml";
                return ctx.Response.WriteAsync("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"320\" height=\"160\"><rect width=\"320\" height=\"160\" fill=\"#C4161C\"/><text x=\"16\" y=\"88\" fill=\"#FFFFFF\" font-size=\"20\">"
                    + WebUtility.HtmlEncode(name) + "</text></svg>");
            }));
        }

        static string Row(string label, string value) => "<tr><th>" + WebUtility.HtmlEncode(label) + "</th><td>" + WebUtility.HtmlEncode(value ?? "") + "</td></tr>";

        #endregion
    }
}
