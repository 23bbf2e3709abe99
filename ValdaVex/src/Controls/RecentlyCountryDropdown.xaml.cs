/*
 * Shows a modal country picker whose search box filters two caller-supplied country lists into one
 * flat list with heading rows. Each call to InitializeData rebuilds that list from the current
 * search text, showing matching recent countries under RecentLbl and then matching entries from
 * All. Tapping a country row writes its id and name into the Label and Entry given to the
 * constructor and closes the modal. The caller must set Recent, All and RecentLbl before the
 * search text changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Models;
using Diacritics.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecentlyCountryDropdown : ContentPage
    {
        /// <summary>
        /// Replaced with a new list on every search rather than edited in place.
        /// </summary>
        List<RecentCountryModel> itemsList;
        public string PageTitle
        {
            set => txt.Placeholder = value;
        }
        public List<Country> Recent { get; set; }
        public List<Country> All { get; set; }
        public RecentlyCountryDropdown(Entry lbl, Label lblId)
        {
            InitializeComponent();

            list.ItemSelected += async (s, e) =>
            {
                try
                {
                    // Clearing SelectedItem below raises ItemSelected again with null, and this
                    // check makes that second event do nothing.
                    if (list.SelectedItem != null || e.SelectedItem != null)
                    {
                        // Disabling the page blocks further taps while the modal is closing.
                        this.IsEnabled = false;

                        RecentCountryModel selected = (RecentCountryModel)list.SelectedItem;

                        ((ListView)s).SelectedItem = null;

                        // Heading rows have IsData false, so tapping one only clears the
                        // selection.
                        if (selected.IsData)
                        {
                            lblId.Text = selected.Id;
                            lbl.Text = selected.Text;

                            if (Navigation.ModalStack.Count != 0)
                            {
                                await Navigation.PopModalAsync();
                            }
                        }
                    }
                }
                catch { }
                // Runs even when an exception was swallowed, so the page never stays disabled.
                this.IsEnabled = true;
            };


            btnBack.Clicked += async (s, e) =>
            {
                try
                {
                    this.IsEnabled = false;
                    if (Navigation.ModalStack.Count != 0)
                    {
                        await Navigation.PopModalAsync();
                    }
                }
                catch { }
                this.IsEnabled = true;
            };

        }


        protected async override void OnAppearing()
        {
            await Task.Run(async () =>
            {
                // Focus is requested after 300 ms and sent back to the main thread, since Task.Run
                // runs this code off it.
                await Task.Delay(300);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    txt.Focus();
                });
            });
        }
        public string RecentLbl { get; set; }
        public void InitializeData()
        {
            try
            {
                // If txt.Text is null, ToLower throws and the catch leaves the previous list on
                // screen.
                string keyword = txt.Text.ToLower();

                // Case-insensitive substring match, so "fr" matches "France"; a country in both
                // lists is shown twice.
                var firstList = Recent.Where(i => i.name.ToLower().Contains(keyword)).ToList();
                var secondList = All.Where(i => i.name.ToLower().Contains(keyword)).ToList();

                itemsList = new List<RecentCountryModel>();

                // Both headings are added only when a recent country matches, so otherwise the All
                // rows appear with no heading.
                if (firstList != null && firstList.Count() > 0)
                {
                    itemsList.Add(new RecentCountryModel
                    {
                        Text = RecentLbl,
                        IsData = false,
                        IsHeading = true
                    });
                    itemsList.AddRange(firstList.Select(r => new RecentCountryModel
                    {
                        Id = (r.iso_numeric_code),
                        Flag = r.Flag,
                        Text = r.name,
                        IsData = true,
                        IsHeading = false
                    }));
                    itemsList.Add(new RecentCountryModel
                    {
                        Text = AppResources.allCountries,
                        IsData = false,
                        IsHeading = true
                    });
                }

                if (secondList != null && secondList.Count() > 0)
                {
                    itemsList.AddRange(secondList.Select(r => new RecentCountryModel
                    {
                        Id = (r.iso_numeric_code),
                        Flag = r.Flag,
                        Text = r.name,
                        IsData = true,
                        IsHeading = false
                    }));
                }

                list.ItemsSource = itemsList;

            }
            catch { }
        }
        private void Searchbar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change rebuilds the whole list from Recent and All.
            InitializeData();

        }
    }
}
