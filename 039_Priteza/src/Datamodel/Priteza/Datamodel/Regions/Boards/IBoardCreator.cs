/*
 * Internal by default, since it has no access modifier; declares only CreateRegions.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Regions.Boards
{
    interface IBoardCreator
    {
        void CreateRegions();
    }
}
