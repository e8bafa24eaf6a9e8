/*
 * Exercises the Evdanor engine singleton: rejected initialization, the order of stage and
 * render-item calls in a frame, render view registration, scene edit rules, shutdown during an
 * edit, and profiling sessions. Except for the initialization failures, each test initializes the
 * engine with RecordingRenderSystem by its assembly-qualified name, reads Engine.Instance, and
 * always calls Shutdown and then Dispose in finally, so the next test can initialize again. The
 * shared Calls list is cleared and read under the same lock that the stages and render items use
 * when they append to it.
 */
using System;
using System.Collections.Generic;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Xunit;
using Engine = Priteza.JALRILIO.Core.Evdanor;

namespace Program.Tests.JALRILIO
{
    public class EngineTests
    {
        /// <summary>
        /// An assembly-qualified type name: the engine is given render systems as such names, not
        /// as instances.
        /// </summary>
        private const string DIRECT3D11_RENDER_SYSTEM = "Priteza.JALRILIO.Graphics.Direct3D11.Direct3D11RenderSystem, EvdaNor.Direct3D11RenderSystem";

        private static InitInfo InitInfoOf(params string[] renderSystems) =>
            new InitInfo { RenderSystems = new List<string>(renderSystems), InitialRenderSystemIndex = 0, InitialRenderFeatures = RenderFeatures.Default };

        [Fact]
        public void Direct3D11RenderSystemWithoutDeviceReportsNoCompatibleDevice()
        {
            // The failure arrives wrapped, so only the inner exception's type is checked.
            var exception = Assert.ThrowsAny<Exception>(() => Engine.Initialize(InitInfoOf(DIRECT3D11_RENDER_SYSTEM)));

            Assert.IsType<NoCompatibleDevicesException>(exception.InnerException);
            // A failed initialization leaves the engine uninitialized.
            Assert.False(Engine.IsInitialized);
        }

        [Fact]
        public void InvalidInitInfoIsRejected()
        {
            // An empty render system list is rejected; so is index 1 with only one entry, and a
            // type name that cannot be resolved gives ArgumentException instead.
            Assert.Throws<ApplicationException>(() => Engine.Initialize(InitInfoOf()));
            var badIndex = InitInfoOf(DIRECT3D11_RENDER_SYSTEM);
            badIndex.InitialRenderSystemIndex = 1;
            Assert.Throws<ApplicationException>(() => Engine.Initialize(badIndex));
            Assert.Throws<ArgumentException>(() => Engine.Initialize(InitInfoOf("No.Such.RenderSystem, NoSuchAssembly")));
            Assert.False(Engine.IsInitialized);
        }

        [Fact]
        public void FrameRunsEveryStageSetupThenEachViewportThroughAllStagesThenRendersInOrder()
        {
            Engine.Initialize(InitInfoOf(typeof(RecordingRenderSystem).AssemblyQualifiedName));
            var engine = Engine.Instance;
            try
            {
                // Side-by-side stereo gives this view two viewports, which appear as indexes 0 and
                // 1 in the recorded names.
                var view = engine.RenderViewManager.RegisterRenderView(new OffscreenRenderViewInfo(64, 32, 0, ResourceQuality.Low, MultiViewportMode.StereoscopicSideBySide));
                // Clearing after registration leaves only the calls made by DrawScene in the list.
                lock (RecordingRenderSystem.Calls) RecordingRenderSystem.Calls.Clear();

                engine.DrawScene(new Scene(), new StereoscopicCamera(view), true);

                // Every stage's Setup runs once, then each viewport goes through every stage's
                // Produce, and only then are the render items performed, in the order they were
                // produced.
                lock (RecordingRenderSystem.Calls)
                    Assert.Equal(new[] { "A.Setup", "B.Setup", "A.Produce0", "B.Produce0", "A.Produce1", "B.Produce1", "A.Render0", "B.Render0", "A.Render1", "B.Render1" }, RecordingRenderSystem.Calls);
            }
            finally
            {
                engine.Shutdown();
                engine.Dispose();
            }
        }

        [Fact]
        public void RenderViewsAreTrackedUntilUnregisteredAndUnknownViewsCannotBeDrawn()
        {
            Engine.Initialize(InitInfoOf(typeof(RecordingRenderSystem).AssemblyQualifiedName));
            var engine = Engine.Instance;
            try
            {
                var view = engine.RenderViewManager.RegisterRenderView(new OffscreenRenderViewInfo(16, 16, 0, ResourceQuality.Low));
                Assert.True(engine.RenderViewManager.IsRegistered(view));

                engine.RenderViewManager.UnregisterRenderView(view);

                Assert.False(engine.RenderViewManager.IsRegistered(view));
                // Unregistering also disposes the view.
                Assert.True(view.IsDisposed);
                // A camera on a view that is no longer registered cannot be drawn.
                Assert.Throws<ArgumentException>(() => engine.DrawScene(new Scene(), new PerspectiveCamera(view), false));
            }
            finally
            {
                engine.Shutdown();
                engine.Dispose();
            }
        }

