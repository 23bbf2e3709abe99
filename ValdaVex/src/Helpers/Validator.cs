/*
 * Checks user input strings against regular expressions compiled once at type initialisation, and
 * validates or formats phone numbers through one shared PhoneNumberUtil. Each phone method strips
 * a leading plus from the calling code, maps it to a region and parses the number in that region.
 * GetNumber reparses into country code and national number and passes both to FormatNumber, and
 * both return the raw input when parsing fails.
 */
using PhoneNumbers;
using System;
using System.Text.RegularExpressions;

namespace ValdaVex.Helpers
{
    public class Validator
    {
        static PhoneNumberUtil phoneUtil = PhoneNumberUtil.GetInstance();
        private static readonly Regex ValidEmailRegex = CreateValidEmailRegex();

        private static readonly Regex ValidPasswordRegex = CreateValidPassRegex();

        private static readonly Regex ValidUsernameRegex = CreateValidUsername();
        private static Regex CreateValidEmailRegex()
        {
            string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
            return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
        }
        private static Regex CreateValidPassRegex()
        {
            // Needs one lowercase letter and one digit, at least six characters, and only letters,
            // digits or @#!$&, so "abc123" passes and "ABC123" fails.
            string pattern = @"^(?=.*[a-z])(?=.*\d)[a-zA-Z\d@#!$&]{6,}$";
            return new Regex(pattern);
        }
        private static Regex CreateValidUsername()
        {
            // The dot does not match a newline, so such input fails.
            string pattern = @"^.{6,}$";
            return new Regex(pattern);
        }
        public static bool IsValidEmail(string emailAddress)
        {
            return ValidEmailRegex.IsMatch(emailAddress);
        }
        public static bool IsValidPassword(string password)
        {
            return ValidPasswordRegex.IsMatch(password);
        }
        public static bool IsValidNumber(string code, string number)
        {
            bool b = false;
            try
            {
                // "+44" becomes 44; a non-numeric code throws FormatException and yields false.
                var phone = phoneUtil.Parse(number, phoneUtil.GetRegionCodeForCountryCode(Convert.ToInt32(code.TrimStart('+'))));
                b = phoneUtil.IsValidNumber(phone);
            }
            catch (NumberParseException)
            {
                b = false;
            }
            catch (FormatException)
            {
                b = false;
            }

            return b;
        }
        public static string GetNumber(string code, string number)
        {
            try
            {
                var phone = phoneUtil.Parse(number, phoneUtil.GetRegionCodeForCountryCode(Convert.ToInt32(code.TrimStart('+'))));
                var CountryCode = phone.CountryCode;
                return FormatNumber(CountryCode.ToString(), phone.NationalNumber.ToString());

            }
            catch
            {

            }
            return number;
        }
        public static string FormatNumber(string code, string number)
        {
            try
            {
                var phone = phoneUtil.Parse(number, phoneUtil.GetRegionCodeForCountryCode(Convert.ToInt32(code.TrimStart('+'))));
                var formatted = phoneUtil.Format(phone, PhoneNumberFormat.INTERNATIONAL);
                // Output that is blank or contains "NA" falls through to returning the raw number.
                if (!string.IsNullOrWhiteSpace(formatted) && !formatted.Contains("NA"))
                {
                    return formatted;
                }
            }
            catch
            {

            }
            return number;
        }

        public static bool IsValidUsername(string username)
        {
            return ValidUsernameRegex.IsMatch(username);
        }

        public static bool IsValidDouble(string val)
        {
            try
            {
                // Parses with the current culture, so the decimal separator depends on it.
                var value = double.Parse(val);
                return true;
            }
            catch
            {
                return false;
            }
        }


    }
}
