/*
 * Applies a box texture mapping to every material part of one 3D object and returns a command that
 * can put the old geometry back. For each part whose geometry is an IndexedFaceSet, a clone is
 * stored under the part's InternalID before TextureCoordinateBuilder rewrites that geometry in
 * place. The returned RestoreUvwBoxMappingCommand restores those clones and hands this command
 * back. Undo and redo therefore alternate between the two objects, and each repeat of this command
 * takes a fresh snapshot.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// All mapping parameters are fixed at construction, so running the command again reapplies the
    /// same offsets, scales, u, v, w and rotation.
    /// </summary>
    public class ApplyUvwBoxMappingCommand : Command
    {
        private readonly double _xOffset;
        private readonly double _yOffset;
        private readonly Object3D _curObject;
        private readonly double _xScale;
        private readonly double _yScale;
        private readonly double _zScale;
        private readonly double _u;
        private readonly double _w;
        private readonly double _v;
        private readonly double _vRotation;

        public ApplyUvwBoxMappingCommand(Object3D curObject, double xOffset, double yOffset,
                            double xScale, double yScale, double zScale,
                            double u, double v, double w,
                            double vRotation)
            : base(CommandsStrings.APPLY_UVW_BOX_MAPPING)
        {
            _curObject = curObject;
            _xOffset = xOffset;
            _yOffset = yOffset;

            _xScale = xScale;
            _yScale = yScale;
            _zScale = zScale;

            _u = u; _w = w; _v = v;
            _vRotation = vRotation;
        }

        protected override Command DoCommand()
        {
            // Keyed by InternalID and filled during the walk below. Once the walk ends, the
            // dictionary is handed to the restore command.
            Dictionary<int, IndexedFaceSet> dataToSaveBeforeExecution =
                new Dictionary<int, IndexedFaceSet>();

            _curObject.ForeachMaterialObject<object>((materialObejct3D, context) =>
            {
                FillOldData(materialObejct3D, dataToSaveBeforeExecution);
            }, null);

            // Runs only after every part has been mapped, so the invalidated objects already hold
            // the new texture coordinates.
            RaiseRegionViewChangeEvent();
            return new RestoreUvwBoxMappingCommand(this, _curObject, dataToSaveBeforeExecution);
        }

        /// <summary>
        /// Marks two objects as modified: the room object tied to the material selector's current
        /// selection, when that is a RoomObject, and the current room object. Either may be
        /// missing, and when both are the same object it is invalidated twice.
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

        private void FillOldData(MaterialObejct3D materialObejct3D, Dictionary<int, IndexedFaceSet> dataToSaveBeforeExecution)
        {
            int id = materialObejct3D.InternalID;
            IndexedFaceSet faceSet = materialObejct3D.Geometry as IndexedFaceSet;
            // Parts whose geometry is not an IndexedFaceSet are neither saved nor mapped, so the
            // restore command also leaves them untouched.
            if (faceSet != null)
            {
                // The clone is taken before mapping so the saved copy holds the unmapped data.
                // Dictionary.Add throws if two parts report the same InternalID.
                dataToSaveBeforeExecution.Add(id, (IndexedFaceSet)faceSet.Clone()); //save old geom

                TextureCoordinateBuilder.ApplyBoxMapping(faceSet,
                        _xOffset, _yOffset, _xScale, _yScale, _zScale, _u, _v, _w, _vRotation);
            }
        }
    }
}
