/*
 * Holds what is needed to draw one aperture element schematically. The element type, shape,
 * optional material and stretch flag are fixed by the constructor, while the rotation angle,
 * texture brush and view scale stay settable afterwards.
 */
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using TextureBrush = System.Drawing.TextureBrush;

namespace Priteza.Datamodel.Architect.Apertures
{
    public sealed class ApertureSchematicPresentation
    {
        public ApertureSchematicPresentation(ElementType elementType, Shape shape, Material material = null, bool stretchedTexture = false)
        {
            ElementType = elementType;
            Shape = shape;
            Material = material;
            StretchedTexture = stretchedTexture;
        }

        public ElementType ElementType { get; private set; }

        public Shape Shape { get; private set; }

        public Material Material { get; private set; }

        public bool StretchedTexture { get; private set; }

        public float RotationAngle { get; set; }

        /// <summary>
        /// Holds a System.Drawing brush, and nothing in this class creates or disposes it.
        /// </summary>
        public TextureBrush TextureBrush { get; set; } 

        public double ViewScale { get; set; }
    }
}
