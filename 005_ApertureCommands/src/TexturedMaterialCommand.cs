/*
 * Opens the fill editor for the current region when it is a visible, textured region with an area
 * of at least 1 whose material has a texture.
 */
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public class TexturedMaterialCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                // A region that is visible but not textured, or textured with a null material,
                // leaves the command disabled.
                VisibleRegion vr = RegionCommands.CurrentRegion as VisibleRegion;

                if (vr == null)
                {
                    return false;
                }

                if (vr.Area.CalculateArea() < 1)
                {
                    return false;
                }

                TexturedRegion tr = vr as TexturedRegion;
                if (null == tr)
                {
                    return false;
                }

                if (null == tr.Material)
                {
                    return false;
                }

                return tr.Material.HasTexture;
            }
        }

        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            AutoEdgeCommand.EditCurrentRegionFill();
        }
    }
}
