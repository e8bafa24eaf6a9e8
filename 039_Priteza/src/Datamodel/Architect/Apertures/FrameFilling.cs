/*
 * Builds the glass filling of a frame aperture as a double-sided slab. The shape is extruded
 * around a base plane, and the slab gets a glass material whose transparency comes from
 * FillingTransparency. The constructor fixes the shape, base plane and location; thickness and
 * transparency are settable afterwards. Construct wraps the mesh from CreateFilling in that
 * material. The filling has no schematic presentation on walls or floors.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents a entity of a frame filling.
    /// </summary>
    public class FrameFilling : ApertureElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrameFilling"/> class.
        /// </summary>
        /// <param name="shape">Shape of filling.</param>
        /// <param name="basePlane">Base plane.</param>
        /// <param name="location">Filling location.</param>
        public FrameFilling(Area shape, Plane basePlane, Point3D location)
        {
            Location = location;
            Shape = shape;
            BasePlane = basePlane;
            // Default texture path; it is used as the diffuse map when the material is built.
            TextureName = "DoorWindow\\Glass.jpg";
        }

        /// <inheritdoc />
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            // The filling draws nothing in wall schematics; the list is empty, not null.
            return new List<ApertureSchematicPresentation>();
        }

        /// <inheritdoc />
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Gets base plane of filling.
        /// </summary>
        public Plane BasePlane { get; private set; }

        /// <summary>
        /// Gets shape of filling.
        /// </summary>
        public Area Shape { get; private set; }

        /// <summary>
        /// Gets location of filling. 
        /// </summary>
        public Point3D Location { get; private set; }

        /// <summary>
        /// Gets or sets the filling thickness.
        /// </summary>
        public double FillingThickness
        {
            get { return m_fillingThickness; }
            set { m_fillingThickness = value; }
        }

        /// <summary>
        /// Gets or sets the filling transparency.
        /// </summary>
        public int FillingTransparency
        {
            get { return m_fillingTransparency; }
            set { m_fillingTransparency = value; }
        }

        /// <inheritdoc />
        protected override Object3D Construct()
        {
            // The material comes from the manager for the glass-window association and is then
            // changed here, with shadow casting turned off and its texture and transparency set.
            Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.GlassWindow);
            material.SetParameter("CastShadowOverride", "NotCast");
            material.DiffuseMap = new OldVersionFileTextureSource(TextureName);
            // The float divisor avoids integer division, which would give 0 for every value below
            // 255. With the default 217, the result is 1 − 217/255 ≈ 0.149.
            material.Transparency = 1 - FillingTransparency / 255.0f;
            return new MaterialObejct3D(material, CreateFilling());
        }

        /// <summary>
        /// Creates filling object.
        /// </summary>
        /// <returns>Filling object.</returns>
        protected IndexedFaceSet CreateFilling()
        {
            IndexedFaceSet filling = new IndexedFaceSet(false);
            double thickness = FillingThickness;
            Area shape = Shape;

            Plane basePlane1;
            Plane basePlane2;
            if (BasePlane != null)
            {
                // The planes are cloned because their BasePoint is moved below; shifting BasePlane
                // itself would move the filling's stored plane on every build.
                basePlane1 = BasePlane.Clone();
                basePlane2 = BasePlane.Clone();
            }
            else
            {
                // Without a base plane, a plane through Location spanned by the X and Z axes is
                // used.
                basePlane1 = new Plane(Location, Vector3D.OrtX, Vector3D.OrtZ);
                basePlane2 = new Plane(Location, Vector3D.OrtX, Vector3D.OrtZ);
            }
            // Splits the thickness evenly around the plane. For example, a thickness of 10 puts
            // the two faces at −5 and +5 along the normal.
            basePlane1.BasePoint -= basePlane1.Normal * thickness / 2;
            basePlane2.BasePoint += basePlane2.Normal * thickness / 2;

            // The same shape is added on both offset planes, with the flag set to true for the
            // first and false for the second.
            filling.AddShape(shape, basePlane1, true, 500);
            filling.AddShape(shape, basePlane2, false, 500);

            Rectangle2D shapeBBox = shape.GetBounds();
            // Texture coordinates are fitted to the shape's bounding box, with its width passed in
            // negated.
            AffineTransform transform = AffineTransform.BuildUVTransform(shapeBBox.X, shapeBBox.Y, -shapeBBox.Width, shapeBBox.Height);
            filling.AddTexCoords(basePlane1, transform);

            return filling;
        }

        #region Copy

        /// <inheritdoc />
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FrameFilling(this, mapDict);
        }

        private FrameFilling(FrameFilling s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The plane and the shape are cloned so the copy can be moved without affecting the
            // source; Location is assigned as it stands.
            BasePlane = s.BasePlane != null ? s.BasePlane.Clone() : null;
            m_fillingThickness = s.m_fillingThickness;
            m_fillingTransparency = s.m_fillingTransparency;
            Location = s.Location;
            Shape = s.Shape.Clone();
        }

        #endregion
        /// <summary>
        /// These defaults apply only to newly constructed fillings; the clone constructor
        /// overwrites them with the source's values.
        /// </summary>
        private double m_fillingThickness = 10;
        private int m_fillingTransparency = 217;
    }
}
