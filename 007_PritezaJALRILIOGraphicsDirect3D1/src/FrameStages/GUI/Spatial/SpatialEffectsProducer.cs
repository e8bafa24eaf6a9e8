/*
 * Turns enabled scene entities tagged as GUI into drawable effects for one viewport: 2D
 * rectangles, 3D line sets, colored meshes and text billboards. ProduceEffects filters entities by
 * their SE_TYPE and GUI_TYPE parameters and calls the matching TryCreate method. That method reads
 * further named parameters, resolves asset keys through the asset manager and builds the effect,
 * and only effects whose method returns true reach the GUI insertion helper. Billboards also get a
 * world orientation computed from the camera data in the common data, and they are dropped when
 * their bounds miss the view frustum. CanBeCreated decides whether the whole pass runs for a
 * viewport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharpDX;
using SharpDX.Direct3D11;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
    public class SpatialEffectsProducer : GuiDrawingEffectProducer
    {
        public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            var viewportsPassMode = frame.RenderView.Info.ViewportsPassMode;

            // When this returns false, no spatial GUI effect is built for this viewport at all.
            if (!CanBeCreated(frame.IsolatedCamera.Value, commonData, viewportIndex)) return;

            var sceneEntities = frame.IsolatedScene.Value.Entities.Where(se => se.IsEnabled).ToList();
            foreach (SceneEntity sceneEntity in new List<SceneEntity>(sceneEntities))
            {
                // An entity needs SE_TYPE equal to "SE_GUI" and some GUI_TYPE. Missing or
                // different values, and any GUI_TYPE without a case below, are skipped without
                // error.
                if (!sceneEntity.Parameters.TryGetParameter("SE_TYPE", out string seType)) continue;
                if (seType != "SE_GUI") continue;
                if (!sceneEntity.Parameters.TryGetParameter("GUI_TYPE", out string guiType)) continue;

                switch (guiType)
                {

                    case "GUI_BILLBOARD":
                        if (TryCreateBillboardEffect(sceneEntity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var billboardEffect))
                            InsertInRegardsToGuiProperties(billboardEffect, frame, IsolationThreads.FrameRenderMaster);
                        break;
                    case "GUI_COLOREDMESH":
                        if (TryCreateColoredMeshEffect(sceneEntity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var coloredMeshEffect))
                            InsertInRegardsToGuiProperties(coloredMeshEffect, frame, IsolationThreads.FrameRenderMaster);
                        break;
                    case "GUI_LINES3D":
                        if (TryCreateLines3DEffect(sceneEntity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var lines3DEffect))
                            InsertInRegardsToGuiProperties(lines3DEffect, frame, IsolationThreads.FrameRenderMaster);
                        break;
                    case "GUI_RECTANGLE2D":
                        if (TryCreateRectangle2DEffect(sceneEntity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var rect2DEffect))
                            InsertInRegardsToGuiProperties(rect2DEffect, frame, IsolationThreads.FrameRenderMaster);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true when three conditions hold: the pass mode is Parallel or this is the first
        /// viewport (index 0 or below), the view has the advanced-rendering flag, and LDR render
        /// chain resources exist. Example: with a non-parallel pass mode, viewport 1 returns false,
        /// so spatial GUI is built only once, for index 0. The render view is taken from the given
        /// camera.
        /// </summary>
        public static bool CanBeCreated(BaseCamera camera, Direct3D11FrameStagesCommonData commonData, int viewportIndex)
        {
            var renderViewInfo = camera.RenderView.Info;

            return (renderViewInfo.ViewportsPassMode == ViewportsPassMode.Parallel
                   || viewportIndex <= 0) 
                   && renderViewInfo.Flags.HasAdvancedRenderingFlag()
                   && commonData.LdrRenderChainExternalResources != null;
        }

        private bool TryCreateRectangle2DEffect(SceneEntity sceneEntity, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, out Control rect2DEffect)
        {
            var paramList = sceneEntity.Parameters;
            // X, Y, Width, Height and Color are all required; if any is missing or of another
            // type, no panel is made. ZOrder defaults to 0.
            if (paramList.TryGetParameter("X", out int x) 
             && paramList.TryGetParameter("Y", out int y) 
             && paramList.TryGetParameter("Width", out int width) 
             && paramList.TryGetParameter("Height", out int height) 
             && paramList.TryGetParameter("Color", out Float4 color))
            {
                if (!paramList.TryGetParameter("ZOrder", out float zOrder))
                    zOrder = 0f;

                var blendingMode = ControlBlendingMode.Overlap;
                // Only the exact strings "BM_AlphaBlend" and "BM_AlpahAdd" change the mode; any
                // other text keeps Overlap.
                if (paramList.TryGetParameter("BlendingMode", out string blendingModeText))
                {
                    switch (blendingModeText)
                    {
                        case "BM_AlphaBlend":
                            blendingMode = ControlBlendingMode.AlphaBlend;
                            break;
                        case "BM_AlpahAdd":
                            blendingMode = ControlBlendingMode.AplhaAdd;
                            break;
                    }
                }

                rect2DEffect = new Panel(resources, commonData, profilingSession, cancellationToken, viewportIndex, zOrder)
                {
                    BackgroundColor = color,
                    X = x, Y = y, Width = width, Height = height,
                    BlendingMode = blendingMode
                };

                return true;
            }
            else
            {
                rect2DEffect = null;
                return false;
            }
        }

        

        private bool TryCreateLines3DEffect(SceneEntity sceneEntity, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportPassIndex, out Lines3DEffect lines3DEffect)
        {
            // Requires an asset key whose asset is a LinesResource; a missing key or an asset of
            // another type yields false.
            if (sceneEntity.Parameters.TryGetParameterResourceKey("Lines 3D Asset Key", out string model3DKey))
            {
                if (resources.AssetManager.Find(model3DKey) is LinesResource lines)
                {
                    var renderPool = GetRenderPool(sceneEntity);
                    if (!sceneEntity.Parameters.TryGetParameter("ZOrder", out float zOrder))
                        zOrder = 0f;
                    lines3DEffect = new Lines3DEffect(resources, commonData, profilingSession, cancellationToken, viewportPassIndex, renderPool, zOrder)
                    {
                        Lines = lines,
                    };

                    if(sceneEntity.Parameters.TryGetParameter("IsCameraFaced", out bool isCameraFaced))
                    {
                        lines3DEffect.IsCameraFaced = isCameraFaced;
                    }
                    

                    sceneEntity.Parameters.TryGetParameter("RotationAxis", out Float3 rotateAxis);

                    // A nonzero RotationAxis turns on billboarding. Otherwise the entity's
                    // transform is used as is, and IsCameraFaced on its own does not change the
                    // transform.
                    if (rotateAxis != Float3.Zero)
                    {
                        // Camera-faced lines turn fully toward the camera around the entity's
                        // transformed origin. The others turn only about RotationAxis, positioned
                        // at the translation row (M41..M43) of the transform.
                        if (lines3DEffect.IsCameraFaced)
                        {
                            var pos = Float3.TransformCoordinate(Float3.Zero, sceneEntity.Transform);
                            var worldToCamera = Float4x4.Billboard(pos, commonData.CameraPosition, commonData.CameraUpVector, commonData.CameraDirection);
                            lines3DEffect.Transform = worldToCamera;
                        }
                        else
                        {
                            var pos = new Float3(sceneEntity.Transform.M41, sceneEntity.Transform.M42, sceneEntity.Transform.M43);
                            var worldObjToWorld = Float4x4.AxisAlignedBillboard(commonData.CameraPosition, commonData.CameraUpVector, pos, rotateAxis, true);
                            lines3DEffect.Transform = worldObjToWorld;
                        }
                    }
                    else
                    {
                        lines3DEffect.Transform = sceneEntity.Transform;
                    }

                    // Depth testing and unbound projection are overridden only when their
                    // parameters are present, so absent ones keep the effect's defaults.
                    if (sceneEntity.Parameters.TryGetParameter("ZEnabled", out bool zEnabled))
                        lines3DEffect.IsZBufferEnabled = zEnabled;
                    if (sceneEntity.Parameters.TryGetParameter("IsUnboundProjectionMode", out bool isUnboundedProjectionMode))
                        lines3DEffect.IsUnboundProjectionMode = isUnboundedProjectionMode;

                    return true;
                }
            }

            lines3DEffect = null;
            return false;
        }

        private bool TryCreateColoredMeshEffect(SceneEntity sceneEntity, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportPassIndex,
            out ColoredMeshEffect coloredMeshEffect)
        {
            // Needs a Mesh Asset Key that resolves to a MeshResource. The entity's transform is
            // used directly, with no billboarding.
            if(sceneEntity.Parameters.TryGetParameterResourceKey("Mesh Asset Key", out string model3DKey))
            {
                if(resources.AssetManager.Find(model3DKey) is MeshResource mesh)
                {
                    var renderPool = GetRenderPool(sceneEntity);
                    if (!sceneEntity.Parameters.TryGetParameter("ZOrder", out float zOrder))
                        zOrder = 0f;
                    coloredMeshEffect = new ColoredMeshEffect(resources, commonData, profilingSession, cancellationToken, viewportPassIndex, renderPool, zOrder)
                    {
                        Mesh = mesh,
                        Transform = sceneEntity.Transform,
                    };

                    if (sceneEntity.Parameters.TryGetParameter("Color", out Float4 color))
                    {
                        coloredMeshEffect.Color = color;
                    }

                    if (sceneEntity.Parameters.TryGetParameterResourceKey("ImageKey", out string imageKey))
                    {
                        // The as-cast leaves Texture null when the key resolves to something that
                        // is not a Texture2DResource.
                        coloredMeshEffect.Texture = resources.AssetManager.Find(imageKey) as Texture2DResource;
                    }

                    if (sceneEntity.Parameters.TryGetParameter("ZEnabled", out bool zEnabled))
                        coloredMeshEffect.IsZBufferEnabled = zEnabled;

                    if (sceneEntity.Parameters.TryGetParameter("IsUnboundProjectionMode", out bool isUnboundProjMode))
                        coloredMeshEffect.IsUnboundProjectionMode = isUnboundProjMode;

                    if (sceneEntity.Parameters.TryGetParameter("IsAnisotropeTextureFiltering", out bool isAnisoFiltering))
                        coloredMeshEffect.IsAnisotropeTextureFiltering = isAnisoFiltering;

                    // Reads a count, then for each index i reads the pair "UOCCMHS #i name" and
                    // "UOCCMHS #i transfrom", spelled that way in the keys. A count of 2 reads
                    // "UOCCMHS #0 name", "UOCCMHS #0 transfrom", "UOCCMHS #1 name" and "UOCCMHS #1
                    // transfrom". An entry missing either key, or whose asset is not a
                    // MeshResource, is skipped, and a count of zero or less adds nothing.
                    if (sceneEntity.Parameters.TryGetParameter("UOCCMHS number", out int unoccludedAreasCount))
                    {
                        for (int i = 0; i < unoccludedAreasCount; i++)
                        {
                            var paramNameHeader = $"UOCCMHS #{i}";
                            var key = $"{paramNameHeader} name";
                            var tran = $"{paramNameHeader} transfrom";
                            if (sceneEntity.Parameters.TryGetParameterResourceKey(key, out string resKey) && sceneEntity.Parameters.TryGetParameter(tran, out Float4x4 meshTransform))
                            {
                                if(resources.AssetManager.Find(resKey) is MeshResource occClipMesh)
                                {
                                    coloredMeshEffect.UnoccludedAreas.Add(new UnoccludedArea { Mesh = occClipMesh, Transform = meshTransform });
                                }
                            }
                        }
                    }

                    return true;
                }
            }

            coloredMeshEffect = null;
            return false;

        }

        /// <summary>
        /// Builds a text quad and sets it up from optional parameters, then computes its world and
        /// world-view-projection matrices. It returns false when the quad's bounds miss the view
        /// frustum, so the quad is not inserted that frame. A disabled entity gives null and false.
        /// </summary>
        private bool TryCreateBillboardEffect(SceneEntity sceneEntity, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportPassIndex,  out BillboardEffect billboardEffect)
        {
            if (sceneEntity.IsEnabled)
            {
                if (!sceneEntity.Parameters.TryGetParameter("ZOrder", out float zOrder))
                    zOrder = 0f;

                var renderPool = GetRenderPool(sceneEntity);
                billboardEffect = new BillboardEffect(resources, commonData, profilingSession, cancellationToken, viewportPassIndex, renderPool, zOrder);

           
                // Optional assets: a missing key, a null key or an asset of the wrong type leaves
                // the effect's default.
                if (sceneEntity.Parameters.TryGetParameterResourceKey("BackgroundTexture", out string resourceKey))
                {
                    if (resourceKey != null)
                    {
                        if (resources.AssetManager.Find(resourceKey) is Texture2DResource texture)
                        {
                            billboardEffect.BackgroundTexture = texture;
                        }
                    }
                }

                if (sceneEntity.Parameters.TryGetParameterResourceKey("Font Asset Key", out string fontAssetKey))
                {
                    if(fontAssetKey != null)
                    {
                        if (resources.AssetManager.Find(fontAssetKey) is FontResource font)
                        {
                            // FontScale is applied only when the font itself resolves.
                            if (sceneEntity.Parameters.TryGetParameter("FontScale", out float fontScale))
                                billboardEffect.FontScale = fontScale;
                            billboardEffect.Font = font;
                        }
                    }
                }

                if (sceneEntity.Parameters.TryGetParameter("Width", out int w))
                    billboardEffect.QuadWidth = w;
                if (sceneEntity.Parameters.TryGetParameter("Height", out int h))
                    billboardEffect.QuadHeight = h;

                if (sceneEntity.Parameters.TryGetParameter("Text", out string txt))
                    billboardEffect.Text = txt;

                #region Background and Foreground color
                if (sceneEntity.Parameters.TryGetParameter("BackgroundColor", out Float4 backgroundColor))
                {
                    billboardEffect.BackgroundColor = backgroundColor;
                }

                if (sceneEntity.Parameters.TryGetParameter("ForegroundColor", out Float4 foregroundColor))
                {
                    billboardEffect.ForegroundColor = foregroundColor;
                }
                #endregion

                // Reuses txt; only "BM_AlphaBlend" turns alpha blending on, and any other value
                // leaves it unchanged.
                if (sceneEntity.Parameters.TryGetParameter("BlendingMode", out txt))
                {
                    switch (txt)
                    {
                        case "BM_AlphaBlend":
                            {
                                billboardEffect.IsAlphaBlendUsed = true;
                            }
                            break;
                    }
                }

                // The results of these three reads are not checked; their out values are used
                // directly below.
                sceneEntity.Parameters.TryGetParameter("RotationAxis", out Float3 rotateAxis);
                sceneEntity.Parameters.TryGetParameter("KeepTextRightOrder", out bool keepTextOrder);
                sceneEntity.Parameters.TryGetParameter("IsQuadAutoRotationEnabled", out bool isQuadAutoRotationEnabled);

                // Position is the translation row of the entity's transform, read in row-vector
                // form.
                var pos = new Float3(sceneEntity.Transform.M41, sceneEntity.Transform.M42, sceneEntity.Transform.M43);


                Float4x4 worldToCamera;

                // A zero axis gives a full billboard toward the camera; otherwise the quad is an
                // axis-aligned billboard that turns only about RotationAxis.
                if (rotateAxis == Float3.Zero)
                {                // Calculate the required vectors for a billboard based orientation.
                    worldToCamera = Float4x4.Billboard(pos, commonData.CameraPosition, commonData.CameraUpVector,
                        commonData.CameraDirection);
                }
                else
                {
                    // Calculate the required vectors for a axis aligned billboard orientation.
                    var v3 = commonData.CameraPosition - pos;
                    // v3 is the unit direction from the quad to the camera. v11, the negated cross
                    // of the camera up vector with v3, is used only to pick the rotation angle
                    // below. v12, the negated cross of the axis with v3, becomes the quad's first
                    // basis row and is perpendicular to both.
                    v3 = v3.Normalize();
                    var v1 = commonData.CameraUpVector;
                    var v = v1;
                    var v11 = Float3.Cross(v, v3);
                    v11 = -v11;
                    v11 = v11.Normalize();

                    var v2 = rotateAxis;
                    var v12 = Float3.Cross(v2, v3);
                    v12 = -v12;
                    v12 = v12.Normalize();

                    // Recomputes the look vector as axis × v12, the negated cross of v12 and the
                    // axis. Together v12, the axis and the look vector form the quad's basis, with
                    // the axis as its up row.
                    v3 = Float3.Cross(v12, v2);
                    v3 = -v3;

                    // Chooses a quarter turn of π/2 when KeepTextRightOrder is set and v11 points
                    // against the axis (dot ≤ 0), and 3π/2 otherwise. The angle is used only when
                    // quad auto-rotation is on.
                    float zRotationAngle = (keepTextOrder && Float3.Dot(v11, rotateAxis) <= 0) ? MathUtil.PiOverTwo : MathUtil.PiOverTwo * 3;
                    // RotationZ on the left turns the quad within its own plane before the basis
                    // places it in the world.
                    if(isQuadAutoRotationEnabled)
                        worldToCamera = Float4x4.RotationZ(zRotationAngle) * CreateBillboardFloat4x4(v12, v2, v3, pos);
                    else
                        worldToCamera = CreateBillboardFloat4x4(v12, v2, v3, pos);
                }
                

                // World-view-projection uses the unjittered view-projection matrix of this
                // viewport pass.
                billboardEffect.WvpTransform = worldToCamera * commonData.ViewProjMatrixNoJitter[viewportPassIndex];

                // Quad corners lie in the local XY plane, centered on the origin. For example,
                // QuadWidth 200 and QuadHeight 100 give corners at (±100, ±50, 0).
                var quadHalfWidth = billboardEffect.QuadWidth / 2.0f;
                var quadHalfHeight = billboardEffect.QuadHeight / 2.0f;
                var xMin = -quadHalfWidth;
                var xMax = quadHalfWidth;
                var yMax = quadHalfHeight;
                var yMin = -quadHalfHeight;

                var points = Float3.TransformCoordinate(new[]
                {
                    new Float3(xMin, yMax, 0),
                    new Float3(xMax, yMax, 0),
                    new Float3(xMin, yMin, 0),
                    new Float3(xMax, yMin, 0)
                }, ref worldToCamera);

                // Seeds the bounds with the first corner and widens them with the other three,
                // which gives the world-space axis-aligned box of the turned quad.
                var minX = points[0].X;
                var maxX = minX;
                var minY = points[0].Y;
                var maxY = minY;
                var minZ = points[0].Z;
                var maxZ = minZ;

                for (var i = 1; i < 4; ++i)
                {
                    var pointSpriteVertex = points[i];
                    if (minX > pointSpriteVertex.X)
                        minX = pointSpriteVertex.X;

                    if (maxX < pointSpriteVertex.X)
                        maxX = pointSpriteVertex.X;

                    if (minY > pointSpriteVertex.Y)
                        minY = pointSpriteVertex.Y;

                    if (maxY < pointSpriteVertex.Y)
                        maxY = pointSpriteVertex.Y;

                    if (minZ > pointSpriteVertex.Z)
                        minZ = pointSpriteVertex.Z;

                    if (maxZ < pointSpriteVertex.Z)
                        maxZ = pointSpriteVertex.Z;
                }

                var bb = new BoundingBoxN<Float3>(new Float3(minX, minY, minZ), new Float3(maxX, maxY, maxZ));

                // Culls against the frustum built from the first view and projection matrices of
                // this viewport's camera set. A false result still leaves billboardEffect
                // assigned, but the caller does not insert it.
                var viewFrust =
                    Frustum.FromViewProjection(commonData.CameraRenderSet[viewportPassIndex].ViewMatrices[0], commonData.CameraRenderSet[viewportPassIndex].ProjMatrices[0]);
                return viewFrust.Intersects(bb);
            }
            else
            {
                billboardEffect = null;
                return false;
            }
        }

        /// <summary>
        /// Builds a row-vector transform: rows 1–3 are the right, up and look axes and row 4 is the
        /// translation. Local X, Y and Z therefore map onto right, up and look, and the origin maps
        /// to pos.
        /// </summary>
        private Float4x4 CreateBillboardFloat4x4(Float3 right, Float3 up, Float3 look, Float3 pos)
        {
            //Create rotation matrix
            Float4x4 transform;
            transform.M11 = right.X;
            transform.M12 = right.Y;
            transform.M13 = right.Z;
            transform.M14 = 0;
            
            transform.M21 = up.X;
            transform.M22 = up.Y;
            transform.M23 = up.Z;
            transform.M24 = 0;
            
            transform.M31 = look.X;
            transform.M32 = look.Y;
            transform.M33 = look.Z;
            transform.M34 = 0;
            
            transform.M41 = pos.X;
            transform.M42 = pos.Y;
            transform.M43 = pos.Z;
            transform.M44 = 1;
            return transform;
        }

        /// <summary>
        /// "Pool AA" and "Pool Post AA" select a pool; any other value, including a missing or null
        /// one, falls back to AA.
        /// </summary>
        private GuiRenderPool GetRenderPool(SceneEntity sceneEntity)
        {
            sceneEntity.Parameters.TryGetParameter("Pool", out string pool);
            GuiRenderPool resRenderPool;
            switch (pool)
            {
                case "Pool AA":
                    resRenderPool = GuiRenderPool.AA;
                    break;
                case "Pool Post AA":
                    resRenderPool = GuiRenderPool.PostAA;
                    break;
                default:
                    resRenderPool = GuiRenderPool.AA;
                    break;
            }

            return resRenderPool;
        }
    }


}
