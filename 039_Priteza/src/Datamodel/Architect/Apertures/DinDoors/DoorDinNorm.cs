/*
 * Lists DIN door size norms, plus none for no norm.
 */
namespace Priteza.Datamodel.Architect.Apertures.DinDoors
{
  public enum DoorDinNorm
  {
    Din610,
    Din735,
    Din860,
    Din985,
    none,
  }
}
