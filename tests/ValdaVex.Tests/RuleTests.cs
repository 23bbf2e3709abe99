/*
 * Checks the validation rules and the document-scan field parsing in isolation from the UI.
 * `Validator` covers phone numbers by dialling code, e-mail addresses and passwords.
 * `RegulaUtils.GetFields` turns a scan result's verified field maps into per-field verdicts and
 * zone colours.
 */
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Xunit;

namespace ValdaVex.Tests
{
    // Rules the jobs rest on: the phone, e-mail and password checks of sign-up and the
    // verification verdicts of a scanned document's fields.
    public class RuleTests
    {
        [Fact]
        public void PhoneNumbersAreCheckedAgainstTheRegionOfTheirDiallingCode()
        {
            Assert.True(Validator.IsValidNumber("+39", "3123456789"));
            // The dialling code works with or without its plus sign, and an empty code fails.
            Assert.True(Validator.IsValidNumber("39", "3123456789"));
            Assert.False(Validator.IsValidNumber("+39", "12"));
            Assert.False(Validator.IsValidNumber("+39", "not a number"));
            Assert.False(Validator.IsValidNumber("", "3123456789"));
            Assert.Equal("+39 312 345 6789", Validator.GetNumber("+39", "3123456789"));
            // When the code is not usable, the input is returned unchanged rather than formatted.
            Assert.Equal("garbage", Validator.GetNumber("x", "garbage"));
        }

        [Fact]
        public void EmailAndPasswordRules()
        {
            Assert.True(Validator.IsValidEmail("ana.maria@example.com"));
            Assert.False(Validator.IsValidEmail(".ana@example.com"));
            Assert.False(Validator.IsValidEmail("ana@example"));
            Assert.True(Validator.IsValidPassword("abc123"));
            // In these cases a valid password needs a lowercase letter and a digit; the
            // three-character "ab1" fails where the six-character "abc123" passes.
            Assert.False(Validator.IsValidPassword("ABC123"));
            Assert.False(Validator.IsValidPassword("abcdef"));
            Assert.False(Validator.IsValidPassword("ab1"));
        }
    
        [Fact]
        public void ScannedFieldsTakeTheirVerdictFromBothZonesAndStopAtABadEntry()
        {
            // Builds a field map with MRZ text "M" and the given verdict matrix.
            PFieldMap Field(int type, params int[] matrix) => new PFieldMap { FieldType = type, Field_MRZ = "M", Matrix = matrix.ToList() };
            // Six maps give four results: the type-3 map has only two matrix entries, and parsing
            // stops there, so the type-4 map after it is never read.
            var fields = RegulaUtils.GetFields(new RegulaResult
            {
                ListVerifiedFields = new ListVerifiedFields
                {
                    pFieldMaps = new List<PFieldMap>
                    {
                        Field(8, 1, 0, 2, 0, 0, 0),
                        Field(9, 0, 0, 1, 0, 0, 0),
                        Field(2, 0, 0, 0, 0, 0, 3),
                        Field(5, 0, 0, 0, 0, 0, 0),
                        Field(3, 1, 0),
                        Field(4, 1, 0, 1, 0, 0, 0),
                    }
                }
            });
            // In these cases a matrix with 2 at index 2 gives false, a 1 there alone gives true, 3
            // at index 5 gives true and all zeros give null.
            Assert.Equal(new bool?[] { false, true, true, null }, fields.Select(f => f.IsValid).ToArray());
            Assert.Equal("Surname", fields[0].FieldType);
            Assert.Equal("#008000", fields[0].MRZ.Color);
            Assert.Equal("#FF0000", fields[0].VisualZone.Color);
            // The visual zone failed, so its colour is red and it carries no text, while the MRZ
            // zone is green.
            Assert.Equal("", fields[0].VisualZone.Text);
            Assert.True(fields[2].MRZVisual);
            // A null result gives an empty list, not null.
            Assert.Empty(RegulaUtils.GetFields(null));
        }
    }
}
