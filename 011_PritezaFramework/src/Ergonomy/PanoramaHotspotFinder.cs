/*
 * Turns the six cube-face images of each panorama variation into 3D hotspot meshes. Each face is
 * decoded into its own bitmap, and contours matching black are traced on it. Each contour becomes
 * a ring that is triangulated, and its points are mapped onto that face of a cube whose size is
 * the bitmap width. Every ring yields one Info/Tile Hotspot. The hotspots found replace the
 * variation descriptor's hotspot list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Framework.Panorama;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using ContourHelpers;

namespace Priteza.Framework.Ergonomy
{
    
    internal class PanoramaHotspotFinder
    {
        public PanoramaHotspotFinder()
        {
        }

        /// <summary>
        /// Processes the variations one by one, and each one's six images are loaded, traced and
        /// released before the next variation starts.
        /// </summary>
        public void FindHotpotsInPanoramaFile(PanoramaFile panoramaFile, List<int> hotspotIDList)
        {
            foreach (PanoramaVariation panoramaVariation in panoramaFile.Variations)
            {
                // Z varianty panoramatu si pak ziskam hotspots.
                List<Hotspot> hotspots = FindHotspots(panoramaVariation.GetImages());
                // The previous list is overwritten, even with an empty one when no contour is
                // found on any face.
                panoramaVariation.Descriptor.Hotspots = hotspots;

            }

        }




        /// <summary>
        /// Faces are handled in the fixed order Back, Bottom, Front, Left, Right, Top, so hotspots
        /// come out grouped by face in that order.
        /// </summary>
        private List<Hotspot> FindHotspots(PanoramaImagesSet panoramaImagesSet)
        {
            List<Hotspot> hotspots = new List<Hotspot>();

            ContourFinder contourFinder = new ContourFinder();

            List<Tuple<Bitmap, HotspotFace>> bitmapsAndFaces = new List<Tuple<Bitmap, HotspotFace>>();
            // Each face is decoded into a Bitmap, and all six are disposed after tracing.
            Tuple<Bitmap, HotspotFace> bitmapAndBack = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Back.AsIoStream)), HotspotFace.Back);
            bitmapsAndFaces.Add(bitmapAndBack);
            Tuple<Bitmap, HotspotFace> bitmapAndBottom = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Bottom.AsIoStream)), HotspotFace.Bottom);
            bitmapsAndFaces.Add(bitmapAndBottom);
            Tuple<Bitmap, HotspotFace> bitmapAndFront = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Front.AsIoStream)), HotspotFace.Front);
            bitmapsAndFaces.Add(bitmapAndFront);
            Tuple<Bitmap, HotspotFace> bitmapAndLeft = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Left.AsIoStream)), HotspotFace.Left);
            bitmapsAndFaces.Add(bitmapAndLeft);
            Tuple<Bitmap, HotspotFace> bitmapAndRight = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Right.AsIoStream)), HotspotFace.Right);
            bitmapsAndFaces.Add(bitmapAndRight);
            Tuple<Bitmap, HotspotFace> bitmapAndTop = new Tuple<Bitmap, HotspotFace>(CopyAndDispose(Image.FromStream(panoramaImagesSet.Top.AsIoStream)), HotspotFace.Top);
            bitmapsAndFaces.Add(bitmapAndTop);

            foreach (Tuple<Bitmap, HotspotFace> bitmapAndFace in bitmapsAndFaces)
            {
                // Only regions traced against pure black (0,0,0) become hotspots; a face with no
                // such contour adds nothing.
                List<Point2DCollection> contours = contourFinder.FindContours(bitmapAndFace.Item1, Color.FromArgb(0, 0, 0));
                // Rings come back in the same order as the traced contours, so hotspots follow
                // contour order within a face.
                RingCollection rings = CreateRings(contours);
                foreach (Ring ring in rings)
                {
                    // Each ring is triangulated on its own, so one ring gives exactly one Hotspot
                    // with its own vertex and index arrays.
                    IndexedTriangleCollection triangles = Triangulation.Triangulate(ring);

                    // The bitmap width serves as the cube size, which assumes square faces; the
                    // same width is stored on the Hotspot.
                    Int16[] vertices = ToVerticesArray(triangles.Points, bitmapAndFace.Item2, bitmapAndFace.Item1.Width);
                    List<UInt16> indicesList = new List<UInt16>();
                    // Triangle corner indices refer to positions in triangles.Points, which match
                    // the order of the vertex triples built above, so they can be copied
                    // unchanged.
                    foreach (IndexedTriangle triangle in triangles)
                    {
                        indicesList.Add(triangle.P1);
                        indicesList.Add(triangle.P2);
                        indicesList.Add(triangle.P3);
                    }
                    Hotspot hotspot = new Hotspot(HotspotType.Info, HotspotObjectType.Tile, bitmapAndFace.Item2, bitmapAndFace.Item1.Width, vertices, indicesList.ToArray());
                    hotspots.Add(hotspot);
                }
            }

            // The bitmaps stay alive until every face is traced, because the loop above reads
            // their widths and pixels.
            foreach (Tuple<Bitmap, HotspotFace> bitmapAndFace in bitmapsAndFaces)
            {
                bitmapAndFace.Item1.Dispose();
            }

            return hotspots;
        }

        /// <summary>
        /// Image.FromStream ties the image to its source stream, so the pixels are copied into a
        /// new Bitmap and the decoded image is disposed right away.
        /// </summary>
        private static Bitmap CopyAndDispose(Image image)
        {
            using (image)
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Centres each 2D point on the face and places it on that face's cube plane as an Int16
        /// x,y,z triple. Example for Front with cubeSize 1024: point (100,200) gives
        /// x=100-512=-412, y=-(200-512)=312, z=-(512-22)=-490. Each cast truncates toward zero.
        /// </summary>
        private Int16[] ToVerticesArray(Point2D[] trianglesPoints, HotspotFace hotspotFace, double cubeSize)
        {

            List<Int16> vertices = new List<Int16>(trianglesPoints.Length * 3);
            switch (hotspotFace)
            {
                case HotspotFace.Back:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        Int16 x = (Int16)(-(trianglesPoints[i].X - cubeSize / 2));
                        Int16 y = (Int16)(-(trianglesPoints[i].Y - cubeSize / 2));
                        // The fixed coordinate sits 22 units inside the face plane (half-size
                        // minus 22), toward the cube centre.
                        Int16 z = (Int16)(cubeSize / 2 - 22);
                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                case HotspotFace.Bottom:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        Int16 x = (Int16)(trianglesPoints[i].X - cubeSize / 2);
                        // On the bottom face the image Y maps to Z, and the height is fixed at
                        // minus half-size plus 22.
                        Int16 y = (Int16)(-(cubeSize / 2 - 22));
                        Int16 z = (Int16)(trianglesPoints[i].Y - cubeSize / 2);

                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                case HotspotFace.Front:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        Int16 x = (Int16)(trianglesPoints[i].X - cubeSize / 2);
                        Int16 y = (Int16)(-(trianglesPoints[i].Y - cubeSize / 2));
                        Int16 z = (Int16)(-(cubeSize / 2 - 22));
                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                case HotspotFace.Left:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        // On the side faces the image X maps to Z; Left negates it and Right does
                        // not, so both faces read in the same direction around the cube.
                        Int16 x = (Int16)(-(cubeSize / 2 - 22));
                        Int16 y = (Int16)(-(trianglesPoints[i].Y - cubeSize / 2));
                        Int16 z = (Int16)(-(trianglesPoints[i].X - cubeSize / 2));
                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                case HotspotFace.Right:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        Int16 x = (Int16)(cubeSize / 2 - 22);
                        Int16 y = (Int16)(-(trianglesPoints[i].Y - cubeSize / 2));
                        Int16 z = (Int16)(trianglesPoints[i].X - cubeSize / 2);
                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                case HotspotFace.Top:
                    for (int i = 0; i < trianglesPoints.Length; i++)
                    {
                        Int16 x = (Int16)(trianglesPoints[i].X - cubeSize / 2);
                        Int16 y = (Int16)(cubeSize / 2 - 22);
                        Int16 z = (Int16)(-(trianglesPoints[i].Y - cubeSize / 2));
                        vertices.Add(x);
                        vertices.Add(y);
                        vertices.Add(z);
                    }
                    break;
                default:
                    // Reached only for a HotspotFace value that none of the six cases above
                    // handles.
                    throw new ArgumentOutOfRangeException("Unknown face");
            }
            return vertices.ToArray();
        }


        /// <summary>
        /// Builds one Ring per contour and returns them in contour order.
        /// </summary>
        private RingCollection CreateRings(List<Point2DCollection> contours)
        {
            RingCollection ringCollection = new RingCollection();
            foreach (Point2DCollection point2DCollection in contours)
            {
                // Repeated points are removed from the contour in place before it is copied, so
                // the ring handed to the triangulator does not contain them.
                RingTools.RemoveRepeatingPoints(point2DCollection, true, 1);
                Ring ring = new Ring();
                foreach (Point2D point2D in point2DCollection)
                {
                    ring.Add(point2D);
                }
                // Reversing the points flips the winding, so the ring runs opposite to the
                // direction in which the contour was traced.
                ring.Reverse();
                ringCollection.Add(ring);
            }
            return ringCollection;
        }
    }
}
