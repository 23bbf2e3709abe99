/*
 * Frame that shows a send amount in the signed-in user's currency and a receive amount in a
 * caller-set currency, formatting both amounts with Utils.FormatAmount.
 */
using ValdaVex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmountsView : Frame {
        public AmountsView() {
            InitializeComponent();

            // The currency is read only once, at construction, and the label gets null when no
            // user is set.
            lblSendCcy.Text = Utils.User?.currency;
        }

        public string SendAmount { set => lblSendAmount.Text = Utils.FormatAmount(value); }
        public string RecAmount { set => lblRecAmount.Text = Utils.FormatAmount(value); }
        public string RecCcy { set => lblRecCcy.Text = value; }
    }
}
