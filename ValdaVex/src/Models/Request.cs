namespace ValdaVex.Models
{
    /// <summary>
    /// Profile update request carrying the uploaded picture's name.
    /// </summary>
    public class Request<T>
    {
        public T user_profile_picture { get; set; }

        public Request(T user_profile_picture)
        {
            this.user_profile_picture = user_profile_picture;
        }
    }
}
