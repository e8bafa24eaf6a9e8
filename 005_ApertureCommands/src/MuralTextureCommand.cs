/*
 * Base command that applies one texture material to the fill region of every face of a mural. Each
 * face is handled through its own TextureRegionCommand, and the undo steps are combined in a
 * cumulative command. Subclasses such as the top and bottom variant reuse the stored Mural and
 * RegionTexture and override DoCommand.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class MuralTextureCommand : Command
    {
        public MuralTextureCommand(string description, Mural m)
          : this(description, m, (RegionMaterial)null)
        {
            // The chained constructor first stores null, and this line then replaces it with a
            // clone of the selector's current texture.
            this.RegionTexture = (RegionMaterial)Get.TextureSelector.CurrentTexture.Clone();
        }

        public MuralTextureCommand(string description, Mural m, RegionMaterial mat)
          : base(description)
        {
            this.Mural = m;
            // A material passed in is used as it is, without cloning.
            this.RegionTexture = mat;
        }

        protected RegionMaterial RegionTexture { get; private set; }

        protected Mural Mural { get; private set; }

        protected override Command DoCommand()
        {
            if (this.Mural == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            // Every face in AllFaces is covered. Faces with a null fill region are skipped.
            foreach (Priteza.Datamodel.Architect.ConstructionFace current in (List<Priteza.Datamodel.Architect.ConstructionFace>)this.Mural.AllFaces)
            {
                if (((FilledRegion)current.Surface.MainRegion).FillRegion != null)
                {
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.RegionTexture, ((FilledRegion)current.Surface.MainRegion).FillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                }
            }
            return undoCumulativeCommand;
        }

        /// <summary>
        /// Public entry point that runs DoCommand directly and returns its undo command.
        /// </summary>
        public Command BuildCommand()
        {
            return this.DoCommand();
        }
    }
}
