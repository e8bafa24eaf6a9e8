/*
 * Holds the joint settings for tiling. Per-tile coefficients and extra amounts turn a tile's
 * JointSize into inner and outer joint widths. It also keeps fixed joints to wall, floor, mural
 * and half-aperture, a connection layer thickness, and the grout. The joint render material is
 * built lazily from the grout through the external material manager and cached until the grout is
 * replaced. Instances compare by value, serialize through ISerializable with fallbacks for two
 * later fields, and deep-clone through a protected copy constructor.
 */
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.ExternalManagment;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Document;

using System;
using System.Drawing;
using System.Runtime.Serialization;

using GalmeRel;

using Priteza.Datamodel.Util;
using System.Collections.Generic;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Tiling
{
#region Joint settings
    [Serializable]
    public class JointSettings : DeepCloneable, ISerializable
    { 
        #region Fields
        /// <summary>
        /// The defaults make the inner joint equal the full tile JointSize and the outer joint half
        /// of it; with JointSize 2 these give 2 and 1.
        /// </summary>
        private double m_insideJointKoef = 1f;
        private double m_insideExtraJoint = 0f;
        private double m_outsideJointKoef = 0.5f;
        private double m_outsideExtraJoint = 0f;
        /// <summary>
        /// Cached joint material; null means it has not been built yet, and the Material getter
        /// fills it on the next read.
        /// </summary>
        private Material m_Material = null;
        private Grout m_grout = Grout.DefaultGrout;
        /// <summary>
        /// The default external joint and each fixed joint (wall, floor, mural, half-aperture)
        /// start at 3.
        /// </summary>
        private double m_defaultExternalJoint = 3f;
        private double m_toWallJoint = 3f;
        private double m_toFloorJoint = 3f;
        private double m_toMuralJoint = 3f;
        private double m_toHalfApertureJoint = 3f;
        private double m_ConnectionLayerThickness = 0f;
        #endregion

        /// <summary>
        /// Database id passed to GetMaterialFromDb for grouts without glitter.
        /// </summary>
        const string GROUT_MATERIAL_ID = "BASE MATERIALS:9740";

        #region Constuctors
        ///  <summary>
        /// Construct
        ///  </summary>
        public JointSettings()
            : base()
        {

        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Reads values through the public properties, so the Material getter on both instances can
        /// build and cache a material as a side effect of comparing.
        /// </summary>
        public override bool Equals(object obj)
        {
            JointSettings o = obj as JointSettings;
            if (o == null)
                return false;

            if (o.ConnectionLayerThickness != ConnectionLayerThickness)
                return false;
            if (o.DefaultExternalJoint != DefaultExternalJoint)
                return false;
            if (o.InsideExtraJoint != InsideExtraJoint)
                return false;
            if (o.InsideJointKoef != InsideJointKoef)
                return false;
            if (o.OutsideExtraJoint != OutsideExtraJoint)
                return false;
            if (o.OutsideJointKoef != OutsideJointKoef)
                return false;
            if (o.ToHalfApertureJoint != ToHalfApertureJoint)
                return false;
            if (o.ToMuralJoint != ToMuralJoint)
                return false;
            if (o.ToWallJoint != ToWallJoint)
                return false;
            if (o.ToFloorJoint != ToFloorJoint)
                return false;

            // A null grout on one side only makes the objects unequal; two non-null grouts count
            // as equal whenever their GroutID matches, whatever else differs.
            if ((o.Grout == null && Grout != null) || (o.Grout != null && Grout == null))
                return false;
            if (o.Grout != null && Grout != null)
            {
                if (o.Grout.GroutID != Grout.GroutID)
                    return false;
            }

            // A non-null material on the other object is compared with Material.Equals; if it is
            // null, this one must be null too.
            if (o.Material != null)
            {
                if (!o.Material.Equals(Material))
                    return false;
            }
            if (o.Material == null)
            {
                if (Material != null)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Combines the field hashes with the usual multiply-by-397 and XOR. It reads m_Material
        /// directly, so hashing never triggers the lazy material build.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = m_insideJointKoef.GetHashCode();
            hashCode = (hashCode * 397) ^ m_insideExtraJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_outsideJointKoef.GetHashCode();
            hashCode = (hashCode * 397) ^ m_outsideExtraJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ (m_Material != null ? m_Material.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (m_grout != null ? m_grout.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ m_defaultExternalJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_toWallJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_toFloorJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_toMuralJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_toHalfApertureJoint.GetHashCode();
            hashCode = (hashCode * 397) ^ m_ConnectionLayerThickness.GetHashCode();
            return hashCode;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This per-tile property defines how much the size is decreased for an "inside"
        /// joint. These multiply the overall modeler joint size, and add any specified
        /// extraJoint.
        /// </summary>
        public double InsideJointKoef
        {
            get { return m_insideJointKoef; }
            set { m_insideJointKoef = value; }
        } // InsideJointKoef

        /// <summary>
        /// This per-tile property defines how much the size is decreased for an "inside"
        /// joint. These multiply the overall modeler joint size, and add any specified
        /// extraJoint.
        /// </summary>
        public double InsideExtraJoint
        {
            get { return m_insideExtraJoint; }
            set { m_insideExtraJoint = value; }
        } // InsideExtraJoint

        /// <summary>
        /// This per-tile property defines how much the size is decreased for an "outside"
        /// joint. These multiply the overall modeler joint size, and add any specified
        /// extraJoint.
        /// </summary>
        public double OutsideJointKoef
        {
            get { return m_outsideJointKoef; }
            set { m_outsideJointKoef = value; }
        } // OutsideJointKoef

        /// <summary>
        /// This per-tile property defines how much the size is decreased for an "outside"
        /// joint. These multiply the overall modeler joint size, and add any specified
        /// extraJoint.
        /// </summary>
        public double OutsideExtraJoint
        {
            get { return m_outsideExtraJoint; }
            set { m_outsideExtraJoint = value; }
        } // OutsideExtraJoint

        /// <summary>
        /// The material to be used for the connection layer or joints.
        /// </summary>
        public Material Material
        {
            get
            {
                // The material is built only when a manager is registered and nothing is cached;
                // with no manager the getter returns whatever is cached, possibly null.
                if (ExternalManagers.MaterialManager != null && 
                    m_Material == null)
                {
                    Grout grout = this.Grout;
                    if (grout != null && grout.HasGlitter)
                    {
                        // Glitter grouts use a predefined material looked up by the GroutID text,
                        // with its texture size set to 2 by 2.
                        m_Material = ExternalManagers.MaterialManager.GetPredefinedMaterial(grout.GroutID.ToString());
                        m_Material.TextureSize = new System.Drawing.SizeF(2, 2);
                    }
                    else
                    {
                        m_Material = ExternalManagers.MaterialManager.GetMaterialFromDb(GROUT_MATERIAL_ID);
                        // Other grouts take the base grout material from the database and tint it
                        // with the grout colour, or the default grout colour when no grout is set.
                        m_Material.Diffuse = Grout != null ? Grout.RGB : Materials.Grout.DefaultGrout.RGB;
                    }
                    // Both branches end with specular turned off and the voxelization parameter
                    // disabled.
                    m_Material.SpecularMultiplier = 0f;
                    m_Material.SetParameter("Vxgi_UsedWithVoxelization", false);       
                }
                return m_Material;
            }
        } // Material

        /// <summary>
        /// The grout used for the connection layer or joints.
        /// </summary>
        public Grout Grout
        {
            get
            {
                return m_grout;
            }
            set
            {
                m_grout = value;
                // Material has no setter, so replacing the grout is what clears the cache; the
                // next Material read rebuilds it for the new grout.
                m_Material = null; // Reset cached material
            }
        } // Grout

        /// <summary>
        /// This overall property defines the default joint size ("gunk" space) when
        /// using the rigid tile type.
        /// </summary>
        public double DefaultExternalJoint
        {
            get { return m_defaultExternalJoint; }
            set { m_defaultExternalJoint = value; }
        } // DefaultExternalJoint

        /// <summary>
        /// This per-tile property defines the "wall" joint when
        /// using the rigid tile type.
        /// </summary>
        public double ToWallJoint
        {
            get { return m_toWallJoint; }
            set { m_toWallJoint = value; }
        } // ToWallJoint

        /// <summary>
        /// This per-tile property defines the "floor" joint when
        /// using the rigid tile type.
        /// </summary>
        public double ToFloorJoint
        {
            get { return m_toFloorJoint; }
            set { m_toFloorJoint = value; }
        } // ToFloorJoint

        /// <summary>
        /// This per-tile property defines the "mural" joint when
        /// using the rigid tile type.
        /// </summary>
        public double ToMuralJoint
        {
            get { return m_toMuralJoint; }
            set { m_toMuralJoint = value; }
        } // ToMuralJoint

        /// <summary>
        /// This per-tile property defines the "other" joint when
        /// using the rigid tile type.
        /// </summary>
        public double ToHalfApertureJoint
        {
            get { return m_toHalfApertureJoint; }
            set { m_toHalfApertureJoint = value; }
        } // ToHalfApertureJoint
        #endregion

        #region Methods
        /// <summary>
        /// Inner joint is JointSize times InsideJointKoef plus InsideExtraJoint. With defaults and
        /// JointSize 3 it is 3 * 1 + 0 = 3. A null tile gives 0.
        /// </summary>
        public double CalculateInnerJoint(Tiles.Tile tile)
        {
            if (tile == null)
            {
                return 0;
            }
            return tile.JointSize * InsideJointKoef + InsideExtraJoint;
        }

        /// <summary>
        /// Outer joint is JointSize times OutsideJointKoef plus OutsideExtraJoint. With defaults
        /// and JointSize 3 it is 3 * 0.5 + 0 = 1.5. A null tile gives 0.
        /// </summary>
        public double CalculateOuterJoint(Tiles.Tile tile)
        {
            if (tile == null)
            {
                return 0;
            }
            return tile.JointSize * OutsideJointKoef + OutsideExtraJoint;
        }
        #endregion // Methods

        /// <summary>
        /// The cast holds because DeepCloneHelper always returns a JointSettings built by the copy
        /// constructor.
        /// </summary>
        public JointSettings Clone()
        {
            return (JointSettings)DeepClone();
        }

        /// <summary>
        /// This property defines the thickness of the "connection" layer.
        /// </summary>
        public double ConnectionLayerThickness {
            get { return m_ConnectionLayerThickness; }
            set { m_ConnectionLayerThickness = value; }
        } // ConnectionLayerThickness

        /// <summary>
        /// Fixed at 0.2 whatever the other settings are; it is not serialized, compared or hashed.
        /// </summary>
        public double JointDepth {
            get { return 0.2; }
        }

        #region ISerializable Members
        /// <summary>
        /// The ten earlier fields are read with GetDouble and GetValue by their exact field names.
        /// Connection layer thickness and grout are read through SerializationInfoEx with explicit
        /// fallbacks of 0 and null, so streams written without them still load. A null grout gives
        /// the default grout colour when the material is later built.
        /// </summary>
        protected JointSettings(SerializationInfo info, StreamingContext context)
        {
            m_defaultExternalJoint = info.GetDouble("m_defaultExternalJoint");
            m_insideExtraJoint = info.GetDouble("m_insideExtraJoint");
            m_insideJointKoef = info.GetDouble("m_insideJointKoef");
            m_Material = (Material)info.GetValue("m_Material", typeof(Material));
            // A loaded material gets the same voxelization setting that the Material getter
            // applies to a newly built one.
            if (m_Material != null)
                m_Material.SetParameter("Vxgi_UsedWithVoxelization", false);

            m_outsideExtraJoint = info.GetDouble("m_outsideExtraJoint");
            m_outsideJointKoef = info.GetDouble("m_outsideJointKoef");
            m_toFloorJoint = info.GetDouble("m_toFloorJoint");
            m_toHalfApertureJoint = info.GetDouble("m_toHalfApertureJoint");
            m_toMuralJoint = info.GetDouble("m_toMuralJoint");
            m_toWallJoint = info.GetDouble("m_toWallJoint");
            SerializationInfoEx info2 = new SerializationInfoEx(info);
            this.m_ConnectionLayerThickness = info2.GetValue<double>("m_ConnectionLayerThickness", 0);
            this.m_grout = info2.GetValue<Grout>("m_grout", default(Grout));

            var c = context.Context as SerializationContext;
            // Data whose SerializationContext reports a DataVersion below the version built here
            // also gets its specular cleared, matching newly built materials. A null or different
            // context skips this step.
            if (c != null && c.DataVersion < new Version(2012, 1, 0, 0) && m_Material != null)
                m_Material.SpecularMultiplier = 0.0f;
        }

        /// <summary>
        /// Writes all twelve fields under the names the deserialization constructor expects;
        /// renaming any key breaks loading of saved data. m_Material is written as cached, so it is
        /// null if the material was never read.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_defaultExternalJoint", m_defaultExternalJoint);
            info.AddValue("m_insideExtraJoint", m_insideExtraJoint);
            info.AddValue("m_insideJointKoef", m_insideJointKoef);
            info.AddValue("m_Material", m_Material);
            info.AddValue("m_outsideExtraJoint", m_outsideExtraJoint);
            info.AddValue("m_outsideJointKoef", m_outsideJointKoef);
            info.AddValue("m_toFloorJoint", m_toFloorJoint);
            info.AddValue("m_toHalfApertureJoint", m_toHalfApertureJoint);
            info.AddValue("m_toMuralJoint", m_toMuralJoint);
            info.AddValue("m_toWallJoint", m_toWallJoint);
            info.AddValue("m_ConnectionLayerThickness", m_ConnectionLayerThickness);
            info.AddValue("m_grout", m_grout);
        }

        #endregion
        #region DeepCloneable Members

        /// <summary>
        /// Called by the base DeepClone with the shared mapping dictionary; the actual copying is
        /// done by the copy constructor below.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new JointSettings(this, mapDict);
        }

        protected JointSettings(JointSettings s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            m_ConnectionLayerThickness = s.m_ConnectionLayerThickness;
            // Uses the source's Material property, so a source that has not yet built its material
            // builds it here before the copy. Assigning m_grout directly afterwards, not through
            // the Grout setter, keeps this copied material from being cleared.
            m_Material = s.Material?.Copy();
            m_defaultExternalJoint = s.m_defaultExternalJoint;
            m_grout = s.Grout?.Clone();
            m_insideExtraJoint = s.m_insideExtraJoint;
            m_insideJointKoef = s.m_insideJointKoef;
            m_outsideExtraJoint = s.m_outsideExtraJoint;
            m_outsideJointKoef = s.m_outsideJointKoef;
            m_toFloorJoint = s.m_toFloorJoint;
            m_toHalfApertureJoint = s.m_toHalfApertureJoint;
            m_toMuralJoint = s.m_toMuralJoint;
            m_toWallJoint = s.m_toWallJoint;
        }
        #endregion
    } // JointSettings
    #endregion
}
