/*
 * Textures the current room's floor surface with a clone of the texture that was selected when the
 * command was created. The region step's undo is wrapped in a cumulative command, and the command
 * returns DoNothing when no room is current.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ApplyFloorTextureCommand : Command
    {
        private readonly RegionMaterial _regionTexture;

        public ApplyFloorTextureCommand(string description)
          : base(description)
        {
            // Captured at construction, so changing the selection between creating and running the
            // command has no effect.
            this._regionTexture = (RegionMaterial)Get.TextureSelector.CurrentTexture.Clone();
        }

        private RegionMaterial TextureTile
        {
            get
            {
                return this._regionTexture;
            }
        }

        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            if (curRoom == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            // A floor with a null fill region gives back an empty cumulative command, not
            // DoNothing.
            Region fillRegion = ((FilledRegion)((Surface)curRoom.Floor.Surface).MainRegion).FillRegion;
            if (fillRegion != null)
            {
                TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, fillRegion);
                ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
            }
            return undoCumulativeCommand;
        }
    }
}
