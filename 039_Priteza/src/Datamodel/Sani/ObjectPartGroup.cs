using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Represents the group of <see cref="ObjectPart"/>s as making for one <see cref="SaniObject"/>
	/// </summary>
	public class ObjectPartGroup
	{
		private uint m_objectPartGroupID;
		private uint m_variationGroupID;
		private uint m_saniObjectID;
		private AnimationProperties m_animationProperties;
		private string m_name;
		/// <summary>
		/// Defines if this node contain only similar <see cref="ObjectPart"/> with variants selections by their self
		/// or a set of unique parts with variants selections relating to the all <see cref="ObjectPart"/> objects
		/// </summary>
		private bool m_similarParts;
		private ObjectPartGroupTypes m_type = ObjectPartGroupTypes.Unknown;
		private List<ObjectPart> m_objectParts = new List<ObjectPart>();

		public ObjectPartGroup(uint id, ObjectPartGroupTypes type, uint objectID)
		{
			m_objectPartGroupID = id;
			m_type = type;
			m_saniObjectID = objectID;
			m_name = String.Empty;
		}

		public uint ObjectPartGroupID
		{
			get { return m_objectPartGroupID; }
		}

		public ObjectPartGroupTypes Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// Defines the variaton group to which the set of ObjectParth belong. Its value can be duplicated with
		/// other instances of this class
		/// </summary>
		public uint VariationGroupID
		{
			get { return m_variationGroupID; }
			set { m_variationGroupID = value; }
		}

		public uint SaniObjectID
		{
			get { return m_saniObjectID; }
			set { m_saniObjectID = value; }
		}

		public void SetID(uint id)
		{
			m_objectPartGroupID = id;
		}
		/// <summary>
		/// Contains <see cref="ObjectPart"/>s, wich contain one or more (if it dependent) of the <see cref="VariationItem"/>
		/// for this group.
		/// </summary>
		public List<ObjectPart> ObjectParts
		{
			get { return m_objectParts; }
		}

		public AnimationProperties AnimationProperties
		{
			get { return m_animationProperties; }
			set { m_animationProperties = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public bool SimilarParts
		{
			get { return m_similarParts; }
			set { m_similarParts = value; }
		}

		public override string ToString()
		{
			// Shows only the group type, so groups of the same type look identical.
			return this.Type.ToString();
		}

		public bool Modified
		{
			get; set;
		}

		/// <summary>
		/// Object parts are not copied; the clone starts with an empty ObjectParts list. Animation
		/// properties are cloned so edits stay separate.
		/// </summary>
		public ObjectPartGroup Clone()
		{
			var result = new ObjectPartGroup(this.ObjectPartGroupID, this.Type, this.SaniObjectID)
			{
				VariationGroupID = this.VariationGroupID,
				Name = this.Name,
				Modified = this.Modified,
				SimilarParts = this.SimilarParts
			};
			if (this.AnimationProperties != null)
			{
				result.AnimationProperties = this.AnimationProperties.Clone();
			}

			return result;
		}
	}
}
