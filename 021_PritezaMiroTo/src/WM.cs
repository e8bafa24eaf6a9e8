/*
 * Win32 window message numbers in decimal. The mouse messages 512 to 521 are 0x0200 to 0x0209, the
 * keyboard messages 256 to 263 are 0x0100 to 0x0107, and USER, 1024 (0x0400), is the first number
 * free for application-defined messages.
 */
namespace Priteza.MiroTo
{
    /// <summary>
    /// Windows message ids
    /// </summary>
    internal enum WM
    {
        MOUSEMOVE = 512,
        LBUTTONDOWN = 513,
        LBUTTONUP = 514,
        LBUTTONDBLCLK = 515,
        RBUTTONDOWN = 516,
        RBUTTONUP = 517,
        RBUTTONDBLCLK = 518,
        MBUTTONDOWN = 519,
        MBUTTONUP = 520,
        MBUTTONDBLCLK = 521,
        KEYDOWN = 256,
        KEYUP = 257,
        CHAR = 258,
        DEADCHAR = 259,
        SYSKEYDOWN = 260,
        SYSKEYUP = 261,
        SYSCHAR = 262,
        SYSDEADCHAR = 263,
        PAINT = 15,
        MOVE = 3,
        SIZE = 5,
        USER = 1024,
        TIMER = 275,
        ACTIVATEAPP = 28,
        NCACTIVATE = 134,
        ACTIVATE = 6,
        NCLBUTTONDBLCLK = 163,
    }
}
