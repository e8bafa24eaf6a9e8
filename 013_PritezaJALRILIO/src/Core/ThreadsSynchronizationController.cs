/*
 * Coordinates the thread that constructs it (the application thread) with one frame builder
 * thread, one render master thread and MAX_SLAVE_THREADS render slave threads, passing work
 * between them through pairs of ManualResetEventSlim, where "iteration allowed" starts one loop
 * pass and "iteration finished" marks that no pass is running. The application thread enqueues
 * FrameBuildItem entries under m_buildItemsQueueLocker; the builder dequeues one, runs the build
 * callback, publishes the result in the shared m_frame field and wakes the master, which runs the
 * render callback on it. m_suspendRenderingLevel starts at 1, so ResumeRendering must be called
 * once before DispatchSceneRendering is allowed. Shutdown must run before Dispose, which then
 * polls until the render threads end. Every wait goes through WaitForEvent, which waits in
 * 2-second slices and asks DeadlockDetector after each slice whether the application thread may
 * stop waiting.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Core
{
	/// <summary>
	/// The main high-level class of the "multithread structure" (MTS) subsystem.
	/// Implements sequent access to the system resources in the frame building & rendering stages,
	/// including the isolation feature ("one thread : one resource" principle).
	/// </summary>
	public sealed class ThreadsSynchronizationController
		: IDisposable
	{
		/// <summary>
		/// Sizes the slave event and thread arrays; at 0, every per-slave loop in this class runs
		/// zero times and no slave thread is started.
		/// </summary>
		public const int MAX_SLAVE_THREADS = 0;

		/// <summary>
		/// Thrown only by DeadlockDetector.Detect and caught only inside WaitForEvent, where it
		/// ends the wait loop before the event is set.
		/// </summary>
		private class DeadlockException : ApplicationException
		{
			public DeadlockException()
				: base() {}
		}

		/// <summary>
		/// Records, per thread role, whether that thread is idle, meaning it waits on its own
		/// "iteration allowed" event while its "iteration finished" event is set; Detect reads
		/// these flags to decide whether the application thread's wait can be abandoned.
		/// </summary>
		private class DeadlockDetector
		{
			/// <summary>
			/// Milliseconds per Wait slice in WaitForEvent; Detect runs after each slice, so a
			/// blocked application-thread wait is re-checked about every 2 seconds.
			/// </summary>
			public const int DEADLOCK_DEETECTION_INTERVAL = 2000;
				//NOTE: This magic interval cannot be smaller than 2 seconds since it can lead to false errors
				//(some iterations, such as Frame Building, may actually last for 2 seconds)

			private readonly ThreadsSynchronizationController m_synchronizationController;

			private bool m_isApplicationThreadWaiting;
			private bool m_isFrameBuildThreadWaitingForIteration;
			private bool m_isFrameRenderMasterThreadWaitingForIteration;
			private readonly bool[] m_isFrameRenderSlaveThreadWaitingForIteration;

			public DeadlockDetector(ThreadsSynchronizationController synchronizationController)
			{
				m_synchronizationController = synchronizationController;

				// The slave branch of UpdateWaitingFlags indexes this array with i below
				// MAX_SLAVE_THREADS; at the current value 0 that branch writes nothing.
				m_isFrameRenderSlaveThreadWaitingForIteration = new bool[0];
			}

			/// <summary>
			/// Throws only when the caller is the application thread, its event is still unset
			/// after a timed slice, and both the application-waiting and builder-idle flags are
			/// set; WaitForEvent then returns with the event still unset.
			/// </summary>
			public void Detect(ManualResetEventSlim eventToWait)
			{
				if(!eventToWait.IsSet) {//No deadlock was detected, due to iteration finished
					Thread currentThread = Thread.CurrentThread;
					// Builder and render threads are never cut short here; they keep looping in
					// WaitForEvent until their event is set.
					if(m_synchronizationController.IsApplicationThread(currentThread)) {
						if(m_isApplicationThreadWaiting
							&& m_isFrameBuildThreadWaitingForIteration
						)
						{
							throw new DeadlockException();
						}
					}
				}
			}

			/// <summary>
			/// WaitForEvent calls this before its wait loop and ReportEndWaiting after it,
			/// including after a caught DeadlockException.
			/// </summary>
			public void ReportBeginWaiting(ManualResetEventSlim eventToWait)
			{
				UpdateWaitingFlags(eventToWait, true);
			}

			public void ReportEndWaiting(ManualResetEventSlim eventToWait)
			{
				UpdateWaitingFlags(eventToWait, false);
			}

			/// <summary>
			/// The role comes from comparing Thread.CurrentThread with the stored threads; for
			/// builder and master the flag changes only when the awaited event is that thread's own
			/// "iteration allowed" event and its "iteration finished" event is set at that moment,
			/// so waits on other threads' events leave the flags as they are.
			/// </summary>
			private void UpdateWaitingFlags(ManualResetEventSlim eventToWait, bool flagValue)
			{
				Thread currentThread = Thread.CurrentThread;
				if(m_synchronizationController.IsApplicationThread(currentThread)) {
					m_isApplicationThreadWaiting = flagValue;
				}
				else if(m_synchronizationController.IsFrameBuilderThread(currentThread)) {
					if((eventToWait == m_synchronizationController.m_buildThread_IterationAllowed_ResetEvent)
						&& m_synchronizationController
							.m_buildThread_IterationFinished_ResetEvent
							.IsSet
					)
					{
						//NOTE: Frame Building thread might wait for
						//Frame Render Master/Slave thread to finish previous iteration
						m_isFrameBuildThreadWaitingForIteration = flagValue;
					}
				}
				else if(m_synchronizationController.IsFrameRenderMasterThread(currentThread)) {
					if((eventToWait ==
							m_synchronizationController
								.m_renderMasterThread_IterationAllowed_ResetEvent)
					&& m_synchronizationController
						.m_renderMasterThread_IterationFinished_ResetEvent
						.IsSet
					)
					{
						m_isFrameRenderMasterThreadWaitingForIteration = flagValue;
					}
				}
				else { //Frame Render Slave
					for(int i = 0; i < MAX_SLAVE_THREADS; i++) {
						if(m_synchronizationController.IsFrameRenderSlaveThread(currentThread, i)) {
							if((eventToWait ==
									m_synchronizationController
										.m_renderSlaveThreads_IterationAllowed_ResetEvent[i])
							&& m_synchronizationController
								.m_renderSlaveThreads_IterationFinished_ResetEvent[i]
								.IsSet
							)
							{
								m_isFrameRenderSlaveThreadWaitingForIteration[i] = flagValue;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// "Allowed" events start unset so each worker blocks at its first wait; "finished" events
		/// start set so the first SuspendRendering or DispatchSceneRendering does not wait for a
		/// pass that never ran.
		/// </summary>
		private readonly ManualResetEventSlim m_buildThread_IterationAllowed_ResetEvent;
		private readonly ManualResetEventSlim m_buildThread_IterationFinished_ResetEvent;
		private readonly ManualResetEventSlim m_renderMasterThread_IterationAllowed_ResetEvent;
		private readonly ManualResetEventSlim m_renderMasterThread_IterationFinished_ResetEvent;
		private readonly ManualResetEventSlim[] m_renderSlaveThreads_IterationAllowed_ResetEvent;
		private readonly ManualResetEventSlim[] m_renderSlaveThreads_IterationFinished_ResetEvent;

		private readonly DeadlockDetector m_deadlockDetector;
		/// <summary>
		/// Thread identities are compared by reference in the Is*Thread methods, which the
		/// Ensure*Thread checks build on.
		/// </summary>
		private readonly Thread m_applicationThread;
		private readonly Thread m_frameBuilderThread;
		private readonly Thread m_frameRenderMasterThread;
		private readonly Thread[] m_frameRenderSlaveThreads;

		/// <summary>
		/// Volatile so that worker loops read the value written by Shutdown on another thread
		/// instead of a cached copy.
		/// </summary>
		private volatile bool m_isShutdownRequested;

		/// <summary>
		/// Taken in GetFrameBuildItem, DispatchSceneRendering and HaltDispatchedRendering;
		/// FrameBuilderProc reads m_buildItemsQueue.Count without it.
		/// </summary>
		private readonly object m_buildItemsQueueLocker = new object ();

		public bool IsRenderingSuspended
		{
			get
			{
				return m_suspendRenderingLevel > 0;
			}
		}
		/// <summary>
		/// Counts nested SuspendRendering calls; rendering runs only at 0, and the initial 1 means
		/// one ResumeRendering is needed before the first dispatch.
		/// </summary>
		private int m_suspendRenderingLevel = 1;
			//There are two cases when rendering has to be suspended: 
			// 1) Right after construction, since each instantiator has to suspend ("lock") the engine
			//	while creating the initial application "resource heap" (meshes, materials, textures, etc.).
			// 2) During VR mode setting ("engine reinitialization"), 
			//	that resets the number of effective render targets and postprocessing passes.
		private readonly Queue<FrameBuildItem> m_buildItemsQueue;
		/// <summary>
		/// Hand-off slot: written by the builder and cleared by HaltDispatchedRendering, read by
		/// the master and slaves after their "allowed" event is set.
		/// </summary>
		private Frame m_frame;

		/// <summary>
		/// Returns the built frame, or null, which leaves the master asleep for that pass.
		/// </summary>
		private readonly Func<Scene.Scene, BaseCamera, ulong, FrameProfilingSession, FrameCancellationToken, Frame> m_buildCallback;
		private readonly Action<Frame> m_renderMasterCallback;
		private readonly Action<Frame, int> m_renderSlaveCallback;

		//NOTE: Main constructor. Creates high-level MT infrastructure controlling the frame rendering process.
		public ThreadsSynchronizationController(
			Func<Scene.Scene, BaseCamera, ulong, FrameProfilingSession, FrameCancellationToken, Frame> buildCallback,
			Action<Frame> renderMasterCallback,
			Action<Frame, int> renderSlaveCallback
		)
		{
			if(buildCallback == null)
				throw new ArgumentNullException("buildCallback");
			if(renderMasterCallback == null)
				throw new ArgumentNullException("renderMasterCallback");
			if(renderSlaveCallback == null)
				throw new ArgumentNullException("renderSlaveCallback");

			m_buildItemsQueue = new Queue<FrameBuildItem>();

			m_buildCallback = buildCallback;
			m_renderMasterCallback = renderMasterCallback;
			m_renderSlaveCallback = renderSlaveCallback;

			m_deadlockDetector = new DeadlockDetector(this);

			m_buildThread_IterationAllowed_ResetEvent = new ManualResetEventSlim(false);
			m_buildThread_IterationFinished_ResetEvent = new ManualResetEventSlim(true);
			m_renderMasterThread_IterationAllowed_ResetEvent = new ManualResetEventSlim(false);
			m_renderMasterThread_IterationFinished_ResetEvent = new ManualResetEventSlim(true);
			m_renderSlaveThreads_IterationAllowed_ResetEvent = new ManualResetEventSlim[MAX_SLAVE_THREADS];
			m_renderSlaveThreads_IterationFinished_ResetEvent = new ManualResetEventSlim[MAX_SLAVE_THREADS];
			for(int i = 0; i < MAX_SLAVE_THREADS; i++) {
				m_renderSlaveThreads_IterationAllowed_ResetEvent[i] = new ManualResetEventSlim(false);
				m_renderSlaveThreads_IterationFinished_ResetEvent[i] = new ManualResetEventSlim(true);
			}

			// The constructing thread becomes the application thread, so SuspendRendering,
			// ResumeRendering, DispatchSceneRendering and HaltDispatchedRendering must be called
			// from it while it is alive.
			m_applicationThread = Thread.CurrentThread;

			// Assigned before Start so that EnsureFrameBuilderThread inside the new thread finds
			// its own reference; background threads do not keep the process alive.
			m_frameBuilderThread = new Thread(this.FrameBuilderProc);
			m_frameBuilderThread.Name = "JALRILIO: Frame Builder";
			m_frameBuilderThread.IsBackground = true;
			m_frameBuilderThread.Start();

			m_frameRenderMasterThread = new Thread(this.FrameRenderMasterProc);
			m_frameRenderMasterThread.Name = "JALRILIO: Frame Render Master";
			m_frameRenderMasterThread.IsBackground = true;
			m_frameRenderMasterThread.Start();

			m_frameRenderSlaveThreads = new Thread[MAX_SLAVE_THREADS];
			for(int i = 0; i < MAX_SLAVE_THREADS; i++) {
				m_frameRenderSlaveThreads[i] = new Thread(this.FrameRenderSlaveNProc);
				m_frameRenderSlaveThreads[i].Name = String.Format("JALRILIO: Frame Render Slave{0}", i);
				m_frameRenderSlaveThreads[i].IsBackground = true;
				// The index is passed as the object argument and unboxed in FrameRenderSlaveNProc.
				m_frameRenderSlaveThreads[i].Start(i);
			}
		}

		/// <summary>
		/// One pass waits for permission, dequeues an item, drives the scene's render tasks, builds
		/// a frame, waits for the master to finish the previous frame, moves that frame's leftover
		/// tasks back into its scene, then publishes the new frame and wakes the master.
		/// </summary>
		private void FrameBuilderProc()
		{
			EnsureFrameBuilderThread();

			while(true) {
				using(var operationBatch = new ThreadIsolatedOperationBatch("FrameBuilderProc:loop"))
				{
					RenderView buildInProgressRenderView = null;
					try {
						WaitForEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);

						FrameBuildItem frameBuildItem = null;
						// Passed by ref so the finally block can call OnFrameBuildEnd even when a
						// later step throws.
						frameBuildItem = GetFrameBuildItem(ref buildInProgressRenderView);

						// Break passes through the finally, which sets the finished event, and
						// then reaches the exit procedure below.
						if(m_isShutdownRequested)
							break;
						// The dequeued item is dropped when this continue is taken.
						if(IsRenderingSuspended)
							continue;

						if(frameBuildItem != null) {
							// A VR camera's build waits for the master to finish first, so
							// building and rendering never overlap; other cameras build while the
							// previous frame still renders.
							if(frameBuildItem.Camera.IsVR())
								WaitForEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
						}

						// Reset only after the shutdown and suspend checks, so waiters on this
						// event are held from here until the finally sets it again.
						ResetEvent(m_buildThread_IterationFinished_ResetEvent, "m_buildThread_IterationFinished_ResetEvent", operationBatch);

						//NOTE: "Wake-up-but-there-is-nothing-to-do" case
						if(frameBuildItem == null) {
							//Check if the render items queue is still not empty
							//to avoid waking up the thread excessively.
							if(m_buildItemsQueue.Count == 0) //Racing side effect allowed
								ResetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);
							continue;
						}

						Frame buildResult = null;

						if(frameBuildItem != null) {
							EnsureRenderViewIsNotDisposed(frameBuildItem.Camera.RenderView);

							ulong frameID;
							FrameCancellationToken frameCancellationToken;
							frameBuildItem.Camera.RenderView.OnFrameBuildBegin(frameBuildItem.Scene, out frameID, out frameCancellationToken);

							// Walks backwards so RemoveAt(i) does not shift entries not yet
							// visited; created tasks are started, executing ones synced, and
							// canceled, faulted or completed ones removed.
							for (int i = frameBuildItem.Scene.Tasks.Count - 1; i >= 0; i--){
								switch (frameBuildItem.Scene.Tasks[i].Status) {
									case RenderTaskStatus.Created: {
										frameBuildItem.Scene.Tasks[i].Start();
										break;
										}
									case RenderTaskStatus.Executing: {
										frameBuildItem.Scene.Tasks[i].Sync();
										break;
										}
									case RenderTaskStatus.Canceled:
									case RenderTaskStatus.Faulted:
									case RenderTaskStatus.Completed: {
										frameBuildItem.Scene.Tasks.RemoveAt(i);
										break;
										}
								}
							}

							using (new ThreadIsolatedOperationBatch("FrameBuilderProc:loop:build")) {
								buildResult = m_buildCallback.Invoke(frameBuildItem.Scene, frameBuildItem.Camera, frameID, frameBuildItem.ProfilingSession, frameCancellationToken);
							}

							// A canceled build yields null, so m_frame becomes null below and the
							// master is not woken.
							if(frameCancellationToken.IsCancellationRequested) {
								buildResult = null;
							}
						}

						//Wait until the resource protection/isolation mechanism is unlocked by render pipelines
						WaitForEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);

						//Collect the render tasks that weren't completed in previous cycle
						//Add them into the scene for subsequent processing in the next build phase
						if(m_frame != null) {
							// Runs after the wait above, so the master has finished with the
							// previous m_frame before its leftover master and slave tasks are
							// added back to its scene.
							foreach(var task in m_frame.ResultMasterTasks)
								m_frame.IsolatedScene.Value.Tasks.Add(task);

							for(int i = 0; i < MAX_SLAVE_THREADS; i++) {
								foreach(var task in m_frame.ResultSlavesTasks[i])
									m_frame.IsolatedScene.Value.Tasks.Add(task);
							}
						}

						m_frame = buildResult;

						if (m_frame != null) {
							// Finished is reset before Allowed is set, so the next wait on it
							// cannot pass until the master completes this frame.
							ResetEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
							m_frame.IsolatedCamera.Value.RenderView.OnFrameRenderBegin(buildResult);
							SetEvent(m_renderMasterThread_IterationAllowed_ResetEvent, "m_renderMasterThread_IterationAllowed_ResetEvent", operationBatch);
						}
					}
					catch(Exception e) {
						// Exceptions are logged and the loop goes on with the next pass.
						VE2Logger.WriteLine(e.Message);
					}
					finally {
						if(buildInProgressRenderView != null) {
							buildInProgressRenderView.OnFrameBuildEnd();
						}

						// Runs on every exit from the pass, including continue and break,
						// releasing waiters in SuspendRendering and DispatchSceneRendering.
						SetEvent(m_buildThread_IterationFinished_ResetEvent, "m_buildThread_IterationFinished_ResetEvent", operationBatch);
					}
				}
			}

			//Exit procedure:
			using (var operationBatch = new ThreadIsolatedOperationBatch("FrameBuilderProc:exit"))
			{
				// Waits for any frame still rendering, then wakes the master so it sees
				// m_isShutdownRequested and leaves its loop.
				WaitForEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
				SetEvent(m_renderMasterThread_IterationAllowed_ResetEvent, "m_renderMasterThread_IterationAllowed_ResetEvent", operationBatch);
			}
		}

		/// <summary>
		/// Returns null for an empty queue; a null queue entry raises InvalidOperationException,
		/// which is caught and logged, and null is returned.
		/// </summary>
		private FrameBuildItem GetFrameBuildItem(ref RenderView buildInProgressRenderView)
		{
			FrameBuildItem frameBuildItem = null;
			try {
				lock(m_buildItemsQueueLocker) {
					if(m_buildItemsQueue.Count > 0) {
						frameBuildItem = m_buildItemsQueue.Dequeue();
						if(frameBuildItem == null) {
							throw new InvalidOperationException("BuildItem in queue cannot be null.");
						}
						buildInProgressRenderView = frameBuildItem.Camera.RenderView;
					}
				}
			}
			catch(InvalidOperationException) {
				//NOTE: A hack: an empty queue after the awakening of the thread
				VE2Logger.WriteLine("Temporal ERROR stub: Build Items Queue is empty.");
			}
			return frameBuildItem;
		}

		/// <summary>
		/// Resets its own "allowed" event right after waking, so each Set from the builder yields
		/// exactly one render pass.
		/// </summary>
		private void FrameRenderMasterProc()
		{
			EnsureFrameRenderMasterThread();

			while(true) {
				using(var operationBatch = new ThreadIsolatedOperationBatch("FrameRenderMasterProc:loop"))
				{
					Frame frame = null;
					try {
						WaitForEvent(m_renderMasterThread_IterationAllowed_ResetEvent, "m_renderMasterThread_IterationAllowed_ResetEvent", operationBatch);
						ResetEvent(m_renderMasterThread_IterationAllowed_ResetEvent, "m_renderMasterThread_IterationAllowed_ResetEvent", operationBatch);

						frame = m_frame;

						// Frame is set to null before break so the finally skips the end-of-render
						// callbacks.
						if(m_isShutdownRequested) {
							frame = null;
							break;
						}
						// Frame is still non-null on this continue, so the finally still calls
						// OnFrameRenderEnd and ends the profiling session.
						if(IsRenderingSuspended)
							continue;

						// A null frame here, as after HaltDispatchedRendering cleared m_frame,
						// throws; the exception is logged below and the finally skips the end
						// callbacks.
						EnsureRenderViewIsNotDisposed(frame.RenderView);

						using (new ThreadIsolatedOperationBatch("FrameBuilderProc:loop:render")) {
							m_renderMasterCallback.Invoke(frame);
						}
					}
					catch(Exception e) {
						VE2Logger.WriteLine(e.Message);
					}
					finally {
						if(frame != null) {
							m_frame.RenderView.OnFrameRenderEnd(frame);
							// Closes the profiling session that DispatchSceneRendering began with
							// BeginFrame.
							frame.ProfilingSession.EndFrame();
						}

						// Unblocks the builder's wait before it publishes the next frame, and the
						// waits in SuspendRendering.
						SetEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
					}
				}
			}

			// Exiting procedure: wake up all Frame Render Slave threads using their "iteration allowed" event

			using (var operationBatch = new ThreadIsolatedOperationBatch("FrameRenderMasterProc:exit"))
			{
				// Wakes each slave so it observes the shutdown flag and leaves its loop.
				for(int i = 0; i < MAX_SLAVE_THREADS; i++)
					SetEvent(m_renderSlaveThreads_IterationAllowed_ResetEvent[i], String.Format("m_renderSlaveThreads_IterationAllowed_ResetEvent[{0}]", i), operationBatch);
			}
		}

		/// <summary>
		/// Each pass resets and then waits on this slave's "allowed" event, runs the slave callback
		/// with the shared m_frame and its index, and sets its "finished" event in the finally; an
		/// exception from the callback propagates out of the thread procedure after that.
		/// </summary>
		private void FrameRenderSlaveNProc(object obj)
		{
			int slaveNum = (int)obj;
				//NOTE: Stores the index of current Frame Render Slave

			EnsureFrameRenderSlaveThread(slaveNum);

			while(true) {
				using(var operationBatch = new ThreadIsolatedOperationBatch(String.Format("FrameRenderSlaveNProc#{0}:loop", slaveNum)))
				{
					try {
						ResetEvent(m_renderSlaveThreads_IterationAllowed_ResetEvent[slaveNum], String.Format("m_renderSlaveThreads_IterationAllowed_ResetEvent[{0}]", slaveNum), operationBatch);
						WaitForEvent(m_renderSlaveThreads_IterationAllowed_ResetEvent[slaveNum], String.Format("m_renderSlaveThreads_IterationAllowed_ResetEvent[{0}]", slaveNum), operationBatch);

						if(m_isShutdownRequested)
							break;

						m_renderSlaveCallback.Invoke(m_frame, slaveNum);
					}
					finally {
						SetEvent(m_renderSlaveThreads_IterationFinished_ResetEvent[slaveNum],  String.Format("m_renderSlaveThreads_IterationFinished_ResetEvent[{0}]", slaveNum), operationBatch);
					}
				}
			}
		}

		public void SuspendRendering()
		{
			EnsureApplicationThread();

			// Only the transition from 0 to 1 blocks; nested calls just raise the level, e.g. two
			// suspends need two resumes.
			if(m_suspendRenderingLevel == 0) {
				using (var operationBatch = new ThreadIsolatedOperationBatch("SuspendRendering"))
				{
					// Resetting the builder's "allowed" event first keeps it from starting a new
					// pass while the waits below run.
					ResetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);

					WaitForEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
					WaitForEvent(m_buildThread_IterationFinished_ResetEvent, "m_buildThread_IterationFinished_ResetEvent", operationBatch);
					// Waited on a second time because the builder may have published and started a
					// frame while the first two waits ran.
					WaitForEvent(m_renderMasterThread_IterationFinished_ResetEvent, "m_renderMasterThread_IterationFinished_ResetEvent", operationBatch);
				}
			}

			m_suspendRenderingLevel++;
		}

		public void ResumeRendering()
		{
			EnsureApplicationThread();

			// Example: level 2 becomes 1 with no event change; the next call reaches 0 and wakes
			// the builder so queued items are built.
			m_suspendRenderingLevel--;
			if(m_suspendRenderingLevel < 0) {
				throw new InvalidOperationException("Number ");
			}

			if(m_suspendRenderingLevel == 0) {
				using (var operationBatch = new ThreadIsolatedOperationBatch("ResumeRendering"))
				{
					SetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);
				}
			}
		}

		/// <summary>
		/// Opens a profiling session that the master closes with EndFrame, holds the builder
		/// between passes while the item is queued, then lets it run; with waitForRendering the
		/// caller also blocks on RenderView.WaitFrame.
		/// </summary>
		public void DispatchSceneRendering(Scene.Scene scene, BaseCamera camera, bool waitForRendering)
		{
			EnsureApplicationThread();
			EnsureRenderingResumed();
			EnsureRenderViewIsNotDisposed(camera.RenderView);

			using (var operationBatch = new ThreadIsolatedOperationBatch("DispatchSceneRendering"))
			{
				var profilingSession = camera.RenderView.Profiler.CreateNewSession();
				profilingSession.BeginFrame();

				profilingSession.BeginBlock("Dispatch Scene Rendering", BlockSeverity.Medium, new GalmeRel.Float4(1.0f, 0.0f, 0.0f, 1.0f));

				camera.RenderView.WaitUntilBuilding();

				// Resetting "allowed" and waiting on "finished" places the enqueue between two
				// builder passes.
				ResetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);

				WaitForEvent(m_buildThread_IterationFinished_ResetEvent, "m_buildThread_IterationFinished_ResetEvent", operationBatch);

				lock(m_buildItemsQueueLocker) {
					m_buildItemsQueue.Enqueue(new Core.FrameBuildItem(scene, camera, profilingSession));
				}

				camera.RenderView.OnRenderingDispatched();

				SetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);

				if(waitForRendering) {
					camera.RenderView.WaitFrame();
				}

				profilingSession.EndBlock();
			}
		}

		/// <summary>
		/// Works inside a ThreadsSuspendResumeSession, removes every queued item whose view has the
		/// same ID, and drops m_frame when it belongs to the same view object.
		/// </summary>
		public void HaltDispatchedRendering(RenderView renderView)
		{
			EnsureApplicationThread();
			EnsureRenderViewIsNotDisposed(renderView);

			using(new ThreadsSuspendResumeSession(isEnabled: true)) {
				//1) Removing all pending build items of the specified render view from the queue.
				lock(m_buildItemsQueueLocker) {
					// Drains the queue into a buffer and re-enqueues the rest in order; e.g. items
					// for views A, B, A with view A given leave only B.
					int count = m_buildItemsQueue.Count;
					FrameBuildItem[] buffer = new FrameBuildItem[count];
					for(int i = 0; i < count; i++) {
						var buildItem = m_buildItemsQueue.Dequeue();
						buffer[i] = buildItem;
					}
					for(int i = 0; i < count; i++) {
						if(buffer[i].Camera.RenderView.ID != renderView.ID) {
							m_buildItemsQueue.Enqueue(buffer[i]);
						}
					}
				}

				//2) Considering the rendering cancellation due to DirectX device reset.
				if((m_frame != null) && (object.ReferenceEquals(m_frame.RenderView, renderView))) {
					m_frame = null;
				}
			}
		}

		public void Shutdown()
		{
			// Callable from any thread; the builder wakes, breaks out, sets its finished event and
			// then wakes the master, which wakes the slaves.
			m_isShutdownRequested = true;

			using (var operationBatch = new ThreadIsolatedOperationBatch("Shutdown"))
			{
				ResetEvent(m_buildThread_IterationFinished_ResetEvent, "m_buildThread_IterationFinished_ResetEvent", operationBatch);
				SetEvent(m_buildThread_IterationAllowed_ResetEvent, "m_buildThread_IterationAllowed_ResetEvent", operationBatch);
			}
		}

		public bool IsApplicationThread(Thread thread)
		{
			// Casting to object forces a reference comparison of the Thread instances.
			return ((object)thread == (object)m_applicationThread);
		}

		public bool IsFrameBuilderThread(Thread thread)
		{
			return ((object)thread == (object)m_frameBuilderThread);
		}

		public bool IsFrameRenderMasterThread(Thread thread)
		{
			return ((object)thread == (object)m_frameRenderMasterThread);
		}

		public bool IsFrameRenderSlaveThread(Thread thread, int slaveIndex)
		{
			return ((object)thread == (object)m_frameRenderSlaveThreads[slaveIndex]);
		}

		public void EnsureApplicationThread()
		{
			// Once the application thread has ended, the check passes on any thread.
			if(!m_applicationThread.IsAlive) // on app destruction, we need to teardown as much as possible
				return;

			if(!IsApplicationThread(Thread.CurrentThread)) {
				throw new InvalidOperationException("Invocation thread isn't Application thread.");
			}
		}

		public void EnsureFrameBuilderThread()
		{
			if(!IsFrameBuilderThread(Thread.CurrentThread)) {
				throw new InvalidOperationException("Invocation thread isn't JALRILIO: Frame Builder thread.");
			}
		}

		public void EnsureFrameRenderMasterThread()
		{
			if(!IsFrameRenderMasterThread(Thread.CurrentThread)) {
				throw new InvalidOperationException("Invocation thread isn't JALRILIO: Frame Render Master thread.");
			}
		}

		public void EnsureFrameRenderSlaveThread(int slaveIndex)
		{
			if(!IsFrameRenderSlaveThread(Thread.CurrentThread, slaveIndex)) {
				throw new InvalidOperationException(String.Format("Invocation thread isn't JALRILIO: Frame Render Slave{0} thread.", slaveIndex));
			}
		}

		private void EnsureRenderViewIsNotDisposed(RenderView renderView)
		{
			if(renderView.IsDisposed) {
				throw new InvalidOperationException("RenderView has been disposed.");
			}
		}

		private void EnsureRenderingSuspended()
		{
			if(!IsRenderingSuspended) {
				throw new InvalidOperationException("Rendering isn't suspended.");
			}
		}

		private void EnsureRenderingResumed()
		{
			if(IsRenderingSuspended) {
				throw new InvalidOperationException("Rendering is suspended.");
			}
		}

		public void SetEvent(ManualResetEventSlim resetEvent, string resetEventName, ThreadIsolatedOperationBatch operationBatch)
		{
			resetEvent.Set();
		}

		public void ResetEvent(ManualResetEventSlim resetEvent, string resetEventName, ThreadIsolatedOperationBatch operationBatch)
		{
			resetEvent.Reset();
		}

		public void WaitForEvent(ManualResetEventSlim resetEvent, string resetEventName, ThreadIsolatedOperationBatch operationBatch)
		{
			// Waits in 2000 ms slices until the event is set; a DeadlockException from Detect ends
			// the wait early, so an application-thread caller cannot assume the event is set on
			// return.
			m_deadlockDetector.ReportBeginWaiting(resetEvent);
			try {
				while(!resetEvent.IsSet) {
					resetEvent.Wait(DeadlockDetector.DEADLOCK_DEETECTION_INTERVAL);
					m_deadlockDetector.Detect(resetEvent);
				}
			}
			catch(DeadlockException) {
			}

			m_deadlockDetector.ReportEndWaiting(resetEvent);
		}

		/// <summary>
		/// Waits for the master, then each slave, by polling IsAlive every 100 ms; the builder
		/// thread is not waited for.
		/// </summary>
		public void Dispose()
		{
			/* The call to Shutdown() must be performed by the component owner explicitly
			 * in order to perform the "power off sequence" independently of destruction of this object. */

			if(!m_isShutdownRequested) {
				throw new InvalidOperationException("Shutdown() must be invoked before disposing.");
			}

			while(m_frameRenderMasterThread.IsAlive)
				Thread.Sleep(100); // wait until thread has terminated before we terminate the engine

			for(int i = 0; i < MAX_SLAVE_THREADS; i++)
				while(m_frameRenderSlaveThreads[i].IsAlive)
					Thread.Sleep(100);
		}
	}

}
