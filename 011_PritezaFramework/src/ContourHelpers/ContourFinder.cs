/*
 * Traces the outlines of areas of one colour in a bitmap and returns each outline as a list of
 * pixel coordinates. FindContours hands the bitmap to findEdges, which first asks getColoredMap
 * for a copy of the pixels padded with a one-pixel white frame, so every neighbour lookup of a
 * real pixel stays inside the array. findEdges then scans the padded grid row by row. At each
 * start pixel of the wanted colour it walks the boundary through the eight neighbours, collecting
 * points and marking them in a parallel visited grid so later scanning skips traced outlines.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ContourHelpers
{
    /// <summary>
    /// Provides function for the calculation of a polygon based on a sourceBitmap 
    /// and a specyfied color. The implemenation is based on the Alogrithm of Heckbert.
    /// </summary>
    internal class ContourFinder
    {
        /// <summary>
        /// Generates a new contour based on the colors.
        /// </summary>
        /// <param name="sourceBitmap"></param>
        /// <param name="id"></param>
        public List<Priteza.Geom2D.Point2DCollection> FindContours(Bitmap sourceBitmap, Color id)
        {
            return findEdges(sourceBitmap, id);
        }

        /// <summary>
        /// Creates a color grid of the given bitmap, surrounded by a border of the given color
        /// </summary>
        /// <param name="inputBitmap"></param>
        private Color[] getColoredMap(Bitmap inputBitmap, Color id)
        {
            int width = inputBitmap.Width;
            int height = inputBitmap.Height;
            Priteza.Framework.Util.FastAccessBitmapWrapper bm = new Priteza.Framework.Util.FastAccessBitmapWrapper(inputBitmap, false);
            var pixels = new List<Color>(width * height);
            // The padded grid has stride width + 2; a 4 x 3 bitmap gives 6 x 5 = 30 cells.
            var img = new Color[(width + 2) * (height + 2)];

            for (int j = 0; j < height; ++j)
            {
                for (int i = 0; i < width; ++i)
                {
                    pixels.Add(bm.GetPixelColor(i, j));
                }
            }
            // Here j is the column and i the row, the reverse of the naming in findEdges; padded
            // cell (j, i) takes source pixel (j - 1, i - 1).
            for (int j = 0; j < width + 2; ++j)
            {
                for (int i = 0; i < height + 2; ++i)
                {
                    if (j == 0 || i == 0 || j == width + 1 || i == height + 1)
                    {
                        img[j + i * (width + 2)] = id;
                    }
                    else
                    {
                        img[j + i * (width + 2)] = pixels[(j - 1) + (i - 1) * width];
                    }

                }
            }
            return img;
        }



        /// <summary>
        /// Performs an edge detection in a color bitmap as described in the algorithm of Heckbert.
        /// </summary>
        /// <param name="inputBitmap"></param>
        private List<Priteza.Geom2D.Point2DCollection> findEdges(Bitmap inputBitmap, Color id)
        {
            int width = inputBitmap.Width;
            int height = inputBitmap.Height;
            // The frame colour is always white, whatever id is.
            Color[] image = getColoredMap(inputBitmap, Color.FromArgb(255, 255, 255));
            bool entered = false;
            int idx = 0;

            // visited starts all white; a cell is set to id once it lies on a traced outline.
            Color[] visited = new Color[(width + 2) * (height + 2)];

            for (int i = 0; i < height + 2; i++)
            {
                for (int j = 0; j < width + 2; j++)
                {
                    visited[j + i * (width + 2)] = Color.FromArgb(255, 255, 255);
                }
            }
            var pol = new Priteza.Geom2D.Point2DCollection();
            var result = new List<Priteza.Geom2D.Point2DCollection>();


            for (int i = 0; i < height + 2; ++i)
            {
                for (int j = 0; j < width + 2; ++j)
                {
                    idx = j + i * (width + 2);
                    if (visited[idx] == id && !entered)
                    {
                        entered = true;
                    }
                    else if (!(image[idx] == id & entered))
                    {
                        // Reached only when the pixel is not an id pixel inside an entered run; a
                        // non-id pixel ends the run, and an id pixel outside a run starts a new
                        // trace.
                        if (image[idx] != id & entered)
                        {
                            entered = false;

                        }
                        else if (image[idx] == id && !entered)
                        {
                            //First point 

                            visited[idx] = id;
                            // Converts the padded index back to source coordinates; with width 4
                            // (stride 6), idx 14 is row 2, column 2, which is point (1, 1) after
                            // removing the frame offset.
                            int yFirst = idx / (width + 2);
                            int xFirst = idx - (yFirst * (width + 2));
                            Priteza.Geom2D.Point2D firstPix = new Priteza.Geom2D.Point2D(xFirst - 1, yFirst - 1);

                            // A walk can pass the same pixel more than once, so each point is
                            // added only once.
                            if (!pol.Contains(firstPix))
                            {
                                pol.Add(firstPix);
                            }
                            int dir = 1;
                            int nextPix;
                            int nC;
                            int startIdx = idx;
                            int revisits = 0;
                            int cnt = 0;
                            // Each row pairs a neighbour offset in the padded grid with the
                            // direction to resume from after moving there; rows 1 to 8 are left,
                            // up-left, up, up-right, right, down-right, down, down-left, and dir
                            // indexes row dir - 1.
                            int[,] inh = { { -1, 7 }, { -3 - width, 7 }, { -width - 2, 1 }, { -1 - width, 1 }, { +1, 3 }, { +3 + width, 3 }, { +width + 2, 5 }, { +1 + width, 5 } };

                            while (true)
                            {
                                nextPix = idx + inh[dir - 1, 0];
                                nC = inh[dir - 1, 1];
                                if (image[nextPix] == id)
                                {
                                    if (nextPix == startIdx)
                                    {
                                        ++revisits;

                                        // A return to the start closes the outline when it arrives
                                        // through a row whose resume direction is 1 (left or
                                        // up-left), or after Width / 2 returns in integer
                                        // division, e.g. the fifth return for a width of 10.
                                        if (nC == 1 || revisits >= inputBitmap.Width / 2)
                                        {
                                            // Setting entered makes the scan skip the rest of this
                                            // run of id pixels in the row.
                                            entered = true;
                                            // pol is reused for the next trace, so a copy is
                                            // stored before it is cleared.
                                            var pt = pol.Clone();
                                            result.Add(pt);
                                            pol.Clear();
                                            break;
                                        }
                                    }
                                    // After a hit the search resumes from the direction given by
                                    // the table rather than restarting at 1.
                                    dir = nC;
                                    idx = nextPix;
                                    cnt = 0;
                                    visited[nextPix] = id;
                                    yFirst = nextPix / (width + 2);
                                    xFirst = nextPix - (yFirst * (width + 2));
                                    firstPix = new Priteza.Geom2D.Point2D(xFirst - 1, yFirst - 1);
                                    if (!pol.Contains(firstPix))
                                    {
                                        pol.Add(firstPix);
                                    }

                                }
                                else
                                {
                                    // Tries the next table entry, wrapping from 8 back to 1.
                                    dir = 1 + dir % 8;
                                    // Ten misses in a row, as for an isolated pixel with no
                                    // same-coloured neighbour, drop the collected points and add
                                    // no contour.
                                    if (cnt > 8)
                                    {
                                        cnt = 0;
                                        pol.Clear();
                                        break;
                                    }
                                    else
                                    {
                                        ++cnt;
                                    }
                                }


                            }
                        }

                    }
                }

            }
            return result;
        }

    }
}
