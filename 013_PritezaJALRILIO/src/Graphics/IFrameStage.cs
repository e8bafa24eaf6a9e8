namespace Priteza.JALRILIO.Graphics
{
    using Priteza.JALRILIO.Core;
    using Priteza.JALRILIO.Scene;

    /// <summary>Represents pipeline stage.</summary>
    public interface IFrameStage
    {
        /// <summary>Resources container.</summary>
        IFrameStageResources Resources { get; }

        /// <summary>Allows stage to gather scene data.</summary>
        /// <param name="scene">Scene.</param>
        /// <param name="camera">Current camera.</param>
        /// <param name="frameIndex">Index of a frame.</param>
        /// <param name="commonData">Data container. Must be filled by specific render system.</param>
        void SetupCommonData(Scene scene, BaseCamera camera, ulong frameIndex, IFrameStagesCommonData commonData);

        /// <summary>
        /// Called when frame is being built.<br/>
        /// Should generate effect instances for provided viewport.
        /// </summary>
        /// <param name="scene">Scene.</param>
        /// <param name="camera">Current camera.</param>
        /// <param name="viewportIndex">Index of a viewport. Sould be from 0 to <see cref="BaseCamera.StereoscopyViewports"/></param>
        /// <param name="commonData">Common data container. Must be filled by specific render system.</param>
        /// <param name="frame">Current frame.</param>
        void ProduceEffects(Scene scene, BaseCamera camera, int viewportIndex, IFrameStagesCommonData commonData, Frame frame);
    }
}
