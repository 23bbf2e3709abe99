/*
 * Request body for signing in, either by email and password or through a provider, with an app
 * token and device details.
 */
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    class LoginReq
    {
        public string email { get; set; }

        public string password { get; set; }

        public string app_token { get; set; }

        public DeviceData device_info { get; set; }

        public string provider_id { get; set; }

        public string provider { get; set; }

    }
}
