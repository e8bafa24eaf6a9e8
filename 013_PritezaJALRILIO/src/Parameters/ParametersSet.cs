/*
 * Keeps a named collection of typed parameters in a dictionary keyed by parameter name, each entry
 * a Parameter whose Value is one of the ParameterValue wrapper classes. Every SetParameter
 * overload and SetParameterResourceKey routes through the internal indexer. The indexer adds a new
 * Parameter for an unknown name or swaps the Value of the existing one, so a name can change type
 * by being set again through another overload. The typed getters and TryGetParameter overloads
 * read an entry back and cast its value to the wrapper they expect. TrySetParameterFromString
 * parses text into an existing entry and keeps its type; equality, hashing, enumeration, text
 * output and cloning all work over the same dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using GalmeRel;

namespace Priteza.JALRILIO.Parameters
{
    /// <summary>
    /// Set of parameters.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{ToString()}")]
    public sealed class ParametersSet : IEnumerable<Parameter>, IEquatable<ParametersSet>
    {
        public string Name { get; set; }

        #region Backing fields

        /// <summary>
        /// Uses the default string comparer, so lookups are ordinal and case-sensitive, and "Speed"
        /// and "speed" are separate parameters. The indexer setter passes the same string as the
        /// key and as Parameter.Name.
        /// </summary>
        readonly Dictionary<string, Parameter> m_parameters = new Dictionary<string, Parameter>();

        #endregion

        /// <summary>
        /// A new set starts empty and named "ParametersSet", which ToString prints as its first
        /// line.
        /// </summary>
        public ParametersSet()
        {
            Name = nameof(ParametersSet);
        }

        /// <summary>
        /// Only Clone calls this. It copies the key/Parameter pairs into a new dictionary, so
        /// adding names to one set does not touch the other, but both refer to the same Parameter
        /// objects. Name stays null here until Clone assigns it.
        /// </summary>
        private ParametersSet(IDictionary<string, Parameter> parameters)
        {
            m_parameters = new Dictionary<string, Parameter>(parameters);
        }


        internal IParameterValue this[string parameterName]
        {
            get
            {
                // Reading an unknown name gives null instead of throwing. The typed Get methods
                // then fail when they read a property through that null.
                return m_parameters.TryGetValue(parameterName, out Parameter parameter) ? parameter.Value : null;
            }

            set
            {
                // An existing entry keeps its Parameter object and only its Value is replaced,
                // with no check of the old value's type. For example, SetParameter("a", 1)
                // followed by SetParameter("a", 2f) leaves "a" holding a float.
                if (m_parameters.TryGetValue(parameterName, out Parameter parameter))
                {
                    parameter.Value = value;
                }
                else
                {
                    m_parameters.Add(parameterName, new Parameter(parameterName, value));
                }
            }
        }

        /// <summary>
        /// Reports only whether the name exists, not which value type it holds. A null name makes
        /// the dictionary throw ArgumentNullException.
        /// </summary>
        public bool Contains(string parameterName)
        {
            return m_parameters.ContainsKey(parameterName);
        }


        #region Boolean

        public void SetParameter(string name, bool value)
        {
            this[name] = new ParameterValueBoolean(value);
        }


        /// <summary>
        /// Requires the name to exist and to hold a boolean. A missing name yields null from the
        /// indexer, and reading ValueBoolean then throws NullReferenceException; a value of another
        /// type throws InvalidCastException. Every Get method below follows the same rule for its
        /// own type.
        /// </summary>
        public bool GetParameterBoolean(string name)
        {
            return ((ParameterValueBoolean)this[name]).ValueBoolean;
        }


        /// <summary>
        /// Returns false with value set to false only when the name is absent. A present name
        /// holding a non-boolean value throws InvalidCastException instead of returning false, and
        /// every TryGetParameter overload below casts the same way.
        /// </summary>
        public bool TryGetParameter(string name, out bool value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueBoolean)parameter.Value).ValueBoolean;
                return true;
            }
            else
            {
                value = false;
                return false;
            }
        }

        /// <summary>
        /// Same lookup as above, but a missing name yields the caller's defaultValue. The return
        /// value still tells whether the name was present: with no "x", the call returns false and
        /// value equals defaultValue.
        /// </summary>
        public bool TryGetParameter(string name, bool defaultValue, out bool value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueBoolean)parameter.Value).ValueBoolean;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion

        #region Integer

        public void SetParameter(string name, int value)
        {
            this[name] = new ParameterValueInteger(value);
        }


        public int GetParameterInteger(string name)
        {
            return ((ParameterValueInteger)this[name]).ValueInteger;
        }

        /// <summary>
        /// The compiler picks among the TryGetParameter overloads by the type of the out variable.
        /// Passing an int picks this overload, which throws InvalidCastException if the name holds
        /// a float.
        /// </summary>
        public bool TryGetParameter(string name, out int value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueInteger)parameter.Value).ValueInteger;
                return true;
            }
            else
            {
                value = 0;
                return false;
            }
        }

        public bool TryGetParameter(string name, int defaultValue, out int value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueInteger)parameter.Value).ValueInteger;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }



        #endregion

        #region Float

        public void SetParameter(string name, float value)
        {
            this[name] = new ParameterValueFloat(value);
        }

        /// <summary>
        /// A stored integer is not converted: after SetParameter("n", 3), this call throws
        /// InvalidCastException rather than returning 3f.
        /// </summary>
        public float GetParameterFloat(string name)
        {
            return ((ParameterValueFloat)this[name]).ValueFloat;
        }

        public bool TryGetParameter(string name, out float value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat)parameter.Value).ValueFloat;
                return true;
            }
            else
            {
                value = 0;
                return false;
            }
        }

        public bool TryGetParameter(string name, float defaultValue, out float value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat)parameter.Value).ValueFloat;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion

        #region Float2

        public void SetParameter(string name, Float2 value)
        {
            this[name] = new ParameterValueFloat2(value);
        }


        public Float2 GetParameterFloat2(string name)
        {
            return ((ParameterValueFloat2)this[name]).ValueFloat2;
        }

        public bool TryGetParameter(string name, Float2 defaultValue, out Float2 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat2)parameter.Value).ValueFloat2;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion
        #region Float3


        public void SetParameter(string name, Float3 value)
        {
            this[name] = new ParameterValueFloat3(value);
        }


        public Float3 GetParameterFloat3(string name)
        {
            return ((ParameterValueFloat3)this[name]).ValueFloat3;
        }

        public bool TryGetParameter(string name, out Float3 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat3)parameter.Value).ValueFloat3;
                return true;
            }
            else
            {
                value = default;
                return false;
            }
        }

        public bool TryGetParameter(string name, Float3 defaultValue, out Float3 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat3)parameter.Value).ValueFloat3;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion
        #region Float4

        public void SetParameter(string name, Float4 value)
        {
            this[name] = new ParameterValueFloat4(value);
        }


        public Float4 GetParameterFloat4(string name)
        {
            return ((ParameterValueFloat4)this[name]).ValueFloat4;
        }

        public bool TryGetParameter(string name, out Float4 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat4)parameter.Value).ValueFloat4;
                return true;
            }
            else
            {
                value = default;
                return false;
            }
        }

        public bool TryGetParameter(string name, Float4 defaultValue, out Float4 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat4)parameter.Value).ValueFloat4;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion
        #region Float4x4

        public void SetParameter(string name, Float4x4 value)
        {
            this[name] = new ParameterValueFloat4x4(value);
        }


        public Float4x4 GetParameterFloat4x4(string name)
        {
            return ((ParameterValueFloat4x4)this[name]).ValueFloat4x4;
        }

        public bool TryGetParameter(string name, out Float4x4 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat4x4)parameter.Value).ValueFloat4x4;
                return true;
            }
            else
            {
                value = default;
                return false;
            }
        }

        public bool TryGetParameter(string name, Float4x4 defaultValue, out Float4x4 value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueFloat4x4)parameter.Value).ValueFloat4x4;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        #endregion
        #region String

        public void SetParameter(string name, string value)
        {
            this[name] = new ParameterValueString(value);
        }


        /// <summary>
        /// A null stored string comes back as null without throwing, unlike a missing name, which
        /// throws.
        /// </summary>
        public string GetParameterString(string name)
        {
            return ((ParameterValueString)this[name]).ValueString;
        }

        /// <summary>
        /// A present name can still yield null when null was stored, so a true result with null
        /// differs from a false result with null.
        /// </summary>
        public bool TryGetParameter(string name, out string value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueString)parameter.Value).ValueString;
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        public bool TryGetParameter(string name, string defaultValue, out string value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueString)parameter.Value).ValueString;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }
        #endregion
        #region Resource Key

        /// <summary>
        /// Resource keys are strings held in their own wrapper. GetParameterString on a name set
        /// here throws InvalidCastException, and GetParameterResourceKey on a plain string
        /// parameter does too.
        /// </summary>
        public void SetParameterResourceKey(string name, string value)
        {
            this[name] = new ParameterValueResourceKey(value);
        }


        public string GetParameterResourceKey(string name)
        {
            return ((ParameterValueResourceKey)this[name]).ValueKey;
        }

        public bool TryGetParameterResourceKey(string name, out string value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueResourceKey)parameter.Value).ValueKey;
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        public bool TryGetParameterResourceKey(string name, string defaultValue, out string value)
        {
            if (m_parameters.TryGetValue(name, out Parameter parameter))
            {
                value = ((ParameterValueResourceKey)parameter.Value).ValueKey;
                return true;
            }
            else
            {
                value = defaultValue;
                return false;
            }
        }

        /// <summary>
        /// A lazy iterator over every entry whose value is a resource key, in dictionary order. It
        /// yields the keys themselves, not the parameter names. Adding a new name while it is being
        /// enumerated makes the dictionary's enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerable<string> GetAllResourceKeys()
        {
            foreach(var pair in m_parameters)
            {
                if (pair.Value.Value is ParameterValueResourceKey pvrk)
                    yield return pvrk.ValueKey;
            }
        }

        #endregion

        /// <summary>
        /// Updates an existing parameter from text and keeps its current type; it never adds a
        /// name. It returns false when the name is missing, when the text does not parse, or when
        /// the value is a Data, ResourceKey or Float4x4 wrapper, which no branch handles. On false
        /// the old value is left as it was.
        /// </summary>
        public bool TrySetParameterFromString(string parameterName, string parameterValue)
        {
            if(m_parameters.TryGetValue(parameterName, out Parameter param))
            {
                if(param.Value is ParameterValueBoolean)
                {
                    // bool.TryParse accepts "true" or "false" in any letter case; "1" and "yes"
                    // fail.
                    if(bool.TryParse(parameterValue, out bool val))
                    {
                        param.Value = new ParameterValueBoolean(val);
                        return true;
                    }
                }
                else if(param.Value is ParameterValueInteger)
                {
                    // Out-of-range text such as "3000000000" fails to parse, so the old integer
                    // stays.
                    if(int.TryParse(parameterValue, out int val))
                    {
                        param.Value = new ParameterValueInteger(val);
                        return true;
                    }
                }
                else if(param.Value is ParameterValueFloat)
                {
                    // These float parses use the current culture's number format.
                    // ParameterValueFloat.ToString, by contrast, writes invariant text.
                    if(float.TryParse(parameterValue, out float val))
                    {
                        param.Value = new ParameterValueFloat(val);
                        return true;
                    }
                }
                else if(param.Value is ParameterValueFloat2)
                {
                    // Components are split on single spaces. "1.5 2" gives two parts, but "1.5  2"
                    // with a double space gives three and is rejected. A null string throws from
                    // Split before any check.
                    string[] ps = parameterValue.Split(' ');
                    if(ps.Length == 2)
                    {
                        if(float.TryParse(ps[0], out float vx) && float.TryParse(ps[1], out float vy))
                        {
                            param.Value = new ParameterValueFloat2(new Float2(vx, vy));
                            return true;
                        }
                    }
                }
                else if(param.Value is ParameterValueFloat3)
                {
                    // Uses the same split but needs exactly three parts; "1 2 3" becomes Float3(1,
                    // 2, 3).
                    string[] ps = parameterValue.Split(' ');
                    if(ps.Length == 3)
                    {
                        if(float.TryParse(ps[0], out float vx) && float.TryParse(ps[1], out float vy) && float.TryParse(ps[2], out float vz))
                        {
                            param.Value = new ParameterValueFloat3(new Float3(vx, vy, vz));
                            return true;
                        }
                    }
                }
                else if(param.Value is ParameterValueFloat4)
                {
                    string[] ps = parameterValue.Split(' ');
                    if(ps.Length == 4)
                    {
                        // The && chain stops at the first failure, and nothing is replaced unless
                        // all four parse, so "1 2 x 4" leaves the old value.
                        if(float.TryParse(ps[0], out float vx) && float.TryParse(ps[1], out float vy) && float.TryParse(ps[2], out float vz) && float.TryParse(ps[3], out float vw))
                        {
                            param.Value = new ParameterValueFloat4(new Float4(vx, vy, vz, vw));
                            return true;
                        }
                    }
                }
                else if(param.Value is ParameterValueString)
                {
                    // Strings are taken as given with no parsing, so this branch succeeds for any
                    // text, including an empty string.
                    param.Value = new ParameterValueString(parameterValue);
                    return true;
                }
            }

            return false;
        }

        #region Common methods

        public static bool operator ==(ParametersSet a, ParametersSet b)
        {
            // Two nulls, or the same instance, are equal here. Then a single null gives false
            // before Equals runs.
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

        public static bool operator !=(ParametersSet a, ParametersSet b)
        {
            return !(a == b);
        }

        public bool Equals(ParametersSet other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Names must match, the counts must match, and every key of this set must exist in the
            // other with an equal Parameter. Equal counts plus this one-way check mean the two key
            // sets are identical. For example, {a=1} and {a=1.0f} differ, because an integer
            // wrapper and a float wrapper are never equal.
            return Name == other.Name
                && m_parameters.Count == other.m_parameters.Count
                && m_parameters.All(p => other.m_parameters.TryGetValue(p.Key, out Parameter o) && Equals(p.Value, o));
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(ParametersSet)) return false;
            return Equals((ParametersSet)obj);
        }

        public override int GetHashCode()
        {
            // Only Name and the count feed the hash, so equal sets, which share both, always hash
            // alike, while sets that differ only in values collide. The result is (17 * 23 +
            // nameHash) * 23 + count.
            var hashCode = 17;
            hashCode = hashCode * 23 + Name.GetHashCode();
            hashCode = hashCode * 23 + m_parameters.Count;
            
            return hashCode;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            // Yields the Parameter objects themselves in dictionary order, so callers can change a
            // parameter's Value through them.
            return ((IEnumerable<Parameter>)m_parameters.Values).GetEnumerator();
        }


        public override string ToString()
        {
            // Produces a block: the name line, then "{", then one tab-indented "a = 1;" line per
            // parameter, then "}". Each value is written by its own ToString, so a byte array
            // shows as "Length: 16".
            var sb = new StringBuilder();

            sb.AppendLine(Name);
            sb.AppendLine("{");
            foreach (Parameter p in this)
            {
                sb.Append("\t");
                sb.Append(p.Name);
                sb.Append(" = ");
                // StringBuilder.Append(object) writes nothing for a null value, which gives a line
                // like "a = ;".
                sb.Append(p.Value);
                sb.AppendLine(";");
            }
            sb.AppendLine("}");

            return sb.ToString();
        }

        public ParametersSet Clone()
        {
            // The clone has its own dictionary but shares the Parameter objects. Setting an
            // existing name on either set, or calling TrySetParameterFromString on it, changes
            // that Parameter's Value for both sets, while adding a new name affects only one.
            return new ParametersSet(m_parameters) { Name = Name };
        }
        #endregion
    }
}
