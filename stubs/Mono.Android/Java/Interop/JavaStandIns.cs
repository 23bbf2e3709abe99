// Stands in for the Java VM that Xamarin.Android's JNI bridge (Java.Interop / Android.Runtime.JNIEnv)
// talks to on a phone. There is no Java here, so this is a small in-process Java world:
//
//  * Java objects live in a table; a JNI handle (IntPtr) is a reference to one of them. Every
//    reference handed out (local or global) is its own handle; DeleteLocalRef/DeleteGlobalRef drop
//    only that reference. A managed peer (Java.Lang.Object / Java.Lang.Throwable) keeps its own
//    reference to its Java object; Java.Lang.Object's constructor registers a fresh Java object for
//    a managed instance, and Object.GetObject<T>(handle) returns the object's managed peer or makes
//    one through the type's (IntPtr, JniHandleOwnership) constructor (the most derived managed type
//    registered for the Java class, or the interface's invoker).
//  * Strings made by JNIEnv.NewString keep their values (JNIEnv.GetString returns them), arrays keep
//    their elements, and instance fields set through JniPeerMembers.InstanceFields keep their
//    values per object and field name.
//  * A JNI method call (JniPeerMembers' Invoke*Method, StaticMethods.Invoke*, JNIEnv.Call*Method)
//    goes to the Java-side stand-in registered for the object's class (or one of its supertypes,
//    or the class that declares the member) and the method name + JNI signature; with none
//    registered it returns the default value (false, 0, null). Every call is logged in CallLog.
//  * StartCreateInstance/FinishCreateInstance create the Java object (FinishCreateInstance runs a
//    registered "<init>" stand-in, if any).
//
// Java-side stand-ins (the SDKs whose Java code cannot be had) are written against this class:
//
//    JavaStandIns.Register ("com/example/Sdk", "doIt", "(Ljava/lang/String;I)Z",
//        (self, args) => JavaStandIns.GetString (args [0].L).Length > args [1].I);
//
//  - self is the handle of the target object (IntPtr.Zero for a static method); args are the JNI
//    arguments in signature order (JniArgumentValue: .Z .B .C .S .I .J .F .D, .L = object handle).
//  - the result is converted by the signature's return type: bool/number for primitives; for an
//    object return a handle (IntPtr), a string, a managed peer, an array, or null.
//  - DeclareClass (name, super, interfaces...) tells the VM about a Java-only class's supertypes
//    (for IsInstanceOf and for finding stand-ins registered on a supertype).
//  - NewObject (class) makes a Java-side object; GetField/SetField read and write its fields.
//  - CallManaged (handle, name, signature, args...) is a Java-side call back into managed code: it
//    finds the managed peer of the handle and the method whose [Register (name, signature, ...)]
//    matches (on the peer's type, its bases or its interfaces) and invokes it. Arguments may be
//    handles (IntPtr, turned into peers of the parameter type), strings, managed peers or
//    primitives. Call (...) does the same but falls back to a Java-side stand-in when the object
//    has no managed method for it.
//  - SDK callbacks that a real SDK delivers later on the main thread can be posted with
//    Android.OS.Looper.MainLooper.Post (...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Runtime;

namespace Java.Interop
{
	public static class JavaStandIns
	{
		/// <summary>A Java object of the stand-in VM.</summary>
		internal sealed class JObject
		{
			public JObject (string @class, object value = null)
			{
				Class = @class;
				Value = value;
			}

			public readonly string Class;
			// java/lang/String: string; arrays: the array (object arrays hold JObject); boxed
			// primitives: the boxed value; java/util lists: List<object>; maps: Dictionary<object, object>;
			// java/lang/Class: the class name.
			public object Value;
			public readonly Dictionary<string, object> Fields = new Dictionary<string, object> ();
			public object Peer;
			public bool PeerIsWrapper;
		}

		sealed class ClassInfo
		{
			public string Name;
			public string Super;
			public string [] Interfaces = Array.Empty<string> ();
			public JObject ClassObject;
			public IntPtr GlobalRef;
		}

