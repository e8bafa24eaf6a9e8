/*
 * Applies one texture material to every fill region of a half-aperture: the hollow face goes
 * first, then each construction face. Each region is handled by a TextureRegionCommand, and the
 * undo of each step is collected into one UndoCumulativeCommand. The material and texture size are
 * fixed when the command is built. The half-aperture is resolved when the command runs. On a
 * horizontally oriented aperture, each textured face's UV offset continues from the widths of the
 * faces before it, so the pattern runs on across faces.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Extensions;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Region = Priteza.Datamodel.Regions.Region;

namespace ApertureCommands
{

    internal class ApplyApertureTextureCommand : Command
    {
        private readonly RegionMaterial _regionTexture;
        private SizeF textureSize;
        private HalfAperture halfAperture;

        public ApplyApertureTextureCommand(string description)
          : this(description, (HalfAperture)null, (RegionMaterial)null, SizeF.Empty)
        {
        }

        public ApplyApertureTextureCommand(
          string description,
          HalfAperture halfAperture,
          RegionMaterial material,
          SizeF textureSize)
          : base(description)
        {
            // Takes a clone of the passed material, or of the selector's current texture when null
            // is passed, as the one-argument constructor does.
            this._regionTexture = (RegionMaterial)((Material)material == (Material)null ? Get.TextureSelector.CurrentTexture.Clone() : material.Clone());
            // An empty size, which is what the one-argument constructor passes, falls back to the
            // material's own TextureSize.
            this.textureSize = textureSize.IsEmpty ? this._regionTexture.TextureSize : textureSize;
            this.halfAperture = halfAperture;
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
            // A half-aperture given at construction is kept. Otherwise the current one is read
            // here and stored in the field, so a second run reuses it.
            if (this.halfAperture == null)
                this.halfAperture = Get.CurHalfAperture;
            HalfAperture halfAperture = this.halfAperture;
            if (halfAperture == null)
                return Command.DoNothing;
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command)this);
            if (halfAperture.HollowFace != null)
            {
                // The surface's main region must be a FilledRegion for this cast.
                Region fillRegion = ((FilledRegion)halfAperture.HollowFace.Surface.MainRegion).FillRegion;
                if (fillRegion != null)
                {
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, fillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                }
            }
            // Running total of face widths, used as the X offset of the next textured face.
            double num = 0.0;
            // Only a horizontal base plane gets accumulating offsets. Other orientations start
            // every face at offset 0.
            bool flag = this.halfAperture.Aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horisontal;
            foreach (ConstructionFace current in (List<ConstructionFace>)((Construction)halfAperture).Faces)
            {
                Region fillRegion = ((FilledRegion)current.Surface.MainRegion).FillRegion;
                if (fillRegion != null)
                {
                    // Bounds are read from the region before the texture command runs. A region
                    // without an Area uses Rectangle2D.Empty.
                    Priteza.Geom2D.Shapes.Rectangle2D bounds = fillRegion.Area == null ? Priteza.Geom2D.Shapes.Rectangle2D.Empty : fillRegion.Area.GetBounds();
                    TextureRegionCommand tilingCommand = new TextureRegionCommand(this.TextureTile, fillRegion);
                    ((CumulativeCommand)undoCumulativeCommand).Insert(tilingCommand.RunInternal());
                    // Re-reads the fill region after the texture command has run, and sets UV
                    // values only when it is now a TexturedRegion.
                    TexturedRegion mainRegion = ((FilledRegion)current.Surface.MainRegion).FillRegion as TexturedRegion;
                    if (mainRegion != null)
                    {
                        mainRegion.UVTransform.Width = (double)this.textureSize.Width;
                        mainRegion.UVTransform.Height = (double)this.textureSize.Height;
                        // Example for a horizontal aperture: textured faces 1.2 and 0.8 wide get
                        // offsets 0 and 1.2, and a third face gets 2.0. The total grows only for
                        // textured faces.
                        mainRegion.UVTransform.OffsetX = flag ? num : 0.0;
                        num += bounds.Width;
                    }
                }
            }
            return undoCumulativeCommand;
        }
    }
}
