// The add-on ids MainPritezaForm checks by name. The numbers are those the form holds as the
// constants ado (10000012, also PriteZa Live / Living Wall in LimitedVersionOperation and
// ApertureConstructorForm) and adp (10000014).
namespace Priteza.MiroTo
{
    internal enum PritezaAddOnID : uint
    {
        LivingWall = 10000012u,
        Evolution = 10000014u,
    }
}
