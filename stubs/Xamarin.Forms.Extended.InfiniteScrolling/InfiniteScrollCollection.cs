// Stand-in for Xamarin.Forms.Extended.InfiniteScrollCollection<T>: an ObservableCollection that
// loads its next page through OnLoadMore while OnCanLoadMore allows it. InfiniteScrollBehavior
// calls LoadMoreAsync when a ListView shows its last item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.Extended
{
    internal interface IInfiniteScrollLoader
    {
        bool CanLoadMore { get; }

        Task LoadMoreAsync();
    }

    public class InfiniteScrollCollection<T> : ObservableCollection<T>, IInfiniteScrollLoader
    {
        public Func<Task<IEnumerable<T>>> OnLoadMore { get; set; }

        public Func<bool> OnCanLoadMore { get; set; }

        public bool CanLoadMore => OnLoadMore != null && (OnCanLoadMore?.Invoke() ?? true);

        /// <summary>
        /// Fetches the next page through OnLoadMore and appends it; a null page adds nothing.
        /// </summary>
        public async Task LoadMoreAsync()
        {
            if (!CanLoadMore)
                return;

            var items = await OnLoadMore();
            if (items != null)
                AddRange(items);
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));

            foreach (var item in items)
                Add(item);
        }
    }
}
