/*
 * Builds a door platband as two frame extrusions of a profile shape, one on each face of the
 * aperture, around the bounding box that the parent element assigns to this element. It also draws
 * a flat outline for the wall view. Construct fills in a default material and profile.
 * CreatePlatband then fits the profile to Thickness and Width through FitProfileShapeIntoSize
 * before extruding, and stores the fitted shape back on the element. The floor view projects
 * geometry built without the top stripe. Copy, CopyParameters, serialization and deep cloning
 * carry the same six values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.ExternalManagment;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>
    /// Platband element. Art of it. Can be entirely determined by Width, Thickness, Overlapping (Width - Parent Width)
    /// and Profile shape.
    /// </summary>
    [Serializable]
    public sealed class Platband : ApertureElement
    {
        //********************************************************************
        #region Constants

        public const string GEOMETRY_NAME = "Door_Platband_part";

        #endregion

        //********************************************************************
        #region Construct / Destruct

        /// <summary>
        /// Creates platband element
        /// </summary>
        /// <param name="parentAperture">Parent aperture entity of the platband</param>
        /// <param name="parentElement">Parent element entity of the platband</param>
        /// <param name="width">Width of platband. (see class desctiption)</param>
        /// <param name="thickness">Thickness of platband. (see class desctiption)</param>
        /// <param name="parentOverlapping">Overlapping of parent element (Width - ParentElement.Width)</param>
        public Platband( StandardAperture parentAperture, ApertureElement parentElement, double width, double thickness, double parentOverlapping )
            : base( parentAperture, parentElement )
        {
            // Only this constructor sets the default profile file name. The two-argument
            // constructor leaves every value at zero or null, so Construct falls back to the
            // default profile shape and material.
            ProfileFileName = ApertureConstructor.PlatbandProfileFileName;
            Width = width;
            Thickness = thickness;
            ParentOverlapping = parentOverlapping;
        }

        /// <summary>
        /// Creates platband element
        /// </summary>
        /// <param name="parentAperture">Parent aperture entity of the platband</param>
        /// <param name="parentElement">Parent element entity of the platband</param>
        public Platband( StandardAperture parentAperture, ApertureElement parentElement )
            : base( parentAperture, parentElement )
        {
        }

        #endregion

        //********************************************************************
        #region ISchematicPresentation Members

        /// <summary>
        /// Copies aperture creating a clone
        /// Overrides the Scheme3D.Copy()
        /// </summary>
        /// <returns>Aperture Scheme3D</returns>
        public override ApertureElement Copy()
        {
            Platband elem = ( Platband )base.Copy();

            // Material and profile shape are duplicated when present, so the copy can change them
            // on its own.
            elem.Material = Material == null ? null : Material.Copy();
            elem.ParentOverlapping = ParentOverlapping;
            elem.ProfileShape = ProfileShape == null ? null : ProfileShape.Copy();
            elem.Width = Width;
            elem.Thickness = Thickness;
            elem.ProfileFileName = ProfileFileName;

            return elem;
        }

        /// <summary>
        /// Copies parameters from the specified element.
        /// </summary>
        /// <param name="element"></param>
        public override void CopyParameters( ApertureElement element )
        {
            base.CopyParameters( element );

            Platband platband = element as Platband;
            if ( platband == null )
            {
                return;
            }

            // Values are written from this instance onto the argument. This includes
            // ParentOverlapping, whose private setter is reachable here because the argument is
            // also a Platband.
            platband.Material = Material.Copy();
            platband.ParentOverlapping = ParentOverlapping;
            platband.ProfileShape = ProfileShape.Copy();
            platband.Width = Width;
            platband.Thickness = Thickness;
            platband.ProfileFileName = ProfileFileName;
        }

        /// <summary>
        /// Gets element schematic presentation
        /// </summary>
        public ApertureSchematicPresentation GetSchematicPresentation( bool resetLocation )
        {
            // Unlike the wall view, here the caller chooses whether the outline is moved to the
            // origin.
            Shape path = GetAASchematicGeometry( resetLocation );
            return new ApertureSchematicPresentation( ElementType.Platband, path, Material, true );
        }

        /// <summary>
        /// Gets element schematic presentation
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            Shape path = GetAASchematicGeometry();
            ApertureSchematicPresentation presentation = new ApertureSchematicPresentation( ElementType.Platband, path, Material, true );
            return new List<ApertureSchematicPresentation>( new ApertureSchematicPresentation[] { presentation } );
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            if ( !Enabled )
            {
                return new List<ApertureSchematicPresentation>();
            }

            List<ApertureSchematicPresentation> items = new List<ApertureSchematicPresentation>();
            Plane plane = new Plane( Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false );
            // The projected geometry omits the top stripe and is wrapped with no material; the
            // material is attached to the presentation instead.
            MaterialObejct3D obj3d = new MaterialObejct3D( null, CreatePlatband( false ) );
            GeneralPath path = obj3d.BuildProjection( plane );
            items.Add( new ApertureSchematicPresentation( ElementType.Platband, path, Material, true ) );

            return items;
        }

        /// <summary>
        /// Builds the wall outline as an open U-shaped path around the parent's child bounding box,
        /// with legs Width wide at MinY.
        /// </summary>
        private Shape GetAASchematicGeometry(bool resetLocation = true)
        {
            GeneralPath path = new GeneralPath();
            Rectangle2D parentBounds = ( Rectangle2D )ParentElement.GetChildBBox( this );
            if ( parentBounds == null )
            {
                throw new InvalidOperationException( "Parent element didn't return child BoundingBox" );
            }

            if ( parentBounds.IsEmpty() )
            {
                return path;
            }

            // By default the outline is built at the origin, so only the size of the box matters.
            if (resetLocation)
            {
                parentBounds.X = 0;
                parentBounds.Y = 0;
            }

            // The box grows by Width - ParentOverlapping on the left, on the right and toward
            // MaxY, while keeping MinY. For a 900 by 2100 box at the origin, with Width 80 and
            // overlap 10, the growth is 70, giving X from -70 to 970 and Y from 0 to 2170.
            double left = Width - ParentOverlapping;
            parentBounds.X -= left;
            parentBounds.Width += 2.0 * left;
            parentBounds.Height += left;

            // the outline polygon
            path.MoveTo( parentBounds.MinX + Width, parentBounds.MinY );
            // In that example the path starts at (10, 0), runs to the corner at MinX, goes along
            // both sides and the top, and ends at (890, 0). It is not closed, so the span between
            // the legs stays open.
            path.LineTo( parentBounds.Min );
            path.LineTo( parentBounds.MinX, parentBounds.MaxY );
            path.LineTo( parentBounds.Max );
            path.LineTo( parentBounds.MaxX, parentBounds.MinY );
            path.LineTo( parentBounds.MaxX - Width, parentBounds.MinY );

            return path;
        }        


        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets platband material
        /// </summary>
        public Material Material { get; set; }
        /// <summary>
        /// Gets or sets platband width
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// Gets or sets platband thickness
        /// </summary>
        public double Thickness { get; set; }
        /// <summary>
        /// Gets or sets Platband overlapping with the opening element
        /// </summary>
        public double ParentOverlapping { get; private set; }
        /// <summary>
        /// Gets or sets shape of the outline element
        /// </summary>
        public Shape ProfileShape { get; set; }
        /// <summary>
        /// Gets or sets name of the file with the element outline
        /// </summary>
        public string ProfileFileName { get; set; }

        #endregion


        public override ElementType ElementType
        {
            get { return ElementType.Platband; }
        }

        #region Protected, Private methods

        /// <summary>
        /// Creates platband
        /// </summary>
        protected override Object3D Construct()
        {
            // Defaults are filled in only when unset: a copy of the door platband material, and
            // the default profile shape. CreatePlatband replaces that shape with a fitted one
            // before use.
            if (Material == null)
            {
                Material = ApertureConstructor.DoorPlatbandMaterial.Copy();
            }
            if ( ProfileShape == null)
            {
                ProfileShape = ApertureConstructor.PlatbandProfileShape;
            } 
            MaterialObejct3D obj3d = new MaterialObejct3D( Material, CreatePlatband() );
            obj3d.Tag = GEOMETRY_NAME;

            return obj3d;
        }

        /// <summary>
        /// Create outline geometry
        /// </summary>
        /// <param name="createTopStripe">Whether top stripe of the outline geometry should be created or not</param>
        /// <returns>Outline geometry</returns>
        private IndexedFaceSet CreatePlatband(bool createTopStripe = true)
        {
            // Fitting comes first because the extrusion offsets below read the fitted profile's
            // bounds. It also overwrites ProfileShape, so the fitted shape is stored on the
            // element.
            FitProfileShapeIntoSize();
            Rectangle2D bbox = ( Rectangle2D )ParentElement.GetChildBBox( this );
            if ( bbox == null )
            {
                throw new InvalidOperationException( "Parent element didn't return child BoundingBox" );
            }

            Plane plane = ParentElement.GetChildBasePlane( this );
            if ( plane == null )
            {
                throw new InvalidOperationException( "Parent element didn't return child Plane" );
            }

            double totalWallThickness = ParentAperture.Thickness;

            IndexedFaceSet obj = new IndexedFaceSet( true );
            // create outer platband
            Plane plane1 = plane.Clone();
            // The outer platband is moved half the aperture thickness along the normal; for a
            // thickness of 200 that is 100.
            plane1.BasePoint += plane1.Normal * totalWallThickness / 2.0;

            obj.Add( GeometryBuilder.ConstructFrameExtrusion( ProfileShape, bbox, Width, plane1, false, null, false, createTopStripe ) );


            // create the inner platband
            Plane plane2 = plane.Clone();
            // The inner plane is moved back by half the thickness plus the profile width, its
            // orientation is reversed, and it is then moved by one more profile width along its
            // normal as it reads after the reversal. With thickness 200 and a profile 20 wide, the
            // first step lands at -120.
            plane2.BasePoint -= plane2.Normal * ( totalWallThickness / 2.0 + ProfileShape.GetBounds().Width );
            plane2.Reversed = !plane2.Reversed;
            plane2.BasePoint -= ProfileShape.GetBounds().Width * plane2.Normal;

            IndexedFaceSet innerPlatband = GeometryBuilder.ConstructFrameExtrusion( ProfileShape, bbox, Width, plane2, false, null, false, createTopStripe );
            // The triangle winding is flipped after extrusion on the reversed plane.
            innerPlatband.FlipTriangles();
            obj.Add( innerPlatband );

            if ( TextureMappingInfo != null )
            {
                // Box mapping is applied once to the combined mesh of both platbands.
                TextureCoordinateBuilder.ApplyBoxMapping( obj, TextureMappingInfo );
            }

            return obj;
        }

        /// <summary>
        /// The profile is scaled to Thickness by Width using its current bounds, then shifted by
        /// -(Width - ParentOverlapping) in Y. A 10 by 40 profile with Thickness 20 and Width 80 is
        /// scaled by 2 on both axes, and with overlap 10 it is shifted by -70.
        /// </summary>
        private void FitProfileShapeIntoSize()
        {
            if ( ProfileShape == null )
            {
                return;
            }

            Area areaShape = new Area( ProfileShape );

            Rectangle2D bounds = areaShape.GetBounds();

            areaShape.Transform( AffineTransform.GetScaleInstance( Thickness / bounds.Width, Width / bounds.Height ) );
            areaShape.Normalize();

            areaShape.Transform( AffineTransform.GetTranslateInstance( 0, -( Width - ParentOverlapping ) ) );

            ProfileShape = areaShape;
        }


        /// <summary>
        /// The material is null until Construct or a caller assigns one.
        /// </summary>
        protected override Material[] GetElementMaterials()
        {
            return new Material[] { Material };
        }

        #endregion

        //********************************************************************
        #region Serialization protocol

        public Platband( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            Material = ( Material )info.GetValue( "Material", typeof( Material ) );
            ParentOverlapping = info.GetDouble( "ParentOverlapping" );
            Width = info.GetDouble( "Width" );
            Thickness = info.GetDouble( "Thickness" );
            ProfileShape = ( Shape )info.GetValue( "ProfileShape", typeof( Shape ) );
            ProfileFileName = info.GetString( "ProfileFileName" );
        }

        /// <summary>
        /// All six platband values are written under the keys that the serialization constructor
        /// reads.
        /// </summary>
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );

            info.AddValue( "Material", Material );
            info.AddValue( "ParentOverlapping", ParentOverlapping );
            info.AddValue( "Width", Width );
            info.AddValue( "Thickness", Thickness );
            info.AddValue( "ProfileShape", ProfileShape );
            info.AddValue( "ProfileFileName", ProfileFileName );
        }

        #endregion

        //********************************************************************
        #region internal copy-constructor

        protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict )
        {
            // Deep cloning duplicates the material and profile shape through the private copy
            // constructor.
            return new Platband( this, mapDict );
        }

        private Platband( Platband s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
            : base( s, mapDict )
        {
            Material = s.Material == null ? null : s.Material.Copy();
            ParentOverlapping = s.ParentOverlapping;
            Width = s.Width;
            Thickness = s.Thickness;
            ProfileShape = s.ProfileShape == null ? null : s.ProfileShape.Copy();
            ProfileFileName = s.ProfileFileName;
        }

        #endregion
    }
}
