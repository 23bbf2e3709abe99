// Stands in for Xamarin.Essentials.Contacts (the phone's contact picker). The contact the user picks is given by the
// environment variable VALDAVEX_PICK_CONTACT as JSON, e.g.
//   {"GivenName":"Ada","MiddleName":"","FamilyName":"Lovelace","Phones":["+447700900123"]}
// When it is unset the user cancels and the result is null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ContactPhone
    {
        public ContactPhone(string phoneNumber)
        {
            PhoneNumber = phoneNumber;
        }

        public string PhoneNumber { get; }
    }

    public class Contact
    {
        public Contact(string givenName, string middleName, string familyName, List<ContactPhone> phones)
        {
            GivenName = givenName;
            MiddleName = middleName;
            FamilyName = familyName;
            Phones = phones;
        }

        public string GivenName { get; }
        public string MiddleName { get; }
        public string FamilyName { get; }
        public List<ContactPhone> Phones { get; }
    }

    public static class Contacts
    {
        /// <summary>
        /// Reads the pick from an environment variable rather than opening the system contact
        /// picker as Xamarin.Essentials does; a blank value gives null, as a cancelled pick does
        /// there.
        /// </summary>
        public static Task<Contact> PickContactAsync()
        {
            var json = Environment.GetEnvironmentVariable("VALDAVEX_PICK_CONTACT");
            if (string.IsNullOrWhiteSpace(json))
            {
                Console.WriteLine("Contacts: cancelled");
                return Task.FromResult<Contact>(null);
            }

            var picked = JsonSerializer.Deserialize<PickedContact>(json);
            var contact = new Contact(picked.GivenName, picked.MiddleName, picked.FamilyName,
                (picked.Phones ?? new List<string>()).Select(p => new ContactPhone(p)).ToList());
            Console.WriteLine("Contacts: picked " + string.Join(" ", new[] { contact.GivenName, contact.MiddleName, contact.FamilyName }.Where(n => !string.IsNullOrEmpty(n))));
            return Task.FromResult(contact);
        }

        class PickedContact
        {
            public string GivenName { get; set; }
            public string MiddleName { get; set; }
            public string FamilyName { get; set; }
            public List<string> Phones { get; set; }
        }
    }
}
