/*
 * Holds one entry for a favorites or wishlist tree: GetData copies identifying fields from a
 * SceneObject and chooses the group name and description, and NodeText formats them for display.
 * The typed collection stores these entries by index.
 */
using System;
using System.Collections;
using Priteza.Datamodel.Drametro.Var;

namespace Priteza.Datamodel.Drametro.Tools
{
	/// <summary>
	/// The object are used to get data from wishlist database
	/// </summary>
	[Serializable]
	public class FavoriteObject
    {
        #region Private Fields

        /// <summary>
        /// The read-only fields here are set only by GetData.
        /// </summary>
        string m_shortDBName;
		string m_ObjectID;
		string m_description;
		string m_thumbnailName;
		string m_ID;
		string m_groupName;
		string m_type;
		string m_brandName;
		string m_groupDescription;

        #endregion

        #region Constructors

        public FavoriteObject()
        {
        }

        #endregion

        #region Properties

        public string ShortDBName
        {
            get
            {
                return m_shortDBName;
            }
        }

        public string ObjectID
        {
            get
            {
                return m_ObjectID;
            }
        }
        public string Description
        {
            get
            {
                return m_description;
            }
        }
        public string ThumbnailName
        {
            get
            {
                return m_thumbnailName;
            }
        }
        
        public string ID
        {
            get
            {
                return m_ID;
            }
        }
		public string GroupName
		{
			get
			{
				return m_groupName;
			}
			set
			{
				m_groupName = value;
			}
		}
		public string Type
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
		public string BrandName
		{
			get
			{
				return m_brandName;
			}
			set
			{
				m_brandName = value;
			}
		}
		public string GroupDescription
		{
			get
			{
				return m_groupDescription;
			}
			set
			{
				m_groupDescription = value;
			}
		}

		/// <summary>
		/// information to show for each element in the treeview or listview
		/// </summary>
        public string NodeText
        {
            get
            {
                // Example: group "G1" with description "D" shows as "G1[D]"; a null description
                // shows as "G1[]", and the group name "NoName" shows the brand name instead.
                if(GroupName == "NoName")
                    return m_brandName;
				return m_groupName + "[" + m_groupDescription + "]" ;
            }
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Copies object, database and brand data from the scene object; the type is stored as
		/// given.
		/// </summary>
		public void GetData(SceneObject sceneObj, string groupName, string type, string desc)
        {
			m_ObjectID = sceneObj.ObjektID;
            m_shortDBName = sceneObj.DB.ShortName;
            m_description = sceneObj.Description;
            m_thumbnailName = sceneObj.ThumbnailFileName;
			m_ID = sceneObj.ID;
			m_type = type;
			m_brandName = sceneObj.DB.HerstellerName;
			// if it a wishlist object group name should be passed else
			// ObjectID will come as group name
			if(groupName != "-")
			{
				m_groupName = groupName;
				m_groupDescription = desc;
			}
			else
			{
				// With "-" as group name, the first PG of the scene object supplies group name and
				// description; with no PGs the name falls back to "default series" and the
				// description is left unchanged.
				if(sceneObj.PGs.Count > 0)
				{
					this.m_groupName = sceneObj.PGs[0].ObjektID; 
					this.m_groupDescription = sceneObj.PGs[0].Description; 
				}
				else
				{
					this.m_groupName = "default series"; 
				}
			}
        }
		#endregion
	}

	/// <summary>
	/// Class to maintain a list of wishlist objects
	/// </summary>
	[Serializable]
	public class FavoriteObjectCollection : CollectionBase 
    {
        public FavoriteObjectCollection()
        {
		}


		/// <summary>
		/// The getter casts, so every stored element must be a FavoriteObject.
		/// </summary>
		public FavoriteObject this[int index]
		{
			get
			{
				return ((FavoriteObject) List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(FavoriteObject item)
		{
			return (List.Add(item));
		}

		public void AddRange(ICollection collection)
		{
			// Appends straight to the inner list without a per-element type check.
			this.InnerList.AddRange(collection);
		}

		public bool Contains(FavoriteObject value)
		{
			return (List.Contains(value));
		}

		public int IndexOf(FavoriteObject value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, FavoriteObject value)
		{
			List.Insert(index, value);
		}

		public void Remove(FavoriteObject value)
		{
			List.Remove(value);
		}
	}
}
