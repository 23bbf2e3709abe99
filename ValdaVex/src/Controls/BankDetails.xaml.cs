/*
 * Displays bank payment details in a Frame whose named labels come from the XAML. Each string
 * property reads or writes one label's text. For every property except Bank, a null, empty or
 * whitespace value hides the field instead of setting its text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankDetails : Frame
    {
        public BankDetails()
        {
            // Must run before anything else, because it creates lblBene and the other named labels
            // that the constructor and properties use.
            InitializeComponent();

            // Sets the beneficiary caption from localized resources, followed by a colon.
            lblBene.Text = $"{AppResources.beneficiary}:";
        }

        public string Bank
        {
            get => lblBank.Text;
            set => lblBank.Text = value;
        }

        public string Currency
        {
            get => lblCcy.Text;
            set
            {
                // A blank value keeps the old text and hides the label, and no later non-blank
                // value makes it visible again.
                if (!string.IsNullOrWhiteSpace(value))
                    lblCcy.Text = value;
                else
                    lblCcy.IsVisible = false;
            }
        }

        public string IBAN
        {
            get => lblIBAN.Text;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    lblIBAN.Text = value;
                else
                    lblIBAN.IsVisible = false;
            }
        }

        public string AccountNumber
        {
            get => txtAccount.Text;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    txtAccount.Text = value;
                else
                    lblAccount.IsVisible = txtAccount.IsVisible = false;
            }
        }

        public string SWIFT
        {
            get => txtSwift.Text;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    txtSwift.Text = value;
                else
                    lblSwift.IsVisible = txtSwift.IsVisible = false;
            }
        }

        public string Beneficiary
        {
            get => txtBene.Text;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    txtBene.Text = value;
                else
                    lblBene.IsVisible = txtBene.IsVisible = false;
            }
        }
    }
}
