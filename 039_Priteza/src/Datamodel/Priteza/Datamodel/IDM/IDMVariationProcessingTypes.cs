/*
 * Kinds of material variation for IDM items, numbered from Unknown 0, the default, to 8.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    public enum IDMVariationProcessingTypes
    {
        Unknown = 0, // 0
        KorpusMaterial = 1,
        ExteriorKorpusMaterial = 2,
        InteriorKorpusMaterial = 3,
        EdgeKorpusMaterial = 4,
        FrontMaterial = 5,
        FrontEdgeMaterial = 6,
        WorktopMaterial = 7,
        PlinthBind = 8
    }
}
