/*
 * Uses a ready edge profile light container as the light the base command creates, at the
 * container's 2D location.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;

namespace ApertureCommands
{
  internal class CreateEdgeProfileLightCommand : CreateLightBase
  {
    public CreateEdgeProfileLightCommand(EdgeProfileLightContainer light) : base(light.Location2D)
    {
      CreatedLight = light;
      Description = CommandsStrings.CREATE_LIGTH;
    }
  }
}
