/*
 * A title bar whose back button picks a navigation from three flags: it pushes a new start page or
 * login page, pops the modal page if one is open, or otherwise pops the navigation stack.
 */
using ValdaVex.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseTitleBar : Grid
    {

        public CloseTitleBar()
        {
            InitializeComponent();

            this.btnBack.Clicked += async (s, e) =>
            {
                // Disabling the bar while the navigation is awaited stops repeated taps from
                // starting a second navigation, and the bar is enabled again once the navigation
                // task finishes.
                this.IsEnabled = false;

                // The checks run in a set order, so IsFinal wins over BackToLogin and BackToLogin
                // wins over IsModel. IsModel falls back to PopAsync when the modal stack is empty.
                if (IsFinal)
                    await Navigation.PushAsync(new StartPage());
                else if (BackToLogin)
                    await Navigation.PushAsync(new LoginPage());
                else if (IsModel && Navigation.ModalStack.Count > 0)
                    await Navigation.PopModalAsync();
                else
                    await Navigation.PopAsync();

                this.IsEnabled = true;
            };
        }

        public string Title
        {
            get => this.txtTitle.Text;
            set => this.txtTitle.Text = value;
        }

        public bool IsModel { get; set; }
        public bool IsFinal { get; set; }
        public bool BackToLogin { get; set; }
    }
}
