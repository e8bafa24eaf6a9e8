namespace VeltaZa.Core
{
    /// <summary>
    /// The engine's view of time for one update or render call, in seconds: the engine time
    /// (advanced in fixed or variable steps by <see cref="Engine.Loop"/>) and the real time.
    /// </summary>
    public class EngineTime
    {
        /// <summary>Engine time elapsed since the previous update or frame.</summary>
        public float ElapsedEngineTime { get; set; }

        /// <summary>Engine time since the engine started.</summary>
        public float TotalEngineTime { get; set; }

        /// <summary>Real time elapsed since the previous update or frame.</summary>
        public float ElapsedRealTime { get; set; }

        /// <summary>Real time since the engine's clock started.</summary>
        public float TotalRealTime { get; set; }

        /// <summary>Whether fixed steps recently needed more than one update per frame.</summary>
        public bool IsRunningSlowly { get; set; }

        /// <summary>Frames drawn per second, measured over about one second.</summary>
        public float FramesPerSecond { get; set; }
    }
}
