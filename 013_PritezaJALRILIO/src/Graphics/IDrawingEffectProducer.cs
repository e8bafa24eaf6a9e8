namespace Priteza.JALRILIO.Graphics
{
    using Priteza.JALRILIO.Core;

    /// <summary>Schedules drawing real-time effects.</summary>
    /// <typeparam name="TResources">Type of frame resources container.</typeparam>
    /// <typeparam name="TCalcData">Type of common calculated data container.</typeparam>
    public interface IDrawingEffectProducer<in TResources, in TCalcData> where TResources : IFrameStageResources where TCalcData : IFrameStagesCommonData
    {
        /// <summary>
        /// Called when frame is being built.<br/>
        /// Should generate effect instances for provided viewport.
        /// </summary>
        /// <param name="frame">Frame.</param>
        /// <param name="viewportIndex">Viewport of a camera.</param>
        /// <param name="resources">Render element resource.</param>
        /// <param name="commonData">Scene data.</param>
        void ProduceEffects(Frame frame, int viewportIndex, TResources resources, TCalcData commonData);
    }
}
