/*
 * Enables texture application only when the current region is a textured region with an area of at
 * least 1 and a material that has a texture. When run, it stores that material as the framework's
 * current texture.
 */
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public class ApplyTextureCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                TexturedRegion tr = Priteza.Framework.Get.CurRegion as TexturedRegion;

                if (null == tr)
                {
                    return false;
                }

                if (tr.Area.CalculateArea() < 1)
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
            // The cast relies on IsEnabled having already confirmed that CurRegion is a
            // TexturedRegion; IsAvailable mirrors IsEnabled.
            Priteza.Framework.Get.CurrentTexture = ((TexturedRegion) Priteza.Framework.Get.CurRegion).Material;
        }
    }
}
