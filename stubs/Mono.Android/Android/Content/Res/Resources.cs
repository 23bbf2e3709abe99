// Stands in for android.content.res.Resources and the resource table aapt builds: a resource id
// (a constant of the app's generated Resource class, e.g. Resource.Color.primaryBlue) is resolved
// to its name through that class, and the value is read from the app's Resources/values/*.xml
// (embedded in the app assembly).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public class Resources : Java.Lang.Object
	{
		static readonly object Sync = new object ();
		static Dictionary<int, (Assembly Assembly, string Type, string Name)> ids;
		static readonly Dictionary<Assembly, Dictionary<(string, string), string>> values = new Dictionary<Assembly, Dictionary<(string, string), string>> ();
		static Resources instance;

		protected Resources (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		Resources ()
		{
		}

		internal static Resources ForContext (Context context)
		{
			// Every context shares one instance and the argument is ignored, unlike Android, where
			// each context's resources follow its own package and configuration.
			lock (Sync)
				return instance ?? (instance = new Resources ());
		}

		[Register ("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
		public sealed class Theme : Java.Lang.Object
		{
			Theme (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}
		}

		/// <summary>The ARGB value of a color resource.</summary>
		public int GetColor (int id, Theme theme)
		{
			// The theme is ignored, and every embedded xml file with "values" in its name feeds
			// one table, so qualified folders such as values-night are not told apart; Android
			// picks the file that matches the device configuration.
			var value = GetValue (id, "color");
			return ParseColor (value);
		}

		static int ParseColor (string value)
		{
			var v = value.Trim ();
			if (!v.StartsWith ("#", StringComparison.Ordinal))
				throw new NotFoundException ($"Color value '{value}' is not a #RGB, #ARGB, #RRGGBB or #AARRGGBB literal.");
			var hex = v.Substring (1);
			if (hex.Length == 3 || hex.Length == 4)
				hex = string.Concat (hex.Select (c => new string (c, 2)));
			uint argb = uint.Parse (hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			if (hex.Length == 6)
				argb |= 0xff000000;
			return unchecked ((int) argb);
		}

		string GetValue (int id, string type)
		{
			lock (Sync) {
				if (ids == null || !ids.ContainsKey (id))
					ScanResourceClasses ();
				if (!ids.TryGetValue (id, out var entry) || entry.Type != type)
					throw new NotFoundException ($"Resource ID #0x{id:x}");
				var table = Values (entry.Assembly);
				if (!table.TryGetValue ((type, entry.Name), out var value))
					throw new NotFoundException ($"Resource ID #0x{id:x} ({type}/{entry.Name}) has no value in Resources/values.");
				// a reference to another resource: @color/name
				while (value.StartsWith ("@", StringComparison.Ordinal)) {
					var parts = value.Substring (1).Split ('/');
					if (parts.Length != 2 || !table.TryGetValue ((parts [0], parts [1]), out value))
						throw new NotFoundException ($"Unresolved resource reference '{value}'.");
				}
				return value;
			}
		}

		static void ScanResourceClasses ()
		{
			ids = new Dictionary<int, (Assembly, string, string)> ();
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				if (asm.IsDynamic)
					continue;
				Type [] types;
				try {
					types = asm.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where (t => t != null).ToArray ();
				}
				foreach (var resource in types.Where (t => t.Name == "Resource" && !t.IsNested))
					foreach (var nested in resource.GetNestedTypes ())
						foreach (var f in nested.GetFields (BindingFlags.Public | BindingFlags.Static))
							if (f.FieldType == typeof (int) && (f.IsLiteral || f.IsInitOnly || f.IsStatic))
								ids [(int) f.GetValue (null)] = (asm, nested.Name.ToLowerInvariant (), f.Name);
			}
		}

		static Dictionary<(string, string), string> Values (Assembly asm)
		{
			if (values.TryGetValue (asm, out var table))
				return table;
			table = new Dictionary<(string, string), string> ();
			foreach (var name in asm.GetManifestResourceNames ()) {
				var n = name.Replace ('\\', '/');
				if (!n.EndsWith (".xml", StringComparison.OrdinalIgnoreCase) || !n.Contains ("values"))
					continue;
				using (var stream = asm.GetManifestResourceStream (name)) {
					var doc = XDocument.Load (stream);
					if (doc.Root?.Name.LocalName != "resources")
						continue;
					foreach (var e in doc.Root.Elements ()) {
						var key = e.Attribute ("name")?.Value;
						if (key != null)
							table [(e.Name.LocalName, key)] = e.Value;
					}
				}
			}
			values [asm] = table;
			return table;
		}

		/// <summary>
		/// Derives straight from Exception, unlike Xamarin.Android's Resources.NotFoundException,
		/// which derives from AndroidRuntimeException.
		/// </summary>
		public class NotFoundException : Exception
		{
			public NotFoundException (string message)
				: base (message)
			{
			}
		}
	}
}
