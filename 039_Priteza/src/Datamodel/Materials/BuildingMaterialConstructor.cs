/*
 * Static factories for three preset materials: zero-thickness plaster plus the default glue for
 * tiles, plaster alone for textures, and a material with no layers; the private constructor blocks
 * instances.
 */
namespace Priteza.Datamodel.Materials
{
  public class BuildingMaterialConstructor
  {
    private BuildingMaterialConstructor()
    {
    }

    public static BuildingMaterial ConstructDefaultTileBuildingMaterial()
    {
      return new BuildingMaterial(
        new Plaster(0f),
        Glue.DefaultGlue);
    }

    public static BuildingMaterial ConstructDefaultTextureBuildingMaterial()
    {
      return new BuildingMaterial(
        new Plaster(0f));
    }

    public static BuildingMaterial ConstructEmptyBuildingMaterial()
    {
      return new BuildingMaterial();
    }

  }
}
