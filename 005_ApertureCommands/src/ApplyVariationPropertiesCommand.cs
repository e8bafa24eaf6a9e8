/*
 * Applies variation properties to several room objects as one undoable step. DoCommand runs a
 * ChangeVariationPropertiesCommand for each (object, properties) pair and adds each InvokeWithUndo
 * result to the UndoCumulativeCommand it returns.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;

namespace ApertureCommands {
    public class ApplyVariationPropertiesCommand : Command {
        /// <summary>
        /// Each pair holds the target object in Item1 and the properties to apply to it in Item2.
        /// </summary>
        private List<Tuple<RoomObject, ISanitaryVariationProperties>> items;

        public ApplyVariationPropertiesCommand(List<Tuple<RoomObject, ISanitaryVariationProperties>> items) : base("RoomObjectsVariationProperties") {
            this.items = items;
        }

        protected override Command DoCommand() {
            var directCommand = new UndoCumulativeCommand(this);
            foreach (var item in items) {
                directCommand.Add(new ChangeVariationPropertiesCommand(item.Item1, item.Item2).InvokeWithUndo(true));
            }

            return directCommand;
        }
    }
}
