using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Disconnects idm object from provided list of connected objects
    /// </summary>
    internal class DisconnectObjectsCommand : Command
    {
        /// <summary>
        /// List of connected idm objects to left or right side of the target object
        /// </summary>
        List<IDMObject> mIDMObjects;

        /// <summary>
        /// Object to be disconnected
        /// </summary>
        IDMObject mTarget;

        /// <summary>
        /// Creates command
        /// </summary>
        /// <param name="idmObjects">List of connected idm objects to left or right side of the target object</param>
        /// <param name="target">Object to be disconnected</param>
        public DisconnectObjectsCommand(List<IDMObject> idmObjects, IDMObject target) : base("Disonnect objects")
        {
            this.mIDMObjects = idmObjects;
            this.mTarget = target;
        }

        /// <summary>
        /// Disconnects idm object from list and retruns undo command
        /// </summary>
        /// <returns></returns>
        protected override Command DoCommand()
        {
            // Disconnecting an object not in the list is a no-op with no undo step.
            if (!mIDMObjects.Contains(mTarget))
            {
                return Command.DoNothing;
            }

            // Remove takes only the first occurrence; the returned connect command re-adds it at
            // the end, so undo may change list order.
            mIDMObjects.Remove(mTarget);
            return new ConnectObjectsCommand(mIDMObjects, mTarget);
        }
    }

}
