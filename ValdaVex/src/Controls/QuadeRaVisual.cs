/*
 * Empty IVisual marker type that a control's Visual can be set to, so renderers registered for it
 * are chosen.
 */
using Xamarin.Forms;

namespace ValdaVex.Controls
{
    public class QuadeRaVisual: IVisual
    {
        public QuadeRaVisual()
        {
        }
    }
}
