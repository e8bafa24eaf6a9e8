/*
 * Item handing: default None 0, Left 1, Right 2.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public enum IDMLeftRightHandingTypes
    {
        None = 0,

        Left = 1,

        Right = 2
    }
}
