/*
 * Orders drawing effects for rendering with one integer key per effect. GetPipelineRange puts Kind
 * in bits 24 and up, DrawingOrderType in bits 16 to 23 and a texture ID byte in bits 8 to 15.
 * Compare then adds a camera-distance byte in the low 8 bits; for two transparent effects of the
 * same group it also adds an overlap score in bits 12 to 15. The camera position and bounding
 * boxes are cached once when the ranger is built, so one ranger should be used for one sort only.
 */
using System.Collections.Generic;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene;
using GalmeRel;
using GalmeRel.Shapes2;
using VeltaZa.Scene.Culling;
using System;

namespace VeltaZa.Rendering
{
    public class DrawingEffectsRanger : IComparer<IDrawingEffect>
    {
        /// <summary>
        /// Snapshot of one effect taken at construction: world bounding box, squared distance from
        /// the camera to the box centre and, for transparent effects only, the box planes with the
        /// camera on their positive side.
        /// </summary>
        private sealed class PlanesToCameraData
        {
            public BoundingBoxN<Float3> BoundingBox;
            public float DistanceSqrToBoundingBoxCeneter;
            /// <summary>
            /// Left null for non-transparent effects; Compare reads it only when both effects are
            /// transparent.
            /// </summary>
            public Plane[] FacedToCameraPlanes;
        }

        private readonly Dictionary<IDrawingEffect, PlanesToCameraData> m_distanceCache;

        public DrawingEffectsRanger(SceneGraph sceneGraph)
        {
            m_distanceCache = GenerateBBPlanesDistanceToCamera(sceneGraph.DrawingEffects, sceneGraph.Camera);
        }

        public int Compare(IDrawingEffect left, IDrawingEffect right)
        {
            // Returning early for the same instance skips the cache lookups and the key building.
            if (ReferenceEquals(left, right))
                return 0;

            var pipelineLeft = left.CalculatePipelineRange();
            var pipelineRight = right.CalculatePipelineRange();

            var cacheLeft = m_distanceCache[left];
            var cacheRight = m_distanceCache[right];
            // Comparing the upper 16 bits means both effects share the same Kind and
            // DrawingOrderType, so the overlap score only reorders effects within one transparent
            // group.
            if (left.Kind == DrawingEffectKind.Transparent && right.Kind == DrawingEffectKind.Transparent
                && (pipelineLeft & 0xFFFF0000) == (pipelineRight & 0xFFFF0000))
            {
                var cornersLefGlobal = cacheLeft.BoundingBox.GetCorners();
                var cornersRightGlobal = cacheRight.BoundingBox.GetCorners();

                // For each camera-facing plane of the left box, the right box's corners are
                // counted in order up to the first one behind the plane; if all 8 lie on the
                // camera side of one plane, the right box is between that plane and the camera.
                int outsideLeft = 0;
                int cornersOutside = 0;
                for (int i = 0; i < cacheLeft.FacedToCameraPlanes.Length; i++)
                {
                    cornersOutside = 0;
                    for (int j = 0; j < 8; j++)
                    {
                        if (Plane.DotCoordinate(cacheLeft.FacedToCameraPlanes[i], cornersRightGlobal[j]) < 0f)
                            break;

                        cornersOutside++;
                    }

                    if (cornersOutside == 8)
                        break;

                    outsideLeft += cornersOutside;
                }

                int outsideRight = 0;
                if (cornersOutside == 8)
                {
                    // 15 << 12 is 0xF000, which sets all four score bits, so the right effect
                    // sorts after the left one within the group.
                    pipelineRight |= (15 << 12);
                }
                else
                {
                    // The same test runs the other way only if the right box was not found wholly
                    // in front of the left one.
                    for (int i = 0; i < cacheRight.FacedToCameraPlanes.Length; i++)
                    {
                        cornersOutside = 0;
                        for (int j = 0; j < 8; j++)
                        {
                            if (Plane.DotCoordinate(cacheRight.FacedToCameraPlanes[i], cornersLefGlobal[j]) < 0f)
                                break;

                            cornersOutside++;
                        }

                        if (cornersOutside == 8)
                            break;

                        outsideRight += cornersOutside;
                    }

                    if (cornersOutside == 8)
                    {
                        pipelineLeft |= (15 << 12);
                    }
                }

                var outsideMax = Math.Max(outsideLeft, outsideRight);
                if (outsideMax > 0)
                {
                    // Partial counts are scaled to 0..7 so they stay below the full score of 15.
                    // Example: outsideLeft 6 and outsideRight 3 give max 6, so the left effect
                    // gets 7 << 12 and the right effect gets (int)(3/6*7) = 3 << 12. OR-ing into
                    // bits already set to 15 leaves them at 15.
                    pipelineLeft |= ((int)(outsideLeft / (float)outsideMax * 7.0f) << 12);
                    pipelineRight |= ((int)(outsideRight / (float)outsideMax * 7.0f) << 12);
                }

                var normilizator = MathF.Max(cacheLeft.DistanceSqrToBoundingBoxCeneter, cacheRight.DistanceSqrToBoundingBoxCeneter);
                // The distances are swapped here, so the farther effect gets the smaller byte and
                // sorts first. Example: left 100, right 25 gives right |= 255 and left |=
                // (byte)(0.25*255) = 63, so left comes first.
                pipelineRight |= (byte)((cacheLeft.DistanceSqrToBoundingBoxCeneter / normilizator) * 255);
                pipelineLeft |= (byte)((cacheRight.DistanceSqrToBoundingBoxCeneter / normilizator) * 255);
            }
            else
            {
                var normilizator = MathF.Max(cacheLeft.DistanceSqrToBoundingBoxCeneter, cacheRight.DistanceSqrToBoundingBoxCeneter);
                // For other effects the nearer one gets the smaller byte and sorts first.
                pipelineLeft |= (byte)((cacheLeft.DistanceSqrToBoundingBoxCeneter / normilizator) * 255);
                pipelineRight |= (byte)((cacheRight.DistanceSqrToBoundingBoxCeneter / normilizator) * 255);
            }

            // A negative result puts left first, because Array.Sort orders keys ascending.
            return pipelineLeft - pipelineRight;
        }

