using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;


namespace ApertureCommands
{
    /// <summary>
    /// Set object impact pin command
    /// </summary>
    public class PlaceImpactCommand : NamedCommand
    {
        #region Private members

        private readonly Point2D constructionPoint;
        private readonly bool doAdjustHeight;
        private readonly Impact impact;
        #endregion

        #region Constructors

        /// <summary>
        /// Create new set imapct pin command
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="impact">impact to set</param>
        /// <param name="constructionPoint">point in insertion plane to set impact</param>
        /// <param name="doAdjustHeight">adjust element height istead of connection height</param>
        public PlaceImpactCommand(string description, Impact impact, Point2D constructionPoint, bool doAdjustHeight) : base(description)
        {
            this.constructionPoint = constructionPoint;
            this.impact = impact;
            this.doAdjustHeight = doAdjustHeight;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            Impact impactToChange = impact;
            if (impactToChange == null)
            {
                return DoNothing;
            }
            // The pin is used to find the connector on the face.
            Pin pin = impactToChange.Pin;
            // if room object/impact is connected with specified height, and it shoud remain, setting pin can't change the height
            double mountingHeight = double.NaN;
            // When the element's height is adjusted and it is already connected, its mounting
            // height is kept and written back after placement.
            if (doAdjustHeight && impactToChange.Connector != null)
            {
                mountingHeight = impactToChange.MountingHeight;
            }
            // The connector is found on the current visible face at the point for this pin; it may
            // differ from the old one.
            AbstractConnector connector = PlacementCommand.FindConnectorOnFace(Get.CurrentVisibleFace, constructionPoint, pin);
            Room curRoom = EffectiveRoom;
            // The previous current object is captured for undo before the impact becomes current.
            RoomObject currentRoomObject = curRoom.RoomObjects.Current;
            impactToChange.Connector = connector;
            // The impact is added to the room before placement.
            curRoom.RoomObjects.Add(impactToChange);
            PlacementCommand.PlaceElementAt(impactToChange, constructionPoint, doAdjustHeight, null);

            if (!double.IsNaN(mountingHeight))
            {
                // NaN means no height was kept, so the placed height stays.
                impactToChange.MountingHeight = mountingHeight;
            }
            curRoom.RoomObjects.Current = impactToChange;
            Enumerator.RegisterNewInstance(impactToChange);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(impactToChange, Priteza.Framework.ModuleCommunications.ChangeAspect.ObjectAdded);
            // Updates are done right away so the new impact shows at once.
            Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
            // Undo removes the impact and makes the previous current object current again.
            return new RoomObjectRemoveCommand(this, impactToChange, currentRoomObject);
        }
        #endregion
    }
}
