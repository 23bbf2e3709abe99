// Stands in for Java.Interop.TypeManager: the Java-class-name to managed-type mappings that a binding
// registers for its packages (__TypeRegistrations).
using System;
using System.Collections.Generic;

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly object Sync = new object ();
		static readonly Dictionary<string, Converter<string, Type>> Packages = new Dictionary<string, Converter<string, Type>> ();

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			if (packages == null) throw new ArgumentNullException (nameof (packages));
			if (lookups == null) throw new ArgumentNullException (nameof (lookups));
			if (packages.Length != lookups.Length)
				throw new ArgumentException ("packages and lookups must have the same length.");
			lock (Sync)
				for (int i = 0; i < packages.Length; i++)
					Packages [packages [i]] = lookups [i];
		}

		/// <summary>The managed type registered for a Java class name (slash form) through RegisterPackages, or null.</summary>
		public static Type LookupRegisteredType (string javaType)
		{
			int slash = javaType.LastIndexOf ('/');
			var package = slash < 0 ? "" : javaType.Substring (0, slash);
			Converter<string, Type> lookup;
			lock (Sync)
				Packages.TryGetValue (package, out lookup);
			return lookup?.Invoke (javaType);
		}

		/// <summary>Finds javaType in a sorted "java/Type:Managed.Type, Assembly" table; null when absent.</summary>
		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			if (mappings == null || javaType == null)
				return null;
			int lo = 0, hi = mappings.Length - 1;
			while (lo <= hi) {
				int mid = lo + (hi - lo) / 2;
				var entry = mappings [mid];
				int colon = entry.IndexOf (':');
				var key = colon < 0 ? entry : entry.Substring (0, colon);
				int c = string.CompareOrdinal (key, javaType);
				if (c == 0)
					return colon < 0 ? null : entry.Substring (colon + 1);
				if (c < 0)
					lo = mid + 1;
				else
					hi = mid - 1;
			}
			return null;
		}
	}
}
