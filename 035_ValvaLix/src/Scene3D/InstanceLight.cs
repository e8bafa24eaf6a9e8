/*
 * A light tied to an instance: it streams the common Light fields through the base methods first,
 * then a reference to the instance, and reports that instance as a dependency so it is streamed
 * too.
 */
using GalmeRel;
using Priteza.Datamodel.Architect.Lights;
using System.Collections.Generic;

namespace ValvaLix.Scene3D
{
    public class InstanceLight : Light
    {
        public Instance Instance { get; private set; }

        internal InstanceLight() { }
        public InstanceLight(Instance instance) { Instance = instance; }

        #region SceneItem implementation

        /// <summary>
        /// The base call must come first because WriteImpl writes the Light fields before the
        /// instance reference.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);
            Instance = (Instance)reader.GetReadSceneItem();
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);
            writer.WriteSceneItemId(Instance);
        }

        #endregion

        #region ISceneItem implementation

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.InstanceLight; }
        }

        public override List<SceneItem> GetDependencies()
        {
            var dependencies = base.GetDependencies();
            dependencies.Add(Instance);
            return dependencies;
        }

        #endregion
    }
}
