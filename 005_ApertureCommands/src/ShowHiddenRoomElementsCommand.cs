/*
 * Unhides every room element hidden for the current associated work mode by clearing that mode's
 * hidden list in the plan page node settings. It then refreshes in the same order as
 * HideRoomElementCommand: elevation data, calculation, default dimensions and drawing layers.
 */
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class ShowHiddenRoomElementsCommand : RoomCommandBase
    {
        public override bool IsAvailable
        {
            get
            {
                return true;
            }
        }

        public override bool IsEnabled
        {
            get
            {
                // Enabled only when at least one hidden element is reported. A null list makes the
                // comparison false, so it counts as none.
                return (OutputShell.GetHiddenRoomElements()?.Count > 0);
            }
        }

        protected override void OnInitialize()
        {
            Dictionary<Priteza.Datamodel.DraftElements.AssociatedMode, Priteza.Datamodel.Document.PlanPageNodeSettings> planPageNodeSettings = Priteza.Framework.Get.Document.PlanPageNodeSettings;

            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
            // Clears the stored list in place rather than replacing it.
            planPageNodeSettings[associated].HiddenRoomElements.Clear();
            if (View is Priteza.Framework.UI.SideElevationView)
            {
                View.Data.UpdateAll();
            }
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurDraftElement, Priteza.Framework.ModuleCommunications.ChangeAspect.Calculation);
            DraftElementCommander.CreateDefaultDimensions();
            View?.ActiveDrawingLayers.PerformParallelProjectionSettingsChanged();
        }
    }
}
