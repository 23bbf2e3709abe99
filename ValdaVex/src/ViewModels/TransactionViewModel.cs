/*
 * Backs a paged list of payments for a date range: the view binds Items, whose load-more hook
 * fetches further pages while page is at most totalPages. The constructor, the refresh command, a
 * new From or To, and Refresh set to true each start DownloadDataAsync, which restarts at page 1.
 * GetData posts the range and the static IsFirst flag to the payments endpoint, advances page on
 * success, and sets the count text, empty-state flags and page total. The reloads counter lets
 * replies from an older reload be dropped rather than mixed into a newer list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.Views;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace ValdaVex.ViewModels
{
    public class TransactionViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _isBusy;

        /// <summary>
        /// Static, so it is shared by every instance. GetData sets it just before writing From, so
        /// the From setter only notifies the view and starts no download.
        /// </summary>
        public static bool _isAssign = false;
        private bool _notFound;
        private bool _refresh;

        private string _transactionsInfo;

        private string _from;
        private string _to;

        public InfiniteScrollCollection<Payment> Items { get; set; }

        public string From
        {
            get
            {
                return _from;
            }

            set
            {
                if (_from != value && !string.IsNullOrWhiteSpace(value))
                {
                    _from = value;
                    
                    // Starting a download here would begin a new reload, and that reload would
                    // discard the results of the load still running.
                    if(_isAssign)
                    {
                        _isAssign = false;
                        OnPropertyChanged(nameof(From));
                    }
                    else
                    DownloadDataAsync();
                }
            }
        }
        public string To
        {
            get
            {
                return _to;
            }

            set
            {
                // Same guard as From, but GetData never sets To, so every accepted value starts a
                // download.
                if (_to != value && !string.IsNullOrWhiteSpace(value))
                {
                    _to = value; 
                    DownloadDataAsync();
                }
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        public bool NotFound
        {
            get
            {
                return _notFound;
            }

            set
            {
                _notFound = value;
                OnPropertyChanged(nameof(NotFound));
            }
        }

        public bool HasTransactions
        {
            get
            {
                return _hasTrans;
            }

            set
            {
                _hasTrans = value;
                OnPropertyChanged(nameof(HasTransactions));
            }
        }

        /// <summary>
        /// The value is parsed with Convert.ToBoolean. "true" or "True" reloads each time it is
        /// set, "false" or null only stores false, and any other text throws FormatException.
        /// </summary>
        public string Refresh
        {
            get
            {
                return _refresh.ToString();
            }

            set
            {
                _refresh = Convert.ToBoolean(value);
                if (_refresh)
                {
                    DownloadDataAsync();
                }
            }
        }
        public string TransactionsInfo
        {
            get
            {
                return _transactionsInfo;
            }

            set
            {
                _transactionsInfo = value;
                OnPropertyChanged(nameof(TransactionsInfo));
            }
        }

        /// <summary>
        /// Static and sent as "first" with every request. It starts as "true" and flips to "false"
        /// after the first code-1000 reply, for all instances from then on.
        /// </summary>
        public static string IsFirst { get; set; } = "true";

        bool _hasTrans = true;

        int page;
        /// <summary>
        /// Stays 0 until a reply arrives, so once a reload sets page to 1, load-more is refused.
        /// With last_page 3, page goes 2, 3, 4, and 4 stops further loads.
        /// </summary>
        int totalPages;
        // Counts the reloads from page 1; a fetch begun before the latest one is stale.
        int reloads;
        public TransactionViewModel()
        {
            IsBusy = true;
            // Both ends start at today in local time, in yyyy-MM-dd format. The fields are set
            // directly so the setters start no extra downloads.
            _from = DateTime.Now.ToString("yyyy-MM-dd");
            _to = DateTime.Now.ToString("yyyy-MM-dd");

            Items = new InfiniteScrollCollection<Payment>
            {
                OnLoadMore = async () =>
                {

                    try
                    {
                        IsBusy = true;

                        var items = await GetData();

                        IsBusy = false;

                        return items;
                    }
                    catch
                    {
                        IsBusy = false;
                        return null;
                    }
                },
                OnCanLoadMore = () =>
                {
                    return page <= totalPages;
                }
            };

            DownloadDataAsync();
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new Command(() => { DownloadDataAsync(); });
            }
        }

        /// <summary>
        /// Fire-and-forget: callers cannot await it. Any exception only clears IsBusy, leaving
        /// Items empty.
        /// </summary>
        private async void DownloadDataAsync()
        {
            try
            {
                TransactionsInfo = "";
                NotFound = false;
                HasTransactions = true;
                Items.Clear();

                IsBusy = true;

                page = 1;
                // page is reset before the await so GetData asks for page 1. Taking a new reload
                // number makes older in-flight fetches discard their replies.
                var reload = ++reloads;

                // With Utils.User null nothing is fetched and IsBusy stays true.
                if (Utils.User != null)
                {

                    var items = await GetData();
                    // A newer reload has started meanwhile and lists its own results.
                    if (reload != reloads) return;
                    if (Items.Count > 0)
                    {
                        Items.Clear();
                    }

                    IsBusy = false;

                    Items.AddRange(items);

                    GC.Collect();
                }
            }
            catch
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Reloads the current From/To range from page 1 into Items, the collection the list binds,
        /// and returns it for the caller to show. The request carries only the range; ticketId is
        /// not sent.
        /// </summary>
        public async Task<InfiniteScrollCollection<Payment>> GetTransactions(string ticketId)
        {
            try
            {
                // Unlike DownloadDataAsync, this neither resets NotFound and HasTransactions nor
                // checks Utils.User before fetching.
                TransactionsInfo = "";
                Items.Clear();
                IsBusy = true;
                page = 1;
                var reload = ++reloads;

                var items = await GetData();
                if (reload != reloads) return Items;
                if (Items.Count > 0)
                {
                    Items.Clear();
                }
                Items.AddRange(items);
            }
            catch
            {
            }
            // Reached after success or an exception. The stale-reload return above leaves IsBusy
            // to the newer reload.
            IsBusy = false;
            return Items;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            try
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

            catch
            {
            }
        }

        /// <summary>
        /// Fetches the current page and advances page only when the server returns code 1000 and
        /// no reload has begun meanwhile.
        /// </summary>
        private async Task<List<Payment>> GetData()
        {
            try
            {
                var client = new RestClient();
                var item = new
                {
                    from = _from,
                    to = _to,
                    first = IsFirst
                };

                var reload = reloads;
                var resultStr = await client.PostAsync("payments?page=" + page, item);
                // A reload begun while this page was fetched owns the page counter now.
                if (reload != reloads) return new List<Payment>();
                Response result = JsonConvert.DeserializeObject<Response>(resultStr);
                if (result.code == 1000)
                {
                    if (IsFirst == "true")
                    {
                        IsFirst = "false";
                    }

                    // page advances on any code-1000 reply, even one without data, so the next
                    // load-more asks for the following page.
                    page++;

                    if (result.data != null)
                    {
                        var paymentData = JsonConvert.DeserializeObject<TransactionData>(result.data.ToString());

                        // Any page with no payments switches the view to its empty state,
                        // including a later load-more page.
                        if (paymentData.payments.Count == 0)
                        {
                            HasTransactions = false;
                            NotFound = true;
                        }
                        else
                        {
                            NotFound = false;
                            HasTransactions = true;
                        }

                        TransactionsInfo = AppResources.foundTotalTransaction
                                .Replace("{number}",paymentData.pagination.total);
                        totalPages = paymentData.pagination.last_page;

                        // When the server names a different third_last_trans_date, From moves to
                        // it and the view is only notified. The next reload then uses that date as
                        // the range start.
                        if (_from != paymentData.third_last_trans_date && !string.IsNullOrWhiteSpace(paymentData.third_last_trans_date))
                        {
                            _isAssign = true;
                            From = paymentData.third_last_trans_date;
                        }
                        return paymentData.payments;
                    }
                }
                else
                {
                    // Any other code asks the view to refresh its list and returns an empty list
                    // without advancing page.
                    TransactionView.RefreshList();
                }
            }
            catch
            {
                TransactionView.RefreshList();
            }

            return new List<Payment>();
        }
    }
}
