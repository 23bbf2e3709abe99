using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using RemitApi;
using ValdaVex.Droid;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValdaVex.Tests
{
    /// <summary>
    /// Starts RemitApi on a free loopback port and the app through MainActivity as the launcher
    /// does, with a fresh data folder, and drives it as a user would: taps, typing, waiting for
    /// pages. One app at a time: the tests do not run in parallel.
    /// </summary>
    public sealed class AppDriver : IDisposable
    {
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);

        public RemitServerHandle Server { get; }
        public RemitState State => Server.State;
        public MainActivity Activity { get; private set; }
        public string DataDir { get; }

        public AppDriver(Action<RemitState> seed = null)
        {
            Server = RemitServer.StartAsync("http://127.0.0.1:0").GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("VALDAVEX_API_URL", Server.ApiBase);
            Environment.SetEnvironmentVariable("VALDAVEX_WEB_URL", Server.Address);
            Environment.SetEnvironmentVariable("VALDAVEX_TWITTER_URL", Server.Address + "/twitter/");
            DataDir = Path.Combine(Path.GetTempPath(), "valdavex-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VALDAVEX_DATA_DIR", DataDir);
            Environment.SetEnvironmentVariable("VALDAVEX_PICK_FILE", null);
            Utils.User = null;
            Screen.Clear();
            seed?.Invoke(State);
        }

        /// <summary>Opens the app from its icon through the launcher and waits for its first page.</summary>
        public AppDriver Launch() => Open(null);

        /// <summary>
        /// The user taps <paramref name="link"/> in a mail: the launcher opens the app with it (a VIEW
        /// intent), or hands it to the app that runs.
        /// </summary>
        public AppDriver OpenLink(string link) => Open(link);

        AppDriver Open(string link)
        {
            var running = Activity != null && !Activity.IsDestroyed;
            Activity = AndroidLauncher.Program.Open(link);
            if (running)
                return this;
            WaitFor(() => Screen.Current != null, "the app shows a page");
            ForgetEarlierApps();
            return this;
        }

        /// <summary>The user closes the app and opens it again, on the same phone and server.</summary>
        public AppDriver Restart()
        {
            Run(() => Activity.Finish());
            WaitFor(() => Activity.IsDestroyed, "the app is closed");
            Utils.User = null;
            Screen.Clear();
            return Launch();
        }

        /// <summary>
        /// On the address lookup page shown (RemitApi's), the user searches <paramref name="query"/>
        /// and taps the first match containing <paramref name="choice"/>.
        /// </summary>
        public void LookUpAddress(string query, string choice)
        {
            var view = WaitFor<WebViewPage>().FindByName<WebView>("browser");
            WaitFor(() => Platform.GetRenderer(view) is WebViewRenderer r && r.Control.Content?.Contains("<form") == true, "the lookup page is loaded");
            var browser = ((WebViewRenderer)Platform.GetRenderer(view)).Control;
            Run(() => Assert.True(browser.SubmitForm(new Dictionary<string, string> { ["q"] = query }), "the lookup page has a search form"));
            WaitFor(() => browser.Content?.Contains(System.Net.WebUtility.HtmlEncode(choice)) == true, "'" + choice + "' is found");
            Run(() => Assert.True(browser.TapLink(choice), "'" + choice + "' is a link"));
        }

        /// <summary>
        /// A phone process hosts one App; this test process hosts one a test. Pages of earlier runs
        /// subscribed to the app's messages ("Login", "SendMoney", "WalletFlag" ...) with their App
        /// as subscriber and would answer this run's messages too: their subscriptions are dropped.
        /// </summary>
        static void ForgetEarlierApps()
        {
            var center = MessagingCenter.Instance;
            var subscriptions = (System.Collections.IDictionary)center.GetType()
                .GetField("_subscriptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(center);
            foreach (System.Collections.IList list in subscriptions.Values)
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var subscriber = ((WeakReference)list[i].GetType().GetProperty("Subscriber").GetValue(list[i])).Target;
                    if (subscriber is App earlier && earlier != Xamarin.Forms.Application.Current)
                        list.RemoveAt(i);
                }
        }

        public Page Page => Screen.Current;

        public void WaitFor(Func<bool> done, string what, TimeSpan? timeout = null)
        {
            Assert.True(MainLooper.RunUntil(done, timeout ?? Patience), "timed out waiting until " + what + "; on " + Screen.Current?.GetType().Name);
        }

        public T WaitFor<T>(Func<T, bool> also = null) where T : Page
        {
            WaitFor(() => Screen.Current is T page && (also == null || also(page)), typeof(T).Name + " is shown");
            return (T)Screen.Current;
        }

        /// <summary>Lets the app finish what it is doing for a while (server calls, timers).</summary>
        public void Settle(int milliseconds = 300) => MainLooper.RunFor(TimeSpan.FromMilliseconds(milliseconds));

        public T Find<T>(string name) where T : Element => Find<T>(Screen.Current, name);

        public static T Find<T>(Element root, string name) where T : Element
        {
            var found = root.FindByName<T>(name);
            Assert.True(found != null, name + " is on " + root.GetType().Name);
            return found;
        }

        public void Run(Action action) => MainLooper.Invoke(action);

        public void Tap(Button button) => Run(() => ((IButtonController)button).SendClicked());

        public void Tap(string buttonName) => Tap(Find<Button>(buttonName));

        /// <summary>Taps a view through its tap gesture recogniser (its command or Tapped handler).</summary>
        public void TapGesture(View view)
        {
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            Assert.True(tap != null, view.GetType().Name + " can be tapped");
            Run(() =>
            {
                if (tap.Command != null)
                    tap.Command.Execute(tap.CommandParameter);
                else
                    tap.SendTapped(view);
            });
        }

        public ShownAlert LastAlert => Screen.Alerts.LastOrDefault();

        /// <summary>The customer RemitApi holds from its start.</summary>
        public const string DemoEmail = "demo@valdavex.test", DemoPassword = "Demo1234";

        /// <summary>Types the e-mail and password into the LoginPage shown and taps Log in.</summary>
        public void SubmitLogin(string email, string password)
        {
            var login = WaitFor<LoginPage>();
            Run(() =>
            {
                login.FindByName<IconEntry>("txtEmail").FindByName<Entry>("txt").Text = email;
                login.FindByName<PasswordEntry>("txtPassword").FindByName<Entry>("txt").Text = password;
            });
            Tap(login.FindByName<Button>("btnLogin"));
        }

        /// <summary>StartPage → LoginPage → the dashboard, as the user logs in.</summary>
        public MainPage LogIn(string email = DemoEmail, string password = DemoPassword)
        {
            Tap(WaitFor<StartPage>().FindByName<Button>("btnLogin"));
            SubmitLogin(email, password);
            return WaitFor<MainPage>();
        }

        /// <summary>Every element below <paramref name="root"/>.</summary>
        public static IEnumerable<Element> Descendants(Element root)
        {
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (var below in Descendants(child))
                    yield return below;
            }
        }

        public void Dispose()
        {
            try
            {
                if (Activity != null && !Activity.IsDestroyed)
                    Run(() => Activity.Finish());
                MainLooper.RunFor(TimeSpan.FromMilliseconds(50));
            }
            finally
            {
                Server.StopAsync().GetAwaiter().GetResult();
                Utils.User = null;
                try { Directory.Delete(DataDir, true); } catch { }
            }
        }
    }
}
