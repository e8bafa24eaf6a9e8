/*
 * Models a sight window inside an aperture element that has no geometry of its own. It owns a
 * Frame and a DoorWindow child and decides where they go. The constructor can create both
 * children. GetChildBasePlane and GetChildBBox give the frame this element's full box and plane,
 * and give the window the frame's inner rectangle on an offset plane. Construct only rescales each
 * window shape to that rectangle and returns an empty group. The material and transparency
 * properties read and write the first child of the matching type, and Height is defaulted lazily
 * and range-checked.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures.Elements;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    [Serializable]
    public sealed class SightWindow : ApertureElement
    {
        #region Constants
        public const double MaximumHeight = 1000;
        public const double m_minimalHeight = 100;
        #endregion

        #region Fields
        /// <summary>
        /// NaN marks a height that was never set. The getter replaces it with the constructor
        /// default on first read and keeps that value.
        /// </summary>
        private double m_height = Double.NaN;
        #endregion

        #region Construct / Destruct

        /// <summary>
        /// Default constructor
        /// </summary>
        public SightWindow( StandardAperture parentAperture, ApertureElement parentElement, bool createdElements ) : base( parentAperture, parentElement )
        {
            // A sight window always sits inside another element, because its own child queries
            // delegate to ParentElement.
            if ( parentElement == null )
            {
                throw new ArgumentNullException( "parentElement", "SightWindow can't be the root element." );
            }

            // When requested, a frame 25 wide and a door window are created and added frame first.
            // The window's bounding box query needs a Frame child, and the window's initial shape
            // is the box the parent gives this element.
            if ( createdElements == true )
            {
                #region Frame
                Frame frame = new Frame( parentAperture, this, Double.NaN );
                frame.Width = 25;
                #endregion

                DoorWindow win = new DoorWindow( parentAperture, this, ( Shape )parentElement.GetChildBBox( this ), ApertureConstructor.WindowProfileShape );
                AddChildElement( frame );
                AddChildElement( win );
            }

            SetEnabled( ApertureConstructor.DoorTopWindow, true );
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
            SightWindow elem = ( SightWindow )base.Copy();

            // Reading Height here turns an unset height into the default, so the copy always holds
            // a concrete value.
            elem.Height = Height;

            return elem;
        }

        /// <summary>
        /// Copies parameters from the specified element.
        /// </summary>
        /// <param name="element"></param>
        public override void CopyParameters( ApertureElement element )
        {
            base.CopyParameters( element );

            SightWindow lock1 = element as SightWindow;
            if ( lock1 == null )
            {
                return;
            }

            // Copies from this instance onto the argument. A material copy is skipped when its
            // child is missing, since the getters return null without it.
            lock1.Height = Height;
            lock1.WindowTransparency = WindowTransparency;
            if ( WindowMaterial != null ) lock1.WindowMaterial = WindowMaterial.Copy();
            // The FrameMaterial setter also gives the target's window a copy as its profile
            // material.
            if ( FrameMaterial != null ) lock1.FrameMaterial = FrameMaterial.Copy();
        }

        /// <summary>
        /// Gets element schematic presentation
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Sight window height property
        /// </summary>
        public double Height
        {
            get
            {
                if ( Double.IsNaN( m_height ) ) m_height = ApertureConstructor.DoorSightWindowHeight;

                return m_height;
            }
            set
            {
                // Accepted heights run from 100 to 1000 inclusive, so 99 or 1001 throws. The
                // serialization and clone constructors go through this setter as well.
                if ( value < m_minimalHeight || value > MaximumHeight )
                    throw new ArgumentOutOfRangeException( "value", "Sight window height must be in range 1..1000" );
                m_height = value;
            }
        }

        public Material FrameMaterial
        {
            get
            {
                List<Frame> childs = GetChildElementsOfType<Frame>();
                if ( childs.Count > 0 )
                {
                    return childs[ 0 ].Material;
                }
                return null;
            }
            set
            {
                // The frame receives the given material itself, while the window's profile
                // receives a separate copy.
                List<Frame> childs = GetChildElementsOfType<Frame>();
                if ( childs.Count > 0 )
                {
                    childs[ 0 ].Material = value;
                }
                List<DoorWindow> wins = GetChildElementsOfType<DoorWindow>();
                if ( wins.Count > 0 )
                {
                    wins[ 0 ].ProfileMaterial = value.Copy();
                }
            }
        }

        /// <summary>
        /// This and the following material properties act on the first DoorWindow child; they
        /// return null, or do nothing, when there is none.
        /// </summary>
        public Material ProfileMaterial
        {
            get
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                if ( childs.Count > 0 )
                {
                    return childs[ 0 ].ProfileMaterial;
                }
                return null;
            }
            set
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                if ( childs.Count > 0 )
                {
                    childs[ 0 ].ProfileMaterial = value;
                }
            }

        }
        public Material WindowMaterial
        {
            get
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                if ( childs.Count > 0 )
                {
                    return childs[ 0 ].WindowMaterial;
                }
                return null;
            }
            set
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                if ( childs.Count > 0 )
                {
                    childs[ 0 ].WindowMaterial = value;
                }
            }
        }

        /// <summary>
        /// Transparency is exposed on a 0 to 255 scale, where 255 stands for a material
        /// transparency of 0. A transparency of 0.2 reads as 255 - 51 = 204, and setting 204 stores
        /// 1 - 0.8 = 0.2. The cast truncates, so 0.5 reads as 128, and -1 means there is no window
        /// child.
        /// </summary>
        public int WindowTransparency
        {
            get
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                // windows transparent mapped to [0;255] interval
                return childs.Count > 0 ? 255 - ( int )( childs[ 0 ].WindowMaterial.Transparency * 255 ) : -1;
            }
            set
            {
                List<DoorWindow> childs = GetChildElementsOfType<DoorWindow>();
                // parameter transparency comes as [0-255] interval
                if ( childs.Count > 0 ) childs[ 0 ].WindowMaterial.Transparency = 1.0f - value / 255f;
            }
        }

        #endregion

        //********************************************************************
        #region Protected, Private methods

        protected override Material[] GetElementMaterials()
        {
            // Either entry is null when the matching child is missing.
            return new Material[] { WindowMaterial, FrameMaterial };
        }

        #endregion

        #region ApertureElement Members

        public override ElementType ElementType
        {
            get { return ElementType.SightWindow; }
        }

        #endregion

        /// <summary>
        /// Constructs sight window
        /// </summary>
        /// <returns>Sight Window</returns>
        protected override Object3D Construct()
        {

            // Each window's old bounds are read before normalizing, then the shape is scaled to
            // the frame's inner rectangle. A 500 by 400 shape fitted into 450 by 350 is scaled by
            // 0.9 and 0.875.
            foreach ( DoorWindow win in GetChildElementsOfType<DoorWindow>() )
            {
                Rectangle2D windowShapeBounds = win.WindowShape.GetBounds();
                RectangularShape bbox = GetChildBBox( win );

                // Normalize and scale
                win.WindowShape.Normalize();
                win.WindowShape.Scale( bbox.Width / windowShapeBounds.Width, bbox.Height / windowShapeBounds.Height );
            }

            // The sight window adds no geometry of its own and returns an empty group.
            return new Object3DGroup();
        }

        #region IQueryingCoordeinates Members

        /// <summary>
        /// Gets base plane of the child element (frame or window)
        /// </summary>
        public override Plane GetChildBasePlane( ApertureElement element )
        {
            Plane basePlane = ParentElement.GetChildBasePlane( this );
            if ( element is Frame )
            {
                return basePlane;
            }

            DoorWindow win = element as DoorWindow;
            if ( win != null )
            {
                // A window is moved by half the aperture thickness minus half its profile
                // thickness; 60 and 40 give 10. The move goes along the normal for inside opening,
                // against it for outside opening, and not at all for other directions. Any child
                // type other than a frame or window throws.
                double offset = ParentAperture.Thickness / 2.0 - win.GetProfileShapeThickness() / 2.0;
                Plane winPlane = basePlane.Clone();
                if ( ParentAperture.OpeningDirection == OpeningDirections.Inside )
                {
                    winPlane.BasePoint += winPlane.Normal * offset;
                }
                else if ( ParentAperture.OpeningDirection == OpeningDirections.Outside )
                {
                    winPlane.BasePoint -= winPlane.Normal * offset;
                }
                return winPlane;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets bounding box of the child element (frame or window)
        /// </summary>
        public override RectangularShape GetChildBBox( ApertureElement element )
        {
            // The frame fills the whole box the parent assigns to this element. A window gets the
            // inner rectangle of the first Frame child, so a window cannot be sized without a
            // frame.
            RectangularShape bbox = ParentElement.GetChildBBox( this );
            if ( element is Frame )
            {
                return bbox;
            }

            if ( element is DoorWindow )
            {
                return GetChildElementsOfType<Frame>()[ 0 ].GetInnerRectangle();
            }

            throw new NotSupportedException();
        }

        #endregion

        #region Serialization protocol

        public SightWindow( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            // Only Height is read here, and it passes through the setter's range check.
            Height = info.GetDouble( "Height" );
        }

        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );

            info.AddValue( "Height", Height );
        }

        #endregion

        #region internal copy-constructor

        protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict )
        {
            return new SightWindow( this, mapDict );
        }

        private SightWindow( SightWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
            : base( s, mapDict )
        {
            // The source Height is read through its getter, so an unset height resolves to the
            // default on both source and clone.
            Height = s.Height;
        }

        #endregion

    }

}
