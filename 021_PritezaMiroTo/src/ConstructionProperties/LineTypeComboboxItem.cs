/*
 * A combo-box entry that pairs a display name with a line thickness. ToString returns the name, so
 * the box shows that name.
 */
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.MiroTo.ConstructionProperties
{
    public class LineTypeComboboxItem
    {
        public LineTypeComboboxItem(string name, LineThickness lineType)
        {
            Name = name;
            LineType = lineType;
        }

        public string Name { get; private set; }
        public LineThickness LineType { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
