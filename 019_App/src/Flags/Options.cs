/*
 * Bit flags: Primary and Default are both 1, and Extended is Primary|Secondary, 3.
 */
namespace Flags
{
  [System.Flags]
  public enum Options
  {
    Primary = 0x01,
    Default = 0x01,
    Secondary = 0x02,
    Extended = Primary | Secondary
  }
}
