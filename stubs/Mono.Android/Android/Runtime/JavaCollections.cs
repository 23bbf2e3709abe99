// Stands in for Android.Runtime.JavaList / JavaList<T> and JavaDictionary / JavaDictionary<K,V>:
// managed views of java.util.ArrayList and java.util.HashMap objects of the in-process Java stand-in,
// and the conversions bindings use to pass managed lists and dictionaries to Java.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList : Java.Lang.Object, IList
	{
		public JavaList ()
			: base (JavaStandIns.NewRef (new JavaStandIns.JObject ("java/util/ArrayList", new List<object> ())), JniHandleOwnership.TransferLocalRef)
		{
		}

		public JavaList (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
			var obj = JavaStandIns.Resolve (Handle);
			if (obj.Value == null)
				obj.Value = new List<object> ();
		}

		internal List<object> Items => (List<object>) JavaStandIns.Resolve (Handle).Value;

		protected virtual Type ElementType => typeof (object);

		public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return Java.Lang.Object.GetObject<JavaList> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IList items)
		{
			if (items == null)
				return IntPtr.Zero;
			if (items is JavaList jl)
				return JNIEnv.ToLocalJniHandle (jl);
			var list = new List<object> ();
			foreach (var item in items)
				list.Add (JavaStandIns.ToJavaValue (item));
			return JavaStandIns.NewRef (new JavaStandIns.JObject ("java/util/ArrayList", list));
		}

		public object this [int index] {
			get => JavaStandIns.FromJavaValue (Items [index], ElementType);
			set => Items [index] = JavaStandIns.ToJavaValue (value);
		}

		public int Count => Items.Count;
		public bool IsFixedSize => false;
		public bool IsReadOnly => false;
		public bool IsSynchronized => false;
		public object SyncRoot => this;

		public int Add (object value)
		{
			Items.Add (JavaStandIns.ToJavaValue (value));
			return Items.Count - 1;
		}

		public void Clear () => Items.Clear ();

		public bool Contains (object value) => IndexOf (value) >= 0;

		public int IndexOf (object value)
		{
			for (int i = 0; i < Count; i++)
				if (Equals (this [i], value))
					return i;
			return -1;
		}

		public void Insert (int index, object value) => Items.Insert (index, JavaStandIns.ToJavaValue (value));

		public void Remove (object value)
		{
			int i = IndexOf (value);
			if (i >= 0)
				Items.RemoveAt (i);
		}

		public void RemoveAt (int index) => Items.RemoveAt (index);

		public void CopyTo (Array array, int index)
		{
			for (int i = 0; i < Count; i++)
				array.SetValue (this [i], index + i);
		}

		public IEnumerator GetEnumerator ()
		{
			for (int i = 0; i < Count; i++)
				yield return this [i];
		}
	}

	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList<T> : JavaList, IList<T>
	{
		public JavaList ()
		{
		}

		public JavaList (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		protected override Type ElementType => typeof (T);

		public static new IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return new JavaList<T> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			return JavaList.ToLocalJniHandle (items as IList ?? items.ToList ());
		}

		public new T this [int index] {
			get => (T) base [index];
			set => base [index] = value;
		}

		public void Add (T item) => base.Add (item);
		public bool Contains (T item) => base.Contains (item);
		public int IndexOf (T item) => base.IndexOf (item);
		public void Insert (int index, T item) => base.Insert (index, item);

		public bool Remove (T item)
		{
			int i = IndexOf (item);
			if (i < 0)
				return false;
			RemoveAt (i);
			return true;
		}

		public void CopyTo (T [] array, int arrayIndex) => base.CopyTo (array, arrayIndex);

		public new IEnumerator<T> GetEnumerator ()
		{
			for (int i = 0; i < Count; i++)
				yield return this [i];
		}
	}

	[Register ("java/util/HashMap", DoNotGenerateAcw = true)]
	public class JavaDictionary : Java.Lang.Object, IDictionary
	{
		public JavaDictionary ()
			: base (JavaStandIns.NewRef (new JavaStandIns.JObject ("java/util/HashMap", new Dictionary<object, object> ())), JniHandleOwnership.TransferLocalRef)
		{
		}

		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
			var obj = JavaStandIns.Resolve (Handle);
			if (obj.Value == null)
				obj.Value = new Dictionary<object, object> ();
		}

		// Keys are kept as managed values (strings, numbers, peers' Java objects) so lookups compare by value.
		internal Dictionary<object, object> Map => (Dictionary<object, object>) JavaStandIns.Resolve (Handle).Value;

		protected virtual Type KeyType => typeof (object);
		protected virtual Type ValueType => typeof (object);

		static object Key (object key)
		{
			var jv = JavaStandIns.ToJavaValue (key);
			if (jv is JavaStandIns.JObject jo && jo.Value is string s)
				return s;
			return jv;
		}

		public static IDictionary FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return Java.Lang.Object.GetObject<JavaDictionary> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IDictionary dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			if (dictionary is JavaDictionary jd)
				return JNIEnv.ToLocalJniHandle (jd);
			var map = new Dictionary<object, object> ();
			foreach (DictionaryEntry e in dictionary)
				map [Key (e.Key)] = JavaStandIns.ToJavaValue (e.Value);
			return JavaStandIns.NewRef (new JavaStandIns.JObject ("java/util/HashMap", map));
		}

		object KeyOut (object k) => k is JavaStandIns.JObject ? JavaStandIns.FromJavaValue (k, KeyType) : k;

		public object this [object key] {
			get => Map.TryGetValue (Key (key), out var v) ? JavaStandIns.FromJavaValue (v, ValueType) : null;
			set => Map [Key (key)] = JavaStandIns.ToJavaValue (value);
		}

		public ICollection Keys => Map.Keys.Select (KeyOut).ToList ();
		public ICollection Values => Map.Values.Select (v => JavaStandIns.FromJavaValue (v, ValueType)).ToList ();
		public int Count => Map.Count;
		public bool IsFixedSize => false;
		public bool IsReadOnly => false;
		public bool IsSynchronized => false;
		public object SyncRoot => this;

		public void Add (object key, object value) => Map.Add (Key (key), JavaStandIns.ToJavaValue (value));
		public void Clear () => Map.Clear ();
		public bool Contains (object key) => Map.ContainsKey (Key (key));
		public void Remove (object key) => Map.Remove (Key (key));

		public void CopyTo (Array array, int index)
		{
			foreach (DictionaryEntry e in this)
				array.SetValue (e, index++);
		}

		public IDictionaryEnumerator GetEnumerator ()
		{
			var copy = new Hashtable ();
			foreach (var kv in Map)
				copy [KeyOut (kv.Key)] = JavaStandIns.FromJavaValue (kv.Value, ValueType);
			return copy.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
	}

	[Register ("java/util/HashMap", DoNotGenerateAcw = true)]
	public class JavaDictionary<K, V> : JavaDictionary, IDictionary<K, V>
	{
		public JavaDictionary ()
		{
		}

		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		protected override Type KeyType => typeof (K);
		protected override Type ValueType => typeof (V);

		public static new IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return new JavaDictionary<K, V> (handle, transfer);
		}

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			if (dictionary is JavaDictionary jd)
				return JNIEnv.ToLocalJniHandle (jd);
			var copy = new Hashtable ();
			foreach (var kv in dictionary)
				copy [kv.Key] = kv.Value;
			return JavaDictionary.ToLocalJniHandle (copy);
		}

		public V this [K key] {
			get {
				if (!Contains (key))
					throw new KeyNotFoundException ();
				return (V) base [key];
			}
			set => base [key] = value;
		}

		public new ICollection<K> Keys => base.Keys.Cast<K> ().ToList ();
		public new ICollection<V> Values => base.Values.Cast<V> ().ToList ();

		public void Add (K key, V value) => base.Add (key, value);
		public void Add (KeyValuePair<K, V> item) => base.Add (item.Key, item.Value);
		public bool ContainsKey (K key) => base.Contains (key);
		public bool Contains (KeyValuePair<K, V> item) => ContainsKey (item.Key) && Equals (this [item.Key], item.Value);

		public bool Remove (K key)
		{
			if (!ContainsKey (key))
				return false;
			base.Remove (key);
			return true;
		}

		public bool Remove (KeyValuePair<K, V> item) => Contains (item) && Remove (item.Key);

		public bool TryGetValue (K key, out V value)
		{
			if (ContainsKey (key)) {
				value = (V) base [key];
				return true;
			}
			value = default (V);
			return false;
		}

		public void CopyTo (KeyValuePair<K, V> [] array, int arrayIndex)
		{
			foreach (var kv in (IEnumerable<KeyValuePair<K, V>>) this)
				array [arrayIndex++] = kv;
		}

		IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator ()
		{
			foreach (DictionaryEntry e in (IDictionary) this)
				yield return new KeyValuePair<K, V> ((K) e.Key, (V) e.Value);
		}
	}
}
