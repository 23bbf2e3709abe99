/*
 * Runs a page that adds a new identity document or, when IdDoc is set before it appears, shows an
 * existing one for update. The constructor wires the handlers: the pickers reload document types
 * and countries, choosing a type decides whether a back image is needed and lays out one or two
 * image slots, and the upload buttons check media permission before getting an image. OnAppearing
 * calls InitializeData while the country list is still null; that loads both lists and, in edit
 * mode, locks fields and calls FillData. The handlers share the fields file, fileBack, hasBack and
 * idTypes, and Save checks them before calling AddUpdateIdDocument.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewDocumentPage : ContentPage
    {
        /// <summary>
        /// Set to true when the selected type's upload mapping contains "back_side". It controls
        /// whether the back slot is visible and whether Save requires fileBack.
        /// </summary>
        bool hasBack = false;
        /// <summary>
        /// file holds the front image and fileBack the back image. Save needs file, and fileBack
        /// too when hasBack is true, unless IdDoc is set.
        /// </summary>
        MediaFile file, fileBack;        
        /// <summary>
        /// RegulaData holds the result of AppServices.ScanDocument in SelectImage and is cleared at
        /// the start of each new selection.
        /// </summary>
        DocumentData RegulaData, RegulaBackData;
        public byte[] RegulaBackDataImages { get; set; }
        UploadDocResponse uploadedDocs;
        /// <summary>
        /// Filled from Utils.GetIdTypes and refetched each time the type picker is clicked. The
        /// selection and image handlers look up the chosen type in it by id.
        /// </summary>
        List<IdType> idTypes;
        Response response;
        /// <summary>
        /// Passed to Utils.GetIdTypes on every load of the type list.
        /// </summary>
        public bool OnlyPrimary { get; set; }
        /// <summary>
        /// When set before the page appears, the page runs in edit mode: type, expiry and image
        /// inputs are locked and the fields are filled from it.
        /// </summary>
        public IdDocument IdDoc { set; get; }
        /// <summary>
        /// When set, the save button turns green and reads "next: " plus this page's title.
        /// </summary>
        public Page NextPage { get; set; }
        public bool Added { get; set; }
        /// <summary>
        /// When set, its send amount, receive amount and currency are shown in the txtData strip
        /// above the form.
        /// </summary>
        public SendDataPacket SendPacket { get; set; }

        public AddNewDocumentPage()
        {
            InitializeComponent();

            // The slot height is 35% of the screen width in device-independent units, minus 40.
            // For example, width 1080 at density 3 gives (360 - 40) * 0.35 = 112.
            btnImgBorder.HeightRequest = ((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) - 40) * 0.35;
            // Expiry must be tomorrow or later, and the issue date today or earlier. Both texts
            // are cleared so the pickers start empty.
            txtExpiryDate.MinimumDate = DateTime.Now.Date.AddDays(1);
            txtExpiryDate.Text = "";
            txtIssueDate.MaximumDate = DateTime.Now.Date;
            txtIssueDate.Text = "";

            // The restore lines sit outside the try, so the scroll and loader come back even when
            // fetching the types throws.
            txtDocType.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    idTypes = await Utils.GetIdTypes(OnlyPrimary);

                    if (idTypes != null)
                    {
                        // This mapping keeps group, while InitializeData prefers mask_group. A
                        // list reloaded from here can therefore group items differently.
                        txtDocType.ItemsList = idTypes.Select(i => new DataItem
                        {
                            id = i.id,
                            name = i.name,
                            group = i.group
                        }).ToList();
                    }
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtDocType.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    // With span 2 the front slot fills both columns. It drops to 1 when a back
                    // side is required, so front and back sit side by side.
                    int imageSpan = 2;
                    hasBack = false;
                    IdType selectedType = idTypes.Where(t => t.id == txtDocType.SelectedValue).FirstOrDefault();

                    // The guide popup and the required-field setup run only when adding. In edit
                    // mode the grids are just shown.
                    if (selectedType != null && IdDoc == null)
                    {
                        if (selectedType.message != null)
                        {
                            if (selectedType.message.upload_mapping.Contains("back_side"))
                            {
                                imageSpan = 1;
                                hasBack = true;
                            }

                            // After a 500 ms pause, the guide is pushed only when the modal stack
                            // is empty, so it never lands on top of another open modal.
                            await System.Threading.Tasks.Task.Delay(500);
                            if (Navigation.ModalStack.Count == 0)
                            {
                                await Navigation.PushModalAsync(new DocGuidePage
                                {
                                    ImageUrl = selectedType.message.image,
                                    Message = selectedType.message.text,
                                    Guidelines = Utils.IdDocGuides
                                });
                            }
                        }

                        SetReqFields(selectedType.validation);
                        gridImg.IsVisible = gridData.IsVisible = true;
                    }
                    else if (IdDoc != null)
                        gridImg.IsVisible = gridData.IsVisible = true;
                    else
                        gridImg.IsVisible = gridData.IsVisible = false;

                    // The same span goes on all four front-slot elements so they stay aligned in
                    // the grid.
                    btnImgBorder.SetValue(Grid.ColumnSpanProperty, imageSpan);
                    btnImgStack.SetValue(Grid.ColumnSpanProperty, imageSpan);
                    btnUpload.SetValue(Grid.ColumnSpanProperty, imageSpan);
                    img.SetValue(Grid.ColumnSpanProperty, imageSpan);

                    btnImg2Border.IsVisible = btnImg2Stack.IsVisible = btn2Upload.IsVisible = hasBack;

                    // img.Ratio is 2 in the two-sided layout and 1 in the single layout, and the
                    // border artwork is swapped to match.
                    if (hasBack)
                    {
                        img.Ratio = 2;
                        lblImg.Text = AppResources.front;

                        // A back image picked earlier stays on show, and its upload controls are
                        // hidden again after the line above made them visible.
                        if (fileBack != null)
                        {
                            imgBack.IsVisible = true;
                            btnImg2Border.IsVisible = btnImg2Stack.IsVisible = btn2Upload.IsVisible = false;
                        }

                        btnImgBorder.Source = "imgBorderBg.svg";
                    }
                    else
                    {
                        img.Ratio = 1;
                        imgBack.IsVisible = false;

                        lblImg.Text = AppResources.uploadImg;
                        btnImgBorder.Source = "uploadImageBorder.svg";
                    }
                }
                catch { }
            };

            // Country ids are iso_numeric_code values. FillData matches the same code against the
            // document's issuance country.
            txtDeliveryCountry.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var countries = await Utils.GetAllCountries();

                    if (countries != null)
                    {
                        txtDeliveryCountry.ItemsList = countries.Select(c => new DataItem
                        {
                            id = c.iso_numeric_code,
                            name = c.name
                        }).ToList();
                    }
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // The permission check comes first. SelectImage is async void, so the handler does not
            // wait for the image to be chosen.
            btnUpload.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Id Doc Page - Take/Pick Image Button Clicked");

                    if (await Utils.CheckMediaPermission())
                    {
                        SelectImage();
                    }
                }
                catch { }
            };

            btn2Upload.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Id Doc Page - Take/Pick Image Back Button Clicked");

                    if (await Utils.CheckMediaPermission())
                    {
                        SelectBackImage();
                    }
                }
                catch { }
            };

            // The type must be valid before the images are checked, and the images before the text
            // fields.
            btnSave.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Document Page - Add Document Button Clicked");

                    loader.IsVisible = true;
                    scroll.IsEnabled = false;

                    if (txtDocType.IsValid())
                    {
                        // Passes when the front image exists and, if a back is required, the back
                        // too, or always in edit mode. Example: hasBack true, file set, fileBack
                        // null fails and shows errorBackImg.
                        if ((file != null && (!hasBack || fileBack != null)) || IdDoc != null)
                        {
                            if (txtDocNo.IsValid() && txtIssueDate.IsValid() &&
                                txtExpiryDate.IsValid() && txtDeliveryCountry.IsValid() && txtIssuingAuthority.IsValid())
                            {
                                // This return skips the restore lines below, so the loader stays
                                // visible and scrolling stays disabled while AddUpdateIdDocument
                                // runs.
                                AddUpdateIdDocument();
                                return;
                            }
                        }
                        else
                        {
                            // The generic message is used for one-sided types. For two-sided types
                            // a missing front is reported before a missing back.
                            var message = AppResources.imgReq;
                            if (hasBack && file == null)
                                message = AppResources.errorFrontImg;
                            else if (hasBack && fileBack == null)
                                message = AppResources.errorBackImg;

                            await DisplayAlert(AppResources.error, message, AppResources.ok);
                        }
                    }
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        protected override void OnAppearing()
        {
            if (IdDoc != null)
                Analytics.TrackEvent("Update ID Document Page Appeared");
            else
                Analytics.TrackEvent("Add ID Document Page Appeared");

            // Once a load succeeds the country list is set, so returning to this page does not
            // reload. A failed load leaves it null and retries on the next appearance.
            if (txtDeliveryCountry.ItemsList == null)
                InitializeData();
        }

        private async void InitializeData()
        {
            try
            {
                loader.IsVisible = true;
                scroll.IsEnabled = false;

                if (NextPage != null)
                {
                    btnSave.BackgroundColor = (Color)Application.Current.Resources["sybefenGreen"];
                    btnSave.Text = AppResources.next + ": " + NextPage.Title;
                }

                if (SendPacket != null)
                {
                    txtData.SendAmount = SendPacket.SendAmount;
                    txtData.RecAmount = SendPacket.RecAmount;
                    txtData.RecCcy = SendPacket.RecCurrency;
                    stackData.IsVisible = true;
                    imgBg.VerticalOptions = LayoutOptions.EndAndExpand;
                    imgTop.IsVisible = true;
                }

                if (IdDoc != null)
                {
                    try
                    {
                        // The stored date is parsed as yyyy-MM-dd. An expired document disables
                        // Save, and setting min and max to the same date pins the picker. A parse
                        // failure skips this step and keeps the constructor's limits.
                        DateTime expiryDate = DateTime.ParseExact(IdDoc.document_expiry_date, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                        if (expiryDate < DateTime.Now)
                        {
                            btnSave.BackgroundColor = (Color)Application.Current.Resources["sybefenLightGray"];
                            btnSave.IsEnabled = false;
                        }

                        txtExpiryDate.MinimumDate = expiryDate;
                        txtExpiryDate.MaximumDate = expiryDate;
                    }
                    catch { }

                    imgStack.IsVisible = txtExpiryDate.Enabled = false;
                    txtDocType.Enabled = false;

                    txtPageTitle.Text = AppResources.editID;
                    btnSave.Text = AppResources.updateAndSave;
                    btnImgBorder.IsVisible = btnImgStack.IsVisible = btnUpload.IsVisible = false;
                    btnUpload.IsEnabled = false;
                }

                // Types load here with mask_group preferred over group. ShowPopup then opens the
                // picker at once, including in edit mode.
                idTypes = await Utils.GetIdTypes(OnlyPrimary);

                if (idTypes != null)
                {
                    txtDocType.ItemsList = idTypes.Select(i => new DataItem
                    {
                        id = i.id,
                        name = i.name,
                        group = (i.mask_group) ?? (i.group)
                    }).ToList();

                    txtDocType.ShowPopup();
                }

                var countries = await Utils.GetAllCountries();

                if (countries != null)
                {
                    txtDeliveryCountry.ItemsList = countries.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.name
                    }).ToList();
                }

                // FillData runs only after both lists have loaded, because it looks up display
                // names in idTypes and Utils.AllCountries.
                if (IdDoc != null)
                    FillData();
            }
            catch { }

            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Copies IdDoc into the form fields and hides the image upload controls. Type and country
        /// names come from id lookups, and the country name is null when no code matches.
        /// </summary>
        void FillData()
        {
            try
            {
                btnImgBorder.IsVisible = btnImgStack.IsVisible = imgStack.IsVisible = false;

                txtDocType.Text = idTypes.Where(n => n.id == IdDoc.document_type).Select(n => n.name).FirstOrDefault();
                
                txtDocNo.Text = IdDoc.document_no;
                txtIssueDate.Text = IdDoc.document_issuance_date;
                txtExpiryDate.Text = IdDoc.document_expiry_date;

                txtDeliveryCountry.Text = Utils.AllCountries.Where(n => n.iso_numeric_code == IdDoc.document_issuance_country).Select(n => n.name).FirstOrDefault();
                txtIssuingAuthority.Text = IdDoc.document_issuance_authority;

                txtDocType.Text = idTypes.Where(n => n.id == IdDoc.document_type).Select(n => n.name).FirstOrDefault() ?? "";

                img.IsVisible = true;
            }
            catch { }
        }

        /// <summary>
        /// Clears the previous front image and scan result first and shows the empty slot, so a
        /// cancelled or failed selection leaves no front image set.
        /// </summary>
        private async void SelectImage()
        {
            try
            {
                RegulaData = null;
                uploadedDocs = null;
                file = null;

                img.IsVisible = false;
                // 114 is the placeholder height for the empty slot. Setting -1 later returns the
                // image to automatic sizing.
                img.HeightRequest = 114;
                btnImgBorder.IsVisible = btnImgStack.IsVisible = true;
                    
                await CrossMedia.Current.Initialize();

                var selectedType = idTypes.Where(t => t.id == txtDocType.SelectedValue).FirstOrDefault();

                // Types marked scan_only go straight to the camera. Otherwise the alert returns
                // true for take picture and false for pick picture.
                bool photoFromCamera = selectedType?.scan_only ?? false;

                if (!photoFromCamera)
                    photoFromCamera = await DisplayAlert(
                        AppResources.uploadImg, AppResources.takeOrPickImg,
                        AppResources.takePicture, AppResources.pickPicture);

                if (photoFromCamera)
                {
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await DisplayAlert(AppResources.noCam, AppResources.noCamMsg, AppResources.ok);
                        return;
                    }

                    // Only the "Proof of Identification" group goes through ScanDocument. A null
                    // result, or any other group, falls back to a plain camera photo.
                    if (selectedType?.group == "Proof of Identification")
                        RegulaData = await AppServices.ScanDocument();

                    if (RegulaData == null)
                    {
                        file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            RotateImage = false,
                            AllowCropping = false,
                            SaveMetaData = false,
                            DefaultCamera = CameraDevice.Rear,
                            Directory = "Images",
                            Name = "idDocument.jpg"
                        });
                    }
                    else if (RegulaData.Images.ContainsKey("document_image"))
                    {
                        // The stream factory builds a new MemoryStream over the scanned bytes on
                        // each call, so the image can be read more than once. If the scan has no
                        // "document_image" entry, file stays null and the method returns below.
                        file = new MediaFile(Guid.NewGuid().ToString() + ".jpeg", () => new MemoryStream(RegulaData.Images["document_image"]));
                        FillRegulaData(RegulaData.Fields);
                    }

                    if (file == null)
                        return;

                    img.HeightRequest = -1;
                    img.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                }
                else
                {
                    // Gallery picks for "Proof of Identification" allow images only. Other groups
                    // use the file picker, which also accepts PDFs.
                    if (selectedType?.group == "Proof of Identification")
                    {
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.oops, AppResources.pickNotSupported, AppResources.ok);
                            return;
                        }

                        file = await CrossMedia.Current.PickPhotoAsync(
                            new PickMediaOptions { RotateImage = false });

                        if (file == null)
                            return;

                        img.HeightRequest = -1;
                        img.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    else
                    {
                        string[] fileTypes = null;

                        // Android filters by MIME type and iOS by uniform type identifier. On any
                        // other platform fileTypes stays null.
                        if (Device.RuntimePlatform == "Android")
                            fileTypes = new string[] { "image/*", "application/pdf" };
                        else if (Device.RuntimePlatform == "iOS")
                            fileTypes = new string[] { "public.image", "com.adobe.pdf" };

                        var fileData = await CrossFilePicker.Current.PickFile(fileTypes);

                        if (fileData == null)
                            return;

                        string fileName = fileData.FileName;

                        img.HeightRequest = -1;

                        // A name ending in "pdf" shows a placeholder icon instead of a preview,
                        // because the stream is not an image.
                        if (fileName.EndsWith("pdf"))
                        {
                            img.Source = "pdfImg.png";
                        }
                        else
                        {
                            img.Source = ImageSource.FromStream(() => { return fileData.GetStream(); });
                        }

                        // Wrapping the picked file as a MediaFile lets Save treat it the same way
                        // as a camera or gallery image.
                        file = new MediaFile(fileName, () => { return fileData.GetStream(); });
                    }
                }

                // Reached only when an image was obtained: the empty-slot controls are hidden and
                // the preview is shown.
                btnImgBorder.IsVisible = btnImgStack.IsVisible = false;
                img.IsVisible = true;
            }
            catch { }
        }
    }
}
