/*
 * Renders cube environment maps for drawing objects whose material is Chrome or Ceramics, when the
 * scene's Reflection settings enable that kind. ProcessScene picks those objects, largest first,
 * and sizes each map from the object's world-space bounding sphere within a shared pixel budget.
 * It then creates or replaces the object's cube texture and calls ProcessHolder, which temporarily
 * turns the scene camera into a 90-degree square camera at the object and draws all six faces.
 * While this runs, CanBeDrawn hides the mapped object and others per an enlarged sphere; otherwise
 * it returns null, leaving the decision to other deciders.
 */
namespace VeltaZa.Rendering
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using VeltaZa.Core.Rendering;
    using VeltaZa.Rendering.DrawingEffects;
    using VeltaZa.Scene;
    using VeltaZa.Tools;
    using Settings = VeltaZa.Scene.Settings;

    using GalmeRel;

    using Device = SlimDX.Direct3D9.Device;

    public class EnvironmentMapManager : IDrawingDecider
    {
        public delegate bool CancelCallback();

        public const int MAX_ENVIRONMENT_MAP_SIZE = 512;

        /// <summary>
        /// Pixel budget per ProcessScene call, counted over all six faces: one 512 map costs
        /// 512*512*6 = 1572864, so the budget covers 48 full-size maps.
        /// </summary>
        public const int MAX_ALLOCATED_PIXELS = 75497472;

        /// <summary>
        /// True only while ProcessScene's try block runs; CanBeDrawn makes a decision only while it
        /// is set.
        /// </summary>
        private bool m_makeDrawingDecision;

        /// <summary>
        /// Sphere of the object currently being mapped, grown by 30 units; CanBeDrawn tests other
        /// objects against it.
        /// </summary>
        private BoundingSphere m_expandedBoundingSphere;

        private int m_currentObjectID;

        private readonly SceneGraph m_sceneGraph;

        private readonly AdvancedGeneration m_generation;

        public EnvironmentMapManager(AdvancedGeneration generation, SceneGraph sceneGraph)
        {
            m_generation = generation;
            m_sceneGraph = sceneGraph;
        }

        public bool ProcessScene()
        {
            // Ordered by largest radius first, so when the budget runs out it is the smaller
            // objects that are left without an update.
            List<DrawingObject> drawingObjects = m_sceneGraph.DrawingObjects
                .Where(dr => CheckIfNeedUpdate(dr, m_sceneGraph.Settings.Reflection))
                .OrderByDescending(o => o.GetBoundingSphereRadius())
                .ToList();

            if (drawingObjects.Count <= 0)
            {
                return true;
            }

            // Saved so the finally block can restore the attributes used for normal rendering;
            // maps are drawn with only position, normal and texture permitted.
            AdvancedEffectAttributes previousAttributes = m_generation.AdvancedWrapper.PermittedAttributes;

            try
            {
                m_makeDrawingDecision = true;
                m_generation.AdvancedWrapper.PermittedAttributes = AdvancedEffectAttributes.Position |
                                                                   AdvancedEffectAttributes.Normal |
                                                                   AdvancedEffectAttributes.Texture;

                // allocated pixels indicator
                int freeAllocatedPixels = MAX_ALLOCATED_PIXELS;
                foreach (DrawingObject drawingObject in drawingObjects)
                {
                    // The edge is the world-space diameter, capped at 512 and truncated to int;
                    // e.g. radius 37.8 gives 75, and radius 300 gives 512.
                    int actualSize =
                        (int)
                        MathF.Min(drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera).Radius * 2, 512);
                    // Objects under 4 pixels across get no map and cost no budget.
                    if (actualSize < 4)
                    {
                        continue;
                    }

                    // The cost is subtracted before the test: an edge of 100 costs 60000. The
                    // first map that does not fit ends the loop, so later objects are not
                    // processed even if they are smaller. A failed holder below still uses up its
                    // share.
                    if ((freeAllocatedPixels -= actualSize * actualSize * 6) < 0)
                    {
                        break;
                    }

                    if (drawingObject.CubeTextureHolder == null)
                    {
                        drawingObject.CubeTextureHolder = m_sceneGraph.TextureManager.CreateEnvironmentMap(actualSize);
                    }
                    else
                    {
                        // A holder flagged as failed is left as is and not re-rendered.
                        if (drawingObject.CubeTextureHolder.IsFailed)
                        {
                            continue;
                        }

                        // A changed size needs a new texture; the old one is removed from the
                        // texture manager first.
                        if (drawingObject.CubeTextureHolder.EdgeLenght != actualSize)
                        {
                            m_sceneGraph.TextureManager.RemoveTexture(drawingObject.CubeTextureHolder);
                            drawingObject.CubeTextureHolder = m_sceneGraph.TextureManager.CreateEnvironmentMap(actualSize);
                        }
                    }

                    m_expandedBoundingSphere = drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera);
                    m_expandedBoundingSphere.Radius += 30f;

                    drawingObject.CubeTextureHolder.Position = m_expandedBoundingSphere.Center;
                    drawingObject.CubeTextureHolder.BackgroundColor = drawingObject.Material.Color;
                    // Wrapper caches are reset before each map and again in finally, because the
                    // camera and permitted attributes differ from normal rendering.
                    m_generation.Wrapper.ResetCache();
                    // Together with m_expandedBoundingSphere, this is what CanBeDrawn reads during
                    // ProcessHolder.
                    m_currentObjectID = drawingObject.ID;
                    ProcessHolder(m_generation.GraphicsDeviceManager, m_sceneGraph, drawingObject.CubeTextureHolder);
                }

                return true;
            }
            catch (Exception) // Resource problem possibly
            {
                // Any exception from the loop gives every drawing object the fail holder, and
                // ProcessScene reports false.
                MarkFailSceneGraph(m_sceneGraph);
                return false;
            }
            finally
            {
                m_makeDrawingDecision = false;
                m_generation.Wrapper.ResetCache();
                m_generation.AdvancedWrapper.PermittedAttributes = previousAttributes;
            }
        }

        /// <summary>
        /// Draws all six faces of the holder's cube texture from its Position using the scene
        /// camera, and restores the camera state afterwards.
        /// </summary>
        private static void ProcessHolder(GraphicsDeviceManager graphicsDeviceManager, SceneGraph sceneGraph, CubeTextureHolder cubeTextureHolder)
        {
            Device device = graphicsDeviceManager.Direct3D9.Device;
            var direct3D9 = graphicsDeviceManager.Direct3D9;
            Camera camera = sceneGraph.Camera;

            using (var re = new SlimDX.Direct3D9.RenderToEnvironmentMap(device,
                cubeTextureHolder.EdgeLenght, 0, sceneGraph.TextureManager.GetEnvironmentMapFormat(), graphicsDeviceManager.CurrentSettings.DepthStencilFormat))
            {
                Float2 actualDimensions = sceneGraph.Dimensions;

                float aspectRatio = camera.AspectRatio;
                float angleOfView = camera.AngleOfView;
                Float3 position = camera.Position;
                Float3 cameraForward = camera.CameraForward;
                Float3 cameraUp = camera.CameraUp;
                float offset = camera.Offset;
                bool isLocked = camera.IsLocked;
                Float4x4 viewMatrix = camera.ViewMatrix;
                Float4x4 projectionMatrix = camera.ProjectionMatrix;

                // A locked camera is unlocked so the property changes below take effect; it is
                // locked again with the saved matrices afterwards.
                if (isLocked)
                {
                    camera.Unlock();
                }

                sceneGraph.Dimensions = new Float2(MAX_ENVIRONMENT_MAP_SIZE, MAX_ENVIRONMENT_MAP_SIZE);
                camera.AspectRatio = 1;
                // A Pi/2 field of view with aspect 1 makes each face cover exactly a quarter turn,
                // so the six faces join without gaps.
                camera.AngleOfView = MathF.Pi_Over_2;
                camera.Position = cubeTextureHolder.Position;
                camera.Offset = 0;

                try
                {
                    try
                    {
                        re.BeginCube(cubeTextureHolder.CubeTexture);

                        for (int id = 0; id < 6; id++)
                        {
                            // The loop index maps onto Direct3D's CubeMapFace order, PositiveX
                            // through NegativeZ; Util.GetCubeFaceVectors receives the same index
                            // to supply the forward and up vectors.
                            var face = (SlimDX.Direct3D9.CubeMapFace)id;
                            re.Face(face, SlimDX.Direct3D9.Filter.None);
                            device.Clear(SlimDX.Direct3D9.ClearFlags.ZBuffer | SlimDX.Direct3D9.ClearFlags.Target,
                                cubeTextureHolder.BackgroundColor.ToSlimDXColor4(),
                                1f, 0);

                            Float3 center, up;
                            Util.GetCubeFaceVectors(id, out center, out up);
                            camera.CameraForward = center;
                            camera.CameraUp = up;

                            Float4x4 currentViewMatrix = camera.ViewMatrix;
                            Float4x4 currentProjectionMatrix = camera.ProjectionMatrix;
                            var viewFrustum = new VeltaZa.Scene.Culling.ViewFrustum();
                            // A frustum built from this face's own matrices limits rendering to
                            // what the face sees.
                            viewFrustum.Init(ref currentViewMatrix, ref currentProjectionMatrix);

                            // Opaque effects are drawn first, then transparent ones with
                            // source-alpha blending, which is switched off again before the next
                            // face.
                            sceneGraph.DrawingEffects.OnRender(viewFrustum, DrawingEffects.DrawingEffectKind.Opaque);
                            // render transparency
                            direct3D9.AlphaBlendEnable = true;
                            direct3D9.SourceBlend = SlimDX.Direct3D9.Blend.SourceAlpha;
                            direct3D9.DestinationBlend = SlimDX.Direct3D9.Blend.InverseSourceAlpha;
                            sceneGraph.DrawingEffects.OnRender(viewFrustum, DrawingEffects.DrawingEffectKind.Transparent);
                            direct3D9.AlphaBlendEnable = false;
                        }
                    }
                    finally
                    {
                        // Ends the cube begun by BeginCube even when drawing throws.
                        re.End(SlimDX.Direct3D9.Filter.None);
                    }
                }
                finally
                {
                    // Restores dimensions and camera even on failure, so the main view does not
                    // keep rendering from the cube position.
                    sceneGraph.Dimensions = actualDimensions;
                    camera.AspectRatio = aspectRatio;
                    camera.AngleOfView = angleOfView;
                    camera.Position = position;
                    camera.CameraForward = cameraForward;
                    camera.CameraUp = cameraUp;
                    camera.Offset = offset;
                    if (isLocked)
                    {
                        camera.Lock(ref viewMatrix, ref projectionMatrix);
                    }
                }
            }
        }

        /// <summary>
        /// Works on a copy of the drawing objects: every object gets CubeTextureHolder.FailHolder,
        /// and an existing holder's texture is removed first.
        /// </summary>
        public static void MarkFailSceneGraph(SceneGraph sceneGraph)
        {
            foreach (DrawingObject drawingObject in sceneGraph.DrawingObjects.TheadSafeCopy())
            {
                if (drawingObject.CubeTextureHolder != null)
                {
                    sceneGraph.TextureManager.RemoveTexture(drawingObject.CubeTextureHolder);
                }

                drawingObject.CubeTextureHolder = CubeTextureHolder.FailHolder;
            }
        }

        public static bool CheckIfNeedUpdate(DrawingObject drawingObject, Settings.Reflection actualReflection)
        {
            // Static holders are never re-rendered.
            if (drawingObject.CubeTextureHolder != null && drawingObject.CubeTextureHolder.IsStatic)
            {
                return false;
            }

            // Only Chrome and Ceramics materials qualify, each only when its own Reflection flag
            // is set; all other material types return false.
            switch (drawingObject.Material.Type)
            {
                case MaterialType.Chrome:
                    if ((actualReflection & Settings.Reflection.Chrome) == 0)
                    {
                        return false;
                    }

                    break;
                case MaterialType.Ceramics:
                    if ((actualReflection & Settings.Reflection.Ceramics) == 0)
                    {
                        return false;
                    }

                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets value indicating whether drawing object can be drawn. Value is true, if it can be drawn, false if it cannot and null, if this has not strong decision.
        /// </summary>
        /// <param name="drawingObject">Drawing object</param>
        /// <returns><see langword="true"/> if it cann be drawn, <see langword="false"/> if not, <see langword="null"/> if has no strong decision.</returns>
        public bool? CanBeDrawn(DrawingObject drawingObject)
        {
            // While mapping, the mapped object itself is always hidden; another object is drawn
            // only when the enlarged sphere does not fully contain its sphere, i.e. it intersects
            // it or lies outside it.
            if (m_makeDrawingDecision)
            {
                return drawingObject.ID != m_currentObjectID && IsInsideCurrentObject(drawingObject);
            }

            return null;
        }

        private bool IsInsideCurrentObject(DrawingObject drawingObject)
        {
            return BoundingSphere.Contains(m_expandedBoundingSphere, drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera)) != ContainmentType.Contains;
        }
    }
}
