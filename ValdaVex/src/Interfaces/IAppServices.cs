/*
 * Declares device-level services, such as app exit, keyboard hiding, image compression, document
 * scanning and opening gateway pages, for shared code to call through one interface.
 */
using ValdaVex.Models;
using System.Threading.Tasks;

namespace ValdaVex.Interfaces
{
    public interface IAppServices
    {
        void ExitApp();

        void HideKeyboard();

        bool RequestReview();

        byte[] CompressImage(byte[] data, string path);

        Task<DocumentData> ScanDocument();

        void PerformFraudCheck(string userId, string transactionNo);

        Task<string> OpenGatewayPage(string url);

        void OpenMail();

        void StartSmsReciever();
    }
}
