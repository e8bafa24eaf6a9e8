/*
 * Converts colors between RGB and HSL, with hue, saturation and lightness as doubles on a 0 to 1
 * scale. The RGB struct holds byte channels and converts to and from System.Drawing.Color. HSL2RGB
 * returns such bytes, and HSL2RGB_float4 runs the same math but returns float channels in a
 * Float4. The two RGB2HSL overloads share one algorithm, reading either byte channels divided by
 * 255 or float channels as they are. No state is shared, so calls can come in any order.
 */
using System;
using GalmeRel;

namespace CommonClasses.MathUtil
{
    class ColorUtils
    {
        public struct RGB
        {
            /// <summary>
            /// Copies only the red, green and blue bytes and drops the alpha of the source Color.
            /// </summary>
            public RGB(System.Drawing.Color value)
            {
                this.R = value.R;
                this.G = value.G;
                this.B = value.B;
            }
            /// <summary>
            /// The three-argument FromArgb gives an opaque Color, so any alpha in the original
            /// Color is lost on a round trip.
            /// </summary>
            public static implicit operator System.Drawing.Color(RGB rgb)
            {
                System.Drawing.Color c = System.Drawing.Color.FromArgb((int)rgb.R, (int)rgb.G, (int)rgb.B);
                return c;
            }
            public static explicit operator RGB(System.Drawing.Color c)
            {

                return new RGB(c);
            }
            public byte R;
            public byte G;
            public byte B;
        }
        /// <summary>
        /// Expects h, sl and l on a 0 to 1 scale. tmp becomes the largest channel and tmp2 the
        /// smallest, and the hue decides which channel is largest and where the middle one falls
        /// between them.
        /// </summary>
        public static ColorUtils.RGB HSL2RGB(double h, double sl, double l)
        {
            double tmp = 0;
            double r = l;
            double g = l;
            double b = l;
            if (l <= 0.5)
                tmp = l * (1.0 + sl);
            else
                tmp = l + sl - l * sl;
            // When tmp is not above zero, the division in scale is skipped and all three channels
            // stay at l, which gives black when l is zero.
            if (tmp > 0)
            {
                // tmp2 = 2l - tmp makes l the midpoint of the largest and smallest channels. When
                // sl is zero, both equal l and scale is zero, so the result is gray.
                double tmp2 = l + l - tmp;
                double scale = (tmp - tmp2) / tmp;
                h = h * 6.0;
                int sextant = (int)h;
                double fract = h - sextant;
                // tmp * scale equals tmp - tmp2, so vsf is the spread times the position within
                // the sextant. mid1 rises from tmp2 toward tmp, and mid2 falls from tmp toward
                // tmp2.
                double vsf = tmp * scale * fract;
                double mid1 = tmp2 + vsf;
                double mid2 = tmp - vsf;
                // Example: h 1/12, sl 1 and l 0.5 give tmp 1, tmp2 0, sextant 0 and fract 0.5, so
                // r is 1, g is 0.5 and b is 0, which become bytes 255, 128 and 0. A sextant
                // outside 0 to 5 matches no case and leaves every channel at l.
                switch (sextant)
                {
                    case 0:r = tmp;
                        g = mid1;
                        b = tmp2;
                        break;

                    case 1:r = mid2;
                        g = tmp;
                        b = tmp2;
                        break;
                    case 2:r = tmp2;
                        g = tmp;
                        b = mid1;
                        break;
                    case 3:r = tmp2;
                        g = mid2;
                        b = tmp;
                        break;
                    case 4:r = mid1;
                        g = tmp2;
                        b = tmp;
                        break;
                    case 5:r = tmp;
                        g = tmp2;
                        b = mid2;
                        break;
                }
            }
            // Clamping to 0 to 1 keeps each product with 255 in byte range; otherwise
            // Convert.ToByte would throw OverflowException. Convert.ToByte also rounds halves to
            // even, so 127.5 becomes 128.
            if (r > 1)
            {
                r = 1.0;
            }

            if (g > 1)
            {
                g = 1.0;
            }

            if (b > 1)
            {
                b = 1.0;
            }

            if (r < 0)
            {
                r = 0;
            }

            if (g < 0)
            {
                g = 0;
            }

            if (b < 0)
            {
                b = 0;
            }


            ColorUtils.RGB rgb = new ColorUtils.RGB();
            rgb.R = Convert.ToByte((r) * 255.0);
            rgb.G = Convert.ToByte((g) * 255.0);
            rgb.B = Convert.ToByte((b) * 255.0);


            return rgb;

        }
        /// <summary>
        /// Same arithmetic as HSL2RGB, but the clamped channels stay as floats in 0 to 1 and alpha
        /// is set to 1.
        /// </summary>
        public static Float4 HSL2RGB_float4(double h, double sl, double l)
        {
            double tmp = 0;
            double r = l;
            double g = l;
            double b = l;
            if (l <= 0.5)
                tmp = l * (1.0 + sl);
            else
                tmp = l + sl - l * sl;
            if (tmp > 0)
            {
                double tmp2 = l + l - tmp;
                double scale = (tmp - tmp2) / tmp;
                h = h * 6.0;
                int sextant = (int)h;
                double fract = h - sextant;
                double vsf = tmp * scale * fract;
                double mid1 = tmp2 + vsf;
                double mid2 = tmp - vsf;
                switch (sextant)
                {
                    case 0:
                        r = tmp;
                        g = mid1;
                        b = tmp2;
                        break;

                    case 1:
                        r = mid2;
                        g = tmp;
                        b = tmp2;
                        break;
                    case 2:
                        r = tmp2;
                        g = tmp;
                        b = mid1;
                        break;
                    case 3:
                        r = tmp2;
                        g = mid2;
                        b = tmp;
                        break;
                    case 4:
                        r = mid1;
                        g = tmp2;
                        b = tmp;
                        break;
                    case 5:
                        r = tmp;
                        g = tmp2;
                        b = mid2;
                        break;
                }
            }
            Float4 res = new Float4();
            if (r > 1)
            {
                r = 1.0;
            }

            if (g > 1)
            {
                g = 1.0;
            }

            if (b > 1)
            {
                b = 1.0;
            }

            if (r < 0)
            {
                r = 0;
            }

            if (g < 0)
            {
                g = 0;
            }

            if (b < 0)
            {
                b = 0;
            }

            res.R = (float)r;
            res.G = (float)g;
            res.B = (float)b;
            res.A = 1.0f;
            return res;
        }