		static readonly object Sync = new object ();
		static readonly Dictionary<IntPtr, JObject> Refs = new Dictionary<IntPtr, JObject> ();
		static long nextHandle = 0x10000;
		static readonly Dictionary<string, ClassInfo> Classes = new Dictionary<string, ClassInfo> ();
		static readonly Dictionary<(string, string, string), Func<IntPtr, JniArgumentValue [], object>> Methods =
			new Dictionary<(string, string, string), Func<IntPtr, JniArgumentValue [], object>> ();
		static readonly Dictionary<IntPtr, (string Class, string Name, string Signature)> MethodIds = new Dictionary<IntPtr, (string, string, string)> ();
		static readonly Dictionary<(string, string, string), IntPtr> MethodIdsByKey = new Dictionary<(string, string, string), IntPtr> ();
		static long nextMethodId = 0x7f000000;
		static readonly List<string> callLog = new List<string> ();
		static readonly Dictionary<string, Type> TypeMap = new Dictionary<string, Type> ();
		static readonly HashSet<Assembly> ScannedAssemblies = new HashSet<Assembly> ();

		[ThreadStatic] static bool creatingWrapper;

		// ---------------------------------------------------------------- public registry

		/// <summary>Registers the Java-side code of <paramref name="jniClass"/>.<paramref name="method"/> with the
		/// JNI <paramref name="signature"/>. "&lt;init&gt;" registers a constructor.</summary>
		public static void Register (string jniClass, string method, string signature, Func<IntPtr, JniArgumentValue [], object> body)
		{
			if (jniClass == null) throw new ArgumentNullException (nameof (jniClass));
			if (method == null) throw new ArgumentNullException (nameof (method));
			if (signature == null) throw new ArgumentNullException (nameof (signature));
			if (body == null) throw new ArgumentNullException (nameof (body));
			lock (Sync)
				Methods [(jniClass, method, signature)] = body;
		}

		public static bool IsRegistered (string jniClass, string method, string signature)
		{
			lock (Sync)
				return Methods.ContainsKey ((jniClass, method, signature));
		}

		/// <summary>Declares a Java-only class with its superclass and interfaces.</summary>
		public static void DeclareClass (string jniClass, string superClass, params string [] interfaces)
		{
			lock (Sync) {
				var info = GetClassInfo (jniClass);
				info.Super = superClass;
				info.Interfaces = interfaces ?? Array.Empty<string> ();
			}
		}

		/// <summary>Every managed-to-Java call made so far, as "class.method(signature)".</summary>
		public static IReadOnlyList<string> CallLog {
			get { lock (callLog) return callLog.ToArray (); }
		}

		/// <summary>Creates a Java-side object of <paramref name="jniClass"/> and returns a (global) handle to it.</summary>
		public static IntPtr NewObject (string jniClass)
		{
			return NewRef (new JObject (jniClass));
		}

		public static string GetClassName (IntPtr handle)
		{
			return handle == IntPtr.Zero ? null : Resolve (handle).Class;
		}

		public static bool IsSameObject (IntPtr a, IntPtr b)
		{
			if (a == IntPtr.Zero || b == IntPtr.Zero)
				return a == b;
			return ReferenceEquals (Resolve (a), Resolve (b));
		}

		public static IntPtr NewString (string value)
		{
			return value == null ? IntPtr.Zero : NewRef (new JObject ("java/lang/String", value));
		}

		public static string GetString (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			return ToJavaString (Resolve (handle));
		}

		/// <summary>Reads a field of a Java object: a boxed primitive, a handle (IntPtr) for an object, or null.</summary>
		public static object GetField (IntPtr handle, string name)
		{
			var obj = Resolve (handle);
			object v;
			lock (Sync)
				obj.Fields.TryGetValue (name, out v);
			if (v is JObject jo)
				return NewRef (jo);
			return v;
		}

		/// <summary>Writes a field of a Java object (primitive, handle, string, managed peer or null).</summary>
		public static void SetField (IntPtr handle, string name, object value)
		{
			var obj = Resolve (handle);
			var jv = ToJavaValue (value);
			lock (Sync)
				obj.Fields [name] = jv;
		}

		/// <summary>The managed peer of a handle (made if there is none yet), as <typeparamref name="T"/>.</summary>
		public static T GetPeer<T> (IntPtr handle) where T : class
		{
			return (T) GetObject (handle, JniHandleOwnership.DoNotTransfer, typeof (T));
		}

