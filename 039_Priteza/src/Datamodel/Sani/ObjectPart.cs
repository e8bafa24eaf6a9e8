/*
 * Describes one named piece of a sanitary object, linking the parent object ID to its geometry,
 * material and an optional effect. Unlike the serializable types beside it, it has no
 * serialization support. Copies come either from Clone, which builds through the public
 * constructor, or from DeepClone, which DeepCloneHelper sends to the private copy constructor.
 * ParseID pulls a leading numeric ID out of names shaped like number_rest.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Sani
{
	public class ObjectPart : DeepCloneable
	{
		private uint m_objectPartID;		
		private string m_name;
		private uint m_saniObjectID;
		private SaniGeometry m_saniGeometry;
		private SaniMaterial m_saniMaterial;
		private SaniEffect m_saniEffect;

		/// <summary>
		/// SaniEffect is not a parameter, so it stays null until it is assigned through its
		/// property.
		/// </summary>
		public ObjectPart(uint objectPartID, string name, uint saniObjectID, SaniGeometry saniGeometry, SaniMaterial saniMaterial)
		{
			m_objectPartID = objectPartID;
			m_saniObjectID = saniObjectID;
			m_saniGeometry = saniGeometry;
			m_saniMaterial = saniMaterial;
			m_name = name;
		}

		public uint ObjectPartID
		{
			get { return m_objectPartID; }
		}

		public void SetObjectPartID(uint id)
		{
			m_objectPartID = id;
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public uint SaniObjectID
		{
			get { return m_saniObjectID; }
			set { m_saniObjectID = value; }
		}

		public SaniGeometry SaniGeometry
		{
			get { return m_saniGeometry; }
			set { m_saniGeometry = value;  }
		}

		public SaniMaterial SaniMaterial
		{
			get { return m_saniMaterial; }
			set { m_saniMaterial = value; }
		}

		public SaniEffect SaniEffect
		{
			get { return m_saniEffect; }
			set { m_saniEffect = value; }
		}

		/// <summary>
		/// Only the text before the first underscore is parsed, and only when an underscore exists.
		/// "12_Basin" gives 12 and "Basin" gives 0. "x_Basin" also gives 0, because TryParse sets
		/// id to 0 when it fails.
		/// </summary>
		public static uint ParseID(string name)
		{
			string[] splitNames = name.Split('_');
			uint id = 0;
			if (splitNames.Length <= 1)
				return 0;

			uint.TryParse(splitNames[0], out id);
			return id;
		}

		/// <summary>
		/// Geometry and material are cloned without null checks, so both must be set. The effect is
		/// optional and stays null in the copy when it is absent.
		/// </summary>
		public ObjectPart Clone()
		{
			ObjectPart objectPart = new ObjectPart(this.ObjectPartID, this.Name, this.SaniObjectID, this.SaniGeometry.Clone(), this.SaniMaterial.Clone());
			if (this.SaniEffect != null)
				objectPart.SaniEffect = this.SaniEffect.Clone();
			return objectPart;
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new ObjectPart(this, mapDict);
		}

		/// <summary>
		/// Avoid using this, it is not as efficient as the main constructor.
		/// </summary>
		private ObjectPart(ObjectPart s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// mapDict is not used here: each sub-object is copied with its own Clone, and the
			// null-conditional calls let any of the three be null.
			this.m_name = s.m_name;
			this.m_objectPartID = s.m_objectPartID;
			m_saniEffect = s.m_saniEffect?.Clone();
			m_saniGeometry = s.m_saniGeometry?.Clone();
			m_saniMaterial = s.m_saniMaterial?.Clone();
			this.m_saniObjectID = s.m_saniObjectID;
		}
	}
}
