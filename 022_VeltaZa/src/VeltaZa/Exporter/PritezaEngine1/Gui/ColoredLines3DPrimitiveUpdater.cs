/*
 * Turns a colored-lines primitive into Line3D segments and places them either in its own pickable
 * Line3DEffect or in a shared effect held by Line3DSharedData, which groups segments by z-order
 * and z-buffer flag. The lines list holds the segments this primitive currently has in the scene,
 * and line holds its own effect only when it is pickable. RemovesFromScene hands the same segment
 * objects back to the shared data so they can be found by reference, and Update is a removal
 * followed by a fresh add.
 */
using System.Collections.Generic;
using SceneExport;
using Priteza.Wrapper3D;

using GeoColoredLines3DPrimitive = Priteza.Geom3D.Gui.ColoredLines3DPrimitive;
using GeoStreightLine3D = Priteza.Geom3D.StreightLine3D;
using VeltaZaLine3D = VeltaZa.Rendering.DrawingEffects.Line3D;
using VeltaZaLine3DEffect = VeltaZa.Rendering.DrawingEffects.Line3DEffect;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a colored lines 3D primitive updater.
    /// </summary>
    public class ColoredLines3DPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region fields

        /// <summary>
        /// Primitive which is updated.
        /// </summary>
        private readonly GeoColoredLines3DPrimitive coloredLines3DPrimitive;

        /// <summary>
        /// Shared objects used for optimization.
        /// </summary>
        private readonly Line3DSharedData sharedData;

        /// <summary>
        /// 3D lines 3D graphical objects.
        /// </summary>
        private readonly List<VeltaZaLine3D> lines = new List<VeltaZaLine3D>();

        /// <summary>
        /// Reference to the graphical object representing the line.
        /// </summary>
        private VeltaZaLine3DEffect line;

        /// <summary>
        /// Scene graph where the object is displayed.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="ColoredLines3DPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="sceneGraph">Scene where the line is drawn.</param>
        /// <param name="coloredLines3DPrimitive">Line primitive.</param>
        /// <param name="sharedData">Shared line objects used for optimization.</param>
        public ColoredLines3DPrimitiveUpdater(VeltaZaSceneGraph sceneGraph, GeoColoredLines3DPrimitive coloredLines3DPrimitive,
            Line3DSharedData sharedData) : base(coloredLines3DPrimitive)
        {
            this.coloredLines3DPrimitive = coloredLines3DPrimitive;
            this.sharedData = sharedData;
            this.sceneGraph = sceneGraph;
        }

        #endregion

        public override void AddToScene()
        {
            if (coloredLines3DPrimitive.IsEnabled)
            {
                // A positive DashWidth splits each segment into dashes through CreateDashedLine. A
                // zero or negative width falls through to one solid Line3D per segment.
                if (coloredLines3DPrimitive.DashWidth > 0)
                {
                    foreach (GeoStreightLine3D l in coloredLines3DPrimitive.Lines)
                    {
                        lines.AddRange(VeltaZaLine3D.CreateDashedLine(l.P1.ToGalmeRelFloat3RightUpForward(),
                            l.P2.ToGalmeRelFloat3RightUpForward(), coloredLines3DPrimitive.Color.ToGalmeRelFloat4(),
                            coloredLines3DPrimitive.DashWidth));
                    }
                }
                else
                {
                    foreach (GeoStreightLine3D l in coloredLines3DPrimitive.Lines)
                    {
                        // Here the color goes through its packed ARGB integer, while the dashed
                        // branch uses ToGalmeRelFloat4.
                        lines.Add(new VeltaZaLine3D(l.P1.ToGalmeRelFloat3RightUpForward(),
                            l.P2.ToGalmeRelFloat3RightUpForward(),
                            GalmeRel.Float4.FromArgb(coloredLines3DPrimitive.Color.ToArgb())));
                    }
                }

                // A pickable primitive gets an effect of its own so that BelongToPrimitive can
                // tell its hits apart by reference. A shared effect mixes lines from many
                // primitives and could not attribute a hit.
                if (coloredLines3DPrimitive.IsPickable)
                {
                    // The effect takes its z-order, pick radius and depth-test setting from the
                    // primitive. As with the shared effects, the z-buffer is on unless the
                    // primitive is visible behind objects.
                    line = new VeltaZaLine3DEffect(sceneGraph)
                    {
                        IsEnabled = coloredLines3DPrimitive.IsEnabled,
                        IsZBufferEnabled = !coloredLines3DPrimitive.IsVisibleBehindObjectsInSpace,
                        ZOrder = coloredLines3DPrimitive.ZOrder,
                        IsPickable = coloredLines3DPrimitive.IsPickable,
                        PickRadius = coloredLines3DPrimitive.PickRadius
                    };
                    line.AddLines(lines);
                    sceneGraph.DrawingEffects.Add(line);
                }
                else
                {
                    // Non-pickable lines are merged into the shared effect for this ZOrder and
                    // z-buffer flag, which is created and added to the scene on first use.
                    sharedData.AddToScene(lines, coloredLines3DPrimitive.ZOrder, !coloredLines3DPrimitive.IsVisibleBehindObjectsInSpace);
                }
            }
        }

        public override void Update()
        {
            RemovesFromScene();
            AddToScene();
        }

        public override void RemovesFromScene()
        {
            if (lines.Count > 0)
            {
                // ZOrder and the flag are read now, not at add time. If either has changed since
                // the add, Line3DSharedData misses the keyed effect and falls back to searching
                // every shared effect for these segment objects.
                sharedData.RemoveFromScene(lines, coloredLines3DPrimitive.ZOrder, !coloredLines3DPrimitive.IsVisibleBehindObjectsInSpace);
                // Clearing is required because AddToScene appends with AddRange and Add. Without
                // it, every Update would stack the old segments under the new ones.
                lines.Clear();
            }

            if (line != null)
            {
                // The own effect is removed and disposed separately from the shared data, since
                // that data never held it.
                sceneGraph.DrawingEffects.Remove(line);
                line.Dispose();
                line = null;
            }
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // With no own effect, line is null, so no hit belongs to this primitive.
            return line != null && line == ((SceneIntersectHit)hit).Effect;
        }
    }
}
