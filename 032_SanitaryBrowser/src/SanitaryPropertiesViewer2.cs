using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Forms;

namespace SanitaryBrowser
{
    public partial class SanitaryPropertiesViewer2 : ISanitaryPropertiesViewer
    {
        public bool ShowProperties(RoomObject obj)
        {
            bool a;
            return ShowProperties(obj, out a);
        }


        /// <summary>
        /// Offline catalog objects are first resolved to their database entry; if that lookup finds
        /// one, the dialog edits the entry and, only on confirmation, it replaces the object's
        /// sanitary data in the room. Otherwise the object's own sanitary data is edited directly.
        /// </summary>
        public bool ShowProperties(RoomObject obj, out bool rebuildObjectPreview)
        {
            ISanitary visSanitary = null;
            if (obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Offline)
            {
                visSanitary = SanitaryDataAccess.Instance.FindDrametroObject(obj.SanitaryObject);
            }
            if (visSanitary != null)
            {
                // When the user cancels, the original sanitary object stays untouched and false is
                // returned.
                if (ShowProperties(visSanitary, out rebuildObjectPreview, true, false))
                {
                    obj.ReplaceSanitaryObject(visSanitary, true);
                    return true;
                }
            }
            else
            {
                return ShowProperties(obj.SanitaryObject, out rebuildObjectPreview, true, false);
            }
            return false;
        }
    }
}
