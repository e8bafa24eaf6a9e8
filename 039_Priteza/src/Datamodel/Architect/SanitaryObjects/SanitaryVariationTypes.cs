/*
 * Variation kinds numbered 1 to 6, so default zero names none.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum SanitaryVariationTypes
    {
        Material = 1,
        ObjectGeometry = 2,
        ObjectPartGroupGeometry = 3,
        LeftRight = 4,
        Sticker = 5,
        ATTACHMENT = 6
    }
}
