using System;
using System.Collections.Generic;
using SharpDX;

namespace Priteza.JALRILIO.Portals
{
    using GalmeRel;

    /// <summary>
    /// A single view in the portal tree. It stores its matrices, derived products, a frustum, and
    /// per-entity visibility flags indexed like the scene entity list.
    /// </summary>
    public sealed class PortalTreeNode
    {
        /// <summary>
        /// Gets the parent.
        /// </summary>
        public PortalTreeNode Parent { get; set; }

        /// <summary>
        /// Pass Intensity: [0..1]
        /// </summary>
        public float PassIntensity { get; set; }

        /// <summary>
        /// Gets the children.
        /// </summary>
        public List<PortalTreeNode> Children { get; set; }

        public PortalTreeNodeKind Kind { get; set; }

        /// <summary>
        /// Its meaning depends on Kind: the viewport index, the mirror set index, the cube map
        /// index, or the light or shadow map index.
        /// </summary>
        public uint Reference { get; set; }

        /// <summary>
        /// Gets the portal matrix.
        /// </summary>
        public Float4x4 Transform { get; set; }

        /// <summary>
        /// Gets the model view matrix.
        /// </summary>
        public Float4x4 View { get; set; }

        /// <summary>
        /// Gets the projection matrix.
        /// </summary>
        public Float4x4 Projection { get; set; }

        /// <summary>
        /// Gets the model view matrix.
        /// </summary>
        public Float4x4 TransformView { get; set; }

        /// <summary>
        /// Gets the transform view proj.
        /// </summary>
        public Float4x4 TransformViewProjection { get; set; }

        /// <summary>
        /// Gets the visibility flags.
        /// </summary>
        public bool[] VisibilityFlags { get; set; }

        /// <summary>
        /// Gets the frustum.
        /// </summary>
        public Frustum Frustum { get; set; }

        /// <summary>
        /// Its contents depend on Kind: a Plane for reflections, the map quality for cube roots,
        /// and a float[2]-like object[] for light faces.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Real camera/point far/near plane distance
        /// </summary>
        public float ZNear { get; set; }

        /// <summary>
        /// Real camera/point far/near plane distance
        /// </summary>
        public float ZFar { get; set; }

        /// <summary>
        /// Creates a new instance of PortalTreeNode class.
        /// </summary>
        public PortalTreeNode(PortalTreeNodeKind kind, PortalTreeNode parent, float passIntensity,
                              ref Float4x4 portalMatrix, ref Float4x4 viewMatrix, ref Float4x4 projMatrix,
                              uint reference, Frustum frustum, bool[] visibilityFlags, float zNear, float zFar)
        {
            Float4x4 transfView;
            // The derived matrices are computed once, at construction. Setting Transform, View or
            // Projection later does not update TransformView or TransformViewProjection.
            Float4x4.Multiply(ref portalMatrix, ref viewMatrix, out transfView);

            Float4x4 transfViewProj;
            Float4x4.Multiply(ref transfView, ref projMatrix, out transfViewProj);

            // 0. [IMPORTANT] Set node kind
            Kind = kind;

            // 0.1. [IMPORTANT] Set reference
            Reference = reference;

            // 1. Set reference to parent node
            Parent = parent;

            // 2. Set attributes
            PassIntensity = passIntensity;

            // 3. Set matrixes
            Transform = portalMatrix;
            View = viewMatrix;
            Projection = projMatrix;
            TransformView = transfView;
            TransformViewProjection = transfViewProj;

            // 4. Remember frustum and visibility flags
            Frustum = frustum;
            VisibilityFlags = visibilityFlags;

            ZNear = zNear;
            ZFar = zFar;

            // 4. Initialize empty list of children nodes
            Children = new List<PortalTreeNode>();
        }

        /// <summary>
        /// Gets the number levels.
        /// </summary>
        public int GetNumberLevels(int parentLevels = 0)
        {
            // The count includes this node, so a single leaf returns parentLevels + 1.
            int r = parentLevels + 1;

            foreach (var child in Children)
            {
                int i = child.GetNumberLevels(parentLevels + 1);
                if (r < i)
                    r = i;
            }
            return r;
        }

        /// <summary>
        /// Children and visibility flags are deep-copied, while Parent and Frustum are shared.
        /// Copied children keep the old Parent, not the copy.
        /// </summary>
        public PortalTreeNode Copy()
        {
            var m1 = Transform;
            var m2 = View;
            var m3 = Projection;

            // This throws if VisibilityFlags is null.
            bool[] flags = new bool[VisibilityFlags.Length];
            Array.Copy(VisibilityFlags, flags, VisibilityFlags.Length);

            PortalTreeNode r = new PortalTreeNode(Kind, Parent, PassIntensity, ref m1, ref m2, ref m3, Reference,
                                                  Frustum, flags, ZNear, ZFar)
            {
                Children = new List<PortalTreeNode>()
            };

            foreach (var child in Children)
            {
                r.Children.Add(child.Copy());
            }

            return r;
        }
    }

    public class LightSourceInfo
    {
        /// <summary>
        /// SunDirectional uses a depth range fitted to the scene; Omnidirectional produces six
        /// 90°-style cube faces.
        /// </summary>
        public enum LightSourceKind { Directional, SunDirectional, Omnidirectional };

        public LightSourceKind Kind { get; }
        public int LightSourceIndex { get; }
        public int ShadowMapIndex { get; }

        public Float3 Location { get; }
        public float Radius { get; }

        public Float3 Direction { get; }
        public float AngleOfView { get; }
        public bool IsRecessedSource { get; }

        public LightSourceInfo(LightSourceKind kind, int lightSourceIndex, int shadowMapIndex, Float3 location, float radius, Float3 direction,
                               float angleOfView, bool isRecessed)
        {
            Kind = kind;
            LightSourceIndex = lightSourceIndex;
            ShadowMapIndex = shadowMapIndex;
            Location = location;
            Radius = radius;
            Direction = direction;
            AngleOfView = angleOfView;
            IsRecessedSource = isRecessed;
        }
    }
}
