/*
 * Switches the editing mode of the work view's tool manager for a mural whose connector Z axis is
 * upright. CanExecute applies early rejections in order: a grouped group object, a missing mural,
 * Timeline mode or a room selection, a missing or tilted connector, then the explorer and
 * corner-mural cases. Anything left over returns true. The static IsMuralOnFaces is consulted only
 * for ungrouped murals in Face or Region view when the view is a BaseFaceView.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public partial class FaceMuralCommand : MuralCommandBase
    {
        #region Components

        #region Private members

        /// <summary>
        /// Optional target set by the constructor. ResetState clears it, which changes the outcome
        /// of the explorer check in CanExecute.
        /// </summary>
        private GroupObject _groupObject;
        #endregion //Private members

        public FaceMuralCommand()
        {
        }

        public FaceMuralCommand (GroupObject groupObject)
            : this()
        {
            _groupObject = groupObject;
        }

        public override void ResetState ()
        {
            base.ResetState ();
            _groupObject = null;
        }

        #region Constructors
        #endregion //Constructors
        #endregion //Components

        #region Overridden methods
        public override bool HasView
        {
            get
            {
                return View != null;
            }
        }
        public override bool CanExecute
        {
            get
            {
                if (_groupObject != null && _groupObject.Group != null)
                {
                    return false;
                }

                //only for main repertoire
                if (Get.CurMural == null || Get.UIManager.ViewMode == ViewModes.Timeline || Get.CurRoom.GetSelectedElements ().Count > 0)
                {
                    return false;
                }

                // is editable
                if (Get.CurMural.Connector == null)
                {
                    return false;
                }

                // The connector's Z axis must match the global Z axis within a tolerance of 0.01.
                // A connector tilted away from it disables the command.
                if (Get.CurMural.Connector.OrtZ.Equals (Priteza.Geom3D.Vector3D.OrtZ, 0.01) == false)
                {
                    return false;
                }

                // With the explorer active, a grouped mural is accepted only when a group object
                // was passed to the constructor.
                if (Get.UIManager.ExplorerActivated () && Get.CurMural.Group != null && _groupObject == null)
                {
                    return false;
                }

                if (Get.CurMural.Group == null)
                {
                    //if mural is corner mural or roof corner mural is changing axis is forbidden
                    if (Get.CurMural is CornerMural ||
                        Get.CurMural is RoofCornerMural)
                    {
                        return false;
                    }

                    if (Get.UIManager.ViewMode == ViewModes.Face || Get.UIManager.ViewMode == ViewModes.Region)
                    {
                        BaseFaceView __view = View as BaseFaceView;

                        if (__view != null)
                        {
                            // When the view is not a BaseFaceView, this test is skipped and the
                            // getter falls through to true.
                            return IsMuralOnFaces (Get.CurMural, __view.MuralsOnFace);
                        }
                    }
                }

                return true;
            }
        }

        public static bool IsMuralOnFaces(Mural __mural, ICollection<MuralOnFace> muralsOnFace)
        {
            // Null inputs and column murals give false. Otherwise the result is whether any
            // entry's Mural equals Get.CurMural.
            if (__mural == null || muralsOnFace == null)
            {
                return false;
            }

            if(__mural is ColumnMural)
            {
                return false;
            }

            return muralsOnFace.Any(delegate(MuralOnFace rowData)
            {
                return rowData.Mural == Get.CurMural;
            });
        }
        /// <summary>
        /// Switches the editing mode of the work view's tool manager.
        /// </summary>
        protected override void Execute()
        {
            Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
        }

        #endregion //Overridden methods
    }
}
