/*
 * Shows the user's identity documents in a list and lets them open a page to add a new one. Each
 * time the page appears, InitializeData fetches the documents through Utils.GetDocuments, keeps
 * them in IdDocs and binds copies of them to the list. The Add button and the row selection
 * handler disable mainGrid and show the loader while they work, then restore both. The Add button
 * only navigates once IdDocs holds a loaded list.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Microsoft.AppCenter.Analytics.Analytics;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityDocuments : ContentPage
    {

        /// <summary>
        /// Stays null until a fetch returns documents; the Add button uses it to choose between
        /// reloading and navigating.
        /// </summary>
        private List<IdDocument> IdDocs;
        public IdentityDocuments()
        {
            InitializeComponent();
            btnAdd.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Add New Identity Document Button Clicked");
                    mainGrid.IsEnabled = false;
                    loader.IsVisible = true;
                    // With no loaded list, a press only retries the load, so the user must press
                    // again to reach the add page; InitializeData restores the grid and loader
                    // when it ends.
                    if (IdDocs == null)
                    {
                        InitializeData();
                    }
                    else
                    {
                        await Navigation.PushAsync(new AddNewDocumentPage());
                        mainGrid.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    // Restores the page if navigation throws, so it is not left disabled.
                    mainGrid.IsEnabled = true;
                    loader.IsVisible = false;
                }
                return;
            };

            list.ItemSelected += async (sender, e) => {
                try
                {
                    mainGrid.IsEnabled = false;
                    loader.IsVisible = true;
                    Analytics.TrackEvent("Id List - Id Document Selected");

                    // Clearing the selection lets the same row be tapped again; the reset raises
                    // ItemSelected once more with null on both sides, which this check skips.
                    if (list.SelectedItem != null || e.SelectedItem != null)
                        ((ListView)sender).SelectedItem = null;
                }
                catch
                {
                    //ignore
                }
                mainGrid.IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        protected override void OnAppearing()
        {
            try
            {
                Analytics.TrackEvent("Id document list Page Appeared");
                // Reloads on every appearance, so documents added on the pushed page show up after
                // returning.
                InitializeData();
            }
            catch
            {

            }
        }

        private async void InitializeData()
        {

            try
            {
                loader.IsVisible = true;
                mainGrid.IsEnabled = false;
                // Emptying the source first hides stale rows during the fetch; if the fetch
                // returns null, the list stays empty.
                list.ItemsSource = null;

                this.IdDocs = await Helpers.Utils.GetDocuments();

                if (IdDocs != null)
                {
                    // Only these eleven fields are carried into the new objects, so the list binds
                    // to copies rather than to the objects held in IdDocs.
                    list.ItemsSource = this.IdDocs.Select(d => new IdDocument
                    {
                        document_no = d.document_no,
                        document_type = d.document_type,
                        document_type_name = d.document_type_name,
                        document_image = d.document_image,
                        document_extension = d.document_extension,
                        document_id = d.document_id,
                        document_expiry_date = d.document_expiry_date,
                        document_issuance_date = d.document_issuance_date,
                        created_at = d.created_at,
                        is_poi = d.is_poi,
                        group = d.group
                    }).ToList();
                }


            }
            catch
            {
                //ignore
            }
            // Runs after a successful load or a caught error, so the page is unlocked in both
            // cases.
            mainGrid.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
