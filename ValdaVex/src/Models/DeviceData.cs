namespace ValdaVex.Models
{
    /// <summary>
    /// Description of the device sent with login and signup requests.
    /// </summary>
    public class DeviceData
    {
        public string device_id { get; set; }
        public string app_version { get; set; }
        public string app_version_code { get; set; }
        public string idiom { get; set; }
        public string manufacturer { get; set; }
        public string model { get; set; }
        public string platform { get; set; }
        public string version { get; set; }
    }
}
