namespace Priteza.JALRILIO.Core
{
	/// <summary>
	/// Represents a smart wrapper that ensures that generic value is available only to certain isolation thread.
	/// </summary>
	public sealed class ThreadIsolatedHolder<T>
	{
		/// <summary>
		/// Gets the value that is wrapped by this class instance.
		/// </summary>
		public T Value
		{
			get
			{
				// Every read checks the calling thread, so the value can be read only from the
				// isolation thread, or slave index, given at construction.
				IsolationThreadsHelper.EnsureIsolationThread(m_isolationThread, m_frameRenderSlaveIndex);
				return m_value;
			}
		}

		private readonly IsolationThreads m_isolationThread;
		private readonly int m_frameRenderSlaveIndex;
		private readonly T m_value;

		/// <summary>
		/// -1 is the default for holders not bound to a render slave.
		/// </summary>
		public ThreadIsolatedHolder(T value, IsolationThreads isolationThread, int frameRenderSlaveIndex = -1)
		{
			m_value = value;
			m_isolationThread = isolationThread;
			m_frameRenderSlaveIndex = frameRenderSlaveIndex;
		}
	}
}
