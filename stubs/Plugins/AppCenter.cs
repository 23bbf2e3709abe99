// Stands in for Microsoft.AppCenter (with Analytics and Crashes). There is no AppCenter service here: Start does
// nothing visible, and a tracked event is written to standard output ("Analytics: <name> {key=value, ...}").
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var line = "Analytics: " + name;
            if (properties != null && properties.Count > 0)
                line += " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            Console.WriteLine(line);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
