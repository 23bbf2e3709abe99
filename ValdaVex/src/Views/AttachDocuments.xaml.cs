/*
 * Shows a message page that offers to attach a document, proceed or close. Callers set the
 * caption, image and button visibility through setters before showing it. Each button handler
 * blocks input while its navigation is awaited, ignores any navigation exception, then re-enables
 * input.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.Views;
using PhoneNumbers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Controls;
using ValdaVex.Interfaces;
using Plugin.FirebasePushNotification;
using Diacritics.Extensions;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachDocuments : ContentPage
    {
        public string PageTitle
        {
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    lblCaption.Text = value;
            }
        }

        public string Logo
        {
            set
            {
                // The fallback image applies only if the caption already holds that exact text, so
                // PageTitle must be set before Logo.
                if (!string.IsNullOrWhiteSpace(value))
                    img.Source = value;
                else if (lblCaption.Text == "Airtime Topup Limit has been reached") img.Source = "limitReached.svg";
            }
        }
        /// <summary>
        /// When set, Proceed and Attach both lead forward to this page; when null, Proceed returns
        /// to the previous page.
        /// </summary>
        public Page NextPage { get; set; }

        public SendDataPacket SendPacket { get; set; }

        public bool ShowBtns
        {
            set
            {
                btnAttachDoc.IsVisible = value;
                btnProceed.IsVisible = value;
            }
        }

        public AttachDocuments(string msg)
        {
            InitializeComponent();

            txtMsg.Text = msg;
            btnProceed.Clicked += async (s, e) => { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    if (NextPage != null)
                    {
                        await Navigation.PushAsync(NextPage);
                        // Removing this page after the push leaves the next page in its place, so
                        // going back skips this message.
                        Navigation.RemovePage(this);
                    }
                    else
                    {
                        // Saves whether Proceed was visible in a shared flag before going back.
                        Utils.IsReadCompNote = btnProceed.IsVisible;
                        await Navigation.PopAsync();
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false; };

            btnAttachDoc.Clicked += async (s, e) => { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    if (NextPage == null) Utils.IsReadCompNote = btnProceed.IsVisible;
                    // Passes NextPage and SendPacket on so the document page can continue the same
                    // flow.
                    await Navigation.PushAsync(new AddNewDocumentPage { NextPage = NextPage, SendPacket = SendPacket });
                    Navigation.RemovePage(this);
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false; 
            };

            btnClose.Clicked += async (s, e) => {
                try
                {
                    // Disabling the whole page blocks repeated taps while the pop is awaited.
                    IsEnabled = false;
                    await Navigation.PopAsync();
                }
                catch { }
                IsEnabled = true; };
        }
    }
}
