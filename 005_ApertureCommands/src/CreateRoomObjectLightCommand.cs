/*
 * Sets a given room object light as the light the base command creates, at its 2D location.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Lights;

namespace ApertureCommands
{
  internal class CreateRoomObjectLightCommand : CreateLightBase
  {
    public CreateRoomObjectLightCommand(RoomObjectLight light) : base(light.Location2D)
    {
      CreatedLight = light;
      Description = CommandsStrings.CREATE_LIGTH;
    }
  }
}
