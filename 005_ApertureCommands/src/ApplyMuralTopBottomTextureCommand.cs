/*
 * Textures only the top and bottom faces of a mural, using the RegionTexture held by the
 * MuralTextureCommand base. The two-argument base constructor sets that texture to a clone of the
 * selector's current texture. Each face's undo step goes into a single cumulative command.
 */
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;

namespace ApertureCommands
{

    internal class ApplyMuralTopBottomTextureCommand : MuralTextureCommand
    {
        public ApplyMuralTopBottomTextureCommand(string description, Mural m)
          : base(description, m)
        {
        }

        protected override Command DoCommand()
        {
            // Same guard as the base class: a null mural yields DoNothing.
            if (this.Mural == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            // Top face first. A null fill region skips just this face.
            Region fillRegion1 = ((FilledRegion)this.Mural.TopFace.Surface.MainRegion).FillRegion;
            if (fillRegion1 != null)
            {
                TextureRegionCommand tilingCommand = new TextureRegionCommand(this.RegionTexture, fillRegion1);
                ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
            }
            // The bottom face is handled independently of the top, so one null region does not
            // stop the other from being textured.
            Region fillRegion2 = ((FilledRegion)this.Mural.BottomFace.Surface.MainRegion).FillRegion;
            if (fillRegion2 != null)
            {
                TextureRegionCommand tilingCommand = new TextureRegionCommand(this.RegionTexture, fillRegion2);
                ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
            }
            return undoCumulativeCommand;
        }
    }
}
