/*
 * A modal picker that lets the user choose one DataItem, filtered by name, and writes the choice
 * back into controls owned by the caller. The caller sets Items, which keeps a private copy as the
 * filter source and shows the whole list. Each text change in txt reruns a case-insensitive
 * substring filter over that copy. Picking a row or pressing back pops the modal, and the page
 * stays disabled until that finishes.
 */
using ValdaVex.Models;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionPage : ContentPage
    {
        List<DataItem> itemsList;
        public List<DataItem> Items
        {
            set
            {
                // The copy means later filters always search the full set, not the list on screen.
                this.itemsList = new List<DataItem>();
                this.itemsList.AddRange(value);
                this.list.ItemsSource = value;
            }
        }
        public SelectionPage(Entry lbl, Label lblId)
        {
            InitializeComponent();

            this.list.ItemSelected += async (s, e) =>
            {
                try
                {
                    if (this.list.SelectedItem != null || e.SelectedItem != null)
                    {
                        this.IsEnabled = false;
                        var data = (DataItem)list.SelectedItem;
                        ((ListView)s).SelectedItem = null;
                        // The Entry and Label change only for a different id; re-picking the
                        // current item just closes the page.
                        if (lblId.Text != data.id)
                        {
                            lblId.Text = data.id;
                            lbl.Text = "";
                            lbl.Text = data.name;
                        }
                        if (this.Navigation.ModalStack.Count > 0)
                        {
                            await this.Navigation.PopModalAsync();
                        }
                    }
                }
                catch
                {

                }
                // Runs after the catch as well, so a failed pop never leaves the page disabled.
                this.IsEnabled = true;
            };
            this.btnBack.Clicked += async (s, e) =>
            {
                try
                {
                    this.IsEnabled = false;
                    if (this.Navigation.ModalStack.Count > 0)
                    {
                        await this.Navigation.PopModalAsync();
                    }
                }
                catch
                {

                }
                this.IsEnabled = true;
            };
        }
        protected override async void OnAppearing()
        {
            await System.Threading.Tasks.Task.Run(async () =>
            {
                // Focus is set after a 300 ms delay and marshalled back to the main thread.
                await System.Threading.Tasks.Task.Delay(300);
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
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
                // For example, keyword "ab" matches the name "CAB". A null keyword or unset Items
                // throws, and the catch leaves the current list unchanged.
                var features = itemsList
                    .Where(i => i.name.ToLower().Contains(keyword.ToLower()))
                    .ToList();
                this.list.ItemsSource = features;
            }
            catch
            {

            }
        }

        void Searchbar_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            InitializeData();
        }
    }
}
