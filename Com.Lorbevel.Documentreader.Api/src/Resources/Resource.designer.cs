namespace DocReaderApi {
	/// <summary>
	/// Resource class of the binding project, whose root namespace is DocReaderApi. The Java
	/// library's resources (layouts, strings, colours of its scanner screens) are not bound here,
	/// so it carries no ids; the Android head imports the namespace.
	/// </summary>
	public partial class Resource {
	}
}
