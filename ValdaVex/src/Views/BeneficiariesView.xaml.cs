/*
 * Shows the signed-in user's beneficiaries in a list, either active or inactive depending on a
 * switch, and opens an edit page for a chosen entry or a blank page to add one. InitializeData
 * fetches through Utils.GetBeneList when the static UpdateList flag is set or nothing is cached.
 * It keeps the full response in beneData and binds trimmed copies to the list. ResetData clears
 * the cache and sets the flag, so the next InitializeData call fetches again; the status switch
 * calls them in that order.
 */
using ValdaVex.Models;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using ValdaVex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BeneficiariesView : Grid
	{
		/// <summary>
		/// Static, so every instance shares it. It starts true so the first InitializeData call
		/// fetches, and setting it true anywhere forces the next call to reload.
		/// </summary>
		public static bool UpdateList { get; set; } = true;

		/// <summary>
		/// Full response from the last fetch. While it is null, the add button loads data instead
		/// of navigating.
		/// </summary>
		public BeneficiaryData beneData { get; set; }

		public BeneficiariesView()
		{
			InitializeComponent();

			list.ItemSelected += async (sender, e) =>
			{
				Analytics.TrackEvent("Bene List - Beneficiary Selected");

				// Clearing the selection below raises ItemSelected again with a null item, and
				// this check makes that second event do nothing.
				if(list.SelectedItem != null || e.SelectedItem != null)
				{
					try
					{
						this.IsEnabled = false;
						loader.IsVisible = true;
						// Read before the selection is cleared on the next line, which would
						// otherwise lose it.
						Beneficiary tempBene = (Beneficiary)list.SelectedItem;
						((ListView)sender).SelectedItem = null;

						// The list holds trimmed copies, so the full record is looked up in
						// beneData by id. FirstOrDefault yields null if nothing matches.
						Beneficiary bene = beneData.beneficiaries.Where(b => b.beneficiary_id == tempBene.beneficiary_id).FirstOrDefault();
						
						AddBenePage _View = new AddBenePage();
						_View.bene = bene;
						_View.SetFields(beneData.fields);

						await Navigation.PushAsync(_View);
					}
					catch { }
					// Reached after an exception too, because the empty catch swallows it, so the
					// view is always re-enabled.
					this.IsEnabled = true;
					loader.IsVisible = false;
				}
				return;
			};

            btnAdd.Clicked += async (s, e) => {
                if (beneData != null)
                {
                    Analytics.TrackEvent("Add Beneficiary Button Clicked");
                    this.IsEnabled = false;
                    await Navigation.PushAsync(new AddBenePage());
                    this.IsEnabled = true;
                }
                else
                {
                    // With no data loaded, the button acts as a retry of the fetch.
                    InitializeData();
                }
            };
        }

        private void SwitchStatus_Toggled(object sender, ToggledEventArgs e)
        {
            try
            {
                if (switchStatus.IsToggled)
                {
                    switchStatus.ThumbColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenRed"];
                    lblNotFoundDesc.Text = AppResources.youDontHaveAnyInActiveBeneficiary;
                }
                else
                {
                    switchStatus.ThumbColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenGreen"];
                    lblNotFoundDesc.Text = AppResources.youDontHaveAnyBeneficiary;
                }
                // Clearing first leaves beneData null and UpdateList true, so InitializeData
                // fetches the list for the newly chosen status rather than showing the old cache.
                ResetData();

                InitializeData();
            }
            catch { }
        }

        public void ResetData() 
        {
            try
            {
                BeneficiariesView.UpdateList = true;
                Utils.BeneList = null;
                beneData = null;
                list.IsVisible = false;
                notFound.IsVisible = false;
                list.ItemsSource = null;
            } 
            catch { }
        }
        /// <summary>
        /// async void, so callers cannot await it; all exceptions are caught inside.
        /// </summary>
        public async void InitializeData()
        {
            try
            {
                Analytics.TrackEvent("Beneficiarys list Page Appeared");

                if (Utils.User != null)
                {
                    // Cached data is shown at once, before deciding whether to fetch again.
                    if (beneData != null)
                    {
                        if (beneData.beneficiaries != null && beneData.beneficiaries.Count > 0)
                        {
                            notFound.IsVisible = false;
                            list.IsVisible = false;
                            list.IsVisible = true;
                        }
                        else
                        {
                            list.IsVisible = false;
                            notFound.IsVisible = false;
                            notFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        notFound.IsVisible = false;
                        list.IsVisible = false;
                        // With no cache, a fetch happens whatever the flag held.
                        BeneficiariesView.UpdateList = true;
                    }

                    if (BeneficiariesView.UpdateList == true)
                    {
                        // Cleared before the await, so a second call made while the fetch runs
                        // does not start another one.
                        BeneficiariesView.UpdateList = false;
                        this.IsEnabled = false;
                        loader.IsVisible = true;
                        // Switch on requests "inactive", off requests "active".
                        BeneficiaryData result = await Utils.GetBeneList(switchStatus.IsToggled ? "inactive" : "active");
                        beneData = result;

                        // If the fetch returns null, visibility keeps whatever the block above
                        // set.
                        list.ItemsSource = null;
                        if (beneData != null)
                        {
                            if (beneData.beneficiaries != null && beneData.beneficiaries.Count > 0)
                            {
                                // Each item is copied with only its id and names. Selection maps
                                // back to the full record through beneficiary_id.
                                list.ItemsSource = beneData.beneficiaries.Select(b =>
                                {
                                    return new Beneficiary { 
                                        beneficiary_id = b.beneficiary_id,
                                        first_name = b.first_name,
                                        middle_name = b.middle_name,
                                        last_name = b.last_name 
                                    };
                                }).ToList();
                                list.IsVisible = true;
                                notFound.IsVisible = false;
                            }
                            else
                            {
                                list.IsVisible = false;
                                notFound.IsVisible = true;
                            }
                        }


                        this.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
            }
            catch 
            {
                // UpdateList is already false here, so a later call fetches again only if beneData
                // is still null or the flag is set elsewhere.
                this.IsEnabled = true;
                loader.IsVisible = false; 
            }
        }
    }
}
