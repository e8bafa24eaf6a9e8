using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Connects idm objects
    /// </summary>
    internal class ConnectObjectsCommand : Command
    {
        /// <summary>
        /// List of connected idm objects to left or right side of the target object
        /// </summary>
        List<IDMObject> mIDMObjects;

        /// <summary>
        /// Object to be connected
        /// </summary>
        IDMObject mTarget;

        /// <summary>
        /// Creates command
        /// </summary>
        /// <param name="idmObjects">List of connected idm objects to left or right side of the target object</param>
        /// <param name="target">Object to be connected</param>
        public ConnectObjectsCommand(List<IDMObject> idmObjects, IDMObject target) : base("Connect objects")
        {
            this.mIDMObjects = idmObjects;
            this.mTarget = target;
        }

        /// <summary>
        /// Creates disconnect command as undo alternative if connection is made
        /// </summary>
        /// <returns>Undo command if connected, in other case DoNothing</returns>
        protected override Command DoCommand()
        {
            // Connecting is idempotent: an object already in the list gives DoNothing, so no undo
            // step is recorded.
            if (mIDMObjects.Contains(mTarget))
            {
                return Command.DoNothing;
            }

            // The returned disconnect command is the undo, working on the same list instance so
            // undo removes exactly this entry.
            mIDMObjects.Add(mTarget);
            return new DisconnectObjectsCommand(mIDMObjects, mTarget);
        }
    }

}
