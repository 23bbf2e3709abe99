/*
 * Wraps a text entry with debounced address autocomplete. Each keystroke restarts a 500 ms delay,
 * after which Google.GetPlaces fills a fixed set of GListItem children. Picking an item sets Text
 * and raises OnPlaceSelected with the place id and session id. The NoSearch flag lets programmatic
 * Text changes skip the search. SelectedPlace records whether the current text came from a pick,
 * which IsValid checks.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GAddressEntry : StackLayout
    {
        public delegate void OnPlaceSelectedDelegate(object sender, string placeId, string sessionId);
        /// <summary>
        /// Latest predictions, indexed the same as the list children; SelectedItemChanged looks up
        /// the picked description here.
        /// </summary>
        private List<GooglePrediction> places;

        public string SelectedPlace { get; set; }

        public string SessionId { get; set; }

        public string CountryISO { get; set; }

        public bool NoSearch { get; private set; }

        public OnPlaceSelectedDelegate OnPlaceSelected { get; set; }

        public EventHandler<FocusEventArgs> OnFocused
        {
            // Each assignment adds another handler to the entry's Focused event; nothing removes
            // earlier ones.
            set
            {
                txt.Focused += value;
            }
        }
        public string Text
        {
            get => txt.Text;
            set
            {
                try
                {
                    if (!string.Equals(txt.Text, value))
                    {
                        // Set before changing the entry so the TextChanged it raises skips the
                        // search and clears the flag. SelectedPlace gets the same value, so set
                        // text counts as a chosen address in IsValid. An equal value changes
                        // nothing and leaves the flag untouched.
                        NoSearch = true;
                        SelectedPlace = txt.Text = value;
                    }
                } catch { }
            }
        }
        public string ErrorText
        {
            get => lblError.Text;
            set => lblError.Text = value;
        }

        public bool IsErrorVisible
        {
            get => lblError.IsVisible;
            set => lblError.IsVisible = value;
        }
        public string Placeholder
        {
            get => txt.Placeholder;
            set => txt.Placeholder = value;
        }

        public bool Enabled
        {
            get
            {
                return IsEnabled;
            }
            set
            {
                try
                {
                    list.IsVisible = false;
                    txt.Unfocus();
                    IsErrorVisible = false;

                    if (!value)
                    {
                        // Going through Text clears both the entry and SelectedPlace without
                        // starting a search.
                        Text = "";
                        txt.TextColor = (Color)Application.Current.Resources["sybefenGray"];
                    }
                    else
                    {
                        txt.TextColor = Color.Black;
                    }

                    IsEnabled = value;
                } catch { }
            }
        }

        /// <summary>
        /// Replaced on every searching keystroke; cancelling the old source drops any delayed
        /// search still pending.
        /// </summary>
        CancellationTokenSource throttleCts = new CancellationTokenSource();   

        public GAddressEntry()
        {
            InitializeComponent();
            try
            {
                foreach (var view in list.Children)
                    (view as GListItem).SelectedItemChanged = SelectedItemChanged;
            } catch { }
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txt.Text))
                txt.Margin = new Thickness(-15, 0, -18, -3);
            else
                txt.Margin = new Thickness(-15, 0, -14, -3);

            if (!NoSearch)
            {
                SelectedPlace = ""; // Autocomplete text change, reset potential selected place
                // The swap and cancel mean only the last keystroke in a burst searches. Typing
                // "abc" quickly cancels the delays for "a" and "ab", so one search for "abc" runs
                // 500 ms after the last key. OnlyOnRanToCompletion skips cancelled delays. The
                // synchronization context runs PerformSearch where it can update the views.
                Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
                Task.Delay(TimeSpan.FromMilliseconds(500), throttleCts.Token)
                    .ContinueWith(a =>
                    {
                        PerformSearch(sender, e);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
                NoSearch = false;

            if (lblError.IsVisible)
                lblError.IsVisible = false;
        }
        private void Text_UnFocused(object sender, FocusEventArgs e)
        {
            IsValid();
        }

        public bool IsValid()
        {
            bool isValid = false;

            // Disabled controls are always valid. When enabled, empty text reports fieldRequired,
            // and text not taken from a pick reports selectAddress.
            if (string.IsNullOrWhiteSpace(txt.Text) && Enabled)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
            }
            else if (string.IsNullOrWhiteSpace(SelectedPlace) && Enabled)
            {
                lblError.Text = AppResources.selectAddress;
                lblError.IsVisible = true;
            }
            else
            {
                lblError.IsVisible = false;
                isValid = true;
            }
            return isValid;
        }

        async void PerformSearch(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Created once and reused for later searches until something else clears it.
                if (string.IsNullOrWhiteSpace(SessionId))
                {
                    SessionId = Guid.NewGuid().ToString();
                }

                // Every item is emptied before the new results arrive, so stale predictions never
                // mix with new ones.
                foreach (var view in list.Children)
                    (view as GListItem).PlaceItem = null;

                places = null;

                // Text of two characters or fewer leaves places null, so the list is hidden.
                if (e.NewTextValue.Length > 2)
                    places = await Google.GetPlaces(e.NewTextValue, CountryISO, SessionId);

                if (places != null && places.Count > 0)
                {
                    for (int i = 0; i < places.Count; i++)
                        (list.Children[i] as GListItem).PlaceItem = places[i];

                    list.IsVisible = true;
                    return;
                }
                list.IsVisible = false;
            }
            catch { }
        }

        private void SelectedItemChanged(object sender, string placeId)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(placeId))
                {
                    // Setting Text here makes the description both the entry text and
                    // SelectedPlace, and suppresses a new search. An unknown id yields an empty
                    // string.
                    Text = places.Where(p => p.place_id == placeId).Select(p => p.description).FirstOrDefault() ?? "";
                    txt.Unfocus();
                    list.IsVisible = false;
                    // The picked id goes out with the session id used for the searches that
                    // produced it.
                    OnPlaceSelected?.Invoke(sender, placeId, SessionId); // raise again with selected value
                }
            }
            catch { }
        }

        void txt_Focused(object sender, FocusEventArgs e)
        {
            // Below the count, focusing reopens the cached predictions. Otherwise the control is
            // disabled and made read-only, and lblInfo is shown instead of errors.
            if (Utils.GAddressCount < 3)
            {
                if (places != null && places.Count > 0)
                {
                    list.IsVisible = true;
                    return;
                }
            }
            else
            {
                IsEnabled = txt.IsEnabled = lblError.IsVisible = false;
                txt.IsReadOnly = lblInfo.IsVisible = true;
            }
        }

        public bool IsTextFocused
        {
            set
            {
                // Any assigned value focuses the entry; the value itself is ignored.
                txt.Focus();
            }
        }

    }
}
