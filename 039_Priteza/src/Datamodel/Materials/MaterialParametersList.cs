using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Materiálový parameter. Jsou to nastavení, která ovlivňují vlastnosti materiálu.
    /// </summary>
    public sealed class MaterialParametersList: IEnumerable<MaterialParameter>, IEquatable<MaterialParametersList>, INotifyPropertyChanged
    {
        #region STATIC FIELDS, PROPERTIES
        /// <summary>
        /// Knihovna popisů materiálových parametrů.
        /// </summary>
        private static readonly MaterialParameterDescriptorLibrary s_descriptorLibrary;
        #endregion
        

        /// <summary>
        /// One entry per parameter name. A later entry with the same name overwrites an earlier
        /// one.
        /// </summary>
        private readonly Dictionary<string, MaterialParameter> m_parameters;
        

        /// <summary>
        /// The descriptor library is read once from the manager, so the manager must be ready
        /// before this type is first used.
        /// </summary>
        static MaterialParametersList()
        {
            s_descriptorLibrary = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.DescriptorLibrary;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        internal MaterialParametersList() 
        {
            m_parameters = new Dictionary<string, MaterialParameter>();
        }

        /// <summary>
        /// Konstruktor s inicializací z enumerable (kopírovací konstruktor)
        /// </summary>
        /// <param name="parameters"></param>
        internal MaterialParametersList(IEnumerable<MaterialParameter> parameters) : this()
        {
            // Parameters are shared, not copied. Duplicate names keep the last one.
            foreach(MaterialParameter p in parameters)
                m_parameters[p.Name] = p;
        }

        /// <summary>
        /// Indexed parameter value data.
        /// Still set invokes PropertyChanged event.
        /// </summary>
        /// <param name="parameterName">Name of the parameter (see <see cref="MaterialParameter.Name"/>)</param>
        public MaterialParameterValue this[string parameterName]
        {
            get
            {
                // Explicit values win. Otherwise the library default is returned. An unknown name
                // gives null, not an exception.
                if (m_parameters.ContainsKey(parameterName))
                {
                    return m_parameters[parameterName].Value;
                }
                if (s_descriptorLibrary.Contains(parameterName)) 
                {
                    return s_descriptorLibrary[parameterName].DefaultValue;
                }
                return null;
            }
            set
            {
                if (m_parameters.ContainsKey(parameterName))
                {
                    m_parameters[parameterName].Value = value;
                }
                else 
                {
                    // A new name must exist in the descriptor library, or the indexer throws.
                    m_parameters.Add(parameterName, new MaterialParameter(s_descriptorLibrary[parameterName], value));
                }

                // Raised on every set, even when the value is unchanged.
                InvokePropertyChanged(parameterName);
            }
        }

        #region IEnumerable Members
        /// <summary>
        /// Vrací enumerator pro procházení parametrů.
        /// </summary>
        /// <returns>Enumerator pro procházení parametrů.</returns>
        IEnumerator<MaterialParameter> IEnumerable<MaterialParameter>.GetEnumerator()
        {
            return m_parameters.Values.GetEnumerator();
        }

        /// <summary>
        /// Vrací enumerator pro procházení parametrů.
        /// </summary>
        /// <returns>Enumerator pro procházení parametrů.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<MaterialParameter>)this).GetEnumerator();
        }
        #endregion // IEnumerable Members
        

        /// <summary>
        /// Určuje, zda sada parametrů obsahuje (explicitně) definici pro daný parametr.
        /// 
        /// Poznámka: Návratová hodnota je \true, i když se jedná o defaultní parametr.
        /// </summary>
        /// <param name="parameterName">Jméno parametru</param>
        /// <returns>Vrací \true, pokud sada obsahuje definici parametru, jinak \false</returns>
        public bool Contains(string parameterName)
        {
            // Only explicit entries count. Names that merely have a library default give false.
            return m_parameters.ContainsKey(parameterName);
        }

        /// <summary>
        /// Vrací parametr s daným jménem. 
        /// </summary>
        /// <param name="parameterName">Jméno parametru</param>
        /// <returns>Vrací parametr s daným jménem.</returns>
        public MaterialParameter GetParamater(string parameterName)
        {
            // Throws KeyNotFoundException for a name that has no explicit entry.
            return m_parameters[parameterName];
        }

        /// <summary>
        /// Vrací počet parametrů.
        /// </summary>
        public int Count
        {
            get { return m_parameters.Count; }
        }

        /// <summary>
        ///  Vyčistí list a naplní jej kopiemi parametrů z předaného listu.
        /// </summary>
        /// <param name="list">list parametrů</param>
        internal void Assign(MaterialParametersList list)
        {
            m_parameters.Clear();

            foreach (MaterialParameter item in list)
            {
                // Copies each parameter so the two lists never share value objects. An event is
                // raised per copied parameter, but none for removed ones.
                m_parameters[item.Name] = item.Copy();
                InvokePropertyChanged(item.Name);
            }
        }


        #region IEquatable interface implementation
        
        /// <summary>
        ///  Indicates whether the current object is equal to another object of the same type. 
        /// </summary>
        /// <param name="other"> other list of parameters</param>
        /// <returns>True - if current list of materal parameters is equal to other </returns>
        public bool Equals(MaterialParametersList other) 
        {
            // Default-aware equality: a missing parameter counts as default, so {x=default} equals
            // {}. Only non-default values must match on both sides. A null other throws.
            var otherOnlyParameters = new HashSet<string>(other.m_parameters.Keys);
            foreach (var thisParameter in m_parameters.Values)
            {
                MaterialParameter otherParameter;
                bool thisIsDefault = thisParameter.IsDefault;
                // Missing in other is treated as default, and otherParameter is then null.
                bool otherIsDefault = !other.m_parameters.TryGetValue(thisParameter.Name, out otherParameter) || otherParameter.IsDefault;
                otherOnlyParameters.Remove(thisParameter.Name);
                if (thisIsDefault == false || otherIsDefault == false)
                {
                    // Exactly one side is default, so they differ. This also keeps a null
                    // otherParameter out of the Equals call below.
                    if (thisIsDefault != otherIsDefault)
                    {
                        return false;
                    }
                    if (!thisParameter.Equals(otherParameter))
                    {
                        return false;
                    }
                }
            }
            // Names only in other must all be default to keep equality symmetric.
            foreach (string parameterName in otherOnlyParameters)
            {
                if (!other.m_parameters[parameterName].IsDefault)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Implements the == operator.
        /// </summary>
        /// <param name="a">Material parameter on the left side of ==</param>
        /// <param name="b">Material parameter on the right side of ==</param>
        /// <returns>True - parameter A and B are equal, otherwise false </returns>
        public static bool operator ==(MaterialParametersList a, MaterialParametersList b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Implements the != operator.
        /// </summary>
        /// <param name="a">Material parameter on the left side of !=</param>
        /// <param name="b">Material parameter on the right side of !=</param>
        /// <returns>True - parameter A and B are different , otherwise false </returns>
        public static bool operator !=(MaterialParametersList a, MaterialParametersList b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>True - Object is equal to the current object. Otherwise False</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(MaterialParametersList))
            {
                return false;
            }

            return Equals((MaterialParametersList)obj);
        }
        #endregion

        /// <summary>
        ///  Returns a hash code combined from the values of the non-default parameters.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Only non-default values are hashed, so lists that are equal by the rule above hash
            // the same. The order of dictionary enumeration does not affect the result.
            return m_parameters.Values
                .Where(p => p.Value != null && !p.IsDefault)
                .Aggregate(0, (current, p) => unchecked(current + p.Value.GetHashCode()));
        }

        #region CONTROLING METHODS
        /// <summary>
        /// Remove parameters with default values
        /// </summary>
        public void RemoveDefault()
        {
            // Collected first because removing while enumerating the dictionary would throw.
            var toRemove = new List<MaterialParameter>();
            foreach (MaterialParameter p in m_parameters.Values)
            {
                if (p.IsDefault) toRemove.Add(p);
            }

            foreach (MaterialParameter p in toRemove)
            {
                m_parameters.Remove(p.Name);
            }
        }
        /// <summary>
        /// Remove all parameters except textures (maps).
        /// </summary>
        public void RemoveButExceptMaps()
        {
            // Keeps only texture-valued parameters. Null values are removed too.
            var toRemove = new List<MaterialParameter>();
            foreach (MaterialParameter p in m_parameters.Values)
            {
                //note: we cannot remove by template - because sometimes these removed params aren't anywhere in template, for example
                //operator RGB (in 3DMax RGB Multiply map has "RGB level" (MaterialColor p) property but textured version has "Color #2<TEX_ADV" (MaterialTexture)
                if (p.Value as MaterialTexture == null)
                {
                    toRemove.Add(p);
                }
            }

            foreach (MaterialParameter p in toRemove)
            {
                m_parameters.Remove(p.Name);
            }
        }

        /// <summary>
        /// Remove parameter with specified name
        /// </summary>
        /// <param name="parameterName"></param>
        public void Remove(string parameterName)
        {
            if (m_parameters.ContainsKey(parameterName))
            {
                m_parameters.Remove(parameterName);
            }
        }

        /// <summary>
        /// Remove parameters that are invalid, i.e. their descriptor is invalid or their value
        /// type differs from the type of the descriptor's default value.
        /// </summary>
        internal void RemoveInvalid()
        {
            var toRemove = new List<MaterialParameter>();
            foreach (MaterialParameter p in m_parameters.Values)
            {
                // A null Value or a null DefaultValue throws here. A type mismatch such as a float
                // stored under a colour descriptor is dropped.
                if (p.Descriptor.IsInvalid
                    || p.Value.GetType() != p.Descriptor.DefaultValue.GetType())
                {
                    toRemove.Add(p);
                    continue;
                }
            }
            foreach (MaterialParameter p in toRemove)
            {
                m_parameters.Remove(p.Name);
            }
        }
        #endregion // CONTROLING METHODS

        #region NOTIFY EVENTS
        /// <summary>
        /// PropertyChanged event. Implements INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoke the PropertyChanged event. Invokes even when property value was not changed.
        /// </summary>
        /// <param name="property">Changed property name</param>
        public void InvokePropertyChanged(string property)
        {
            // Reading the handler once avoids a race between the null check and the call.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion // NOTIFY EVENTS

        /// <summary>
        /// Remove all parameters
        /// </summary>
        internal void Clear()
        {
            // Raises no PropertyChanged, unlike the indexer and Assign.
            m_parameters.Clear();
        }
    }
}