        [Fact]
        public void SceneEditsAreCountedAndEntitiesChangeOnlyOnTheApplicationThread()
        {
            Engine.Initialize(InitInfoOf(typeof(RecordingRenderSystem).AssemblyQualifiedName));
            var engine = Engine.Instance;
            try
            {
                var scene = new Scene();
                int ended = 0;
                scene.EditEnded += (sender, args) => ended++;

                scene.BeginEdit();
                // Edits do not nest: a second BeginEdit throws while one is open.
                Assert.Throws<InvalidOperationException>(() => scene.BeginEdit());
                var lamp = new SceneEntity();
                scene.Entities.Add(lamp);
                scene.EndEdit(true);

                // One edit ended with EndEdit(true) leaves EditID at 1 and raises EditEnded once.
                Assert.Equal(1, scene.EditID);
                Assert.Equal(1, ended);
                Assert.False(scene.IsEditing);
                Assert.Throws<InvalidOperationException>(() => scene.EndEdit(false));
                // The indexer finds an entity by its Name and gives null for an unknown name
                // instead of throwing.
                Assert.Same(lamp, scene[lamp.Name]);
                Assert.Null(scene["no such entity"]);

                Exception fromOtherThread = null;
                // Adding from a thread other than the application thread must throw, and the
                // entity must not be added.
                var thread = new System.Threading.Thread(() =>
                {
                    try { scene.Entities.Add(new SceneEntity()); }
                    catch (Exception ex) { fromOtherThread = ex; }
                });
                thread.Start();
                thread.Join();
                Assert.NotNull(fromOtherThread);
                Assert.Single(scene.Entities);
            }
            finally
            {
                engine.Shutdown();
                engine.Dispose();
            }
        }

        [Fact]
        public void ShutdownWhileASceneIsEditedStopsTheRenderThreads()
        {
            Engine.Initialize(InitInfoOf(typeof(RecordingRenderSystem).AssemblyQualifiedName));
            var engine = Engine.Instance;
            // The scene is left in an edit on purpose; disposing the engine must still finish.
            new Scene().BeginEdit();

            engine.Shutdown();
            // Dispose runs on a task so that a hang fails the test after 20 seconds instead of
            // blocking the test run.
            var disposing = System.Threading.Tasks.Task.Run(() => engine.Dispose());

            Assert.True(disposing.Wait(TimeSpan.FromSeconds(20)));
            Assert.False(Engine.IsInitialized);
        }

        [Fact]
        public void ProfilingSessionBuildsOneBlockTreePerThreadAndChecksPairing()
        {
            Engine.Initialize(InitInfoOf(typeof(RecordingRenderSystem).AssemblyQualifiedName));
            var engine = Engine.Instance;
            try
            {
                // The profiler is enabled before the session is created; the disabled session at
                // the end shows the other case.
                var profiler = new RecordingRenderSystem.CpuFrameProfiler { IsEnabled = true };
                var session = profiler.CreateNewSession();
                session.BeginFrame();
                session.BeginBlock("Outer", BlockSeverity.High, new global::GalmeRel.Float4(1, 0, 0, 1));
                session.BeginBlock("Inner", BlockSeverity.Low, new global::GalmeRel.Float4(0, 1, 0, 1));
                session.ReportDrawing(6);
                session.ReportDrawing(3);
                // EndFrame throws while blocks are still open, and EndBlock throws when none is
                // open.
                Assert.Throws<InvalidOperationException>(() => session.EndFrame());
                session.EndBlock();
                session.EndBlock();
                Assert.Throws<InvalidOperationException>(() => session.EndBlock());
                session.EndFrame();

                // There are three root results, the first named after the Application thread;
                // blocks nest under it as Outer and then Inner.
                Assert.Equal(3, profiler.LastResults.Length);
                var application = profiler.LastResults[0];
                Assert.Equal(IsolationThreads.Application.ToString(), application.Name);
                var inner = Assert.Single(Assert.Single(application.Children).Children);
                Assert.Equal("Inner", inner.Name);
                // Both ReportDrawing calls count toward the innermost open block: 2 draw calls and
                // 6 + 3 = 9 vertices.
                Assert.Equal(2, inner.DrawCalls);
                Assert.Equal(9, inner.NumberDrawnVetexes);

                profiler.IsEnabled = false;
                var disabled = profiler.CreateNewSession();
                disabled.BeginFrame();
                disabled.EndFrame();
                // A frame from a disabled profiler leaves LastResults null.
                Assert.Null(profiler.LastResults);
            }
            finally
            {
                engine.Shutdown();
                engine.Dispose();
            }
        }
    }
}
