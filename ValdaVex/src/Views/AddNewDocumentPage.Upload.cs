/*
 * Fills the add-document form from scanned document data, uploads the document images, and then
 * posts either a new document or an update to an existing one. SetReqFields runs first: it decides
 * which input fields are visible, and FillRegulaData and AddUpdateIdDocument both check that
 * visibility before they read or write a field. SelectBackImage sets fileBack, RegulaBackData and
 * RegulaBackDataImages, and UploadPicture and GetRegulaFields later read them. AddUpdateIdDocument
 * keeps its results in the page fields Added, response and uploadedDocs, so a later call can reuse
 * an earlier upload or an earlier successful response. After a success it updates the shared lists
 * in Utils and moves to NextPage or back.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{

    public partial class AddNewDocumentPage : ContentPage
    {
        /// <summary>
        /// Copies recognised values into the visible form fields by matching each field type name.
        /// Where a field has both a visual-zone text and an MRZ text, the visual-zone text wins.
        /// SetReqFields calls this without awaiting it, so the country lookup can finish and set
        /// the country text after SetReqFields has returned.
        /// </summary>
        private async void FillRegulaData(List<DataField> fields)
        {
            try
            {
                // If a field's VisualZone or MRZ is null, reading its Text throws here. The empty
                // catch then ends the loop, and every later field in the list stays unfilled.
                foreach (DataField data in fields)
                {
                    if (data.FieldType.Equals("Issuing State Code") && txtDeliveryCountry.IsVisible)
                    {
                        // Both zone texts are matched against each country's iso3_code, and the
                        // name of the first matching country is used. If nothing matches,
                        // FirstOrDefault gives null and the country text is cleared.
                        var countries = await Utils.GetAllCountries();
                        txtDeliveryCountry.Text = countries.Where(c => (new string[] { data?.VisualZone?.Text, data?.MRZ?.Text }).Contains(c.iso3_code)).Select(c => c.name).FirstOrDefault();
                    }
                    else if (data.FieldType.Equals("Document Number") && txtDocNo.IsVisible)
                    {
                        // If both texts are empty the field keeps its current text. The same rule
                        // applies to the expiry, issue date and authority fields below.
                        if (!string.IsNullOrEmpty(data.VisualZone.Text))
                        {
                            txtDocNo.Text = data.VisualZone.Text;
                        }
                        else if (!string.IsNullOrEmpty(data.MRZ.Text))
                        {
                            txtDocNo.Text = data.MRZ.Text;
                        }
                    }
                    else if (data.FieldType.Equals("Date of Expiry") && txtExpiryDate.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(data.VisualZone.Text))
                        {
                            txtExpiryDate.Text = data.VisualZone.Text;
                        }
                        else if (!string.IsNullOrEmpty(data.MRZ.Text))
                        {
                            txtExpiryDate.Text = data.MRZ.Text;
                        }
                    }
                    else if (data.FieldType.Equals("Date of Issue") && txtIssueDate.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(data.VisualZone.Text))
                        {
                            txtIssueDate.Text = data.VisualZone.Text;
                        }
                        else if (!string.IsNullOrEmpty(data.MRZ.Text))
                        {
                            txtIssueDate.Text = data.MRZ.Text;
                        }
                    }
                    else if (data.FieldType.Equals("Issuing authority") || data.FieldType.Equals("Authority"))
                    {
                        if (txtIssuingAuthority.IsVisible)
                        {
                            if (!string.IsNullOrEmpty(data.VisualZone.Text))
                            {
                                txtIssuingAuthority.Text = data.VisualZone.Text;
                            }
                            else if (!string.IsNullOrEmpty(data.MRZ.Text))
                            {
                                txtIssuingAuthority.Text = data.MRZ.Text;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends the form to the server when a network is available. On success it either updates
        /// IdDoc in place or adds a new entry to Utils.IdDocs, then navigates. On failure it shows
        /// the server's errors, either under the matching fields or in an alert. If Added is
        /// already true, nothing is posted and the stored response from the earlier call drives
        /// navigation again.
        /// </summary>
        private async void AddUpdateIdDocument()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // The document group is looked up from the selected document type id. If no
                    // type matches, group is null.
                    string group = idTypes.Where(t => t.id == txtDocType.SelectedValue).Select(t => t.group).FirstOrDefault();
                    // Hidden fields are sent as empty strings, not as whatever text they still
                    // hold.
                    IdDocument request = new IdDocument
                    {
                        document_no = txtDocNo.IsVisible ? txtDocNo.Text : "",
                        document_type = txtDocType.SelectedValue,
                        document_expiry_date = txtExpiryDate.IsVisible ? txtExpiryDate.Text : "",
                        document_issuance_date = txtIssueDate.IsVisible ? txtIssueDate.Text : "",
                        document_issuance_country = txtDeliveryCountry.IsVisible ? txtDeliveryCountry.SelectedValue : "",
                        document_issuance_authority = txtIssuingAuthority.IsVisible ? txtIssuingAuthority.Text : "",
                        group = group
                    };
                    string returnValue;
                    if (!Added)
                    {
                        string subURL = "user/document/add";
                        ValdaVex.Client.RestClient client = new ValdaVex.Client.RestClient();
                        // A non-null IdDoc means an existing document is being edited. Its id and
                        // primary flag are carried over, the update path is used, and no images
                        // are uploaded.
                        if (IdDoc != null)
                        {
                            request.document_id = IdDoc.document_id;
                            request.document_is_primary = IdDoc.document_is_primary;
                            subURL = "user/document/udpate";
                        }
                        else
                        {
                            // uploadedDocs is cached on the page. If an earlier add uploaded the
                            // images but the post then failed, a retry reuses them without
                            // uploading again.
                            if (uploadedDocs == null)
                            {
                                uploadedDocs = await UploadPicture();
                                // UploadPicture has already shown its own error or returned
                                // quietly, so the page only re-enables its controls here. It does
                                // this itself because this return skips the reset at the end of
                                // the method.
                                if (uploadedDocs == null)
                                {
                                    scroll.IsEnabled = true;
                                    loader.IsVisible = false;
                                    return;
                                }
                            }
                            request.document_image = uploadedDocs.document_image;
                            request.document_image_front = uploadedDocs.document_image_front;
                            request.document_image_back = uploadedDocs.document_image_back;
                            request.document_image_ghost_profile = uploadedDocs.document_image_ghost_profile;
                            request.document_image_profile = uploadedDocs.document_image_profile;
                            request.document_image_signature = uploadedDocs.document_image_signature;
                            request.document_image_thumb = uploadedDocs.document_image_thumb;
                        }
                        returnValue = await client.PostAsync(subURL, request);
                        // The response is stored in a page field so that a later call with Added
                        // set can reuse it.
                        response = JsonConvert.DeserializeObject<Models.Response>(returnValue);
                    }
                    // A response code of 1000 is treated as success, and any other code as
                    // failure.
                    if (response.code == 1000)
                    {
                        Added = true;
                        // The existing IdDoc object is changed in place, so any list or page that
                        // holds a reference to it shows the new values.
                        if (IdDoc != null)
                        {
                            IdDoc.document_no = request.document_no;
                            IdDoc.document_expiry_date = request.document_expiry_date;
                            IdDoc.document_issuance_date = request.document_issuance_date;
                            IdDoc.document_issuance_country = request.document_issuance_country;
                            IdDoc.document_issuance_authority = request.document_issuance_authority;
                        }
                        else if (response.data != null)
                        {
                            // The server's data is deserialized again as an IdDocument and merged
                            // into the request. The request object itself is then added to the
                            // shared Utils.IdDocs list.
                            var resposeData = JsonConvert.DeserializeObject<IdDocument>(response.data.ToString());
                            request.document_image = resposeData.document_image;
                            request.document_is_primary = resposeData.document_is_primary;
                            request.document_id = resposeData.document_id;
                            request.document_type_name = txtDocType.Text;
                            // The extension is the text after the last dot of the uploaded image
                            // name: "abc.front.jpg" gives "jpg". A name with no dot gives the
                            // whole name.
                            request.document_extension = uploadedDocs.document_image.Split('.').LastOrDefault();
                            request.is_poi = resposeData.is_poi;
                            request.created_at = resposeData.created_at;
                            if (Helpers.Utils.IdDocs != null)
                            {
                                Helpers.Utils.IdDocs.Add(request);
                            }
                        }
                        // valid_document is only ever set to true here and is never reset. A null
                        // is_poi counts as false, and is_poi is only copied from the response on
                        // the add path.
                        if (Helpers.Utils.qualify != null)
                        {
                            if (request.is_poi.GetValueOrDefault())
                            {
                                Helpers.Utils.qualify.valid_document = true;
                            }
                        }
                        // The next page is bound to the scanned fields from the front and back.
                        // This page is removed after the push, so going back from NextPage skips
                        // it.
                        if (NextPage != null)
                        {
                            NextPage.BindingContext = GetRegulaFields();
                            await Navigation.PushAsync(NextPage);
                            Navigation.RemovePage(this);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.success, response.message, AppResources.ok);
                            await Navigation.PopAsync();
                        }
                    }
                    else
                    {
                        // Each known error key shows its first message under the matching control.
                        // The server key document_type_name maps to the document type picker.
                        bool fieldError = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("document_no"))
                            {
                                txtDocNo.ErrorText = response.errors["document_no"][0];
                                txtDocNo.IsErrorVisible = true;
                                fieldError = true;
                            }
                            if (response.errors.ContainsKey("document_type_name"))
                            {
                                txtDocType.ErrorText = response.errors["document_type_name"][0];
                                txtDocType.IsErrorVisible = true;
                                fieldError = true;
                            }
                            if (response.errors.ContainsKey("document_expiry_date"))
                            {
                                txtExpiryDate.ErrorText = response.errors["document_expiry_date"][0];
                                txtExpiryDate.IsErrorVisible = true;
                                fieldError = true;
                            }
                            if (response.errors.ContainsKey("document_issuance_date"))
                            {
                                txtIssueDate.ErrorText = response.errors["document_issuance_date"][0];
                                txtIssueDate.IsErrorVisible = true;
                                fieldError = true;
                            }
                            if (response.errors.ContainsKey("document_issuance_country"))
                            {
                                txtDeliveryCountry.ErrorText = response.errors["document_issuance_country"][0];
                                txtDeliveryCountry.IsErrorVisible = true;
                                fieldError = true;
                            }
                            if (response.errors.ContainsKey("document_issuance_authority"))
                            {
                                txtIssuingAuthority.ErrorText = response.errors["document_issuance_authority"][0];
                                txtIssuingAuthority.IsErrorVisible = true;
                                fieldError = true;
                            }
                        }
                        // If no known key matched, the alert shows the first message of the first
                        // error entry, or the response message when there are no errors.
                        if (!fieldError)
                        {
                            if (response.errors != null)
                            {
                                if (response.errors.Count() > 0)
                                {
                                    response.message = response.errors.Values.First()[0];
                                }
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // With no internet, Android gets a long toast and other platforms get an
                    // alert.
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
            // Every path reaches this reset except the early return after a failed upload, which
            // does its own reset. Exceptions land here too, because they are caught above.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Uploads the front image, and the back image when there is one, as named byte arrays. It
        /// returns the parsed upload data on success. It returns null in every other case: after an
        /// error alert, after an exception, or quietly when a successful response has no data.
        /// </summary>
        private async Task<UploadDocResponse> UploadPicture()
        {
            try
            {
                ValdaVex.Client.RestClient client = new ValdaVex.Client.RestClient();
                // This is the same dictionary object as RegulaData.Images, so the back-image
                // changes below also change the scanner's stored images.
                Dictionary<string, byte[]> sendFiles = RegulaData?.Images;

                // When there are no scanned images, or no front image among them, the picked file
                // is read and compressed into a new dictionary that holds only the front image.
                if (sendFiles == null || !sendFiles.ContainsKey("document_image"))
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        file.GetStream().CopyTo(memStream);
                        sendFiles = new Dictionary<string, byte[]>
                        {
                            { "document_image", AppServices.CompressImage(memStream.ToArray(), file.Path) }
                        };
                    }
                }
                if (hasBack)
                {
                    // Any back entry that is already there is removed first, because
                    // Dictionary.Add throws on a duplicate key.
                    if (sendFiles.ContainsKey("document_image_back"))
                    {
                        sendFiles.Remove("document_image_back");
                    }
                    // Scanned back bytes are preferred and sent without compression. A picked or
                    // photographed back file is compressed first. If neither exists, no back image
                    // is sent.
                    if (RegulaBackDataImages != null)
                    {
                        sendFiles.Add("document_image_back", RegulaBackDataImages);
                    }
                    else if (fileBack != null)
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            fileBack.GetStream().CopyTo(memStream);
                            sendFiles.Add("document_image_back", AppServices.CompressImage(memStream.ToArray(), fileBack.Path));
                        }
                    }
                }
                string returnValue = await client.PostFileAsync("user/document/upload", sendFiles);
                Models.Response response = JsonConvert.DeserializeObject<Models.Response>(returnValue);
                if (response.code == 1000)
                {
                    if (response.data != null)
                    {
                        return JsonConvert.DeserializeObject<UploadDocResponse>(response.data.ToString());
                    }
                }
                else
                {
                    if (response.errors != null)
                    {
                        if (response.errors.Count() > 0)
                        {
                            // The first message of the first error entry takes the place of the
                            // generic response message in the alert.
                            response.message = response.errors.Values.First()[0];
                        }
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
            return null;
        }

        /// <summary>
        /// Hides every optional field and clears its required flag. It then shows, and marks as
        /// required, each field the validation list marks as required. Only required entries are
        /// looped over, so every assignment below sets true. Field names that are not listed below
        /// are ignored.
        /// </summary>
        private void SetReqFields(List<Field> validation)
        {
            try
            {
                // Resetting everything first means that fields required by a previously selected
                // document type do not stay visible. If validation is null, the Where call throws
                // after this line, and all fields stay hidden.
                txtDocNo.IsVisible = txtDocNo.Required = txtExpiryDate.IsVisible = txtExpiryDate.Required = txtIssueDate.IsVisible = txtIssueDate.Required = txtDeliveryCountry.IsVisible = txtIssuingAuthority.IsVisible = txtIssuingAuthority.Required = false;
                foreach (Field field in validation.Where(f => f.is_required))
                {
                    if (field.name.Equals("document_no"))
                    {
                        txtDocNo.IsVisible = txtDocNo.Required = field.is_required;
                    }
                    else if (field.name.Equals("document_issuance_date"))
                    {
                        txtIssueDate.IsVisible = txtIssueDate.Required = field.is_required;
                    }
                    else if (field.name.Equals("document_expiry_date"))
                    {
                        txtExpiryDate.IsVisible = txtExpiryDate.Required = field.is_required;
                    }
                    else if (field.name.Equals("document_issuance_country"))
                    {
                        // The country field only becomes visible. Its Required flag is never set
                        // here.
                        txtDeliveryCountry.IsVisible = field.is_required;
                    }
                    else if (field.name.Equals("document_issuance_authority"))
                    {
                        txtIssuingAuthority.IsVisible = txtIssuingAuthority.Required = field.is_required;
                    }
                }
                // Scanned values are filled in only after visibility is settled, because
                // FillRegulaData skips hidden fields.
                if (file != null)
                {
                    if (RegulaData?.Fields != null)
                    {
                        FillRegulaData(RegulaData.Fields);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Lets the user add a back image, by camera, by scan or by picking a photo or file. It
        /// then shows a preview. Cancelling at any point returns early and leaves the back state
        /// cleared.
        /// </summary>
        private async void SelectBackImage()
        {
            try
            {
                // Earlier back data is cleared first, so a cancelled or failed selection leaves no
                // stale back image for UploadPicture or GetRegulaFields.
                RegulaBackDataImages = null;
                RegulaBackData = null;
                fileBack = null;
                imgBack.IsVisible = false;
                // The preview is hidden at a fixed placeholder height. A successful selection sets
                // the height to -1, which lets the image size itself.
                imgBack.HeightRequest = 114;
                await Plugin.Media.CrossMedia.Current.Initialize();
                var selectedType = idTypes.Where(t => t.id == txtDocType.SelectedValue).FirstOrDefault();
                // true means the camera. Types marked scan_only go straight to the camera without
                // asking. Otherwise the alert returns true for the take-picture button and false
                // for the pick-picture button.
                var source = selectedType?.scan_only ?? false;
                if (!source)
                {
                    source = await DisplayAlert(AppResources.uploadImg, AppResources.takeOrPickImg, AppResources.takePicture, AppResources.pickPicture);
                }
                if (source)
                {
                    if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await DisplayAlert(AppResources.noCam, AppResources.noCamMsg, AppResources.ok);
                        return;
                    }
                    // For the Proof of Identification group, a document scan is tried first. A
                    // null scan result falls back to a plain rear-camera photo.
                    if (selectedType?.group == "Proof of Identification")
                    {
                        RegulaBackData = await AppServices.ScanDocument();
                    }
                    if (RegulaBackData == null)
                    {
                        fileBack = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(
                        new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            RotateImage = false,
                            AllowCropping = false,
                            SaveMetaData = false,
                            DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Rear,
                            Directory = "Images",
                            Name = "idDocument.jpg"
                        });
                    }
                    else
                    {
                        if (RegulaBackData.Images.ContainsKey("document_image"))
                        {
                            // The scanned bytes are wrapped in a MediaFile with a random name, and
                            // each GetStream call returns a new MemoryStream over the same bytes.
                            // If the scan has no document_image entry, fileBack stays null and the
                            // method returns below. RegulaBackData stays set, though, so its
                            // fields still reach GetRegulaFields.
                            fileBack = new Plugin.Media.Abstractions.MediaFile(System.Guid.NewGuid().ToString() + ".jpeg", () => {
                                return new MemoryStream(RegulaBackData.Images["document_image"]);
                            });
                            RegulaBackDataImages = RegulaBackData.Images["document_image"];
                        }
                    }

                    if (fileBack == null)
                    {
                        return;
                    }

                    imgBack.HeightRequest = -1;
                    imgBack.Source = ImageSource.FromStream(() =>
                    {
                        var stream = fileBack.GetStream();
                        return stream;
                    });
                }
                else
                {
                    // For the Proof of Identification group only photos can be picked. Other
                    // document types use the file picker, which also allows PDFs.
                    if (selectedType?.group == "Proof of Identification")
                    {
                        if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.oops, AppResources.pickNotSupported, AppResources.ok);
                            return;
                        }
                        fileBack = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions()
                        {
                            RotateImage = false
                        });

                        if (fileBack == null)
                        {
                            return;
                        }

                        imgBack.HeightRequest = -1;
                        imgBack.Source = ImageSource.FromStream(() =>
                        {
                            var stream = fileBack.GetStream();
                            return stream;
                        });
                    }
                    else
                    {
                        // Android filters by MIME types and iOS by uniform type identifiers. On
                        // any other platform fileTypes stays null.
                        string[] fileTypes = null;
                        if (Device.RuntimePlatform == "Android")
                        {
                            fileTypes = new string[] { "image/*", "application/pdf" };
                        }
                        else if (Device.RuntimePlatform == "iOS")
                        {
                            fileTypes = new string[] { "public.image", "com.adobe.pdf" };
                        }
                        var fileData = await Plugin.FilePicker.CrossFilePicker.Current.PickFile(fileTypes);

                        if (fileData == null)
                        {
                            return;
                        }

                        var fileName = fileData.FileName;
                        imgBack.HeightRequest = -1;
                        // A PDF is detected by its name suffix alone and gets a fixed placeholder
                        // image instead of a preview.
                        if (fileName.EndsWith("pdf"))
                        {
                            imgBack.Source = "pdfImg.png";
                        }
                        else
                        {
                            imgBack.Source = ImageSource.FromStream(() =>
                            {
                                var stream = fileData.GetStream();
                                return stream;
                            });
                        }
                        // The picked file is wrapped so that UploadPicture can read it through
                        // GetStream just like a camera photo.
                        fileBack = new Plugin.Media.Abstractions.MediaFile(fileName, () =>
                        {
                            var stream = fileData.GetStream();
                            return stream;
                        });
                    }
                }
                // This is reached only after a back image was actually chosen. The add-back
                // controls are then swapped for the preview.
                btnImg2Border.IsVisible = btnImg2Stack.IsVisible = false;
                imgBack.IsVisible = true;
            }
            catch { }
        }

        /// <summary>
        /// Joins the front scan fields with the back scan fields, in that order, and keeps only
        /// entries with non-blank text in the MRZ or the visual zone. Missing scans add nothing.
        /// </summary>
        private List<DataField> GetRegulaFields()
        {
            List<DataField> fields = new List<DataField>();
            try
            {
                fields.AddRange(RegulaData?.Fields ?? new List<DataField>());
                fields.AddRange(RegulaBackData?.Fields ?? new List<DataField>());
                // If any entry has a null MRZ or VisualZone, this filter throws before the
                // assignment. The empty catch then returns the joined list without filtering it.
                fields = fields.Where(f => !string.IsNullOrWhiteSpace(f.MRZ.Text) || !string.IsNullOrWhiteSpace(f.VisualZone.Text)).ToList();
            }
            catch { }
            return fields;
        }
    }
}
