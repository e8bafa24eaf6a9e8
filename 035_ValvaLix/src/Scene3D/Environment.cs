/*
 * Base for environment scene items; its ReadImpl and WriteImpl add nothing, so only the id and
 * attribute set are streamed.
 */
using System;

namespace ValvaLix.Scene3D
{
    public class Environment : SceneItem
    {
        protected override void ReadImpl(SceneItemReader reader)
        {
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Environment; }
        }
    }
}
