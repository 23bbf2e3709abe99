/*
 * Provides a reusable title bar grid whose setters write images, text color, text and visibility
 * straight onto its named child controls instead of storing them. Its back button handler picks a
 * single navigation action from BackPage, IsFinal and IsModel, checked in that order. The bar is
 * disabled while that navigation runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleBar : Grid
    {
        public Page BackPage { get; set; }

        public TitleBar()
        {
            InitializeComponent();

            IsModel = false;
        }

        public ImageSource BackImage
        {
            set
            {
                this.imgBack.Source = value;
            }
        }

        public ImageSource ItemImage
        {
            set
            {
                this.imgItem.Source = value;
            }
        }

        public Color TextColor
        {
            set
            {
                this.txt.TextColor = value;
            }
        }

        public bool HasBack
        {
            set
            {
                // Hiding the back button also hides its image. The text then gets a 15-unit margin
                // on every side instead of none.
                this.imgBack.IsVisible = this.btnBack.IsVisible = value;

                if (!value)
                {
                    this.txt.Margin = new Thickness(15);
                }
                else
                {
                    this.txt.Margin = new Thickness(0, 0, 0, 0);
                }
            }
        }

        public bool IsModel { get; set; }

        public bool IsFinal { get; set; }

        public string Text
        {
            get
            {
                return this.txt.Text;
            }
            set
            {
                this.txt.Text = value;
            }
        }

        /// <summary>
        /// A set BackPage is pushed forward even when IsFinal or IsModel is true. IsModel pops a
        /// modal only when the modal stack is non-empty; otherwise control falls through to a
        /// non-animated PopAsync.
        /// </summary>
        private async void Back_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabling the bar keeps repeated taps from starting a second navigation while
                // one is still awaited.
                this.IsEnabled = false;
                
                if (this.BackPage != null)
                {
                    await this.Navigation.PushAsync(this.BackPage);
                }
                else if (this.IsFinal)
                {
                    await this.Navigation.PopToRootAsync();
                }
                else if (this.IsModel && this.Navigation.ModalStack.Count > 0)
                {
                    await this.Navigation.PopModalAsync();
                }
                else
                {
                    await this.Navigation.PopAsync(false);
                }

                this.IsEnabled = true;
            }
            catch
            {
                // Any navigation exception is swallowed, and re-enabling here keeps the bar usable
                // afterwards.
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Each assignment adds another handler to the button's Clicked event and none are removed,
        /// so setting it twice runs both handlers.
        /// </summary>
        public EventHandler ItemClicked
        {
            set
            {
                this.btnItem.Clicked += value;
            }
        }

        public bool HasItem
        {
            set
            {
                this.btnItem.IsVisible = this.imgItem.IsVisible = value;
            }
        }
    }
}
