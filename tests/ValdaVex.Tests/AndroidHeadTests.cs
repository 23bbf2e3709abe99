/*
 * Checks two behaviours of the Android head on an app started through AppDriver. First,
 * AppServices.CompressImage turns a PNG into a JPEG of the same width and hands a PDF's byte array
 * back untouched. Second, the native text controls behind an Entry on LoginPage and an Editor on
 * FeedbackPage have no padding and no background.
 */
using System;
using System.Linq;
using SkiaSharp;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ValdaVex.Tests
{
    // The Android head: its native services and renderers (the start through MainActivity and the
    // two SDK bindings are walked by the job tests).
    public class AndroidHeadTests
    {
        [Fact]
        public void CompressImageReencodesPicturesAndLeavesPdfsAlone()
        {
            using var app = new AppDriver().Launch();
            using var bitmap = new SKBitmap(40, 30);
            bitmap.Erase(SKColors.CornflowerBlue);
            var png = bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            var pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 not a picture");

            // The file name travels with the bytes: the two calls differ in content and in a .png
            // or .pdf path. Assert.Same below requires the PDF call to return the very array it
            // was given.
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
            // FeedbackPage is pushed over LoginPage without logging in. Settle then lets the push
            // and the renderer creation finish before the renderers are read.
            app.Run(() => login.Navigation.PushAsync(new FeedbackPage()));
            var editor = app.WaitFor<FeedbackPage>().FindByName<MessageEditor>("txtMessage").FindByName<Editor>("txt");
            app.Settle();

            // The Entry and Editor renderers both expose a FormsEditText as their native Control,
            // so one loop checks both.
            foreach (var control in new[] { ((ViewRenderer<Entry, FormsEditText>)Platform.GetRenderer(entry)).Control,
                                            ((ViewRenderer<Editor, FormsEditText>)Platform.GetRenderer(editor)).Control })
            {
                Assert.Equal((0, 0, 0, 0), (control.PaddingLeft, control.PaddingTop, control.PaddingRight, control.PaddingBottom));
                Assert.Null(control.Background);
            }
        }
    }
}
