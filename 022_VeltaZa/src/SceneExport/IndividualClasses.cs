/*
 * Adapts scene-graph data to the exporter's light and ray-hit types. The light wrapper keeps the
 * matching scene Light next to the common light properties and direction that the base element
 * receives. The hit class keeps a SceneGraph reference and, on each query, resolves its ObjectID
 * to a DrawingObject. It then reads triangle PolygonNumber from that object's index buffer, three
 * indices per triangle. From that triangle it gives a picked position, a front-face test or the
 * object's visibility and double-sided flags.
 */
using System;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene;
using GalmeRel;
using Light=VeltaZa.Scene.Light;
using Material=VeltaZa.Scene.Material;
using VeltaZa.Exporter;

namespace SceneExport {

/// <summary>
/// Class ExportedSceneLight implements class ExportedLightElement.
/// </summary>
internal class ExportedSceneLight : ExportedLightElement {
    /// <summary>
    /// Hands the common light data, direction and id to the base element and adds only the scene
    /// light reference.
    /// </summary>
    public ExportedSceneLight(ICommonLightPropertiesProvider light, Light sceneLight, Vector3D originalDirection, int id)
        : base(light, originalDirection, id) {
        SceneLight = sceneLight;
    }

    /// <summary>
    /// Corresponding Drawing light.
    /// </summary>
    public Light SceneLight { get; }
}

/// <summary>
/// Class SceneIntersectHit implements class IntersectHit.
/// </summary>
internal class SceneIntersectHit : VeltaZa.Exporter.IntersectHit {
    /// <summary>
    /// Graph used to turn ObjectID back into a DrawingObject; every query below reads geometry or
    /// flags through it.
    /// </summary>
    private readonly SceneGraph sceneGraph;
    /// <summary>
    /// Information about effect
    /// </summary>
    public IDrawingEffect Effect { get; private set; }

    public SceneIntersectHit(SceneGraph sceneGraph, IDrawingEffect effect, int objectID, uint polygonNumber, float texU, float texV, float distance)
        : base(objectID, polygonNumber, texU, texV, distance) {
        this.sceneGraph = sceneGraph;
        Effect = effect;
    }

    public override PickInfo CreatePickInfo(object associatedObject) {
        // A negative ObjectID marks a hit without geometry. In that case, and when the ID is
        // unknown to the graph, the position and all three corners are the origin.
        DrawingObject drawingObject = ObjectID < 0 ? null : sceneGraph.GetDrawingObjectByID(ObjectID);
        Float3 hitPosition;
        Float3 v1;
        Float3 v2;
        Float3 v3;
        if (drawingObject != null) {
            // Triangle k occupies indices 3k, 3k+1 and 3k+2; for PolygonNumber 2 that is entries
            // 6, 7 and 8.
            uint index0 = drawingObject.Indices[PolygonNumber * 3];
            uint index1 = drawingObject.Indices[PolygonNumber * 3 + 1];
            uint index2 = drawingObject.Indices[PolygonNumber * 3 + 2];
            v1 = drawingObject.Points[index0];
            v2 = drawingObject.Points[index1];
            v3 = drawingObject.Points[index2];
            float t1 = U;
            float t2 = V;
            // U and V act as barycentric weights: with U = 0.25 and V = 0.5 the point is 0.25·v1 +
            // 0.25·v2 + 0.5·v3, still in object space.
            var objectSpacePoint = (1f - t1 - t2) * v1 + t1 * v2 + t2 * v3;
            
            // Only the hit point is moved to world space by the object's matrix; the three corners
            // are passed on in object space.
            hitPosition = Float3.TransformCoordinate(objectSpacePoint, drawingObject.TransformMatrix);
        }
        else {
            hitPosition = Float3.Zero;
            v1 = Float3.Zero;
            v2 = Float3.Zero;
            v3 = Float3.Zero;
        }
        
        return new PickInfo(associatedObject, hitPosition.ToGeom3DPoint3DRightBackwardUp(), Distance, v1.ToGeom3DPoint3DRightBackwardUp(), v2.ToGeom3DPoint3DRightBackwardUp(), v3.ToGeom3DPoint3DRightBackwardUp());
    }

    public override bool CheckFrontSidePicked(Float3 rayDirection) {
        if (ObjectID < 0) {
            throw new InvalidOperationException("IntersetHit has no geometry.");
        }
        DrawingObject drawingObject = sceneGraph.GetDrawingObjectByID(ObjectID);
        if (drawingObject == null) {
            throw new InvalidOperationException("Can't find corresponding drawing object by its ID.");
        }
        
        uint index0 = drawingObject.Indices[PolygonNumber*3];
        uint index1 = drawingObject.Indices[PolygonNumber*3 + 1];
        uint index2 = drawingObject.Indices[PolygonNumber*3 + 2];
        Float3 p1 = drawingObject.Points[index0];
        Float3 p2 = drawingObject.Points[index1];
        Float3 p3 = drawingObject.Points[index2];
        Float3 vector1 = Float3.Subtract(p2,p1);
        Float3 vector2 = Float3.Subtract(p3,p1);
        // The face normal follows the winding p1→p2→p3 and is not normalized, which is enough
        // because only the sign of the dot product is used.
        Float3 normal = Float3.Cross(vector1, vector2);
        normal = Float3.TransformNormal(normal, drawingObject.TransformMatrix);
        const float cosMaxAngle = 0f;

        // A negative dot product means the ray runs against the normal, so the face was struck
        // from its front; a ray at exactly zero counts as back.
        float cosAngle = Float3.Dot(normal,rayDirection);
        return cosAngle < cosMaxAngle;
    }

    /// <summary>
    /// Returns false with both flags cleared when the hit has no object; an ID that is set but
    /// missing from the graph throws instead.
    /// </summary>
    public override bool CheckHitHasGeometry(out bool isVisible, out bool isDoublesided) {
        if (ObjectID >= 0) {
            DrawingObject obj = sceneGraph.GetDrawingObjectByID(ObjectID);
            if (obj == null) {
                throw new InvalidOperationException("Can't find corresponding drawing object by its ID.");
            }
            isVisible = obj.Visible;
            isDoublesided = obj.Material.Doublesided;
            return true;
        }
        isVisible = isDoublesided = false;
        return false;
    }
}

}
