/*
 * Builds the hinges of an aperture element as two capped cylinders, one near the top and one near
 * the bottom of the bounding box that the parent element assigns to this element. They sit on the
 * edge chosen by the aperture's hinge direction. Construct first derives the top and bottom
 * offsets and fills in a default material and default sizes, then CreateHinges places both
 * cylinders using CalculatePlane and CalculateXPosition. GetConnectionPosition repeats that
 * placement for the lower hinge, so it depends on values that Construct sets. Copy,
 * CopyParameters, serialization and the deep-clone constructor all carry the same seven values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.ExternalManagment;
using System.Runtime.Serialization;
using Priteza.Datamodel;
using System.Collections;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>
    /// Hinges of the aperture
    /// </summary>
    [Serializable]
    public sealed class Hinges : ApertureElement
    {
        //********************************************************************
        #region Constants

        /// <summary>
        /// Minimal hinges diameter
        /// </summary>
        public const double MinimalHingesDiameter = 1.0;

        #endregion

        //********************************************************************
        #region Construct / Destruct

        /// <summary>
        /// Default constructor
        /// </summary>
        public Hinges( StandardAperture parentAperture, ApertureElement parentElement )
            : this( parentAperture, parentElement, false, false )
        {
        }

        /// <summary>
        /// Creates hinges element
        /// </summary>
        /// <param name="parentAperture">Parent Aperture</param>
        /// <param name="parentElement">Parent Element</param>
        /// <param name="reversed">True if hinges are in reversed direction</param>
        /// <param name="hiddenHinges">True if hinges need to be replaced by small hinges that will be invisible outside, but still exists for opening</param>
        public Hinges( StandardAperture parentAperture, ApertureElement parentElement, bool reversed, bool hiddenHinges )
            : base( parentAperture, parentElement )
        {
            // Placement always asks ParentElement for the child bounding box and base plane, so a
            // null parent is rejected here instead of failing later in Construct.
            if ( parentElement == null )
            {
                throw new ArgumentNullException( "parentElement", "Hinges element can't be the root element." );
            }

            this.HiddenHinges = hiddenHinges;
            this.Reversed = reversed;
        }

        #endregion

        //********************************************************************
        #region Public methods

        /// <summary>
        /// Base point of the upper hinge
        /// </summary>
        public Point3D Point { get; private set; }

        /// <summary>
        /// Gets element schematic presentation (returns empty list of presentation)
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            List<ApertureSchematicPresentation> items = new List<ApertureSchematicPresentation>();

            // The floor view projects the element's 3D geometry onto the XY plane through the
            // origin and returns it as a single presentation with the hinge material.
            Plane plane = new Plane( Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false );
            GeneralPath path = this.GetSingleGeometry().BuildProjection( plane );
            items.Add( new ApertureSchematicPresentation( ElementType.Hinges, path, Material, true ) );

            return items;
        }

        #endregion

        //********************************************************************
        #region Public methods

        /// <summary>
        /// Copies aperture creating a clone
        /// Overrides the Scheme3D.Copy()
        /// </summary>
        /// <returns>Aperture Scheme3D</returns>
        public override ApertureElement Copy()
        {
            // The base copy is cast back to Hinges and the sizes are copied as they are. This
            // includes TopHeight and BottomHeight, which Construct recomputes from the bounding
            // box in any case.
            Hinges elem = ( Hinges )base.Copy();

            elem.Diameter = Diameter;
            elem.Height = Height;
            elem.TopHeight = TopHeight;
            elem.BottomHeight = BottomHeight;

            if ( Material != null )
            {
                // The material is duplicated so the copy can change it on its own; when this
                // element has no material, nothing is assigned here.
                elem.Material = Material.Copy();
            }

            elem.Reversed = Reversed;
            elem.HiddenHinges = HiddenHinges;

            return elem;
        }

        /// <summary>
        /// Copies parameters from the specified element.
        /// </summary>
        /// <param name="element"></param>
        public override void CopyParameters( ApertureElement element )
        {
            base.CopyParameters( element );

            // Values flow from this instance onto the argument. An argument of another element
            // type receives only what the base class copies.
            Hinges hinges = element as Hinges;
            if ( hinges == null )
            {
                return;
            }

            hinges.Diameter = Diameter;
            hinges.Height = Height;
            hinges.TopHeight = TopHeight;
            hinges.BottomHeight = BottomHeight;
            hinges.Reversed = Reversed;
            hinges.HiddenHinges = HiddenHinges;
            // Unlike Copy, a null material is written through. This clears the target's material,
            // so its next Construct assigns the default.
            hinges.Material = Material != null ? Material.Copy() : null;
        }

        internal bool Reversed { get; set; }

        /// <summary>
        /// Hinge Material property
        /// </summary>
        public Material Material { get; set; }

        /// <summary>
        /// Hinge height property
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Hinge Diameter property
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// Top Height
        /// </summary>
        public double TopHeight { get; set; }

        /// <summary>
        /// Bottom Hieght
        /// </summary>
        public double BottomHeight { get; set; }
        /// <summary>
        /// True if hinges have minimal hight and hidden inside the frame
        /// </summary>
        private bool HiddenHinges { get; set; }

        

        #endregion

        //********************************************************************
        #region Protected, Private methods

        /// <summary>
        /// Constructs hinges.
        /// </summary>
        protected override Object3D Construct()
        {
            // Both offsets are recomputed from the box height on every construction, overwriting
            // any stored values. For a box 2000 tall, TopHeight becomes 175 and BottomHeight
            // becomes 300.
            RectangularShape bbox = ParentElement.GetChildBBox( this );
            TopHeight = bbox.Height * 8.75 / 100.0;
            BottomHeight = bbox.Height * 15.0 / 100.0;

            if ( Material == null )
            {
                // Without a material, a chrome material is fetched from the material manager and
                // given the door handles' texture file as its diffuse map. It must be set before
                // CreateHinges, which reads Material.TextureSize.
                Material cloneMaterial = ExternalManagers.MaterialManager.GetAssociativeMaterial( MaterialAssociation.Chrome );
                cloneMaterial.DiffuseMap = new ApplicationDataFileTextureSource( ApertureConstructor.DoorHandlesMaterial.TextureFileName );
                Material = cloneMaterial;
            }

            // Zero means unset and is replaced by the constructor defaults. Hidden hinges always
            // get height 50, and that value is stored into Height. Height and Diameter must be
            // final here, because CreateHinges and CalculatePlane read them.
            if ( Height == 0 ) Height = ApertureConstructor.HingesHeight;
            if ( HiddenHinges ) Height = 50.0;
            if ( Diameter == 0 ) Diameter = ApertureConstructor.HingesDiameter;


            MaterialObejct3D hingesObj = new MaterialObejct3D( Material, CreateHinges() );

            if ( TextureMappingInfo != null )
            {
                // With texture mapping info present, box mapping is applied to each material
                // object of the result; the context argument is unused and passed as null.
                hingesObj.ForeachMaterialObject<object>( ( materialObj, context ) =>
                {
                    TextureCoordinateBuilder.ApplyBoxMapping( materialObj, TextureMappingInfo );
                }, null );
            }

            hingesObj.Tag = typeof( Hinges ).ToString();

            return hingesObj;            
        }

        /// <summary>
        /// The lower hinge starts BottomHeight above the box's MinY and the upper one starts
        /// TopHeight below its MaxY, and each is extruded by Height. In a box from 0 to 2000 they
        /// start at 300 and 1825.
        /// </summary>
        private IndexedFaceSet CreateHinges()
        {
            Plane plane = CalculatePlane();
            double xPos = CalculateXPosition();

            RectangularShape bbox = ParentElement.GetChildBBox( this );
            double hingePosY1 = bbox.MinY + BottomHeight;
            double hingePosY2 = bbox.MaxY - TopHeight;

            Point3D pos1 = plane.TransformTo3D( new Point2D( xPos, hingePosY1 ) );
            Point3D pos2 = plane.TransformTo3D( new Point2D( xPos, hingePosY2 ) );
            // Each hinge gets a local plane at its own position, spanned by the door plane's X
            // axis and normal. The circular profile is drawn in that plane before extrusion.
            Plane localHingesPlane1 = new Plane( pos1, plane.OrtX, plane.Normal );
            Plane localHingesPlane2 = new Plane( pos2, plane.OrtX, plane.Normal );

            // Point holds the upper hinge's base point and is only assigned here, so it stays
            // unset until the first construction.
            this.Point = localHingesPlane2.BasePoint;

            // Texture coordinates are projected from the door plane and scaled by the material's
            // texture size, so Material must not be null at this point.
            AffineTransform uvTransform = AffineTransform.BuildUVTransform( 0, 0, Material.TextureSize.Width, Material.TextureSize.Height );

            Area profileShape = BuildHingesProfileShape();

            IndexedFaceSet geom1 = BaseTool3D.ExtrudeWithCaps( localHingesPlane1, profileShape, 0, Height, true, true );
            IndexedFaceSet geom2 = BaseTool3D.ExtrudeWithCaps( localHingesPlane2, profileShape, 0, Height, true, true );
            geom1.AddTexCoords( plane, uvTransform );
            geom2.AddTexCoords( plane, uvTransform );

            // Both cylinders are merged into one face set, so the element yields a single mesh.
            IndexedFaceSet hinges = new IndexedFaceSet( true );
            hinges.Add( geom1 );
            hinges.Add( geom2 );

            return hinges;
        }

        private Area BuildHingesProfileShape()
        {
            // The circle is centred on the local plane's origin. With Diameter 20, its bounds run
            // from -10 to 10 on both axes.
            Shape shape = new Ellipse2D( -Diameter / 2.0, -Diameter / 2.0, Diameter, Diameter );
            Area profileShape = new Area( shape );
            return profileShape;
        }

        /// <summary>
        /// The child base plane is shifted along its normal by half the aperture thickness plus
        /// half the diameter, which puts the hinge axis just beyond the face. Hidden hinges
        /// subtract half the diameter instead. With thickness 40 and diameter 20, the shift is 30,
        /// or 10 when hidden.
        /// </summary>
        private Plane CalculatePlane()
        {
            Plane result = ParentElement.GetChildBasePlane( this );

            double hingeOffset = ParentAperture.Thickness / 2 + Diameter / 2;

            if ( HiddenHinges )
            {
                hingeOffset = ParentAperture.Thickness / 2 - Diameter / 2;
            }


            // The shift goes along the normal for inside-opening apertures and against it for
            // every other opening direction.
            double offset = ParentAperture.OpeningDirection == OpeningDirections.Inside ? hingeOffset : -hingeOffset;
            result.BasePoint += result.Normal * offset;

            return result;
        }

        private double CalculateXPosition()
        {
            RectangularShape bbox = ParentElement.GetChildBBox( this );
            // Widening the box by half a diameter on each side puts the axis half a diameter
            // beyond the edge. A box at X 0 with width 800 and diameter 20 gives MinX -10 and MaxX
            // 810.
            bbox.X -= Diameter / 2.0;
            bbox.Width += Diameter;

            // Reversed hinges use the bitwise complement of the aperture's hinge direction. Only
            // an exact Left selects the left edge; any other value selects the right edge.
            HingesDirections dirs = Reversed ? ~ParentAperture.HingesDirection : ParentAperture.HingesDirection;

            if ( dirs == HingesDirections.Left )
            {
                return bbox.MinX;
            }
            else
            {
                return bbox.MaxX;
            }
        }

        /// <summary>
        /// Returns the base point of the lower hinge by repeating the placement done in
        /// CreateHinges, using the current Diameter and BottomHeight.
        /// </summary>
        public Point3D GetConnectionPosition()
        {
            double xPos = CalculateXPosition();
            Plane plane = CalculatePlane();
            RectangularShape bbox = ParentElement.GetChildBBox( this );
            return plane.TransformTo3D( new Point2D( xPos, bbox.MinY + BottomHeight ) );
        }
        protected override Material[] GetElementMaterials()
        {
            // The material is null until Construct or a caller assigns one.
            return new Material[] { Material };
        }
        #endregion

        #region ApertureElement Members

        public override ElementType ElementType
        {
            get { return ElementType.Hinges; }
        }

        #endregion

        #region IQueryingCoordeinates Members

        /// <summary>
        /// Not supported - must not be called
        /// </summary>
        public override Plane GetChildBasePlane( ApertureElement element )
        {
            // Hinges have no child elements, so neither coordinate query has an answer.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported - must not be called
        /// </summary>
        public override RectangularShape GetChildBBox( ApertureElement element )
        {
            throw new NotSupportedException();
        }

        #endregion

        //********************************************************************
        #region Serialization protocol

        public Hinges( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {

            Material = ( Material )info.GetValue( "Material", typeof( Material ) );
            Height = info.GetDouble( "Height" );
            Diameter = info.GetDouble( "Diameter" );
            TopHeight = info.GetDouble( "TopHeight" );
            BottomHeight = info.GetDouble( "BottomHeight" );
            Reversed = info.GetBoolean( "Reversed" );
            SerializationInfoEx infoEx = new SerializationInfoEx( info );
            HiddenHinges = infoEx.GetValue<bool>( "HiddenHinges", false ); // To keep compatibility with older files
        }

        /// <summary>
        /// HiddenHinges is private but is still written, so the reading constructor can restore it.
        /// </summary>
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );

            info.AddValue( "Material", Material );
            info.AddValue( "Height", Height );
            info.AddValue( "Diameter", Diameter );
            info.AddValue( "TopHeight", TopHeight );
            info.AddValue( "BottomHeight", BottomHeight );
            info.AddValue( "Reversed", Reversed );
            info.AddValue( "HiddenHinges", HiddenHinges );
        }

        #endregion

        //********************************************************************
        #region internal copy-constructor

        protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict )
        {
            // Deep cloning goes through the private copy constructor, which duplicates the
            // material and copies the other six values.
            return new Hinges( this, mapDict );
        }

        private Hinges( Hinges s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
            : base( s, mapDict )
        {
            Material = s.Material != null ? s.Material.Copy() : null;
            Height = s.Height;
            Diameter = s.Diameter;
            TopHeight = s.TopHeight;
            BottomHeight = s.BottomHeight;
            Reversed = s.Reversed;
            HiddenHinges = s.HiddenHinges;
        }

        #endregion
    }
}
