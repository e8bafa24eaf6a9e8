/*
 * Opens property dialogs for sanitary objects and reports whether the user confirmed. For offline
 * room objects, a replacement found through SanitaryDataAccess is edited and, if confirmed,
 * swapped into the room object; otherwise the object's own sanitary data goes to the ISanitary
 * overload. That overload picks a dialog by the object's runtime type and sets an out flag when
 * the preview needs rebuilding. Dialogs come from ServiceHub, which hands back the same instances
 * on later calls.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Forms;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace SanitaryBrowser
{
    public partial class SanitaryPropertiesViewer2 : ISanitaryPropertiesViewer
    {
        public bool ShowProperties(RoomObject obj)
        {
            // The rebuild flag is discarded, so callers of this overload only learn whether the
            // dialog was confirmed.
            bool a;
            return ShowProperties(obj, out a);
        }


        public bool ShowProperties(RoomObject obj, out bool rebuildObjectPreview)
        {
            ISanitary visSanitary = null;
            // Only offline objects are looked up; for any other database type visSanitary stays
            // null and the original object is shown.
            if (obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Offline)
            {
                visSanitary = SanitaryDataAccess.Instance.FindDrametroObject(obj.SanitaryObject);
            }
            if (visSanitary != null)
            {
                if (ShowProperties(visSanitary, out rebuildObjectPreview, true, false))
                {
                    // The replacement is swapped in only after a confirmed dialog; a cancelled
                    // dialog leaves obj unchanged and falls through to return false.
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

        /// <summary>
        /// Opens the hub's property dialog for the object's kind: kitchen (IDM) objects, SaniLib
        /// objects, and the catalogue form for the others. True when the dialog was confirmed.
        /// </summary>
        public bool ShowProperties(ISanitary sanitaryObject, out bool needRebuildObjectPreview, bool readOnlyMode = false, bool runFromBrowser = false)
        {
            needRebuildObjectPreview = false;
            if (sanitaryObject is IDMObjectData idm)
            {
                ObjectPropertiesForm2 form = ServiceHub.Instance.ObjectPropertiesForm2;
                form.SetObject(idm);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                needRebuildObjectPreview = form.ParameterChanged || form.EquipmentChanged || form.VariationChanged || form.GeneratedPartChanged;
                return true;
            }
            if (sanitaryObject is SaniObjectData sani)
            {
                SaniObjectPropertiesForm form = ServiceHub.Instance.SaniObjectPropertiesForm;
                form.IsRunFromBrowser = runFromBrowser;
                form.ShowObject(sani.SaniObject, readOnlyMode);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                needRebuildObjectPreview = form.GeometryChanged || form.MaterialChanged || form.VariationChanged;
                return true;
            }
            // This branch never sets the rebuild flag, so it stays false from the first
            // assignment.
            ServiceHub.Instance.SanitaryPropertiesForm.SetSanitaryObjects(new List<ISanitary> { sanitaryObject });
            return ServiceHub.Instance.SanitaryPropertiesForm.ShowDialog() == DialogResult.OK;
        }

        public bool ShowObjectWithoutDbProperties(RoomObject obj)
        {
            ObjectWithoutDbPropertiesDialog dialog = ServiceHub.Instance.ObjectWithoutDbPropertiesDialog;
            dialog.LoadRoomObject(obj);
            // The && short-circuits, so SaveChanges runs only after OK, and its result decides the
            // return value.
            return dialog.ShowDialog() == DialogResult.OK && dialog.SaveChanges(obj);
        }
    }
}
