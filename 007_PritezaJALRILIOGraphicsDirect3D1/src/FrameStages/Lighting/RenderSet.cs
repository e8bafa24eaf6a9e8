/*
 * Builds and copies batches of render views, where index i in each per-view array describes one
 * view, for the camera, two levels of planar reflections, cube reflection maps and light sources.
 * Each factory reads the nodes of a portal tree, copies their matrices, depth ranges and reference
 * values into parallel arrays, and lays every node's visibility flags out as one row of
 * VisibilityFlagsPitch entries. The plane-reflection and cube-map factories also add entries to
 * the caller's opaque dictionary, so they change shared state. CreateForPlaneReflectionLevel2
 * reads only the set returned by CreateForPlaneReflectionLevel1. CopyElement and Combine split a
 * set into single views and rejoin them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.JALRILIO.Portals;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Value type whose properties can only be set inside the struct, so every instance comes from
    /// Empty, a factory, Clone, CopyElement or Combine; default(RenderSet) leaves all arrays null
    /// and Clone would then throw.
    /// </summary>
    public struct RenderSet
    {
        public PortalTreeNode[] Portals { get; private set; }
        /// <summary>
        /// Entities grouped by shader features; the dictionary is shared by every view in the set,
        /// and the factories may reuse the caller's own instance.
        /// </summary>
        public Dictionary<ShaderFeatures, List<DrawingEntity>> Opaque { get; private set; }
        public List<Tuple<ShaderFeatures, DrawingEntity>> Semitransparent { get; private set; }
        public Float4x4[] ViewMatrices { get; private set; }
        public Float4x4[] ProjMatrices { get; private set; }
        public Float4x4[] ViewProjMatrices { get; private set; }
        /// <summary>
        /// Flattened per-view flag rows: view i owns entries i * VisibilityFlagsPitch up to (i + 1)
        /// * VisibilityFlagsPitch - 1.
        /// </summary>
        public bool[] VisibilityFlags { get; private set; }
        /// <summary>
        /// Row length of VisibilityFlags; 0 in Empty and -1 when a list-based factory finds no
        /// matching node.
        /// </summary>
        public int VisibilityFlagsPitch { get; private set; }
        public uint[] ExtraReferences { get; private set; }
        public uint[] RenderTargetIndices { get; private set; }
        /// <summary>
        /// Holds one plane per view in the camera and plane-reflection sets, but is empty in the
        /// cube-map, light and combined sets.
        /// </summary>
        public Plane[] ClipPlanes { get; private set; }
        public float[] ZNear { get; private set; }
        public float[] ZFar { get; private set; }

        /// <summary>
        /// Returns a new instance on every read, with zero-length arrays and a pitch of 0, so
        /// callers never share it.
        /// </summary>
        public static RenderSet Empty
        {
            get
            {
                return new RenderSet
                           {
                               Portals = new PortalTreeNode[0],
                               Opaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>(),
                               Semitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(),
                               ViewMatrices = new Float4x4[0],
                               ProjMatrices = new Float4x4[0],
                               ViewProjMatrices = new Float4x4[0],
                               VisibilityFlags = new bool[0],
                               ExtraReferences = new uint[0],
                               RenderTargetIndices = new uint[0],
                               ClipPlanes = new Plane[0],
                               ZNear = new float[0],
                               ZFar = new float[0],
                           };
            }
        }

        /// <summary>
        /// Copies every array element by element. The dictionary and list are rebuilt, but the
        /// entity lists and tuples inside them are the same objects, so adding to an Opaque list
        /// here also changes the source.
        /// </summary>
        public RenderSet Clone()
        {
            var cPortals = new PortalTreeNode[Portals.Length];
            Array.Copy(Portals, cPortals, Portals.Length);
            var cOpaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>(Opaque);
            var cSemitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(Semitransparent);
            var cViewMatrices = new Float4x4[ViewMatrices.Length];
            Array.Copy(ViewMatrices, cViewMatrices, ViewMatrices.Length);
            var cProjMatrices = new Float4x4[ProjMatrices.Length];
            Array.Copy(ProjMatrices, cProjMatrices, ProjMatrices.Length);
            var cViewProjMatrices = new Float4x4[ViewProjMatrices.Length];
            Array.Copy(ViewProjMatrices, cViewProjMatrices, ViewProjMatrices.Length);
            var cVisibilityFlags = new bool[VisibilityFlags.Length];
            Array.Copy(VisibilityFlags, cVisibilityFlags, VisibilityFlags.Length);
            var cExtraReferences = new uint[ExtraReferences.Length];
            Array.Copy(ExtraReferences, cExtraReferences, ExtraReferences.Length);
            var cRenderTargetIndices = new uint[RenderTargetIndices.Length];
            Array.Copy(RenderTargetIndices, cRenderTargetIndices, RenderTargetIndices.Length);
            var cClipPlanes = new Plane[ClipPlanes.Length];
            Array.Copy(ClipPlanes, cClipPlanes, ClipPlanes.Length);
            var cZNear = new float[ZNear.Length];
            Array.Copy(ZNear, cZNear, ZNear.Length);
            var cZFar = new float[ZFar.Length];
            Array.Copy(ZFar, cZFar, ZFar.Length);
            return new RenderSet
                       {
                           Portals = cPortals,
                           Opaque = cOpaque,
                           Semitransparent = cSemitransparent,
                           ViewMatrices = cViewMatrices,
                           ProjMatrices = cProjMatrices,
                           ViewProjMatrices = cViewProjMatrices,
                           VisibilityFlags = cVisibilityFlags,
                           VisibilityFlagsPitch = VisibilityFlagsPitch,
                           ExtraReferences = cExtraReferences,
                           RenderTargetIndices = cRenderTargetIndices,
                           ClipPlanes = cClipPlanes,
                           ZNear = cZNear,
                           ZFar = cZFar
                       };
        }

        /// <summary>
        /// Extracts view elementIndex as a one-view set whose per-view arrays each have length 1.
        /// Opaque and Semitransparent are shallow copies shared with the source.
        /// </summary>
        public RenderSet CopyElement(int elementIndex)
        {
            var cPortals = new PortalTreeNode[1];
            // Only this node is copied with its own Copy method; every other per-view value is
            // taken as it is.
            cPortals[0] = Portals[elementIndex].Copy();
            var flagsPitch = VisibilityFlagsPitch;
            // Start of this view's flag row, e.g. pitch 64 and index 2 give entries 128 to 191.
            var flagsSrcStart = elementIndex * VisibilityFlagsPitch;
            var cVisibilityFlags = new bool[flagsPitch];
            Array.Copy(VisibilityFlags, flagsSrcStart, cVisibilityFlags, 0, flagsPitch);
            var cOpaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>(Opaque);
            var cSemitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(Semitransparent);
            var cViewMatrices = new[] { ViewMatrices[elementIndex] };
            var cProjMatrices = new[] { ProjMatrices[elementIndex] };
            var cViewProjMatrices = new[] { ViewProjMatrices[elementIndex] };
            var cExtraReferences = new[] { ExtraReferences[elementIndex] };
            var cRenderTargetIndices = new[] { RenderTargetIndices[elementIndex] };
            // Unlike the other per-view arrays, all clip planes are kept, not just the one at
            // elementIndex.
            var cClipPlanes = new Plane[ClipPlanes.Length];
            Array.Copy(ClipPlanes, cClipPlanes, ClipPlanes.Length);
            var cZNear = new[] { ZNear[elementIndex] };
            var cZFar = new[] { ZFar[elementIndex] };
            return new RenderSet
                       {
                           Portals = cPortals,
                           Opaque = cOpaque,
                           Semitransparent = cSemitransparent,
                           ViewMatrices = cViewMatrices,
                           ProjMatrices = cProjMatrices,
                           ViewProjMatrices = cViewProjMatrices,
                           VisibilityFlags = cVisibilityFlags,
                           VisibilityFlagsPitch = VisibilityFlagsPitch,
                           ExtraReferences = cExtraReferences,
                           RenderTargetIndices = cRenderTargetIndices,
                           ClipPlanes = cClipPlanes,
                           ZNear = cZNear,
                           ZFar = cZFar
                       };
        }

        /// <summary>
        /// Wraps the root camera node as a one-view set. Its VisibilityFlags array is the node's
        /// own array, not a copy, so later writes through either one show in both.
        /// </summary>
        public static RenderSet CreateForCamera(PortalTreeNode portalTree,
                                         Dictionary<ShaderFeatures, List<DrawingEntity>> opaque,
                                         List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent)
        {
            // Only camera nodes are accepted; the argument checks run before any field is read
            // from the collections.
            if (portalTree.Kind != PortalTreeNodeKind.Camera)
            {
                throw new ArgumentException("PortalTreeNodeKind.Camera kind is expected", "portalTree");
            }
            if (opaque == null)
            {
                throw new ArgumentNullException("opaque");
            }
            if (semitransparent == null)
            {
                throw new ArgumentNullException("semitransparent");
            }
            return new RenderSet
                       {
                           Portals = new[] { portalTree },
                           Opaque = opaque,
                           Semitransparent = semitransparent,
                           ViewMatrices = new[] { portalTree.TransformView },
                           ProjMatrices = new[] { portalTree.Projection },
                           ViewProjMatrices = new[] { portalTree.TransformViewProjection },
                           VisibilityFlags = portalTree.VisibilityFlags,
                           VisibilityFlagsPitch = portalTree.VisibilityFlags.Length,
                           ExtraReferences = new uint[1] { 0 }, // For camera it can be anything instead of zero,
                                                                // For simplicity let it be zero as well
                           RenderTargetIndices = new uint[1] { 0 },
                           ClipPlanes = new[] { new Plane() },
                           ZNear = new[] { portalTree.ZNear },
                           ZFar = new[] { portalTree.ZFar }
                       };
        }

        /// <summary>
        /// Produces one view per first-level mirror below the camera node. The caller's opaque
        /// dictionary is changed in place so that reflective semitransparent entities are drawn as
        /// opaque in these views.
        /// </summary>
        public static RenderSet CreateForPlaneReflectionLevel1(PortalTreeNode portalTree,
                                                        Dictionary<ShaderFeatures, List<DrawingEntity>> opaque,
                                                        List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent)
        {
            if (portalTree.Kind != PortalTreeNodeKind.Camera)
            {
                throw new ArgumentException("PortalTreeNodeKind.Camera kind is expected", "portalTree");
            }
            if (opaque == null)
            {
                throw new ArgumentNullException("opaque");
            }
            if (semitransparent == null)
            {
                throw new ArgumentNullException("semitransparent");
            }
            // Cap on the number of first-level mirrors kept in the set.
            const int maxReflectionSurfacesLevel1 = 126;
            var mirrorSets =
                portalTree.Children.Where(ms => ms.Kind == PortalTreeNodeKind.PlaneReflectionLevel1).ToList();
            // Only when the cap is exceeded are mirrors sorted and trimmed; otherwise they keep
            // the order of portalTree.Children.
            if (mirrorSets.Count > maxReflectionSurfacesLevel1)
            {
                // Sorts ascending by PassIntensity as compared by OnMirrorSetComparison.
                mirrorSets.Sort(OnMirrorSetComparison);
                // Removes Count - 126 items starting at index 125, leaving exactly 126; e.g. 130
                // mirrors lose indices 125 to 128.
                mirrorSets.RemoveRange(maxReflectionSurfacesLevel1 - 1,
                                       mirrorSets.Count - maxReflectionSurfacesLevel1);
            }
            // Add all semitransparent, that have plane reflections, to opacues
            foreach (var info in semitransparent)
            {
                // Every semitransparent shader key gets a list in opaque, even one for which no
                // entity is added.
                List<DrawingEntity> drawingEntities;
                if (!opaque.TryGetValue(info.Item1, out drawingEntities))
                {
                    drawingEntities = new List<DrawingEntity>();
                    opaque[info.Item1] = drawingEntities;
                }
                // Only entities with HasPlaneReflection are appended; they also stay in
                // Semitransparent, because the same list is stored in the result.
                if (info.Item2.HasPlaneReflection)
                {
                    drawingEntities.Add(info.Item2);
                }
            }
            // RenderTargetIndices stays all zero in this set; each flag row has the width of the
            // camera's flags.
            var renderSet = new RenderSet
                                {
                                    Portals = new PortalTreeNode[mirrorSets.Count],
                                    Opaque = opaque,
                                    Semitransparent = semitransparent,
                                    ViewMatrices = new Float4x4[mirrorSets.Count],
                                    ProjMatrices = new Float4x4[mirrorSets.Count],
                                    ViewProjMatrices = new Float4x4[mirrorSets.Count],
                                    VisibilityFlags =
                                        new bool[mirrorSets.Count * portalTree.VisibilityFlags.Length],
                                    VisibilityFlagsPitch = portalTree.VisibilityFlags.Length,
                                    ExtraReferences = new uint[mirrorSets.Count],
                                    RenderTargetIndices = new uint[mirrorSets.Count],
                                    ClipPlanes = new Plane[mirrorSets.Count],
                                    ZNear = new float[mirrorSets.Count],
                                    ZFar = new float[mirrorSets.Count]
                                };
            for (int i = 0; i < mirrorSets.Count; i++)
            {
                var node = mirrorSets[i];
                renderSet.Portals[i] = node;
                renderSet.ViewMatrices[i] = node.TransformView;
                renderSet.ProjMatrices[i] = node.Projection;
                renderSet.ViewProjMatrices[i] = node.TransformViewProjection;
                // Copies exactly one pitch of flags from the mirror node, so each node's flag
                // array must be at least as long as the camera's, or Array.Copy throws.
                Array.Copy(node.VisibilityFlags, 0, renderSet.VisibilityFlags,
                           renderSet.VisibilityFlagsPitch * i,
                           renderSet.VisibilityFlagsPitch);
                // Masks to seven bits, e.g. Reference 5 gives 6, while Reference 127 gives 128 &
                // 0x7F = 0.
                renderSet.ExtraReferences[i] = ((node.Reference + 1) & 0x7Fu); // Reference + 1, but no higher than 127
                // Unboxing cast: the mirror node's Tag must hold a Plane, or an
                // InvalidCastException is thrown.
                renderSet.ClipPlanes[i] = (Plane)node.Tag;
                renderSet.ZNear[i] = node.ZNear;
                renderSet.ZFar[i] = node.ZFar;
            }
            return renderSet;
        }

        /// <summary>
        /// Builds second-level mirror views from the first-level set, reusing its Opaque and
        /// Semitransparent instances and its pitch without changing them again.
        /// </summary>
        public static RenderSet CreateForPlaneReflectionLevel2(RenderSet level1RenderSet)
        {
            // Only children of the first seven first-level portals are used, in portal order;
            // children of any other kind are skipped.
            var mirrorSets =
                level1RenderSet.Portals
                .Take(7)
                .ToArray()
                .SelectMany(l1Ms => l1Ms.Children)
                .Where(l2Ms => l2Ms.Kind == PortalTreeNodeKind.PlaneReflectionLevel2)
                .ToArray();
            // Add all semitransparent, that have plane reflections, to opacues
            // Should be already processed in level1 render set
            var renderSet = new RenderSet
            {
                Portals = new PortalTreeNode[mirrorSets.Length],
                Opaque = level1RenderSet.Opaque,
                Semitransparent = level1RenderSet.Semitransparent,
                ViewMatrices = new Float4x4[mirrorSets.Length],
                ProjMatrices = new Float4x4[mirrorSets.Length],
                ViewProjMatrices = new Float4x4[mirrorSets.Length],
                VisibilityFlags = new bool[mirrorSets.Length * level1RenderSet.VisibilityFlagsPitch],
                VisibilityFlagsPitch = level1RenderSet.VisibilityFlagsPitch,
                ExtraReferences = new uint[mirrorSets.Length],
                RenderTargetIndices = new uint[mirrorSets.Length],
                ClipPlanes = new Plane[mirrorSets.Length],
                ZNear = new float[mirrorSets.Length],
                ZFar = new float[mirrorSets.Length]
            };
            for (int i = 0; i < mirrorSets.Length; i++)
            {
                var node = mirrorSets[i];
                renderSet.Portals[i] = node;
                renderSet.ViewMatrices[i] = node.TransformView;
                renderSet.ProjMatrices[i] = node.Projection;
                renderSet.ViewProjMatrices[i] = node.TransformViewProjection;
                Array.Copy(node.VisibilityFlags, 0, renderSet.VisibilityFlags,
                           renderSet.VisibilityFlagsPitch * i,
                           renderSet.VisibilityFlagsPitch);
                // Packs the node's Reference + 1 into bits 4 to 6 and the parent's Reference + 1
                // into bits 0 to 3. E.g. Reference 2 with parent Reference 4 gives (3 << 4) | 5 =
                // 0x35 = 53; both values wrap at their field width.
                renderSet.ExtraReferences[i] = (byte)(((node.Reference + 1) << 4) & 0x70u |
                                                      ((node.Parent.Reference + 1) & 0xFu)); // Reference + 1, but no higher than 127
                renderSet.ClipPlanes[i] = (Plane)node.Tag;
                renderSet.ZNear[i] = node.ZNear;
                renderSet.ZFar[i] = node.ZFar;
            }
            return renderSet;
        }

        /// <summary>
        /// Compares by intensity scaled by 1000 and truncated to int, so intensities within about
        /// 0.001 of each other, e.g. 0.2504 and 0.2509, both become 250 and compare equal.
        /// </summary>
        private static int OnMirrorSetComparison(PortalTreeNode left, PortalTreeNode right)
        {
            return (int)(1000.0f * left.PassIntensity) - (int)(1000.0f * right.PassIntensity);
        }

        /// <summary>
        /// Collects six face views for each cube-map node whose quality matches highQuality.
        /// Semitransparent entities are folded into the caller's opaque dictionary, and the result
        /// has an empty Semitransparent list.
        /// </summary>
        public static RenderSet CreateForCubeReflectionMaps(List<PortalTreeNode> cubeReflectionMapsTreeNodes,
                                                     Dictionary<ShaderFeatures, List<DrawingEntity>> opaque,
                                                     List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent,
                                                     bool highQuality)
        {
            if (opaque == null)
            {
                throw new ArgumentNullException("opaque");
            }
            if (semitransparent == null)
            {
                throw new ArgumentNullException("semitransparent");
            }
            var portals = new List<PortalTreeNode>();
            var viewMatrices = new List<Float4x4>();
            var projMatrices = new List<Float4x4>();
            var viewProjMatrices = new List<Float4x4>();
            var visibilityFlags = new List<bool>();
            // Stays -1 if no cube node is accepted; otherwise it becomes the flag length of the
            // last face added.
            int visibilityFlagsPitch = -1;
            var extraReferences = new List<uint>();
            var renderTargetIndices = new List<uint>();
            var znear = new List<float>();
            var zfar = new List<float>();
            for (int i = 0; i < cubeReflectionMapsTreeNodes.Count; i++)
            {
                var cubeNode = cubeReflectionMapsTreeNodes[i];
                // Nodes of other kinds in the list are skipped without error.
                if (cubeNode.Kind == PortalTreeNodeKind.CubeReflectionMap)
                {
                    // The Tag must unbox to CubeReflectionMapQuality; a value other than Low or
                    // High throws ArgumentOutOfRangeException.
                    CubeReflectionMapQuality quality = (CubeReflectionMapQuality)cubeNode.Tag;
                    switch (quality)
                    {
                        case CubeReflectionMapQuality.Low:
                            if (highQuality)
                            {
                                continue;
                            }
                            break;
                        case CubeReflectionMapQuality.High:
                            if (!highQuality)
                            {
                                continue;
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // Assumes at least six children, the cube faces, and reads the first six;
                    // fewer throws from the indexer.
                    for (int j = 0; j < 6; j++)
                    {
                        portals.Add(cubeNode.Children[j]);
                        viewProjMatrices.Add(cubeNode.Children[j].TransformViewProjection);
                        viewMatrices.Add(cubeNode.Children[j].TransformView);
                        projMatrices.Add(cubeNode.Children[j].Projection);
                        visibilityFlags.AddRange(cubeNode.Children[j].VisibilityFlags);
                        visibilityFlagsPitch = cubeNode.Children[j].VisibilityFlags.Length;
                        extraReferences.Add(cubeNode.Reference);
                        // Runs across all accepted cubes: the first cube's faces get 0 to 5, the
                        // second's get 6 to 11.
                        renderTargetIndices.Add((uint)(portals.Count - 1));
                        znear.Add(cubeNode.ZNear);
                        zfar.Add(cubeNode.ZFar);
                    }
                }
            }
            // Add all semitransparent to opacues for reflection
            foreach (var info in semitransparent)
            {
                List<DrawingEntity> drawingEntities;
                if (!opaque.TryGetValue(info.Item1, out drawingEntities))
                {
                    drawingEntities = new List<DrawingEntity>();
                    opaque[info.Item1] = drawingEntities;
                }
                // Entities with Transparency below 0.5 are added to opaque; those with 0.5 or more
                // are left out, since the returned Semitransparent list is empty.
                if (info.Item2.Transparency < 0.5f)
                {
                    drawingEntities.Add(info.Item2);
                }
            }
            return new RenderSet
                       {
                           Portals = portals.ToArray(),
                           Opaque = opaque,
                           Semitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(),
                           ViewMatrices = viewMatrices.ToArray(),
                           ProjMatrices = projMatrices.ToArray(),
                           ViewProjMatrices = viewProjMatrices.ToArray(),
                           VisibilityFlags = visibilityFlags.ToArray(),
                           VisibilityFlagsPitch = visibilityFlagsPitch,
                           ExtraReferences = extraReferences.ToArray(),
                           RenderTargetIndices = renderTargetIndices.ToArray(),
                           ClipPlanes = new Plane[0],
                           ZNear = znear.ToArray(),
                           ZFar = zfar.ToArray(),
                       };
        }

        /// <summary>
        /// Adds one view for a directional light and six for an omnidirectional light, from its
        /// first six children, and ignores all other node kinds.
        /// </summary>
        public static RenderSet CreateForLightSources(List<PortalTreeNode> lightSourceTreeNodes,
                                               Dictionary<ShaderFeatures, List<DrawingEntity>> opaque,
                                               List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent)
        {
            if (opaque == null)
            {
                throw new ArgumentNullException("opaque");
            }
            if (semitransparent == null)
            {
                throw new ArgumentNullException("semitransparent");
            }
            var portals = new List<PortalTreeNode>();
            var viewMatrices = new List<Float4x4>();
            var projMatrices = new List<Float4x4>();
            var viewProjMatrices = new List<Float4x4>();
            var visibilityFlags = new List<bool>();
            int visibilityFlagsPitch = -1;
            var extraReferences = new List<uint>();
            var renderTargetIndices = new List<uint>();
            var znear = new List<float>();
            var zfar = new List<float>();
            for (int i = 0; i < lightSourceTreeNodes.Count; i++)
            {
                var light = lightSourceTreeNodes[i];
                // All six faces of an omnidirectional light share the light's Reference, ZNear and
                // ZFar rather than values from the child nodes.
                switch (light.Kind)
                {
                    case PortalTreeNodeKind.DirectionalLightSource:
                        portals.Add(light);
                        viewProjMatrices.Add(light.TransformViewProjection);
                        viewMatrices.Add(light.TransformView);
                        projMatrices.Add(light.Projection);
                        visibilityFlags.AddRange(light.VisibilityFlags);
                        visibilityFlagsPitch = light.VisibilityFlags.Length;
                        extraReferences.Add(light.Reference);
                        renderTargetIndices.Add((uint)(portals.Count - 1));
                        znear.Add(light.ZNear);
                        zfar.Add(light.ZFar);
                        break;
                    case PortalTreeNodeKind.OmnidirectionalLightSource:
                        // Six portals
                        for (int j = 0; j < 6; j++)
                        {
                            portals.Add(light.Children[j]);
                            viewProjMatrices.Add(light.Children[j].TransformViewProjection);
                            viewMatrices.Add(light.Children[j].TransformView);
                            projMatrices.Add(light.Children[j].Projection);
                            visibilityFlags.AddRange(light.Children[j].VisibilityFlags);
                            visibilityFlagsPitch = light.Children[j].VisibilityFlags.Length;
                            extraReferences.Add(light.Reference);
                            renderTargetIndices.Add((uint)(portals.Count - 1));
                            znear.Add(light.ZNear);
                            zfar.Add(light.ZFar);
                        }
                        break;
                    // Other kinds add nothing; if nothing matches, the arrays are empty and the
                    // pitch stays -1.
                    default:
                        break;
                }
            }
            // Nothing to add for semitransparent to opacue
            return new RenderSet
                       {
                           Portals = portals.ToArray(),
                           Opaque = opaque,
                           Semitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(),
                           ViewMatrices = viewMatrices.ToArray(),
                           ProjMatrices = projMatrices.ToArray(),
                           ViewProjMatrices = viewProjMatrices.ToArray(),
                           VisibilityFlags = visibilityFlags.ToArray(),
                           VisibilityFlagsPitch = visibilityFlagsPitch,
                           ExtraReferences = extraReferences.ToArray(),
                           RenderTargetIndices = renderTargetIndices.ToArray(),
                           ClipPlanes = new Plane[0],
                           ZNear = znear.ToArray(),
                           ZFar = zfar.ToArray(),
                       };
        }

        /// <summary>
        /// Joins sets by taking view 0 from each input; any further views in an input are dropped,
        /// except that all its visibility flags are still appended.
        /// </summary>
        public static RenderSet Combine(RenderSet[] renderSets)
        {
            if (renderSets == null)
            {
                throw new ArgumentNullException("renderSets");
            }
            if (renderSets.Length < 2)
            {
                throw new ArgumentException("Number of elements should be at least 2.", "renderSets");
            }
            var portals = new List<PortalTreeNode>();
            var viewMatrices = new List<Float4x4>();
            var projMatrices = new List<Float4x4>();
            var viewProjMatrices = new List<Float4x4>();
            var visibilityFlags = new List<bool>();
            int visibilityFlagsPitch = -1;
            var extraReferences = new List<uint>();
            var renderTargetIndices = new List<uint>();
            var znear = new List<float>();
            var zfar = new List<float>();
            // Input i becomes view i, and its render target index is also i.
            for (int i = 0; i < renderSets.Length; i++)
            {
                portals.Add(renderSets[i].Portals[0]);
                viewProjMatrices.Add(renderSets[i].ViewProjMatrices[0]);
                viewMatrices.Add(renderSets[i].ViewMatrices[0]);
                projMatrices.Add(renderSets[i].ProjMatrices[0]);
                visibilityFlags.AddRange(renderSets[i].VisibilityFlags);
                // The pitch ends up as the whole flag length of the last input, so the inputs are
                // expected to be single-view sets with equal row widths.
                visibilityFlagsPitch = renderSets[i].VisibilityFlags.Length;
                extraReferences.Add(renderSets[i].ExtraReferences[0]);
                renderTargetIndices.Add((uint)i);
                znear.Add(renderSets[i].ZNear[0]);
                zfar.Add(renderSets[i].ZFar[0]);
            }
            // The entity collections come only from renderSets[0], as shallow copies; those of the
            // other inputs are ignored, and clip planes are dropped.
            return new RenderSet
            {
                Portals = portals.ToArray(),
                Opaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>(renderSets[0].Opaque),
                Semitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>(renderSets[0].Semitransparent),
                ViewMatrices = viewMatrices.ToArray(),
                ProjMatrices = projMatrices.ToArray(),
                ViewProjMatrices = viewProjMatrices.ToArray(),
                VisibilityFlags = visibilityFlags.ToArray(),
                VisibilityFlagsPitch = visibilityFlagsPitch,
                ExtraReferences = extraReferences.ToArray(),
                RenderTargetIndices = renderTargetIndices.ToArray(),
                ClipPlanes = new Plane[0],
                ZNear = znear.ToArray(),
                ZFar = zfar.ToArray()
            };
        }
    }
}
