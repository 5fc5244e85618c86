using System;
using System.Threading;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.Tests
{
	/// <summary>
	/// One STA thread running a Windows Forms message loop, as the host's thread does: forms are
	/// created and driven on it through Run, which waits for the delegate to finish there.
	/// </summary>
	public sealed class UiThread : IDisposable
	{
		private readonly Control invoker;

		public UiThread()
		{
			Control control = null;
			ManualResetEventSlim ready = new ManualResetEventSlim();
			Thread thread = new Thread(() =>
			{
				control = new Control();
				control.CreateControl();
				ready.Set();
				Application.Run();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			ready.Wait();
			invoker = control;
		}

		public T Run<T>(Func<T> func)
		{
			return (T)invoker.Invoke(func);
		}

		public void Run(Action action)
		{
			invoker.Invoke(action);
		}

		/// <summary>
		/// Queues the action on the UI thread without waiting, for one that opens a modal dialog.
		/// </summary>
		public void Post(Action action)
		{
			invoker.BeginInvoke(action);
		}

		/// <summary>
		/// Polls the condition on the UI thread (so queued messages, timers and modal loops go on
		/// between polls) until it holds; false after the timeout.
		/// </summary>
		public bool WaitFor(Func<bool> condition, int timeoutMs = 20000)
		{
			for (int waited = 0; waited < timeoutMs; waited += 50)
			{
				if (Run(condition))
					return true;
				Thread.Sleep(50);
			}
			return false;
		}

		public void Dispose()
		{
			invoker.BeginInvoke(new Action(Application.ExitThread));
		}
	}
}
