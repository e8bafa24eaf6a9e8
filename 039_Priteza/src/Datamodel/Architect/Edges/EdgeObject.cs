using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security;
using System.Windows.Forms;
using System.Xml.Serialization;

using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details;

namespace Priteza.Datamodel.Architect.Edges
{
	/// <summary>
	/// Contains service information about the <see cref="EdgeObject"/> -- 
	/// profiles set the shown values for the following tags:
	/// + eWidth
	/// + eDepth
	/// + eShape
	/// + eMaterial
	/// </summary>
	/// <remarks>
	/// Serialization:
	/// When serializing and deserializing <see cref="EdgeObject"/>, 
	/// it is important to consider undate the <see cref="DeepCloneHelper"/> 
	/// method, which relyes on the serialization information.
	/// </remarks>
	[Serializable]
	public class EdgeObject : DeepCloneable, ISerializable
	{
		private readonly uint m_edgeObjectID;
		private double m_eHeigth; //0
		private double m_eWidth; //0
		private double m_eVisibleHeight;
		private double m_eVisibleWidth;

		private ESeries m_series; //null
		private EShape m_shape; //null
		private EShape m_shape2; //null
		private EMaterial m_eMaterial; //null
		private EMaterial m_eMaterial2; //null

		private string m_thumbnailFileName = string.Empty; //string.Empty
		private EdgeObjectType m_type;

        public EdgeProfileDestinations m_profileDestination = EdgeProfileDestinations.PlaneAndCorners;

        EdgeLightSourceType m_LightSourceType = EdgeLightSourceType.None;//0


        /// <summary>
        /// <see cref="EdgeObject"/> constructor
        /// </summary>
        /// <param name="ID"><see cref="uint"/></param>
        public EdgeObject(uint ID)
		{
			// Identity is fixed at construction; Equals, GetHashCode and the == operator compare
			// only this ID, so two objects with different sizes or materials but the same ID count
			// as equal.
			m_edgeObjectID = ID;
		}

		#region Properties

		public uint EdgeObjectID
		{
			get
			{
				return m_edgeObjectID;
			}
		}

		/// <summary>
		/// Gets or Sets eHeigth - <see cref="double"/>
		/// </summary>
		public double EHeigth
		{
			get
			{
				return m_eHeigth;
			}
			set
			{
				m_eHeigth = value;
			}
		}

		/// <summary>
		/// Gets or Sets eWidth - <see cref="double"/>
		/// </summary>
		public double EWidth
		{
			get
			{
				return m_eWidth;
			}
			set
			{
				m_eWidth = value;
			}
		}

		/// <summary>
		/// The amount of shown edge height - depends on the prfile
		/// </summary>
		public double EVisibleHeight
		{
			get { return m_eVisibleHeight; }
			set { m_eVisibleHeight = value; }
		}

		/// <summary>
		/// The amount of shown edge witdh - depends on the prfile
		/// </summary>
		public double EVisibleWidth
		{
			get { return m_eVisibleWidth; }
			set { m_eVisibleWidth = value; }
		}

		/// <summary>
		/// Gets or Sets eSeries - <see cref="ESeries"/>
		/// </summary>
		public ESeries Series
		{
			get
			{
				return m_series;
			}
			set
			{
				m_series = value;
			}
		}

		/// <summary>
		/// Gets or Sets eShape - <see cref="EShape"/>
		/// </summary>
		public EShape Shape
		{
			get
			{
				return m_shape;
			}
			set
			{
				m_shape = value;
			}
		}

		/// <summary>
		/// Gets or Sets eShape - <see cref="EShape"/>
		/// </summary>
		public EShape Shape2
		{
			get
			{
				return m_shape2;
			}
			set
			{
				m_shape2 = value;
			}
		}

		/// <summary>
		/// Gets or Sets eMaterial - <see cref="EMaterial"/>
		/// </summary>
		public EMaterial EMaterial
		{
			get
			{
				return m_eMaterial;
			}
			set
			{
				m_eMaterial = value;
			}
		}

