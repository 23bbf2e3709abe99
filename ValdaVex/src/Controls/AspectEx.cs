/*
 * Defines five aspect modes as an enum for the app's controls namespace.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;

namespace ValdaVex.Controls
{

    public enum AspectEx
    {
        AspectFit,
        AspectFill,
        Fill,
        Uniform,
        None
    }
}
