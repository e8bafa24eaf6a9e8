/*
 * Platform and edition identifiers, with Unknown as 0.
 */
namespace Priteza.Datamodel
{
  public enum Platform
  {
    Unknown = 0,
    X86 = 1,
    X64 = 2,
    Mac = 3,
    Desktop = 4,
    Studio = 5,
    Web = 6
  }
}
