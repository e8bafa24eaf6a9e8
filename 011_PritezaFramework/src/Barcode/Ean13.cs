using System;
using System.Drawing;
using System.Text;

namespace Priteza.Framework.Barcode
{
    /// <summary>
    /// An EAN-13 barcode made of the country, manufacturer and product codes (2, 5 and 5 digits)
    /// and the check digit computed from them. Scale multiplies the nominal module width of
    /// 0.33 mm.
    /// </summary>
    public class Ean13 : IDrawBarcodeAdapter
    {
        private const double ModuleWidthMm = 0.33;

        // Seven modules per digit, 1 for a bar: the L set of the left half; G is the reversed
        // right code and R the inverted L code.
        private static readonly string[] LCodes = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };

        // Which left digits take the G set, decided by the first digit.
        private static readonly string[] Parities = { "LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL" };

        public Ean13()
        {
            CountryCode = "00";
            ManufacturerCode = "00000";
            ProductCode = "00000";
            Scale = 1f;
        }

        public string CountryCode { get; set; }

        public string ManufacturerCode { get; set; }

        public string ProductCode { get; set; }

        public float Scale { get; set; }

        /// <summary>
        /// The 13 digits, the check digit last.
        /// </summary>
        public string GetText()
        {
            string digits = CountryCode + ManufacturerCode + ProductCode;
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                // Counted from the left, digits in even places weigh 3.
                sum += (digits[i] - '0') * (i % 2 == 0 ? 1 : 3);
            }
            return digits + (char)('0' + (10 - sum % 10) % 10);
        }

        public Image CreateBitmapForPrint(int dpi)
        {
            int moduleWidth = Math.Max(1, (int)Math.Round(ModuleWidthMm / 25.4 * dpi * Scale));
            return Draw(moduleWidth);
        }

        public Image CreateThumbnail(Size size)
        {
            Bitmap thumbnail = new Bitmap(size.Width, size.Height);
            using (Image image = Draw(1))
            using (Graphics graphics = Graphics.FromImage(thumbnail))
            {
                graphics.Clear(Color.White);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                graphics.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height));
            }
            return thumbnail;
        }

        /// <summary>
        /// The 95 modules: guard 101, six left digits, guard 01010, six right digits, guard 101.
        /// </summary>
        private string GetModules()
        {
            string text = GetText();
            string parity = Parities[text[0] - '0'];
            StringBuilder modules = new StringBuilder("101");
            for (int i = 1; i <= 6; i++)
            {
                string l = LCodes[text[i] - '0'];
                modules.Append(parity[i - 1] == 'L' ? l : Reverse(Invert(l)));
            }
            modules.Append("01010");
            for (int i = 7; i <= 12; i++)
            {
                modules.Append(Invert(LCodes[text[i] - '0']));
            }
            modules.Append("101");
            return modules.ToString();
        }

        private Image Draw(int moduleWidth)
        {
            string modules = GetModules();
            // A quiet zone of 11 modules on the left and 7 on the right, as the standard asks.
            int width = (modules.Length + 18) * moduleWidth;
            int height = Math.Max(20, width / 2);
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < modules.Length; i++)
                {
                    if (modules[i] == '1')
                    {
                        graphics.FillRectangle(Brushes.Black, (11 + i) * moduleWidth, 0, moduleWidth, height);
                    }
                }
            }
            return bitmap;
        }

        private static string Invert(string code)
        {
            StringBuilder inverted = new StringBuilder(code.Length);
            foreach (char c in code)
            {
                inverted.Append(c == '1' ? '0' : '1');
            }
            return inverted.ToString();
        }

        private static string Reverse(string code)
        {
            char[] chars = code.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }
}
