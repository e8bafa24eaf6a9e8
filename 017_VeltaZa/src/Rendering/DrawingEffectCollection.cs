/*
 * Keeps the scene's drawing effects in an order given by DrawingEffectsRanger, so that effects of
 * one kind, and of one kind and drawing-order type, sit next to each other. OnRender and both
 * GetEffects overloads rely on that grouping: they scan to the first matching item and stop at the
 * first item after it that does not match. Insertions do not re-sort, so Sort must run after the
 * list changes, or the methods may return only part of the matching effects.
 */
using System.Collections.Generic;
using VeltaZa.Core.Components;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using System;

namespace VeltaZa.Rendering
{
    public class DrawingEffectCollection : ResourceCollection<IDrawingEffect>
    {
        private readonly SceneGraph m_sceneGraph;

        public DrawingEffectCollection(SceneGraph sceneGraph)
        {
            m_sceneGraph = sceneGraph;
        }

        public void Sort()
        {
            // Items is copied into an array because Array.Sort needs one; the sorted order is then
            // written back slot by slot.
            var items = new IDrawingEffect[Count];
            Items.CopyTo(items, 0);

            // A new ranger is built on every sort, so it takes the current camera position and
            // bounding boxes. Its cache is filled from the scene graph's DrawingEffects, so each
            // item here must also be in that set, or Compare throws on the dictionary lookup.
            Array.Sort(items, new DrawingEffectsRanger(m_sceneGraph));

            for (int i = 0; i < Count; i++)
            {
                Items[i] = items[i];
            }
        }

        public void OnUpdate(float elapsedEngineTime)
        {
            foreach (var effect in Items)
            {
                effect.OnUpdate(elapsedEngineTime);
            }
        }

        public void OnRender(ViewFrustum viewFrustum, DrawingEffectKind kind)
        {
            // If nothing matches, itemIndex ends on the last item, which the second loop then
            // rejects, so nothing is rendered; an empty list skips both loops.
            int itemIndex = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                itemIndex = i;
                if (Items[i].Kind == kind)
                {
                    break;
                }
            }

            for (int i = itemIndex; i < Items.Count; i++)
            {
                if (Items[i].Kind != kind)
                {
                    break;
                }

                Items[i].OnRender(viewFrustum);
            }
        }

        /// <summary>
        /// This is lazy: the scan runs while the result is enumerated, so sorting or changing the
        /// collection during enumeration changes what it yields.
        /// </summary>
        public IEnumerable<IDrawingEffect> GetEffects(DrawingEffectKind kind)
        {
            int itemIndex = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                itemIndex = i;
                if (Items[i].Kind == kind)
                {
                    break;
                }
            }

            for (int i = itemIndex; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item.Kind != kind)
                {
                    break;
                }

                yield return item;
            }
        }

        public IEnumerable<IDrawingEffect> GetEffects(DrawingEffectKind kind, DrawingOrderType drawingOrderType)
        {
            // Both Kind and DrawingOrderType must match; the sort groups by Kind first and by
            // order type within it, so such matches are contiguous.
            int itemIndex = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                itemIndex = i;
                var item = Items[i];
                if (item.Kind == kind && item.DrawingOrderType == drawingOrderType)
                {
                    break;
                }
            }

            for (int i = itemIndex; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item.Kind != kind || item.DrawingOrderType != drawingOrderType)
                {
                    break;
                }

                yield return item;
            }
        }

        /// <summary>
        /// Unlike an auto-sorting collection, insertion only delegates to the base, so Sort must be
        /// called after adding effects.
        /// </summary>
        protected override void InsertItem(int index, IDrawingEffect item)
        {
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, IDrawingEffect item)
        {
            base.SetItem(index, item);
        }
    }
}
