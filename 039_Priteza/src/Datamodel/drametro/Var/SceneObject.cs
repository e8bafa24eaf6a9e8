/*
 * Holds approximate sizes, a geometry source and grouping links for one database item, and turns
 * that geometry into a positioned 3D mesh. Build opens the database connection itself when
 * geometry is not loaded yet and lets the GeoObject produce the mesh. It then applies the shared
 * Transform, shifts everything by the bounding box's MinX, caps the size and may rebuild normals,
 * treating the cached transformable parts of data.DrametroObject the same way. SetAproximateSizes
 * writes sizes back through DB only when WrongSize is false, and the ISerializable members carry
 * the fields and the numbering scheme under matching keys.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using GalmeRel;

namespace Priteza.Datamodel.Drametro.Var
{
	[Serializable]
	public  class SceneObject : VarObject,ISerializable
    {
        private GeoObject m_geoObject;
		private VarObject					m_wg;
		/// <summary>
		/// Exposed as BGs; an untyped ArrayList, so any object can be added to it.
		/// </summary>
		private readonly ArrayList					m_WGs = new ArrayList();
		private readonly VarObjectCollection			m_pgs = new VarObjectCollection();
        /// <summary>
        /// The base constructor derives ObjektID from dbKey; db is stored here because the base
        /// call does not pass it. Sizes are kept as given, without the rounding that
        /// SetAproximateSizes applies.
        /// </summary>
        public SceneObject(VarObjectType type, VarDatabaseObjektTableForignKey dbKey, string name, NummernSchema nummernSchema, IDrametroDB db, double massX, double massY, double massZ) :
			base(type,dbKey,name)
		{
            m_DrametroDB = db;
			m_massX = massX;
			m_massY = massY;
			m_massZ = massZ;
		    NummernSchema = nummernSchema;
		}

	    /// <summary>
	    /// Copies sizes, description, origin type and the same NummernSchema instance, but takes a
	    /// new key and database. GeoObject, WG, PGs, BGs, EANCode and UpdateDate are not copied and
	    /// start null, empty or default.
	    /// </summary>
	    public SceneObject(SceneObject sceneObject, VarDatabaseObjektTableForignKey dbKey, IDrametroDB db) :
            base(sceneObject.ObjektTyp, dbKey, sceneObject.Description)
		{
            m_DrametroDB = db;
            m_massX = sceneObject.MassX;
			m_massY = sceneObject.MassY;
			m_massZ = sceneObject.MassZ;

            // The type passed to the base is replaced by the source's OriginTyp, so the copy's
            // ObjektTyp equals the source's origin type, not its current type.
            m_typ = sceneObject.OriginTyp;
            OriginTyp = sceneObject.OriginTyp;

            NummernSchema = sceneObject.NummernSchema;
			
		}

        public ArrayList BGs
		{
			get
			{
				return m_WGs;
			}
		}

        public GeoObject GeoObject
        {
			get
			{
                return m_geoObject;
			}
			// value must not be null, since it is dereferenced. A DefaultSceneObject already
			// present on the geo object is kept, so only the first scene object assigned to it
			// becomes its default.
			set
			{
                m_geoObject = value;

                if (value.DefaultSceneObject == null)
                    value.DefaultSceneObject = this;
		    }
        }
        

		/// <summary>
		/// Null unless set; the deserialization constructor reads it with null as the default.
		/// </summary>
		public uint? OverridedSaniObjectTypeID
		{
			get;
			set;
		}
		
        
        public string EANCode
        {
            get;
            set;
        }

        public VarObject WG
		{
			get
			{
				return m_wg;
			}
			set
			{
				m_wg = value;
			}
		}

		public VarObjectCollection PGs
		{
			get
			{
				return m_pgs;
			}
		}

	    private double m_massX;

		public double MassX
		{
			get
			{
				return m_massX;
			}
			set
			{
				m_massX = value;
			}
		}

        private double m_massY;

		public double MassY
		{
			get
			{
				return m_massY;
			}
			set
			{
				m_massY = value;
			}
		}

        private double m_massZ;

		public double MassZ
		{
			get
			{
				return m_massZ;
			}
			set
			{
				m_massZ = value;
			}
		}

	    /// <summary>
	    /// Rounds each size to a whole number using Math.Round's default to-even rule, e.g. 812.5
	    /// becomes 812 and 812.6 becomes 813. The values are persisted through DB only when the
	    /// rounded sizes pass WrongSize; otherwise they stay in memory only.
	    /// </summary>
	    internal void SetAproximateSizes(double massX, double massY, double massZ)
		{
            m_massX = System.Math.Round(massX,0);
            m_massY = System.Math.Round(massY,0);
            m_massZ = System.Math.Round(massZ,0);

            if (!WrongSize)
#pragma warning disable 0612, 0618
                DB.UpdateAproximateObjectSizes(this);
#pragma warning restore 0612, 0618
        }

        /// <summary>
        /// True when X or Y exceeds 5000 or any of the three sizes is exactly 0; Z has no upper
        /// bound here. For example, 4999 x 6000 x 800 is wrong, 4999 x 4999 x 0 is wrong, and 4999
        /// x 4999 x 9000 is accepted.
        /// </summary>
        public bool WrongSize
        {
            get
            {
                if ((MassX > 5000) || (MassY > 5000))
                    return true;
                if ((MassX == 0) || (MassY == 0) || (MassZ == 0))
                    return true;
                return false;
            }
        }

	    /// <summary>
	    /// Each call wraps this object in a new DrametroObject; nothing is cached.
	    /// </summary>
	    public DrametroObject CreateDrametroObject()
        {
            var obj = new DrametroObject(this);

            return obj;
        }

	    /// <summary>
	    /// Same as Build(data, false), so variations are not used.
	    /// </summary>
	    internal Object3D Build(BuildData data)
	    {
	        return Build(data,false);
	    }

	    /// <summary>
	    /// Built anew on each access as a rotation by π about Z, then 3π/2 about X, then a uniform
	    /// scale of 1000, multiplied in this order. Build applies it to the mesh and to every part
	    /// so they share one coordinate system.
	    /// </summary>
	    public static Matrix4D Transform
	    {
			get
			{
                return Matrix4D.BuildRotationZ(System.Math.PI) * Matrix4D.BuildRotationX(3.0 * System.Math.PI / 2.0) * Matrix4D.BuildScale(1000, 1000, 1000);
			}
		}

	    /// <summary>
	    /// useVariations is handed on to GeoObject.Build. If an exception escapes, the finally
	    /// block still closes a connection that was opened here.
	    /// </summary>
	    internal Object3D Build(BuildData data, bool useVariations)
		{
			Object3D  obj3d = null;
			bool isLocal = false;
			
	        try
			{
				// isLocal records that this call opened the connection, so only then is it closed
				// in finally; a connection opened by the caller stays open.
				if (!DB.IsDatabaseLoaded())
				{
					isLocal = true;
					DB.OpenConnection(false);
					DB.ReadGeometryData();
				}

				// data.DB must be set before GeoObject.Build, which receives data.
				data.DB = DB;
				obj3d = GeoObject.Build(data, useVariations);
				obj3d.CompileTransform(Transform);

				// The box starts with the main mesh and grows with every cached part after its
				// transform, so MinX below is the leftmost point of all of them. Its sizes also
				// drive the size cap further down.
				global::Priteza.Geom3D.Objects3d.BoundingBox bbox = obj3d.CalculateBoundingBox();

				foreach (TransformableObject3DPart varpart in data.DrametroObject.CachedTransformableParts)
				{
					varpart.CompileTransform(Transform, 1);
					bbox.Add(varpart.Object3D.CalculateBoundingBox());
				}

                // Only connected parts with PunktGeometry data are handled here. After OrtZ and
                // OrtX are normalized, the X components of the socket's location, OrtX and OrtZ
                // are negated, mirroring the socket in X.
                foreach (var part in data.DrametroObject.ConnectedParts
                    .Where(part => part.ConnectedPartDataType == ConnectedPartDataTypes.PunktGeometry))
                {
                    part.CompileTransform(Transform);
                    
                    // The same shift by -MinX that the main mesh gets below, so a part keeps its
                    // place relative to the mesh. E.g. MinX = -350 moves everything +350 in X and
                    // puts the box's left edge at 0 before Normalize and Flip.
                    part.CompileTransform(Matrix4D.BuildTranslation( -bbox.MinX, 0, 0));

                    part.Socket.Location = new Point3D(-part.Socket.Location.X, part.Socket.Location.Y, part.Socket.Location.Z);
                    part.Socket.OrtZ.Normalize();
                    part.Socket.OrtX.Normalize();

                    part.Socket.OrtX = new Vector3D(-part.Socket.OrtX.X, part.Socket.OrtX.Y, part.Socket.OrtX.Z);
                    part.Socket.OrtZ = new Vector3D(-part.Socket.OrtZ.X, part.Socket.OrtZ.Y, part.Socket.OrtZ.Z);
                }

                obj3d.CompileTransform(Matrix4D.BuildTranslation(- bbox.MinX,0,0));

                obj3d.Normalize();
				obj3d.Flip();

			    // Cached parts get the same translation and the same Normalize and Flip calls as
			    // the main mesh.
			    foreach (TransformableObject3DPart varpart in data.DrametroObject.CachedTransformableParts)
			    {
			        varpart.CompileTransform(Matrix4D.BuildTranslation(-bbox.MinX, 0, 0), 1);
                    varpart.Object3D.Normalize();
			        varpart.Flip();
			    }

                //Maximum size
                double maxSize = 100000;

                // If any box side exceeds 100000, the mesh and cached parts are scaled uniformly
                // so the longest side becomes 100000. E.g. sides 250000, 80000 and 40000 give q =
                // 0.4.
                if ( (bbox.SizeX > maxSize) || (bbox.SizeY > maxSize) || (bbox.SizeZ > maxSize) )
                {
                    double mSize = System.Math.Max(bbox.SizeX, bbox.SizeY);
                    mSize = System.Math.Max(mSize, bbox.SizeZ);

                    double q = maxSize/mSize;

                    obj3d.CompileTransform(Matrix4D.BuildScale(q,q,q));

                    foreach (TransformableObject3DPart varpart in data.DrametroObject.CachedTransformableParts)
                    {
                        varpart.CompileTransform(Matrix4D.BuildScale(q, q, q), 1);
                    }

                }

                // Normals are rebuilt only when the database asks for it for this object's ID.
                // Without a stored smoothing parameter the parameterless RebuildNormals is used;
                // otherwise the stored value is read as degrees, e.g. 30 becomes π·30/180 ≈
                // 0.5236.
                if (data.DB.NeedRebuildNormals(data.DrametroObject.ID))
				{
					double? smoothingAngle = data.DB.GetSmoothingParameter(data.DrametroObject.ID); 
#pragma warning disable 612, 618
                    //fuers rebuildNomals wird der Winkel in Radiant gebraucht
                    if (!smoothingAngle.HasValue)
					{
						obj3d.RebuildNormals();

						foreach (TransformableObject3DPart varpart in data.DrametroObject.CachedTransformableParts)
							varpart.Object3D.RebuildNormals();
#pragma warning restore 612, 618
                    }
					else
					{
						
						var angleInRad = System.Math.PI * smoothingAngle.Value / 180.0;
						
						obj3d.RebuildNormals(angleInRad);

						foreach (TransformableObject3DPart varpart in data.DrametroObject.CachedTransformableParts)
							varpart.Object3D.RebuildNormals(angleInRad);
					}
				}
			}
			finally 
			{
				if (isLocal)
					DB.CloseConnectionInternal();
			}
			
			return obj3d;
		}

	    public NummernSchema NummernSchema { get; set; }

	    public DateTime UpdateDate { get; set; }

	    /// <summary>
	    /// The deserialization constructor and GetObjectData still read and write this field
	    /// explicitly by name.
	    /// </summary>
	    [NonSerialized]
	    string m_thumbnailFilename;

	    /// <summary>
	    /// A cached path is reused only while that file still exists. Otherwise the path is rebuilt
	    /// as RootDir/ShortName/mm/&lt;GeoObject.ID&gt;, ending in .png when that file exists and
	    /// in .jpg otherwise, even if no .jpg exists, and the result is cached. Without a GeoObject
	    /// an empty string is returned and nothing is cached.
	    /// </summary>
	    public string ThumbnailFileName
	    {
	        get
	        {
                if (!string.IsNullOrEmpty(m_thumbnailFilename) && File.Exists(m_thumbnailFilename))
	                return m_thumbnailFilename;

	            if (GeoObject == null)
	                return String.Empty;

	            var filename = Path.Combine( DB.DbManager.RootDir , Path.Combine (DB.ShortName, Path.Combine("mm", GeoObject.ID.ToString())));

                if (File.Exists(filename + ".png"))
                    filename += ".png";
                else
                    filename += ".jpg";

                m_thumbnailFilename = filename;

	            return m_thumbnailFilename;
	        }
	    }

        #region serialisierbar

        /// <summary>
        /// Keys must match those written by GetObjectData. Fields read with GetValue, GetDouble or
        /// GetString must be present in the stream, while OverridedSaniObjectTypeID, EANCode,
        /// UpdateDate and m_schemaID are read through SerializationInfoEx with the given defaults.
        /// No base constructor is named, so the inherited fields take the values from VarObject's
        /// parameterless constructor.
        /// </summary>
        public SceneObject(SerializationInfo info, StreamingContext context)
        {
            m_geoObject = (GeoObject)info.GetValue("m_geoObject", typeof(GeoObject));
            m_massX = info.GetDouble("m_massX");
            m_massY = info.GetDouble("m_massY");
            m_massZ = info.GetDouble("m_massZ");
            m_pgs = (VarObjectCollection)info.GetValue("m_pgs", typeof(VarObjectCollection));
            m_thumbnailFilename = info.GetString("m_thumbnailFilename");
            m_wg = (VarObject)info.GetValue("m_wg", typeof(VarObject));
            m_WGs = (ArrayList)info.GetValue("m_WGs", typeof(ArrayList));

            var serializationInfoEx = new SerializationInfoEx(info);
            OverridedSaniObjectTypeID = serializationInfoEx.GetValue("OverridedSaniObjectTypeID", default(uint?));
            EANCode = serializationInfoEx.GetValue("EANCode", string.Empty);
            UpdateDate = serializationInfoEx.GetValue("UpdateDate", DateTime.MinValue);

            //Das stellt sicher das das deserialisierte nummern in die DB übertragen wird
            string schema = info.GetString("m_schema");
            string schemaID = serializationInfoEx.GetValue("m_schemaID", string.Empty);

            // Null from the stream becomes an empty string, so NummernSchema gets no null text
            // here. schemaID is passed as both of the first two arguments.
            if (string.IsNullOrEmpty(schema))
                schema = string.Empty;

            if (string.IsNullOrEmpty(schemaID))
                schemaID = string.Empty;

            NummernSchema = new NummernSchema(schemaID, schemaID, schema);
        }

        /// <summary>
        /// NummernSchema must be set, since its Schema and SchemaID are read. Inherited VarObject
        /// fields such as ObjektID and Description are not written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_geoObject", m_geoObject);
            info.AddValue("m_massX", m_massX);
            info.AddValue("m_massY", m_massY);
            info.AddValue("m_massZ", m_massZ);
            info.AddValue("m_pgs", m_pgs);
            info.AddValue("m_schema", NummernSchema.Schema);
            info.AddValue("m_thumbnailFilename", m_thumbnailFilename);
            info.AddValue("m_wg", m_wg);
            info.AddValue("m_WGs", m_WGs);

            info.AddValue("OverridedSaniObjectTypeID", OverridedSaniObjectTypeID);
            info.AddValue("EANCode", EANCode);
            info.AddValue("UpdateDate", UpdateDate);

            //Das stellt sicher das das deserialisierte nummernschema wieder in die DB übertragen wird
            info.AddValue("m_schemaID", NummernSchema.SchemaID);
        }

        #endregion
    }
}
