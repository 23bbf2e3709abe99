// Stands in for the phone's screen under a Xamarin.Forms Android app. Nothing is drawn: each page
// that comes to the top (MainPage set or changed, NavigationPage push/pop, modal push/pop, the
// current page of a tabbed/carousel/flyout page) is printed ("[screen] <PageType> <Title>") and
// recorded, with the Appearing/Disappearing the platform sends; alerts, action sheets and prompts
// (Page.DisplayAlert / DisplayActionSheet / DisplayPromptAsync) are printed, recorded and answered
// by a settable answer (by default: accept / the first button / the initial value); addresses the
// app asks another app to open are printed and recorded.
//
// For tests: Screen.Current (the page on top), Screen.Shown (every page shown, oldest first),
// Screen.Alerts, Screen.AlertAnswer / ActionSheetAnswer / PromptAnswer, Screen.PressBack (),
// Screen.Clear ().
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>An alert, action sheet or prompt shown on the screen and how it was answered.</summary>
	public sealed class ShownAlert
	{
		internal ShownAlert (string kind, string title, string message, IReadOnlyList<string> buttons)
		{
			Kind = kind;
			Title = title;
			Message = message;
			Buttons = buttons;
		}

		/// <summary>"alert", "action sheet" or "prompt".</summary>
		public string Kind { get; }
		public string Title { get; }
		public string Message { get; }
		public IReadOnlyList<string> Buttons { get; }

		/// <summary>The answer given: "True"/"False" for an alert, the button or the text entered, or null.</summary>
		public string Answer { get; internal set; }

		public override string ToString () => $"{Kind}: {Title}: {Message} [{string.Join ("|", Buttons)}] -> {Answer}";
	}

	public static class Screen
	{
		static readonly object Sync = new object ();
		static readonly object Subscriber = new object ();
		static readonly List<Page> shown = new List<Page> ();
		static readonly List<ShownAlert> alerts = new List<ShownAlert> ();
		static readonly List<Uri> opened = new List<Uri> ();
		static List<Page> appeared = new List<Page> ();
		static FormsAppCompatActivity activity;
		static Application application;
		static Page current;
		static bool refreshing, dirty, alertsSubscribed, covered;

		static Screen ()
		{
			// another activity of the app (not hosting Forms) on top: it is what the screen shows
			ActivityThread.ActivityResumed += a => {
				if (a is FormsAppCompatActivity)
					return;
				covered = true;
				Console.WriteLine ($"[screen] {a.GetType ().Name}");
			};
		}

		/// <summary>The page on top of the screen: the top of the modal stack, else the page shown in MainPage.</summary>
		public static Page Current {
			get { lock (Sync) return current; }
		}

		/// <summary>Every page that came to the top, oldest first.</summary>
		public static IReadOnlyList<Page> Shown {
			get { lock (Sync) return shown.ToArray (); }
		}

		/// <summary>Every alert, action sheet and prompt shown, oldest first.</summary>
		public static IReadOnlyList<ShownAlert> Alerts {
			get { lock (Sync) return alerts.ToArray (); }
		}

		/// <summary>Addresses the app asked another app (the browser) to open.</summary>
		public static IReadOnlyList<Uri> OpenedUris {
			get { lock (Sync) return opened.ToArray (); }
		}

		/// <summary>Answers alerts: true taps accept, false cancel. By default accept when there is an accept button.</summary>
		public static Func<AlertArguments, bool> AlertAnswer { get; set; } = DefaultAlertAnswer;

		/// <summary>Answers action sheets with the button tapped. By default the first button, else cancel.</summary>
		public static Func<ActionSheetArguments, string> ActionSheetAnswer { get; set; } = DefaultActionSheetAnswer;

		/// <summary>Answers prompts with the text entered (null cancels). By default the initial value.</summary>
		public static Func<PromptArguments, string> PromptAnswer { get; set; } = DefaultPromptAnswer;

		/// <summary>Raised when a page comes to the top.</summary>
		public static event EventHandler<Page> PageShown;

		public static bool DefaultAlertAnswer (AlertArguments args) => args.Accept != null;

		public static string DefaultActionSheetAnswer (ActionSheetArguments args) => args.Buttons?.FirstOrDefault () ?? args.Cancel ?? args.Destruction;

		public static string DefaultPromptAnswer (PromptArguments args) => args.InitialValue ?? "";

		/// <summary>Forgets the pages, alerts and addresses recorded so far and restores the default answers.</summary>
		public static void Clear ()
		{
			lock (Sync) {
				shown.Clear ();
				alerts.Clear ();
				opened.Clear ();
			}
			AlertAnswer = DefaultAlertAnswer;
			ActionSheetAnswer = DefaultActionSheetAnswer;
			PromptAnswer = DefaultPromptAnswer;
		}

		/// <summary>The user presses the back key: the foreground activity (the app's Forms activity, or another
		/// activity of the app on top of it) handles it on the main thread queue. False when nothing is shown.</summary>
		public static bool PressBack ()
		{
			var a = ActivityThread.ResumedActivity ?? activity;
			if (a == null || a.IsDestroyed)
				return false;
			global::Android.OS.Looper.MainLooper.Post (() => {
				if (!a.IsDestroyed)
					a.OnBackPressed ();
			});
			return true;
		}

		internal static void OpenExternally (Uri uri)
		{
			lock (Sync)
				opened.Add (uri);
			Console.WriteLine ("[screen] open " + uri + " (in another app)");
		}

		// ------------------------------------------------------------ host side

		internal static void Attach (FormsAppCompatActivity host, Application app)
		{
			if (application != null && application != app)
				Unsubscribe (application);
			activity = host;
			if (application != app) {
				application = app;
				app.PropertyChanging += OnAppPropertyChanging;
				app.PropertyChanged += OnAppPropertyChanged;
				app.DescendantAdded += OnDescendantAdded;
				app.DescendantRemoved += OnDescendantRemoved;
				app.ModalPushed += OnModalPushed;
				app.ModalPopped += OnModalPopped;
			}
			SubscribeAlerts ();
			Platform.Attach (app.MainPage, host);
			foreach (var modal in app.NavigationProxy.ModalStack)
				Platform.Attach (modal, host);
		}

		internal static void Detach (FormsAppCompatActivity host)
		{
			if (activity != host)
				return;
			var app = application;
			if (app != null) {
				Unsubscribe (app);
				Platform.Detach (app.MainPage);
				foreach (var modal in app.NavigationProxy.ModalStack)
					Platform.Detach (modal);
			}
			foreach (var p in Enumerable.Reverse (appeared))
				p.SendDisappearing ();
			lock (Sync) {
				appeared = new List<Page> ();
				current = null;
				application = null;
				activity = null;
			}
		}

		static void Unsubscribe (Application app)
		{
			app.PropertyChanging -= OnAppPropertyChanging;
			app.PropertyChanged -= OnAppPropertyChanged;
			app.DescendantAdded -= OnDescendantAdded;
			app.DescendantRemoved -= OnDescendantRemoved;
			app.ModalPushed -= OnModalPushed;
			app.ModalPopped -= OnModalPopped;
		}

		static void OnAppPropertyChanging (object sender, PropertyChangingEventArgs e)
		{
			if (e.PropertyName == nameof (Application.MainPage))
				Platform.Detach (((Application) sender).MainPage);
		}

		static void OnAppPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != nameof (Application.MainPage))
				return;
			Platform.Attach (((Application) sender).MainPage, activity);
			Refresh ();
		}

		static void OnDescendantAdded (object sender, ElementEventArgs e) => Platform.Attach (e.Element, activity);

		static void OnDescendantRemoved (object sender, ElementEventArgs e) => Platform.Detach (e.Element);

		static void OnModalPushed (object sender, ModalPushedEventArgs e)
		{
			Platform.Attach (e.Modal, activity);
			Refresh ();
		}

		static void OnModalPopped (object sender, ModalPoppedEventArgs e)
		{
			Refresh ();
			Platform.Detach (e.Modal);
		}

		/// <summary>The back key on the Forms activity: the top page (then a modal) handles it first.</summary>
		internal static bool SendBackButtonPressed ()
		{
			var app = application;
			if (app == null)
				return false;
			var modals = app.NavigationProxy.ModalStack;
			var root = modals.Count > 0 ? modals [modals.Count - 1] : app.MainPage;
			if (root != null && root.SendBackButtonPressed ())
				return true;
			if (modals.Count > 0) {
				_ = app.MainPage.Navigation.PopModalAsync ();
				return true;
			}
			return false;
		}

		static List<Page> VisibleChain ()
		{
			var chain = new List<Page> ();
			var app = application;
			if (app == null)
				return chain;
			var modals = app.NavigationProxy.ModalStack;
			var page = modals.Count > 0 ? modals [modals.Count - 1] : app.MainPage;
			while (page != null && !chain.Contains (page)) {
				chain.Add (page);
				switch (page) {
				case NavigationPage np: page = np.CurrentPage; break;
				case TabbedPage tp: page = tp.CurrentPage; break;
				case CarouselPage cp: page = cp.CurrentPage; break;
				case FlyoutPage fp: page = fp.Detail; break;
				case Shell sh: page = sh.CurrentPage; break;
				default: page = null; break;
				}
			}
			return chain;
		}

		/// <summary>Brings the screen up to date with the app's pages (lifecycle, printing, recording).</summary>
		internal static void Refresh ()
		{
			// pages come to the screen while the app's activity is in the foreground (again on its OnResume)
			if (activity == null || activity.IsDestroyed || !activity.LifecycleStateIsResumed)
				return;
			if (refreshing) {
				dirty = true;
				return;
			}
			refreshing = true;
			try {
				do {
					dirty = false;
					var chain = VisibleChain ();
					var gone = appeared.Where (p => !chain.Contains (p)).Reverse ().ToList ();
					var coming = chain.Where (p => !appeared.Contains (p)).ToList ();
					appeared = chain;
					foreach (var p in gone)
						p.SendDisappearing ();
					var top = chain.LastOrDefault ();
					if (top != null && top == current && covered) {
						covered = false;
						Console.WriteLine (string.IsNullOrEmpty (top.Title) ? $"[screen] {top.GetType ().Name}" : $"[screen] {top.GetType ().Name} {top.Title}");
					}
					if (top != null && top != current) {
						covered = false;
						lock (Sync) {
							current = top;
							shown.Add (top);
						}
						Console.WriteLine (string.IsNullOrEmpty (top.Title) ? $"[screen] {top.GetType ().Name}" : $"[screen] {top.GetType ().Name} {top.Title}");
						PageShown?.Invoke (null, top);
					} else if (top == null) {
						lock (Sync)
							current = null;
					}
					foreach (var p in coming)
						p.SendAppearing ();
				} while (dirty);
			} finally {
				refreshing = false;
			}
		}

		// ------------------------------------------------------------ dialogs

		static void SubscribeAlerts ()
		{
			if (alertsSubscribed)
				return;
			alertsSubscribed = true;
			MessagingCenter.Subscribe<Page, AlertArguments> (Subscriber, Page.AlertSignalName, (page, args) => {
				var buttons = new [] { args.Accept, args.Cancel }.Where (b => b != null).ToList ();
				var shownAlert = Record (new ShownAlert ("alert", args.Title, args.Message, buttons));
				global::Android.OS.Looper.MainLooper.Post (() => {
					var answer = (AlertAnswer ?? DefaultAlertAnswer) (args);
					shownAlert.Answer = answer.ToString ();
					Console.WriteLine ($"[alert] -> {(answer ? args.Accept ?? "OK" : args.Cancel)}");
					args.SetResult (answer);
				});
			});
			MessagingCenter.Subscribe<Page, ActionSheetArguments> (Subscriber, Page.ActionSheetSignalName, (page, args) => {
				var buttons = (args.Buttons ?? Enumerable.Empty<string> ()).Concat (new [] { args.Destruction, args.Cancel }).Where (b => b != null).ToList ();
				var shownAlert = Record (new ShownAlert ("action sheet", args.Title, null, buttons));
				global::Android.OS.Looper.MainLooper.Post (() => {
					var answer = (ActionSheetAnswer ?? DefaultActionSheetAnswer) (args);
					shownAlert.Answer = answer;
					Console.WriteLine ($"[action sheet] -> {answer}");
					args.SetResult (answer);
				});
			});
			MessagingCenter.Subscribe<Page, PromptArguments> (Subscriber, Page.PromptSignalName, (page, args) => {
				var buttons = new [] { args.Accept, args.Cancel }.Where (b => b != null).ToList ();
				var shownAlert = Record (new ShownAlert ("prompt", args.Title, args.Message, buttons));
				global::Android.OS.Looper.MainLooper.Post (() => {
					var answer = (PromptAnswer ?? DefaultPromptAnswer) (args);
					shownAlert.Answer = answer;
					Console.WriteLine ($"[prompt] -> {answer ?? args.Cancel}");
					args.SetResult (answer);
				});
			});
		}

		static ShownAlert Record (ShownAlert alert)
		{
			lock (Sync)
				alerts.Add (alert);
			Console.WriteLine ($"[{alert.Kind}] {alert.Title}: {alert.Message} [{string.Join ("|", alert.Buttons)}]");
			return alert;
		}
	}
}
