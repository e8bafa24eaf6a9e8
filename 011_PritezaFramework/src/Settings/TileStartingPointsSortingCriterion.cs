using Priteza.Framework.Skin;

namespace Priteza.Framework.Settings
{
    /// <summary>
    /// The displayed text can differ from the member name. RedTilesAmount is shown as "Number of
    /// tiles to order".
    /// </summary>
    public enum TileStartingPointsSortingCriterion
    {
        [MultilanguageString(Id = 0, Text = "Total number of tiles")]
        EntireTilesAmount,

        [MultilanguageString(Id = 1, Text = "Tiles to order")]
        AmountToOrder,

        [MultilanguageString(Id = 2, Text = "Cut tiles area")]
        CutTilesArea,

        /// <summary>
        /// Shown as a count, whereas AmountToOrder is shown as "Tiles to order".
        /// </summary>
        [MultilanguageString(Id = 3, Text = "Number of tiles to order")]
        RedTilesAmount,

        [MultilanguageString(Id = 4, Text = "Middle middle")]
        MiddleMiddle,

        [MultilanguageString(Id = 5, Text = "Shower joint center")]
        ShowerJointCenter,
        // EntireTilesAmount under the names other versions give it.
        MaxGreen = EntireTilesAmount,
        // AmountToOrder under the names other versions give it.
        MinRed = AmountToOrder, AmountOfTilesToOrder = AmountToOrder,
        // CutTilesArea under the names other versions give it.
        CutLength = CutTilesArea, MinCut = CutTilesArea,
        // RedTilesAmount under the names other versions give it.
        AbsRed = RedTilesAmount,
        // MiddleMiddle under the names other versions give it.
        Center = MiddleMiddle, RegionMiddleMiddle = MiddleMiddle,
        // Criteria of their own that other versions use, numbered on.
        AbsRedWithCut = 6,
        USE_CEIL_POINTS = 7,
    }
}
