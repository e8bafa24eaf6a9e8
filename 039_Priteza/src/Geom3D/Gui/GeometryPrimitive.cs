using System.Drawing;
using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// GUI примитив с объектом <see cref="Geometry3D"/>
    /// </summary>
    public class GeometryPrimitive : GuiPrimitive
    {
        public Geometry3D Geometry { get; set; }

        /// <summary>
        /// If this is set to TRUE, then geometry will NOT resize it`s size when camera go
        /// away. Geometry will has the same size in any camera position.
        /// </summary>
        public bool IsUnboundProjectionMode { get; set; }

        /// <summary>
        /// If this is set to TRUE, then texture will be filtered with anisotrope graphics hardware filter.
        /// </summary>
        public bool IsAnisotropeTextureFiltering { get; set; }

        public ITransform3D Transform { get; set; }

        public Color Color { get; set; }

        public ITextureSource Texture { get; set; }

        /// <summary>
        /// If this is set to TRUE, then geometry will be always visible. False by default.
        /// </summary>
        public bool IsVisibleBehindObjectsInSpace { get; set; }

        /// <summary>
        /// Enumerate objects that will be never occluded by current geometry.
        /// </summary>
        public AbstractChild[] UnoccludableAssociatedObjects { get; set; }

        /// <summary>
        /// If this is set to TRUE, then geometry will be always facing to camera.
        /// </summary>
        public bool IsFacedToCamera { get; set; }

        public Vector3D RotationAxis { get; set; }

        /// <summary>
        /// Starts from the base hash, so the base primitive settings count too.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            if (this.Geometry != null)
            {
                hash = hash * 23 + Geometry.GetHashCode();
            }
            if (this.Transform != null)
            {
                hash = hash * 23 + Transform.GetHashCode();
            }
            hash = hash * 23 + Color.GetHashCode();
            if (Texture != null)
            {
                hash = hash * 23 + Texture.GetHashCode();
            }
            hash = hash * 23 + IsVisibleBehindObjectsInSpace.GetHashCode();
            if (UnoccludableAssociatedObjects != null)
            {
                // Uses the array reference, so equal contents in another array give another hash.
                hash = hash * 23 + UnoccludableAssociatedObjects.GetHashCode();
            }
            hash = hash * 23 + IsFacedToCamera.GetHashCode();
            hash = hash * 23 + RotationAxis.GetHashCode();
            hash = hash * 23 + IsUnboundProjectionMode.GetHashCode();
            hash = hash * 23 + IsAnisotropeTextureFiltering.GetHashCode();
            return hash;
        }
    }
}
