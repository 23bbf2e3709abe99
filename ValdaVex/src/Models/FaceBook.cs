namespace ValdaVex.Models
{
    /// <summary>
    /// Facebook profile fields read after sign-in.
    /// </summary>
    public class FaceBook
    {
        public string id { get; set; }
        public string email { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
    }
}
