// Stands in for android.graphics.Bitmap and BitmapFactory: images are really decoded and encoded
// (with SkiaSharp), so re-encoding a photo as JPEG works as on a phone; undecodable bytes give null.
using System;
using System.IO;
using Android.Runtime;
using SkiaSharp;

namespace Android.Graphics
{
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed class Bitmap : Java.Lang.Object
	{
		SKBitmap bitmap;

		internal Bitmap (SKBitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		Bitmap (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Reading the size of a recycled bitmap throws in this stub; Android only logs a warning
		/// and still returns the size.
		/// </summary>
		public int Width => Pixels.Width;

		public int Height => Pixels.Height;

		public bool IsRecycled => bitmap == null;

		SKBitmap Pixels => bitmap ?? throw new InvalidOperationException ("Can't use a recycled bitmap.");

		public void Recycle ()
		{
			bitmap?.Dispose ();
			bitmap = null;
		}

		/// <summary>Writes the image to <paramref name="stream"/> in <paramref name="format"/> at
		/// <paramref name="quality"/> (0-100, ignored by PNG).</summary>
		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			if (format == null) throw new ArgumentNullException (nameof (format));
			if (stream == null) throw new ArgumentNullException (nameof (stream));
			if (quality < 0 || quality > 100) throw new ArgumentException ("quality must be 0..100", nameof (quality));
			using (var image = SKImage.FromBitmap (Pixels))
			using (var data = image.Encode (format.Format, quality)) {
				if (data == null)
					return false;
				data.SaveTo (stream);
				return true;
			}
		}

		[Register ("android/graphics/Bitmap$CompressFormat", DoNotGenerateAcw = true)]
		public sealed class CompressFormat : Java.Lang.Object
		{
			CompressFormat (SKEncodedImageFormat format)
			{
				Format = format;
			}

			CompressFormat (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			internal SKEncodedImageFormat Format { get; }

			public static CompressFormat Jpeg { get; } = new CompressFormat (SKEncodedImageFormat.Jpeg);
			public static CompressFormat Png { get; } = new CompressFormat (SKEncodedImageFormat.Png);
			public static CompressFormat Webp { get; } = new CompressFormat (SKEncodedImageFormat.Webp);

			public override string ToString () => Format.ToString ().ToUpperInvariant ();
		}
	}

	public static class BitmapFactory
	{
		/// <summary>Decodes an image from data[offset..offset+length]; null when it cannot be decoded.</summary>
		public static Bitmap DecodeByteArray (byte [] data, int offset, int length)
		{
			if (data == null) throw new ArgumentNullException (nameof (data));
			// Android throws ArrayIndexOutOfBoundsException for a bad offset or length; this stub
			// throws ArgumentOutOfRangeException instead.
			if (offset < 0 || length < 0 || offset + length > data.Length)
				throw new ArgumentOutOfRangeException (nameof (offset));
			var bytes = new byte [length];
			Buffer.BlockCopy (data, offset, bytes, 0, length);
			using (var skdata = SKData.CreateCopy (bytes))
			using (var codec = SKCodec.Create (skdata)) {
				if (codec == null)
					return null;
				var decoded = SKBitmap.Decode (codec);
				return decoded == null ? null : new Bitmap (decoded);
			}
		}
	}
}
