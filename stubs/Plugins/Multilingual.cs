// Stands in for Plugin.Multilingual: CrossMultilingual.Current.CurrentCultureInfo reads and really sets the
// culture of the app (CultureInfo.CurrentCulture / CurrentUICulture, also as the default for new threads),
// and keeps the culture it was given.
using System;
using System.Globalization;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }
    }

    public static class CrossMultilingual
    {
        static readonly Lazy<IMultilingual> implementation = new Lazy<IMultilingual>(() => new MultilingualStandIn());

        public static IMultilingual Current => implementation.Value;
    }

    internal class MultilingualStandIn : IMultilingual
    {
        // The culture given, kept as the app's: .NET flows CurrentCulture with the async context, so a
        // culture set inside an async handler would be undone when the handler returns.
        CultureInfo culture;

        public CultureInfo CurrentCultureInfo
        {
            get => culture ?? CultureInfo.CurrentUICulture;
            set
            {
                culture = value;
                CultureInfo.DefaultThreadCurrentCulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
                CultureInfo.CurrentCulture = value;
                CultureInfo.CurrentUICulture = value;
            }
        }
    }
}
