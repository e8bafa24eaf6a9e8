/*
 * Wraps a set of layout parameters and a preview image as a database entry of type SanitaryLayout.
 * The single name passed in becomes the Name, Description, ID and OrderNumber. The layout and
 * preview stay writable, so callers can replace them after construction. A flag fixed at
 * construction marks whether the layout is the one of the current room.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Diagnostics;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Datamodel.Database
{
    public class SanitaryLayoutDatabaseObject : IDatabaseObject
    {
        public SanitaryLayoutDatabaseObject(
            string name,
            Image preview,
            LayoutParameters value,
            bool isCurrentRoom = false)
        {
            Name = name;
            Description = name;
            ID = name;
            OrderNumber = name;
            Preview = preview;
            Layout = value;
            // Defaults to false when the caller omits the argument.
            IsCurrentRoomLayout = isCurrentRoom;
        }

        public bool IsCurrentRoomLayout { get; }

        /// <summary>
        /// Replacing the layout leaves the name and preview as they were.
        /// </summary>
        public LayoutParameters Layout { get; set; }

        public string ID { get; }

        public string OrderNumber { get; }

        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; }

        public string Description { get; }

        public string ThumbnailFileName { get; }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitaryLayout; } }

        public IDatabaseSeries Series { get; }

        public void SetName(string name)
        {
        }

        public Image Preview { get; set; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
