/*
 * Narrows FaceViewData to wall faces: Face returns a non-null base face when it belongs to a Wall,
 * otherwise Get.CurWallFace when that face's main region is master, else null.
 */
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.ModuleCommunications
{
    public class WallFaceViewData : FaceViewData
    {
        public override ConstructionFace Face
        {
            get
            {
                var face = base.Face;
                if (face == null) return null;
                if (face.Construction is Wall) return face;
                var wallFace = Get.CurWallFace;
                if(wallFace != null) {
                    if (!wallFace.Surface.MainRegion.IsMaster)
                        return null;
                    return Get.CurWallFace;
                }

                return null;
            }
        }
    }
}