		/// <summary>
		/// Gets or Sets eMaterial - <see cref="EMaterial"/>
		/// </summary>
		public EMaterial EMaterial2
		{
			get
			{
				return m_eMaterial2;
			}
			set
			{
				m_eMaterial2 = value;
			}
		}

		/// <summary>
		/// <see cref="int"/>
		/// </summary>
		public int Brightness { get; set; }
		/// <summary>
		/// <see cref="Color"/>
		/// </summary>
		public Color LightColor { get; set; }
		/// <summary>
		/// <see cref="string"/>
		/// </summary>
		public string LightColorName { get; set; }
		/// <summary>
		/// Gets or sets thumbnail file name (inc. file extension) - <see cref="string"/>
		/// If not defined (empty string), edge shape image file is returned
		/// </summary>
		public string ThumbnailFileName
		{
			get
			{
				// A thumbnail name stored explicitly wins; null and the empty string both fall
				// through to the type-based defaults.
				if (!string.IsNullOrEmpty(m_thumbnailFileName))
				{
					return m_thumbnailFileName;
				}

				if (Type == EdgeObjectType.EdgeInner || Type == EdgeObjectType.EdgeOuter)
				{
					// For edge types the shape's image is used, so Shape must be set here or this
					// getter throws.
					return Shape.ImageFileName;
				}

				if (Type == EdgeObjectType.CornerInner)
				{
					return FILE_NAME_DEFAULT_THUMBNAIL_INNER_CORNER;
				}

				if (Type == EdgeObjectType.CornerOuter)
				{
					return FILE_NAME_DEFAULT_THUMBNAIL_OUTER_CORNER;
				}

				// Types without a default image, such as None, yield an empty string rather than
				// null.
				return string.Empty;
			}
			set
			{
				m_thumbnailFileName = value;
			}
		}

		public EdgeObjectType Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

        public EdgeProfileDestinations ProfileDestination
        {
            get
            {
                return m_profileDestination;
            }
            set
            {
                m_profileDestination = value;
            }
        }

        #endregion


        /// <summary>
        /// Edge light source type <see cref="EdgeLightSourceType"/>
        /// </summary>
        public EdgeLightSourceType LightSourceType
		{
			get
			{
				return m_LightSourceType;
			}
			set
			{
				m_LightSourceType = value;
			}
		}

		

		/// <summary>
		/// Egde object has equal properties
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			var eo = (EdgeObject)obj;
			return Equals(eo);
		}

		public bool Equals(EdgeObject edgeObject)
		{
			// Compares only the ID; passing null throws instead of returning false, whereas the ==
			// operator goes through object.Equals and so handles null on either side.
			return EdgeObjectID == edgeObject.EdgeObjectID;
		}

		/// <summary>
		/// Egde object hash code
		/// </summary>
		public override int GetHashCode()
		{
			// Hashes the same ID that Equals compares, so objects that compare equal always share
			// a hash code.
			return EdgeObjectID.GetHashCode();
		}


		public static bool operator == (EdgeObject eo1, EdgeObject eo2)
		{
			// object.Equals returns true when both are null and false when only one is, so
			// reaching the typed Equals never involves a null argument.
			return object.Equals(eo1, eo2);
		}
		public static bool operator != (EdgeObject eo1, EdgeObject eo2)
		{
			return !(eo1 == eo2);
		}

		/// <summary>
		/// Check if this edge object is similar with some specified
		/// </summary>
		/// <param name="edgeobject">Check if this edge object is similar with some specified</param>
		/// <returns></returns>
		public bool Similar(EdgeObject edgeobject)
		{
			// Two objects are similar when their series and first shape match; sizes, materials,
			// Shape2 and lighting are ignored. Series and Shape must be non-null on both objects.
			return (Series.SeriesID == edgeobject.Series.SeriesID && Shape.EShapeID == edgeobject.Shape.EShapeID);
		}

		/// <summary>
		/// Is symmetric profile
		/// </summary>
		/// <returns></returns>
		public bool IsSymmetric()
		{
			// Treats visible widths and heights within 0.00001 of each other as equal, so values
			// differing only by rounding still count as symmetric.
			return (Math.Abs(EVisibleWidth - EVisibleHeight) < 0.00001);
		}

