/*
 * Holds a profile's basic shape ID together with its named shape parameters, and stores both
 * through custom ISerializable members. SetShapeParameters is the write path. It either updates an
 * existing IDMProfileShapeParameter or adds a new one, so each name maps to exactly one parameter.
 * The protected constructor and GetObjectData use the same two keys and must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMBasicProfile : ISerializable
    {
        /// <summary>
        /// Keyed by parameter name, and entries added through SetShapeParameters get that same
        /// name. IDMHobObject reads keys such as t1_v and b1_v from it.
        /// </summary>
        private readonly Dictionary<String, IDMProfileShapeParameter> m_shapeParameters =
            new Dictionary<string, IDMProfileShapeParameter>();

        /// <summary>
        /// Returns the live dictionary, so callers can add or change entries without going through
        /// SetShapeParameters.
        /// </summary>
        public Dictionary<String, IDMProfileShapeParameter> ShapeParameters
        {
            get { return m_shapeParameters; }
        }

        public IDMBasicProfile Clone()
        {
            return SerializationCloner.SerializationClone<IDMBasicProfile>(this);
        }

        public IDMBasicProfile(UInt32 shapeID)
        {
            CarcaseBasicShapeID = shapeID;
        }

        public UInt32 CarcaseBasicShapeID { get; private set; }

        public void SetShapeParameters(String parameterName, Double value, Boolean setAsDefault = false)
        {
            // For an existing name only Value changes unless setAsDefault is true. A new parameter
            // gets both Value and DefaultValue from its constructor, so setAsDefault makes no
            // difference there.
            if (m_shapeParameters.ContainsKey(parameterName))
            {
                m_shapeParameters[parameterName].Value = value;
                if (setAsDefault)
                {
                    m_shapeParameters[parameterName].DefaultValue = value;
                }
            }
            else
            {
                var newParam = new IDMProfileShapeParameter(parameterName, value);
                m_shapeParameters.Add(parameterName, newParam);
            }
        }

        public void SetCarcaseBasicShapeID(UInt32 value)
        {
            CarcaseBasicShapeID = value;
        }

        protected IDMBasicProfile(SerializationInfo info, StreamingContext context)
        {
            var info2 = new SerializationInfoEx(info);
            CarcaseBasicShapeID = info2.GetValue("CarcaseBasicShapeID", CarcaseBasicShapeID);
            m_shapeParameters = info2.GetValue("ShapeParameters", m_shapeParameters);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("CarcaseBasicShapeID", CarcaseBasicShapeID);
            info.AddValue("ShapeParameters", m_shapeParameters);
        }
    }
}
