/*
 * Registers Java package names with TypeManager; both arrays are empty. Lookup returns null when
 * no mapping exists.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string [] {
					},
					new global::System.Converter <string, global::System.Type> [] {
					}
			);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null) {
				return null;
			}
			return Type.GetType (t);
		}
	}
}
