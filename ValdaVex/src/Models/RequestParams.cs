namespace ValdaVex.Models
{
    /// <summary>
    /// Date range and promo code for the list of invited customers.
    /// </summary>
    public class RequestParams<T1, T2, T3>
    {
        public T1 from_date { get; set; }
        public T2 to_date { get; set; }
        public T3 promo_code { get; set; }

        public RequestParams(T1 from_date, T2 to_date, T3 promo_code)
        {
            this.from_date = from_date;
            this.to_date = to_date;
            this.promo_code = promo_code;
        }
    }
}
