// Stands in for the Android main thread as Xamarin.Forms code sees it: a facade over the Mono.Android
// stand-in's main thread queue (Android.OS.Looper.MainLooper) for the host and for tests, which pump
// it. While a queued action runs, a SynchronizationContext posting to the queue is current, so
// `await` in page code resumes on the main thread.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
	public static class MainLooper
	{
		/// <summary>Queues an action for the main thread.</summary>
		public static void Post (Action action) => Looper.MainLooper.Post (action);

		/// <summary>Queues an action for the main thread after <paramref name="delay"/>.</summary>
		public static void PostDelayed (Action action, TimeSpan delay) => Looper.MainLooper.PostDelayed (action, delay);

		/// <summary>Runs <paramref name="action"/> on the main thread (queued, then pumped until it has run, as a
		/// user's input would be); its exception, if any, is rethrown here.</summary>
		public static void Invoke (Action action, TimeSpan? timeout = null)
		{
			if (action == null)
				throw new ArgumentNullException (nameof (action));
			Exception error = null;
			var done = false;
			Post (() => {
				try {
					action ();
				} catch (Exception e) {
					error = e;
				} finally {
					done = true;
				}
			});
			if (!RunUntil (() => done, timeout ?? TimeSpan.FromSeconds (30)))
				throw new TimeoutException ("The main thread did not get to the action in time.");
			if (error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (error).Throw ();
		}

		/// <summary>Runs the queued actions that are due; returns how many ran.</summary>
		public static int RunPending () => Looper.MainLooper.RunPending ();

		/// <summary>Pumps the queue until <paramref name="done"/> is true; false if <paramref name="timeout"/> passes first.</summary>
		public static bool RunUntil (Func<bool> done, TimeSpan timeout) => Looper.MainLooper.RunUntil (done, timeout);

		/// <summary>Pumps the queue for <paramref name="time"/>.</summary>
		public static void RunFor (TimeSpan time) => Looper.MainLooper.RunFor (time);

		/// <summary>Pumps the queue until Quit() or until <paramref name="until"/> is true.</summary>
		public static void Loop (Func<bool> until = null) => Looper.MainLooper.Loop (until);

		public static void Quit () => Looper.MainLooper.Quit ();

		/// <summary>True on the thread that pumps the queue.</summary>
		public static bool IsMainThread => Looper.MainLooper.IsCurrentThread;

		/// <summary>The context that posts to the queue (current while a queued action runs).</summary>
		public static SynchronizationContext SynchronizationContext => Looper.MainLooper.SynchronizationContext;

		/// <summary>Exceptions that escaped queued actions (on a phone they would end the app).</summary>
		public static IReadOnlyList<Exception> UnhandledExceptions => Looper.MainLooper.UnhandledExceptions;
	}
}
