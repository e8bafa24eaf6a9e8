using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Materials;
using DralaVan;

namespace ApertureCommands
{
  public sealed partial class TextureRegionCommand : Command
		{
            /// <summary>
            /// The material is cloned when the command is built, so later changes to the caller's
            /// instance do not affect it.
            /// </summary>
            readonly RegionMaterial material;
            readonly Region region;
            readonly AffineTransform transform;


        public TextureRegionCommand(RegionMaterial material): base(CommandsStrings.TEXTURE_THE_REGION)
        {
            this.material = (RegionMaterial)material.Clone();
        }

        public TextureRegionCommand(RegionMaterial material, Region region): base(CommandsStrings.TEXTURE_THE_REGION)
        {
            this.material = (RegionMaterial)material.Clone();
            this.region = region;
        }

        /// <summary>
        /// Both transform overloads chain through the constructors that clone the material, and
        /// only then set their extra field.
        /// </summary>
        public TextureRegionCommand(RegionMaterial material, AffineTransform transform) :
            this(material)
             => this.transform = transform;
        public TextureRegionCommand(RegionMaterial material, Region region, AffineTransform transform) :
            this(material, transform)
            => this.region = region;

        RegionMaterial Material => material;
        Region Region => region;
        bool IsFillRegion { get; set; }
        internal Command RunInternal() => DoCommand();
        public Command Run() => DoCommand();
    }
}