		/// <summary>
		/// If True - Display EdgeRegion with shifting profile 
		/// </summary>
		/// <returns></returns>
		public bool ShiftProfile()
		{
			// Corner edges always shift, even when symmetric; other edges shift only when visible
			// width differs from visible height.
			return (!IsSymmetric() || IsCornerEdge);
		}

		/// <summary>
		/// True is edge object type is corner
		/// </summary>
		public bool IsCornerEdge
		{
			get
			{
				// Corner status depends on these three fixed IDs alone, not on Type, so a
				// CornerInner or CornerOuter object with another ID returns false.
				if (m_edgeObjectID == 4374)
				{
					return true;
				}
				if (m_edgeObjectID == 4376)
				{
					return true;
				}
				if (m_edgeObjectID == 4377)
				{
					return true;
				}
				return false;
			}
		}

		private const string FILE_NAME_DEFAULT_THUMBNAIL_INNER_CORNER = "defaultInnerCorner.jpg";
		private const string FILE_NAME_DEFAULT_THUMBNAIL_OUTER_CORNER = "defaultOuterCorner.jpg";

		#region Deserialization - deserialization constructor
		/// <remarks> 
		/// This used for serialization and deserialization purposes. 
		/// Important: change this tooo if any public/protected/internal 
		///			metod deserializes an <see cref="EdgeObject"/>.
		/// </remarks>
		protected EdgeObject(SerializationInfo info, StreamingContext context)
		{
			m_edgeObjectID = info.GetUInt32("m_edgeObjectID");
			m_eHeigth = info.GetDouble("m_eHeigth");
			// Streams without an "m_eWidth" entry fall back to the height, so the object comes out
			// with equal width and height.
			try
			{
				m_eWidth = info.GetDouble("m_eWidth");
			}
			catch
			{
				m_eWidth = m_eHeigth;
			}
			// Visible width is read before visible height, the same order in which GetObjectData
			// writes them.
			m_eVisibleWidth = info.GetDouble("m_eVisibleWidth");
			m_eVisibleHeight = info.GetDouble("m_eVisibleHeight");
			m_series = info.GetValue("m_series", typeof(ESeries)) as ESeries;
			m_shape = info.GetValue("m_shape", typeof(EShape)) as EShape;
			// The stored key is "m_material", not the field name; it must stay in step with
			// GetObjectData.
			m_eMaterial = info.GetValue("m_material", typeof(EMaterial)) as EMaterial;
			m_thumbnailFileName = info.GetString("m_thumbnailFileName");

			m_type = (EdgeObjectType)info.GetValue("m_type", typeof(EdgeObjectType));

			//late additions - add last
			var si = new SerializationInfoEx(info);
			m_shape2 = si.GetValue("m_shape2", default(EShape));

			m_eMaterial2 = si.GetValue("m_material2", default(EMaterial));

			Brightness = si.GetValue("Brightness", 0);

			LightColor = si.GetValue("LightColor", Color.White);
			m_LightSourceType = si.GetValue("m_LightSourceType", EdgeLightSourceType.None);

			LightColorName = si.GetValue("LightColorName", default(string));

            // A stream without this entry loads as PlaneAndOuterCorner, whereas a newly
            // constructed object starts as PlaneAndCorners.
            m_profileDestination = si.GetValue("m_profileDestination",EdgeProfileDestinations.PlaneAndOuterCorner);


        }
        #endregion

        #region Serialization - GetObjectData
        /// <remarks>This used for serialization and deserialization purposes.</remarks>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Every key written here must match the name read in the deserialization constructor;
			// renaming one makes older streams fail to load or fall back to a default.
			info.AddValue("m_edgeObjectID", m_edgeObjectID);
			info.AddValue("m_eHeigth", m_eHeigth);
			info.AddValue("m_eWidth", m_eWidth);
			info.AddValue("m_eVisibleWidth", m_eVisibleWidth);
			info.AddValue("m_eVisibleHeight", m_eVisibleHeight);
			info.AddValue("m_series", m_series);
			info.AddValue("m_shape", m_shape);
			info.AddValue("m_material", m_eMaterial);
			info.AddValue("m_thumbnailFileName", m_thumbnailFileName);

