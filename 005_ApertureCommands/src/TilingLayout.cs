/*
 * Serializable record of a tiling schema, its joint settings and the tile grid angle. The three
 * readonly fields are set once, by either the normal constructor or the serialization constructor,
 * and are exposed read-only. Both serialization paths use the same three keys, so changing a key
 * on only one side would fail to load stored layouts.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling;

namespace ApertureCommands
{
    [Serializable]
    public class TilingLayout : ISerializable
    {
        private readonly TilingSchema tilingSchema;
        private readonly JointSettings jointSettings;
        private readonly double tileGridAngle;

        public TilingLayout(TilingSchema aTilingSchema, JointSettings aJointSettings, double aTileGridAngle)
        {
            tilingSchema = aTilingSchema;
            jointSettings = aJointSettings;
            tileGridAngle = aTileGridAngle;
        }

        public TilingSchema TilingSchema => tilingSchema;

        public JointSettings JointSettings => jointSettings;

        public double TileGridAngle => tileGridAngle;

        protected TilingLayout(SerializationInfo info, StreamingContext context)
        {
            tilingSchema = (TilingSchema)info.GetValue("m_tilingSchema", typeof(TilingSchema));
            jointSettings = (JointSettings)info.GetValue("m_regionJointSettings", typeof(JointSettings));
            // The angle is read as a double, matching the double written by GetObjectData.
            tileGridAngle = info.GetDouble("m_tileGridAngle");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tilingSchema", tilingSchema);
            info.AddValue("m_regionJointSettings", jointSettings);
            info.AddValue("m_tileGridAngle", tileGridAngle);
        }
    }
}
