/*
 * Two material selection scopes with display texts: the picked part alone, or all parts that share
 * its material.
 */
using Priteza.Framework.Skin;

namespace Priteza.Framework.Materials.Selection
{
    public enum MaterialSelectionType
    {
        [MultilanguageString(Id = 0, Text = "Part of model")]
        PickedPart,

        [MultilanguageString(Id = 1, Text = "Parts with same material")]
        SameMaterialParts
    }
}
