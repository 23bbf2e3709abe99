namespace ValdaVex.Models
{
    /// <summary>
    /// Twitter profile read after sign-in; token is set by the app, and the first and last names
    /// are split from name at the first space.
    /// </summary>
    public class TwitterUser
    {
        public string id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string token { get; set; }

        public string FirstName
        {
            get
            {
                return (name ?? "").Trim().Split(new char[] { ' ' }, 2)[0];
            }
        }

        public string LastName
        {
            get
            {
                var splits = (name ?? "").Trim().Split(new char[] { ' ' }, 2);
                return splits.Length > 1 ? splits[1].Trim() : "";
            }
        }
    }
}
