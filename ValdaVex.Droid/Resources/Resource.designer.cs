// The resource id table that the Android build generates for the app's resources
// (Resources/values/*.xml); Context.GetColor resolves these ids through it.
namespace ValdaVex.Droid
{
	public partial class Resource
	{
		public partial class Color
		{
			// aapt id for color/primaryBlue (type 0x06, entry 0)
			public const int primaryBlue = 0x7f060000;
		}
	}
}
