/*
 * Two display-choice enums. Members that carry a MultilanguageString get a text id and a default
 * text; ListViewMode.Both has no such text.
 */
using Priteza.Framework.Skin;

namespace Priteza.Framework.Settings
{
    public enum ListViewMode
    {
		[MultilanguageString(Id = 0, Text = "Thumbnails")]
        Thumbnails,

		[MultilanguageString(Id = 1, Text = "Details")]
        Details,
        Both
    }

    /// <summary>
    /// Member names differ from their texts: Actual shows "Visible objects" and New shows "Selected
    /// objects".
    /// </summary>
    public enum TileRange
    {
		[MultilanguageString(Id = 0, Text = "All objects")]
        All,
        
		[MultilanguageString(Id = 1, Text = "Visible objects")]
        Actual,
        
		[MultilanguageString(Id = 2, Text = "Selected objects")]
        New
    }
}
