namespace ValdaVex.Models
{
    /// <summary>
    /// Preference request carrying the app-rating choice: 1 rated, 0 later.
    /// </summary>
    public class Rating
    {
        public int rate_flag { get; set; }

        public Rating(int rate_flag)
        {
            this.rate_flag = rate_flag;
        }
    }
}
