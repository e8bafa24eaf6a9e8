/*
 * Maps a room object to its RoomObjectType.
 */
namespace Priteza.Datamodel.Architect
{
  public interface IRoomObjectTypeComparator
  {
    RoomObjectType GetType (RoomObject obj);
  }
}
