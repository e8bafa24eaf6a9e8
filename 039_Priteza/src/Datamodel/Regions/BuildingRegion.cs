/*
 * Region that holds a reference to a Building and stores it through the .NET serialization
 * constructor and GetObjectData pair.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class BuildingRegion: Region
    {
        /// <summary>
        /// Settable with no check; null is allowed and is serialized as null.
        /// </summary>
        Building m_building;

        /// <summary>
        /// The parameterless constructor leaves Building null until it is assigned.
        /// </summary>
        public BuildingRegion()
        {
        }

        public Building Building
        {
            get
            {
                return m_building;
            }
            set
            {
                m_building = value;
            }
        }

        public override Region Clone()
        {
            throw new NotImplementedException("Can't clone building region");
        }

        #region Serialization/deserialization

        protected BuildingRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key "m_building" must match the one written in GetObjectData. Renaming the field
            // is harmless, but changing the string breaks reading previously saved data.
            m_building = (Building) info.GetValue("m_building", typeof(Building));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_building", m_building);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            throw new NotImplementedException("Can't clone building region");
        }

        #endregion
    }
}
