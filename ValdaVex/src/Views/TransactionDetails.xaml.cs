/*
 * Shows one money transfer and the actions a user can take on it. On first appearance the page
 * fetches the transaction once, by TransactionCode or else by InvoiceNumber, and keeps it in
 * Transaction. It then copies changed status and beneficiary fields back onto PaymentDetail, the
 * object the opening page passed in. Each button handler reads that same Transaction to push the
 * inquiry, amendment, cancellation or pay-again pages, open the receipt, or share a summary. Every
 * handler disables scroll while it works and re-enables it afterwards. ShowNote draws the newest
 * entry of notesList either as plain text or as a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Extended;
using ValdaVex.Models;
using ValdaVex.Helpers;
using ValdaVex;
using Microsoft.AppCenter.Analytics;
using ValdaVex.Controls;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Essentials;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionDetails : ContentPage
    {
        /// <summary>
        /// Reads from and writes to the title control, so the page itself keeps no separate copy of
        /// this flag.
        /// </summary>
        public bool IsFinal
        {
            get { return txtPageTitle.IsFinal; }
            set { txtPageTitle.IsFinal = true; }
        }
        /// <summary>
        /// Set by LoadData before the fetch, so a page that appears again reuses the Transaction it
        /// already holds and does not fetch it again.
        /// </summary>
        public bool IsInitialized { get; set; }
        /// <summary>
        /// When the caller sets only InvoiceNumber, this stays empty until LoadData fills it from
        /// the fetched transaction.
        /// </summary>
        public string TransactionCode { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// The caller's own Payment object; LoadData updates its fields in place so the caller sees
        /// the newer status and names.
        /// </summary>
        public Payment PaymentDetail { get; set; }
        public Payment Transaction { get; set; }
        public Timeline TimelineVal { get; set; }
        /// <summary>
        /// Read by ShowNote, which uses only the entry with the latest created_at.
        /// </summary>
        private List<Notes> notesList;

        /// <summary>
        /// The handlers are attached once here, but they read Transaction only when clicked, so
        /// they depend on LoadData having set it first.
        /// </summary>
        public TransactionDetails()
        {
            InitializeComponent();
            btnInquiry.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Inquiry Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new InquiryPage()
                    {
                        Transaction = this.Transaction
                    });
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
            };
            btnAmendment.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Amendment Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new AmendmentPage()
                    {
                        Transaction = this.Transaction
                    });
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
            };
            btnCancel.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Cancel Button Clicked");
                    scroll.IsEnabled = false;
                    await Navigation.PushAsync(new SendMessagePage()
                    {
                        Type = MessageType.Cancellation,
                        Transaction = this.Transaction
                    });
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
            };
            btnReceipt.Clicked += async (s, e) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    // Only transactions whose status_code is one of these five values offer a
                    // receipt; for any other status the click only shows and then hides the
                    // loader.
                    List<string> statuses = new List<string>() { "T002", "T003", "T004", "T007", "T008" };
                    if (statuses.Contains(this.Transaction.status_code))
                    {
                       
                        Analytics.TrackEvent("Trx Details - Download Receipt Button Clicked");
                       
                        var url = await GetInvoiceURL(this.Transaction.transaction_code);

                        // Falls back to the invoice_url stored on the transaction when the lookup
                        // returns null, empty or whitespace.
                        if (string.IsNullOrWhiteSpace(url))
                        {
                            url = this.Transaction.invoice_url;
                        }

                        var Browseroptions = new BrowserOptions();
                        // The same colour tints both the Safari bar and the Chrome toolbar, so the
                        // in-app browser looks alike on iOS and Android.
                        ShareColor cc = new ShareColor();
                        cc.A = 1;
                        cc.R = 196;
                        cc.G = 22;
                        cc.B = 28;
                        Browseroptions.SafariBarTintColor = cc;
                        Browseroptions.ChromeToolbarColor = cc;
                        Browseroptions.UseSafariReaderMode = false;
                        Browseroptions.UseSafariWebViewController = true;
                        await CrossShare.Current.OpenBrowser(url, Browseroptions);
                    }
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            btnFundsTransfer.Clicked += async (s, e) =>
            {
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    // Pay again is offered only for status T001. Any other status falls through to
                    // the lines that hide the loader and re-enable scroll.
                    if (Transaction.status_code.Equals("T001"))
                    {
                        Analytics.TrackEvent("Trx Details - Pay Again Button Clicked");
                        // With no payagain_message the payment counts as confirmed without asking.
                        // With a message, the user must pick proceed in the alert. For example, an
                        // empty message goes straight to PaymentMethodPage.
                        bool confirmed = string.IsNullOrEmpty(Transaction.payagain_message);
                        if (!confirmed)
                        {
                            confirmed = await DisplayAlert(AppResources.error, Transaction.payagain_message,
                                AppResources.proceed, AppResources.cancel);
                        }

                        if (confirmed)
                        {
                            // The transaction's receiving details are turned into a shareable text
                            // that travels with the packet to the payment flow.
                            var msg = Utils.GetMessage(Transaction.receiving_method, Transaction.beneficiary_name,
                                Transaction.dest_amount, Transaction.dest_currency, Transaction.beneficiary_bank_name,
                                Transaction.beneficiary_bank_account, Transaction.mno_name, Transaction.beneficiary_phone, Transaction.payer_name,
                                Transaction.beneficiary_name, Transaction.consumer_id, Transaction.station_address, "Account Number");

                            // The new payment reuses the amounts, currency, receiving method and
                            // coupon of the original transaction.
                            SendDataPacket sendPacket = new SendDataPacket
                            {
                                SendAmount = Transaction.src_amount,
                                RecAmount = Transaction.dest_amount,
                                RecCurrency = Transaction.dest_currency,
                                RecMethod = Transaction.receiving_method,
                                MessageToShare = msg, CouponCode = Transaction.coupon_id
                            };

                            await Navigation.PushAsync(new PaymentMethodPage()
                            {
                                SendPacket = sendPacket,
                                TransactionCode = Transaction.transaction_code,
                                IsPayAgain = true
                            });
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            txtPageTitle.ItemClicked = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Trx Details - Share Details Button Clicked");
                    var msg = Utils.GetMessage(Transaction.receiving_method, Transaction.beneficiary_name,
                        Transaction.dest_amount, Transaction.dest_currency, Transaction.beneficiary_bank_name,
                        Transaction.beneficiary_bank_account, Transaction.mno_name, Transaction.beneficiary_phone, Transaction.payer_name,
                        Transaction.beneficiary_name, Transaction.consumer_id, Transaction.station_address, "Account Number");

                    // Swaps the text matching AppResources.transactionCode for the transaction's
                    // own label and code. For example, a description of "Ref" and a code of "X1"
                    // insert "Ref: X1". Nothing is replaced when the message lacks that text.
                    msg = msg.Replace(AppResources.transactionCode,Transaction.transaction_details.description+": "+Transaction.transaction_details.code);
                    // Opens the platform share sheet with the finished text.
                    await Xamarin.Essentials.Share.RequestAsync(msg);
                }
                catch (Exception ex)
                {
                }
                scroll.IsEnabled = true;
            };
        }

        /// <summary>
        /// Runs on every appearance, including a return from a pushed page; LoadData decides
        /// whether a fetch is needed.
        /// </summary>
        protected override void OnAppearing()
        {
            LoadData();
        }

        /// <summary>
        /// Declared async void so OnAppearing can start it without waiting. Any exception is caught
        /// inside, so a failed fetch leaves the page without its details.
        /// </summary>
        private async void LoadData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                if (!IsInitialized)
                {
                    IsInitialized = true;
                    txtPageTitle.Text = Utils.User?.name;
                    // Prefers the transaction code as the lookup key and falls back to
                    // InvoiceNumber only when the code is null or whitespace.
                    var uniqueNumber = this.TransactionCode;
                    if (!string.IsNullOrWhiteSpace(this.TransactionCode))
                    {
                        txtCode.Text = this.TransactionCode;
                    }
                    else
                    {
                        uniqueNumber = this.InvoiceNumber;
                    }
                    
                    // The fetched result replaces Transaction; a null result skips the whole
                    // display block below.
                    Transaction = await Utils.GetSingleTransaction(uniqueNumber, "no");
                }

                if (Transaction != null)
                {
                    // Fills the code label and TransactionCode when the page was opened by invoice
                    // number, so later code paths have a transaction code.
                    if (string.IsNullOrWhiteSpace(this.TransactionCode))
                    {
                        // The chained assignment stores the code in the property and shows it on
                        // the label in one step.
                        txtCode.Text = TransactionCode = Transaction.transaction_code;
                    }
                    scroll.IsVisible = true;
                    InitializeData();
                    if (PaymentDetail != null)
                    {
                        // Status fields are copied only when StatusName differs, and all four are
                        // copied together so PaymentDetail's code, description, colour and name
                        // stay consistent.
                        if (Transaction.StatusName != PaymentDetail.StatusName)
                        {
                            PaymentDetail.status_code = Transaction.status_code;
                            PaymentDetail.status_description = Transaction.status_description;
                            PaymentDetail.StatusColorDetails = Transaction.StatusColorDetails;
                            PaymentDetail.StatusName = Transaction.StatusName;
                        }

                        // The check compares beneficiary_name, but only nick and BeneName are
                        // copied onto PaymentDetail.
                        if (Transaction.beneficiary_name != PaymentDetail.beneficiary_name)
                        {
                            PaymentDetail.nick = Transaction.nick;
                            PaymentDetail.BeneName = Transaction.BeneName;
                        }
                    }
                    return;
                }

            }
            catch (Exception ex)
            {
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        private void ShowNote()
        {
            try
            {
                // Sorting descending by created_at and taking the first item picks the newest
                // note. An empty notesList gives null.
                var note = notesList.OrderByDescending(n => n.created_at).FirstOrDefault();
                lblNoteType.Text = note.type;
                if (note != null)
                {
                    // Clears the previous content so that repeated calls do not stack notes on top
                    // of each other.
                    noteStack.Children.Clear();

                    // Notes entered by "Me" or by the signed-in user's email show the profile
                    // picture stored under the client code. If none is stored, they show a default
                    // icon. All other notes show the message logo.
                    if (note.enter_by.Equals("Me") || note.enter_by.Equals(Utils.User?.email))
                    {
                        if (!string.IsNullOrEmpty(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic")))
                        {
                            noteImg.Source = ImageSource.FromFile(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic"));
                        }
                        else
                        {
                            noteImg.Source = "personalData.svg";
                        }
                    }
                    else
                    {
                        noteImg.Source = "messageLogo.svg";
                    }


                    // A note without a table is shown as one label, with its HTML converted to
                    // plain text.
                    if (note.note_table == null || note.note_table.Count() == 0)
                    {
                        Label l = new Label
                        {

                            Text = Utils.HtmlToPlainText(note.note),
                            Style = (Style)Application.Current.Resources["lblSmallStartBlackRubikRegular"],
                            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                        };
                        noteStack.Children.Add(l);
                    }
                    else
                    {

                        Grid grid = new Grid()
                        {
                            Style = (Style)Application.Current.Resources["GridFillHorizontal"],
                            RowSpacing = 0.5,
                            ColumnSpacing = 0.5,
                            BackgroundColor = Color.White,
                            Margin = new Thickness(0, 0, 0, 2),
                            Padding = 0.5
                        };
                        // The column count comes from the longest row. For example, rows with 2
                        // and 3 cells give 3 columns, and the 2-cell row gets an empty label in
                        // its third column.
                        int columns = note.note_table.OrderByDescending(c => c.Count).First().Count();

                        for (int r = 0; r < note.note_table.Count() ; r++)
                        {
                            // Each row gets an auto height, so a row fits its tallest label.
                            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                            for (int c = 0; c < columns; c++)
                            {
                                // Rows shorter than the column count are padded with empty strings
                                // instead of indexing past their end.
                                var lblVal = note.note_table[r].Count > c ? note.note_table[r][c] : "";

                                var cell = new StackLayout()
                                {
                                    BackgroundColor = (Color)Application.Current.Resources["sybefenBg"],
                                    Padding = new Thickness(5, 1, 5, 1),
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                };                               

                                var input = new Label
                                {
                                    Text = lblVal,
                                    Style = (Style)Application.Current.Resources["lblSmallStartBlackRubikRegular"],
                                    LineBreakMode = LineBreakMode.NoWrap
                                };

                                // Column definitions are added only while building row 0, which
                                // adds exactly one star-width column per column. That same first
                                // row is given the header style with black text.
                                if (r == 0)
                                {
                                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                    input.Style = (Style)Application.Current.Resources["lblSmallCenterRubikMediumWhite"];
                                    input.TextColor = Color.Black;
                                }

                                cell.Children.Add(input);
                                // Grid.Children.Add takes the column first and then the row, so
                                // each cell lands at column c, row r.
                                grid.Children.Add(cell, c, r);
                            }

                        }
                        noteStack.Children.Add(grid);
                    }


                    // The note's display date is always added under the body, after either the
                    // text or the table.
                    Label l2 = new Label
                    {

                        Text = note.DisplayDate,
                        Style = (Style)Application.Current.Resources["lblSmallStartGrayRubikRegular"],
                    };
                    noteStack.Children.Add(l2);

                    frameNote.IsVisible = true;
                }
                else
                {
                    frameNote.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

    }
}
