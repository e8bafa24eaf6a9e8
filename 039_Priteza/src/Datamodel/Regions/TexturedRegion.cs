/*
 * Gives a region a copied RegionMaterial, a texture size that drives the UV transform, and a
 * constant thickness. Constructors copy the given material or a clone of a shared default. The
 * static constructor builds that default once, from the material manager's default association
 * when a manager exists and from a plain Material otherwise. Changing Material or TextureSize
 * first registers the region as invalidated. Deserialization repairs the material it reads and
 * keeps the serialization context until the deserialization callback. That callback then adjusts
 * the specular value of materials from older data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.ExternalManagment;
using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Base class for material texture regions.
	/// </summary>
	[Serializable]
    public class TexturedRegion: VisibleRegion, IDeserializationCallback
	{
		/// <summary>
		/// Public constructor. Set default settings. (specular = false)
		/// </summary>
		/// <returns></returns>
		public TexturedRegion(RegionMaterial mat)
		{
			// The region holds a copy, so later edits to the caller's material do not reach it; a
			// default texture building material is also set.
			m_material = (RegionMaterial)mat.Copy();
            BuildingMaterial = BuildingMaterialConstructor.ConstructDefaultTextureBuildingMaterial();
		}

        public TexturedRegion(Color color)
			: this(new RegionMaterial(color))
		{
		}

		/// <summary>
		/// Public constructor. Set default settings. (specular = false)
		/// </summary>
		/// <returns></returns>
		public TexturedRegion()
			: this(GetDefaultMaterial())
		{
		}

        public override void GetMaterials(HashSet<Material> result)
        {
            base.GetMaterials(result);
            // Adds this region's own material after whatever the base collects.
            result.Add(Material);
        }

        /// <summary>
        /// Creates default RegionMaterial as resource.
        /// </summary>
        /// <returns>RegionMaterial</returns>
        public static RegionMaterial CreateDefaultMaterial()
        {
            return new RegionMaterial(Color.White);
        }
        #region static fields

        /// <summary>
        /// Built once by the static constructor and handed out only as clones, so callers cannot
        /// change the shared default.
        /// </summary>
        private static readonly RegionMaterial s_defaultMaterial;
		#endregion

		#region .ctor(s)
		static TexturedRegion()
		{
            Material mat = null;
		    if (ExternalManagers.MaterialManager != null)
		    {
		        mat = ExternalManagers.MaterialManager.GetAssociativeMaterial(MaterialAssociation.Default);
		    }
		    else
		    {
		        mat = new Material();
		    }

		    s_defaultMaterial = new RegionMaterial(mat);
            // The default has no specular highlight and a glossiness of 0.7.
            s_defaultMaterial.SpecularMultiplier = 0.0f;
            s_defaultMaterial.Glossiness = 0.7f;
		}

		/// <summary>
		/// Create default RegionMaterial
		/// </summary>
		/// <returns>RegionMaterial</returns>
		public static RegionMaterial GetDefaultMaterial()
		{
		    return (RegionMaterial) s_defaultMaterial.Clone();
		}

		#endregion

		#region fields and properties
		private RegionMaterial m_material;
		private SizeF m_size;

        public RegionMaterial Material
        {
            get { return m_material; }
            set
            {
                // The region is registered for update before the new material is stored.
                InvalidateMaterial();
                m_material = value;
            }
        }

	    public SizeF TextureSize
	    {
	        get { return m_size; }
	        set
	        {
                InvalidateMaterial();

                m_size = value;
                // UVTransform is rebuilt from the size each time the size is set.
                UVTransform = AffineTransform.BuildUVTransform(value);
            }
	    }

	    public double Thickness { get; set; }

	    public override double GetThickness(Point2D point)
	    {
	        // Thickness does not vary across the region, so the point is ignored.
	        return Thickness;
	    }

        public void InvalidateMaterial()
        {
            RegisterInvalidatedRegionInUpdator();
        }
		#endregion

		#region serialization
		private SerializationInfo m_serializationInfo;
		private SerializationContext m_serializationContext;

		protected TexturedRegion(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            Material mat = (Material) info.GetValue("m_material", typeof (Material));
            // A material stored without parameters is replaced by a new Material, and a plain
            // Material is wrapped in a RegionMaterial.
            if (mat.Parameters == null)
            {
                mat = new Material();
            }
            RegionMaterial material = mat as RegionMaterial;
            m_material = material ?? new RegionMaterial(mat);

            // A stored glossiness of zero is read back as 1.
            if (m_material.Glossiness == 0.0f)
            {
                m_material.Glossiness = 1.0f;
            }

			m_size = (SizeF)info.GetValue("m_size", typeof(SizeF));

			// Info and context are kept only until OnDeserialization runs.
			m_serializationInfo = info;
			m_serializationContext = context.Context as SerializationContext;

            var ex = new SerializationInfoEx(info);
		    Thickness = ex.GetValue<double>("Thickness");
        }

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			try
			{
				if (m_serializationContext != null)
				{
                    // Materials from data older than a fixed version get their specular multiplier
                    // set to zero; without a context nothing is changed.
                    if (m_serializationContext.DataVersion < new Version(2012, 1, 0, 0))
					{
						if (m_material != null)
						{
							m_material.SpecularMultiplier = 0.0f;
						}
					}
				}
			}
			finally
			{
				// Both references are cleared even if the adjustment throws, so the serialization
				// data is not held afterward.
				m_serializationContext = null;
				m_serializationInfo = null;
			}
		}

		/// <summary>
		/// Overriden GetObjectData for serialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("m_material", m_material);
			info.AddValue("m_size", m_size);
		    info.AddValue("Thickness", Thickness);
		}

		#endregion

		#region clone
		/// <summary>
		/// Implements abstract member of base class. Called fromBaseObject.
		/// Real construction goes here.
		/// </summary>
		/// <param name="mapDict">Source to deep clone object dictionary</param>
		/// <returns>Deep cloned object</returns>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TexturedRegion(this, mapDict);
		}

		/// <summary>
		/// Protected constructor. Accept all parameters to construct a copy of an object.
		/// </summary>
		/// <param name="srcObj">Source object</param>
		/// <param name="mapDict">Dictionary for all cloned objects</param>
		protected TexturedRegion(TexturedRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			// The copy gets its own material clone rather than sharing the source's.
			m_material = (RegionMaterial)srcObj.m_material.Clone();
			m_size = srcObj.m_size;
			Thickness = srcObj.Thickness;
        }
		#endregion
    }
}
