/*
 * Places another scene item in the scene with a location, rotation, world-axis rotation and
 * visibility flag. The placed item is streamed only as a reference and listed in GetDependencies
 * so it travels with the instance; WriteImpl and ReadImpl handle the reference, three Float3
 * values and the flag in the same order.
 */
using System.Collections.Generic;
using GalmeRel;

namespace ValvaLix.Scene3D
{
    public class Instance : SceneItem
    {
        /// <summary>
        /// Visible defaults to true; Item stays null until ReadImpl assigns it.
        /// </summary>
        internal Instance() 
        { 
            Visible = true; 
        }
        public Instance(SceneItem item)
            : this()
        {
            Item = item;
        }

        public SceneItem Item { get; private set; }

        #region SceneItem

        protected override void ReadImpl(SceneItemReader reader)
        {
            Item = reader.GetReadSceneItem();
            Location = Priteza.Utils.Utils.ReadFloat3(reader);
            Rotation = Priteza.Utils.Utils.ReadFloat3(reader);
            WorldAxisRotation = Priteza.Utils.Utils.ReadFloat3(reader);
            Visible = reader.ReadBoolean();
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            writer.WriteSceneItemId(Item);
            Priteza.Utils.Utils.Write(Location, writer);
            Priteza.Utils.Utils.Write(Rotation, writer);
            Priteza.Utils.Utils.Write(WorldAxisRotation, writer);
            writer.Write(Visible);
        }

        #endregion

        #region ISceneItem

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Instance; }
        }

        public Float3 Location { get; set; }
        public Float3 Rotation { get; set; }
        public Float3 WorldAxisRotation { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// Adds Item to whatever the base returns, which for SceneItem is a new empty list.
        /// </summary>
        public override List<SceneItem> GetDependencies()
        {
            var dependencies = base.GetDependencies();
            dependencies.Add(Item);
            return dependencies;
        }

        #endregion
    }
}
