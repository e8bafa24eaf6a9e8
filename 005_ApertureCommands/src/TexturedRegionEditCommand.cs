/*
 * Shows the textured-region toolbar through a named RegionEditor operation, either for a region
 * given to the constructor or for the textured region under the cursor. IsEnabled and OnInitialize
 * both pick the mode by whether a target is set. Enabling needs an area of at least 1 and a
 * material with a texture. Reset drops the target, so a reused instance returns to the cursor
 * mode.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public partial class TexturedRegionEditCommand : RegionCommandBase2
    {
        /// <summary>
        /// Null selects the cursor mode in every member that reads this field.
        /// </summary>
        private TexturedRegion targetRegion;

        public TexturedRegionEditCommand()
        {
        }

        public TexturedRegionEditCommand(TexturedRegion region) : this()
        {
            targetRegion = region;
        }

        public override bool IsEnabled

        {
            get
            {
                if (null != targetRegion)
                {
                    if (targetRegion.Area.CalculateArea() < 1)
                    {
                        return false;
                    }

                    if (null == targetRegion.Material)
                    {
                        return false;
                    }

                    if (!targetRegion.Material.HasTexture)
                    {
                        return false;
                    }

                    return true;
                }

                // Without a target, enabling depends on the same cursor hit test that OnInitialize
                // later repeats.
                return FindTexturedRegionUnderCursor() != null;
            }
        }

        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            if (null != targetRegion)
            {
                ShowToolBarForRegion(targetRegion);
                return;
            }

            TexturedRegion texturedRegion;
            RegionInView regionInView;

            // The lookup uses the view's RepresentedViewMode rather than the UIManager's ViewMode,
            // and hands back both the region and the RegionInView it was found in.
            RegionHelpers.LocateTexturedRegion(RegionHelpers.GetRegionsInView(View.RepresentedViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes),
                CursorPosition,
                out texturedRegion,
                out regionInView);

            if (texturedRegion == null)
            {
                return;
            }

            // The found RegionInView and the view's inversion flag are passed along with the
            // region.
            Priteza.Framework.Get.OperationManager.Execute(
                "void RegionEditor::ShowTexturedRegionToolBar(TexturedRegion, RegionInView, bool)", texturedRegion,
                regionInView, View.IsInvertedCoordSystem);
        }

        private void ShowToolBarForRegion(TexturedRegion region)
        {
            // A target with no main region is ignored; otherwise a RegionInView is built from the
            // main region, and the inversion flag is passed as false.
            MainRegion mainRegion = ((Priteza.Datamodel.Regions.Region) region).GetMainRegion();

            if (mainRegion == null)
            {
                return;
            }

            Priteza.Framework.Get.OperationManager.Execute(
                "void RegionEditor::ShowTexturedRegionToolBar(TexturedRegion, RegionInView, bool)", region,
                new RegionInView(mainRegion), false);
        }

        /// <summary>
        /// Returns null, in this order, for no view, no region at the cursor, an area below 1, a
        /// null material or a material without a texture.
        /// </summary>
        private TexturedRegion FindTexturedRegionUnderCursor()
        {
            if (View == null)
            {
                return null;
            }

            TexturedRegion texturedRegion;
            RegionInView regionInView;

            RegionHelpers.LocateTexturedRegion(RegionHelpers.GetRegionsInView(View.RepresentedViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes),
                CursorPosition,
                out texturedRegion,
                out regionInView);

            if (texturedRegion == null)
            {
                return null;
            }

            if (texturedRegion.Area.CalculateArea() < 1)
            {
                return null;
            }

            if (null == texturedRegion.Material)
            {
                return null;
            }

            if (!texturedRegion.Material.HasTexture)
            {
                return null;
            }

            return texturedRegion;
        }

        public override void Reset()
        {
            base.Reset();
            targetRegion = null;
        }
    }
}
