/*
 * Collects a satisfaction rating, a message and an optional photo, then posts them to the server
 * as user feedback. The constructor wires three buttons: Upload runs SelectImage, which stores the
 * local path of a taken or picked photo in filePath, and Save runs AddFeedback once both inputs
 * validate. AddFeedback calls UploadPicture first when a photo is attached and keeps the returned
 * server name in uploadedImageName, so a retry after a failed feedback post reuses it instead of
 * uploading again. Added records a successful post, so a later Save only leaves the page.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : ContentPage
    {
        /// <summary>
        /// Local path of the attached photo, or empty when none; it is set by SelectImage and read
        /// by UploadPicture.
        /// </summary>
        public string filePath;
        /// <summary>
        /// Set after the server accepts the feedback; from then on Save only pops the page.
        /// </summary>
        public bool Added { get; set; }
        /// <summary>
        /// Server-side name returned by the image upload; empty until an upload succeeds.
        /// </summary>
        string uploadedImageName;

        public FeedbackPage()
        {
            InitializeComponent();

            // Sizes the image button from the screen width in device-independent units; e.g. a
            // 1080 px wide screen at density 3 is 360, minus 30 gives 330, times 0.27 gives about
            // 89.
            this.btnImgBorder.HeightRequest = ((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) - 30) * 0.27;

            btnCancel.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    await this.Navigation.PopAsync();
                }
                catch
                {
                    // Ignore
                }
                // Scrolling is turned off while a handler runs and turned back on afterwards, even
                // if navigation throws.
                scroll.IsEnabled = true;
            };

            btnUpload.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    SelectImage();
                }
                catch
                {
                    // Ignore
                }
                // SelectImage is async void, so this line runs once SelectImage reaches its first
                // await, not when the picker closes.
                scroll.IsEnabled = true;
            };

            btnSave.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Feedback - Save Button Clicked");
                    scroll.IsEnabled = false;
                    if (feeback.IsValid() && txtMessage.IsValid())
                    {
                        AddFeedback();
                        // Returning here leaves scrolling disabled; AddFeedback re-enables it when
                        // it finishes.
                        return;
                    }
                }
                catch
                {
                    // Ignore
                }
                // Reached when validation fails or a step throws, so the page stays usable.
                scroll.IsEnabled = true;
            };
        }

        private async void SelectImage()
        {
            try
            {
                // Clearing both values first means a cancelled or failed selection leaves no
                // attachment, and a new photo is always uploaded again.
                filePath = uploadedImageName = "";
                Analytics.TrackEvent("Feedback - Attach Image Button Clicked");
                lblbtnUpload.Text = AppResources.uploadFileorImage;
                if (await Utils.CheckMediaPermission())
                {
                    await CrossMedia.Current.Initialize();
                    MediaFile file;
                    // DisplayAlert returns true for the accept button (take a picture) and false
                    // for the other (pick one).
                    if (await DisplayAlert(AppResources.uploadImg, AppResources.takeOrPickImg, AppResources.takePicture, AppResources.pickPicture))
                    {
                        Analytics.TrackEvent("Feedback - Take Image Button Clicked");
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await DisplayAlert(AppResources.noCam, AppResources.noCamMsg, AppResources.ok);
                            return;
                        }
                        file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            RotateImage = false,
                            AllowCropping = false,
                            SaveMetaData = false,
                            DefaultCamera = CameraDevice.Rear,
                            Directory = "Images",
                            Name = "feedback.jpg"
                        });
                    }
                    else
                    {
                        Analytics.TrackEvent("Feedback - Select Image Button Clicked");
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.error, AppResources.pickNotSupported, AppResources.ok);
                            return;
                        }

                        file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            RotateImage = false
                        });
                    }
                    // A null file means the user cancelled the camera or picker.
                    if (file == null)
                    {
                        return;
                    }
                    // The label always shows this fixed name, even for a picked photo.
                    lblbtnUpload.Text = "feedback.jpg";
                    filePath = file.Path;
                    // Only the path is kept; the file is read again from that path in
                    // UploadPicture.
                    file.Dispose();
                }
            }
            catch
            {
                // Ignore
            }
        }

        private async void AddFeedback()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    if (!Added)
                    {
                        RestClient rest = new RestClient();
                        // Upload only when a photo is attached and it has not already been
                        // uploaded.
                        if (!string.IsNullOrWhiteSpace(filePath) && string.IsNullOrWhiteSpace(uploadedImageName))
                        {
                            uploadedImageName = await UploadPicture();
                            // UploadPicture returns an empty or null name on any failure and has
                            // already told the user, so the feedback is not sent.
                            if (string.IsNullOrWhiteSpace(uploadedImageName))
                            {
                                scroll.IsEnabled = true;
                                loader.IsVisible = false;
                                return;
                            }
                        }
                        // The upload name is sent as the file value, or an empty string when there
                        // is no photo.
                        Response response = JsonConvert.DeserializeObject<Response>(await rest.PostAsync("v2/user/feedback/add",
                            new { is_satisfied = feeback.Rating, message = txtMessage.Text, file = uploadedImageName ?? "" }));
                        // Code 1000 is treated as success here and in UploadPicture.
                        if (response.code == 1000)
                        {
                            Added = true;
                            await DisplayAlert(AppResources.success, response.message, AppResources.ok);
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            // Errors for the rating or message fields appear inline under those
                            // controls; a dialog is shown only when neither field has an error.
                            bool error = false;
                            //Validation Error
                            if (response.errors != null)
                            {
                                if (response.errors.ContainsKey("is_satisfied"))
                                {
                                    feeback.ErrorText = response.errors["is_satisfied"][0];
                                    feeback.IsErrorVisible = true;
                                    error = true;
                                }
                                if (response.errors.ContainsKey("message"))
                                {
                                    txtMessage.ErrorText = response.errors["message"][0];
                                    txtMessage.IsErrorVisible = true;
                                    error = true;
                                }
                            }
                            if (!error)
                            {
                                if (response.errors != null && response.errors.Count() > 0)
                                {
                                    // The first message of the first error entry replaces the
                                    // general message; e.g. an error on some other field is shown
                                    // in place of the server's summary.
                                    response.message = response.errors.Values.First()[0];
                                }
                                await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                            }
                        }
                    }
                    else
                    {
                        // Feedback was already accepted, so pressing Save again just leaves the
                        // page.
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    // Android shows a toast; the other platforms show an alert.
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Every path except the early return after a failed upload ends here, and that return
            // resets the same two controls itself.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        private async Task<string> UploadPicture()
        {
            try
            {
                RestClient rest = new RestClient();
                // The whole image is read into memory and sent under the document_image key.
                Dictionary<string, byte[]> dic = new Dictionary<string, byte[]>() { { "document_image", File.ReadAllBytes(filePath) } };
                Response response = JsonConvert.DeserializeObject<Response>(await rest.PostFileAsync("user/document/upload", dic));
                if (response.code == 1000)
                {
                    if (response.data != null)
                    {
                        // The data payload is serialized to text and parsed again into the typed
                        // upload response.
                        UploadDocResponse uploadDocResponse = JsonConvert.DeserializeObject<UploadDocResponse>(response.data.ToString());
                        // This can be null; AddFeedback treats null like an empty name.
                        return uploadDocResponse?.document_image;
                    }
                }
                else
                {
                    if (response.errors != null && response.errors.Count() > 0)
                    {
                        response.message = response.errors.Values.First()[0];
                    }
                    await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // An empty string means the upload failed, including a success code that came with no
            // data.
            return "";
        }
    }
}
