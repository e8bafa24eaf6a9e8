/*
 * Light with no fields of its own; only its scene item type differs from Light.
 */
using GalmeRel;

namespace ValvaLix.Scene3D
{
    public class PointLight : Light
    {
        #region ISceneItem

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.PointLight; }
        }

        #endregion
    }
}