		/// <summary>Turns a value into a new JNI handle: string, managed peer, handle, array, boxed primitive or null.</summary>
		public static IntPtr ToHandle (object value)
		{
			var jv = ToJavaValue (value);
			if (jv == null)
				return IntPtr.Zero;
			if (jv is JObject jo)
				return NewRef (jo);
			return NewRef (Box (jv));
		}

		/// <summary>A Java-side call into managed code: invokes the method of the handle's managed peer whose
		/// [Register] name and signature match. Throws MissingMethodException when there is none.</summary>
		public static object CallManaged (IntPtr handle, string name, string signature, params object [] args)
		{
			if (TryCallManaged (handle, name, signature, args, out var result))
				return result;
			throw new MissingMethodException ($"No managed method [Register (\"{name}\", \"{signature}\")] on the peer of {GetClassName (handle)}.");
		}

		/// <summary>A Java-side call on any object: the managed peer's method if it has one, else the
		/// Java-side stand-in registered for the object's class.</summary>
		public static object Call (IntPtr handle, string name, string signature, params object [] args)
		{
			if (TryCallManaged (handle, name, signature, args, out var result))
				return result;
			var jargs = (args ?? Array.Empty<object> ()).Select (ToArgument).ToArray ();
			var cls = GetClassName (handle);
			if (!TryFindMethod (handle, cls, name, signature, out var body))
				throw new MissingMethodException ($"No method {name}{signature} on {cls}.");
			return body (handle, jargs);
		}

		// ---------------------------------------------------------------- references

		internal static IntPtr NewRef (JObject obj)
		{
			if (obj == null)
				return IntPtr.Zero;
			lock (Sync) {
				var h = new IntPtr (nextHandle);
				nextHandle += 8;
				Refs [h] = obj;
				return h;
			}
		}

		internal static JObject Resolve (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (Sync) {
				if (Refs.TryGetValue (handle, out var obj))
					return obj;
			}
			throw new InvalidOperationException ($"JNI ERROR: invalid reference 0x{handle.ToInt64 ():x} (deleted or never made).");
		}

		internal static bool IsValid (IntPtr handle)
		{
			lock (Sync)
				return handle != IntPtr.Zero && Refs.ContainsKey (handle);
		}

		internal static void DeleteRef (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (Sync)
				Refs.Remove (handle);
		}

		internal static IntPtr NewRefTo (IntPtr handle)
		{
			return handle == IntPtr.Zero ? IntPtr.Zero : NewRef (Resolve (handle));
		}

		// ---------------------------------------------------------------- classes

		static ClassInfo GetClassInfo (string name)
		{
			lock (Sync) {
				if (!Classes.TryGetValue (name, out var info)) {
					info = new ClassInfo { Name = name, ClassObject = new JObject ("java/lang/Class", name) };
					info.GlobalRef = NewRef (info.ClassObject);
					Classes [name] = info;
				}
				return info;
			}
		}

		/// <summary>A global handle to the java/lang/Class object of <paramref name="jniClass"/>.</summary>
		public static IntPtr FindClass (string jniClass)
		{
			return GetClassInfo (jniClass).GlobalRef;
		}

		internal static string ClassNameOfClassObject (IntPtr classHandle)
		{
			var obj = Resolve (classHandle);
			if (obj.Class != "java/lang/Class")
				throw new ArgumentException ("Not a java/lang/Class reference.", nameof (classHandle));
			return (string) obj.Value;
		}

		internal static IntPtr GetObjectClass (IntPtr handle)
		{
			return NewRef (GetClassInfo (Resolve (handle).Class).ClassObject);
		}

		/// <summary>The JNI name of a managed type: its own [Register] name, else the name of its Java
		/// callable wrapper.</summary>
		internal static string JniTypeName (Type type)
		{
			var reg = type.GetCustomAttribute<RegisterAttribute> (false);
			if (reg != null && !string.IsNullOrEmpty (reg.Name))
				return reg.Name;
			var ns = string.IsNullOrEmpty (type.Namespace) ? "" : type.Namespace.ToLowerInvariant ().Replace ('.', '/') + "/";
			return "mono/" + ns + type.Name.Replace ('+', '_');
		}

