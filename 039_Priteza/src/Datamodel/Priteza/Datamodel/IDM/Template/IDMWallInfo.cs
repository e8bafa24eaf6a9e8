/*
 * Pairs an architect Wall with a Name taken from the wall's ID as text, and serializes both by
 * name. IDMKitchenRow keeps one of these to reach its wall. The constructor needs a non-null wall
 * because it reads wall.ID straight away.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Template
{
    [Serializable()]
    public class IDMWallInfo : ISerializable
    {
        public IDMWallInfo(Wall wall)
        {
            Name = wall.ID.ToString();
            Wall = wall;
        }

        public string Name { get; set; }
        public Wall Wall { get; set; }

        #region ISerializable Members

        protected IDMWallInfo(SerializationInfo info, StreamingContext context)
            : base()
        {
            SerializationInfoEx aSerInfo = new SerializationInfoEx(info);

            Name = info.GetString("Name");
            Wall = (Wall)info.GetValue("Wall", typeof(Wall));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("Wall", Wall);
        }
        #endregion
    }
}
