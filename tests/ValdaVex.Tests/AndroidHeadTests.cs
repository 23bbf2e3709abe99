using System;
using System.Linq;
using JavaSdks;
using SkiaSharp;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // The Android head: the start through MainActivity, its native services and renderers, and the
    // two SDK bindings joined to it.
    public class AndroidHeadTests
    {
        [Fact]
        public void TheAppStartsThroughMainActivityOnItsFirstPageWithTheServersCountry()
        {
            using var app = new AppDriver().Launch();
            app.WaitFor<StartPage>();
            app.WaitFor(() => Utils.IpCountryCode == app.State.Settings.DefaultGeoCountry, "user/country answered");
            Assert.Contains(Screen.Shown, p => p is StartPage);
        }

        [Fact]
        public void CompressImageReencodesPicturesAndLeavesPdfsAlone()
        {
            using var app = new AppDriver().Launch();
            using var bitmap = new SKBitmap(40, 30);
            bitmap.Erase(SKColors.CornflowerBlue);
            var png = bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            var pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 not a picture");

            var jpeg = AppServices.CompressImage(png, "/cache/front.png");
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
            using var decoded = SKBitmap.Decode(jpeg);
            Assert.Equal(40, decoded.Width);
            Assert.Same(pdf, AppServices.CompressImage(pdf, "/cache/statement.pdf"));
        }

        [Fact]
        public void EntriesAndEditorsOfAShownPageGetTheirRenderersWithoutPadding()
        {
            using var app = new AppDriver().Launch();
            app.Tap(app.WaitFor<StartPage>().FindByName<Button>("btnLogin"));
            var login = app.WaitFor<LoginPage>();
            var entry = login.FindByName<IconEntry>("txtEmail").FindByName<Entry>("txt");
            app.Run(() => login.Navigation.PushAsync(new FeedbackPage()));
            var editor = app.WaitFor<FeedbackPage>().FindByName<DormeRex>("txtMessage").FindByName<Editor>("txt");
            app.Settle();

            foreach (var control in new[] { ((ViewRenderer<Entry, FormsEditText>)Platform.GetRenderer(entry)).Control,
                                            ((ViewRenderer<Editor, FormsEditText>)Platform.GetRenderer(editor)).Control })
            {
                Assert.Equal((0, 0, 0, 0), (control.PaddingLeft, control.PaddingTop, control.PaddingRight, control.PaddingBottom));
                Assert.Null(control.Background);
            }
        }

        [Fact]
        public void AFraudCheckReachesTheFraudSdkWithTheUserAndTransaction()
        {
            using var app = new AppDriver().Launch();
            var before = FraudEngineStandIn.Checks.Count;
            app.Run(() => AppServices.PerformFraudCheck("C-1042", "VX7781"));
            app.WaitFor(() => FraudEngineStandIn.Checks.Count > before, "the fraud check ran");
            var check = FraudEngineStandIn.Checks.Last();
            Assert.Contains("C-1042", check.CustomVariables.Values);
            Assert.Contains("VX7781", check.CustomVariables.Values);
            Assert.True(check.ResultDelivered);
        }

        [Fact]
        public void ADocumentScanEndsWithNothingBecauseTheReadersLicenceIsRefused()
        {
            using var app = new AppDriver().Launch();
            var refusals = DocumentReaderStandIn.Refusals.Count;
            System.Threading.Tasks.Task<ValdaVex.Models.DocumentData> scan = null;
            app.Run(() => scan = AppServices.ScanDocument());
            app.WaitFor(() => scan.IsCompleted, "the scan answered");
            Assert.Null(scan.Result);
            Assert.Equal(refusals + 1, DocumentReaderStandIn.Refusals.Count);
        }
    }
}
