// Stands in for Android's main thread message queue (android.os.Looper / Handler): a queue of
// actions, delayed actions and timers that whoever plays the host pumps (the launcher, a test).
// The thread that pumps is the "main thread"; while a queued action runs, a SynchronizationContext
// that posts back to the queue is current, so `await` in activity and page code resumes on the
// main thread, as on a phone.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public sealed class Looper
	{
		sealed class Message
		{
			public long Due;
			public long Seq;
			public Action Action;
		}

		sealed class MessageOrder : IComparer<Message>
		{
			public int Compare (Message x, Message y)
			{
				int c = x.Due.CompareTo (y.Due);
				return c != 0 ? c : x.Seq.CompareTo (y.Seq);
			}
		}

		sealed class LooperSynchronizationContext : SynchronizationContext
		{
			readonly Looper looper;

			public LooperSynchronizationContext (Looper looper)
			{
				this.looper = looper;
			}

			public override void Post (SendOrPostCallback d, object state) => looper.Post (() => d (state));

			public override void Send (SendOrPostCallback d, object state)
			{
				if (looper.IsCurrentThread) {
					d (state);
					return;
				}
				using (var done = new ManualResetEventSlim ()) {
					Exception error = null;
					looper.Post (() => {
						try {
							d (state);
						} catch (Exception e) {
							error = e;
						} finally {
							done.Set ();
						}
					});
					done.Wait ();
					if (error != null)
						throw error;
				}
			}

			public override SynchronizationContext CreateCopy () => this;
		}

		public static Looper MainLooper { get; } = new Looper ();

		readonly object sync = new object ();
		readonly SortedSet<Message> queue = new SortedSet<Message> (new MessageOrder ());
		readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew ();
		readonly List<Exception> unhandled = new List<Exception> ();
		long seq;
		Thread thread;
		int depth;
		bool quit;

		Looper ()
		{
			SynchronizationContext = new LooperSynchronizationContext (this);
		}

		/// <summary>Posts to this queue; current while a queued action runs.</summary>
		public SynchronizationContext SynchronizationContext { get; }

		/// <summary>The main thread: the thread that pumps (or last pumped) the queue.</summary>
		public Thread Thread => thread;

		public bool IsCurrentThread => thread != null && thread == Thread.CurrentThread;

		/// <summary>Exceptions that escaped a queued action (on a phone they would end the app).</summary>
		public IReadOnlyList<Exception> UnhandledExceptions {
			get { lock (sync) return unhandled.ToArray (); }
		}

		public event EventHandler<Exception> UnhandledException;

		/// <summary>Makes the calling thread the main thread (the thread that pumps).</summary>
		public void Prepare ()
		{
			lock (sync) {
				if (depth > 0 && thread != Thread.CurrentThread)
					throw new InvalidOperationException ("The main looper is being pumped by another thread.");
				thread = Thread.CurrentThread;
			}
		}

		public void Post (Action action) => PostDelayed (action, TimeSpan.Zero);

		public void PostDelayed (Action action, TimeSpan delay)
		{
			if (action == null)
				throw new ArgumentNullException (nameof (action));
			lock (sync) {
				var due = clock.ElapsedTicks + (long) (Math.Max (0, delay.TotalSeconds) * System.Diagnostics.Stopwatch.Frequency);
				queue.Add (new Message { Due = due, Seq = seq++, Action = action });
				Monitor.PulseAll (sync);
			}
		}

		/// <summary>Runs the action now when called on the main thread, else posts it.</summary>
		public void RunOrPost (Action action)
		{
			if (IsCurrentThread)
				action ();
			else
				Post (action);
		}

		bool TryTakeDue (out Message message)
		{
			lock (sync) {
				if (queue.Count > 0 && queue.Min.Due <= clock.ElapsedTicks) {
					message = queue.Min;
					queue.Remove (message);
					return true;
				}
			}
			message = null;
			return false;
		}

		void Enter ()
		{
			lock (sync) {
				if (depth > 0 && thread != Thread.CurrentThread)
					throw new InvalidOperationException ("The main looper is being pumped by another thread.");
				thread = Thread.CurrentThread;
				depth++;
			}
		}

		void Exit ()
		{
			lock (sync)
				depth--;
		}

		void Execute (Message message)
		{
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext (SynchronizationContext);
			try {
				message.Action ();
			} catch (Exception e) {
				lock (sync)
					unhandled.Add (e);
				Console.Error.WriteLine ("[looper] unhandled exception on the main thread: " + e);
				UnhandledException?.Invoke (this, e);
			} finally {
				SynchronizationContext.SetSynchronizationContext (previous);
			}
		}

		/// <summary>Runs every queued action that is due (including those they post), at most
		/// <paramref name="limit"/>; returns how many ran.</summary>
		public int RunPending (int limit = 10000)
		{
			Enter ();
			try {
				int n = 0;
				while (n < limit && TryTakeDue (out var m)) {
					Execute (m);
					n++;
				}
				return n;
			} finally {
				Exit ();
			}
		}

		/// <summary>Pumps the queue (waiting for delayed actions) until <paramref name="done"/> is true;
		/// false when <paramref name="timeout"/> passes first.</summary>
		public bool RunUntil (Func<bool> done, TimeSpan timeout)
		{
			if (done == null)
				throw new ArgumentNullException (nameof (done));
			var end = clock.Elapsed + timeout;
			while (true) {
				RunPending ();
				if (done ())
					return true;
				var left = end - clock.Elapsed;
				if (left <= TimeSpan.Zero)
					return false;
				WaitForWork (left < TimeSpan.FromMilliseconds (50) ? left : TimeSpan.FromMilliseconds (50));
			}
		}

		/// <summary>Pumps the queue for <paramref name="time"/>.</summary>
		public void RunFor (TimeSpan time)
		{
			RunUntil (() => false, time);
		}

		/// <summary>Pumps the queue until Quit() is called or <paramref name="until"/> (if given) is true.</summary>
		public void Loop (Func<bool> until = null)
		{
			lock (sync)
				quit = false;
			while (true) {
				RunPending ();
				lock (sync) {
					if (quit)
						return;
				}
				if (until != null && until ())
					return;
				WaitForWork (TimeSpan.FromMilliseconds (50));
			}
		}

		/// <summary>Ends Loop().</summary>
		public void Quit ()
		{
			lock (sync) {
				quit = true;
				Monitor.PulseAll (sync);
			}
		}

		void WaitForWork (TimeSpan max)
		{
			lock (sync) {
				var wait = max;
				if (queue.Count > 0) {
					var untilDue = TimeSpan.FromSeconds ((double) (queue.Min.Due - clock.ElapsedTicks) / System.Diagnostics.Stopwatch.Frequency);
					if (untilDue < wait)
						wait = untilDue;
				}
				if (wait > TimeSpan.Zero && !quit)
					Monitor.Wait (sync, wait);
			}
		}
	}
}
