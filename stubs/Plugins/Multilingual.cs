// Stands in for Plugin.Multilingual: CrossMultilingual.Current.CurrentCultureInfo reads and really sets the
// culture of the app (CultureInfo.CurrentCulture / CurrentUICulture, also as the default for new threads).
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
        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.CurrentUICulture;
            set
            {
                CultureInfo.DefaultThreadCurrentCulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
                CultureInfo.CurrentCulture = value;
                CultureInfo.CurrentUICulture = value;
            }
        }
    }
}
