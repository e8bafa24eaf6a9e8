using System.Collections.Generic;
using System.Linq;

using GrayCarrier = System.Drawing.Color;
using VeltaZaLine3DEffect = VeltaZa.Rendering.DrawingEffects.Line3DEffect;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;
using VeltaZaDrawingObject = VeltaZa.Scene.DrawingObject;
using VeltaZaLine3D = VeltaZa.Rendering.DrawingEffects.Line3D;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents shared objects used for optimization.
    /// </summary>
    public class Line3DSharedData
    {
        #region fields

        /// <summary>
        /// Scene graph.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// Lines indexed by z-order.
        /// </summary>
        private readonly Dictionary<float, VeltaZaLine3DEffect> zbufferEnabledLines =
            new Dictionary<float, VeltaZaLine3DEffect>();

        /// <summary>
        /// Lines indexed by z-order.
        /// </summary>
        private readonly Dictionary<float, VeltaZaLine3DEffect> zbufferDisabledLines =
            new Dictionary<float, VeltaZaLine3DEffect>();

        #endregion

        #region constructors

        /// <summary>
        /// Creates new instance of <see cref="Line3DSharedData"/> class.
        /// </summary>
        /// <param name="sceneGraph">Scene graph.</param>
        public Line3DSharedData(VeltaZaSceneGraph sceneGraph)
        {
            this.sceneGraph = sceneGraph;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Adds the line to scene.
        /// </summary>
        /// <param name="lines">Lines.</param>
        /// <param name="zOrder">Z-order.</param>
        /// <param name="isZEnabled">Flag denoting whether the z-buffer is enabled for the lines.</param>
        public void AddToScene(IEnumerable<VeltaZaLine3D> lines, float zOrder, bool isZEnabled)
        {
            VeltaZaLine3DEffect line;
            // One merged effect per z-order for each depth mode. For example, lines at ZOrder 2
            // with the z-buffer on and off end up in two different effects.
            Dictionary<float, VeltaZaLine3DEffect> lns = isZEnabled ? zbufferEnabledLines : zbufferDisabledLines;

            if (lns.TryGetValue(zOrder, out line) == false)
            {
                line = new VeltaZaLine3DEffect(sceneGraph)
                {
                    IsEnabled = true,
                    IsZBufferEnabled = isZEnabled,
                    ZOrder = zOrder
                };
                // The effect is cached even after it leaves the scene graph, so a later add for
                // the same key reuses it and re-adds it below.
                lns[zOrder] = line;
            }

            line.AddLines(lines);

            // Guards against adding the same effect twice when several updaters share one z-order
            // and depth mode.
            if (sceneGraph.DrawingEffects.Contains(line) == false)
            {
                sceneGraph.DrawingEffects.Add(line);
            }
        }

        /// <summary>
        /// Removes lines from the scene.
        /// </summary>
        /// <param name="lines">Lines</param>
        /// <param name="zOrder">Z-order.</param>
        /// <param name="isZEnabled">Flag denoting whether the z-buffer is enabled for the lines.</param>
        public void RemoveFromScene(IEnumerable<VeltaZaLine3D> lines, float zOrder, bool isZEnabled)
        {
            VeltaZaLine3DEffect line;
            // Tries the effect for the given key first; it is only found if RemoveLines reports
            // that the lines were present.
            bool found = (isZEnabled ? zbufferEnabledLines : zbufferDisabledLines).TryGetValue(zOrder, out line) ? line.RemoveLines(lines) : false;
            if (!found)
            {
                // Fallback for a key that no longer matches where the lines were added, for
                // instance when a primitive's ZOrder changed before removal. Both dictionaries are
                // searched and the already-tried effect is skipped.
                foreach (VeltaZaLine3DEffect d in zbufferEnabledLines.Values)
                {
                    if (d != line && d.RemoveLines(lines))
                    {
                        found = true;
                        line = d;
                        break;
                    }
                }

                if (!found)
                {
                    foreach (VeltaZaLine3DEffect d in zbufferDisabledLines.Values)
                    {
                        if (d != line && d.RemoveLines(lines))
                        {
                            line = d;
                            found = true;
                            break;
                        }
                    }
                }
            }

            // An emptied effect leaves the scene but stays in its dictionary for reuse; it is not
            // disposed.
            if (found && line.LinesCount == 0)
            {
                sceneGraph.DrawingEffects.Remove(line);
            }
        }

        #endregion
    }
}
