/*
 * Applies a clone of the selected texture to every inner face of the current roof dormer, as
 * listed by GetAllInnerFaces. Each face with a fill region is textured through its own
 * TextureRegionCommand, and all the undo steps are gathered into one cumulative command. When no
 * roof dormer is current, the command returns DoNothing.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{

    internal class ApplyDormerTextureCommand : Command
    {
        private readonly RegionMaterial _regionTexture;

        public ApplyDormerTextureCommand(string description)
          : base(description)
        {
            // Cloned when the command is created, so the texture captured then is the one applied
            // at execution.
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
            RoofDormer curRoofDormer = Get.CurRoofDormer;
            if (curRoofDormer == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            // Faces whose fill region is null are skipped. The remaining faces share the same
            // material instance.
            foreach (ConstructionFace face in (List<ConstructionFace>)curRoofDormer.GetAllInnerFaces())
            {
                Region fillRegion = ((FilledRegion)face.Surface.MainRegion).FillRegion;
                if (fillRegion != null)
                {
                    // Each region's undo result is inserted in face order, so the cumulative
                    // command can reverse every face.
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, fillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                }
            }
            return undoCumulativeCommand;
        }
    }
}
