// Stands in for androidx.fragment.app.Fragment and DialogFragment (bases of bound fragments).
using System;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object
	{
		/// <summary>
		/// Empty body, unlike the AndroidX binding, whose constructor creates the Java instance by
		/// calling its "()V" constructor over JNI.
		/// </summary>
		public Fragment ()
		{
		}

		protected Fragment (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("androidx/fragment/app/DialogFragment", DoNotGenerateAcw = true)]
	public class DialogFragment : Fragment
	{
		public DialogFragment ()
		{
		}

		protected DialogFragment (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
