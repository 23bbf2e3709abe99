// Stands in for Android.Runtime.JNIEnv, Xamarin.Android's raw JNI surface (strings, references,
// method ids and calls, arrays), over the in-process Java stand-in (Java.Interop.JavaStandIns).
using System;
using Java.Interop;

namespace Android.Runtime
{
	public static unsafe class JNIEnv
	{
		// ------------------------------------------------------------ strings and references

		public static IntPtr NewString (string text) => JavaStandIns.NewString (text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var s = JavaStandIns.GetString (value);
			Release (value, transfer);
			return s;
		}

		public static IntPtr NewGlobalRef (IntPtr jobject) => JavaStandIns.NewRefTo (jobject);

		/// <summary>
		/// Local and global references are deleted the same way in this stub; in JNI they are
		/// separate kinds, each freed with its own call.
		/// </summary>
		public static void DeleteLocalRef (IntPtr jobject) => JavaStandIns.DeleteRef (jobject);

		public static void DeleteGlobalRef (IntPtr jobject) => JavaStandIns.DeleteRef (jobject);

		static void Release (IntPtr handle, JniHandleOwnership transfer)
		{
			if ((transfer & (JniHandleOwnership.TransferLocalRef | JniHandleOwnership.TransferGlobalRef)) != 0)
				JavaStandIns.DeleteRef (handle);
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			return value == null ? IntPtr.Zero : JavaStandIns.NewRefTo (value.Handle);
		}

		public static IntPtr GetObjectClass (IntPtr jobject) => JavaStandIns.GetObjectClass (jobject);

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => obj != IntPtr.Zero && JavaStandIns.IsInstanceOf (obj, clazz);

		/// <summary>The Java class name of an object in dotted form (e.g. "java.lang.String").</summary>
		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			return JavaStandIns.GetClassName (jobject)?.Replace ('/', '.');
		}

		// ------------------------------------------------------------ methods

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => JavaStandIns.GetMethodID (kls, name, signature);

		static object Call (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			var m = JavaStandIns.ResolveMethodID (jmethod);
			var args = JavaStandIns.ReadArguments (m.Signature, (JniArgumentValue*) parms);
			return JavaStandIns.Invoke (jobject, m.Class, m.Name, m.Signature, args);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => Call (jobject, jmethod, null);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Call (jobject, jmethod, parms);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => (int) Call (jobject, jmethod, null);
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => (IntPtr) Call (jobject, jmethod, parms);

		// ------------------------------------------------------------ arrays

		public static IntPtr NewArray (byte [] array) => NewArrayCore (array);
		public static IntPtr NewArray<T> (T [] array) => NewArrayCore (array);

		static IntPtr NewArrayCore (Array array)
		{
			return array == null ? IntPtr.Zero : JavaStandIns.NewRef (JavaStandIns.NewArrayObject (array));
		}

		public static int GetArrayLength (IntPtr array_ptr)
		{
			return array_ptr == IntPtr.Zero ? 0 : ((Array) JavaStandIns.Resolve (array_ptr).Value).Length;
		}

		/// <summary>Copies a Java array into a managed one.</summary>
		public static void CopyArray (IntPtr src, byte [] dest) => CopyToManaged (src, dest);
		public static void CopyArray<T> (IntPtr src, T [] dest) => CopyToManaged (src, dest);

		/// <summary>Copies a managed array into a Java one.</summary>
		public static void CopyArray (byte [] src, IntPtr dest) => CopyToJava (src, dest);

		static void CopyToManaged (IntPtr src, Array dest)
		{
			if (src == IntPtr.Zero) throw new ArgumentNullException (nameof (src));
			if (dest == null) throw new ArgumentNullException (nameof (dest));
			JavaStandIns.CopyArrayToManaged (JavaStandIns.Resolve (src), dest);
		}

		static void CopyToJava (Array src, IntPtr dest)
		{
			if (src == null) throw new ArgumentNullException (nameof (src));
			if (dest == IntPtr.Zero) throw new ArgumentNullException (nameof (dest));
			JavaStandIns.CopyArrayToJava (src, JavaStandIns.Resolve (dest));
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var obj = JavaStandIns.Resolve (array_ptr);
			var result = JavaStandIns.ArrayToManaged (obj, element_type ?? typeof (object));
			Release (array_ptr, transfer);
			return result;
		}

		public static T [] GetArray<T> (IntPtr array_ptr, JniHandleOwnership transfer)
		{
			return (T []) GetArray (array_ptr, transfer, typeof (T));
		}
	}
}
