/*
 * Typed base for a frame stage. It holds stage resources of type TResources and takes common data
 * through the untyped IFrameStage calls, casting it to TCommonData before passing it on.
 * SetupCommonData forwards to the subclass hook. ProduceEffects hands the frame, viewport index,
 * typed resources and data to each producer in list order.
 */
using System;
using System.Collections.Generic;

using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Core;

namespace Priteza.JALRILIO.Graphics
{
    public abstract class FrameStage<TResources, TCommonData> : IFrameStage 
        where TResources : IFrameStageResources
        where TCommonData : class, IFrameStagesCommonData
    {
        public abstract List<IDrawingEffectProducer<TResources, TCommonData>> Producers { get; }

        public IFrameStageResources Resources => TypeSpecifiedResources;

        protected TResources TypeSpecifiedResources { get; private set; }

        protected FrameStage(TResources typeSpecifiedStageResources)
        {
            TypeSpecifiedResources = typeSpecifiedStageResources;
        }

        public void SetupCommonData(Scene.Scene scene, BaseCamera camera, ulong frameIndex, IFrameStagesCommonData commonData)
        {
            // A null or mismatched commonData fails the type test and raises ArgumentException
            // instead of reaching the subclass.
            if(commonData is TCommonData data)
                SetupCommonDataInternal(scene, camera, frameIndex, data);
            else
                throw new ArgumentException("Unexpected type of common data.", nameof(commonData));
        }

        protected abstract void SetupCommonDataInternal(Scene.Scene scene, BaseCamera camera, ulong frameIndex, TCommonData commonData);

        public virtual void ProduceEffects(Scene.Scene scene, BaseCamera camera, int viewportIndex, IFrameStagesCommonData commonData, Frame frame)
        {
            if (commonData is TCommonData data)
            {
                // Producers is read on every call, so a subclass may return either a cached list
                // or a new one; the list order sets the order in which effects are produced.
                foreach (var effectProducer in Producers)
                {
                    effectProducer.ProduceEffects(frame, viewportIndex, TypeSpecifiedResources, data);
                }
            }
            else
                throw new ArgumentException("Unexpected type of common data.", nameof(commonData));
        }
    }
}
