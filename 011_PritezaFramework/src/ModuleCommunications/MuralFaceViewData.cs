/*
 * Narrows FaceViewData to the current mural face: Face returns Get.CurrentMuralFace only when its
 * surface's main region is master and the face belongs to a Mural, otherwise null.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.ModuleCommunications
{
    public class MuralFaceViewData : FaceViewData
    {
        public override ConstructionFace Face
        {
            get
            {
                var face = Get.CurrentMuralFace;
                if (face == null) return null;
                if (!face.Surface.MainRegion.IsMaster) return null;
                if (face.Construction is Mural) return face;
                return null;
            }
        }
    }
}
