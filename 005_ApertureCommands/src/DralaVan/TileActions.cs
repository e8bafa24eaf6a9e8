using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ApertureCommands;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.DB.Tile;

namespace DralaVan
{
	/// <summary>
	/// A submenu with an icon, filled by Add.
	/// </summary>
	public class MenuSubItem : CommandGroup
	{
		public MenuSubItem(string description, Icon icon) : base(description, icon?.ToBitmap()) { }
	}

	/// <summary>
	/// Adds the tiles to the given basket, or with only a name to the active basket.
	/// </summary>
	public class AddToBasket : ActionItem
	{
		public AddToBasket(string description, List<Tile> tiles) : base(description, new TileListBasketCommand(description, tiles)) { }

		public AddToBasket(SelectionBasketItems basket, List<Tile> tiles) : base(basket == null ? string.Empty : basket.Name, new TileListBasketCommand(basket, tiles)) { }
	}

	/// <summary>
	/// Opens the tile library browser.
	/// </summary>
	public class OpenLibrary : CommandAction
	{
		public OpenLibrary() : base(CommandsStrings.SHOW_OBJECT_IN_BROWSER) { }

		public override void Execute()
		{
			Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { TBViewModes.Tiles, true, true });
		}
	}

	/// <summary>
	/// Shows the tile's properties dialog; what is changed there replaces the tile where it lies.
	/// </summary>
	public class TileProperties : CommandAction
	{
		private readonly Tile m_tile;

		public TileProperties(Tile tile, RegionAllocationTypes allocationType) : base(CommandsStrings.TILE_PROPERTIES)
		{
			m_tile = tile;
		}

		public override void Execute()
		{
			ShowTilePropertiesDialogAction.ShowProperties(m_tile);
		}
	}

	/// <summary>
	/// Shows the price summary of the project's materials.
	/// </summary>
	public class OpenMaterialSummary : CommandAction
	{
		public OpenMaterialSummary() : base("Material summary") { }

		public override void Execute()
		{
			Get.OperationManager.Execute("void Output::ShowPriceSummary(Point startingLocation)", Cursor.Position, FormBorderStyle.Sizable);
		}
	}
}
