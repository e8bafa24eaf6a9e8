using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Priteza.Utils
{
    /// <summary>
    /// A colour that covers a share of a picture: ColorRgb as Color.ToArgb gives it, ColorWeight in
    /// percent of the picture.
    /// </summary>
    public class DominantColor
    {
        public int ColorRgb { get; set; }

        public uint ColorWeight { get; set; }
    }

    /// <summary>
    /// Finds the dominant colours of a picture and the nearest colour of a fixed palette.
    /// </summary>
    public partial class PictureColorProcessor
    {
        /// <summary>The picture is read on a grid of at most this many points per side.</summary>
        private const int SampleGridSize = 100;

        private const int MaxIterations = 20;

        private readonly Dictionary<uint, int> m_palette;
        private readonly int m_colorCount;

        /// <param name="palette">palette ID to RGB (Color.ToArgb) of each palette colour</param>
        /// <param name="colorCount">how many dominant colours FindDominantColor looks for at most</param>
        public PictureColorProcessor(Dictionary<uint, int> palette, int colorCount)
        {
            m_palette = palette ?? new Dictionary<uint, int>();
            m_colorCount = Math.Max(1, colorCount);
        }

        /// <summary>
        /// Groups the picture's colours into at most colorCount clusters (k-means on a sampling
        /// grid) and returns one colour per non-empty cluster, the heaviest first.
        /// </summary>
        public List<DominantColor> FindDominantColor(Bitmap bitmap)
        {
            List<Color> samples = GetSamples(bitmap);
            if (samples.Count == 0)
            {
                return new List<DominantColor>();
            }

            // Starting centres spread over the samples ordered by brightness, so the result does not
            // depend on chance.
            List<Color> ordered = samples.OrderBy(c => c.R + c.G + c.B).ToList();
            int k = Math.Min(m_colorCount, ordered.Count);
            var centers = new double[k, 3];
            for (int i = 0; i < k; i++)
            {
                Color c = ordered[(int)((i + 0.5) * ordered.Count / k)];
                centers[i, 0] = c.R;
                centers[i, 1] = c.G;
                centers[i, 2] = c.B;
            }

            var assignment = new int[samples.Count];
            var counts = new int[k];
            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                bool changed = false;
                var sums = new double[k, 3];
                Array.Clear(counts, 0, k);
                for (int s = 0; s < samples.Count; s++)
                {
                    Color c = samples[s];
                    int best = 0;
                    double bestDistance = double.MaxValue;
                    for (int i = 0; i < k; i++)
                    {
                        double dr = c.R - centers[i, 0], dg = c.G - centers[i, 1], db = c.B - centers[i, 2];
                        double distance = dr * dr + dg * dg + db * db;
                        if (distance < bestDistance)
                        {
                            bestDistance = distance;
                            best = i;
                        }
                    }
                    if (assignment[s] != best)
                    {
                        assignment[s] = best;
                        changed = true;
                    }
                    counts[best]++;
                    sums[best, 0] += c.R;
                    sums[best, 1] += c.G;
                    sums[best, 2] += c.B;
                }
                for (int i = 0; i < k; i++)
                {
                    if (counts[i] > 0)
                    {
                        centers[i, 0] = sums[i, 0] / counts[i];
                        centers[i, 1] = sums[i, 1] / counts[i];
                        centers[i, 2] = sums[i, 2] / counts[i];
                    }
                }
                if (!changed && iteration > 0)
                {
                    break;
                }
            }

            var result = new List<DominantColor>();
            for (int i = 0; i < k; i++)
            {
                if (counts[i] == 0)
                {
                    continue;
                }
                Color color = Color.FromArgb((int)Math.Round(centers[i, 0]), (int)Math.Round(centers[i, 1]), (int)Math.Round(centers[i, 2]));
                result.Add(new DominantColor
                {
                    ColorRgb = color.ToArgb(),
                    ColorWeight = (uint)Math.Round(100.0 * counts[i] / samples.Count)
                });
            }
            return result.OrderByDescending(c => c.ColorWeight).ToList();
        }

        /// <summary>
        /// Returns the ID of the palette colour nearest to the given RGB, or 0 for an empty palette.
        /// </summary>
        public uint FillPaletteID(int colorRgb)
        {
            Color color = Color.FromArgb(colorRgb);
            uint bestID = 0;
            double bestDistance = double.MaxValue;
            foreach (KeyValuePair<uint, int> entry in m_palette)
            {
                double distance = GetColorDistance(color, Color.FromArgb(entry.Value));
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    bestID = entry.Key;
                }
            }
            return bestID;
        }

        private static List<Color> GetSamples(Bitmap bitmap)
        {
            var samples = new List<Color>();
            if (bitmap == null || bitmap.Width == 0 || bitmap.Height == 0)
            {
                return samples;
            }
            int stepX = Math.Max(1, bitmap.Width / SampleGridSize);
            int stepY = Math.Max(1, bitmap.Height / SampleGridSize);
            for (int y = 0; y < bitmap.Height; y += stepY)
            {
                for (int x = 0; x < bitmap.Width; x += stepX)
                {
                    Color c = bitmap.GetPixel(x, y);
                    // Fully transparent pixels are no part of the picture.
                    if (c.A != 0)
                    {
                        samples.Add(Color.FromArgb(c.R, c.G, c.B));
                    }
                }
            }
            return samples;
        }
    }

    /// <summary>
    /// A colour in RGB, channels 0..255.
    /// </summary>
    public class Rgb
    {
        public double R { get; set; }

        public double G { get; set; }

        public double B { get; set; }

        /// <summary>
        /// Distance of the two colours under the given comparison.
        /// </summary>
        public double Compare(Rgb other, Cie1976Comparison comparison)
        {
            return comparison.Compare(this, other);
        }
    }

    /// <summary>
    /// CIE 1976 colour difference: the Euclidean distance of the two colours in CIE L*a*b* (sRGB,
    /// D65 white).
    /// </summary>
    public class Cie1976Comparison
    {
        public double Compare(Rgb first, Rgb second)
        {
            double[] a = ToLab(first);
            double[] b = ToLab(second);
            double dl = a[0] - b[0], da = a[1] - b[1], db = a[2] - b[2];
            return Math.Sqrt(dl * dl + da * da + db * db);
        }

        private static double[] ToLab(Rgb rgb)
        {
            double r = ToLinear(rgb.R / 255.0), g = ToLinear(rgb.G / 255.0), b = ToLinear(rgb.B / 255.0);

            // sRGB to XYZ, divided by the D65 white point.
            double x = (r * 0.4124 + g * 0.3576 + b * 0.1805) / 0.95047;
            double y = (r * 0.2126 + g * 0.7152 + b * 0.0722) / 1.00000;
            double z = (r * 0.0193 + g * 0.1192 + b * 0.9505) / 1.08883;

            double fx = LabF(x), fy = LabF(y), fz = LabF(z);
            return new[] { 116 * fy - 16, 500 * (fx - fy), 200 * (fy - fz) };
        }

        private static double ToLinear(double channel)
        {
            return channel <= 0.04045 ? channel / 12.92 : Math.Pow((channel + 0.055) / 1.055, 2.4);
        }

        private static double LabF(double t)
        {
            return t > 216.0 / 24389.0 ? Math.Pow(t, 1.0 / 3.0) : (24389.0 / 27.0 * t + 16) / 116;
        }
    }
}
