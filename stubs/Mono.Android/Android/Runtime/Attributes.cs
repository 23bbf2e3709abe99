// Stands in for Xamarin.Android's binding attributes in Android.Runtime: [Register] (Java name,
// JNI signature and connector of a bound member), [IntDef] and [StringDef] (the Java constants a
// parameter takes).
using System;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Interface |
			AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct | AttributeTargets.Enum,
			AllowMultiple = false, Inherited = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
		public int ApiSince { get; set; }
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method,
			AllowMultiple = true)]
	public sealed class IntDefAttribute : Attribute
	{
		public string Manifest { get; set; }
		public string [] Fields { get; set; }
		public string Type { get; set; }
		public bool Flag { get; set; }
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method,
			AllowMultiple = true)]
	public sealed class StringDefAttribute : Attribute
	{
		public string Manifest { get; set; }
		public string [] Fields { get; set; }
		public string Type { get; set; }
		public bool Flag { get; set; }
	}
}
