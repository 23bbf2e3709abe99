/*
 * Shows the signed-in user's summary (name, client code, currency, wallet balance, profile
 * picture) and opens account, support and legal pages. The constructor wires each button to log an
 * analytics event, push a page and keep the scroll view disabled while the push is awaited.
 * OnAppearing calls InitializeData, which fills the labels from Utils.User and fetches the wallet
 * balance once, caching it in balance and IsPromotion for RewardPage. A profile picture goes from
 * ProfileImage_Tapped to SelectImage, which stores the local path under the key client_code +
 * "_ProfilePic". UpdateProfilePic then uploads it through UploadPicture and posts the returned
 * name, with uploadedImageName shared between them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Client;
using ValdaVex.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;
using ValdaVex.Helpers;
using Plugin.FilePicker.Abstractions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ValdaVex.Controls;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorePage : ContentPage
    {
        /// <summary>
        /// Stays null until a wallet fetch returns a result. Once set, InitializeData stops
        /// fetching for the life of this page instance.
        /// </summary>
        private double? balance;
        /// <summary>
        /// Server-side file name returned by UploadPicture. An empty value makes UpdateProfilePic
        /// upload again. A non-empty value makes it reuse the name without uploading.
        /// </summary>
        private string uploadedImageName;
        /// <summary>
        /// Set together with balance from the wallet response and forwarded to RewardPage.
        /// </summary>
        public bool IsPromotion { get; set; }
        public MorePage()
        {
            InitializeComponent();
            // Every navigation handler below follows this shape. The re-enable sits after the
            // empty catch, so the scroll view comes back whether or not the push throws.
            btnPersonalData.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Personal Data Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new PersonalDataPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnNumber.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Mobile Number Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new ChangeNumberPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnCards.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("My Cards Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new CardsPage() { ShowOnly = true });
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnAddress.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Address Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new AddressPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnIdentityDocuments.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Identity Documents Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new IdentityDocuments());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnSettings.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Settings Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new SettingsPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnRewards.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Rewards Button Clicked");
                    // balance can still be null here if the wallet fetch has not finished or
                    // returned nothing, so RewardPage receives it as a nullable value.
                    await Navigation.PushAsync(new RewardPage() { Balance = balance, IsPromotion = IsPromotion });
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnInviteFriend.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Invite a Friend Button Clicked");
                    await Navigation.PushAsync(new InviteaFriend());
                }
                catch { }
                scroll.IsEnabled = true;
            };
            btnRemitance.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Invite a Friend Button Clicked");
                    await Navigation.PushAsync(new RemittanceCertificatePage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnMessage.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Message Button Clicked");
                    await Navigation.PushAsync(new MessagesPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };

            btnSupport.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Support Button Clicked");
                    await Navigation.PushAsync(new SupportPage());
                }
                catch (Exception)
                {

                }
                scroll.IsEnabled = true;
            };
            btnFeedback.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Feedback Button Clicked");
                    await Navigation.PushAsync(new FeedbackPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };
            btnAbout.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("About Button Clicked");
                    // Only NetworkAccess.Internet counts as online. Any other access level takes
                    // the offline branch: a toast on Android, a modal alert on other platforms.
                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        await Navigation.PushAsync(new WebViewPage()
                        {
                            PageTitle = AppResources.aboutUs
                        });
                    }
                    else
                    {
                        if (Device.RuntimePlatform == Device.Android)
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

                }
                scroll.IsEnabled = true;
            };

            btnPrivacy.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Privacy Button Clicked");
                    // Same connectivity gate as the About button; only the page title differs.
                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        await Navigation.PushAsync(new WebViewPage()
                        {
                            PageTitle = AppResources.privacyPolicy
                        });
                    }
                    else
                    {
                        if (Device.RuntimePlatform == Device.Android)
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

                }
                scroll.IsEnabled = true;
            };

            btnTerms.Clicked += async (s, e) => {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Terms Button Clicked");
                    // Same connectivity gate again, with the terms title.
                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        await Navigation.PushAsync(new WebViewPage()
                        {
                            PageTitle = AppResources.termsandConditions
                        });
                    }
                    else
                    {
                        if (Device.RuntimePlatform == Device.Android)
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

                }
                scroll.IsEnabled = true;
            };
            btnLogout.Clicked += async (s, e) => {
                try
                {
                    Analytics.TrackEvent("Logout Clicked");
                    scroll.IsEnabled = false;
                    // StartPage is shown modally inside its own NavigationPage first, and only
                    // then is this stack popped to its root underneath it.
                    await Navigation.PushModalAsync(new NavigationPage(new StartPage()));
                    await Navigation.PopToRootAsync();
                }
                catch { }
                scroll.IsEnabled = true;
            };
        }

        /// <summary>
        /// Runs on every appearance, so the labels refresh each time the user returns to this page.
        /// The wallet request repeats only while balance is still null.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                Analytics.TrackEvent("More Page Appeared");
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
                // Falls back to false when the user or its otp object is missing.
                btnNumber.IsVerified = Utils.User?.otp?.isVerifed ?? false;
                // The storage key is the client code plus "_ProfilePic". With no user, the null
                // code concatenates as empty and the key is just "_ProfilePic".
                if (!string.IsNullOrEmpty(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic")))
                {
                    profilePic.Source = ImageSource.FromFile(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic"));
                }

                lblName.Text = Utils.User?.name;
                lblCustomerCode.Text = Utils.User?.client_code;
                lblCcy.Text = Utils.User?.currency;
                // Example: on first appearance balance is null, so the wallet is fetched. A
                // response with total_balance null gives 0.00. A null response leaves balance
                // null, so the next appearance tries again.
                if (balance == null)
                {
                    var walletBalance = await Utils.GetWalletBalance();
                    if (walletBalance != null)
                    {
                        balance = walletBalance.total_balance ?? 0.00;
                        IsPromotion = walletBalance.wallet_promotion ?? false;
                    }
                }
                // Plain double formatting with no fixed decimals: 0.00 shows as "0" and 12.50 as
                // "12.5".
                if (balance != null) { lblWalletAmount.Text = balance.ToString(); }
                // A locally stored picture combined with an empty server-side picture field
                // triggers UpdateProfilePic again. Until a profile update succeeds, each
                // appearance repeats the attempt.
                if (!string.IsNullOrEmpty(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic")))
                {
                    if (string.IsNullOrWhiteSpace(Utils.User?.user_profile_picture))
                    {
                        // UpdateProfilePic is async void and is not awaited, so InitializeData
                        // returns while the upload may still be running.
                        UpdateProfilePic();
                    }
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// SelectImage runs only when the media permission check returns true. A denial leaves the
        /// page unchanged.
        /// </summary>
        private async void ProfileImage_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("More Page - Change Picture Button Clicked");
                if (await Utils.CheckMediaPermission())
                {
                    SelectImage();
                }
            }
            catch
            {

            }
        }
        private async void SelectImage()
        {
            MediaFile file = null;
            try
            {
                // Clearing the previous server name forces UpdateProfilePic to upload the newly
                // chosen image instead of reusing an old name.
                uploadedImageName = "";
                await CrossMedia.Current.Initialize();
                // The accept button (take picture) yields true. The cancel button (pick picture)
                // yields false, so any answer other than accept goes to the gallery path.
                if (await DisplayAlert(AppResources.uploadImg, AppResources.takeOrPickImg, AppResources.takePicture, AppResources.pickPicture))
                {
                    // Both camera presence and photo-capture support are required. Otherwise the
                    // user is told and nothing is stored.
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await DisplayAlert(AppResources.noCam, AppResources.noCamMsg, AppResources.ok);
                        return;
                    }
                    var options = new StoreCameraMediaOptions()
                    {
                        RotateImage = false,
                        AllowCropping = false,
                        SaveMetaData = false,
                        DefaultCamera = CameraDevice.Front
                    };
                    // Captured photos are written as profile.jpg in an "Images" directory, using
                    // the front camera without rotation, cropping or metadata.
                    options.Directory = "Images";
                    options.Name = "profile.jpg";
                    file = await CrossMedia.Current.TakePhotoAsync(options);

                }
                else
                {

                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        await DisplayAlert(AppResources.oops, AppResources.pickNotSupported, AppResources.ok);
                        return;
                    }
                    file = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                    {
                        RotateImage = false,
                    });
                }
                // A null file means no photo came back from camera or gallery. The stored path and
                // the picture stay as they were.
                if (file == null)
                    return;

                // The path is saved before the MediaFile is disposed. Both the image source and
                // the later upload read the file by this stored path, not through the MediaFile
                // object.
                Utils.SetStorage(Utils.User?.client_code + "_ProfilePic", file.Path);

                profilePic.Source = ImageSource.FromFile(file.Path);
                file.Dispose();
                // At this point the storage key holds the new path and uploadedImageName is empty,
                // so UpdateProfilePic uploads the new file.
                UpdateProfilePic();
            }
            catch
            {

            }
        }
        private async void CustomerCode_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("More - Click to Copy Button Clicked");
                // Copies the raw client code. Confirmation is shown only on Android, as a toast.
                await Clipboard.SetTextAsync(Utils.User?.client_code);
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.copiedToClipboard);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Two requests in sequence: UploadPicture sends the file bytes and returns a server name,
        /// then that name is posted to the profile update endpoint. Nothing happens without
        /// NetworkAccess.Internet.
        /// </summary>
        private async void UpdateProfilePic()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var client = new RestClient();
                    // Uploads only when a local path is stored and no server name is held yet. If
                    // the upload succeeded but the profile update failed, a later call skips
                    // straight to the update with the saved name.
                    if (!string.IsNullOrWhiteSpace(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic")) && string.IsNullOrWhiteSpace(uploadedImageName))
                    {
                        uploadedImageName = await UploadPicture();
                    }
                    // UploadPicture returns "" or null on failure, so the update request is
                    // skipped and uploadedImageName stays empty for the next attempt.
                    if (string.IsNullOrWhiteSpace(uploadedImageName))
                        return;
                    var request = new Request<string>(uploadedImageName);
                    var look_up_result = await client.PostAsync("v2/user/profile/update", request);
                    var look_up_resp = JsonConvert.DeserializeObject<Response>(look_up_result);
                    // Response code 1000 is the success value checked here and in UploadPicture.
                    // Only then is the cached user's picture field set, which stops InitializeData
                    // from retrying.
                    if (look_up_resp.code == 1000)
                    {
                        if (Utils.User != null)
                            Utils.User.user_profile_picture = uploadedImageName;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads the whole stored file into memory and posts it under the form key
        /// "document_image". Returns the server's document_image value on code 1000 with data
        /// present. Returns "" on any other code, missing data or exception, and can return null if
        /// the nested response or its field is null.
        /// </summary>
        private async Task<string> UploadPicture()
        {
            try
            {
                var client = new RestClient();
                var files = new Dictionary<string, byte[]>()
                {
                    {"document_image", System.IO.File.ReadAllBytes(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic"))}
                };
                var look_up_result = await client.PostFileAsync("user/document/upload", files);
                Response look_up_resp = JsonConvert.DeserializeObject<Response>(look_up_result);
                if (look_up_resp.code == 1000)
                {
                    if (look_up_resp.data != null)
                    {
                        // data is turned back into a JSON string and parsed again as
                        // UploadDocResponse to pull out the stored file name.
                        var signup = JsonConvert.DeserializeObject<UploadDocResponse>(look_up_resp.data.ToString());
                        return signup?.document_image;
                    }

                }
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so the default back action does not
        /// run. Instead the stack is popped to its root.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The pop is not awaited, so the try only covers exceptions thrown before its task
                // starts running.
                Navigation.PopToRootAsync();
            }
            catch { }
            return true;
        }
    }
}
