/*
 * Base for producers that add GUI effects to a frame, with a helper that inserts an effect into
 * the master or a slave render list so that GUI effects stay ordered by pool, then by z-order.
 */
using Priteza.JALRILIO.Core;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public abstract class GuiDrawingEffectProducer : IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        #region -> Interface members <-
        
        public abstract void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData);

        #endregion -> Interface members <-

        #region -> Internal members <-

        /// <summary>
        /// frameRenderSlaveIndex is used only with FrameRenderSlave and must then index
        /// frame.SlavesRenderItems; any other isolation value throws.
        /// </summary>
        protected static void InsertInRegardsToGuiProperties(GuiDrawingEffect guiDrawingEffect, Frame frame, IsolationThreads isolationThread = IsolationThreads.FrameRenderMaster, int frameRenderSlaveIndex = -1)
        {
            ThreadIsolatedCollection<IRenderItem> effectsList;

            switch (isolationThread)
            {
                case IsolationThreads.FrameRenderMaster:
                    effectsList = frame.MasterRenderItems;
                    break;
                case IsolationThreads.FrameRenderSlave:
                    effectsList = frame.SlavesRenderItems[frameRenderSlaveIndex];
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(isolationThread), isolationThread, null);
            }

            // Sort key: the pool in the top byte and ZOrder times 100, truncated, in the low 24
            // bits; pool 2 with ZOrder 0.5 gives (2 << 24) | 50, while a ZOrder of -0.5 masks to
            // 0xFFFFCE and sorts after positive orders in the same pool.
            int guiPropertiesNow = (int)guiDrawingEffect.Pool << 24;
            guiPropertiesNow |= (int)(guiDrawingEffect.ZOrder * 100) & 0x00FFFFFF;

            int insertIndex = 0;
            // Scans backwards and inserts right after the first non-GUI item or the first GUI item
            // whose key is no larger, so equal keys keep insertion order; if every item is a GUI
            // item with a larger key, the effect goes to index 0.
            for (int i = effectsList.Count - 1; i >= 0; i--)
            {
                if (!(effectsList[i] is GuiDrawingEffect guiDrawingEffectPrev))
                {
                    insertIndex = i + 1;
                    break;
                }

                int guiPropertiesPrev = (int)guiDrawingEffectPrev.Pool << 24;
                guiPropertiesPrev |= (int)(guiDrawingEffectPrev.ZOrder * 100) & 0x00FFFFFF;

                if (guiPropertiesPrev <= guiPropertiesNow)
                {
                    insertIndex = i + 1;
                    break;
                }
            }

            effectsList.Insert(insertIndex, guiDrawingEffect);
        }

        #endregion -> Internal members <-
    }
}
