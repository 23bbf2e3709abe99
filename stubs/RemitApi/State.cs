// Stands in for the app's REST server (which cannot be had): the reference data it ships
// (Data/remit-data.json) and the in-memory state its calls read and change — users and sessions,
// codes sent by SMS and e-mail, beneficiaries, payments with their timeline and notes, documents,
// uploads, cards, wallet ledger, messages. Tests read this state to see what the server now holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace RemitApi
{
    #region Reference data (the data file)

    public class RemitData
    {
        public SettingsData Settings { get; set; }
        public List<CountryData> Countries { get; set; } = new List<CountryData>();
        public Dictionary<string, decimal> Rates { get; set; } = new Dictionary<string, decimal>();
        public Dictionary<string, List<FeeTier>> FeeTables { get; set; } = new Dictionary<string, List<FeeTier>>();
        public List<PayerData> Payers { get; set; } = new List<PayerData>();
        public List<VerifiedAccount> VerifiedAccounts { get; set; } = new List<VerifiedAccount>();
        public List<BillRecord> Bills { get; set; } = new List<BillRecord>();
        public List<PromotionData> Promotions { get; set; } = new List<PromotionData>();
        public List<CouponData> Coupons { get; set; } = new List<CouponData>();
        public List<PayinMethodData> PayinMethods { get; set; } = new List<PayinMethodData>();
        public List<JObject> DepositBanks { get; set; } = new List<JObject>();
        public List<StatusData> Statuses { get; set; } = new List<StatusData>();
        public List<string> Relationships { get; set; } = new List<string>();
        public List<string> SendingReasons { get; set; } = new List<string>();
        public List<string> SourceOfFunds { get; set; } = new List<string>();
        public List<string> CancelReasons { get; set; } = new List<string>();
        public List<string> NoteTypes { get; set; } = new List<string>();
        public List<string> AccountTypes { get; set; } = new List<string>();
        public List<FieldData> BeneficiaryFields { get; set; } = new List<FieldData>();
        public List<FieldData> BankFields { get; set; } = new List<FieldData>();
        public List<DocumentTypeData> DocumentTypes { get; set; } = new List<DocumentTypeData>();
        public List<string> DocumentMessages { get; set; } = new List<string>();
        public List<BannerData> Banners { get; set; } = new List<BannerData>();
        public List<BroadcastData> BroadcastMessages { get; set; } = new List<BroadcastData>();
        public List<DemoUser> DemoUsers { get; set; } = new List<DemoUser>();
    }

    public class SettingsData
    {
        public string MinAppVersion { get; set; } = "0.0.0";
        public string Helpline { get; set; }
        public string DefaultGeoCountry { get; set; } = "IT";
        public string SendingCurrency { get; set; } = "EUR";
        public decimal MinAmount { get; set; } = 1m;
        public decimal MaxAmount { get; set; } = 5000m;
        public int DuplicateWindowMinutes { get; set; } = 10;
        public int OtpTtlMinutes { get; set; } = 10;
        public int ResetTtlMinutes { get; set; } = 60;
        public decimal ReferralBonus { get; set; } = 5m;
        public decimal SourceOfFundsThreshold { get; set; } = 1000m;
        [JsonProperty("compliance_limit_30_days")]
        public decimal ComplianceLimit30Days { get; set; } = 3000m;
        public bool WalletPromotion { get; set; }
        public bool TransactionFlow { get; set; }
        public bool ForcePhoneVerification { get; set; }
        public int PageSize { get; set; } = 10;
        public string PrivacyPath { get; set; } = "/pages/privacy";
        public string WalletPath { get; set; } = "/pages/wallet";
        /// <summary>The picture of the splash promotion shown once after login; none when null.</summary>
        public string SplashPath { get; set; }
        public List<string> CommercialKeywords { get; set; } = new List<string>();
    }

    public class CountryData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Iso2 { get; set; }
        public string Iso3 { get; set; }
        public string Numeric { get; set; }
        public string DialCode { get; set; }
        public string Currency { get; set; }
        public string Nationality { get; set; }
        public bool Sending { get; set; }
        public bool Receiving { get; set; }
        public List<string> Cities { get; set; } = new List<string>();
        /// <summary>The addresses the address lookup finds in this country.</summary>
        public List<AddressData> Addresses { get; set; } = new List<AddressData>();

        /// <summary>City ids are the country's numeric code and the city's position, e.g. "608-2".</summary>
        public string CityId(string city)
        {
            var i = Cities.FindIndex(c => c.Equals(city, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? null : Numeric + "-" + (i + 1);
        }

        public string CityName(string idOrName)
        {
            if (string.IsNullOrWhiteSpace(idOrName))
                return null;
            var byName = Cities.FirstOrDefault(c => c.Equals(idOrName, StringComparison.OrdinalIgnoreCase));
            if (byName != null)
                return byName;
            var parts = idOrName.Split('-');
            if (parts.Length == 2 && parts[0] == Numeric && int.TryParse(parts[1], out var n) && n >= 1 && n <= Cities.Count)
                return Cities[n - 1];
            return null;
        }
    }

    public class FeeTier
    {
        public decimal UpTo { get; set; }
        public decimal Fee { get; set; }
    }

    public class AddressData
    {
        public string HouseNo { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
    }

    public class PayerData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
        public string Method { get; set; }
        public string Currency { get; set; }
        public decimal Spread { get; set; }
        public string FeeTable { get; set; } = "standard";
        public bool Verification { get; set; }
        public string AccountRegex { get; set; }
        public string CompanyCode { get; set; }
        public string Group { get; set; }
        public string BillCaption { get; set; }
        public JObject Guideline { get; set; }
        public List<PayerBankData> Banks { get; set; }
        public List<StationData> Stations { get; set; }
        public StationData Station { get; set; }
        public List<MnoData> Mnos { get; set; }
        public List<CarrierRecord> Carriers { get; set; }
    }

    public class PayerBankData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Branches { get; set; }
        public List<BranchData> BranchList { get; set; } = new List<BranchData>();
    }

    public class BranchData
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class StationData
    {
        public string Id { get; set; }
        public string City { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class MnoData
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class CarrierRecord
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<string> Prefixes { get; set; } = new List<string>();
        public int ProductType { get; set; }
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public List<decimal> Denominations { get; set; } = new List<decimal>();
    }

    public class VerifiedAccount
    {
        public string PayerId { get; set; }
        public string Account { get; set; }
        public string Holder { get; set; }
    }

    public class BillRecord
    {
        public string CompanyCode { get; set; }
        public string ConsumerId { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountAfterDue { get; set; }
        public int DueInDays { get; set; }
    }

    public class PromotionData
    {
        public string Id { get; set; }
        public string Country { get; set; }
        public string Method { get; set; }
        public decimal RateBonus { get; set; }
        public string Description { get; set; }
    }

    public class CouponData
    {
        public string Code { get; set; }
        public string Kind { get; set; }
        public decimal Value { get; set; }
        public bool FirstTransferOnly { get; set; }
        public decimal MinAmount { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class PayinMethodData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Gateway { get; set; }
        public string Suggestion { get; set; }
        public string Guideline { get; set; }
        public List<string> Methods { get; set; } = new List<string>();
        public string ProcessingMessage { get; set; }
    }

    public class StatusData
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string BgColor { get; set; }
        public string Color { get; set; }
        public string BorderColor { get; set; }
    }

    public class FieldData
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool IsRequired { get; set; }
        public string Regex { get; set; }
        public string Message { get; set; }
        public bool Disabled { get; set; }
    }

    public class DocumentTypeData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public string MaskGroup { get; set; }
        public bool IsPoi { get; set; }
        public bool Primary { get; set; }
        public bool ScanOnly { get; set; }
        public List<string> UploadMapping { get; set; } = new List<string>();
        public string Guide { get; set; }
        public List<string> Required { get; set; } = new List<string>();
    }

    public class BannerData
    {
        public string Image { get; set; }
        public string Link { get; set; }
    }

    public class BroadcastData
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string Link { get; set; }
    }

    public class DemoUser
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Country { get; set; }
        public string SendTo { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Nationality { get; set; }
        public string BirthPlace { get; set; }
        public string Occupation { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string House { get; set; }
        public string PostalCode { get; set; }
        public string Document { get; set; }
        public decimal WalletCredit { get; set; }
        public List<DemoBeneficiary> Beneficiaries { get; set; } = new List<DemoBeneficiary>();
    }

    public class DemoBeneficiary
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Country { get; set; }
        public string Relationship { get; set; }
        public string BankPayer { get; set; }
        public string Bank { get; set; }
        public string Account { get; set; }
    }

    #endregion

    #region State records

    public class User
    {
        public int Id { get; set; }
        public string ClientCode { get; set; }
        public string Email { get; set; }
        public string Salt { get; set; }
        public string PasswordHash { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public DateTime? PhoneVerifiedAt { get; set; }
        public string Country { get; set; }
        public string SendTo { get; set; }
        public bool Activated { get; set; }
        public string ActivationToken { get; set; }
        public bool Blocked { get; set; }
        public string BlockMessage { get; set; }
        public int PromotionFlag { get; set; }
        public int PrivacyFlag { get; set; } = 1;
        public int RateFlag { get; set; }
        public bool LocationDenied { get; set; }
        public string DeviceToken { get; set; }
        public string AppToken { get; set; }
        public JObject DeviceInfo { get; set; }
        public string ProfilePicture { get; set; }
        public string ReferralCode { get; set; }
        public int? InvitedBy { get; set; }
        public bool ReferralRewarded { get; set; }
        public string Provider { get; set; }
        public string ProviderId { get; set; }
        public bool EmailCodeVerified { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Nationality { get; set; }
        public string BirthPlace { get; set; }
        public string BirthCity { get; set; }
        public string Occupation { get; set; }
        public string FiscalCode { get; set; }
        public string AddressCountry { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string House { get; set; }
        public string PostalCode { get; set; }
        public string GoogleAddress { get; set; }
        public int GoogleCheck { get; set; }
        public DateTime CreatedAt { get; set; }

        public bool PhoneVerified => PhoneVerifiedAt != null;

        public string Name
        {
            get
            {
                var name = ((FirstName ?? "") + " " + (LastName ?? "")).Trim();
                return name.Length > 0 ? name : (Email ?? "").Split('@')[0];
            }
        }
    }

    public class Session
    {
        public string Token { get; set; }
        public int UserId { get; set; }
        public string DeviceId { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class OtpCode
    {
        public int UserId { get; set; }
        public string Type { get; set; }
        public string Destination { get; set; }
        public string Code { get; set; }
        public DateTime ExpiresAt { get; set; }
        public bool Used { get; set; }
        public int Attempts { get; set; }
    }

    public class ResetToken
    {
        public string Token { get; set; }
        public int UserId { get; set; }
        public DateTime ExpiresAt { get; set; }
        public bool Used { get; set; }
    }

    /// <summary>An SMS or e-mail the server "sent": printed on standard output and kept here.</summary>
    public class OutboxMessage
    {
        public string Channel { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Code { get; set; }
        public string Link { get; set; }
        public DateTime SentAt { get; set; }
    }

    public class Beneficiary
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Kind { get; set; } = "person";
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string Relationship { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        public string BirthPlace { get; set; }
        public string BirthCity { get; set; }
        public string Nationality { get; set; }
        public string DocumentNo { get; set; }
        public string Cpf { get; set; }
        public string Mno { get; set; }
        public string Status { get; set; } = "Active";
        public string CommercialConsent { get; set; }
        public bool NameLocked { get; set; }
        public bool Verified { get; set; }
        public string PayerId { get; set; }
        public string ConsumerId { get; set; }
        public string Nick { get; set; }
        public List<BeneficiaryBank> Banks { get; set; } = new List<BeneficiaryBank>();
        public DateTime CreatedAt { get; set; }

        public string Name => ((FirstName ?? "") + " " + (MiddleName ?? "")).Trim() + " " + (LastName ?? "");
    }

    public class BeneficiaryBank
    {
        public int Id { get; set; }
        public string PayerId { get; set; }
        public string Name { get; set; }
        public string Branch { get; set; }
        public string BranchCode { get; set; }
        public string Account { get; set; }
        public string Iban { get; set; }
        public string AccountType { get; set; }
        public bool Verified { get; set; }
    }

    public class Payment
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int UserId { get; set; }
        public string PayerId { get; set; }
        public string Method { get; set; }
        public string Country { get; set; }
        public int? BeneficiaryId { get; set; }
        public string BeneFirstName { get; set; }
        public string BeneMiddleName { get; set; }
        public string BeneLastName { get; set; }
        public string BenePhone { get; set; }
        public int? BankId { get; set; }
        public string BankName { get; set; }
        public string BankBranch { get; set; }
        public string BankAccount { get; set; }
        public string BankIban { get; set; }
        public string StationId { get; set; }
        public string StationName { get; set; }
        public string StationAddress { get; set; }
        public string Mno { get; set; }
        public string ConsumerId { get; set; }
        public string Nick { get; set; }
        public string Carrier { get; set; }
        public char CalcMode { get; set; } = 'S';
        public decimal Src { get; set; }
        public decimal Dest { get; set; }
        public decimal Rate { get; set; }
        public decimal Fee { get; set; }
        public decimal GatewayFee { get; set; }
        public decimal Total { get; set; }
        public decimal Discount { get; set; }
        public string DiscountKind { get; set; }
        public string CouponCode { get; set; }
        public decimal WalletAmount { get; set; }
        public string PromotionId { get; set; }
        public string PartnerReference { get; set; }
        public string PayinMethodId { get; set; }
        public string Reason { get; set; }
        public string SourceOfFunds { get; set; }
        public string Status { get; set; } = "T001";
        public string PickupCode { get; set; }
        public string ReceiptKey { get; set; }
        public bool CanEditBeneficiary { get; set; } = true;
        public List<string> CancelReasons { get; set; } = new List<string>();
        public DateTime CreatedAt { get; set; }
        public DateTime? PaidAt { get; set; }
        public List<TimelineEntry> Timeline { get; set; } = new List<TimelineEntry>();
        public List<PaymentNote> Notes { get; set; } = new List<PaymentNote>();

        public string BeneName => ((BeneFirstName ?? "") + " " + (BeneMiddleName ?? "")).Trim() + " " + (BeneLastName ?? "");
        public decimal TotalToPay => Total - Discount;
    }

    public class TimelineEntry
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
    }

    public class PaymentNote
    {
        public string Type { get; set; }
        public string Note { get; set; }
        public string EnteredBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public List<List<string>> Table { get; set; }
    }

    public class Document
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string TypeId { get; set; }
        public string TypeName { get; set; }
        public string Group { get; set; }
        public bool IsPoi { get; set; }
        public bool IsPrimary { get; set; }
        public string DocumentNo { get; set; }
        public string IssuanceDate { get; set; }
        public string ExpiryDate { get; set; }
        public string IssuanceCountry { get; set; }
        public string IssuanceAuthority { get; set; }
        public Dictionary<string, string> Images { get; set; } = new Dictionary<string, string>();
        public DateTime CreatedAt { get; set; }
    }

    public class Upload
    {
        public string Name { get; set; }
        public int UserId { get; set; }
        public string Field { get; set; }
        public byte[] Bytes { get; set; }
        public string ContentType { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class Card
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Brand { get; set; }
        public string Last4 { get; set; }
        public string Expiry { get; set; }
    }

    public class GatewaySession
    {
        public string Id { get; set; }
        public string PaymentCode { get; set; }
        public string Gateway { get; set; }
        public int? CardId { get; set; }
        public string CardBrand { get; set; }
        public string CardLast4 { get; set; }
        public string CardExpiry { get; set; }
        public bool CardStored { get; set; }
    }

    public class InboxMessage
    {
        public int Id { get; set; }
        public int? UserId { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string Logo { get; set; }
        public string Link { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class LedgerEntry
    {
        public int UserId { get; set; }
        public decimal Amount { get; set; }
        public string Narration { get; set; }
        public DateTime Date { get; set; }
    }

    public class FeedbackEntry
    {
        public int UserId { get; set; }
        public string Satisfied { get; set; }
        public string Message { get; set; }
        public string File { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class ContactRequest
    {
        public int UserId { get; set; }
        public string TransactionCode { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class Certificate
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public int UserId { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public List<int> BeneficiaryIds { get; set; } = new List<int>();
        public DateTime CreatedAt { get; set; }
    }

    /// <summary>A quote: the amounts for a payer and an amount, with promotion and discount.</summary>
    public class Quote
    {
        public PayerData Payer { get; set; }
        public char Mode { get; set; }
        public decimal Rate { get; set; }
        public decimal Src { get; set; }
        public decimal Dest { get; set; }
        public decimal Fee { get; set; }
        public decimal GatewayFee { get; set; }
        public decimal Total { get; set; }
        public PromotionData Promotion { get; set; }
        public decimal PromoRate { get; set; }
        public decimal PromoSrc { get; set; }
        public decimal PromoDest { get; set; }
        public decimal PromoTotal { get; set; }
        public bool DiscountApplied { get; set; }
        public string DiscountKind { get; set; }
        public CouponData Coupon { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal DiscFee { get; set; }
        public decimal DiscTotal { get; set; }
        public string DiscountDescription { get; set; }
        public decimal WalletBalance { get; set; }
        public bool SourceOfFunds { get; set; }
        public int RulesStatus { get; set; } = 1000;
        public bool RulesRestrict { get; set; }
        public string RulesMessage { get; set; } = "";
        public string RulesTitle { get; set; } = "";

        public decimal EffRate => Promotion != null ? PromoRate : Rate;
        public decimal EffSrc => Promotion != null ? PromoSrc : Src;
        public decimal EffDest => Promotion != null ? PromoDest : Dest;
        public decimal EffTotal => Promotion != null ? PromoTotal : Total;
    }

    /// <summary>An answer the engine refuses with: the code, message and field errors of the envelope.</summary>
    public class Refusal
    {
        public int Code { get; set; } = 1003;
        public string Message { get; set; }
        public Dictionary<string, List<string>> Errors { get; set; }

        public Refusal(string message, int code = 1003, Dictionary<string, List<string>> errors = null)
        {
            Message = message;
            Code = code;
            Errors = errors;
        }
    }

    #endregion

    /// <summary>
    /// The server's memory. Every request runs under <see cref="Sync"/>; a test that reads while
    /// the server runs should take the same lock.
    /// </summary>
    public class RemitState
    {
        public readonly object Sync = new object();

        public RemitData Data { get; private set; }
        /// <summary>Current mid rates per receiving currency (one EUR buys this much); change one to move rates.</summary>
        public Dictionary<string, decimal> Rates { get; private set; }

        public List<User> Users { get; } = new List<User>();
        public List<Session> Sessions { get; } = new List<Session>();
        public List<OtpCode> Otps { get; } = new List<OtpCode>();
        public List<ResetToken> ResetTokens { get; } = new List<ResetToken>();
        public List<OutboxMessage> Outbox { get; } = new List<OutboxMessage>();
        public List<Beneficiary> Beneficiaries { get; } = new List<Beneficiary>();
        public List<JObject> BeneficiaryLogs { get; } = new List<JObject>();
        public List<Payment> Payments { get; } = new List<Payment>();
        public List<Document> Documents { get; } = new List<Document>();
        public Dictionary<string, Upload> Uploads { get; } = new Dictionary<string, Upload>();
        public List<Card> Cards { get; } = new List<Card>();
        public List<GatewaySession> GatewaySessions { get; } = new List<GatewaySession>();
        public List<InboxMessage> Messages { get; } = new List<InboxMessage>();
        public List<LedgerEntry> Ledger { get; } = new List<LedgerEntry>();
        public List<FeedbackEntry> Feedback { get; } = new List<FeedbackEntry>();
        public List<ContactRequest> Contacts { get; } = new List<ContactRequest>();
        public List<Certificate> Certificates { get; } = new List<Certificate>();

        /// <summary>The payment gateway is a billing service: it declines every payment (no money
        /// taken) unless a test's own call sets this. No start, setting or data file sets it.</summary>
        public bool ApproveGatewayPayments { get; set; }

        public OutboxMessage LastSms => Outbox.LastOrDefault(m => m.Channel == "sms");
        public OutboxMessage LastEmail => Outbox.LastOrDefault(m => m.Channel == "email");
        /// <summary>The last one-time code sent, by SMS or e-mail.</summary>
        public string LastOtp => Outbox.LastOrDefault(m => m.Code != null)?.Code;
        /// <summary>The last link sent by e-mail (activation or password reset).</summary>
        public string LastLink => Outbox.LastOrDefault(m => m.Link != null)?.Link;

        /// <summary>The server's own address (scheme, host, port), used in the links it sends.</summary>
        public string PublicBase { get; set; } = "http://127.0.0.1";

        int nextId = 1;
        readonly Random random = new Random();

        public static readonly JsonSerializerSettings DataSettings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        public static RemitState Load(string json)
        {
            var state = new RemitState();
            state.Data = JsonConvert.DeserializeObject<RemitData>(json, DataSettings);
            state.Rates = new Dictionary<string, decimal>(state.Data.Rates);
            foreach (var demo in state.Data.DemoUsers)
                state.SeedDemoUser(demo);
            foreach (var b in state.Data.BroadcastMessages)
                state.Messages.Add(new InboxMessage { Id = state.NextId(), Title = b.Title, Body = b.Body, Link = b.Link, CreatedAt = DateTime.Now });
            return state;
        }

        public SettingsData Settings => Data.Settings;

        public int NextId() => nextId++;

        #region Lookups

        /// <summary>Finds a country by numeric code, ISO2, ISO3, name or id.</summary>
        public CountryData Country(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;
            code = code.Trim();
            return Data.Countries.FirstOrDefault(c => c.Numeric == code || c.Id.ToString() == code
                || c.Iso2.Equals(code, StringComparison.OrdinalIgnoreCase) || c.Iso3.Equals(code, StringComparison.OrdinalIgnoreCase)
                || c.Name.Equals(code, StringComparison.OrdinalIgnoreCase) || (c.Nationality ?? "").Equals(code, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The country whose dial code starts the phone number (longest code wins).</summary>
        public CountryData CountryByPhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
                return null;
            return Data.Countries.Where(c => phone.StartsWith(c.DialCode)).OrderByDescending(c => c.DialCode.Length).FirstOrDefault();
        }

        public PayerData Payer(string id) => string.IsNullOrWhiteSpace(id) ? null : Data.Payers.FirstOrDefault(p => p.Id == id.Trim());

        public StatusData Status(string code) => Data.Statuses.FirstOrDefault(s => s.Code == code) ?? new StatusData { Code = code, Name = code, Description = "" };

        public PayinMethodData PayinMethod(string idOrName) => string.IsNullOrWhiteSpace(idOrName) ? null
            : Data.PayinMethods.FirstOrDefault(m => m.Id == idOrName || m.Name.Equals(idOrName, StringComparison.OrdinalIgnoreCase) || m.Gateway.Equals(idOrName, StringComparison.OrdinalIgnoreCase));

        public User UserById(int id) => Users.FirstOrDefault(u => u.Id == id);

        public User UserByEmail(string email) => string.IsNullOrWhiteSpace(email) ? null
            : Users.FirstOrDefault(u => u.Email.Equals(email.Trim(), StringComparison.OrdinalIgnoreCase));

        public User UserByToken(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
                return null;
            var session = Sessions.FirstOrDefault(s => s.Token == token);
            return session == null ? null : UserById(session.UserId);
        }

        /// <summary>A payment of the user by id, transaction code or pickup code.</summary>
        public Payment PaymentOf(User user, string idOrCode)
        {
            if (string.IsNullOrWhiteSpace(idOrCode))
                return null;
            idOrCode = idOrCode.Trim();
            return Payments.FirstOrDefault(p => (user == null || p.UserId == user.Id)
                && (p.Id.ToString() == idOrCode || p.Code.Equals(idOrCode, StringComparison.OrdinalIgnoreCase) || p.PickupCode == idOrCode));
        }

        public Beneficiary BeneficiaryOf(User user, string id)
        {
            if (user == null || string.IsNullOrWhiteSpace(id) || !int.TryParse(id.Trim(), out var n))
                return null;
            return Beneficiaries.FirstOrDefault(b => b.Id == n && b.UserId == user.Id);
        }

        /// <summary>An upload by its name or by the URL the server gave for it.</summary>
        public Upload UploadByRef(string nameOrUrl)
        {
            if (string.IsNullOrWhiteSpace(nameOrUrl))
                return null;
            var name = nameOrUrl.Trim();
            var slash = name.LastIndexOf('/');
            if (slash >= 0)
                name = name.Substring(slash + 1);
            return Uploads.TryGetValue(name, out var upload) ? upload : null;
        }

        public string UploadUrl(string name) => PublicBase + "/uploads/" + name;

        #endregion

        #region Helpers

        public string NewToken(int bytes = 24) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();

        public string Digits(int count)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append(RandomNumberGenerator.GetInt32(0, 10));
            return sb.ToString();
        }

        public static string HashPassword(string password, string salt)
        {
            using (var sha = SHA256.Create())
                return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + ":" + password))).ToLowerInvariant();
        }

        public void SetPassword(User user, string password)
        {
            user.Salt = NewToken(16);
            user.PasswordHash = HashPassword(password, user.Salt);
        }

        public bool CheckPassword(User user, string password) =>
            user.PasswordHash != null && password != null && HashPassword(password, user.Salt) == user.PasswordHash;

        public static string PhoneDigits(string phone) => Regex.Replace(phone ?? "", "[^0-9]", "");

        public static decimal Money(decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
        static decimal Floor2(decimal value) => Math.Floor(value * 100m) / 100m;
        static decimal Ceil2(decimal value) => Math.Ceiling(value * 100m) / 100m;

        public static string Amount(decimal value) => Money(value).ToString("0.00", CultureInfo.InvariantCulture);
        public static string RateText(decimal value) => value.ToString("0.####", CultureInfo.InvariantCulture);

        public static decimal? ParseAmount(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            text = text.Trim().Replace(",", "");
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value : (decimal?)null;
        }

        static readonly string[] DateFormats = { "yyyy-MM-dd", "dd/MM/yyyy", "dd-MM-yyyy", "d/M/yyyy", "MM/dd/yyyy", "dd.MM.yyyy", "dd MMM yyyy", "d MMM yyyy", "dd MMM, yyyy", "yyyy/MM/dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss" };

        public static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            if (DateTime.TryParseExact(text.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return date;
            if (DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }

        public static bool IsEmail(string email) => !string.IsNullOrWhiteSpace(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsPhone(string phone) => !string.IsNullOrWhiteSpace(phone) && Regex.IsMatch(phone.Trim(), @"^\+[0-9]{8,15}$");

        public bool LooksCommercial(params string[] names)
        {
            var words = string.Join(" ", names.Where(n => !string.IsNullOrWhiteSpace(n))).ToLowerInvariant()
                .Split(new[] { ' ', ',', '-' }, StringSplitOptions.RemoveEmptyEntries);
            return words.Any(w => Settings.CommercialKeywords.Contains(w));
        }

        #endregion

        #region Messages sent (SMS, e-mail, inbox)

        public OutboxMessage SendSms(string phone, string text, string code = null)
        {
            var message = new OutboxMessage { Channel = "sms", To = phone, Text = text, Code = code, SentAt = DateTime.Now };
            Outbox.Add(message);
            Console.WriteLine($"SMS to {phone}: {text}");
            return message;
        }

        public OutboxMessage SendEmail(string to, string subject, string text, string link = null, string code = null)
        {
            var message = new OutboxMessage { Channel = "email", To = to, Subject = subject, Text = text, Link = link, Code = code, SentAt = DateTime.Now };
            Outbox.Add(message);
            Console.WriteLine($"E-mail to {to}: {subject}: {text}" + (link != null ? " " + link : ""));
            return message;
        }

        public InboxMessage Notify(User user, string title, string body, string link = null)
        {
            var message = new InboxMessage { Id = NextId(), UserId = user?.Id, Title = title, Body = body, Link = link, CreatedAt = DateTime.Now };
            Messages.Add(message);
            return message;
        }

        #endregion

        #region Users

        /// <summary>Creates a user; with activated false an activation link is e-mailed.</summary>
        public User AddUser(string email, string password, string phone = null, string countryIso2 = "IT", string sendToIso2 = "PH",
            string firstName = null, string lastName = null, bool activated = true)
        {
            var user = new User
            {
                Id = NextId(),
                Email = email.Trim(),
                Phone = phone,
                Country = Country(countryIso2)?.Iso2 ?? countryIso2,
                SendTo = Country(sendToIso2)?.Iso2 ?? sendToIso2,
                FirstName = firstName,
                LastName = lastName,
                Activated = activated,
                CreatedAt = DateTime.Now
            };
            user.ClientCode = "VV" + user.Id.ToString("D6");
            user.ReferralCode = "VVF" + Digits(5);
            SetPassword(user, password);
            Users.Add(user);
            if (!activated)
            {
                user.ActivationToken = NewToken();
                var link = PublicBase + "/api/user/activate/" + user.ActivationToken;
                SendEmail(user.Email, "Activate your account", "Welcome to ValdaVex. Open this link to activate your account:", link);
            }
            return user;
        }

        public void Activate(User user)
        {
            user.Activated = true;
            user.ActivationToken = null;
            Notify(user, "Welcome to ValdaVex", "Your account is active. Send money to your family in a few taps.", "/pages/faq");
        }

        public Session Login(User user, string deviceId)
        {
            var session = new Session { Token = NewToken(), UserId = user.Id, DeviceId = deviceId, CreatedAt = DateTime.Now };
            Sessions.Add(session);
            return session;
        }

        /// <summary>Fills the personal data and address so the profile counts as complete.</summary>
        public void CompleteProfile(User user, string dateOfBirth = "1990-01-01", string nationality = null, string birthPlace = null,
            string city = null, string street = "Main Street", string house = "1", string postalCode = "00100", string gender = "Male")
        {
            var country = Country(user.Country);
            user.FirstName = user.FirstName ?? "Test";
            user.LastName = user.LastName ?? "Sender";
            user.DateOfBirth = dateOfBirth;
            user.Gender = gender;
            user.Nationality = Country(nationality)?.Iso2 ?? user.Country;
            user.BirthPlace = Country(birthPlace)?.Iso2 ?? user.Country;
            user.AddressCountry = user.Country;
            user.City = city ?? country?.Cities.FirstOrDefault();
            user.Street = street;
            user.House = house;
            user.PostalCode = postalCode;
        }

        public void VerifyPhone(User user, string phone = null)
        {
            if (phone != null)
                user.Phone = phone;
            user.PhoneVerifiedAt = DateTime.Now;
        }

        public Document AddDocument(User user, string typeId = "1", string documentNo = null, string expiry = null)
        {
            var type = Data.DocumentTypes.FirstOrDefault(t => t.Id == typeId) ?? Data.DocumentTypes.First();
            var document = new Document
            {
                Id = NextId(),
                UserId = user.Id,
                TypeId = type.Id,
                TypeName = type.Name,
                Group = type.Group,
                IsPoi = type.IsPoi,
                IsPrimary = type.Primary && !Documents.Any(d => d.UserId == user.Id && d.IsPrimary),
                DocumentNo = documentNo ?? ("YA" + Digits(7)),
                IssuanceDate = DateTime.Today.AddYears(-2).ToString("yyyy-MM-dd"),
                ExpiryDate = expiry ?? DateTime.Today.AddYears(8).ToString("yyyy-MM-dd"),
                IssuanceCountry = Country(user.Country)?.Numeric,
                CreatedAt = DateTime.Now
            };
            Documents.Add(document);
            return document;
        }

        public Beneficiary AddBeneficiary(User user, string firstName, string lastName, string phone, string countryIso2 = null, string relationship = null)
        {
            var bene = new Beneficiary
            {
                Id = NextId(),
                UserId = user.Id,
                FirstName = firstName,
                LastName = lastName,
                Phone = phone,
                Country = Country(countryIso2)?.Iso2 ?? CountryByPhone(phone)?.Iso2,
                Relationship = RelationshipId(relationship) ?? "1",
                Verified = true,
                CreatedAt = DateTime.Now
            };
            Beneficiaries.Add(bene);
            return bene;
        }

        public BeneficiaryBank AddBeneficiaryBank(Beneficiary bene, string payerId, string bankName, string account, string iban = null, string accountType = null)
        {
            var bank = new BeneficiaryBank { Id = NextId(), PayerId = payerId, Name = bankName, Account = account, Iban = iban, AccountType = accountType, Verified = true };
            bene.Banks.Add(bank);
            return bank;
        }

        public string RelationshipId(string idOrName)
        {
            if (string.IsNullOrWhiteSpace(idOrName))
                return null;
            var i = Data.Relationships.FindIndex(r => r.Equals(idOrName.Trim(), StringComparison.OrdinalIgnoreCase));
            if (i >= 0)
                return (i + 1).ToString();
            return int.TryParse(idOrName, out var n) && n >= 1 && n <= Data.Relationships.Count ? n.ToString() : null;
        }

        void SeedDemoUser(DemoUser demo)
        {
            var user = AddUser(demo.Email, demo.Password, demo.Phone, demo.Country, demo.SendTo, demo.FirstName, demo.LastName, true);
            CompleteProfile(user, demo.DateOfBirth, demo.Nationality, demo.BirthPlace, demo.City, demo.Street, demo.House, demo.PostalCode, demo.Gender);
            user.Occupation = demo.Occupation;
            user.PromotionFlag = 1;
            VerifyPhone(user);
            if (!string.IsNullOrWhiteSpace(demo.Document))
                AddDocument(user, demo.Document);
            if (demo.WalletCredit > 0)
                Credit(user, demo.WalletCredit, "Welcome credit");
            foreach (var b in demo.Beneficiaries)
            {
                var bene = AddBeneficiary(user, b.FirstName, b.LastName, b.Phone, b.Country, b.Relationship);
                if (!string.IsNullOrWhiteSpace(b.BankPayer))
                    AddBeneficiaryBank(bene, b.BankPayer, b.Bank, b.Account);
            }
        }

        public bool ProfileComplete(User u) => new[] { u.FirstName, u.LastName, u.DateOfBirth, u.Nationality, u.BirthPlace }.All(v => !string.IsNullOrWhiteSpace(v));

        public bool AddressComplete(User u) => new[] { u.AddressCountry, u.City, u.Street, u.PostalCode }.All(v => !string.IsNullOrWhiteSpace(v));

        public bool HasValidIdentity(User u) => Documents.Any(d => d.UserId == u.Id && d.IsPoi
            && (ParseDate(d.ExpiryDate) == null || ParseDate(d.ExpiryDate) >= DateTime.Today));

        #endregion

        #region Wallet

        public decimal Balance(User user) => Money(Ledger.Where(l => l.UserId == user.Id).Sum(l => l.Amount));

        public LedgerEntry Credit(User user, decimal amount, string narration)
        {
            var entry = new LedgerEntry { UserId = user.Id, Amount = Money(amount), Narration = narration, Date = DateTime.Now };
            Ledger.Add(entry);
            return entry;
        }

        #endregion

        #region Rates and quotes

        /// <summary>The payer's rate: the current mid rate less the payer's spread.</summary>
        public decimal PayerRate(PayerData payer)
        {
            if (!Rates.TryGetValue(payer.Currency, out var mid))
                return 0m;
            return Math.Round(mid * (1m - payer.Spread), 4, MidpointRounding.AwayFromZero);
        }

        public decimal FeeFor(PayerData payer, decimal src)
        {
            if (!Data.FeeTables.TryGetValue(payer.FeeTable ?? "standard", out var table) || table.Count == 0)
                return 0m;
            var tier = table.OrderBy(t => t.UpTo).FirstOrDefault(t => src <= t.UpTo) ?? table.OrderBy(t => t.UpTo).Last();
            return tier.Fee;
        }

        public PromotionData PromotionFor(PayerData payer) =>
            Data.Promotions.FirstOrDefault(p => p.Country.Equals(payer.Country, StringComparison.OrdinalIgnoreCase)
                && p.Method.Equals(payer.Method, StringComparison.OrdinalIgnoreCase));

        public CouponData Coupon(string code) => string.IsNullOrWhiteSpace(code) ? null
            : Data.Coupons.FirstOrDefault(c => c.Code.Equals(code.Trim(), StringComparison.OrdinalIgnoreCase));

        bool HasPaidTransfer(User user) => Payments.Any(p => p.UserId == user.Id && p.Status != "T001" && p.Status != "T006");

        /// <summary>
        /// Computes a quote. mode 'S' works from the send amount, any other from the receive
        /// amount. A coupon wins over wallet credit when both are given.
        /// </summary>
        public Quote Quote(PayerData payer, char mode, decimal? src, decimal? dest, User user, string coupon, decimal? walletAmount,
            decimal? fixedRate, out Refusal refusal)
        {
            refusal = null;
            var q = new Quote { Payer = payer, Mode = mode == 'S' ? 'S' : 'R' };
            q.Rate = fixedRate ?? PayerRate(payer);
            if (q.Rate <= 0)
            {
                refusal = new Refusal("There is no rate for this payout partner at the moment.");
                return null;
            }

            if (q.Mode == 'S')
            {
                if (src == null || src <= 0)
                {
                    refusal = new Refusal("Enter the amount to send.", 1003, Errors("src_amount", "The amount to send is required."));
                    return null;
                }
                q.Src = Money(src.Value);
                q.Dest = Floor2(q.Src * q.Rate);
            }
            else
            {
                if (dest == null || dest <= 0)
                {
                    refusal = new Refusal("Enter the amount to receive.", 1003, Errors("dest_amount", "The amount to receive is required."));
                    return null;
                }
                q.Dest = Money(dest.Value);
                q.Src = Ceil2(q.Dest / q.Rate);
            }

            if (q.Src < Settings.MinAmount || q.Src > Settings.MaxAmount)
            {
                var message = $"You can send between {Amount(Settings.MinAmount)} and {Amount(Settings.MaxAmount)} {Settings.SendingCurrency} per transfer.";
                refusal = new Refusal(message, 1003, Errors(q.Mode == 'S' ? "src_amount" : "dest_amount", message));
                return null;
            }

            q.Fee = FeeFor(payer, q.Src);
            q.GatewayFee = 0m;
            q.Total = q.Src + q.Fee + q.GatewayFee;

            var promotion = fixedRate == null ? PromotionFor(payer) : null;
            if (promotion != null)
            {
                q.Promotion = promotion;
                q.PromoRate = q.Rate + promotion.RateBonus;
                if (q.Mode == 'S')
                {
                    q.PromoSrc = q.Src;
                    q.PromoDest = Floor2(q.Src * q.PromoRate);
                }
                else
                {
                    q.PromoDest = q.Dest;
                    q.PromoSrc = Ceil2(q.Dest / q.PromoRate);
                }
                q.PromoTotal = q.PromoSrc + FeeFor(payer, q.PromoSrc) + q.GatewayFee;
            }

            if (user != null)
            {
                q.WalletBalance = Balance(user);
                var baseFee = FeeFor(payer, q.EffSrc);
                if (!string.IsNullOrWhiteSpace(coupon))
                {
                    var c = Coupon(coupon);
                    if (c == null)
                    {
                        refusal = new Refusal("The coupon code is not valid.", 1006, Errors("coupon_code", "The coupon code is not valid."));
                        return null;
                    }
                    if (c.FirstTransferOnly && HasPaidTransfer(user))
                    {
                        refusal = new Refusal("This coupon is only valid on your first transfer.", 1006, Errors("coupon_code", "This coupon is only valid on your first transfer."));
                        return null;
                    }
                    if (q.EffSrc < c.MinAmount)
                    {
                        var message = $"This coupon needs a transfer of at least {Amount(c.MinAmount)} {Settings.SendingCurrency}.";
                        refusal = new Refusal(message, 1006, Errors("coupon_code", message));
                        return null;
                    }
                    q.Coupon = c;
                    q.DiscountKind = "coupon";
                    q.DiscountAmount = c.Kind == "fee" ? Math.Min(c.Value, baseFee) : Math.Min(c.Value, q.EffTotal - 0.01m);
                    q.DiscFee = c.Kind == "fee" ? baseFee - q.DiscountAmount : baseFee;
                    q.DiscountDescription = c.Description;
                }
                else if (walletAmount != null && walletAmount > 0)
                {
                    if (walletAmount > q.WalletBalance)
                    {
                        var message = $"You can use at most {Amount(q.WalletBalance)} {Settings.SendingCurrency} of credit.";
                        refusal = new Refusal(message, 1006, Errors("wallet_amount", message));
                        return null;
                    }
                    q.DiscountKind = "wallet";
                    q.DiscountAmount = Math.Min(Money(walletAmount.Value), q.EffTotal - 0.01m);
                    q.DiscFee = baseFee;
                    q.DiscountDescription = $"{Amount(q.DiscountAmount)} {Settings.SendingCurrency} of your credit applied.";
                }
                if (q.DiscountKind != null)
                {
                    q.DiscountApplied = true;
                    q.DiscTotal = q.EffTotal - q.DiscountAmount;
                }

                q.SourceOfFunds = q.EffSrc >= Settings.SourceOfFundsThreshold;
                var last30 = Payments.Where(p => p.UserId == user.Id && p.Status != "T006" && p.CreatedAt >= DateTime.Now.AddDays(-30)).Sum(p => p.Src);
                var hasFundsProof = Documents.Any(d => d.UserId == user.Id && d.Group == "Source of funds");
                if (last30 + q.EffSrc > Settings.ComplianceLimit30Days && !hasFundsProof)
                {
                    q.RulesStatus = 1007;
                    q.RulesTitle = "Proof of funds needed";
                    q.RulesMessage = $"Transfers above {Amount(Settings.ComplianceLimit30Days)} {Settings.SendingCurrency} in 30 days need a proof of the source of your funds. Please attach a document.";
                }
            }
            else
            {
                q.SourceOfFunds = q.EffSrc >= Settings.SourceOfFundsThreshold;
            }
            return q;
        }

        public static Dictionary<string, List<string>> Errors(string field, string message) =>
            new Dictionary<string, List<string>> { { field, new List<string> { message } } };

        #endregion

        #region Payments

        public string NewTransactionCode()
        {
            string code;
            do
            {
                code = "VV" + Digits(8);
            }
            while (Payments.Any(p => p.Code == code));
            return code;
        }

        public void AddTimeline(Payment payment, string name, string description)
        {
            payment.Timeline.Add(new TimelineEntry { Name = name, Description = description, Date = DateTime.Now });
        }

        /// <summary>Moves a payment to a status and records it on its timeline.</summary>
        public void SetStatus(Payment payment, string statusCode, string description = null)
        {
            var status = Status(statusCode);
            payment.Status = status.Code;
            AddTimeline(payment, status.Name, description ?? status.Description);
            var user = UserById(payment.UserId);
            if (user != null)
                Notify(user, "Transfer " + payment.Code + ": " + status.Name, description ?? status.Description, null);
        }

        /// <summary>Records the payment of a transfer awaiting it (gateway, card or bank transfer arrived).</summary>
        public void MarkPaid(Payment payment, string how)
        {
            payment.PaidAt = DateTime.Now;
            SetStatus(payment, "T002", $"We received your payment of {Amount(payment.TotalToPay)} {Settings.SendingCurrency} ({how}).");
            var user = UserById(payment.UserId);
            if (user?.InvitedBy != null && !user.ReferralRewarded)
            {
                var inviter = UserById(user.InvitedBy.Value);
                if (inviter != null)
                {
                    user.ReferralRewarded = true;
                    Credit(inviter, Settings.ReferralBonus, "Invitation reward: " + user.Name + " sent a first transfer");
                    Credit(user, Settings.ReferralBonus, "Welcome reward for joining with an invitation");
                }
            }
        }

        /// <summary>A bank transfer for the payment arrived (what an operator records by hand).</summary>
        public bool ReceiveBankTransfer(string transactionCode)
        {
            var payment = PaymentOf(null, transactionCode);
            if (payment == null || payment.Status != "T001")
                return false;
            MarkPaid(payment, "bank transfer");
            return true;
        }

        public List<Payment> PaymentsOf(User user) => Payments.Where(p => p.UserId == user.Id).OrderByDescending(p => p.CreatedAt).ThenByDescending(p => p.Id).ToList();

        /// <summary>A transfer created within the duplicate window to the same recipient, payer and amount.</summary>
        public Payment FindDuplicate(User user, PayerData payer, int? beneficiaryId, string consumerId, decimal src)
        {
            var since = DateTime.Now.AddMinutes(-Settings.DuplicateWindowMinutes);
            return Payments.Where(p => p.UserId == user.Id && p.PayerId == payer.Id && p.Src == src && p.CreatedAt >= since
                    && p.Status != "T006" && p.Status != "T005"
                    && ((beneficiaryId != null && p.BeneficiaryId == beneficiaryId) || (beneficiaryId == null && p.ConsumerId == consumerId)))
                .OrderByDescending(p => p.CreatedAt).FirstOrDefault();
        }

        #endregion
    }
}
