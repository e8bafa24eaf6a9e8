using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.UI;

namespace RoomEditor
{
    /// <summary>
    /// The properties dialog of a group: a shower drain group's sizes, drain position, slope and profile are edited
    /// and give a new group built from them; any other group shows its name and sizes.
    /// </summary>
    internal class GroupPropertiesDialog : StandardDialog
    {
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        private GroupPropertiesDialog(string title, object properties)
        {
            Text = title;
            grid.SelectedObject = properties;
            Controls.Add(grid);
            grid.BringToFront();
        }

        /// <summary>A shower drain group gives its edited copy on OK (null on Cancel); other groups give null.</summary>
        public static object ShowGroupProperties(GroupObject group)
        {
            if (group == null)
                return null;
            ShowerDrainGroup showerGroup = group as ShowerDrainGroup;
            if (showerGroup != null)
                return ShowShowerDrainProperties(showerGroup.GetProperties(), null);
            using (var dialog = new GroupPropertiesDialog(group.Name, new GroupInfo(group)))
                dialog.ShowDialog(Get.EditionManager.CurrentEdtion?.MainForm);
            return null;
        }

        /// <summary>
        /// A new shower drain group from the given properties, else from the selected shower group's, else with the
        /// current sanitary set's drain; null when cancelled or when there is no drain to build it with.
        /// </summary>
        public static ShowerDrainGroup ShowShowerDrainProperties(ShowerDrainGroupProperties properties, string title)
        {
            properties = properties ?? Get.GroupObjectSelector.ShowerGroup?.GetProperties();
            if (properties == null)
            {
                ISanitary drain = DefaultDrain();
                if (drain == null)
                    return null;
                properties = new ShowerDrainGroupProperties(drain, 1000, 1000, double.NaN, double.NaN, 2);
            }
            var values = new ShowerDrainValues(properties);
            using (var dialog = new GroupPropertiesDialog(string.IsNullOrEmpty(title) ? FrameworkStrings.SHOWER_DRAIN_SYSTEM_PROPERTIES : title, values))
            {
                if (dialog.ShowDialog(Get.EditionManager.CurrentEdtion?.MainForm) != DialogResult.OK)
                    return null;
            }
            return new ShowerDrainGroup(values.ToProperties(properties.DrainObject));
        }

        private static ISanitary DefaultDrain()
        {
            SanitarySet set = ObjectSetSelector.Instance.CurrentSanitarySet ?? ObjectSetSelector.Instance.DefaultSanitarySet;
            return set?.GetObjectOfType(SanitarySubCategoryTypes.FlatDrain) ?? set?.GetObjectOfType(SanitarySubCategoryTypes.ShowerDrainCommonForWalls);
        }

        /// <summary>The editable values of a shower drain group; the drain distances are from the group's left and back side.</summary>
        private class ShowerDrainValues
        {
            public ShowerDrainValues(ShowerDrainGroupProperties p)
            {
                Width = p.Width;
                Thickness = p.Thickness;
                DrainDistanceX = p.DistanceX;
                DrainDistanceY = p.DistanceY;
                SlopePercent = p.SlopeHeightPercentage;
                SlopesCount = p.SlopesCount;
                UseMetalProfile = p.UseMetalProfile;
                drainWidth = p.DrainWidth;
            }

            private readonly double drainWidth;

            public double Width { get; set; }
            public double Thickness { get; set; }
            public double DrainDistanceX { get; set; }
            public double DrainDistanceY { get; set; }
            public double SlopePercent { get; set; }
            public int SlopesCount { get; set; }
            public bool UseMetalProfile { get; set; }

            public ShowerDrainGroupProperties ToProperties(ISanitary drain)
            {
                var p = new ShowerDrainGroupProperties(drain, Width, Thickness, DrainDistanceX, DrainDistanceY, SlopePercent, drainWidth);
                p.SlopesCount = SlopesCount;
                p.UseMetalProfile = UseMetalProfile;
                return p;
            }
        }

        /// <summary>What the dialog shows of a group that is not a shower drain group.</summary>
        private class GroupInfo
        {
            public GroupInfo(GroupObject group)
            {
                Name = group.Name;
                Width = group.Width;
                Thickness = group.Thickness;
                Height = group.Height;
                Elements = group.Children.Count;
            }

            [ReadOnly(true)] public string Name { get; private set; }
            [ReadOnly(true)] public double Width { get; private set; }
            [ReadOnly(true)] public double Thickness { get; private set; }
            [ReadOnly(true)] public double Height { get; private set; }
            [ReadOnly(true)] public int Elements { get; private set; }
        }
    }
}
