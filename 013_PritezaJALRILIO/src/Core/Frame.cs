/*
 * Carries one frame's inputs through rendering: the scene and camera, wrapped in holders bound to
 * the FrameBuilder isolation thread, along with the frame index, scene and edit ids, cancellation
 * token and profiling session. Render items are collected under FrameBuilder isolation, while
 * result tasks are bound to the FrameRenderMaster thread.
 */
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Glyph;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using GalmeRel;



namespace Priteza.JALRILIO.Core
{
	public class Frame
	{
		public RenderView RenderView { get; private set; }

		public ThreadIsolatedHolder<Scene.Scene> IsolatedScene { get; }

		public ThreadIsolatedHolder<BaseCamera> IsolatedCamera { get; }

		public ulong Index { get; }

		public FrameCancellationToken CancellationToken { get; }

		public int SceneID { get; }

		public int EditID { get; }

		public ThreadIsolatedCollection<IRenderItem> MasterRenderItems { get; }
		public ThreadIsolatedCollection<IRenderItem>[] SlavesRenderItems { get; }

		public ThreadIsolatedCollection<IFrameTaskInterface> ResultMasterTasks { get; }
		public ThreadIsolatedCollection<IFrameTaskInterface>[] ResultSlavesTasks { get; }

		public FrameProfiler.FrameProfilingSession ProfilingSession { get; }

		public Frame(Scene.Scene scene, BaseCamera baseCamera, ulong index, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int sceneID, int editID)
		{
			// The frame-builder thread check runs before any property is set.
			Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();

			IsolatedScene = new ThreadIsolatedHolder<Scene.Scene>(scene, IsolationThreads.FrameBuilder);
			IsolatedCamera = new ThreadIsolatedHolder<BaseCamera>(baseCamera, IsolationThreads.FrameBuilder);
            // RenderView is read from the camera once, here; a null camera throws
            // NullReferenceException at this point, after the holders have been created.
            RenderView = baseCamera.RenderView;
			Index = index;
			this.ProfilingSession = profilingSession;
			SceneID = sceneID;
			EditID = editID;
			this.CancellationToken = cancellationToken;

			MasterRenderItems = new ThreadIsolatedCollection<IRenderItem>(IsolationThreads.FrameBuilder);
			// The slave arrays are empty and get-only, so loops over them do no work for frames
			// built here.
			SlavesRenderItems = new ThreadIsolatedCollection<IRenderItem>[0];

			// Result tasks are bound to FrameRenderMaster, not FrameBuilder, unlike the render
			// items above.
			this.ResultMasterTasks = new ThreadIsolatedCollection<IFrameTaskInterface>(IsolationThreads.FrameRenderMaster);
			this.ResultSlavesTasks = new ThreadIsolatedCollection<IFrameTaskInterface>[0];
		}
	}
}
