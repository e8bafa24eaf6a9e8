/*
 * Hides one room element, or all children of its group, for the current associated work mode. It
 * writes the hidden list into that mode's plan page node settings, then refreshes: elevation data,
 * calculation, default dimensions and drawing layers. The element comes from the constructor and
 * is cleared by Reset, after which IsEnabled and IsAvailable turn false.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    internal class HideRoomElementCommand : RoomCommandBase
    {
        private RoomElement roomElement;

        public HideRoomElementCommand()
        {
        }

        public HideRoomElementCommand(RoomElement roomElement)
        {
            this.roomElement = roomElement;
        }

        public override bool IsEnabled
        {
            get { return roomElement != null; }
        }

        protected override void OnInitialize()
        {
            HideElement(roomElement);
        }

        public override void Reset()
        {
            base.Reset();
            roomElement = null;
        }

        public override bool IsAvailable
        {
            get { return (roomElement != null); }
        }

        void HideElement(Priteza.Datamodel.Architect.RoomElement element)
        {
            Priteza.Datamodel.DraftElements.AssociatedMode associated = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
            Dictionary<Priteza.Datamodel.DraftElements.AssociatedMode, Priteza.Datamodel.Document.PlanPageNodeSettings> planPageNodeSettings = Priteza.Framework.Get.Document.PlanPageNodeSettings;


            // Starts from the elements already hidden in the room for this mode, so earlier hidden
            // elements stay hidden when the list is stored back.
            List<RoomElement> roomElementsList = Priteza.Framework.UI.Auxiliary.OutputShell.GetHiddenRoomElements(element.Room, associated);
            if (roomElementsList == null)
            {
                roomElementsList = new List<RoomElement>();
            }

            // A grouped element hides all of its group's children together.
            if (roomElement.Group != null)
            {
                foreach (RoomElement child in roomElement.Group.Children)
                {
                    roomElementsList.Add(child);
                }
            }
            else
            {
                roomElementsList.Add(element);
            }
            // Without settings for the current mode nothing is stored and no refresh runs.
            if (planPageNodeSettings.ContainsKey(associated))
            {
                planPageNodeSettings[associated].HiddenRoomElements = roomElementsList;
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
}