		static IEnumerable<string> RegisteredNames (Type type)
		{
			for (var t = type; t != null; t = t.BaseType) {
				var reg = t.GetCustomAttribute<RegisterAttribute> (false);
				yield return reg != null && !string.IsNullOrEmpty (reg.Name) ? reg.Name : JniTypeName (t);
			}
			foreach (var i in type.GetInterfaces ()) {
				var reg = i.GetCustomAttribute<RegisterAttribute> (false);
				if (reg != null && !string.IsNullOrEmpty (reg.Name))
					yield return reg.Name;
			}
		}

		static IEnumerable<string> DeclaredSupertypes (string cls)
		{
			var seen = new HashSet<string> ();
			var queue = new Queue<string> ();
			queue.Enqueue (cls);
			while (queue.Count > 0) {
				var c = queue.Dequeue ();
				if (c == null || !seen.Add (c))
					continue;
				yield return c;
				ClassInfo info;
				lock (Sync)
					Classes.TryGetValue (c, out info);
				if (info != null) {
					if (info.Super != null)
						queue.Enqueue (info.Super);
					foreach (var i in info.Interfaces)
						queue.Enqueue (i);
				}
				var managed = LookupType (c);
				if (managed != null)
					foreach (var n in RegisteredNames (managed))
						queue.Enqueue (n);
			}
		}

		/// <summary>The class of an object followed by all its supertypes (the class chain first).</summary>
		static IEnumerable<string> Supertypes (JObject obj)
		{
			var seen = new HashSet<string> ();
			foreach (var c in DeclaredSupertypes (obj.Class))
				if (seen.Add (c))
					yield return c;
			if (obj.Peer != null)
				foreach (var n in RegisteredNames (obj.Peer.GetType ()))
					foreach (var c in DeclaredSupertypes (n))
						if (seen.Add (c))
							yield return c;
			if (seen.Add ("java/lang/Object"))
				yield return "java/lang/Object";
		}

		internal static bool IsInstanceOf (IntPtr handle, IntPtr classHandle)
		{
			var cls = ClassNameOfClassObject (classHandle);
			return Supertypes (Resolve (handle)).Contains (cls);
		}

		static Type LookupType (string jniClass)
		{
			lock (Sync) {
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (!ScannedAssemblies.Add (asm))
						continue;
					if (asm != typeof (JavaStandIns).Assembly && !asm.GetReferencedAssemblies ().Any (a => a.Name == "Mono.Android"))
						continue;
					Type [] types;
					try {
						types = asm.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types.Where (t => t != null).ToArray ();
					}
					foreach (var t in types) {
						if (t.IsInterface || t.Name.EndsWith ("Invoker", StringComparison.Ordinal))
							continue;
						RegisterAttribute reg;
						try {
							reg = t.GetCustomAttribute<RegisterAttribute> (false);
						} catch {
							continue;
						}
						if (reg == null || string.IsNullOrEmpty (reg.Name) || TypeMap.ContainsKey (reg.Name))
							continue;
						TypeMap [reg.Name] = t;
					}
				}
				if (TypeMap.TryGetValue (jniClass, out var type))
					return type;
			}
			return TypeManager.LookupRegisteredType (jniClass);
		}

		// ---------------------------------------------------------------- peers

		/// <summary>Creates the Java object of a managed instance made by a managed constructor.</summary>
		internal static IntPtr CreateObjectFor (object peer)
		{
			var obj = new JObject (JniTypeName (peer.GetType ())) { Peer = peer };
			return NewRef (obj);
		}

		/// <summary>Binds a managed peer to the Java object behind <paramref name="handle"/>; returns the peer's own reference.</summary>
		internal static IntPtr Bind (object peer, IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return IntPtr.Zero;
			var obj = Resolve (handle);
			IntPtr own;
			lock (Sync) {
				own = NewRef (obj);
				obj.Peer = peer;
				obj.PeerIsWrapper = creatingWrapper;
			}
			if ((transfer & (JniHandleOwnership.TransferLocalRef | JniHandleOwnership.TransferGlobalRef)) != 0)
				DeleteRef (handle);
			return own;
		}

		internal static void Unbind (object peer, IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (Sync) {
				if (Refs.TryGetValue (handle, out var obj) && ReferenceEquals (obj.Peer, peer))
					obj.Peer = null;
				Refs.Remove (handle);
			}
		}

