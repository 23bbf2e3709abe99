// Stand-in for Xamarin.Forms.Extended.InfiniteScrollBehavior: attached to a ListView whose
// ItemsSource is an InfiniteScrollCollection, it loads the next page when the last item appears.
// IsLoadingMore is true while a page loads (two-way, so the page's busy flag follows it), and no
// load starts while it is true. The behavior shares the ListView's BindingContext so its
// bindings resolve against the page's view model.
using System.Collections;

namespace Xamarin.Forms.Extended
{
    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty IsLoadingMoreProperty =
            BindableProperty.Create(nameof(IsLoadingMore), typeof(bool), typeof(InfiniteScrollBehavior), false,
                BindingMode.TwoWay);

        ListView associatedListView;

        public bool IsLoadingMore
        {
            get { return (bool)GetValue(IsLoadingMoreProperty); }
            set { SetValue(IsLoadingMoreProperty, value); }
        }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            associatedListView = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnListViewBindingContextChanged;
            bindable.ItemAppearing += OnListViewItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.BindingContextChanged -= OnListViewBindingContextChanged;
            bindable.ItemAppearing -= OnListViewItemAppearing;
            associatedListView = null;
            BindingContext = null;
            base.OnDetachingFrom(bindable);
        }

        void OnListViewBindingContextChanged(object sender, System.EventArgs e)
        {
            BindingContext = associatedListView?.BindingContext;
        }

        async void OnListViewItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (IsLoadingMore)
                return;

            var source = associatedListView?.ItemsSource;
            if (!(source is IInfiniteScrollLoader loader) || !(source is IList items) || items.Count == 0)
                return;

            if (!Equals(items[items.Count - 1], e.Item) || !loader.CanLoadMore)
                return;

            IsLoadingMore = true;
            try
            {
                await loader.LoadMoreAsync();
            }
            finally
            {
                IsLoadingMore = false;
            }
        }
    }
}
