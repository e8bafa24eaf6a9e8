/*
 * Imports closed regions from a DXF file and prepares them for placement on the current face,
 * keeping the result in one static list. Load runs the import operation and drops empty paths. It
 * then keeps only outer regions, scales the set to fit the current face's bounding box and, in the
 * Wall view mode, mirrors it in Y. Each step works on the list the previous step left. GetRegions
 * returns that list until ClearRegions sets it to null; it is also null when the import returned
 * no list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.Util.DXF
{
    public static class DxfRegionManager
    {
        /// <summary>
        /// Shared by all callers; null before the first Load, after ClearRegions, and when the
        /// import yields no list.
        /// </summary>
        private static List<GeneralPath> Regions { get; set; }

        public static void Load(string fileName)
        {
            Regions = Get.OperationManager.Execute("void DxfImport::Read2DRegion()", fileName) as List<GeneralPath>;
            if(Regions == null)
            {
                return;
            }
            // Paths with no coordinates or no segment types are dropped before any bounds are
            // computed.
            Regions = Regions.Where(a => a.GetNumCoords() != 0 && a.GetNumTypes() != 0).ToList();
            ScaleDown();
            FitOnCurFace();
            ChangeYCoord();
        }

        private static void ScaleDown()
        {
            // Each region is replaced by the last region in list order whose bounds are strictly
            // wider and taller and which is not yet kept; a region with no such match keeps
            // itself. For example, with A at 10x10 and B at 20x20, A maps to B and B maps to
            // itself, so only B remains. Each kept region is added once.
            List<GeneralPath> regions = new List<GeneralPath>();
            foreach (GeneralPath region1 in Regions)
            {
                Rectangle2D bounds = region1.GetBounds();
                GeneralPath biggest = region1;
                foreach (GeneralPath region2 in Regions)
                {
                    Rectangle2D rect = region2.GetBounds();
                    if (rect.Width > bounds.Width && rect.Height > bounds.Height &&
                        !regions.Contains(region2))
                    {
                        biggest = region2;
                    }
                }
                if (!regions.Contains(biggest))
                {
                    regions.Add(biggest);
                }
            }
            Regions = regions;
        }

        private static void FitOnCurFace()
        {
            GeneralPath regionsCollection = new GeneralPath();
            if (Regions != null)
            {
                foreach (GeneralPath region in Regions)
                {
                    regionsCollection.Append(region, false);
                }
                // The import is first enlarged if its combined bounds are under 10 units on either
                // side.
                double mniPixel = 10d;
                Rectangle2D outerRect = regionsCollection.GetBounds2D();//gets the boundingbox of level
                List<GeneralPath> upscaledGeneralPath = new List<GeneralPath>();
                double scale = 1d;
                if (outerRect.Width < mniPixel || outerRect.Height < mniPixel)
                {
                    if (outerRect.Width > outerRect.Height)
                    {
                        // The scale comes from the smaller side: a set 2 wide by 5 tall gets 10 /
                        // 2 = 5 and becomes 10 by 25.
                        scale = mniPixel / outerRect.Height;
                    }
                    else
                    {
                        scale = mniPixel / outerRect.Width;
                    }
                    foreach (GeneralPath region13 in Regions)
                    {
                        upscaledGeneralPath.Add(region13.CreateTransformedPath(AffineTransform.GetScaleInstance(scale, scale)));
                    }
                    Regions.Clear();
                    Regions.AddRange(upscaledGeneralPath);
                    upscaledGeneralPath.Clear();
                    // outerRect is rebuilt at the scaled size and the scale reset to 1, so the
                    // fitting step below starts from the enlarged paths.
                    outerRect = new Rectangle2D(outerRect.Width * scale, outerRect.Height * scale);
                    scale = 1d;
                }
                Priteza.Geom3D.Objects3d.BoundingBox bbox = Get.CurRoom.CurrentFace.CalculateBoundingBox();
                // Each side takes the larger of two bounding box sizes, with SizeZ compared
                // against both SizeX and SizeY.
                double sizeX = bbox.SizeX > bbox.SizeZ ? bbox.SizeX : bbox.SizeZ;
                double sizeZ = bbox.SizeY > bbox.SizeZ ? bbox.SizeY : bbox.SizeZ;
                Rectangle2D boundingBox;
                if (Get.UIManager.ViewMode == ViewModes.Wall)
                {
                    boundingBox = new Rectangle2D(sizeX, sizeZ);
                    // In the Wall mode the target is turned so that it is at least as wide as it
                    // is tall.
                    if (boundingBox.Width < boundingBox.Height)
                    {
                        boundingBox = new Rectangle2D(sizeZ, sizeX);
                    }
                }
                else
                {
                    boundingBox = new Rectangle2D(sizeX, sizeZ);
                }
                // When both sides overflow, the smaller ratio is kept, so both dimensions fit.
                if (boundingBox.Width > boundingBox.Height)
                {
                    // The scale only ever shrinks, and it stays 1 when the paths already fit. For
                    // a 400 by 300 target and 800 by 300 paths, the height fits and the width
                    // gives min(1, 400 / 800) = 0.5.
                    if (outerRect.Height > boundingBox.Height)
                    {
                        scale = boundingBox.Height / outerRect.Height;
                        // A zero-sized target side would give a scale of 0; it is replaced by 1,
                        // so the paths are not collapsed.
                        if (scale == 0)
                            scale = 1;
                    }

                    if (outerRect.Width > boundingBox.Width)
                    {
                        scale = Math.Min(scale, boundingBox.Width / outerRect.Width);
                        if (scale == 0)
                            scale = 1;
                    }
                }
                else
                {
                    if (outerRect.Width > boundingBox.Width)
                    {
                        scale = boundingBox.Width / outerRect.Width;
                        if (scale == 0)
                            scale = 1;
                    }
                    if (outerRect.Height > boundingBox.Height)
                    {
                        scale = Math.Min(scale, boundingBox.Height / outerRect.Height);
                        if (scale == 0)
                            scale = 1;
                    }
                }
                // upscaledGeneralPath is emptied after any upscale, so it receives only the
                // fitted paths.
                foreach (GeneralPath region in Regions)
                {
                    upscaledGeneralPath.Add(region.CreateTransformedPath(AffineTransform.GetScaleInstance(scale, scale)));
                }
                Regions.Clear();
                Regions.AddRange(upscaledGeneralPath);
            }
        }

        private static void ChangeYCoord()
        {
            // Only the Wall view mode mirrors the regions; in other modes they stay as fitted.
            if(Get.UIManager.ViewMode == ViewModes.Wall)
            {
                List<GeneralPath> regionList = new List<GeneralPath>();
                foreach (GeneralPath gp in Regions)
                {
                    // Each path is turned into points with 1 as the last argument, then rebuilt
                    // from those points with Y negated.
                    Point2DCollection shape2dPoints = ShapeTools.CreatePointsFromShape(gp, null, 1);
                    Point2DCollection regionList2dPoints = new Point2DCollection();

                    foreach (Point2D p in shape2dPoints)
                        regionList2dPoints.Add(p.X, -p.Y);
                    regionList.Add(new GeneralPath(regionList2dPoints));
                }
                Regions.Clear();
                Regions.AddRange(regionList);
            }
        }

        public static List<GeneralPath> GetRegions()
        {
            // Returns the stored list itself rather than a copy, so changes made by the caller
            // show up in later calls.
            return Regions;
        }

        public static void ClearRegions()
        {
            Regions = null;
        }
    }
}
