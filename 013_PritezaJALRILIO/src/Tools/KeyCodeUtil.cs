/*
 * Compares raw integer key codes with System.Windows.Forms.Keys values so callers can test keys
 * without handling the enum. Each check is one exact equality. A code that carries modifier flags,
 * such as Keys.Tab | Keys.Shift, therefore matches none of them.
 */
namespace Priteza.JALRILIO.Tools
{
    public static class KeyCodeUtil
    {
        public static bool IsTab(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Tab;
        }

        public static bool IsOemBackslash(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Back;
        }

        public static bool IsEnter(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Enter;
        }

        public static bool IsUp(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Up;
        }

        public static bool IsDown(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Down;
        }

        public static bool IsSpacebar(int keyCode)
        {
            return keyCode == (int)System.Windows.Forms.Keys.Space;
        }
    }
}
