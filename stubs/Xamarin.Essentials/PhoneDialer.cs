// Stands in for Xamarin.Essentials.PhoneDialer: the number the phone would dial is printed on standard output
// ("PhoneDialer: call <number>") and kept in PhoneDialer.LastNumber for tests.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        /// <summary>The last number dialled, for tests.</summary>
        public static string LastNumber { get; private set; }

        public static void Open(string number)
        {
            LastNumber = number;
            Console.WriteLine("PhoneDialer: call " + number);
        }
    }
}
