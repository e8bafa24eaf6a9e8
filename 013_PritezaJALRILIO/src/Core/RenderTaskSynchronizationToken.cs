using System;

namespace Priteza.JALRILIO.Core
{
	/// <summary>
	/// NEW LOCK SYSTEM: A class providing synchronization primitives for execution flow inside the render task.
	/// </summary>
	public class RenderTaskSynchronizationToken
		: IDisposable
	{
		private readonly object m_loopBarrierLocker = new object();
		private bool m_isLoopBarrierRequested = false;

		private readonly System.Threading.CancellationTokenSource m_cancellationTokenSource
			= new System.Threading.CancellationTokenSource();

		public System.Threading.CancellationToken CancellationToken
		{
			get
			{
				return m_cancellationTokenSource.Token;
			}
		}

		/// <summary>
		/// Requests the cancellation of associated render task.
		/// </summary>
		public void Cancel()
		{
			m_cancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Requests the execution synchronization with main thread loop.
		/// </summary>
		public void EnterBarrier()
		{
			// The lock is held from here until ExitBarrier; Monitor.Wait releases it only while
			// parked. EnterBarrier and ExitBarrier must run on the same thread.
			System.Threading.Monitor.Enter(m_loopBarrierLocker);
			m_isLoopBarrierRequested = true;
			System.Threading.Monitor.Wait(m_loopBarrierLocker);
		}

		/// <summary>
		/// Ends the render task execution synchronization with main thread loop.
		/// </summary>
		public void ExitBarrier()
		{
			m_isLoopBarrierRequested = false;
			System.Threading.Monitor.Exit(m_loopBarrierLocker);
		}

		/// <summary>
		/// Provides a proper synchronization between activated render task execution flow and main thread loop.
		/// May be called by main thread loop only
		/// after request is provided for boost synchronization with the task.
		/// </summary>
		public void TaskBarrierWithLoopSync()
		{
			// Keeps pulsing until ExitBarrier clears the flag, so a pulse sent before the task
			// reaches Wait is repeated and not lost. This spins while a task is inside the
			// barrier.
			while(m_isLoopBarrierRequested) {
				lock(m_loopBarrierLocker) {
					System.Threading.Monitor.Pulse(m_loopBarrierLocker);
				}
			}
		}

		/// <summary>
		/// Disposes unmanaged resources of this render task synchronization token.
		/// </summary>
		public void Dispose()
		{
			// After this, CancellationToken and Cancel must not be used.
			m_cancellationTokenSource.Dispose();
		}
	}
}
