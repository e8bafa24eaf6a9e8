/*
 * Builds the view trees a renderer culls and draws from: a camera node with nested
 * planar-reflection nodes, one root per cube reflection probe with six face children, and one node
 * or six-face root per light. Each node carries view and projection matrices, a frustum, near/far
 * distances and a per-entity visibility array. That array's indices follow the order of the
 * scene's entity collection, so the collection, the bounds arrays and every node's flags must stay
 * aligned. Reflection nodes read their parent's flags and transform, and recurse one level deeper
 * while a further mirror can be seen and the configured maximum level allows. Light nodes fit
 * their near and far planes to the boxes of visible geometry.
 */
using System;
using System.Collections.Generic;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Portals
{
    public static class PortalTreeBuilder
    {
        /// <summary>
        /// Returns the camera node for the viewport. Its level-1 mirror nodes, and any deeper ones,
        /// are attached beneath it as children.
        /// </summary>
        public static PortalTreeNode BuildCameraViewportTree(Scene.Scene scene,
                                                             CameraInfoProvider cameraInfoProvider,
                                                             PlaneReflectionSetsCollection planeMirrors,
                                                             ref BuildProperties buildProperties)
        {
            // 1. [UTILITY_NODE] Build camera/viewport node
            Float4x4 viewMatrix, projMatrix;
            // The camera node's view matrix is reused below as the top-level view for every
            // reflection frustum.
            PortalTreeNode rootNode = FromCameraViewport(null, scene, cameraInfoProvider, scene.Entities,
                                                         buildProperties.EntitiesBounds, ref buildProperties,
                                                         out viewMatrix, out projMatrix);

            float zMin, zMax;
            cameraInfoProvider.CalculateProjectionMatrixNearFarPlanes(buildProperties.ViewportIndex,
                                                                      new BoundingSphere(Float3.Zero, float.MaxValue),
                                                                      out projMatrix,
                                                                      out zMin, out zMax);

            // 2. [TOP_LEVEL_NODE_MIRROR] Build plane mirrors node
            Float4x4 topLevelViewMatrix, topLevelProjMatrix;
            Float4x4 clipPlaneTransform = Float4x4.Identity;

            // The projection shared by all reflection frusta is fitted to a sphere at the origin
            // with radius float.MaxValue. The camera node itself is fitted to the scene bounds
            // instead.
            cameraInfoProvider.CalculateProjectionMatrixNearFarPlanes(buildProperties.ViewportIndex,
                                                                      new BoundingSphere(Float3.Zero, float.MaxValue),
                                                                      out topLevelProjMatrix,
                                                                      out zMin, out zMax);

            // Starts at level 1 with an Identity clip transform. FromPlaneReflections passes the
            // same clip transform on when it recurses, so on this path reflection planes are
            // stored untransformed.
            FromPlaneReflections(rootNode, scene, cameraInfoProvider, buildProperties.EntitiesBounds, planeMirrors,
                                ref buildProperties, 1, ref viewMatrix, ref topLevelProjMatrix, ref clipPlaneTransform);

            return rootNode;
        }

        /// <summary>
        /// Builds camera viewport tree node.
        /// </summary>
        public static PortalTreeNode FromCameraViewport(PortalTreeNode parent,
                                                        Scene.Scene scene,
                                                        CameraInfoProvider cameraInfoProvider,
                                                        ThreadIsolatedCollection<SceneEntity> entities,
                                                        BoundingSphere[] entitiesBounds,
                                                        ref BuildProperties buildProperties,
                                                        out Float4x4 viewMatrix,
                                                        out Float4x4 projMatrix)
        {
            // 1. Estimate passIntensity for camera/viewport over reflected projection
            float passIntensity = 1f;

            // 2. Estimate camera load
            var bSphere = buildProperties.SceneBounds;
            // A zero or negative scene radius is replaced by 1, so the near/far fit always
            // receives a sphere with some extent.
            if (bSphere.Radius <= 0) bSphere.Radius = 1;

            // 3. Get transformation data
            float zMin, zMax;
            cameraInfoProvider.CalculateProjectionMatrixNearFarPlanes(buildProperties.ViewportIndex, bSphere,
                                                                      out projMatrix,
                                                                      out zMin, out zMax);
            cameraInfoProvider.CalculateViewMatrix(buildProperties.ViewportIndex, out viewMatrix);

            Float4x4 localTransfMatrix = Float4x4.Identity; // for camera there is no local transformation


            // 4. Perform frustum culling 
            Frustum frustum = Frustum.FromViewProjection(ref viewMatrix, ref projMatrix);
            // Copies the entities into a list so they can be indexed. The index i must match
            // entitiesBounds[i] and later the flags read by FromPlaneReflections.
            List<SceneEntity> entsList = new List<SceneEntity>(entities);

            bool[] visFlags = new bool[entsList.Count];
            for (int i = 0; i < entsList.Count; ++i)
            {
                // Disabled entities and entities without a Cullable keep the default false and are
                // never tested against the frustum.
                if (!(entsList[i].IsEnabled && (entsList[i].Cullable != null))) continue;

                visFlags[i] = frustum.Intersects(entitiesBounds[i]);
            }

            // Reference holds the viewport index. With an Identity local transform, TransformView
            // equals viewMatrix, which is what FromPlaneReflections inverts to find the viewer
            // position.
            return new PortalTreeNode(PortalTreeNodeKind.Camera, parent,
                                      passIntensity, ref localTransfMatrix, ref viewMatrix, ref projMatrix,
                                      (uint)buildProperties.ViewportIndex, frustum, visFlags, zMin, zMax);
        }

        /// <summary>
        /// Builds plane reflection set tree node.
        /// </summary>
        public static void FromPlaneReflections(PortalTreeNode parent,
                                                Scene.Scene scene,
                                                CameraInfoProvider cameraInfoProvider,
                                                BoundingSphere[] entitiesBounds,
                                                PlaneReflectionSetsCollection planeMirrors,
                                                ref BuildProperties buildProperties,
                                                int pmLevel,
                                                ref Float4x4 topLevelView,
                                                ref Float4x4 topLevelProj,
                                                ref Float4x4 clipPlaneTransform)
        {
            // 0. Detect plane mirrors set count for which
            List<SceneEntity> entList = new List<SceneEntity>(scene.Entities);

            // isVisible and mirrorBSpheres are indexed by mirror set, while mirrorIndexes is
            // indexed by entity and holds the set that entity belongs to, or -1.
            bool[] isVisible = new bool[planeMirrors.Count];
            int[] mirrorIndexes = new int[entList.Count];
            BoundingSphere[] mirrorBSpheres = new BoundingSphere[planeMirrors.Count];

            // Maps each enabled, cullable entity whose PlanarReflection parameter exists and is
            // true to the first set containing an element with the same AssociatedSceneEntityName.
            // A set counts as visible if any of its entities was visible in the parent node. Sets
            // with no such entity keep a default bounding sphere.
            for (int i = 0; i < entList.Count; ++i)
            {
                bool isMirror = false;
                bool isPlRefAssoc = false;

                // 0.1. Find assoc. index
                if (entList[i].IsEnabled && (entList[i].Cullable != null) && entList[i].Parameters.TryGetParameter("PlanarReflection", out isPlRefAssoc) && isPlRefAssoc)
                {
                    for (int j = 0; j < planeMirrors.Count; ++j)
                    {
                        for (int k = 0; k < planeMirrors[j].Count; ++k)
                        {
                            if (planeMirrors[j][k].AssociatedSceneEntityName == entList[i].Name)
                            {
                                isMirror = true;
                                break;
                            }
                        }

                        if (isMirror)
                        {
                            mirrorIndexes[i] = j;
                            // Reads the parent's flag at the entity's index, which only works
                            // because the parent was culled over the same entity order.
                            isVisible[j] |= parent.VisibilityFlags[i];
                            mirrorBSpheres[j] = planeMirrors[j].CalculateBoundingSphere();
                            break;
                        }
                    }
                }

                if (!isMirror)
                    mirrorIndexes[i] = -1;
            }

            // other props
            Float4x4 invM = parent.TransformView;
            invM.Invert();

            // Reads the translation row of the inverted view matrix, which is the viewer's
            // position in world space.
            Float3 viewPosition = new Float3(invM.M41, invM.M42, invM.M43);
            // A non-Identity clip transform means the reflection plane stored on each child node
            // must be moved into that transform's space.
            bool isClipPlane = !clipPlaneTransform.IsIdentity;

            // 2. Build reflection portal for all sets
            for (int i = 0; i < planeMirrors.Count; ++i)
            {
                // 2.1. Skip normal level 2, if from mirror view
                if ((parent.Kind == PortalTreeNodeKind.PlaneReflectionLevel1) && (Plane.Intersects(planeMirrors[(int)parent.Reference].ReflectionPlane, mirrorBSpheres[i]) == PlaneIntersectionType.Intersecting))
                    continue;

                // 2.2. Skip if mirror not visible
                if (!isVisible[i]) continue; // mirror is not visible

                // 2.3. Estimate contribution level
                float maxReflIntensity = 0f;
                float maxPlaneGloss = 0;
                // Takes the highest reflectivity (scaled by the parent's pass intensity) and the
                // highest glossiness over the set's elements. For example, with parent intensity
                // 0.5 and reflectivities 0.4 and 0.8, maxReflIntensity is 0.4.
                for (int j = 0; j < planeMirrors[i].Count; ++j)
                {
                    var cReflIntensity = parent.PassIntensity * planeMirrors[i][j].Reflectivity;
                    if (cReflIntensity > maxReflIntensity)
                        maxReflIntensity = cReflIntensity;

                    var cPlaneGloss = planeMirrors[i][j].Glossiness;
                    if (cPlaneGloss > maxPlaneGloss)
                        maxPlaneGloss = cPlaneGloss;
                }

                // Inside this switch, continue moves on to the next mirror set, while break only
                // leaves the switch. Levels other than 1 and 2 have no thresholds and always pass.
                switch (pmLevel)
                {
                    case 1:
                        {
                            if (maxReflIntensity < buildProperties.MinPlaneReflectionPassPerLevel1) continue;
                            if (maxPlaneGloss < buildProperties.MinPlaneGlossinessPassPerLevel1) continue;
                        }; break;
                    case 2:
                        {
                            if (maxReflIntensity < buildProperties.MinPlaneReflectionPassPerLevel2) continue;
                            if (maxPlaneGloss < buildProperties.MinPlaneGlossinessPassPerLevel2) continue;
                        }; break;
                }

                // 2.3. Calc transformations
                var mirrorMatrix = planeMirrors[i].MirrorMatrix;
                var localMatrix = parent.Transform;

                Float4x4 mmMat, viewV;
                // mmMat is the mirror matrix applied after the parent's portal transform.
                // Multiplying it by the top-level view gives the reflected view used for this
                // set's frustum.
                Float4x4.Multiply(ref mirrorMatrix, ref localMatrix, out mmMat);
                Float4x4.Multiply(ref mmMat, ref topLevelView, out viewV);

                Frustum frustum = Frustum.FromViewProjection(ref viewV, ref topLevelProj);

                var bBox = planeMirrors[i].CalculateBoundingBox();
                var tBBox = bBox.Transform(localMatrix);

                // The frustum is narrowed to the mirror's transformed box except when the parent
                // is itself a level-1 mirror node. That means it is narrowed for children of the
                // camera node and left wide for children of a level-1 node.
                if (parent.Kind != PortalTreeNodeKind.PlaneReflectionLevel1)
                    frustum.Narrow(ref tBBox);

                // 2.4. Perform frustum culling for normal object, ...
                var visFlags = new bool[entList.Count];

                bool isVisiblePm = false;
                bool needPmPass = false;
                BoundingSphere? tEntBsphere = null;
                // An entity is marked visible in this reflection only when all of these hold: it
                // is cullable and not part of this mirror set; its bounds meet the reflected
                // frustum; the viewer lies strictly on one side of the reflection plane; and the
                // mirror's untransformed box meets the frustum.
                for (int j = 0; j < entList.Count; ++j)
                {

                    // 2.5. Select all entities expect entities associated with this mirror and cullables...
                    if ((entList[j].Cullable != null) && (mirrorIndexes[j] != i))
                    {
                        Float4x4 tmpMv = entList[j].Transform;
                        Float4x4 tEntMv;

                        Float4x4.Multiply(ref tmpMv, ref mmMat, out tEntMv);

                        if (frustum.Intersects(entitiesBounds[j]))
                        {
                            if ((Plane.Intersects(planeMirrors[i].ReflectionPlane, new BoundingBoxN<Float3>(viewPosition, viewPosition)) != PlaneIntersectionType.Intersecting)
                                && frustum.Intersects(bBox))
                            {
                                visFlags[j] = true;
                                isVisiblePm = true;

                                // needPmPass becomes true as soon as a visible entity belongs to
                                // another mirror set whose sphere lies wholly on one side of this
                                // set's plane. Only that case triggers a deeper level.
                                if (!needPmPass && (mirrorIndexes[j] >= 0))
                                {
                                    needPmPass |= (Plane.Intersects(planeMirrors[i].ReflectionPlane, mirrorBSpheres[mirrorIndexes[j]]) != PlaneIntersectionType.Intersecting);
                                }

                                // Grows one sphere around the bounds of every entity seen in this
                                // reflection. It is later used to fit the reflection's near and
                                // far planes.
                                tEntBsphere = tEntBsphere.HasValue ? BoundingSphere.Merge(tEntBsphere.Value, entitiesBounds[j]) : entitiesBounds[j];
                            }
                        }
                    }
                }

                // 2.6. Calculate reflection projection matrix
                if (isVisiblePm)
                {
                    // Moves the merged sphere's centre into reflected space through mmMat and
                    // keeps its radius, so the projection is fitted to what the reflected camera
                    // sees.
                    var pmCenter = Float3.TransformCoordinate(tEntBsphere.Value.Center, mmMat);
                    var extPmBSphere = new BoundingSphere(pmCenter, tEntBsphere.Value.Radius);

                    Float4x4 viewProj;
                    float zMin, zMax;
                    cameraInfoProvider.CalculateProjectionMatrixNearFarPlanes(buildProperties.ViewportIndex, extPmBSphere,
                                                                                out viewProj, out zMin, out zMax);

                    PortalTreeNodeKind nodeKind;
                    // pmLevel 1 and 2 map to their own node kinds; any deeper level gets Unknown.
                    switch (pmLevel)
                    {
                        case 1: nodeKind = PortalTreeNodeKind.PlaneReflectionLevel1; break;
                        case 2: nodeKind = PortalTreeNodeKind.PlaneReflectionLevel2; break;
                        default: nodeKind = PortalTreeNodeKind.Unknown; break;
                    }

                    // Reference stores the set index i, which the level check at the top of the
                    // loop reads back when this node becomes a parent.
                    PortalTreeNode pmNode = new PortalTreeNode(nodeKind, parent,
                                                                maxReflIntensity, ref mmMat,
                                                                ref topLevelView, ref viewProj, (uint)i, frustum, visFlags, zMin, zMax);

                    var reflPlane = planeMirrors[i].ReflectionPlane;
                    Plane cPlane;
                    if (isClipPlane)
                    {
                        // The transformed plane is normalized so that distances computed from it
                        // stay in world units.
                        Plane.Transform(ref reflPlane, ref clipPlaneTransform, out cPlane);
                        // normalize plane!
                        cPlane.Normalize();
                    }
                    else
                        cPlane = reflPlane;

                    // The node's Tag holds the clipping plane for this reflection pass.
                    pmNode.Tag = cPlane;

                    parent.Children.Add(pmNode);

                    if (needPmPass)
                    {
                        // Recursion stops once pmLevel + 1 would exceed MaxPlaneReflectionLevel.
                        // The child call keeps the same top-level view, projection and clip
                        // transform.
                        if ((pmLevel + 1) <= buildProperties.MaxPlaneReflectionLevel)
                        {
                            FromPlaneReflections(pmNode, scene, cameraInfoProvider, entitiesBounds, planeMirrors,
                                                ref buildProperties, pmLevel + 1, ref topLevelView, ref topLevelProj, ref clipPlaneTransform);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds cube reflection map list.
        /// </summary>
        public static List<PortalTreeNode> BuildCubeReflectionMaps(ThreadIsolatedCollection<SceneEntity> entities,
                                                                    BoundingSphere sceneBounds,
                                                                    BoundingSphere[] entitiesBounds,
                                                                    CubeReflectionMap[] cubeReflectionMaps)
        {
            List<PortalTreeNode> listOfTransformations = new List<PortalTreeNode>();

            PortalTreeNodeKind[] kinds = new PortalTreeNodeKind[]
            {
                PortalTreeNodeKind.CubeReflectionMapFacePositiveX,
                PortalTreeNodeKind.CubeReflectionMapFaceNegativeX,
                PortalTreeNodeKind.CubeReflectionMapFacePositiveY,
                PortalTreeNodeKind.CubeReflectionMapFaceNegativeY,
                PortalTreeNodeKind.CubeReflectionMapFacePositiveZ,
                PortalTreeNodeKind.CubeReflectionMapFaceNegativeZ,
            };

            // Face directions and up vectors line up index by index with kinds. The ±Y faces use
            // ∓Z as up, because an up vector parallel to the sight direction would give no valid
            // look-at basis.
            Float3[] axisSights = new Float3[]
            {
                new Float3(1f,  0,  0),
                new Float3(-1f, 0,  0),
                new Float3(0,   1f, 0),
                new Float3(0,  -1f, 0),
                new Float3(0,   0,  1f),
                new Float3(0,   0, -1f)
            };

            Float3[] axisUpVectors = new Float3[]
            {
                new Float3(0f, 1f, 0),
                new Float3(0f, 1f, 0),
                new Float3(0f, 0, -1f),
                new Float3(0f, 0,  1f),
                new Float3(0f, 1f, 0),
                new Float3(0f, 1f, 0),
            };

            Float4x4 localMatrix = Float4x4.Identity;
            for (int i = 0; i < cubeReflectionMaps.Length; ++i)
            {
                Float3 svFrom = cubeReflectionMaps[i].Position;
                // Near is the distance from the probe to the near surface of the scene sphere, at
                // least 50; far is the distance to its far surface, at most 1.5e6. For example, a
                // probe 200 units from the centre with radius 100 gives near 100 and far 300. A
                // probe 30 units from the centre gives near 50 and far 130.
                float distToCenter = Math.Max(Float3.Distance(svFrom, sceneBounds.Center) - sceneBounds.Radius, 50);
                float distToCenterMax = Math.Min(Float3.Distance(svFrom, sceneBounds.Center) + sceneBounds.Radius, 1.5e6f);

                Float4x4 projMatrix;
                // A 90-degree field of view with aspect 1 makes the six faces together cover every
                // direction around the probe.
                Float4x4.PerspectiveFovLH((float)(Math.PI * 0.5), 1f, distToCenter, distToCenterMax, out projMatrix);

                PortalTreeNode cubeRootNode = new PortalTreeNode(PortalTreeNodeKind.CubeReflectionMap, null,
                                                                 1f, ref localMatrix, ref localMatrix, ref localMatrix,
                                                                 (uint)i, new Frustum(), new bool[0], distToCenter, distToCenterMax);
                cubeRootNode.Tag = cubeReflectionMaps[i].Quality;
                listOfTransformations.Add(cubeRootNode);


                for (int j = 0; j < 6; ++j)
                {
                    Float3 axis = axisSights[j];
                    Float3 axisUp = axisUpVectors[j];

                    Float4x4 viewMatrix;
                    Float3 svTarget = svFrom + axis;
                    Float4x4.LookAtLH(ref svFrom, ref svTarget, ref axisUp, out viewMatrix);

                    List<SceneEntity> entsList = new List<SceneEntity>(entities);
                    bool[] visFlags = new bool[entsList.Count];
                    Frustum frustum = Frustum.FromViewProjection(ref viewMatrix, ref projMatrix);

                    for (int k = 0; k < entsList.Count; ++k)
                    {
                        var sEnt = entsList[k];
                        int linkedObjectID;

                        // The entity whose InternalID equals the map's LinkedObjectID keeps a
                        // false flag, so that object is left out of its own faces. Entities
                        // without a Cullable are also left false.
                        if (sEnt.Parameters.TryGetParameter("InternalID", out linkedObjectID) && (linkedObjectID == cubeReflectionMaps[i].LinkedObjectID))
                        {
                        }
                        else
                        {
                            if (sEnt.Cullable != null)
                                visFlags[k] = frustum.Intersects(entitiesBounds[k]);
                        }
                    }

                    PortalTreeNode node = new PortalTreeNode(kinds[j], cubeRootNode, 1f, ref localMatrix,
                                                             ref viewMatrix, ref projMatrix, (uint)(i << (16 + j) & 255),
                                                             frustum, visFlags, distToCenter, distToCenterMax);

                    cubeRootNode.Children.Add(node);
                }
            }

            return listOfTransformations;
        }

        /// <summary>
        /// Builds light source tree node list.
        /// </summary>
        public static List<PortalTreeNode> BuildLightSourcesTree(Scene.Scene scene, SceneEntitiesBounds sceneBounds,
                                                                    LightSourceInfo[] lightSourceInfo, bool useShadowMapIndices = false)
        {
            // 1. Calc transformation matrices
            List<PortalTreeNode> treeNodes = new List<PortalTreeNode>();

            List<SceneEntity> entities = new List<SceneEntity>(scene.Entities);

            for (int i = 0; i < lightSourceInfo.Length; ++i)
            {
                LightSourceInfo cLsInfo = lightSourceInfo[i];

                switch (cLsInfo.Kind)
                {
                    case LightSourceInfo.LightSourceKind.SunDirectional:
                    case LightSourceInfo.LightSourceKind.Directional:

                        // Caclculate axis for up-vector calcs
                        Float3 altAxis, upVector;

                        // If the light points less than nearly along Y (absolute dot product below
                        // 0.999), world Y seeds the up vector; otherwise Z does. up = direction ×
                        // (seed × direction), which is perpendicular to the direction.
                        if (MathF.Abs(Float3.Dot(Float3.UnitY, cLsInfo.Direction)) < 0.999f)
                        {
                            altAxis = Float3.Cross(Float3.UnitY, cLsInfo.Direction);
                            upVector = Float3.Cross(cLsInfo.Direction, altAxis);
                        }
                        else
                        {
                            altAxis = Float3.Cross(Float3.UnitZ, cLsInfo.Direction);
                            upVector = Float3.Cross(cLsInfo.Direction, altAxis);
                        }

                        PortalTreeNode node = BuildLightSourceFace(null, entities, sceneBounds, cLsInfo.Direction,
                                                                    upVector, cLsInfo.AngleOfView, cLsInfo, useShadowMapIndices);
                        treeNodes.Add(node); // Needs to be always added in order not to break indexes

                        break;
                    case LightSourceInfo.LightSourceKind.Omnidirectional:

                        // Omnidirectional source is a cubemap
                        Float3[] axisSights = new Float3[]
                        {
                            new Float3(1f,  0,  0),
                            new Float3(-1f, 0,  0),
                            new Float3(0,   1f, 0),
                            new Float3(0,  -1f, 0),
                            new Float3(0,   0,  1f),
                            new Float3(0,   0, -1f)
                        };

                        Float3[] axisUpVectors = new Float3[]
                        {
                            new Float3(0f, 1f, 0),
                            new Float3(0f, 1f, 0),
                            new Float3(0f, 0, -1f),
                            new Float3(0f, 0,  1f),
                            new Float3(0f, 1f, 0),
                            new Float3(0f, 1f, 0),
                        };

                        Float4x4 localMatrix = Float4x4.Identity;

                        // The omnidirectional root has Reference set to the light's position i in
                        // the input array, identity matrices, and near/far set to -1.
                        // BuildLightSourceFace appends each face to this root's Children.
                        PortalTreeNode faceROOT = new PortalTreeNode(PortalTreeNodeKind.OmnidirectionalLightSource, null,
                                                                     1f, ref localMatrix, ref localMatrix, ref localMatrix, (uint)i,
                                                                     new Frustum(), new bool[0], -1, -1);

                        for (int j = 0; j < 6; ++j)
                        {
                            BuildLightSourceFace(faceROOT, entities, sceneBounds, axisSights[j], axisUpVectors[j], 1.6231562f,
                                                 cLsInfo, useShadowMapIndices);
                        }

                        treeNodes.Add(faceROOT);

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return treeNodes;
        }

        /// <summary>
        /// Builds light source node from direction (for directional lights).
        /// </summary>
        private static PortalTreeNode BuildLightSourceFace(PortalTreeNode parent, List<SceneEntity> entities,
                                                            SceneEntitiesBounds sceneBounds, Float3 direction, Float3 up,
                                                            float angleOfView, LightSourceInfo info, bool useShadowMapIndices = false)
        {
            // 1. Calc transformation matrices
            Float3 lsFrom = info.Location;
            Float4x4 localMatrix = Float4x4.Identity;

            Float4x4 viewMatrix;
            // Any direction component with magnitude below 0.001 becomes +0.001, so the look-at
            // target is offset on every axis. For example, (0, -1, 0) becomes (0.001, -1, 0.001),
            // and a component of -0.0005 becomes +0.001.
            Float3 dirNZ = new Float3(MathF.Abs(direction.X) < 0.001f ? 0.001f : direction.X,
                                      MathF.Abs(direction.Y) < 0.001f ? 0.001f : direction.Y,
                                      MathF.Abs(direction.Z) < 0.001f ? 0.001f : direction.Z);
            Float3 lsTarget = lsFrom + dirNZ;
            Float4x4.LookAtLH(ref lsFrom, ref lsTarget, ref up, out viewMatrix);

            Float4x4 projMatrix;
            // The culling projection uses near 100 and a far plane at the light's radius, capped
            // at 1.5e6. The node's final projection is rebuilt below from the distances that are
            // found.
            float distMaximal = MathF.Min(info.Radius, 1.5e6f);

            Float4x4.PerspectiveFovLH(angleOfView, 1f, 100, distMaximal, out projMatrix);

            // 2. Perform culling
            bool[] visFlags = new bool[entities.Count];
            Frustum frustum = Frustum.FromViewProjection(ref viewMatrix, ref projMatrix);

            float nearDist = float.MaxValue;
            float farDist = float.MinValue;

            // SharpDX copies of the same matrices build the frustum whose near plane
            // GetNearFarDistances measures against.
            SharpDX.Matrix viewDX = new SharpDX.Matrix(viewMatrix.ToArray());
            SharpDX.Matrix projDX = new SharpDX.Matrix(projMatrix.ToArray());

            SharpDX.BoundingFrustum sceneFrustumDX = new SharpDX.BoundingFrustum(viewDX * projDX);

            for (int j = 0; j < entities.Count; ++j)
            {
                SceneEntity sEnt = entities[j];

                string entityType;
                // Only entities whose SE_TYPE parameter equals SE_GEOMETRY, that have a Cullable,
                // and whose sphere meets the frustum are flagged visible and widen the near/far
                // range.
                if (sEnt.Parameters.TryGetParameter("SE_TYPE", out entityType) && (entityType == "SE_GEOMETRY"))
                {
                    if ((sEnt.Cullable != null) && frustum.Intersects(sceneBounds.EntitiesBounds[j]))
                    {
                        BoundingBoxN<Float3> tBbox = sceneBounds.EntitiesBBoxes[j];

                        // Calculate safe near plane distance for this bounding box
                        float curNear, curFar;
                        GetNearFarDistances(sceneFrustumDX, tBbox, out curNear, out curFar);

                        // A NaN result means the box missed the SharpDX frustum, so it leaves the
                        // range unchanged. If no geometry is visible for a non-sun light, nearDist
                        // stays float.MaxValue and farDist stays float.MinValue.
                        if (!float.IsNaN(curNear))
                            if (curNear < nearDist) nearDist = curNear;

                        if (!float.IsNaN(curFar))
                            if (curFar > farDist) farDist = curFar;

                        visFlags[j] = true;
                    }
                }
            }

            // Sun lights ignore the fitted range and use the scene sphere instead. For example, a
            // distance of 10000 and radius 1000 give near 6500 and far 13500; these are then
            // widened by 1000 each side to 5500 and 14500, with near never below 50.
            if (info.Kind == LightSourceInfo.LightSourceKind.SunDirectional)
            {
                nearDist = Float3.Distance(lsFrom, sceneBounds.SceneBounds.Center) - sceneBounds.SceneBounds.Radius * 3.5f;
                farDist = nearDist + sceneBounds.SceneBounds.Radius * 7f;

                nearDist = Math.Max(50f, nearDist - 1000f);
                farDist = farDist + 1000f;
            }

            Float4x4 calcProjMatrix;
            Float4x4.PerspectiveFovLH(angleOfView, 1f, nearDist, farDist, out calcProjMatrix);

            // 3. Create portal tree node
            PortalTreeNodeKind aKind = parent == null ? PortalTreeNodeKind.DirectionalLightSource : PortalTreeNodeKind.OmnidirectionalLightSourceFace;
            // Reference is ShadowMapIndex when useShadowMapIndices is set and LightSourceIndex
            // otherwise. The node is created without a Parent and is only linked by being added to
            // the given parent's Children.
            PortalTreeNode treeNode = new PortalTreeNode(aKind, null, 1f, ref localMatrix,
                                                            ref viewMatrix, ref calcProjMatrix, (uint)(useShadowMapIndices ? info.ShadowMapIndex : info.LightSourceIndex),
                                                            frustum, visFlags, nearDist, farDist);

            // Tag carries the final near and far distances as two boxed floats.
            treeNode.Tag = new object[] { nearDist, farDist };
            parent?.Children.Add(treeNode);

            return treeNode;
        }

        /// <summary>
        /// Copies the sixteen elements name for name, so the SharpDX matrix has the same layout as
        /// the source matrix.
        /// </summary>
        public static SharpDX.Matrix ToSharpDXMatrix(this Float4x4 float4x4)
        {
            var res = new SharpDX.Matrix(); // SharpDX return values in OpenGL order M11,21,31,41..Mxy

            res.M11 = float4x4.M11; res.M12 = float4x4.M12; res.M13 = float4x4.M13; res.M14 = float4x4.M14;
            res.M21 = float4x4.M21; res.M22 = float4x4.M22; res.M23 = float4x4.M23; res.M24 = float4x4.M24;
            res.M31 = float4x4.M31; res.M32 = float4x4.M32; res.M33 = float4x4.M33; res.M34 = float4x4.M34;
            res.M41 = float4x4.M41; res.M42 = float4x4.M42; res.M43 = float4x4.M43; res.M44 = float4x4.M44;

            return res;
        }

        /// <summary>
        /// For a box that meets the frustum, measures each of its eight corners' distance to the
        /// near plane and takes the smallest and largest. It returns max(sqrt(smallest), 50) and
        /// max(largest, 3000). For example, corner distances from 400 to 900 give 50 and 3000. A
        /// box outside the frustum yields NaN for both values.
        /// </summary>
        private static void GetNearFarDistances(SharpDX.BoundingFrustum frustumDX,
                                                GalmeRel.BoundingBoxN<Float3> entityBBox,
                                                out float curNear, out float curFar)
        {
            curNear = float.MaxValue;
            curFar = float.MinValue;

            var bbDX = new SharpDX.BoundingBox(entityBBox.Minimum.ToVector3(), entityBBox.Maximum.ToVector3());

            if (frustumDX.Intersects(ref bbDX))
            {
                var nearPlaneDX = frustumDX.Near;

                var ptNearDX = new SharpDX.Vector3();

                // Calculate distance from the bounding box and plane center
                var cBBoxDX = bbDX;

                // Loop over 8 corners
                var bbCornersDX = cBBoxDX.GetCorners();
                foreach (var pt in bbCornersDX)
                {
                    var curPt = pt;

                    // The closest point on the near plane is the corner's perpendicular projection
                    // onto it, so the length of the difference is the corner's distance from the
                    // plane.
                    SharpDX.Collision.ClosestPointPlanePoint(ref nearPlaneDX, ref curPt, out ptNearDX);

                    var distPt = (ptNearDX - curPt).Length();

                    if (distPt < curNear) curNear = distPt;
                    if (distPt > curFar) curFar = distPt;
                }

                curNear = MathF.Max(MathF.Sqrt(curNear), 50f);
                curFar = MathF.Max(curFar, 3000f);
            }
            else
            {
                curNear = float.NaN;
                curFar = float.NaN;
            }
        }

        /// <summary>
        /// Converts Float3 structure to Vector3 structure.
        /// </summary>
        private static SharpDX.Vector3 ToVector3(this Float3 float3)
        {
            return new SharpDX.Vector3(float3.X, float3.Y, float3.Z);
        }
    }
}
