/*
 * Sends JSON POSTs, GETs and multipart image uploads to a REST API at the base URL plus a
 * caller-given path, returning the response body as a string. Each call builds a new HttpClient
 * with the same headers, read at call time from the shared Utils state and the device: a user
 * token or the open hash, platform, device id, locale, app version and portal type. A 401 reply
 * while no modal page is open pushes a login page before the body is returned. Any exception is
 * caught and its message returned instead of a body.
 */
using ValdaVex.Helpers;
using ValdaVex.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Client
{
    /// <summary>
    /// Keeps no state per instance, so a token set or cleared in Utils applies from the next call
    /// on.
    /// </summary>
    public class RestClient
    {
        /// <summary>
        /// Sent unchanged as the Portal-Type header on every request.
        /// </summary>
        private const string PortalType = "com";
        private const string DefaultBaseUrl = "https://api.remitportal.example/api/";
        // The setting VALDAVEX_API_URL (an environment variable, ending with a slash) points the
        // client at another server; unset, the constant above is used.
        private static string BaseUrl => string.IsNullOrEmpty(Environment.GetEnvironmentVariable("VALDAVEX_API_URL")) ? DefaultBaseUrl : Environment.GetEnvironmentVariable("VALDAVEX_API_URL");
        /// <summary>
        /// Sent as the Open-Url-Hash header only when the user has no non-blank token, in place of
        /// Authorization.
        /// </summary>
        private const string OpenUrlHash = "<OPEN_URL_HASH>";
        public RestClient()
        {

        }

        public async System.Threading.Tasks.Task<string> PostAsync(string subUrl, object t)
        {
            try
            {
                // No separator is added, so the base must supply the slash: path "user/login"
                // yields ".../api/user/login".
                var Url = string.Concat(BaseUrl, subUrl);

                var request = new HttpClient();
                request.DefaultRequestHeaders.Clear();
                request.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                request.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
                // A token such as "abc" goes out as "Authorization: token abc"; a null user or
                // blank token sends the open hash instead, so exactly one of the two headers is
                // set.
                if (!string.IsNullOrWhiteSpace(Utils.User?.token))
                {
                    request.DefaultRequestHeaders.Add("Authorization", "token " + Utils.User?.token);
                }
                else
                {
                    request.DefaultRequestHeaders.Add("Open-Url-Hash", OpenUrlHash);
                }
                // Yields values such as "app Android" or "app iOS", from the Xamarin.Forms runtime
                // platform.
                request.DefaultRequestHeaders.Add("User-Agent", "app " + Device.RuntimePlatform);
                request.DefaultRequestHeaders.Add("Device-Id", Utils.DeviceId);
                request.DefaultRequestHeaders.Add("Accept-Language", Utils.Locale);
                request.DefaultRequestHeaders.Add("App-Version", AppInfo.VersionString);
                request.DefaultRequestHeaders.Add("Portal-Type", PortalType);

                var jsonSerializerSetting = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                var content = new StringContent(JsonConvert.SerializeObject(t, jsonSerializerSetting));
                // StringContent defaults to text/plain; this relabels the body as
                // application/json, with no charset parameter.
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                var response = await request.PostAsync(Url, content);
                // The modal-stack check keeps a second login page from being pushed when one, or
                // any other modal, is already shown; quick login is chosen when Utils allows it,
                // otherwise the full login page, pushed without animation.
                if (response.StatusCode == HttpStatusCode.Unauthorized && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                {
                    if (Utils.CanQuickLogin())
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new QuickLoginPage()), false);
                    else
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new LoginPage()), false);
                }

                // The body is returned for every status code, errors and 401 included, so callers
                // must tell success from failure by its content.
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                // Network, serialization and navigation failures all end here; the message string
                // comes back where a body was expected, with the same string type.
                return ex.Message;
            }
        }

        public async System.Threading.Tasks.Task<string> GetAsync(string subUrl)
        {
            try
            {
                var request = new HttpClient();
                request.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                if (!string.IsNullOrWhiteSpace(Utils.User?.token))
                {
                    request.DefaultRequestHeaders.Add("Authorization", "token " + Utils.User?.token);
                }
                else
                {
                    request.DefaultRequestHeaders.Add("Open-Url-Hash", OpenUrlHash);
                }
                request.DefaultRequestHeaders.Add("User-Agent", "app " + Device.RuntimePlatform);
                request.DefaultRequestHeaders.Add("Device-Id", Utils.DeviceId);
                request.DefaultRequestHeaders.Add("Accept-Language", Utils.Locale);
                request.DefaultRequestHeaders.Add("App-Version", AppInfo.VersionString);
                request.DefaultRequestHeaders.Add("Portal-Type", PortalType);

                // Formatting with one empty argument removes any "{0}" in the combined URL; a lone
                // brace makes Format throw, which the catch below turns into a returned message.
                var uri = new Uri(string.Format(BaseUrl + subUrl, string.Empty));

                var response = await request.GetAsync(uri);
                if (response.StatusCode == HttpStatusCode.Unauthorized && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                {
                    if (Utils.CanQuickLogin())
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new QuickLoginPage()), false);
                    else
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new LoginPage()), false);
                }

                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public async System.Threading.Tasks.Task<string> PostFileAsync(string subUrl, Dictionary<string, byte[]> files)
        {
            try
            {
                var Url = string.Concat(BaseUrl, subUrl);


                var request = new HttpClient();
                request = new HttpClient();
                request.DefaultRequestHeaders.Clear();
                // Header choice mirrors PostAsync; no Accept header is set for uploads.
                if (!string.IsNullOrWhiteSpace(Utils.User?.token))
                {
                    request.DefaultRequestHeaders.Add("Authorization", "token " + Utils.User?.token);
                }
                else
                {
                    request.DefaultRequestHeaders.Add("Open-Url-Hash", OpenUrlHash);
                }
                request.DefaultRequestHeaders.Add("User-Agent", "app " + Device.RuntimePlatform);
                request.DefaultRequestHeaders.Add("Device-Id", Utils.DeviceId);
                request.DefaultRequestHeaders.Add("Accept-Language", Utils.Locale);
                request.DefaultRequestHeaders.Add("App-Version", AppInfo.VersionString);
                request.DefaultRequestHeaders.Add("Portal-Type", PortalType);

                var requestContent = new MultipartFormDataContent();
                foreach (var file in files)
                {
                    // Each entry becomes one part named by its key in quotes, with a fresh random
                    // file name ending in ".jpeg" whatever the bytes hold; an empty dictionary
                    // posts a multipart body with no parts.
                    requestContent.Add(new StreamContent(new MemoryStream(file.Value)), $"\"{file.Key}\"", $"\"{Guid.NewGuid().ToString()}.jpeg\"");
                }

                var response = await request.PostAsync(Url, requestContent);
                if (response.StatusCode == HttpStatusCode.Unauthorized && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                {
                    if (Utils.CanQuickLogin())
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new QuickLoginPage()), false);
                    else
                        await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new LoginPage()), false);
                }

                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
