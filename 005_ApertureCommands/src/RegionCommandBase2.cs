/*
 * Provides the shared pieces of the region menu commands. These are a default availability that
 * needs a current region, hit tests for the tile or textured region under the cursor, and a test
 * of whether a region may move within its filled parent's cosmetic list.
 */
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public abstract class RegionCommandBase2 : MenuCommand
    {
        public override bool IsAvailable => RegionCommands.GetCurrentRegion() != null;

        protected TileRegion GetTileUnderCursor()
        {
            return FindTileAt(View, CursorPosition);
        }

        /// <summary>
        /// The view argument only gates the lookup; the regions searched come from the UIManager's
        /// view mode and plane distance, not from the view passed in.
        /// </summary>
        internal static TileRegion FindTileAt(PritezaView view, Point2D point)
        {
            if (view == null)
            {
                return null;
            }

            return RegionHelpers.FindTileRegionInViews(RegionHelpers.GetRegionsInView(Priteza.Framework.Get.UIManager.ViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes), point);
        }

        protected TexturedRegion GetTexturedRegionUnderCursor()
        {
            return FindTexturedRegionAt(View, CursorPosition);
        }

        internal static TexturedRegion FindTexturedRegionAt(PritezaView view, Point2D point)
        {
            if (view == null)
            {
                return null;
            }
            return RegionHelpers.FindTexturedRegion(RegionHelpers.GetRegionsInView(Priteza.Framework.Get.UIManager.ViewMode, Priteza.Framework.Get.UIManager.DistanceBetweenPlanes), point);
        }

        protected static bool CanReorderRegion(Region region, ExportFormat direction)
        {

            if (null == region)
            {
                return false;
            }

            // A region inside a border is judged by the border's place in the list, so the
            // border's position decides the result.
            Region surface = region.ParentRegion is Priteza.Datamodel.Regions.Borders.IBorder
                ? region.ParentRegion
                : region;

            FilledRegion fr = surface.ParentRegion as FilledRegion;

            if (null == fr)
            {
                return false;
            }

            bool isFillRegion = fr.FillRegion == surface;

            int ind = fr.CosmeticRegions.IndexOf(surface);

            // For Fqj, the fill region and the last cosmetic entry are refused; with three
            // cosmetic regions, the one at index 2 gives false.
            if (direction == ExportFormat.Fqj)
            {
                if (isFillRegion || ind == fr.CosmeticRegions.Count - 1)
                {
                    return false;
                }

                Priteza.Datamodel.Regions.Borders.StraightBorder sb =
                    surface as Priteza.Datamodel.Regions.Borders.StraightBorder;

                // A straight border is scanned from the end of the list downward. Meeting a region
                // it does not depend on first gives true, while reaching the border itself first
                // gives false. With [A, sb, B, C], if sb depends on both C and B, the scan reaches
                // sb and returns false.
                if (sb != null)
                {
                    for (int i  = fr.CosmeticRegions.Count - 1; i >= 0; i--)
                    {
                        Region r = fr.CosmeticRegions[i];

                        if (r == sb)
                        {
                            return false;
                        }

                        if (false == sb.DependentRegion(r))
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
            else if (direction == ExportFormat.Fqh)
            {
                if (ind == 0)
                {
                    return false;
                }

                // For Fqh, every straight border that comes before the region is checked, and any
                // one that depends on the region gives false.
                for (int i = ind - 1; i >= 0; i--)
                {
                    Priteza.Datamodel.Regions.Borders.StraightBorder sb =
                        fr.CosmeticRegions[i] as Priteza.Datamodel.Regions.Borders.StraightBorder;

                    if (sb != null)
                    {
                        if (sb.DependentRegion(surface))
                        {

                            return false;
                        }
                    }
                }
            }

            // Any other direction value, and an Fqj region that is not a straight border, reaches
            // this true.
            return true;
        }
    }
}
