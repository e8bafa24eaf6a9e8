/*
 * Textures every wall face of the current room with a clone of the texture selected at
 * construction. The bottom face of the wall's roof bevel is included when that bevel is available.
 * All region steps collect their undo into one cumulative command, and the command returns
 * DoNothing when no room is current.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ApplyWallTextureCommand : Command
    {
        private readonly RegionMaterial _regionTexture;

        public ApplyWallTextureCommand(string description)
          : base(description)
        {
            // Cloned at construction, so every wall in the run gets the texture that was selected
            // when the command was made.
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
            foreach (WallFace current in curRoom.WallFaces)
            {
                // Wall faces whose fill region is null get no texture, but their roof bevel is
                // still considered below.
                if (((FilledRegion)current.Surface.MainRegion).FillRegion != null)
                {
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, ((FilledRegion)current.Surface.MainRegion).FillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                }
                // When the wall has an available roof bevel, its bottom face gets the same texture
                // in the same pass as the wall face.
                if (current.Wall.RoofBevel.IsAvailable)
                {
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, ((FilledRegion)current.Wall.RoofBevel.BottomFace.Surface.MainRegion).FillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                }
            }
            return undoCumulativeCommand;
        }
    }
}