        /// <summary>
        /// Lightness is the mean of the largest and smallest channels. Saturation is their
        /// difference divided by their sum when l is at most 0.5, and by two minus their sum above
        /// that.
        /// </summary>
        public static void RGB2HSL(ColorUtils.RGB rgb, out double h, out double s, out double l)
        {
            double var_R = ((double)rgb.R) / 255.0;
            double var_G = ((double)rgb.G) / 255.0;
            double var_B = ((double)rgb.B) / 255.0;
            h = 0;
            s = 0;
            l = 0;
            double var_Min; double var_Max = var_Max = Math.Max(var_R, var_G);
            var_Max = Math.Max(var_Max, var_B);
            var_Min = Math.Min(var_R, var_G);
            var_Min = Math.Min(var_Min, var_B);

            l = (var_Min + var_Max) / 2;

            // Black returns with h, s and l all zero. Gray returns further down once delta is
            // zero, with h and s zero, so the divisions by delta never run for it.
            if (l <= 0)
                return;
            double delta = var_Max - var_Min;
            s = delta;
            if (s > 0)
            {
                if (l <= 0.5)
                    s = s / (var_Max + var_Min);
                else
                    s = s / (2.0 - var_Max - var_Min);
            }
            else
            {
                return;
            }
            double delta_R = (var_Max - var_R) / delta;
            double delta_G = (var_Max - var_G) / delta;
            double delta_B = (var_Max - var_B) / delta;

            // Before the division, hue lies between 0 and 6: the largest channel picks a pair of
            // sextants and the smallest picks one of them. Example: bytes 255, 128, 0 give delta_G
            // of about 0.498, so h = 1 - 0.498 = 0.502, and 0.502 / 6 is about 0.084.
            if (var_R == var_Max)
            {
                if (var_G == var_Min)
                    h = 5 + delta_B;
                else
                    h = 1 - delta_G;
            }
            else if (var_G == var_Max)
            {
                if (var_B == var_Min)
                    h = 1 + delta_R;
                else
                    h = 3 - delta_B;
            }
            else
            {
                if (var_R == var_Min)
                    h = 3 + delta_G;
                else
                    h = 5 - delta_R;
            }
            h = h / 6;
        }
        /// <summary>
        /// Same algorithm as the byte overload, but the channels are used without division by 255,
        /// so they must be on a 0 to 1 scale for the results to match.
        /// </summary>
        public static void RGB2HSL(Float4 rgb, out double h, out double s, out double l)
        {
            double var_R = rgb.R;
            double var_G = rgb.G;
            double var_B = rgb.B;
            h = 0;
            s = 0;
            l = 0;
            double var_Min; double var_Max = var_Max = Math.Max(var_R, var_G);
            var_Max = Math.Max(var_Max, var_B);
            var_Min = Math.Min(var_R, var_G);
            var_Min = Math.Min(var_Min, var_B);

            l = (var_Min + var_Max) / 2;

            if (l <= 0)
                return;
            double delta = var_Max - var_Min;
            s = delta;
            if (s > 0)
            {
                if (l <= 0.5)
                    s = s / (var_Max + var_Min);
                else
                    s = s / (2.0 - var_Max - var_Min);
            }
            else
            {
                return;
            }
            double delta_R = (var_Max - var_R) / delta;
            double delta_G = (var_Max - var_G) / delta;
            double delta_B = (var_Max - var_B) / delta;

            if (var_R == var_Max)
            {
                if (var_G == var_Min)
                    h = 5 + delta_B;
                else
                    h = 1 - delta_G;
            }
            else if (var_G == var_Max)
            {
                if (var_B == var_Min)
                    h = 1 + delta_R;
                else
                    h = 3 - delta_B;
            }
            else
            {
                if (var_R == var_Min)
                    h = 3 + delta_G;
                else
                    h = 5 - delta_R;
            }
            h = h / 6;
        }



    }
}
