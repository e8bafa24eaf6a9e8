using System.Collections.Generic;
using GalmeRel;
using VeltaZa.Core.Components;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Also an IResource, so every effect goes through Initialize, load, unload and Dispose like
    /// other resources.
    /// </summary>
    public interface IDrawingEffect : IDrawingOrderableResource
    {
        /// <summary>
        /// The sphere is computed for a given camera, while the box below takes no camera.
        /// </summary>
        BoundingSphere GetBoundingSphereInWorldSpace(Camera camera);

        /// <summary>
        /// Gets the bounding box in world space.
        /// </summary>
        BoundingBoxN<Float3> GetBoundingBoxInWorldSpace();

        // Summary:
        //     Effect kind
        DrawingEffectKind Kind { get; }

        // Summary:
        // Is effect able to be picked.
        bool IsPickable { get; }

        // Summary:
        //     Updates effect.
        //
        // Parameters:
        //   elapsedTime:
        //     Time in milliseconds since last call.
        void OnUpdate(float elapsedTime);

        // Summary:
        //     Renders effect.
        //
        // Parameters:
        //   frustum:
        //     Current camera view frustum.
        void OnRender(ViewFrustum frustum);

        // Summary:
        //     Removes link with drawing object.
        //
        // Parameters:
        //   o:
        //     Drawing object.
        void RemoveDrawingObject(DrawingObject o);

        int CalculatePipelineRange();

        /// <summary>
        /// Takes both the screen position and the world-space ray. The hits come back through the
        /// out parameter alongside the bool result.
        /// </summary>
        bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits );
    }
}
