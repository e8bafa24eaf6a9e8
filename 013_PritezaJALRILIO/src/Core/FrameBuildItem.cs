/*
 * Holds the scene, camera and frame profiling session that go with one frame build. The
 * constructor stores each argument as given and runs no null checks, and none of the three
 * properties can change afterwards.
 */
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Core
{
    public class FrameBuildItem
    {
        public Scene.Scene
            Scene { get; }

        public BaseCamera
            Camera { get; }

        public FrameProfiler.FrameProfilingSession
            ProfilingSession { get; }

        public FrameBuildItem(Scene.Scene scene, BaseCamera camera, FrameProfiler.FrameProfilingSession profilingSession)
        {
            Scene = scene;
            Camera = camera;
            ProfilingSession = profilingSession;
        }
    }
}
