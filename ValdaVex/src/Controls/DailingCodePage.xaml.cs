/*
 * Shows a searchable list of countries; choosing one writes its dial code into the Entry passed to
 * the constructor and closes the page if it is on the modal stack. Typing in the search box
 * re-filters the list by dialing code, and the page focuses that box shortly after it appears.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Helpers; using Xamarin.Essentials; using Xamarin.Forms; using Xamarin.Forms.Xaml; 
namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailingCodePage : ContentPage
    {
        public string PageTitle { set => this.txt.Placeholder = value; }
        public DailingCodePage(Entry lbl)
        {
            InitializeComponent();
            list.ItemsSource = Utils.AllCountries;
            list.ItemSelected += async (s, e) => 
            { 
                try
                { 
                    // Clearing the selection below raises ItemSelected again with null, and this
                    // return ends that second pass.
                    if (list.SelectedItem == null && e.SelectedItem == null) return;
                    // Disabling the page blocks further taps while the pop is awaited; it is
                    // re-enabled afterwards even if an exception is swallowed.
                    this.IsEnabled= false;
                    var i = (Models.Country)list.SelectedItem;
                    ((ListView)s).SelectedItem = null;
                    lbl.Text = i.dial_code.ToString(); 
                    if (this.Navigation.ModalStack.Count > 0) { await this.Navigation.PopModalAsync(); }
                }
                catch { }
                this.IsEnabled= true;
            }; 
            btnBack.Clicked += async (s, e) => 
            {   
                try
                { 
                    this.IsEnabled= false;
                    if (this.Navigation.ModalStack.Count > 0) { await this.Navigation.PopModalAsync(); } 
                }
                catch { }
                this.IsEnabled= true;
            }; 
        }
        protected override async void OnAppearing()
        {
            await Task.Run(async () =>
            {
                // Waits 300 ms on a background thread, then focuses on the main thread, where UI
                // calls must run.
                await Task.Delay(300); 
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    this.txt.Focus();
                });
            });
        }
        public void InitializeData()
        {
            try
            {
                var keyword = this.txt.Text;
                // Case-insensitive substring match, so typing "44" keeps every country whose code
                // contains 44.
                var data = Utils.AllCountries.Where(i => i.DialingCode.ToLower().Contains(keyword.ToLower())).ToList();
                this.list.ItemsSource = data;
            }
            catch { }
        }

        void Searchbar_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.InitializeData();
        }
    }
}
