/*
 * A named, typed node of a tree, with children, scene objects and variations kept in collections
 * that are created with the object and never replaced. CalculateSceneObjects walks the children
 * depth first, gathers their scene objects without duplicates and sorts them through CompareTo on
 * ObjektID. The database reference and original ID are skipped by default serialization, so after
 * deserialization GetOriginalObjectID falls back to ObjektID, and Database falls back to the first
 * scene object's DB.
 */
using System;


namespace Priteza.Datamodel.Drametro.Var
{
	[Serializable]
	public class VarObject : System.IComparable
    {
        //overload for prosa serialisation
        internal VarObject() : this("not used")
        {
        }

	    private readonly SceneObjectCollection m_sceneObjects = new SceneObjectCollection();
	    private readonly VarObjectCollection m_children = new VarObjectCollection();
		private readonly HatVariationCollection m_variations = new HatVariationCollection();
        /// <summary>
        /// The type is fixed to Root and the key and both IDs get fixed text; only the name varies.
        /// </summary>
        internal VarObject(string name)
        {
	        m_typ = VarObjectType.Root;
	        m_dbKey = new VarDatabaseObjektTableForignKey("not used", "not used");
	        m_objektID = "not used";
	        m_originalObjektID = "not used";
	        m_description = name;

            OriginTyp = m_typ;
        }
        
        /// <summary>
        /// argedb defaults to null, so DB stays null unless a caller passes one or a derived class
        /// sets m_DrametroDB itself, as SceneObject does.
        /// </summary>
        internal VarObject(VarObjectType itemType, VarDatabaseObjektTableForignKey dbKey, string name, IDrametroDB argedb = null)
		{
			m_typ = itemType;
			m_dbKey = dbKey;
			// ObjektID comes from DrametroDB.BuildID, while the raw key is kept as the original ID.
			m_objektID = DrametroDB.BuildID(dbKey.ObjektID);
			m_originalObjektID = dbKey.ObjektID;
			m_description = name;
			m_DrametroDB = argedb;

		    OriginTyp = m_typ;
		}

        /// <summary>
        /// Unlike the internal constructor, objectID is used as given without DrametroDB.BuildID,
        /// and the key's type is itemType.ToString().
        /// </summary>
        public VarObject(VarObjectType itemType, string objectID, string name, IDrametroDB argedb)
        {
            m_typ = itemType;
            m_dbKey = new VarDatabaseObjektTableForignKey(itemType.ToString(), objectID);
            m_objektID = objectID;
            m_originalObjektID = objectID;
            m_description = name;
            m_DrametroDB = argedb;

            OriginTyp = m_typ;
        }

        /// <summary>
        /// Copies identity and name only; children, scene objects and variations start as new empty
        /// collections.
        /// </summary>
        public VarObject(VarObject varObject, IDrametroDB argedb)
        {
	        m_typ = varObject.ObjektTyp;
	        m_dbKey = new VarDatabaseObjektTableForignKey(varObject.DbKey.ObjektTyp.ToString(), varObject.DbKey.ObjektID);
	        m_objektID = varObject.ObjektID;
	        m_originalObjektID = varObject.OriginalObjektID;
	        m_description = varObject.Description;
	        m_DrametroDB = argedb;

            OriginTyp = m_typ;
        }

        /// <summary>
        /// Upper-cased with the invariant culture, e.g. abc-12 gives ABC-12, while ObjektID keeps
        /// its case. A null ObjektID throws here.
        /// </summary>
        public string ID
        {
			get
			{
				return m_objektID.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			}
        }

        internal VarDatabaseObjektTableForignKey DbKey
        {
            get
            {
                return m_dbKey;
            }
        }

		//Drametro OBJEKTID
		public string ObjektID
		{
			get
			{
				return m_objektID;
			}
			set
			{
				m_objektID = value;
			}
		}

        private string OriginalObjektID
        {
			get
			{
				return m_originalObjektID;
			}
        }

		public IDrametroDB DB
		{
			get
			{
                return m_DrametroDB;
			}
		}


		/// <summary>
		/// Uses the object's own reference first, then the DB of the first scene object, and
		/// returns null when there are no scene objects.
		/// </summary>
		public IDrametroDB Database
		{
			get
			{
                if (m_DrametroDB != null)
                    return m_DrametroDB;
                if (SceneObjects.Count == 0)
                    return null;
                return SceneObjects[0].DB;
			}
		}

		protected VarObjectType m_typ;
		public VarObjectType ObjektTyp
		{
			get
			{
				return m_typ;
			}
			set
			{
				m_typ = value;
			}
		}

		public VarObjectType OriginTyp
		{
			get;
			set;
		}

		public string Zuordnungsart
		{
			get;
			set;
		}

		private string m_description;
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		public SceneObjectCollection SceneObjects
		{
			get
			{
				return m_sceneObjects;
			}
		}

		public VarObjectCollection Children
		{
			get
			{
				return m_children;
			}
		}

		public HatVariationCollection Variations
		{
			get
			{
				return m_variations;
			}
		}

		/// <summary>
		/// Recursion runs before copying, so each child's list is complete first. Duplicates are
		/// skipped through Contains, nothing is removed, and the result is sorted; e.g. children
		/// holding {S2, S1} and {S1} give {S1, S2}.
		/// </summary>
		public void CalculateSceneObjects()
		{			
			foreach (VarObject wg in Children)
			{
				wg.CalculateSceneObjects();

                foreach (SceneObject pg in wg.SceneObjects)
				{
					if (SceneObjects.Contains(pg)==false)
						SceneObjects.Add(pg);
				}
			}
			SortSceneObjects();
		}
		
		public void SortSceneObjects()
		{
			SceneObjects.Sort();
		}
        
        /// <summary>
        /// Falls back to ObjektID when no original ID is held, e.g. after deserialization or after
        /// SetOriginalObjectID with an empty string.
        /// </summary>
        public string GetOriginalObjectID()
        {
            if (String.IsNullOrEmpty(OriginalObjektID))
                return ObjektID;

            return OriginalObjektID;
        }

        public void SetOriginalObjectID(string id)
        {
            m_originalObjektID = id;
        }

        public override string ToString()
        {
            return ObjektID + " : " + Description;
        }

		#region IComparable Members

		/// <summary>
		/// Casts obj, so a null or non-VarObject argument throws. Ordering is a culture-sensitive
		/// string comparison of ObjektID.
		/// </summary>
		public int CompareTo(object obj)
		{
			var right = (VarObject)obj;
			return ObjektID.CompareTo(right.ObjektID);
		}

		#endregion

		private string m_objektID;
		/// <summary>
		/// Both fields are left out of default serialization and are null after deserialization.
		/// </summary>
		[NonSerialized]
		private string m_originalObjektID;
		[NonSerialized]
		protected IDrametroDB m_DrametroDB;		
		private readonly VarDatabaseObjektTableForignKey m_dbKey;
    }
}
