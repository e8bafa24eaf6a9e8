/*
 * Textures the current room's ceiling surface with a clone of the texture that was selected when
 * the command was created. The region step's undo goes into a cumulative command, and the command
 * does nothing when there is no current room.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ApplyCeilingTextureCommand : Command
    {
        private readonly RegionMaterial textureTile;

        public ApplyCeilingTextureCommand(string description)
          : base(description)
        {
            // Captured at construction, so a later change of the selector's current texture does
            // not change what this command applies.
            this.textureTile = (RegionMaterial)Get.TextureSelector.CurrentTexture.Clone();
        }

        private RegionMaterial TextureTile
        {
            get
            {
                return this.textureTile;
            }
        }

        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            if (curRoom == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            // When the ceiling's fill region is null, the returned cumulative command stays empty
            // instead of being DoNothing.
            Region fillRegion = ((FilledRegion)((Surface)curRoom.Ceil.Surface).MainRegion).FillRegion;
            if (fillRegion != null)
            {
                TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, fillRegion);
                ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
            }
            return undoCumulativeCommand;
        }
    }
}
