// Stands in for Java.Interop's JniPeerMembers, JniType, JniObjectReference, JniArgumentValue and
// IJavaPeerable: the member tables through which generated bindings reach Java. Every call goes to
// the in-process Java stand-in (JavaStandIns).
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
	public interface IJavaPeerable
	{
		JniObjectReference PeerReference { get; }
		JniPeerMembers JniPeerMembers { get; }
	}

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }

		public bool IsValid => Handle != IntPtr.Zero;

		public override string ToString () => $"JniObjectReference(0x{Handle.ToInt64 ():x})";
	}

	/// <summary>One JNI argument (a jvalue): the readers (Z, I, L …) are for Java-side stand-ins.</summary>
	[StructLayout (LayoutKind.Explicit, Size = 8)]
	public struct JniArgumentValue
	{
		[FieldOffset (0)] readonly bool z;
		[FieldOffset (0)] readonly sbyte b;
		[FieldOffset (0)] readonly char c;
		[FieldOffset (0)] readonly short s;
		[FieldOffset (0)] readonly int i;
		[FieldOffset (0)] readonly long j;
		[FieldOffset (0)] readonly float f;
		[FieldOffset (0)] readonly double d;
		[FieldOffset (0)] readonly IntPtr l;

		public JniArgumentValue (bool value) : this () { z = value; }
		public JniArgumentValue (sbyte value) : this () { b = value; }
		public JniArgumentValue (char value) : this () { c = value; }
		public JniArgumentValue (short value) : this () { s = value; }
		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (float value) : this () { f = value; }
		public JniArgumentValue (double value) : this () { d = value; }
		public JniArgumentValue (IntPtr value) : this () { l = value; }
		public JniArgumentValue (JniObjectReference value) : this () { l = value.Handle; }
		public JniArgumentValue (IJavaPeerable value) : this () { l = value == null ? IntPtr.Zero : value.PeerReference.Handle; }

		public bool Z => z;
		public sbyte B => b;
		public char C => c;
		public short S => s;
		public int I => i;
		public long J => j;
		public float F => f;
		public double D => d;
		public IntPtr L => l;

		public override string ToString () => $"JniArgumentValue(0x{j:x})";
	}

	public sealed class JniType
	{
		/// <summary>
		/// Only the name is kept here, and JavaStandIns.FindClass runs again on every PeerReference
		/// read, whereas Java.Interop's JniType finds the class once, in its constructor.
		/// </summary>
		public JniType (string classname)
		{
			Name = classname;
		}

		public string Name { get; }

		public JniObjectReference PeerReference => new JniObjectReference (JavaStandIns.FindClass (Name));
	}

	public class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			if (jniPeerTypeName == null) throw new ArgumentNullException (nameof (jniPeerTypeName));
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			InstanceFields = new JniInstanceFields (this);
			StaticMethods = new JniStaticMethods (this);
		}

		public string JniPeerTypeName { get; }
		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniStaticMethods StaticMethods { get; }

		static IntPtr SelfHandle (IJavaPeerable self)
		{
			if (self == null)
				throw new ArgumentNullException (nameof (self));
			var h = self.PeerReference.Handle;
			if (h == IntPtr.Zero)
				throw new ObjectDisposedException (self.GetType ().FullName, "The Java peer of this object has been disposed.");
			return h;
		}

		public sealed unsafe class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// constructorSignature and parameters are not used here: the object is only allocated,
			/// for declaringType or else ManagedPeerType, and its constructor runs in
			/// FinishCreateInstance, whereas Java.Interop may build it here with NewObject when its
			/// runtime requires that.
			/// </summary>
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				var cls = JavaStandIns.JniTypeName (declaringType ?? members.ManagedPeerType);
				return new JniObjectReference (JavaStandIns.NewRef (new JavaStandIns.JObject (cls)));
			}

			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				var args = JavaStandIns.ReadArguments (constructorSignature, parameters);
				JavaStandIns.Invoke (SelfHandle (self), members.JniPeerTypeName, "<init>", constructorSignature, args);
			}

			object Call (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				var (name, sig) = JavaStandIns.SplitMember (encodedMember);
				var args = JavaStandIns.ReadArguments (sig, parameters);
				return JavaStandIns.Invoke (SelfHandle (self), members.JniPeerTypeName, name, sig, args);
			}

			/// <summary>
			/// Virtual and abstract calls take the same path in this stub, naming this table's Java
			/// class to JavaStandIns.Invoke, whereas Java.Interop picks virtual or non-virtual
			/// dispatch from the managed type of self.
			/// </summary>
			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters);
			public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool) Call (encodedMember, self, parameters);
			public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference ((IntPtr) Call (encodedMember, self, parameters));

			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters);
			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool) Call (encodedMember, self, parameters);
			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference ((IntPtr) Call (encodedMember, self, parameters));

		}

		public sealed class JniInstanceFields
		{
			readonly JniPeerMembers members;

			internal JniInstanceFields (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// Only the name part of encodedMember is used and its signature is dropped, so fields
			/// are told apart by name alone, whereas Java.Interop looks a field up by name and
			/// signature.
			/// </summary>
			static string Name (string encodedMember) => JavaStandIns.SplitMember (encodedMember).Name;

			object Get (string encodedMember, IJavaPeerable self) => JavaStandIns.GetFieldValue (SelfHandle (self), Name (encodedMember));

			void Set (string encodedMember, IJavaPeerable self, object value) => JavaStandIns.SetFieldValue (SelfHandle (self), Name (encodedMember), value);

			T GetPrimitive<T> (string encodedMember, IJavaPeerable self)
			{
				var v = Get (encodedMember, self);
				return v == null ? default (T) : (T) Convert.ChangeType (v, typeof (T));
			}

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self)
			{
				var v = Get (encodedMember, self) as JavaStandIns.JObject;
				return new JniObjectReference (JavaStandIns.NewRef (v));
			}

			public int GetInt32Value (string encodedMember, IJavaPeerable self) => GetPrimitive<int> (encodedMember, self);

			public void SetValue (string encodedMember, IJavaPeerable self, int value) => Set (encodedMember, self, value);
			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) =>
				Set (encodedMember, self, value.Handle == IntPtr.Zero ? null : JavaStandIns.Resolve (value.Handle));
		}

		public sealed unsafe class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			object Call (string encodedMember, JniArgumentValue* parameters)
			{
				var (name, sig) = JavaStandIns.SplitMember (encodedMember);
				var args = JavaStandIns.ReadArguments (sig, parameters);
				return JavaStandIns.Invoke (IntPtr.Zero, members.JniPeerTypeName, name, sig, args);
			}

			public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => Call (encodedMember, parameters);
			public bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => (bool) Call (encodedMember, parameters);
			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => new JniObjectReference ((IntPtr) Call (encodedMember, parameters));
		}
	}
}
