namespace Priteza.JALRILIO.Core
{
    /// <summary>Isolation threads enumeration.</summary>
    public enum IsolationThreads
    {
        /// <summary>Main application thread.</summary>
        Application,

        /// <summary>Thread that builds frames.</summary>
        FrameBuilder,

        /// <summary>Master thread used to generate draw commands.</summary>
        FrameRenderMaster,

        /// <summary>Slave thread used to generate draw commands.</summary>
        FrameRenderSlave
    }
}
