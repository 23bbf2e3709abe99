/*
 * Extends a cached image with aspect modes that Xamarin's Aspect cannot express, and uses them to
 * size the control during layout. Changing TrueAspect, Ratio or CalcMode runs one shared handler,
 * which copies a same-named value onto the base Aspect. At measure time the image's natural size
 * is taken with unbounded constraints and then reshaped. Uniform fits it to the given bounds, None
 * halves it, and other modes keep the natural size.
 */
namespace ValdaVex.Controls
{
    using FFImageLoading.Forms;
    using System;
    using Xamarin.Forms;

    /// <summary>
    /// AspectFit, AspectFill and Fill share names with Aspect and are forwarded to it. The other
    /// members leave Aspect unchanged.
    /// </summary>
    public enum AspectEx
    {
        Uniform,
        UniformToFill,
        AspectFit,
        AspectFill,
        Fill,
        None
    }

    public class ImageEx : CachedImage
    {
        public static readonly BindableProperty TrueAspectProperty =
            BindableProperty.Create("TrueAspect", typeof(AspectEx), typeof(AspectEx),
                AspectEx.AspectFit, propertyChanged: OnAspectExPropertyChanged);

        /// <summary>
        /// Used only when width is bounded and height is not, where it divides the derived height.
        /// </summary>
        public static readonly BindableProperty RatioProperty =
            BindableProperty.Create("Ratio", typeof(int), typeof(int),
                1, propertyChanged: OnAspectExPropertyChanged);

        /// <summary>
        /// A value of 1 keeps two bounded constraints as given instead of fitting the image into
        /// them.
        /// </summary>
        public static readonly BindableProperty CalcModeProperty =
            BindableProperty.Create("CalcMode", typeof(int), typeof(int),
                0, propertyChanged: OnAspectExPropertyChanged);

        public int Ratio
        {
            get { return (int)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        public int CalcMode
        {
            get { return (int)GetValue(CalcModeProperty); }
            set { SetValue(CalcModeProperty, value); }
        }

        /// <summary>
        /// Values are matched to Aspect by enum name. A name with no counterpart makes TryParse
        /// fail, and the handler returns without touching Aspect.
        /// </summary>
        private static void OnAspectExPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var truAspect = (AspectEx)newValue;

            if (!Enum.TryParse(truAspect.ToString(), out Aspect trueSimpleAspect))
                return;

            (bindable as ImageEx).Aspect = trueSimpleAspect;
        }

        public AspectEx TrueAspect
        {
            get { return (AspectEx)GetValue(TrueAspectProperty); }
            set { SetValue(TrueAspectProperty, value); }
        }

        #region Implementation for CachedImage renderer, do not attempt to use this
        /// <summary>
        /// Any exception during reshaping is swallowed, so the natural size measured first is
        /// returned.
        /// </summary>
        protected override SizeRequest OnMeasure(
            double widthConstraint, double heightConstraint)
        {
            //get the image size 
            var results = base.OnMeasure(double.PositiveInfinity, double.PositiveInfinity);

            try
            {
                switch (TrueAspect)
                {
                    // For a 200x100 image with width 300 and unbounded height, height becomes
                    // 300*100/200/Ratio: 150 for Ratio 1, 75 for Ratio 2.
                    case AspectEx.Uniform:
                        //aspect ratio of the image 
                        var aspectRatio = results.Request.Width / results.Request.Height;

                        //hack to expand the image's constraints so the 
                        //Aspect function can overwrite the bouding box values 
                        if (double.IsInfinity(heightConstraint))
                        {
                            // With both sides unbounded, the natural size is used as is.
                            if (double.IsInfinity(widthConstraint))
                            {
                                widthConstraint = results.Request.Width;
                                heightConstraint = results.Request.Height;
                            }
                            else
                                heightConstraint = (widthConstraint * results.Request.Height / results.Request.Width) / Ratio;

                        }
                        else if (double.IsInfinity(widthConstraint))
                        {
                            // With only height bounded, width follows the image ratio, so height
                            // 50 gives width 100 for a 200x100 image. Ratio is not applied here.
                            widthConstraint = (heightConstraint * results.Request.Width / results.Request.Height);
                        }
                        else
                        {
                            // The side that runs out first sets the scale. Bounds of 300x300
                            // against 200x100 give 2 ≥ 1, so the scale is 1.5 and the size is
                            // 300x150.
                            if (CalcMode != 1)
                            {
                                //bounding box aspect ratio 
                                var constraintRatio = widthConstraint / heightConstraint;

                                //fit prop wise (a = w/h , a' = w'/h')
                                var scale = (aspectRatio >= constraintRatio) ?
                                    widthConstraint / results.Request.Width :
                                    heightConstraint / results.Request.Height;

                                //calculate rescale the size 
                                widthConstraint = results.Request.Width * scale;
                                heightConstraint = results.Request.Height * scale;
                            }
                        }


                        // The adjusted constraints replace the measured request as the final size.
                        results = new SizeRequest(new Size(widthConstraint, heightConstraint));
                        break;
                    case AspectEx.None:
                        results = new SizeRequest(new Size(results.Request.Width / 2, results.Request.Height / 2));
                        break;
                }
            }
            catch { }
            return results;
        }
        #endregion
    }
}
