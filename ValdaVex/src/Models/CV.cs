namespace ValdaVex.Models
{
    /// <summary>
    /// Request carrying the phone number a verification code is sent to.
    /// </summary>
    public class CV<T>
    {
        public T phone { get; set; }

        public CV(T phone)
        {
            this.phone = phone;
        }
    }
}
