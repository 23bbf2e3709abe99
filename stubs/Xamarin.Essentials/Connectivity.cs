// Stands in for Xamarin.Essentials.Connectivity: the stand-in phone is on the Internet unless the environment
// variable VALDAVEX_NO_INTERNET is "1", when it has no network.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            Environment.GetEnvironmentVariable("VALDAVEX_NO_INTERNET") == "1" ? NetworkAccess.None : NetworkAccess.Internet;
    }
}