			info.AddValue("m_type", m_type);

			//late additions - add last
			info.AddValue("m_shape2", m_shape2);
			info.AddValue("m_material2", m_eMaterial2);

			info.AddValue("Brightness", Brightness);
			info.AddValue("LightColor", LightColor);
			info.AddValue("LightColorName", LightColorName);

			info.AddValue("m_LightSourceType", m_LightSourceType);
            info.AddValue("m_profileDestination", m_profileDestination);
        }
		#endregion

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new EdgeObject(this, mapDict);
		}

		/// <summary>
		/// Defines copy constructor that constructs a deep copy.
		/// </summary>
		/// <remarks>
		/// Serialization:
		/// When serializing and deserializing <see cref="EdgeObject"/>, 
		/// it is important to consider undate the copy constructor (used 
		/// by the <see cref="DeepCloneHelper"/> mehtod), which relyes on the 
		/// serialization information.
		/// </remarks>
		private EdgeObject(EdgeObject s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_edgeObjectID = s.m_edgeObjectID;
			m_eHeigth = s.m_eHeigth;
			m_eWidth = s.m_eWidth;
			m_eVisibleWidth = s.m_eVisibleWidth;
			m_eVisibleHeight = s.m_eVisibleHeight;
			// Reference fields are cloned through mapDict, so an object shared by several owners
			// is cloned once and stays shared in the copy; a null stays null.
			m_series = (ESeries)s.m_series?.DeepClone(mapDict);
			m_shape = (EShape)s.m_shape?.DeepClone(mapDict);
			m_eMaterial = (EMaterial)s.m_eMaterial?.DeepClone(mapDict);
			m_thumbnailFileName = s.m_thumbnailFileName;

			m_type = s.m_type;

			m_shape2 = (EShape)s.m_shape2?.DeepClone(mapDict);
			m_eMaterial2 = (EMaterial)s.m_eMaterial2?.DeepClone(mapDict);

			Brightness = s.Brightness;
			// Color is a value type and string is immutable, so plain assignment already gives an
			// independent copy.
			LightColor = s.LightColor;
			LightColorName = s.LightColorName;
			LightSourceType = s.LightSourceType;

            ProfileDestination = s.ProfileDestination;
		}

		/// <summary>
		/// Get edge object type enumeration value by it's string representation
		/// </summary>
		/// <param name="nameType">String representation of <see cref="EdgeObjectType"/></param>
		/// <returns></returns>
		public static EdgeObjectType GetEdgeObjectTypeByName(string nameType)
		{
			// Matching ignores case under the invariant culture; any unknown name yields None. A
			// null nameType throws.
			string str = nameType.ToLower(System.Globalization.CultureInfo.InvariantCulture);

			switch (str)
			{
				case "innercorner":
					return EdgeObjectType.CornerInner;
				case "outercorner":
					return EdgeObjectType.CornerOuter;
				case "outeredge":
					return EdgeObjectType.EdgeOuter;
				case "inneredge":
					return EdgeObjectType.EdgeInner;
			}

			return EdgeObjectType.None;
		}

		/// <summary>
		/// Get edge object type enumeration value by it's string representation
		/// </summary>
		/// <param name="edgeObjectType">Edge object type enumeration value</param>
		public static string GetEdgeObjectTypeName(EdgeObjectType edgeObjectType)
		{
			// Produces the lowercase names that GetEdgeObjectTypeByName accepts, so the two
			// methods round-trip; None and other values give an empty string.
			switch (edgeObjectType)
			{
				case EdgeObjectType.CornerInner:
					return "innercorner";
				case EdgeObjectType.CornerOuter:
					return "outercorner";
				case EdgeObjectType.EdgeOuter:
					return "outeredge";
				case EdgeObjectType.EdgeInner:
					return "inneredge";
				default:
					return "";
			}
		}
	}

	public class EdgeObjectCollection : List<EdgeObject>
	{
	}
}
