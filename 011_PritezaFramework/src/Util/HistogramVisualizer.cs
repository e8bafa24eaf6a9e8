/*
 * Draws a 256-bin luminance histogram for HDR (Float4) or LDR (Color) pixels. Each public overload
 * counts pixels per intensity bin and passes the counts and the total pixel count to the private
 * pipeline. That pipeline smooths and scales a copy of the bins to the bitmap height, then
 * restores the two end bins to their raw counts. It then draws one black bar per column, a frame
 * on the top and left edges, and gauges at both edges showing how full bin 0 and bin 255 are.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using GalmeRel;
using Rectangle = System.Drawing.Rectangle;

namespace Priteza.Framework.Util
{
    public static class HistogramVisualizer
    {
        /// <summary>
        /// Gives back the same Bitmap type as the Color overload, typed as Image.
        /// </summary>
        public static Image DrawHistogramOnBitmap(IEnumerable<Float4> pixelColorList, int histogramBitmapWidth, int histogramBitmapHeight)
        {
            Bitmap result = new Bitmap(histogramBitmapWidth, histogramBitmapHeight);
            // The input is turned into an array once, so counting and binning do not enumerate it
            // twice.
            var colors = pixelColorList as Float4[] ?? pixelColorList.ToArray();
            DrawHistogramOnBitmap(CreateIntensityPixelStatisticFromHDR(colors),
                                  colors.Count(),
                                  ref result);
            return result;
        }

        public static Bitmap DrawHistogramOnBitmap(IEnumerable<Color> pixelColorList, int histogramBitmapWidth, int histogramBitmapHeight)
        {
            var result = new Bitmap(histogramBitmapWidth, histogramBitmapHeight);
            var colors = pixelColorList as Color[] ?? pixelColorList.ToArray();
            DrawHistogramOnBitmap(CreateIntensityPixelStatisticFromLDR(colors),
                                  colors.Count(),
                                  ref result);
            return result;
        }

        public static int[] CreateIntensityPixelStatisticFromLDR(Color[] pixelColorList)
        {
            var intensityStatistic = new int[256];

            foreach (Color color in pixelColorList)
            {
                var intensity = GetColorIntensity(color);
                // Each bin stops counting at 3000, so a flood of one tone cannot dwarf the rest of
                // the histogram or its edge gauge.
                if (intensityStatistic[intensity] < 3000)
                    intensityStatistic[intensity]++;
            }
            return intensityStatistic;
        }

        public static int[] CreateIntensityPixelStatisticFromHDR(IEnumerable<Float4> pixelColorList)
        {
            var intensityStatistic = new int[256];
            foreach (var color in pixelColorList)
            {
                // HDR values can fall below 0 or above 1, so the intensity is clamped into 0..255
                // before it indexes the array.
                var intensity = GetColorIntensityFromFloat4(color);
                if (intensityStatistic[intensity] < 3000)
                    intensityStatistic[intensity]++;
            }
            return intensityStatistic;
        }

        static void DrawHistogramOnBitmap(int[] intensityParameters, int pointsCount, ref Bitmap outputBitmap)
        {
            // Smoothing and scaling work on this copy, so the caller's statistic array is left
            // unchanged.
            var intensityPixelNumber = new int[intensityParameters.Count()];
            intensityParameters.CopyTo(intensityPixelNumber, 0);
            // Reads outputBitmap.Height to scale the bars, so the bitmap must already be sized.
            PrepareHistogramData(outputBitmap.Height, intensityPixelNumber);
            // The edge gauges read pixel counts; the gauges cover column 0 and bin 255 is never drawn as a bar.
            intensityPixelNumber[0] = intensityParameters[0];
            intensityPixelNumber[255] = intensityParameters[255];
            DrawHistogramData(pointsCount, outputBitmap, intensityPixelNumber);
        }
        static void DrawHistogramData(int pointsCount, Bitmap outputBitmap, int[] intensityParameters)
        {
            using (Graphics g = Graphics.FromImage(outputBitmap))
            {
                //Виділяємо область під histogram
                g.Clear(Color.Gainsboro);
                //Малюємо деліня
                for (int i = 0; i < outputBitmap.Width; i++)
                    DrawVerticalDevider(i, intensityParameters, g, outputBitmap.Height, outputBitmap.Width);
                //Малюємо обрамлення
                DrawInterpolationFrame(outputBitmap, g);
                // Виділяємо чорні та білі точки
                double maxPercent = pointsCount / 255.0 / 100;
                // maxPercent is 1% of an even share of pixels per bin, so the gauge reads the bin
                // against that share: with 25500 pixels the share is 100 and maxPercent is 1, and
                // a bin 0 holding 50 pixels fills the gauge halfway.
                var whitePoint = (int)(intensityParameters[0] / maxPercent);
                if (intensityParameters[0] > 0)
                    DrawEdgePoints(0, 0, outputBitmap.Height, whitePoint, g);

                if (intensityParameters[255] > 0)
                {
                    var blackPoint = (int)(intensityParameters[255] / maxPercent);
                    // The right gauge starts 8 pixels from the edge, which leaves room for its
                    // 7-pixel width and the one-pixel outline.
                    DrawEdgePoints(outputBitmap.Width - 8, 0, outputBitmap.Height, blackPoint, g);
                }
            }
        }
        /// <summary>
        /// Only the top and left edges are outlined; the gauges supply the other borders.
        /// </summary>
        static void DrawInterpolationFrame(Bitmap outputBitmap, Graphics g)
        {
            // top
            g.DrawLine(Pens.DarkGray, 0, 0, outputBitmap.Width, 0);
            //left
            g.DrawLine(Pens.DarkGray, 0, 0, 0, outputBitmap.Height);
        }

        /// <summary>
        /// Процент не может быть больше 100
        /// </summary>
        static void DrawEdgePoints(int xPos, int yPos, int height, int percent, Graphics g)
        {
            if (percent > 100)
                percent = 100;
            // The gauge fills rows from the bottom up, so a height of 200 and a percent of 40
            // colours 80 rows.
            var pointsToColor = (int)(height / 100.0 * percent);

            // The gauge is 7 pixels wide and spans the full height; its white fill covers whatever
            // bars were drawn beneath it.
            g.FillRectangle(Brushes.White, new Rectangle(xPos, yPos, 7, height));
            g.DrawRectangle(Pens.DarkGray, new Rectangle(xPos, yPos, 7, height));

            // i = количество закрашенных точек
            for (int i = 0; i < pointsToColor; i++)
            {
                // Row i is drawn at height - i, so row 0 is the bottom edge; the line is inset one
                // pixel on each side to stay inside the outline.
                g.DrawLine(GetColorForIntensity(i, height), xPos + 1, height - i, xPos + 7 - 1, height - i);
            }
            // A semi-transparent white stripe down the middle gives the gauge a highlight over its
            // coloured rows.
            g.DrawLine(new Pen(Color.FromArgb(130, Color.White), 4), xPos + 3, yPos + 1, xPos + 3, height - 1);
        }

        static Pen GetColorForIntensity(int intensity, int height)
        {
            //Рисуем изначально DarkGray. Если равно 100% - оставляем его, иначе рисуем цвет
            switch (intensity)
            {
                // Rows 0, 15, 30, 45 and 60, counted in pixels from the bottom, stay dark grey and
                // appear as tick marks on the gauge.
                case 0:
                case 15:
                case 30:
                case 45:
                case 60:
                    return Pens.DarkGray;
            }

            // The row is turned into a percent of the gauge height, which picks one of five colour
            // bands; percents of exactly 0, 20, 40, 60 or 80, and any of 100 or more, fall through
            // to dark grey.
            var percentOnBitmap = (int)(intensity / (height / 100.0));

            if (percentOnBitmap > 0 && percentOnBitmap < 20)
                return new Pen(Color.FromArgb(255, 80, 179, 169));
            if (percentOnBitmap > 20 && percentOnBitmap < 40)
                return new Pen(Color.FromArgb(255, 86, 162, 164));
            if (percentOnBitmap > 40 && percentOnBitmap < 60)
                return new Pen(Color.FromArgb(255, 92, 144, 160));
            if (percentOnBitmap > 60 && percentOnBitmap < 80)
                return new Pen(Color.FromArgb(255, 96, 132, 157));
            if (percentOnBitmap > 80 && percentOnBitmap < 100)
                return new Pen(Color.FromArgb(255, 102, 114, 152));

            return Pens.DarkGray;
        }

        static void DrawVerticalDevider(int x, int[] intensityParameters, Graphics g, int height, int imageWidth)
        {
            // Column x reads bin x * 255 / width, truncated; on a bitmap 512 pixels wide, column 2
            // reads bin 0 and column 3 reads bin 1.
            var temp = (int)(x*255.0/imageWidth);
            int y1 = intensityParameters[temp];
            // A bar rises y1 pixels from the bottom edge; values taller than the bitmap are
            // clipped by the drawing surface.
            g.DrawLine(Pens.Black, x, height, x, height - y1);
        }

        static void PrepareHistogramData(int imageHeight, int[] intensityParameters)
        {
            // An all-zero histogram is left as it is, which keeps Normalize from dividing by a
            // zero average.
            if (intensityParameters.Max() != 0)
            {
                FilterOutTopPeaks(intensityParameters);
                Normalize(imageHeight, intensityParameters);
            }
        }

        /// <summary>
        /// Нормализация
        /// </summary>
        /// <param name="height"></param>
        /// <param name="intensityParameters"></param>
        static void Normalize(int height, int[] intensityParameters)
        {
            int sumIntensity = 0;
            foreach (var intensity in intensityParameters)
                sumIntensity += intensity;

            double averageIntensity = sumIntensity / (double)intensityParameters.Length;
            // Scales so that the average bin becomes a quarter of the height: with a height of 200
            // and an average of 100, kNorm is 0.5 and a bin of 300 becomes 150.
            double kNorm = height / (averageIntensity * 4.0);

            for (int i = 0; i < intensityParameters.Length; i++)
                intensityParameters[i] = (int)(intensityParameters[i] * kNorm);
        }

        /// <summary>
        /// Фильтр для "выбросов"
        /// </summary>
        /// <param name="intensityParameters"></param>
        static void FilterOutTopPeaks(int[] intensityParameters)
        {
            for (int i = 0; i < intensityParameters.Length; i++)
            {
                // The check i - 1 > 0 starts smoothing at index 2, and the last index is skipped
                // too. Each pass writes in place, so the left neighbour is already smoothed when
                // it is read.
                if (i - 1 > 0 && i + 1 < intensityParameters.Length)
                    intensityParameters[i] = (intensityParameters[i - 1] +
                                              intensityParameters[i] +
                                              intensityParameters[i + 1]) / 3;
            }
        }

        public static int GetColorIntensity(Color pixel)
        {
            // The weights 0.3, 0.59 and 0.11 add up to 1, so byte channels give a truncated
            // intensity on the same 0..255 scale as the bins.
            return (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);
        }

        static int GetColorIntensityFromFloat4(Float4 pixel)
        {
            var intensity = (int)((pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11) * 255);
            if (intensity < 0) intensity = 0;
            if (intensity > 255) intensity = 255;
            return intensity;
        }
    }
}
