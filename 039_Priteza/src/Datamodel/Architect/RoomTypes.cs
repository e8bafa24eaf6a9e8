/*
 * Room kinds, numbered in steps of ten.
 */
namespace Priteza.Datamodel.Architect
{
  public enum RoomTypes
  {
    None = 0,
    Bathroom = 10,
    LivingRoom = 20,
    Kitchen = 30,
    Pool = 40,
    PublicArea = 50,
    Exterior = 60,
  }
}
