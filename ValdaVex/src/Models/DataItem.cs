namespace ValdaVex.Models
{
    /// <summary>
    /// One entry of a dropdown or selection list; icon and group are optional.
    /// </summary>
    public class DataItem
    {
        public string id { get; set; }
        public string name { get; set; }
        public string icon { get; set; }
        public string group { get; set; }
    }
}
