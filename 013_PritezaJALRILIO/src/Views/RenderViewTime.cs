namespace Priteza.JALRILIO.Views
{
    /// <summary>Represents the view's time.</summary>
    public sealed class RenderViewTime
    {
        #region Properties

        /// <summary>Gets the frames per second.</summary>
        public float FramesPerSecond { get; internal set; }
        /// <summary>Gets the elapsed engine time.</summary>
        public float ElapsedEngineTime { get; internal set; }
        /// <summary>Gets the elapsed real time.</summary>
        public float ElapsedRealTime { get; internal set; }
        /// <summary>Gets the engine time.</summary>
        public float TotalEngineTime { get; internal set; }
        /// <summary>Gets the real time.</summary>
        public float TotalRealTime { get; internal set; }
        /// <summary>Gets a value indicating whether this instance is running slowly.</summary>
        public bool IsRunningSlowly { get; internal set; }
        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="RenderViewTime"/> class.</summary>
        public RenderViewTime()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="RenderViewTime"/> class.</summary>
        /// <param name="totalRealTime">The real time.</param>
        /// <param name="elapsedRealTime">The elapsed real time.</param>
        /// <param name="totalEngineTime">The engine time.</param>
        /// <param name="elapsedEngineTime">The elapsed engine time.</param>
        public RenderViewTime( float totalRealTime, float elapsedRealTime, float totalEngineTime, float elapsedEngineTime )
        {
            // FramesPerSecond and IsRunningSlowly keep their defaults of 0 and false with this
            // constructor.
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalEngineTime = totalEngineTime;
            ElapsedEngineTime = elapsedEngineTime;
        }

        #endregion
        /// <summary>Creates a new instance of <see cref="RenderViewTime"/>.</summary>
        public RenderViewTime Clone()
        {
            // Copies all six values, including the two the four-argument constructor does not set.
            // A later update to the source does not change the copy.
            return new RenderViewTime
            {
                ElapsedEngineTime = ElapsedEngineTime,
                ElapsedRealTime = ElapsedRealTime,
                FramesPerSecond = FramesPerSecond,
                IsRunningSlowly = IsRunningSlowly,
                TotalEngineTime = TotalEngineTime,
                TotalRealTime = TotalRealTime
            };
        }
    }
}
