/*
 * Lists the kinds of value a Record can hold; each kind selects its text layout and validation
 * pattern.
 */
namespace Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel
{
    public enum RecordType
    {
        Bool = 0,
        Byte,
        Short,
        Int,
        UInt,
        Float,
        Float2,
        Float3,
        Float4,
        Float4x4,
        String
    }
}