        private static Dictionary<IDrawingEffect, PlanesToCameraData> GenerateBBPlanesDistanceToCamera(IEnumerable<IDrawingEffect> drawingEffects, Camera camera)
        {
            var res = new Dictionary<IDrawingEffect, PlanesToCameraData>();
            Float3 position = camera.Position;

            foreach (var effect in drawingEffects)
            {
                var bb = effect.GetBoundingBoxInWorldSpace();
                var item = new PlanesToCameraData()
                {
                    BoundingBox = bb,
                    DistanceSqrToBoundingBoxCeneter = position.DistanceToSquared(bb.GetCenter())
                };

                if (effect.Kind == DrawingEffectKind.Transparent)
                {
                    var planes = bb.GetPlanes();
                    var insidePlanes = new List<Plane>(planes.Length);
                    foreach (var plane in planes)
                    {
                        // A positive DotCoordinate puts the camera on the front side of the plane;
                        // only those planes are kept for the overlap test.
                        if (Plane.DotCoordinate(plane, position) > 0)
                        {
                            insidePlanes.Add(plane);
                        }
                    }
                    item.FacedToCameraPlanes = insidePlanes.ToArray();
                }

                res[effect] = item;
            }

            return res;
        }

        /// <summary>
        /// Example: texture ID 0x1234 adds 0x34 &lt;&lt; 8 = 0x3400. Then DrawingOrderType 2 adds
        /// 0x20000 and Kind 1 adds 0x1000000, for 0x01023400 in all. The enum casts to byte keep
        /// only each field's low 8 bits.
        /// </summary>
        public static int GetPipelineRange(IDrawingEffect effect, DrawingObject drawingObject = null)
        {
            int result = 0;
            if (drawingObject?.TextureHolder != null)
            {
                result += (drawingObject.TextureHolder.ID & 0x000000FF) << 8;
            }
            result &= 0x0000FFFF;

            result += (byte)effect.DrawingOrderType << 16;
            result += (byte)effect.Kind << 24;

            return result;
        }

        public static int GetPipelineRangeForGui(IDrawingEffect cone3DEffect, float zOrder)
        {
            // The shift lands in the low 16 bits only while zOrder * 100000 stays below 65536; for
            // example, 0.5 adds 50000.
            int shift = (int)(zOrder * 100000);

            return GetPipelineRange(cone3DEffect) + shift;
        }
    }
}
