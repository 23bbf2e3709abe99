// Stands in for Plugin.StoreReview (the in-app store review prompt). There is no store here: a review request is
// printed on standard output and completes successfully.
using System;
using System.Threading.Tasks;

namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        Task RequestReview(bool testMode = false);
    }

    public static class CrossStoreReview
    {
        static readonly Lazy<IStoreReview> implementation = new Lazy<IStoreReview>(() => new StoreReviewStandIn());

        public static bool IsSupported => true;

        public static IStoreReview Current => implementation.Value;
    }

    internal class StoreReviewStandIn : IStoreReview
    {
        public Task RequestReview(bool testMode = false)
        {
            Console.WriteLine("StoreReview: review requested" + (testMode ? " (test mode)" : ""));
            return Task.CompletedTask;
        }
    }
}
