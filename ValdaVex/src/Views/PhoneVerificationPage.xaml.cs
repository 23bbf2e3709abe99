/*
 * Shows the signed-in user's phone number and requests a one-time code, sent by SMS when the
 * number validates and by email when it doesn't or when the user taps to change it. OnAppearing
 * fills Code and Number from Utils.User. RequestOtp then posts the digits-only number and, on code
 * 1000, opens VerifyOTPPage. The user's otp.can_skip flag shows the skip button and allows
 * hardware back navigation.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PhoneVerificationPage : ContentPage
	{
		public string Code { get; set; }
		public string Number { get; set; }

        /// <summary>
        /// Matches every non-digit, so Replace strips the plus, spaces and separators; "+12 345-6"
        /// becomes "123456".
        /// </summary>
        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9]");
		
		public PhoneVerificationPage()
		{
			InitializeComponent();

			
			btnVerify.Clicked += async (s, e) =>
			{
				try
				{
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Verify Number Button Clicked");
                    if (Validator.IsValidNumber(Code, Number))
                        RequestOtp("sms");
                    else
					{
						await DisplayAlert(AppResources.error, AppResources.invalidNum, AppResources.ok);
						// After the alert, the code is requested by email for the same Number
						// instead of by SMS.
						RequestOtp("email");
                    }
                }
				catch { }
			};
			btnSkip.Clicked += async (s, e) =>
			{
				try
				{
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Verify Number Button Clicked");
                    await Navigation.PopAsync();
				}
				catch { }
			};
		}

		protected async override void OnAppearing()
		{
			base.OnAppearing();
			if(Utils.User != null)
			{
				if (!string.IsNullOrWhiteSpace(Utils.User?.phone))
				{
					if (!Utils.User.phone.Contains("+"))
					{
						// Ensures the stored phone starts with a plus before looking up the
						// dialing code.
						Utils.User.phone = "+" + Utils.User?.phone;
					}
					// If phone is blank this block is skipped and Number keeps its previous value,
					// null on first appearance.
					Code = await Utils.GetDailingCode(Utils.User.phone, Utils.User?.country, "");
					Number = Validator.FormatNumber(Code, Utils.User.phone);
				}
				lblNumber.Text = Number;
				btnSkip.IsVisible = Utils.User.otp.can_skip;
				lblMsg.Text = Utils.User.otp.message;
			}
		}
		private void ChangeNumber_Tapped(object sender, EventArgs e)
		{
			try
			{
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Change Number Button Clicked");
                RequestOtp("email");
            }
            catch { }
		}

		private async void RequestOtp(string type)
		{
			try
			{
				if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
				{
					scroll.IsEnabled = false;
					loader.IsVisible = true;
					RestClient client = new RestClient();
					// A null Number makes Replace throw, which lands in the catch and shows the
					// generic error.
					var json = new { phone = "+" + rgx.Replace(Number, "") };
					var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("user/send/otp/" + type, json));
					if(response.code == 1000)
					{
                        await Navigation.PushAsync(new VerifyOTPPage { Number = Number, Type = type, CanChangeNumber = true, IsFinal = true });
					}
					else
					{
						if (response.errors != null && response.errors.Count() > 0)
						{
							// Server validation errors replace the message with the first string
							// of the first error entry.
							response.message = response.errors.Values.First()[0];
                        }
						await DisplayAlert(AppResources.error, response.message, AppResources.ok);
					}
				}
				else
				{
					if (Device.RuntimePlatform.Equals(Device.Android))
						Toast.LongMessage(AppResources.msgNoInternet);
					else
						await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
				}
			}
			catch 
			{ 
				if(Device.RuntimePlatform.Equals("Android"))
					Toast.LongMessage(AppResources.msgSomethingWrong);
				else
					await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
			// Reached after both the success and failure paths, so the loader is hidden and
			// scrolling comes back.
			scroll.IsEnabled = true;
			loader.IsVisible = false;
        }

		protected override bool OnBackButtonPressed()
		{
			try
			{
				// Returning true consumes the back press; a null User or otp falls into the catch
				// and also blocks it.
				if (Utils.User.otp.can_skip)
					return base.OnBackButtonPressed();
			}
			catch { }
			return true;
		}
    }
}
