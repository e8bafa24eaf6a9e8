using System.Windows.Forms;

namespace VeltaZa.Exporter
{
    /// <summary>
    /// Turns a Windows virtual-key code into the character the key types without Shift, for the
    /// engines' in-scene console; keys that type nothing give '\0'.
    /// </summary>
    internal static class WinVirtualKeyConverter
    {
        public static char Convert(int keyCode)
        {
            var key = (Keys)keyCode;
            if (key >= Keys.A && key <= Keys.Z)
                return (char)('a' + (key - Keys.A));
            if (key >= Keys.D0 && key <= Keys.D9)
                return (char)('0' + (key - Keys.D0));
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return (char)('0' + (key - Keys.NumPad0));

            switch (key)
            {
                case Keys.Space: return ' ';
                case Keys.OemMinus: return '-';
                case Keys.Oemplus: return '=';
                case Keys.Oemcomma: return ',';
                case Keys.OemPeriod: return '.';
                case Keys.OemQuestion: return '/';
                case Keys.OemSemicolon: return ';';
                case Keys.OemQuotes: return '\'';
                case Keys.OemOpenBrackets: return '[';
                case Keys.OemCloseBrackets: return ']';
                case Keys.OemPipe: return '\\';
                case Keys.Oemtilde: return '`';
                case Keys.Add: return '+';
                case Keys.Subtract: return '-';
                case Keys.Multiply: return '*';
                case Keys.Divide: return '/';
                case Keys.Decimal: return '.';
                default: return '\0';
            }
        }
    }
}
