// Stands in for Android.Graphics.Color (Xamarin.Android's ARGB color struct).
using System;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		readonly int argb;

		public Color (int argb)
		{
			this.argb = argb;
		}

		public Color (byte r, byte g, byte b, byte a = 255)
		{
			argb = (a << 24) | (r << 16) | (g << 8) | b;
		}

		public byte A => (byte) ((argb >> 24) & 0xff);
		public byte R => (byte) ((argb >> 16) & 0xff);
		public byte G => (byte) ((argb >> 8) & 0xff);
		public byte B => (byte) (argb & 0xff);

		public int ToArgb () => argb;

		/// <summary>
		/// Only White and Black are defined here, of the many named colors Xamarin.Android's Color
		/// has.
		/// </summary>
		public static Color White => new Color (unchecked ((int) 0xffffffff));
		public static Color Black => new Color (unchecked ((int) 0xff000000));

		public bool Equals (Color other) => argb == other.argb;
		public override bool Equals (object obj) => obj is Color c && Equals (c);
		public override int GetHashCode () => argb;
		public static bool operator == (Color a, Color b) => a.argb == b.argb;
		public static bool operator != (Color a, Color b) => a.argb != b.argb;

		public override string ToString () => $"Color [A={A}, R={R}, G={G}, B={B}]";
	}
}
