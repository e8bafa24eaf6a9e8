/*
 * Builds DrawingLayers directly from a set of enabled types and checks its public queries. Menu
 * names such as Accessories and Dimensions map onto plan layers, so a layer set under one name is
 * read back under another. Clone gives independent state, including View3DProperties; the shared
 * Empty instance ignores SetActive; binary serialization keeps the enabled layers and flags but
 * drops the event handler.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Output;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Drawing layers of a view or plan page: switching layers, copies, room object visibility
    /// by category and saving with a plan.
    /// </summary>
    public class DatamodelDrawingLayersTests
    {
        /// <summary>
        /// Only the category varies; the WC sub-category, type 1 and unknown mounting are fixed, so
        /// visibility can depend on the category alone.
        /// </summary>
        private static SanitaryObjectType TypeOf(SanitaryCategoryTypes categoryType)
        {
            var category = new SanitaryCategory(categoryType, categoryType.ToString(), new List<SanitarySubCategory>());
            var subCategory = new SanitarySubCategory(SanitarySubCategoryTypes.WC, "sub", category, new List<SanitaryObjectType>());
            return new SanitaryObjectType(1, "type", subCategory, MountingTypes.Unknown);
        }

        [Fact]
        public void SetActive_CloneAndMenuNames()
        {
            var layers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.TileGrid });
            layers.SetActive(DrawingLayersTypes.Accessories, true);
            // This is set before cloning so that the copy's independence can be checked.
            layers.View3DProperties = new View3DProperties { Transparency = 0.5 };

            // The menu names stand for the layers of the plan: Accessories is RoomAccessories.
            Assert.True(layers.IsEnabled(DrawingLayersTypes.RoomAccessories));

            DrawingLayers copy = layers.Clone();
            copy.SetActive(DrawingLayersTypes.TileGrid, false);
            // The original keeps 0.5 afterwards, so the clone holds its own View3DProperties
            // rather than sharing them.
            copy.View3DProperties.Transparency = 1;
            Assert.True(layers.IsEnabled(DrawingLayersTypes.TileGrid));
            Assert.Equal(0.5, layers.View3DProperties.Transparency);

            // Empty is a shared instance; SetActive on it has no effect, so no caller can turn its
            // layers on.
            DrawingLayers.Empty.SetActive(DrawingLayersTypes.Labels, true);
            Assert.False(DrawingLayers.Empty.IsEnabled(DrawingLayersTypes.Labels));
            // A set holding only None counts as empty.
            Assert.True(DrawingLayers.AreEmptyTypes(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.None }));
        }

        [Fact]
        public void IsVisibleRoomObjectType_FollowsCategoryLayer()
        {
            var layers = DrawingLayers.Empty;
            // With no layer enabled, decorations are hidden while sanitary objects are still
            // shown.
            Assert.False(layers.IsVisibleRoomObjectType(TypeOf(SanitaryCategoryTypes.Decoration)));
            Assert.True(layers.IsVisibleRoomObjectType(TypeOf(SanitaryCategoryTypes.Sanitary)));
            // No layer of the menu hides furniture (cabinets, vanity units): it is always drawn.
            Assert.True(layers.IsVisibleRoomObjectType(TypeOf(SanitaryCategoryTypes.Furniture)));
            // A null type counts as visible.
            Assert.True(layers.IsVisibleRoomObjectType(null));

            layers.SetActive(DrawingLayersTypes.Decorations, true);
            Assert.True(layers.IsVisibleRoomObjectType(TypeOf(SanitaryCategoryTypes.Decoration), DrawingLayersTypes.SaniObjects));
        }

        [Fact]
        public void Serialization_KeepsLayersButNotHandler()
        {
            // EnabledElectricalPlan is set so that a plain flag is checked through serialization
            // as well.
            var layers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.Dimensions }) { EnabledElectricalPlan = true };
            int calls = 0;
            // The lambda counts calls; the Perform method raises the event once.
            layers.ParallelProjectionSettingsChanged += () => calls++;
            layers.PerformParallelProjectionSettingsChanged();
            Assert.Equal(1, calls);

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, layers);
                stream.Position = 0;
                var read = (DrawingLayers)formatter.Deserialize(stream);
                // Enabled under the menu name Dimensions, the layer reads back under Dimension.
                Assert.True(read.IsEnabled(DrawingLayersTypes.Dimension));
                Assert.True(read.EnabledElectricalPlan);
                // The event is null after reading, so subscribers must attach again after a load.
                Assert.Null(read.ParallelProjectionSettingsChanged);
            }
        }
    }
}
