/*
 * IES LM-63 file revisions, with Unknown as the zero default.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public enum IesSpecificationType
    {
        Unknown,
        LM631986,
        LM631991,
        LM631995,
        LM632002,
    }
}
