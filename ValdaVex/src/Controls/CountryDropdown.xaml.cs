/*
 * A modal page lets the user pick a country and writes the choice into an Entry and a Label passed
 * to its constructor. Setting Items narrows the helper's full country list to the given names, and
 * text typed in the search field filters that subset further. Picking a row pops the modal and
 * copies the country's numeric ISO code and name into the two controls. Items must be set before
 * searching, since filtering reads the stored subset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryDropdown : ContentPage
    {
        public string PageTitle { set { txt.Placeholder = value; } }

        private List<Country> itemsList;

        public List<string> Items
        {
            set
            {
                try
                {
                    // Result keeps Utils.AllCountries order, not the order of the given names.
                    itemsList = Utils.AllCountries.Where(c => value.Contains(c.name)).ToList();
                    list.ItemsSource = itemsList;
                }
                catch(Exception e)
                {
                }
            }
        }

        public CountryDropdown(Entry lbl, Label lblId)
        {
            InitializeComponent();
            list.ItemSelected += async (s, e) =>
            {
                try
                {
                    if (list.SelectedItem != null || e.SelectedItem != null)
                    {
                        // Disabling the page stops further taps while the modal closes; the
                        // handler re-enables it at its end.
                        IsEnabled = false;
                        var selectedCountry = (Country)list.SelectedItem;
                        ((ListView)s).SelectedItem = null;
                        if (Navigation.ModalStack.Count != 0)
                        {
                            await Navigation.PopModalAsync(false);
                        }
                        lblId.Text = selectedCountry.iso_numeric_code;
                        lbl.Text = selectedCountry.name.ToString();
                    }
                }
                catch (Exception exception)
                {
                }

                IsEnabled = true;
            };

            btnBack.Clicked += async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    if (Navigation.ModalStack.Count != 0)
                    {
                        await Navigation.PopModalAsync();
                    } 
                }
                catch(Exception exception)
                {

                }

                IsEnabled = true;
            };
        }
        protected override async void OnAppearing()
        {
            // The short delay lets the page finish appearing before the entry takes focus, which
            // must happen on the main thread.
            await Task.Run(async () =>
            {
                await Task.Delay(300);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    txt.Focus();
                });
            });
        }

        public void InitializeData()
        {
            try
            {
                var keyword = txt.Text;
                // Case-insensitive substring match, so "an" keeps both Japan and Canada; empty
                // text keeps every item.
                var temp = itemsList.Where(i => i.name.ToLower().Contains(keyword.ToLower())).ToList();
                list.ItemsSource = temp;
            }
            catch (Exception e)
            {
            }
        }

        private void Searchbar_TextChanged(object sender, FocusEventArgs e)
        {
            InitializeData();
        }
    }
}
