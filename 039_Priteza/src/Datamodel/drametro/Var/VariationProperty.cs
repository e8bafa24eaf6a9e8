using System;
using System.Collections;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;

namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// A selectable property, such as a material or a side, with coded items. Secondary properties
	/// form a chain through the default item, and recursion along that chain is capped at 512
	/// levels so that cycles end.
	/// </summary>
	public abstract class VariationProperty
	{
	    private const int MAX_RECURSIVE_DEPTH = 512;

		//Eigenschaften
		protected VariationProperty()
		{
			MerkmalsID = null;
			Version = null;
		}

		public VariationProperty(VariationProperty variation)
		{
			MerkmalsID = variation.MerkmalsID;
			Version = variation.Version;
			m_description = variation.Description;
			InternalDescription = variation.InternalDescription;
			Geometriegruppe = variation.Geometriegruppe;
		}

		/// <summary>
		/// Identifier for the VarProperty (from database).
		/// Has not to be unique, 
		/// In theory the MerkmalID has to be unique 
		/// but in tests we can handle some MerkmalIDs multipal times
		/// </summary>
		public string MerkmalsID { get; set; }

		/// <summary>
		/// Version of the VarProperty.
		/// </summary>
		public string Version { get; set; }

		private string m_description;
		/// <summary>
		/// Dectiption of the VarProperty 
		/// </summary>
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

		/// <summary>
		/// Interal description of the VarProperty (may by for render data or utilities).
		/// Use this text to describe the VarProperty for internal purposes
		/// </summary>
		public string InternalDescription { get; set; }

		public string BrandID { get; set; }

		private string m_geometriegruppe ="";
		public string Geometriegruppe
		{
			get
			{
				return m_geometriegruppe;
			}
			set
			{
				m_geometriegruppe = value;
			}
		}

		private bool m_isSecondary;

        /// <summary>
        /// Indicates that the VarProperty ist a secondary.
        /// This parameter ist the result of a object construction and is readonly.
        /// So a user can't define a secondary explicit.
        /// </summary>
		public bool IsSecondary //Set by construction
		{
			get
			{
				return m_isSecondary;
			}
			set
			{
				if (m_isSecondary != value)
				{
					m_isSecondary = value;

					// Becoming secondary clears the description of the property and of all its
					// items.
					if (value)
					{
						m_description = null;
						foreach (VariationPropertyItem var in Values.Values)
							var.Description = null;
					}
				}
			}
		}
		/// <summary>
		/// Return secondary variation of associated to the default VarProperty.
		/// DONT CHANGE THIS BEHAVIOUR OF THE METHODS BECAUSE SOMETHING LIKE "ConflictWith()" DEPEND TO IT.
		/// </summary>
		public VariationProperty Secondary
		{
			get
			{
				// The secondary is taken only from the default item, which is the first item in
				// the map when none was set.
				var secondary = Values.Default?.Secondary;
			    return secondary == null ? null : secondary.VariationProperty;
			}
		}
		/// <summary>
		/// true when the VarProperty is a enum type. false when the VarProperty is a value definition type
		/// </summary>
		public virtual bool IsEnum
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Map of VarProperty values from of the VarProperty
		/// </summary>
		public VariationPropertyItemMap Values { get { return m_values; } }

		private readonly VariationPropertyItemMap m_values = new VariationPropertyItemMap();

		/// <summary>
		/// Return the VarPropertyItem for a given code from the internal VarPropertyItem mapping.
		/// In the case the internal propertyItemMap does not contains the requested item, a new item will by created.
		/// The new created item will be added to the internal mapping.
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public VariationPropertyItem GetItem(string code)
		{
			// A missing code creates a new item, and that item registers itself in Values. The
			// BrandID is overwritten on every lookup.
			var varItem = Values[code] ?? BuildNewPropertyItem(code);

			varItem.BrandID = BrandID;

			return varItem;
		}

		/// <summary>
		/// Return the code associated to the param item.
		/// The code is the key of the VarPropertyItem in the internal VarProperty mapping
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public string GetCode(VariationPropertyItem item)
		{
            // Compares by reference and returns an empty string when the item is not in the map.
            foreach (DictionaryEntry valuesEntry in Values)
            {
                if (valuesEntry.Value == (object)item) return valuesEntry.Key.ToString();
            }

		    return "";
		}

		private bool ConflictWithRecursive(VariationProperty property, int depth)
		{
            // Past the depth cap this reports no conflict, so a cyclic chain counts as
            // conflict-free.
            if (depth > MAX_RECURSIVE_DEPTH) return false;
			if (ConflictWith(property)) return true;
		    return property.Secondary != null && ConflictWithRecursive(property.Secondary, depth + 1);
		}

		/// <summary>
		/// Test if the VarProperty is acceptable with the VarProperties definied in BuildData.
		/// In cass of conflicts with the primary VarProerties the method return false.
		/// So not acceptable. In cass of conflicts or no application with the secondary varProperties the methode returns true.
		/// So then acceptable
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool IsAcceptable(BuildData data)
		{
			bool apply = false;
			bool conflict = false;

			// A conflict with any primary item, or with any property in its secondary chain,
			// rejects this property outright.
			foreach (VariationPropertyItem item in data.DrametroObject.PrimaryVariationsItems)
			{
				if (ConflictWithRecursive(item.VariationProperty,0))
				{
					conflict = true;
					return false;
				}
			}


            // This accepts only if this property or one of its secondaries applies. Nothing in the
            // chain sets conflict, so acceptance depends on apply alone.
            IsAcceptable(data, ref apply, ref conflict,0);

			if (apply)
				return (!conflict);

			return false;
		}

        private void IsAcceptable(BuildData data, ref bool apply, ref bool conflict, int depth)
        {

            if (depth > MAX_RECURSIVE_DEPTH) return;

            if (ApplableTo(data))
            {
                apply = true;
                return;
            }

            if (conflict)
                return;

            if (Secondary != null)
                Secondary.IsAcceptable(data, ref apply, ref conflict, depth + 1);
        }

		/// <summary>
		/// Test if the VarProperty is applicable with the given build data.		
		/// For default implementation the method return true.
		/// For material variations the method test the applicable
		/// materials with the materials in the build data.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected abstract bool ApplableTo(BuildData data);
        
		/// <summary>
		/// Test if the VarProperty conflict with a other.
		/// The method test the VarProperty based on the TargetSelect of the XML object specification.
		/// So the name of the method is missleading!
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		protected abstract bool ConflictWith(VariationProperty property);

		/// <summary>
		/// Build a new VarPropertyItem based on the VarProperty
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		protected abstract VariationPropertyItem BuildNewPropertyItem(string code);

        #region specific variationProperties

        public virtual MaterialVariation GetMaterialVariation()
        {
            return null;
        }

        public virtual OptionalBaugruppeVariation GetOptionalBaugruppeVariation()
        {
            return null;
        }


        public virtual LeftRightVariation GetLeftRightVariation()
        {
            return null;
        }

        public virtual GeometryTransformationVariation GetGeometryTransformationVariation()
        {
            return null;
        }
        #endregion


        public override string ToString()
        {
            return "MerkmalsID: " + MerkmalsID + "; Version: " + Version + "; " + Description;
        }
    }

	/// <summary>
	/// One selectable value of a property. Its constructor adds it to the property's map, so a
	/// duplicate id throws.
	/// </summary>
	public abstract class VariationPropertyItem
	{
	    private const int MAX_RECURSIVE_DEPTH_1500 = 1500;    
        public const int MAX_RECURSIVE_DEPTH_65 = 65;

        private string m_description;
		private VariationProperty m_property;
		private VariationPropertyItem m_secondary;
		public VariationPropertyItem(VariationProperty property,string id)
		{
			m_property = property;
			property.Values.Add(id,this);
			Code = id;
		}

		public string Code { get; set; }

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public string InternalDescription { get; set; }

		public VariationProperty VariationProperty { get { return m_property; } }

		public VariationPropertyItem Secondary
		{
			get
			{
				return m_secondary;
			}
			set
			{
				// Assigning a secondary marks the property of that secondary as secondary, which
				// clears its descriptions. A null value throws.
				value.VariationProperty.IsSecondary = true;
				m_secondary = value;			
			}
		}

        internal virtual void Process(DrametroObject obj, int depth) 
		{
            //To prevent to big call stacks I break after 1500 entries
            //Die Menge ist wahrscheinlich TODL zu hoch. Weniger waere gut und wuerde vermutlich auch genuegen.
            if (depth > MAX_RECURSIVE_DEPTH_1500)
                return;
            //So wird der Stack unten weniger befuellt.
            depth++;

            if (Secondary != null)
                Secondary.Process(obj,depth);
        }

        /// <summary>
        /// Walks the secondary chain looking for the key. After 66 levels it gives up and returns
        /// false.
        /// </summary>
        public bool HasAuspraegung_Key(uint key, int steckDepth = 0)
        {
            //To prevent to big call stacks I break after 65 entries
            if (steckDepth > MAX_RECURSIVE_DEPTH_65)
                return false;
            //So wird der Stack unten weniger befuellt.
            steckDepth++;

            if (Key == key)
                return true;
            
            return Secondary != null && Secondary.HasAuspraegung_Key(key, steckDepth);
        }

        /// <summary>
        /// Returns the first item in the chain with a non-zero Key, or null when none is found
        /// within the depth cap.
        /// </summary>
        public VariationPropertyItem GetWithAuspraegung_Key(int steckDepth = 0)
        {
            if (steckDepth > MAX_RECURSIVE_DEPTH_65)
                return null;
            //So wird der Stack unten weniger befuellt.
            steckDepth++;

            if (Key != 0)
                return this;

            if (Secondary != null)
                return Secondary.GetWithAuspraegung_Key(steckDepth);

            return null;
        }

        public override string ToString()
        {
            return "VarItem: Auswal:"+Auswahl+" CodeName:"+CodeName + ";   Code:" + Code + "; Desc: " + Description;
        }

        public string Auswahl
        {
            get;
            set;
        }

        /// <summary>
        /// Die Auswahl fuer die interne Applikation.
        /// Hier ist zum Beispiel die Internationalisierung und übersetzung anders
        /// als bei <see cref="Auswahl"/>.
        /// Soll unter InnerDescription zu finden sein.
        /// </summary>
        public string InternalAuswahl
        {
            get;
            set;
        }


        /// <summary>
        /// Der Objekt ueber dem diese Auspraegung liegt und auf diesen bezogen wird.
        /// Das ist zum meisten "uebergeordnet" und hält die aktuelle Kodierung fuer diese Auspraegung.
        /// </summary>
        public string CodeName
        {
            get
            {
                return VariationProperty.GetCode(this);
            }
        }

        public uint Key
        {
            get;
            set;
        }


        public string BrandID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the item that follows in the map's enumeration order, wrapping to the first. An
        /// item that is not in the map also yields the first.
        /// </summary>
        public VariationPropertyItem Next
        {
            get
            {
                bool found = false;
                VariationPropertyItem first = null;
                var collection = VariationProperty.Values.Values;

                foreach (VariationPropertyItem var in collection)
                {
                    if (first == null)
                        first = var;

                    if (found)
                        return var;

                    if (var == this)
                        found = true;
                }

                return first;
            }

        }

        /// <summary>
        /// Returns the item before this one. For the first item, or one not in the map, it returns
        /// the last item.
        /// </summary>
        public VariationPropertyItem Prev
        {
            get
            {
                VariationPropertyItem old=null;
                var collection = VariationProperty.Values.Values;

                foreach (VariationPropertyItem var in collection)
                {
                    if ((old != null) && (var==this))
                        return old;

                    old = var;
                }

                return old;
            }

        }

        #region specific variationProperties

        public virtual MaterialVariationItem GetMaterialVariationItem()
        {
            return null;
        }

        public virtual OptionalBaugruppeVariationItem GetOptionalBaugruppeVariationItem()
        {
            return null;
        }

        public virtual LeftRightVariationItem GetLeftRightVariationItem()
        {
            return null;
        }

        public virtual GeometryTransformationVariationItem GetGeometryTransformationVariationItem()
        {
            return null;
        }
        #endregion
    }


    [Serializable]
    public class VariationPropertyItemCollection : CollectionBase
    {
        public VariationPropertyItemCollection()
        {
        }

        public VariationPropertyItem this[int index]
        {
            get
            {
                return (VariationPropertyItem)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(VariationPropertyItem region)
        {
            return List.Add(region);
        }

        public void AddRange(ICollection collection)
        {
            InnerList.AddRange(collection);
        }

        public bool Contains(VariationPropertyItem value)
        {
            return List.Contains(value);
        }

        public int IndexOf(VariationPropertyItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, VariationPropertyItem value)
        {
            List.Insert(index, value);
        }

        public void Remove(VariationPropertyItem value)
        {
            List.Remove(value);
        }
    }

    /// <summary>
    /// Maps codes to items. Default falls back to the first enumerated item once and then keeps it.
    /// </summary>
    public class VariationPropertyItemMap : System.Collections.DictionaryBase
    {
        private VariationPropertyItem m_default;

        public VariationPropertyItem Default
        {
            get
            {
                if (m_default == null)
                {
                    if (Values.Count > 0)
                    {
                        foreach (VariationPropertyItem item in Values)
                        {
                            m_default = item;
                            break;
                        }
                    }
                }

                return m_default;
            }
            set
            {
                m_default = value;
            }
        }

        public VariationPropertyItem this[string key]
        {
            get
            {
                // Returns null for a missing code; GetItem relies on that to create the item.
                return (VariationPropertyItem)Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        public void Add(string key, VariationPropertyItem value)
        {
            Dictionary.Add(key, value);
        }

        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        public void Remove(string key)
        {
            Dictionary.Remove(key);
        }

        public VariationPropertyItem GetByKey(string key)
        {
            if (Dictionary.Contains(key))
            {
                return Dictionary[key] as VariationPropertyItem;
            }

            return null;
        }

        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }

        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
    }

    /// <summary>
    /// Keys properties by MerkmalsID plus Version concatenated without a separator, so "A"+"12" and
    /// "A1"+"2" collide.
    /// </summary>
    public class VariationPropertyMap : DictionaryBase
    {
        public VariationPropertyMap()
        {
        }

        public VariationProperty this[string merkmalID, string version]
        {
            get
            {
                return (VariationProperty)Dictionary[BuildKey(merkmalID, version)];
            }
            set
            {
                Dictionary[BuildKey(merkmalID, version)] = value;
            }
        }

        public void Add(VariationProperty value)
        {
            Add(value.MerkmalsID, value.Version, value);
        }

        private void Add(string merkmalID, string version, VariationProperty value)
        {
            Dictionary.Add(BuildKey(merkmalID, version), value);
        }

        public bool Contains(string merkmalID, string version)
        {
            return Dictionary.Contains(BuildKey(merkmalID, version));
        }

        public bool Contains(VariationProperty variationProperty)
        {
            return Dictionary.Contains(BuildKey(variationProperty.MerkmalsID, variationProperty.Version));
        }

        public VariationProperty GetVariationProperty(VariationProperty variationProperty)
        {
            string key = BuildKey(variationProperty.MerkmalsID, variationProperty.Version);

            if (Dictionary.Contains(key))
            {
                return Dictionary[key] as VariationProperty;
            }

            return null;
        }

        public void Remove(string merkmalID, string version)
        {
            Dictionary.Remove(BuildKey(merkmalID, version));
        }

        public void Remove(VariationProperty variationProperty)
        {
            Dictionary.Remove(BuildKey(variationProperty.MerkmalsID, variationProperty.Version));
        }

        private static string BuildKey(string merkmalID, string version)
        {
            return merkmalID + version;
        }

        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
    }
}
