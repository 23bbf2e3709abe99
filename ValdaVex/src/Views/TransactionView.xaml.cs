/*
 * Shows a list of payments filtered by a From/To date range, opening a details page for the tapped
 * payment. The static IsInitialized and refresh flags are shared by all instances. RefreshList
 * only sets refresh after InitializeData has run once, and the next InitializeData call consumes
 * it to start the list's refresh.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.Controls;
using System.Collections.Generic;
using ValdaVex.ViewModels;
using Microsoft.AppCenter.Analytics;


namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionView : Grid
    {
        public static bool IsInitialized { get; set; }
        /// <summary>
        /// Pending-refresh flag, set by RefreshList and cleared by InitializeData.
        /// </summary>
        static bool refresh;
        public static void RefreshList()
        {
            // Calls made before the first InitializeData are dropped, because that first call
            // starts a refresh on its own.
            if(IsInitialized)
            {
                refresh = true;
            }
        }
        public TransactionView()
        {
            InitializeComponent();
            list.ItemTemplate = new DataTemplate(new TransactionCellTemplate().LoadDataTemplate);
            txtFrom.MaximumDate = txtTo.MaximumDate = DateTime.Now;
            list.ItemSelected += async (s, e) =>
            {
                Analytics.TrackEvent("Trx List - Transaction Selected");
                if (list.SelectedItem != null || e.SelectedItem != null)
                {
                    try
                    {
                        loader.IsVisible = true;
                        // The item is read before the selection is cleared. Clearing it raises
                        // ItemSelected again with no item, and the null check above skips that
                        // second call.
                        var item = (Payment)list.SelectedItem;
                        list.SelectedItem = null;
                        await Navigation.PushAsync(new TransactionDetails { PaymentDetail = item, TransactionCode = item.transaction_code });
                    }
                    catch { }
                    // The loader is hidden both after navigation and after any swallowed
                    // exception.
                    loader.IsVisible = false;
                }
            };
            txtFrom.OnTextChanged = (s, e) =>
            {
                try
                {
                    // Labels update only when both dates are valid.
                    if (txtTo.IsValid() && txtFrom.IsValid())
                        lblFrom.Text = txtFrom.Text;
                    // Together with the matching line in the To handler, this keeps From no later
                    // than To, so the range cannot invert.
                    txtTo.MinimumDate = txtFrom.SelectedDate;
                }
                catch { }
            };
            txtTo.OnTextChanged = (s, e) =>
            {
                try
                {
                    if (txtTo.IsValid() && txtFrom.IsValid())
                        lblTo.Text = txtTo.Text;
                    txtFrom.MaximumDate = txtTo.SelectedDate;
                }
                catch { }
            };
            btnSend.Clicked += SendBtn_ClickedAsync;
            // Text set on lblFrom flows back into the From picker.
            lblFrom.TextChanged += (s, e) =>
            {
                txtFrom.Text = lblFrom.Text;
            };
        }
        public void ResetData()
        {
            try
            {
                RefreshList();
            }
            catch { }
        }

        public void InitializeData()
        {
            if (Utils.User != null)
            {
                // Whichever of list or notFound was showing stays visible, and the other is
                // hidden.
                if (list.IsVisible)
                {
                    notFound.IsVisible = false;
                    list.IsVisible = false;

                    list.IsVisible = true;
                }
                else if (notFound.IsVisible)
                {
                    list.IsVisible = false;
                    notFound.IsVisible = false;
                    notFound.IsVisible = true;
                }
                if (!IsInitialized)
                {
                    refresh = false;

                    list.IsRefreshing = true;
                    IsInitialized = true;
                    // The default range covers seven days counting today: To is today, and From is
                    // today minus 6.
                    txtTo.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    txtFrom.Text = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");

                }
                else
                {
                    // Clearing refresh here means several RefreshList calls between visits cause
                    // only one refresh.
                    if (refresh)
                    {
                        list.IsRefreshing = true;
                        lblRefresh.Text = refresh.ToString();
                        refresh = false;
                        lblRefresh.Text = refresh.ToString();
                    }
                }

            }
        }
    }
}
