/*
 * Shows the bank details a customer needs for a deposit transfer. Setters write the transaction
 * code, amount and currency into labels, and IsFinal is stored on the toolbar. On first appearance
 * the page loads the deposit banks once and adds one BankDetails view per bank while a loader is
 * shown. A canvas draws a dashed vertical separator, which is repainted when a picker selection
 * changes. Tap handlers log an analytics event and then open WhatsApp, open an email, or copy the
 * transaction code; back navigation goes to the root page when IsFinal is true and back one page
 * otherwise.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using System.Net.Http;
using Newtonsoft.Json;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Diacritics.Extensions;
using Plugin.Media.Abstractions;
using Plugin.Media;
using System.Net.Http.Headers;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using ValdaVex.Views;
using Xamarin.Essentials;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankTransferDetailsPage : ContentPage
    {
        /// <summary>
        /// Set by InitializeData before its first await, so if OnAppearing runs again while
        /// loading, it does not start a second load or add duplicate bank views.
        /// </summary>
        public bool IsInitialized { get; set; }
        /// <summary>
        /// Has no backing field of its own and reads and writes toolbar.IsFinal, so it can only be
        /// used after InitializeComponent has run.
        /// </summary>
        public bool IsFinal { get { return toolbar.IsFinal; } set { toolbar.IsFinal = value; } }
        /// <summary>
        /// Also fills the {transCode} placeholder of the heading with the code.
        /// </summary>
        public string TransCode { set { lblTransCode.Text = value; lblTransactionCode.Text = AppResources.transactionCodeFor.Replace("{transCode}", value); } }
        public string Amount { set { lblAmount.Text = value; } }
        public string Currency { set { lblCcy.Text = value; } }
        public BankTransferDetailsPage()
        {
            InitializeComponent();
        }
	
		private void OnPickerSelectedIndexChanged(object sender, EventArgs args)
        {
            try
            {
                if (canvasView != null)
                {
                    // Queues a repaint, which runs OnCanvasViewPaintSurface.
                    canvasView.InvalidateSurface();
                }
            }
            catch
            {
            }
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            try
            {
                SKImageInfo info = args.Info;
                SKSurface surface = args.Surface;
                SKCanvas canvas = surface.Canvas;

                // Clears first so that repeated paints do not draw strokes on top of each other.
                canvas.Clear();

                // The dash pattern is 17 units on and 17 off, a period of 34; a phase of 20 starts
                // inside the gap, so the line begins with 14 units of gap and then a dash.
                SKPaint paint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColor.Parse("#E2E2E2"),
                    StrokeWidth = 7f,
                    StrokeCap = SKStrokeCap.Butt,
                    PathEffect = SKPathEffect.CreateDash(new float[] { 17, 17 }, 20)
                };

                var path = new SKPath();
                // The line runs along x = 0, the left edge; the 7-unit stroke is centred on it, so
                // only about 3.5 units show inside the canvas.
                path.MoveTo(0 , 0);
                path.LineTo(0, info.Height);

                // draw lines
                canvas.DrawPath(path, paint);
            }
            catch
            {
            }
        }

		private async void WhatsApp_Tapped(object sender, EventArgs e)
		{
		    try
			{
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Bank Transfer Details - Whatsapp Button Clicked");
                await Launcher.OpenAsync($"whatsapp://send?phone=447700900123");
			}
			catch {}
		}
		

		private async void Email_Tapped(object sender, EventArgs e)
		{
		    try
			{
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Bank Transfer Details - Email Button Clicked");
                await Launcher.OpenAsync("mailto:deposits@remit.example?subject=Deposit");
			}
			catch {}
		}
		
        protected override void OnAppearing()
        {
			Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Bank Transfer Details page Appeared");
            base.OnAppearing();
            // Banks load once per page instance, and later appearances keep the views already
            // added.
            if (!IsInitialized)
            {
                InitializeData();
            }
        }

        async void InitializeData()
        {
            try
            {
                IsInitialized = true;
                loader.IsVisible = true;
                var banks = await ValdaVex.Helpers.Utils.GetDepositBanks();
                foreach (var bank in banks)
                {
                    var branches = new BankDetails
                    {
                        Bank = bank.bank_name,
                        Currency = bank.currency,
                        IBAN = bank.iban,
                        AccountNumber = bank.account_number,
                        SWIFT = bank.swift_code,
                        Beneficiary = bank.account_title
                    };
                    // Adds one view per bank in the order returned; an empty result leaves the
                    // stack empty.
                    banksStack.Children.Add(branches);
                }

            }
            catch
            {
            }
            // Runs after both success and a caught exception, so the loader is always hidden
            // afterwards.
            loader.IsVisible = false;
        }

        protected override bool OnBackButtonPressed()
        {
	        try
	        {
		        if (IsFinal)
		        {
			        Navigation.PopToRootAsync();
		        }
		        else
		        {
			        Navigation.PopAsync();
		        }
	        }
	        catch {}
	        // Returning true marks the press as handled, so the default back action does not pop a
	        // second page.
	        return true;
        }
		
		async void TransactionCode_Tapped(object sender, EventArgs e)
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Bank Transfer Page - Click to Copy Button Clicked");
                // Copies the label text set through TransCode.
                await Clipboard.SetTextAsync(lblTransCode.Text);
				// The toast is shown only on Android; other platforms show no confirmation.
				if (Device.RuntimePlatform == "Android")
				{
					ValdaVex.Helpers.Toast.LongMessage(AppResources.copiedToClipboard);
				}
			}
            catch {}
        }
    }
}
