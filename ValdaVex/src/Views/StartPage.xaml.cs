/*
 * Shows a start page with a three-slide carousel that advances itself and four buttons that each
 * open another page. The constructor sends a "Logout" message, fills the carousel and wires the
 * buttons. Each button logs an analytics event and disables the page while the new page is pushed.
 * Auto-sliding uses scrollCount as a generation number: each AutoSlide call arms a one-shot
 * four-second timer, and that timer only acts if no newer call has happened since.
 */
using System;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

using Xamarin.Essentials;

using System.Collections.ObjectModel;

namespace ValdaVex.Views
{
	public partial class StartPage : ContentPage
	{
		/// <summary>
		/// True while the page is visible; OnDisappearing clears it so timers that are still
		/// pending do nothing.
		/// </summary>
		public bool isOpened { get; set; }
		/// <summary>
		/// Generation number of the latest AutoSlide call.
		/// </summary>
		private int scrollCount = 0;

		public StartPage()
		{
			InitializeComponent();
			MessagingCenter.Send<App>((App)Xamarin.Forms.Application.Current,"Logout");
			var model = new ObservableCollection<CarouselModel>()
			{
				new CarouselModel(AppResources.txtStep1,"step1.png"),
				new CarouselModel(AppResources.txtStep2,"step2.png"),
				new CarouselModel(AppResources.txtStep3,"step3.png"),

			};

			carouselView.ItemsSource = model;

			btntrackYourTransaction.Clicked += async (s, e) =>
			{
				try
				{
					Analytics.TrackEvent("Start - Track your transactions Button Clicked");

					this.IsEnabled = false;
					await this.Navigation.PushAsync(new TrackYourTransaction());
				}
				catch
				{
				}

				// Placed after the try/catch so the page is re-enabled even when the push throws.
				this.IsEnabled = true;
			};

			btnLogin.Clicked += async (s, e) =>
			{
				try
				{
				Analytics.TrackEvent("Start - Login Button Clicked");

				this.IsEnabled = false;
				await this.Navigation.PushAsync(new LoginPage());
				}
				catch
				{
				}

				this.IsEnabled = true;
			};

			btnCreateAccount.Clicked += async (s, e) =>
			{
				try
				{
					Analytics.TrackEvent("Start - Signup Button Clicked");

					this.IsEnabled = false;
					var page = new SignupPage();
					page.InitializeData();
					await this.Navigation.PushAsync(page);
				}
				catch
				{

				}

				this.IsEnabled = true;
			};

			btnCheckRates.Clicked += async (s, e) =>
			{
				try
				{

					Analytics.TrackEvent("Start - Check Rate Button Clicked");

					this.IsEnabled = false;
					await this.Navigation.PushAsync(new CheckRatesPage());
				}
				catch
				{
				}

				this.IsEnabled = true;
			};
		}

		protected override void OnAppearing()
		{
			Analytics.TrackEvent("Start Page Appeared");

			if (!isOpened)
			{
				isOpened = true;
				scrollCount++;
				AutoSlide(scrollCount);
			}

		}

		bool backPressed = false;
		protected override bool OnBackButtonPressed()
		{
            try
            {
				// A second press within two seconds exits the app; a first press arms the flag and
				// shows a toast, but only on Android.
				if (backPressed)
				{

					AppServices.ExitApp();
				}
				else
				{
					if (Device.RuntimePlatform == Device.Android)
					{
						Toast.ShortMessage(AppResources.msgExitApp);
					}
					backPressed = true;
					CheckDoubleBackPress();
				}
			}
			catch
            {

            }
			// Returning true cancels the default back navigation in every case.
			return true;

		}

		private async void CheckDoubleBackPress()
		{
			await Task.Delay(2000);
			backPressed = false;
		}

		public void AutoSlide(int count)
		{
			Device.StartTimer(TimeSpan.FromSeconds(4), () =>
			{
                try
                {
					// A stale timer skips this: for example, a timer armed with count 5 does
					// nothing after a swipe raises scrollCount to 6.
					if (scrollCount == count && isOpened)
					{
						var slidePosition = carouselView.Position;
						// From position 2 the increment gives 3, which wraps to 0.
						if (++slidePosition == 3)
						{
							slidePosition = 0;
						}

						MainThread.BeginInvokeOnMainThread(() =>
						{
                            try
                            {
								carouselView.ScrollTo(slidePosition);
							}
							catch         
							{
                            }

						});
					}
				}
				catch
                {

                }



				// False makes the timer fire once; the resulting PositionChanged arms the next
				// one.
				return false;
			});
		}

		private void carouselView_PositionChanged(object sender, PositionChangedEventArgs e)
		{
			// change the carousel words after every four seconds
			if (scrollCount > 1000)
			{
				scrollCount = 0;
			}
			// Both manual swipes and auto-scrolls start a new generation, which restarts the
			// four-second wait.
			scrollCount++;
			AutoSlide(scrollCount);
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			isOpened = false;
		} 

    }
}
