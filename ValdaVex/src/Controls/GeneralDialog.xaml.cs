/*
 * Shows a pickable list of beneficiaries, beneficiary banks or pay-in methods, and the Type value
 * decides which. Data comes in two ways. InitializeData fetches it over the network, and
 * ResetDialog takes an object the caller already has. Both turn the records into GeneralModel
 * rows, assign ItemsList to rebuild the visible stack, then assign SelectedItem to preselect a
 * row. Choices go out through OnSelectionChanged, and requests to add or edit a record go out
 * through OnAddEditClicked. The fields item, beneData, bankData and SelectedId are shared by every
 * handler, so Type must be set before any data is loaded.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralDialog : ContentPage
    {
        /// <summary>
        /// Backing value for Type. It is compared against Utils.DialogTypes values cast to int and
        /// starts at 0.
        /// </summary>
        private int type = 0;
        /// <summary>
        /// The last list given to ItemsList. Null means nothing has loaded or the last load failed,
        /// and in that case btn acts as a reload button.
        /// </summary>
        private List<GeneralModel> item;
        /// <summary>
        /// Raw pay-in methods from the last fetch. They are cleared whenever ItemsList is set to
        /// null.
        /// </summary>
        private List<PaymentMethod> paymentMethods = null;
        /// <summary>
        /// Full beneficiary response, kept so taps and preselection can find the complete record by
        /// id and check it against the required fields.
        /// </summary>
        private BeneficiaryData beneData = null;
        /// <summary>
        /// Full bank response, used the same way as beneData for the beneficiary_banks type.
        /// </summary>
        private BankData bankData = null;
        public delegate void OnAddEditDelegate(string id);
        public delegate void OnSelectionChangedDelegate(string id,string text,string subText,object item);
        /// <summary>
        /// Id of the chosen row, or empty when nothing is chosen. In pay-in mode btn only closes
        /// the page when this is non-blank.
        /// </summary>
        public string SelectedId { get; set; } = "";

        /// <summary>
        /// Called with an empty string for "add new", or with a row id for editing or for a record
        /// that fails the required-field check.
        /// </summary>
        public OnAddEditDelegate OnAddEditClicked { get; set; }
        /// <summary>
        /// The last argument is a Beneficiary, a Bank, a PayinMethodItem or null, depending on the
        /// type and on which path raised the event.
        /// </summary>
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }

        public GeneralDialog()
        {
            InitializeComponent();

            // btn has three roles. When item is null it reloads. In pay-in mode it confirms the
            // current choice by closing the page. For the other types it asks the owner to add a
            // new record.
            btn.Clicked += async (s, e) =>
            {
                try
                {
                    if (item != null)
                    {
                        IsEnabled = false;
                        if (type == (int)Utils.DialogTypes.payin_method)
                        {
                            if (!string.IsNullOrWhiteSpace(SelectedId))
                            {
                                // The choice was already reported through OnSelectionChanged when
                                // it was tapped, so confirming only closes the page.
                                await Navigation.PopAsync();
                            }
                        }
                        else
                        {
                            loader.IsVisible = true;
                            // Clearing the selection first makes listeners receive empty values
                            // before the add request goes out.
                            SelectedItem = "";
                            OnAddEditClicked?.Invoke("");
                        }
                    } 
                    else
                    {
                        // A reload reuses the arguments from the last InitializeData call. No
                        // selectedId is passed, so it defaults to null and nothing is preselected.
                        InitializeData(Param1, Param2);
                    }
                }
                catch { }
                // Reached even after an exception, because the empty catch swallows it. The page
                // therefore never stays disabled.
                IsEnabled = true;
            };

            // Closes the page without raising any selection event. The page stays disabled while
            // the pop animation runs.
            btnClose.Clicked += async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    await Navigation.PopAsync();
                }
                catch { }
                IsEnabled = true;
            };

            // A one-entry map from one colour string to another, attached to imgError once here,
            // before any Source is set for the empty or error states.
            Dictionary<string, string> ReplaceStringMap = new Dictionary<string, string>();
            ReplaceStringMap.Add("#34a853", "#C0C0C0");
            imgError.ReplaceStringMap = ReplaceStringMap;
        }

        /// <summary>
        /// Write-only. It just forwards the text to the caption label.
        /// </summary>
        public string PageTitle { set { lblCaption.Text = value; } }

        /// <summary>
        /// Setting this also sets btn's caption for the three known dialog types. Any other value
        /// leaves the caption as it was. ItemsList, SelectedItem and the fetch logic all branch on
        /// this value.
        /// </summary>
        public int Type
        {
            get
            {
                return type;
            }
            set 
            {
                type = value;
                if (value == (int)Utils.DialogTypes.beneficiaries)
                {
                    btn.Text = AppResources.addBene;
                }
                else if (value == (int)Utils.DialogTypes.beneficiary_banks)
                {
                    btn.Text = AppResources.addNewBank;
                }
                else if(value == (int)Utils.DialogTypes.payin_method)
                {
                    btn.Text = AppResources.continuePayment;
                }
            }
        }

        /// <summary>
        /// Each row's edit button sits two levels below its GeneralItem, so Parent.Parent reaches
        /// the row. A different layout throws a cast error, which the catch absorbs. The loader
        /// stays visible until OnAppearing hides it.
        /// </summary>
        private void Edit_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                loader.IsVisible = true;
                GeneralItem item = (GeneralItem)((Button)sender).Parent.Parent;
                OnAddEditClicked?.Invoke(item.SelectedId);
            }
            catch { }
            IsEnabled = true;
        }

        /// <summary>
        /// For beneficiaries and banks, a tap plays a short pulse, finds the full record, and
        /// either reports the selection and closes the page or sends an incomplete record to
        /// editing. For pay-in methods, a tap works like a radio button and leaves the page open.
        /// </summary>
        private async void Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Type == (int)Utils.DialogTypes.beneficiaries || Type == (int)Utils.DialogTypes.beneficiary_banks)
                {
                    Button btn = (Button)sender;
                    GeneralItem selectedItem = (GeneralItem)btn.Parent.Parent;
                    IsEnabled = false;
                    // Two 250 ms scale steps add up to a 500 ms pulse. The page stays disabled
                    // during it, so a second tap cannot start a second selection.
                    await selectedItem.ScaleTo(1.02, 250, Easing.SinIn);
                    await selectedItem.ScaleTo(1.0, 250, Easing.SinIn);
                    object data = null;

                    if (Type == (int)Utils.DialogTypes.beneficiaries)
                    {
                        // FirstOrDefault can return null. IsBeneValid then returns false only when
                        // some required field exists, because reading a field of null throws
                        // inside its try. With no required fields it returns true.
                        Beneficiary bene = beneData.beneficiaries.Where(b => b.beneficiary_id == selectedItem.SelectedId).FirstOrDefault();
                        data = bene;
                        if (!IsBeneValid(bene))
                        {
                            loader.IsVisible = true;
                            OnAddEditClicked?.Invoke(selectedItem.SelectedId);
                            return;
                        }
                    }
                    else if (Type == (int)Utils.DialogTypes.beneficiary_banks)
                    {
                        Models.Bank bank = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == selectedItem.SelectedId).FirstOrDefault();
                        data = bank;
                        // A disabled bank shows the server's message and stays unselected. This is
                        // checked before completeness, so a disabled bank is never offered for
                        // editing.
                        if (bank.disabled)
                        {
                            await DisplayAlert(AppResources.error, bank.disabled_message, AppResources.ok);
                            return;
                        }
                        else if (!IsBankValid(bank))
                        {
                            loader.IsVisible = true;
                            OnAddEditClicked?.Invoke(selectedItem.SelectedId);
                            return;
                        }
                    }

                    // SelectedId is updated before the event fires, so a handler that reads
                    // SelectedId sees the new value.
                    SelectedId = selectedItem.SelectedId;
                    OnSelectionChanged?.Invoke(selectedItem.SelectedId, selectedItem.Text, selectedItem.SubText, data);

                    await Navigation.PopAsync();
                }
                else if (type == (int)Utils.DialogTypes.payin_method)
                {
                    PayinMethodItem selectedItem = (PayinMethodItem)((Button)sender).Parent.Parent;

                    // Tapping the method that is already selected does nothing and raises no
                    // event.
                    if (SelectedId != selectedItem.SelectedId)
                    {
                        SelectedId = selectedItem.SelectedId;
                        // Clears the mark on every other selected row, so at most one pay-in row
                        // stays selected.
                        foreach (PayinMethodItem item in stack.Children.Where(x => ((PayinMethodItem)x).IsSelected))
                        {
                            if(selectedItem.SelectedId != item.SelectedId)
                            {
                                item.IsSelected = false;
                            }
                        }

                        selectedItem.IsSelected = true;

                        // This tap path passes null as the item. SelectedItem passes the row
                        // control for the same type.
                        OnSelectionChanged?.Invoke(selectedItem.SelectedId, selectedItem.Text, "", null);
                    }
                }
            }
            catch { }
            finally { IsEnabled = true; }
        }

        /// <summary>
        /// Returns the stored response for beneficiary or bank mode. It is null in pay-in mode, for
        /// other types, and after a failed load.
        /// </summary>
        public object GetData
        {
            get
            {
                if (Type == (int)Utils.DialogTypes.beneficiaries) { return beneData; }
                else if (Type == (int)Utils.DialogTypes.beneficiary_banks) { return bankData; }
                else { return null; }
            }
        }

        /// <summary>
        /// Rebuilds every row from scratch. A non-empty list gives one row per model. Null or empty
        /// shows three blank rows and the no-data panel. Null marks a failure: caches are reset and
        /// btn becomes "reload". An empty list only changes the message.
        /// </summary>
        public List<GeneralModel> ItemsList 
        { 
            set 
            {
                try
                {
                    // Stored before anything else, so btn's handler sees null on failure and
                    // reloads.
                    item = value;
                    // Re-enabled here because InitializeData disables btn while a fetch is
                    // running.
                    btn.IsEnabled = true;
                    stack.Children.Clear();

                    if (value != null && value.Count>0)
                    {
                        scroll.IsVisible = true;
                        noData.IsVisible = false;
                        foreach (GeneralModel item in value)
                        {
                            // Only these three types add rows. Any other type leaves the stack
                            // empty while the scroll view stays visible.
                            if (Type == (int)Utils.DialogTypes.beneficiaries || (Type == (int)Utils.DialogTypes.beneficiary_banks))
                            {
                                stack.Children.Add(new GeneralItem()
                                {
                                    SelectedId = item.id,
                                    Text = item.name,
                                    SubText = item.description,
                                    Image = (Type == (int)Utils.DialogTypes.beneficiaries) ? "userIconBeneficiary.svg" : "bank.svg",
                                    Clicked = Item_Clicked,
                                    EditClicked = Edit_Clicked
                                });
                            }
                            else if (Type == (int)Utils.DialogTypes.payin_method)
                            {
                                stack.Children.Add(new PayinMethodItem()
                                {
                                    SelectedId = item.id,
                                    Text = item.name,
                                    Notification = item.notification,
                                    Description = item.description,
                                    Clicked = Item_Clicked
                                });
                            }
                        }
                    }
                    else
                    {
                        // Clearing the id stops the pay-in confirm button from closing the page on
                        // a choice from the previous list.
                        SelectedId = "";
                        stack.Children.Add(new GeneralItem() { });
                        stack.Children.Add(new GeneralItem() { });
                        stack.Children.Add(new GeneralItem() { });

                        scroll.IsVisible = false;
                        noData.IsVisible = true;

                        if (value == null)
                        {
                            paymentMethods = null;
                            beneData = null;
                            bankData = null;

                            imgError.Source = "nodata.svg";
                            lblError.Text = AppResources.msgSomethingWrong;
                            // Type's setter puts the normal caption back the next time
                            // InitializeData runs.
                            btn.Text = AppResources.reload;
                        }
                        else if (value.Count == 0)
                        {
                            // An empty pay-in list keeps whatever image and text were there
                            // before. The pay-in fetch path passes null instead, so it always
                            // shows the failure state.
                            if (Type == (int)Utils.DialogTypes.beneficiaries)
                            {
                                imgError.Source = "users.svg";
                                lblError.Text = AppResources.youDontHaveAnyBeneficiary;
                            }
                            else if (Type == (int)Utils.DialogTypes.beneficiary_banks)
                            {
                                imgError.Source = "bank.svg";
                                lblError.Text = AppResources.youDontHaveAnyBank;
                            }
                        }
                    }
                }
                catch { ItemsList = null; }
            } 
        }

        /// <summary>
        /// Takes an id. An id not found in item is ignored. A blank value clears SelectedId and
        /// sends empty values to listeners. A non-blank value while item is null throws, and the
        /// catch swallows it.
        /// </summary>
        public string SelectedItem 
        { 
            set 
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        GeneralModel data = item.Where(i => i.id == value).FirstOrDefault();
                        if (data != null)
                        {
                            SelectedId = data.id;

                            if (Type == (int)Utils.DialogTypes.payin_method)
                            {
                                // Finds the row control whose id matches. The cast assumes every
                                // child of the stack is a PayinMethodItem.
                                PayinMethodItem selectedItem = (PayinMethodItem)stack.Children.Where(x => ((PayinMethodItem)x).SelectedId == data.id).FirstOrDefault();
                                foreach (PayinMethodItem item in stack.Children.Where(x => ((PayinMethodItem)x).IsSelected))
                                {
                                    if (data.id != item.SelectedId)
                                    {
                                        item.IsSelected = false;
                                    }
                                }

                                selectedItem.IsSelected = true;
                                // Unlike a tap, this path passes the row control itself as the
                                // item argument.
                                OnSelectionChanged?.Invoke(data.id, data.name, "", selectedItem);
                            }
                            else
                            {
                                // Preselection does not run the required-field checks that
                                // Item_Clicked runs. A record that is incomplete but present is
                                // still reported.
                                object bene = null;
                                if (Type == (int)Utils.DialogTypes.beneficiaries)
                                {
                                    bene = beneData.beneficiaries.Where(b => b.beneficiary_id == data.id).FirstOrDefault();
                                }
                                else if (Type == (int)Utils.DialogTypes.beneficiary_banks)
                                {
                                    Models.Bank bank = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == data.id).FirstOrDefault();
                                    bene = bank;
                                    // SelectedId has already been set above. For a disabled bank
                                    // only the notification is skipped.
                                    if (bank.disabled)
                                    {
                                        return;
                                    }
                                }

                                OnSelectionChanged?.Invoke(data.id, data.name, data.description, bene);
                            }
                        }
                    }
                    else
                    {
                        SelectedId = "";
                        OnSelectionChanged?.Invoke("", "", "", null);
                    }
                }
                catch { }
            } 
        }

        /// <summary>
        /// The last arguments given to InitializeData, kept for btn's reload. Beneficiaries use the
        /// first as the payer id. Banks send the first as payer id and the second as beneficiary
        /// id. Pay-in passes both to Utils.GetPayinMethods.
        /// </summary>
        public string Param1 { get; set; }
        public string Param2 { get; set; }

        /// <summary>
        /// It fetches only while item is null. Once data exists it just preselects selectedId, if
        /// one is given. Because it is async void, callers cannot await it or see its errors.
        /// Offline, it shows the no-internet state and leaves item null, so btn reloads.
        /// </summary>
        public async void InitializeData(string param1,string param2,string selectedId = null)
        {
            try
            {
                Param1 = param1;
                Param2 = param2;
                // Re-running Type's setter restores btn's caption, which a failed load may have
                // changed to "reload".
                Type = type;

                if (item == null)
                {
                    scroll.IsVisible = true;
                    noData.IsVisible = false;

                    if(Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                    {
                        // Disabled until ItemsList's setter runs, which happens on success and on
                        // failure alike.
                        btn.IsEnabled = false;

                        if (Type == (int)Utils.DialogTypes.beneficiaries)
                        {
                            // GetBenes and GetBanks are async void and are not awaited, so this
                            // method returns before their data arrives.
                            GetBenes(param1, selectedId);
                        }
                        else if (Type == (int)Utils.DialogTypes.beneficiary_banks)
                        {
                            GetBanks(param1, param2, selectedId);
                        }
                        else if (Type == (int)Utils.DialogTypes.payin_method)
                        {
                            paymentMethods = await Utils.GetPayinMethods(param1, param2);
                            if (paymentMethods != null && paymentMethods.Count > 0)
                            {
                                // Each row's description is guideline.specific and suggestion
                                // joined by a newline.
                                ItemsList = paymentMethods.Select(m => new GeneralModel()
                                {
                                    id = m.id,
                                    name = m.payment_method,
                                    notification = GetNotificationMsg(m.notification),
                                    description = m.guideline.specific + "\n" + m.suggestion
                                }).ToList();

                                // With exactly one method it is selected at once, so the confirm
                                // button can close the page straight away.
                                if(paymentMethods.Count == 1)
                                {
                                    SelectedItem = paymentMethods[0].id;
                                }
                                else
                                {
                                    // Otherwise the caller's id is used. Null or blank clears the
                                    // selection.
                                    SelectedItem = selectedId;
                                }
                            }
                            else
                            {
                                // An empty result is treated like a failure: a reload prompt
                                // appears, not an empty-list message.
                                ItemsList = null;
                                paymentMethods = null;
                            }
                        }
                    }
                    else
                    {
                        imgError.Source = "nointernet.svg";
                        lblError.Text = AppResources.msgNoInternet;
                        btn.Text = AppResources.reload;

                        scroll.IsVisible = false;
                        noData.IsVisible = true;
                    }
                }
                else
                {
                    if(selectedId != null)
                    {
                        SelectedItem = selectedId;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds a numbered text block. Example: one Notify titled "A" with descriptions "x" and
        /// "y" gives "A\n\t1. x\n\t2. y\n\n", and trimming returns "A\n\t1. x\n\t2. y". A null list
        /// gives "". After an exception, whatever text was built so far is still returned.
        /// </summary>
        public string GetNotificationMsg(List<Notify> notification)
        {
            string msg = "";
            try
            {
                if (notification != null)
                {
                    foreach (Notify notify in notification)
                    {
                        msg += notify.title + "\n";
                        for (int i = 0; i < notify.description.Count; i++)
                        {
                            msg += $"\t{i + 1}. {notify.description[i]}\n";
                        }
                        msg += "\n";
                    }
                }
            }
            catch { }
            return msg.Trim();
        }

        /// <summary>
        /// Loads caller-supplied data without a network call. The object must be a BeneficiaryData
        /// or BankData that matches Type. A wrong type fails the cast and the catch shows the
        /// failure state. Null data also shows the failure state. For pay-in and other types,
        /// non-null data changes nothing.
        /// </summary>
        public void ResetDialog(object data = null,string selectedId = "")
        {
            try
            {
                if (data == null)
                {
                    ItemsList = null;
                }
                else
                {
                    if (Type == (int)Utils.DialogTypes.beneficiaries)
                    {
                        beneData = (BeneficiaryData)data;
                        if (beneData != null)
                        {
                            if (beneData.beneficiaries == null)
                            {
                                // A missing list becomes empty, so the user sees the "no
                                // beneficiaries" message and not the failure state.
                                beneData.beneficiaries = new List<Beneficiary>();
                            }
                            ItemsList = beneData.beneficiaries.Select(b => new GeneralModel()
                            {
                                id = b.beneficiary_id,
                                name = b.name
                            }).ToList();
                            SelectedItem = selectedId;
                        }
                        else
                        {
                            ItemsList = null;
                        }
                    }
                    else if (Type == (int)Utils.DialogTypes.beneficiary_banks)
                    {
                        bankData = (BankData)data;
                        if (bankData != null)
                        {
                            if (bankData.beneficiary_banks == null)
                            {
                                bankData.beneficiary_banks = new List<Models.Bank>();
                            }

                            // Uses the account number when present and falls back to the IBAN. The
                            // same rule applies in GetBanks.
                            ItemsList = bankData.beneficiary_banks.Select(b => new GeneralModel()
                            {
                                id = b.beneficiary_bank_id,
                                name = b.name,
                                description = (string.IsNullOrWhiteSpace(b.account)) ? b.iban : b.account
                            }).ToList();
                            SelectedItem = selectedId;
                        }
                        else
                        {
                            ItemsList = null;
                        }
                    }
                }
            }
            catch
            {
                ItemsList = null;
            }
        }

        /// <summary>
        /// GETs beneficiaries/{payerId}. The reply is read as a Response envelope, and its data
        /// part is parsed a second time into BeneficiaryData. Success gives rows plus preselection.
        /// Any failure shows the failure state.
        /// </summary>
        public async void GetBenes(string payerId, string selectedId = "")
        {
            try
            {
                Client.RestClient client = new Client.RestClient();
                string responseStr = await client.GetAsync("beneficiaries/" + payerId);
                Response response = JsonConvert.DeserializeObject<Response>(responseStr);
                // Code 1000 is the only success code handled here. Any other code shows the error
                // state and an alert.
                if(response.code == 1000)
                {
                    if (response.data != null)
                    {
                        // data is turned back into JSON text with ToString, so it can be parsed
                        // into the typed model.
                        beneData = JsonConvert.DeserializeObject<BeneficiaryData>(response.data.ToString());
                        if (beneData != null)
                        {
                            if (beneData.beneficiaries == null)
                            {
                                beneData.beneficiaries = new List<Beneficiary>();
                            }
                            ItemsList = beneData.beneficiaries.Select(b => new GeneralModel()
                            {
                                id = b.beneficiary_id,
                                name = b.name
                            }).ToList();
                            // The default "" clears the selection. InitializeData passes null,
                            // which also clears it.
                            SelectedItem = selectedId;
                        }
                        else
                        {
                            ItemsList = null;
                        }
                    }
                    else
                    {
                        ItemsList = null;
                    }
                }
                else
                {
                    ItemsList = null;
                    if(response.errors != null && response.errors.Count() > 0)
                    {
                        // The first element of the first value in errors replaces message, so the
                        // alert shows one specific server error.
                        response.message = response.errors.Values.ToArray()[0][0];
                    }
                    await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                }
            }
            catch 
            {
                // Network errors and malformed JSON end here: the failure state appears with no
                // alert.
                ItemsList = null; 
            }
        }

        /// <summary>
        /// POSTs to beneficiary/banks and handles the reply just as GetBenes does, filling
        /// bankData.
        /// </summary>
        public async void GetBanks(string payer_id, string beneficiary_id,string selectedId = "")
        {
            try
            {
                Client.RestClient client = new Client.RestClient();
                // The anonymous type takes its property names from the parameter names. Renaming
                // payer_id or beneficiary_id would change the keys in the request body.
                var parameters = new
                {
                    beneficiary_id,
                    payer_id
                };
                string responseStr = await client.PostAsync("beneficiary/banks", parameters);
                Response response = JsonConvert.DeserializeObject<Response>(responseStr);
                if (response.code == 1000)
                {
                    if (response.data != null)
                    {
                        bankData = JsonConvert.DeserializeObject<BankData>(response.data.ToString());
                        if (bankData != null)
                        {
                            if (bankData.beneficiary_banks == null)
                            {
                                bankData.beneficiary_banks = new List<Models.Bank>();
                            }
                            ItemsList = bankData.beneficiary_banks.Select(b => new GeneralModel()
                            {
                                id = b.beneficiary_bank_id,
                                name = b.name,
                                description = (string.IsNullOrWhiteSpace(b.account)) ? b.iban : b.account
                            }).ToList();
                            SelectedItem = selectedId;
                        }
                        else
                        {
                            ItemsList = null;
                        }
                    }
                    else
                    {
                        ItemsList = null;
                    }
                }
                else
                {
                    ItemsList = null;
                    if (response.errors != null && response.errors.Count() > 0)
                    {
                        response.message = response.errors.Values.ToArray()[0][0];
                    }
                    await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                }
            }
            catch 
            {
                ItemsList = null;
            }
        }

        /// <summary>
        /// Goes through the required fields from bankData.fields. For name, account_type, branch,
        /// account and iban it demands a non-blank value and, if the field has a regex, a match.
        /// Required names other than these are ignored. Any exception, such as a null selectedBank
        /// or null fields, gives false.
        /// </summary>
        private bool IsBankValid(Models.Bank selectedBank)
        {
            try
            {
                foreach (Field field in bankData.fields.Where(f => f.is_required))
                {
                    if (field.name.Equals("name"))
                    {
                        if (string.IsNullOrWhiteSpace(selectedBank.name))
                        {
                            return false;
                        }
                        if (!string.IsNullOrWhiteSpace(field.regex))
                        {
                            // IsMatch succeeds if any substring matches, so a pattern must be
                            // anchored to limit the whole value. For example, "[0-9]+" accepts
                            // "ab1".
                            if (!new Regex(field.regex).IsMatch(selectedBank.name))
                            {
                                return false;
                            }
                        }
                    }
                    else if (field.name.Equals("account_type"))
                    {
                        if (string.IsNullOrWhiteSpace(selectedBank.account_type))
                        {
                            return false;
                        }
                        if (!string.IsNullOrWhiteSpace(field.regex))
                        {
                            if (!new Regex(field.regex).IsMatch(selectedBank.account_type))
                            {
                                return false;
                            }
                        }
                    }
                    else if (field.name.Equals("branch"))
                    {
                        if (string.IsNullOrWhiteSpace(selectedBank.branch))
                        {
                            return false;
                        }
                        if (!string.IsNullOrWhiteSpace(field.regex))
                        {
                            if (!new Regex(field.regex).IsMatch(selectedBank.branch))
                            {
                                return false;
                            }
                        }
                    }
                    else if (field.name.Equals("account"))
                    {
                        if (string.IsNullOrWhiteSpace(selectedBank.account))
                        {
                            return false;
                        }
                        if (!string.IsNullOrWhiteSpace(field.regex))
                        {
                            if (!new Regex(field.regex).IsMatch(selectedBank.account))
                            {
                                return false;
                            }
                        }
                    }
                    else if (field.name.Equals("iban"))
                    {
                        if (string.IsNullOrWhiteSpace(selectedBank.iban))
                        {
                            return false;
                        }
                        if (!string.IsNullOrWhiteSpace(field.regex))
                        {
                            if (!new Regex(field.regex).IsMatch(selectedBank.iban))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Checks presence only. Every required field with a known name must be non-blank, and no
        /// regex is applied. Unknown required names pass. An exception gives false, which sends the
        /// record to editing.
        /// </summary>
        private bool IsBeneValid(Beneficiary bene)
        {
            try
            {
                foreach (Field field in beneData.fields.Where(f => f.is_required))
                {
                    if (field.name.Equals("first_name"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.first_name))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("last_name"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.last_name))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("middle_name"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.middle_name))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("email"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.email))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("date_of_birth"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.date_of_birth))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("mno"))
                    {
                        // "0" counts as no mobile network chosen, as well as blank.
                        if (string.IsNullOrWhiteSpace(bene.mno) || bene.mno.Equals("0"))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("phone"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.phone))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("document_no"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.document_no))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("address"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.address))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("postal_code"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.postal_code))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("country"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.country))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("city"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.city))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("nationality"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.nationality))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("relationship"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.relationship))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("cpf"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.cpf))
                        {
                            return false;
                        }
                    }
                    else if (field.name.Equals("gender"))
                    {
                        if (string.IsNullOrWhiteSpace(bene.gender))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Hides the loader that is shown before OnAddEditClicked runs, so the spinner clears each
        /// time this page becomes visible again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            loader.IsVisible = false;
        }
    }
}
