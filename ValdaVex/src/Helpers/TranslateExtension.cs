/*
 * Supplies localized strings to XAML by looking up the Text key in the embedded resources for the
 * current Multilingual culture, and returns the key itself when no entry exists.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "ValdaVex.AppResources";

        public string Text { get; set; }

        public object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // A null key returns an empty string without a lookup.
            if (Text == null)
                return "";

            CultureInfo ci = Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo;

            string translation = resmgr.Value.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text;
            }
            return translation;
        }

        /// <summary>
        /// Built on first use and shared by every instance, so the resources load once.
        /// </summary>
        private static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));
    }
}
