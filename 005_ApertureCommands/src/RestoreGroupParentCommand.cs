/*
 * Hangs a group back under the parent group it reported when the command was built. That parent is
 * added back to the room if the room lacks it, and its location is set up again after the child is
 * attached.
 */
using Priteza.Framework.Command;
using System;
using System.Linq;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;


namespace ApertureCommands
{
    /// <summary>
    ///   Стандартна команда вставки елемента
    /// </summary>
    public class RestoreGroupParentCommand : UndoCommand
    {
        readonly GroupObject groupObject;
        readonly GroupObject parentGroup;

        public RestoreGroupParentCommand(Command parent, GroupObject group)
            : base(parent)
        {
            groupObject = group;
            // The parent is read at construction, so DoCommand restores the parent the group had
            // at that time.
            parentGroup = group.Group;
        }

        /// <summary>
        ///   Виконати дію
        /// </summary>
        /// <returns>Команда, що виконалась</returns>
        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;


            if (!curRoom.GroupObjects.Contains(parentGroup))
                curRoom.GroupObjects.Add(parentGroup);


            groupObject.SetParent(parentGroup);

            // SetupLocation(true) runs after SetParent, so it sees the group already attached.
            parentGroup.SetupLocation(true);

            return base.DoCommand();
        }
    }
}
