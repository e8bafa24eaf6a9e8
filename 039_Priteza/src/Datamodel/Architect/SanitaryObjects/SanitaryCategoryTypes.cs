namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Explicit values; Undefined is 7, not 0, so a default of 0 reads as Accessory.
    /// </summary>
    public enum SanitaryCategoryTypes
    {
        Accessory = 0,
        Armature = 1,
        Decoration = 2,
        Furniture = 3,
        Heating = 4,
        Sanitary = 5,
        Storage = 6,
        Undefined = 7,
        Electrical = 8,
        Lights = 9,
        Kitchen=10,
        Construction = 11,
    }
}
