// Stand-in for SkiaSharp.Views.Forms.SKCanvasView: a Xamarin.Forms view that, when invalidated or
// resized, creates a SkiaSharp raster surface of its size in pixels (at least 1x1) and raises
// PaintSurface so the page draws on it.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            var scale = PixelsPerUnit();
            var info = new SKImageInfo(ToPixels(Width, scale), ToPixels(Height, scale));
            using (var surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        static int ToPixels(double size, double scale)
        {
            if (double.IsNaN(size) || double.IsInfinity(size))
                return 1;
            return Math.Max(1, (int)Math.Ceiling(size * scale));
        }

        // Device.Info is set by Forms.Init; before that one unit is one pixel.
        static double PixelsPerUnit()
        {
            try
            {
                var scale = Device.Info.ScalingFactor;
                return scale > 0 ? scale : 1;
            }
            catch (InvalidOperationException)
            {
                return 1;
            }
        }
    }
}
