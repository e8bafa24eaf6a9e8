/*
 * Puts back the geometry saved by ApplyUvwBoxMappingCommand. A material part is restored only when
 * its InternalID has a saved clone and its current geometry is an IndexedFaceSet. The command then
 * invalidates the same room objects as the apply command and returns that command, so running the
 * result maps the object again.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    internal class RestoreUvwBoxMappingCommand : Command
    {
        private readonly Dictionary<int, IndexedFaceSet> _dataToSaveBeforeExecution;
        private readonly Object3D _curObject;
        private readonly ApplyUvwBoxMappingCommand _applyUVWBoxMapping;

        public RestoreUvwBoxMappingCommand(ApplyUvwBoxMappingCommand applyUVWBoxMapping, Object3D curObject, Dictionary<int, IndexedFaceSet> dataToSaveBeforeExecution)
            : base(CommandsStrings.APPLY_UVW_BOX_MAPPING)
        {
            _curObject = curObject;
            _applyUVWBoxMapping = applyUVWBoxMapping;
            _dataToSaveBeforeExecution = dataToSaveBeforeExecution;
        }

        protected override Command DoCommand()
        {
            _curObject.ForeachMaterialObject<object>((materialObejct3D, context) =>
            {
                ExecuteGeometryOperations(materialObejct3D);
            }, null);

            RaiseRegionViewChangeEvent();
            return _applyUVWBoxMapping;
        }

        /// <summary>
        /// Invalidates the same objects, in the same way, as the apply command.
        /// </summary>
        private void RaiseRegionViewChangeEvent()
        {
            if (Get.MaterialSelector.CurSelection != null)
            {
                RoomObject curRoomObj = Get.MaterialSelector.CurSelection.AssociatedObject as RoomObject;
                if (curRoomObj != null)
                {
                    ChangeManager.Invalidate(curRoomObj, ChangeAspect.Modified);
                }
            }

            if (Get.CurRoomObject != null)
            {
                ChangeManager.Invalidate(Get.CurRoomObject, ChangeAspect.Modified);
            }
        }

        private void ExecuteGeometryOperations(MaterialObejct3D materialObejct3D)
        {
            int id = materialObejct3D.InternalID;
            // Parts with no saved entry keep their current geometry, such as those that were not
            // an IndexedFaceSet when the snapshot was taken.
            if (_dataToSaveBeforeExecution.Keys.Contains(id))
            {
                IndexedFaceSet copyOfOldData = _dataToSaveBeforeExecution[id];
                IndexedFaceSet wasObj = materialObejct3D.Geometry as IndexedFaceSet;
                if (wasObj != null)
                {
                    // Coordinates, texture coordinates, normals and indexes are all taken from the
                    // clone, so the face set does not end up mixing saved and mapped values.
                    wasObj.SetCoords(copyOfOldData.Coords);
                    wasObj.SetTexCoords(copyOfOldData.TexCoords);
                    wasObj.SetNormals(copyOfOldData.Normals);
                    wasObj.SetIndexes(copyOfOldData.Indexes);
                }
            }
        }
    }
}
