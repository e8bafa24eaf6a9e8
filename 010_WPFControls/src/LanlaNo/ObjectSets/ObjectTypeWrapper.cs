using System.Windows.Media;
using Priteza.Datamodel.Sanitary.Sets;

namespace WPFControls.LanlaNo.ObjectSets
{
    /// <summary>
    /// Entry of the object types list of a set: the set's type group with the name and icon shown for it.
    /// </summary>
    public class ObjectTypeWrapper
    {
        public ObjectTypeWrapper(TypeGroup typeGroup, string name, ImageSource icon)
        {
            TypeGroup = typeGroup;
            Name = name;
            Icon = icon;
        }

        public TypeGroup TypeGroup { get; }

        public string Name { get; }

        public ImageSource Icon { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
