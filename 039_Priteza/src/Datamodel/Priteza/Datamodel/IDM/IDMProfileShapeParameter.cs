/*
 * Represents one named shape value with optional bounds and a default, so edits can be detected
 * and limits applied. Setting From or To clamps a positive Value into that bound. The
 * serialization constructor fills the bound fields directly, so stored values come back without
 * clamping.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMProfileShapeParameter : ISerializable
    {
        private Double? m_from;
        private Double? m_to;
        public string Name { get; set; }
        public Double Value { get; set; }

        /// <summary>
        /// Set equal to Value by the public constructor, and IsModified compares the two.
        /// </summary>
        public Double DefaultValue { get; internal set; }

        public Double? From
        {
            get { return m_from; }
            set
            {
                m_from = value;
                // Clamping applies only when Value is above zero. Example: with Value 50, setting
                // From to 100 gives Value 100. Setting To to 80 afterwards gives 80, which is
                // below From, so the order of the two setters matters.
                if (Value > 0 && m_from.HasValue)
                {
                    if (m_from > Value)
                    {
                        Value = m_from.Value;
                    }
                }
            }
        }

        public Double? To
        {
            get { return m_to; }
            set
            {
                m_to = value;
                if (Value > 0 && m_to.HasValue)
                {
                    if (m_to < Value)
                    {
                        Value = m_to.Value;
                    }
                }
            }
        }

        public Double? StepSize { get; set; }

        public IDMProfileShapeParameter(string name, double value)
        {
            Name = name;
            Value = value;
            DefaultValue = value;
        }

        public bool IsModified
        {
            get
            {
                return Value != DefaultValue;
            }
        }

        public bool IsCustomModified
        {
            get;
            set;
        }

        public Boolean CanEdit()
        {
            // A lifted < with a null operand is false, so both bounds must exist. From 100 with To
            // 100 also gives false.
            return (From != null || To != null) && From < To;
        }

        public static Boolean IsVirtual(String id)
        {
            // Checks the suffix only: "t1_v" is virtual and "t1" is not. id must not be null.
            return id.EndsWith("_v");
        }

        public Boolean ContainsValue(Double size)
        {
            // True on an exact match, or when both bounds exist and size lies between them
            // inclusively. From 300 and To 900 accept 900. If either bound is null, only an exact
            // match with Value counts.
            if (Value == size)
            {
                return true;
            }

            if (From != null &&
                From <= size &&
                To != null &&
                To >= size)
            {
                return true;
            }

            return false;
        }

        protected IDMProfileShapeParameter(SerializationInfo info, StreamingContext context)
        {
            var info2 = new SerializationInfoEx(info);
            Name = info2.GetValue("Name", Name);
            Value = info2.GetValue("Value", Value);
            m_from = info2.GetValue<double?>("From", default(double?));
            m_to = info2.GetValue<double?>("To", default(double?));
            StepSize = info2.GetValue<double?>("StepSize", default(double?));
            DefaultValue = info2.GetValue("DefaultValue", DefaultValue);
            IsCustomModified = info2.GetValue("IsCustomModified",false);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Value", Value);
            info.AddValue("From",m_from);
            info.AddValue("To",m_to);
            info.AddValue("StepSize",StepSize);
            info.AddValue("DefaultValue",DefaultValue);
            info.AddValue("IsCustomModified",IsCustomModified);
        }
    }
}
