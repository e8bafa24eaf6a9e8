/*
 * Builds an ApertureDescriptor from a ConstructiveAperture while it is being constructed, so
 * Descriptor is complete as soon as the constructor returns. It copies the type, name and
 * dimensions, converts each element by its type, and collects the materials the elements use into
 * one shared list with numeric IDs. Description, ThumbnailPath, Translations and the shape string
 * are left unset, and the outline type is always Rectangular.
 */
using System;
using System.Collections.Generic;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Datamodel.Tiles;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    public class ApertureToDescriptorConverter
    {
        public ApertureToDescriptorConverter( ConstructiveAperture constructiveAperture )
        {
            Aperture = constructiveAperture;
            FillStructure();
        }

        private ConstructiveAperture Aperture
        {
            get;
            set;
        }

        public ApertureDescriptor Descriptor
        {
            get;
            private set;
        }

        void FillStructure()
        {
            Descriptor = new ApertureDescriptor();
            Descriptor.OpeningType = Aperture.OpeningType;
            Descriptor.Name = Aperture.Name;

            Descriptor.SizeDescriptor = new ApertureSizeDescriptor();
            Descriptor.SizeDescriptor.OpeningDirection = Aperture.OpeningDirection;
            Descriptor.SizeDescriptor.Depth = Aperture.Depth;
            Descriptor.SizeDescriptor.DepthCalculatedFrom = Aperture.DepthCalculation;
            Descriptor.SizeDescriptor.FixedWidth = Aperture.Width;
            Descriptor.SizeDescriptor.FixedHeight = Aperture.Height;
            // The outline is fixed to Rectangular whatever the aperture's shape, and no
            // ShapeDescriptor string is written.
            Descriptor.SizeDescriptor.ApertureShapeDescriptor = new ApertureShapeDescriptor()
            {
                OpeningShapeType = OpeningShapeType.Rectangular
            };

            Descriptor.Elements = new List<ElementDescriptor>();
            // The dictionary is shared across all elements, so a material used by several elements
            // is stored once. Materials are matched by the Material type's own equality.
            Dictionary<Material, MaterialDescription> materials = new Dictionary<Material, MaterialDescription>();
            foreach ( ConstructiveElement element in Aperture.Elements )
            {
                Descriptor.Elements.Add( ConvertElement( element, materials ) );
            }

            Descriptor.Materials = new List<MaterialDescription>();
            // Each MaterialDescription already carries the MaterialID that GetMaterialID assigned,
            // and elements refer to materials by that ID.
            foreach ( KeyValuePair<Material, MaterialDescription> pair in materials )
            {
                Descriptor.Materials.Add( pair.Value );
            }
        }

        /// <summary>
        /// Casts the element to the concrete class that matches its ElementType and copies its
        /// fields. Handle, Sanitary and SanitaryAnimated elements carry only IDs and no material.
        /// Any other type throws NotImplementedException, which aborts the whole conversion.
        /// </summary>
        ElementDescriptor ConvertElement( ConstructiveElement constructiveElement, Dictionary<Material, MaterialDescription> materials )
        {
            ElementDescriptor elementDescriptor;
            switch ( constructiveElement.ElementType )
            {
                case ConstructiveElementType.ProfileFrame:
                    FrameElement frameElement = ( FrameElement )constructiveElement;
                    elementDescriptor = new FrameElementDescriptor()
                    {
                        MaterialID = GetMaterialID( frameElement.Material, materials )
                        , ProfileShape = ConvertShape( frameElement.Profile )
                    };
                    break;
                case ConstructiveElementType.Glass:
                    GlassElement glassElement = ( GlassElement )constructiveElement;
                    elementDescriptor = new GlassElementDescriptor()
                    {
                        MaterialID = GetMaterialID( glassElement.Material, materials ),
                        GlassNumber = glassElement.GlassNumber,
                        GlassThickness = glassElement.GlassThickness,
                        Thickness = glassElement.Thickness
                    };
                    break;
                case ConstructiveElementType.HorizontalProfile:
                    HorizontalProfileElement horizontalProfileElement = ( HorizontalProfileElement )constructiveElement;
                    elementDescriptor = new HorizontalProfileDescriptor()
                    {
                        MaterialID = GetMaterialID( horizontalProfileElement.Material, materials ),
                        Length = horizontalProfileElement.Length,
                        TransformY = horizontalProfileElement.TransformY,
                        TransformZ = horizontalProfileElement.TransformZ,
                        ProfileShape = ConvertShape( horizontalProfileElement.Profile )
                    };
                    break;
                case ConstructiveElementType.RubberSealant:
                    RubberSealantElement rubberSealantElement = ( RubberSealantElement )constructiveElement;
                    string profileShape = ConvertShape( rubberSealantElement.Profile );
                    // Rubber width and thickness come from the profile's bounding box. For
                    // example, bounds 12 wide and 8 high give ProfileWidth 12 and ProfileThickness
                    // 8.
                    Geom2D.Shapes.Rectangle2D profileRect = rubberSealantElement.Profile.GetBounds();
                    elementDescriptor = new RubberElementDescriptor()
                    {
                        MaterialID = GetMaterialID( rubberSealantElement.Material, materials ),
                        ProfileShape = profileShape,
                        ProfileThickness = profileRect.Height,
                        ProfileWidth = profileRect.Width
                    };
                    break;
                case ConstructiveElementType.Handle:
                    HandleElement handleElement = ( HandleElement )constructiveElement;
                    elementDescriptor = new HandleElementDescriptor()
                    {
                        HandleID = handleElement.HandleID
                    };
                    break;
                case ConstructiveElementType.Sanitary:
                    SanitaryObjectElement sanitaryObjectElement = ( SanitaryObjectElement )constructiveElement;
                    elementDescriptor = new SanitaryElementDescriptor()
                    {
                        ObjectID = sanitaryObjectElement.ObjectID
                    };
                    break;
                case ConstructiveElementType.SanitaryAnimated:
                    SaniObjectAnimatedElement sanitaryAnimatedObjectElement = ( SaniObjectAnimatedElement )constructiveElement;
                    elementDescriptor = new SanitaryAnimatedElementDescriptor()
                    {
                        ObjectID = sanitaryAnimatedObjectElement.ObjectID,
                        BasePoint = new Point3DDescriptor()
                        {
                            X = sanitaryAnimatedObjectElement.BasePoint.X,
                            Y = sanitaryAnimatedObjectElement.BasePoint.Y,
                            Z = sanitaryAnimatedObjectElement.BasePoint.Z
                        }
                    };
                    break;
                default:
                    throw new NotImplementedException();
            }
            return elementDescriptor;
        }

        /// <summary>
        /// Returns the existing ID for a known material; otherwise it registers the material under
        /// the next number, starting at 1. For elements using materials A, B, A, the IDs are 1, 2,
        /// 1 and the dictionary holds two entries. A null material makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        private int GetMaterialID( Material material, Dictionary<Material, MaterialDescription> materials )
        {
            int materialId = -1;
            if ( materials.ContainsKey( material ) )
            {
                materialId = materials[ material ].MaterialID;
            }
            // Stored IDs start at 1, so -1 is left only for a material not yet in the dictionary.
            if ( materialId == -1 )//material new
            {
                MaterialDescription materialDescription = ConvertMaterial( material );
                // Entries are only ever added, so Count plus one gives each new material a
                // distinct ID.
                materialDescription.MaterialID = materials.Count + 1;
                materialId = materialDescription.MaterialID;
                materials.Add( material, materialDescription );
            }

            return materialId;
        }

        private MaterialDescription ConvertMaterial( Material material )
        {
            // The material's full data is stored as an XML string under the element name
            // "material".
            string materialData = XmlSerializer.SerializeToString( "material", material );
            MaterialDescription materialDescription = new MaterialDescription()
            {
                MaterialData = materialData
            };
            return materialDescription;
        }

        private string ConvertShape( Geom2D.Shapes.Shape shape )
        {
            // The shape is converted to an IndexedShape, and that object's string form is what
            // gets stored in the descriptor.
            IndexedShape indexedShape = new IndexedShape();
            indexedShape.FromShape( shape );
            return indexedShape.ToString();
        }
    }
}
