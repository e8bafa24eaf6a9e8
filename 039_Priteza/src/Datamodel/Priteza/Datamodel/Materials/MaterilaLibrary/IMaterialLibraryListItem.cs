/*
 * Each list item exposes a settable Name and Description string.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    public interface IMaterialLibraryListItem
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
