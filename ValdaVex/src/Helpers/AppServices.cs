/*
 * Wraps platform features behind static calls so shared code never touches platform types
 * directly. Some calls resolve the registered IAppServices implementation on each call and pass
 * its result through. Others post a MessagingCenter message whose sender or argument carries the
 * data. The sharing helpers build a Xamarin.Essentials ShareFileRequest with a title and one file,
 * then start the share sheet without waiting for it to finish.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Xamarin.Forms;
namespace ValdaVex.Helpers
{
    /// <summary>
    /// The ShareFile overloads take this as an optional last parameter and default it to Other.
    /// </summary>
    public enum ShareType { Email, Sms, Link, Clipboard, Other, Contacts, Notes }
    /// <summary>
    /// Most methods here only post a MessagingCenter message; the platform code that subscribes to
    /// that message name does the work, so a renamed string silently does nothing. The
    /// IAppServices members forward to the platform service registered with DependencyService.
    /// </summary>
    public static class AppServices
    {
        public static void HideKeyboard()
        {
            DependencyService.Get<IAppServices>().HideKeyboard();
        }

        public static void ExitApp()
        {
            DependencyService.Get<IAppServices>().ExitApp();
        }

        public static bool RequestReview()
        {
            return DependencyService.Get<IAppServices>().RequestReview();
        }

        public static byte[] CompressImage(byte[] data, string path)
        {
            return DependencyService.Get<IAppServices>().CompressImage(data, path);
        }

        public static Task<DocumentData> ScanDocument()
        {
            return DependencyService.Get<IAppServices>().ScanDocument();
        }

        public static void PerformFraudCheck(string userId, string transactionNo)
        {
            DependencyService.Get<IAppServices>().PerformFraudCheck(userId, transactionNo);
        }

        public static Task<string> OpenGatewayPage(string url)
        {
            return DependencyService.Get<IAppServices>().OpenGatewayPage(url);
        }

        public static void OpenMail()
        {
            DependencyService.Get<IAppServices>().OpenMail();
        }

        public static void OpenSettings()
        {
            MessagingCenter.Send<object, object>(new object(), "OpenSystemSettings", new object());
        }

        public static void StartListenForIncomingCall()
        {
            MessagingCenter.Send<object, object>(new object(), "StartListenForIncomingCall", new object());
        }

        public static void StartSmsReciever()
        {
            MessagingCenter.Send<object, object>(new object(), "StartSmsReciever", new object());
        }

        public static void StartLocationService()
        {
            MessagingCenter.Send<object, object>(new object(), "StartLocationService", new object());

        }

        public static void OpenCamera()
        {
            MessagingCenter.Send<object, object>(new object(), "OpenCamera", new object());
        }


        /// <summary>
        /// true sends "ShowCallUi" and false sends "DismissCallUi", so a subscriber must listen to
        /// both names to both show and hide the call screen.
        /// </summary>
        public static void ShowCall(bool status = true)
        {
            if (status)
            {
                MessagingCenter.Send<object, object>(new object(), "ShowCallUi", new object());
            }
            else
            {
                MessagingCenter.Send<object, object>(new object(), "DismissCallUi", new object());
            }
        }

        /// <summary>
        /// The sender is a new two-item list holding confName at index 0 and userName at index 1,
        /// and additionalInfo is the message argument. A subscriber only receives this if it
        /// subscribes with the same generic types, object and List&lt;KeyValuePair&lt;string,
        /// dynamic&gt;&gt;.
        /// </summary>
        public static void JitseiMeet(string confName, List<KeyValuePair<string, dynamic>> additionalInfo, string userName)
        {
            MessagingCenter.Send<object, List<KeyValuePair<string, dynamic>>>(new List<string> { confName, userName }, "ShowJitsiMeeting", additionalInfo);
        }


        /// <summary>
        /// Uses the one-type Send overload, so the orientation travels as the sender string under
        /// the single message name "LOCK_ORIENTATION". false does not unlock; it sends
        /// "MYLANDSCAPE" instead of "PORTRAIT".
        /// </summary>
        public static void LockOrientationPortrait(bool status = true)
        {
            if (status)
            {
                Xamarin.Forms.MessagingCenter.Send<string>("PORTRAIT", "LOCK_ORIENTATION");
            }
            else
            {
                Xamarin.Forms.MessagingCenter.Send<string>("MYLANDSCAPE", "LOCK_ORIENTATION");

            }
        }


        /// <summary>
        /// Shares a fixed PNG expected in the app cache directory. Any exception thrown while
        /// building the request or starting the share is swallowed.
        /// </summary>
        public static void ShareApp(string title,string message)
        {
            try
            {
                Xamarin.Essentials.ShareFileRequest request = new Xamarin.Essentials.ShareFileRequest { Title = title, File = new Xamarin.Essentials.ShareFile(Xamarin.Essentials.FileSystem.CacheDirectory + "/AcelogoNew.png", "image/png") };
                Xamarin.Essentials.Share.RequestAsync(request);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The MIME type is worked out from url by Utils.GetMimeType.
        /// </summary>
        public static void ShareFile(string url, string title, ShareType type = ShareType.Other)
        {
            Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareFileRequest { Title = title, File = new Xamarin.Essentials.ShareFile(url, Utils.GetMimeType(url)), });
        }

        /// <summary>
        /// A fileType of "application/octet-stream" is treated as unknown and replaced by the type
        /// Utils.GetMimeType derives from url. Any other fileType is passed through unchanged.
        /// </summary>
        public static void ShareFile(string url, string fileType, string title, ShareType type = ShareType.Other)
        {
            Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareFileRequest { Title = title, File = new Xamarin.Essentials.ShareFile(url, fileType == "application/octet-stream" ? Utils.GetMimeType(url) : fileType), });
        }

        /// <summary>
        /// The file's MIME type comes from Utils.GetMimeType(url).
        /// </summary>
        public static void ShareFile(string body, string url, string fileType, string title, ShareType type = ShareType.Other)
        {
            Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareFileRequest { Title = title, File = new Xamarin.Essentials.ShareFile(url, Utils.GetMimeType(url)), });
        }

    }
}
