/*
 * Maps a SanitarySizeTypes value to the matching carcase range parameter of the IDM object held by
 * an IDMObjectData.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    public class IDMSizeHelper
    {
        public static  IDMProfileShapeParameter GetIDMShapeParameter(IDMObjectData idm, SanitarySizeTypes sizeType)
        {
            // Without a basic profile null is returned before any range getter runs.
            if (idm.IDMObject.BasicProfile == null)
                return null;

            if (sizeType == SanitarySizeTypes.Width)
                return idm.IDMObject.GetCarcaseWidthRange();
            if (sizeType == SanitarySizeTypes.Height)
                return idm.IDMObject.GetCarcaseHeightRange();
            if (sizeType == SanitarySizeTypes.Thickness)
                return idm.IDMObject.GetCarcaseThicknessRange();
            // Size types other than width, height and thickness give null.
            return null;
        }
    }
}
