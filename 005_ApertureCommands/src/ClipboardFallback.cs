/*
 * Reads regions from the clipboard only when the region-creation type given at construction is
 * FromClipboard. ResolvePayload chooses the source by that type. GetClipboardRegions does the
 * clipboard read.
 */
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework;

namespace ApertureCommands {
    public class ClipboardFallback {
        private readonly CreateRegionType regionType;

        public ClipboardFallback(CreateRegionType regionType) {
            this.regionType = regionType;
        }
        
        public CreateRegionType RegionType => regionType;

        /// <summary>
        /// Returns null for every type except FromClipboard, and for it when the clipboard is empty.
        /// </summary>
        public RegionList ResolvePayload() {
            RegionList result;

            // Any other enum value takes the default branch, so the clipboard is never touched.
            switch (RegionType) {
                case CreateRegionType.FromClipboard:
                    result = GetClipboardRegions();
                    break;
                default:
                    result = null;
                    break;
            }

            return result;
        }
        
        private static RegionList GetClipboardRegions() {
            IClipboardData clipboardData = Clipboard.GetData();
            if (clipboardData == null) {
                return null;
            }
            // The as cast gives null rather than throwing when the clipboard holds something other
            // than a RegionList.
            return (clipboardData.Object as RegionList);
        }
    
    }
}