		internal static object GetObject (IntPtr handle, JniHandleOwnership transfer, Type targetType)
		{
			if (handle == IntPtr.Zero)
				return null;
			var obj = Resolve (handle);
			object peer;
			bool wrapper;
			lock (Sync) {
				peer = obj.Peer;
				wrapper = obj.PeerIsWrapper;
			}
			if (peer != null && targetType.IsInstanceOfType (peer)) {
				if ((transfer & (JniHandleOwnership.TransferLocalRef | JniHandleOwnership.TransferGlobalRef)) != 0)
					DeleteRef (handle);
				return peer;
			}
			if (peer != null && !wrapper)
				throw new InvalidCastException ($"Unable to convert instance of type '{peer.GetType ().FullName}' to type '{targetType.FullName}'.");
			var type = WrapperType (obj, targetType);
			var ctor = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null);
			if (ctor == null)
				throw new NotSupportedException ($"Unable to activate instance of type {type.FullName} from native handle 0x{handle.ToInt64 ():x} (no (IntPtr, JniHandleOwnership) constructor).");
			var previous = creatingWrapper;
			creatingWrapper = true;
			try {
				return ctor.Invoke (new object [] { handle, transfer });
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			} finally {
				creatingWrapper = previous;
			}
		}

		static Type WrapperType (JObject obj, Type target)
		{
			foreach (var cls in DeclaredSupertypes (obj.Class)) {
				var t = LookupType (cls);
				if (t != null && !t.IsAbstract && target.IsAssignableFrom (t))
					return t;
			}
			if (target.IsInterface || target.IsAbstract) {
				var reg = target.GetCustomAttribute<RegisterAttribute> (false);
				var candidates = new List<string> ();
				if (reg != null && !string.IsNullOrEmpty (reg.Connector))
					candidates.Add (reg.Connector.Split (',') [0].Trim ().Replace ('/', '+'));
				candidates.Add (target.FullName + "Invoker");
				if (target.DeclaringType != null)
					candidates.Add (target.DeclaringType.FullName + "+" + target.Name + "Invoker");
				foreach (var c in candidates) {
					var t = target.Assembly.GetType (c) ?? Type.GetType (c);
					if (t != null && target.IsAssignableFrom (t))
						return t;
				}
				throw new NotSupportedException ($"No invoker type for {target.FullName}.");
			}
			return target;
		}

		// ---------------------------------------------------------------- values

		static JObject Box (object primitive)
		{
			switch (primitive) {
			case bool _: return new JObject ("java/lang/Boolean", primitive);
			case int _: return new JObject ("java/lang/Integer", primitive);
			case long _: return new JObject ("java/lang/Long", primitive);
			case float _: return new JObject ("java/lang/Float", primitive);
			case double _: return new JObject ("java/lang/Double", primitive);
			case short _: return new JObject ("java/lang/Short", primitive);
			case sbyte _: return new JObject ("java/lang/Byte", primitive);
			case byte b: return new JObject ("java/lang/Byte", (sbyte) b);
			case char _: return new JObject ("java/lang/Character", primitive);
			}
			throw new ArgumentException ($"Cannot box {primitive?.GetType ()} into a Java object.");
		}

		/// <summary>Turns a managed value into a Java value: JObject for references, the value itself for primitives.</summary>
		internal static object ToJavaValue (object value)
		{
			switch (value) {
			case null:
				return null;
			case JObject jo:
				return jo;
			case IntPtr h:
				return h == IntPtr.Zero ? null : Resolve (h);
			case JniObjectReference r:
				return r.Handle == IntPtr.Zero ? null : Resolve (r.Handle);
			case string s:
				return new JObject ("java/lang/String", s);
			case IJavaPeerable p:
				return p.PeerReference.Handle == IntPtr.Zero ? null : Resolve (p.PeerReference.Handle);
			case Array a:
				return NewArrayObject (a);
			case bool _: case int _: case long _: case float _: case double _: case short _: case sbyte _: case byte _: case char _:
				return value;
			case Enum e:
				return Convert.ToInt32 (e);
			}
			throw new ArgumentException ($"Cannot pass a {value.GetType ()} to Java.");
		}

		/// <summary>Turns a Java value into a managed one of <paramref name="type"/>.</summary>
		internal static object FromJavaValue (object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance (type) : null;
			if (value is JObject jo) {
				if (type == typeof (string))
					return ToJavaString (jo);
				if (type == typeof (object) && jo.Class == "java/lang/String")
					return (string) jo.Value;
				if (type.IsArray && jo.Value is Array)
					return ArrayToManaged (jo, type.GetElementType ());
				if (type.IsValueType && jo.Value != null && !(jo.Value is Array))
					return Convert.ChangeType (jo.Value, type);
				var h = NewRef (jo);
				return GetObject (h, JniHandleOwnership.TransferLocalRef, type == typeof (object) ? typeof (Java.Lang.Object) : type);
			}
			if (type == typeof (object))
				return value;
			if (type.IsEnum)
				return Enum.ToObject (type, value);
			return Convert.ChangeType (value, type);
		}

		internal static string ToJavaString (JObject obj)
		{
			if (obj == null)
				return null;
			if (obj.Value is string s)
				return s;
			if (obj.Value is bool b)
				return b ? "true" : "false";
			if (obj.Value != null && !(obj.Value is Array) && !(obj.Value is ICollection) && obj.Class.StartsWith ("java/lang/", StringComparison.Ordinal))
				return Convert.ToString (obj.Value, System.Globalization.CultureInfo.InvariantCulture);
			var h = NewRef (obj);
			try {
				if (TryFindMethod (h, obj.Class, "toString", "()Ljava/lang/String;", out var body))
					return GetString (ToHandle (body (h, Array.Empty<JniArgumentValue> ())));
			} finally {
				DeleteRef (h);
			}
			return obj.Class.Replace ('/', '.') + "@" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (obj).ToString ("x");
		}

		// ---------------------------------------------------------------- arrays

		internal static JObject NewArrayObject (Array array)
		{
			if (array == null)
				return null;
			var et = array.GetType ().GetElementType ();
			string cls;
			object value;
			if (et.IsPrimitive) {
				cls = "[" + PrimitiveDescriptor (et);
				value = array.Clone ();
			} else {
				cls = et == typeof (string) ? "[Ljava/lang/String;" : "[L" + (typeof (IJavaPeerable).IsAssignableFrom (et) ? JniTypeName (et) : "java/lang/Object") + ";";
				var items = new object [array.Length];
				for (int i = 0; i < array.Length; i++)
					items [i] = ToJavaValue (array.GetValue (i));
				value = items;
			}
			return new JObject (cls, value);
		}

		internal static Array ArrayToManaged (JObject obj, Type elementType)
		{
			var src = (Array) obj.Value;
			var result = Array.CreateInstance (elementType, src.Length);
			CopyArrayToManaged (obj, result);
			return result;
		}

		internal static void CopyArrayToManaged (JObject obj, Array dest)
		{
			var src = (Array) obj.Value;
			var et = dest.GetType ().GetElementType ();
			int n = Math.Min (src.Length, dest.Length);
			if (src.GetType ().GetElementType () == et) {
				Array.Copy (src, dest, n);
				return;
			}
			for (int i = 0; i < n; i++) {
				var v = src.GetValue (i);
				dest.SetValue (v is JObject || v == null ? FromJavaValue (v, et) : Convert.ChangeType (v, et), i);
			}
		}

		internal static void CopyArrayToJava (Array src, JObject obj)
		{
			var dest = (Array) obj.Value;
			int n = Math.Min (src.Length, dest.Length);
			if (src.GetType ().GetElementType () == dest.GetType ().GetElementType ()) {
				Array.Copy (src, dest, n);
				return;
			}
			for (int i = 0; i < n; i++) {
				var v = ToJavaValue (src.GetValue (i));
				dest.SetValue (v is JObject || v == null ? v : Convert.ChangeType (v, dest.GetType ().GetElementType ()), i);
			}
		}

		static string PrimitiveDescriptor (Type t)
		{
			if (t == typeof (byte) || t == typeof (sbyte)) return "B";
			if (t == typeof (bool)) return "Z";
			if (t == typeof (char)) return "C";
			if (t == typeof (short)) return "S";
			if (t == typeof (int)) return "I";
			if (t == typeof (long)) return "J";
			if (t == typeof (float)) return "F";
			if (t == typeof (double)) return "D";
			throw new ArgumentException (t.FullName);
		}

		// ---------------------------------------------------------------- method calls

		/// <summary>The parameter descriptors and the return descriptor of a JNI signature.</summary>
		internal static (List<string> Parameters, string Return) ParseSignature (string signature)
		{
			var ps = new List<string> ();
			int i = signature.IndexOf ('(') + 1;
			int end = signature.IndexOf (')');
			while (i < end) {
				int start = i;
				while (signature [i] == '[')
					i++;
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				i++;
				ps.Add (signature.Substring (start, i - start));
			}
			return (ps, signature.Substring (end + 1));
		}

		internal static (string Name, string Signature) SplitMember (string encodedMember)
		{
			int dot = encodedMember.IndexOf ('.');
			if (dot < 0)
				throw new ArgumentException ($"'{encodedMember}' is not a name.signature pair.", nameof (encodedMember));
			return (encodedMember.Substring (0, dot), encodedMember.Substring (dot + 1));
		}

		static bool TryFindMethod (IntPtr self, string declaringClass, string name, string signature, out Func<IntPtr, JniArgumentValue [], object> body)
		{
			var order = new List<string> ();
			if (self != IntPtr.Zero)
				order.AddRange (Supertypes (Resolve (self)));
			if (declaringClass != null)
				order.AddRange (DeclaredSupertypes (declaringClass));
			lock (Sync) {
				foreach (var c in order)
					if (Methods.TryGetValue ((c, name, signature), out body))
						return true;
			}
			body = null;
			return false;
		}

		internal static unsafe JniArgumentValue [] ReadArguments (string signature, JniArgumentValue* args)
		{
			int n = ParseSignature (signature).Parameters.Count;
			var result = new JniArgumentValue [n];
			if (args != null)
				for (int i = 0; i < n; i++)
					result [i] = args [i];
			return result;
		}

		/// <summary>A managed-to-Java call; returns the stand-in's result converted by the signature's return type.</summary>
		internal static object Invoke (IntPtr self, string declaringClass, string name, string signature, JniArgumentValue [] args)
		{
			var cls = self != IntPtr.Zero ? Resolve (self).Class : declaringClass;
			lock (callLog) {
				if (callLog.Count < 100000)
					callLog.Add (cls + "." + name + signature);
			}
			var ret = ParseSignature (signature).Return;
			if (!TryFindMethod (self, declaringClass, name, signature, out var body))
				return DefaultOf (ret);
			var result = body (self, args);
			return ConvertReturn (result, ret);
		}

		static object DefaultOf (string ret)
		{
			switch (ret [0]) {
			case 'Z': return false;
			case 'B': return (sbyte) 0;
			case 'C': return '\0';
			case 'S': return (short) 0;
			case 'I': return 0;
			case 'J': return 0L;
			case 'F': return 0f;
			case 'D': return 0d;
			case 'V': return null;
			default: return IntPtr.Zero;
			}
		}

		static object ConvertReturn (object result, string ret)
		{
			switch (ret [0]) {
			case 'V': return null;
			case 'Z': return result != null && Convert.ToBoolean (Unbox (result));
			case 'B': return Convert.ToSByte (Unbox (result) ?? 0);
			case 'C': return Convert.ToChar (Unbox (result) ?? '\0');
			case 'S': return Convert.ToInt16 (Unbox (result) ?? 0);
			case 'I': return Convert.ToInt32 (Unbox (result) ?? 0);
			case 'J': return Convert.ToInt64 (Unbox (result) ?? 0);
			case 'F': return Convert.ToSingle (Unbox (result) ?? 0);
			case 'D': return Convert.ToDouble (Unbox (result) ?? 0);
			default: return ToHandle (result);
			}
		}

		static object Unbox (object v)
		{
			if (v is IntPtr h && h != IntPtr.Zero)
				return Resolve (h).Value;
			if (v is Enum e)
				return Convert.ToInt64 (e);
			return v;
		}

		static JniArgumentValue ToArgument (object value)
		{
			switch (value) {
			case null: return new JniArgumentValue (IntPtr.Zero);
			case bool b: return new JniArgumentValue (b);
			case sbyte sb: return new JniArgumentValue (sb);
			case byte by: return new JniArgumentValue ((sbyte) by);
			case char c: return new JniArgumentValue (c);
			case short s: return new JniArgumentValue (s);
			case int i: return new JniArgumentValue (i);
			case long l: return new JniArgumentValue (l);
			case float f: return new JniArgumentValue (f);
			case double d: return new JniArgumentValue (d);
			case Enum e: return new JniArgumentValue (Convert.ToInt32 (e));
			case JniArgumentValue a: return a;
			default: return new JniArgumentValue (ToHandle (value));
			}
		}

		// ---------------------------------------------------------------- Java -> managed

		static bool TryCallManaged (IntPtr handle, string name, string signature, object [] args, out object result)
		{
			result = null;
			if (handle == IntPtr.Zero)
				throw new ArgumentNullException (nameof (handle));
			object peer;
			lock (Sync)
				peer = Resolve (handle).Peer;
			if (peer == null)
				return false;
			var method = FindRegisteredMethod (peer.GetType (), name, signature);
			if (method == null)
				return false;
			var ps = method.GetParameters ();
			args = args ?? Array.Empty<object> ();
			if (args.Length != ps.Length)
				throw new ArgumentException ($"{name}{signature} takes {ps.Length} arguments, {args.Length} given.");
			var margs = new object [ps.Length];
			for (int i = 0; i < ps.Length; i++)
				margs [i] = ToManagedArgument (args [i], ps [i].ParameterType);
			try {
				result = method.Invoke (peer, margs);
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		static MethodInfo FindRegisteredMethod (Type type, string name, string signature)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null; t = t.BaseType)
				foreach (var m in t.GetMethods (flags))
					if (Matches (m, name, signature))
						return m;
			foreach (var i in type.GetInterfaces ())
				foreach (var m in i.GetMethods ())
					if (Matches (m, name, signature))
						return m;
			return null;
		}

		static bool Matches (MethodInfo m, string name, string signature)
		{
			var reg = m.GetCustomAttribute<RegisterAttribute> (false);
			return reg != null && reg.Name == name && reg.Signature == signature;
		}

		static object ToManagedArgument (object arg, Type type)
		{
			if (arg == null)
				return type.IsValueType ? Activator.CreateInstance (type) : null;
			if (arg is JniArgumentValue jav)
				arg = jav.L;
			if (type.IsInstanceOfType (arg) && !(arg is IntPtr))
				return arg;
			if (arg is IntPtr h) {
				if (type == typeof (IntPtr))
					return h;
				if (h == IntPtr.Zero)
					return null;
				if (type == typeof (string))
					return GetString (h);
				if (type.IsArray)
					return ArrayToManaged (Resolve (h), type.GetElementType ());
				return GetObject (h, JniHandleOwnership.DoNotTransfer, type);
			}
			if (type.IsEnum)
				return Enum.ToObject (type, arg);
			if (type.IsPrimitive)
				return Convert.ChangeType (arg, type);
			if (arg is string s && typeof (IJavaObject).IsAssignableFrom (type))
				return GetObject (NewString (s), JniHandleOwnership.TransferLocalRef, type);
			throw new ArgumentException ($"Cannot pass a {arg.GetType ()} as {type}.");
		}

		// ---------------------------------------------------------------- method ids (JNIEnv)

		internal static IntPtr GetMethodID (IntPtr classHandle, string name, string signature)
		{
			var cls = ClassNameOfClassObject (classHandle);
			lock (Sync) {
				var key = (cls, name, signature);
				if (!MethodIdsByKey.TryGetValue (key, out var id)) {
					id = new IntPtr (nextMethodId++);
					MethodIdsByKey [key] = id;
					MethodIds [id] = key;
				}
				return id;
			}
		}

		internal static (string Class, string Name, string Signature) ResolveMethodID (IntPtr id)
		{
			lock (Sync) {
				if (MethodIds.TryGetValue (id, out var m))
					return m;
			}
			throw new InvalidOperationException ($"JNI ERROR: invalid method id 0x{id.ToInt64 ():x}.");
		}

		// ---------------------------------------------------------------- fields (JniInstanceFields)

		internal static object GetFieldValue (IntPtr self, string name)
		{
			var obj = Resolve (self);
			lock (Sync) {
				obj.Fields.TryGetValue (name, out var v);
				return v;
			}
		}

		internal static void SetFieldValue (IntPtr self, string name, object javaValue)
		{
			var obj = Resolve (self);
			lock (Sync)
				obj.Fields [name] = javaValue;
		}
	}
}
