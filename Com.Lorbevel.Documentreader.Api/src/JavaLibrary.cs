using System.Runtime.CompilerServices;

namespace Com.Lorbevel.Documentreader.Api {
	/// <summary>
	/// A binding carries the Java library it wraps; here that library is its stand-in
	/// (stubs/JavaSdks), whose Java side is registered with the Java world when this assembly is
	/// loaded, before any bound member is called.
	/// </summary>
	static class JavaLibrary {
		[ModuleInitializer]
		internal static void Load ()
		{
			global::JavaSdks.DocumentReaderStandIn.Load ();
		}
	}
}
