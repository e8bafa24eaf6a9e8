using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.Output.PartList;
using Priteza.Datamodel.Priteza.Datamodel.Output.PartList;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework;
using Priteza.Framework.Panorama;
using Priteza.Geom2D.Shapes;
using Document = Priteza.Datamodel.Document.Document;

namespace Output.PartLists
{
	/// <summary>
	/// The part lists of a project: the tiles laid on every surface of its rooms, counted per tile
	/// type (a cut piece that fits into the offcut of another piece of the same tile takes no tile of
	/// its own), the sanitary objects placed in its rooms and the document's material packets, with
	/// their prices. Calculating them refreshes the document's tile and sanitary part list data and
	/// the tile selector's reuse data, which the plan draws.
	/// </summary>
	public static class ProjectPartLists
	{
		/// <summary>Rooms of every level of every building of the document.</summary>
		public static IEnumerable<Room> GetRooms(Document document)
		{
			if (document?.LandArea == null)
				yield break;
			foreach (Building building in document.LandArea.Buildings)
				foreach (Level level in building.Levels)
					foreach (Room room in level.Rooms)
						yield return room;
		}

		public static IEnumerable<TiledRegion> GetTiledRegions(Document document)
		{
			foreach (Room room in GetRooms(document))
				foreach (Surface surface in room.IterateSurfaces().Concat(new Surface[] { room.Floor?.Surface, room.Ceil?.Surface }).Distinct())
				{
					if (surface?.MainRegion == null)
						continue;
					foreach (Region region in surface.MainRegion.RegionsInHiererhy)
						if (region is TiledRegion tiledRegion && !tiledRegion.IsHidden)
							yield return tiledRegion;
				}
		}

		public static IEnumerable<RoomObject> GetRoomObjects(Document document)
		{
			return GetRooms(document).SelectMany(room => room.RoomObjects.OfType<RoomObject>()).Where(o => o.IsFinallyRoomObject);
		}

		/// <summary>
		/// Counts the tiles of the document per tile type, writes the counts into its tile part list
		/// and the reuse of offcuts into the tile selector, and returns one packet a tile type.
		/// </summary>
		public static List<TilePacketInfo> CalculateTilePackets(Document document)
		{
			var pieces = new Dictionary<uint, List<TileRegion>>();
			var tiles = new Dictionary<uint, Tile>();
			foreach (TiledRegion tiledRegion in GetTiledRegions(document))
				foreach (TileRegion tileRegion in tiledRegion.TileRegions)
				{
					if (tileRegion.Tile == null || tileRegion.Area == null || tileRegion.Area.CalculateArea() < 1)
						continue;
					uint id = tileRegion.Tile.TileID;
					if (!pieces.TryGetValue(id, out List<TileRegion> list))
					{
						pieces.Add(id, list = new List<TileRegion>());
						tiles.Add(id, tileRegion.Tile);
					}
					list.Add(tileRegion);
				}

			var reuseData = new Dictionary<uint, List<TileReuseData>>();
			var result = new List<TilePacketInfo>();
			var partList = document?.TilePartListData;
			partList?.TilePacketsData.Clear();
			foreach (KeyValuePair<uint, List<TileRegion>> entry in pieces)
			{
				Tile tile = tiles[entry.Key];
				List<TileReuseData> donors = ReuseOffcuts(entry.Value, out int reused);
				reuseData.Add(entry.Key, donors);
				int count = entry.Value.Count - reused;
				float amount = GetAmount(tile, count);
				result.Add(new TilePacketInfo(tile, count, GetPriceUnitName(tile.PriceUnit), amount, tile.OrderNumber));
				partList?.TilePacketsData.Add(new TilePacketData(tile.TileID, tile.Width, tile.Height, count, amount)
				{
					ReusedTilesCount = reused,
					PriceUnit = tile.PriceUnit ?? new PriceUnit((uint)PriceUnits.Piece)
				});
			}
			Get.TileSelector.TileReuseData = reuseData;
			return result;
		}

		/// <summary>
		/// Each cut piece is measured in its tile's own frame; the rest of its tile becomes offcuts.
		/// Largest pieces first, a piece that fits into a free offcut of an earlier piece is cut from
		/// it (the offcut's acceptor) and needs no tile. Returns the reuse data of the pieces cut
		/// from a tile of their own, those that give offcuts first.
		/// </summary>
		private static List<TileReuseData> ReuseOffcuts(List<TileRegion> pieces, out int reused)
		{
			reused = 0;
			var donors = new List<TileReuseData>();
			var cut = pieces.Where(p => p.TiledRegion != null && p.IsCut())
				.Select(p => (Piece: p, Bounds: GetBoundsInTile(p)))
				.OrderByDescending(p => p.Bounds.Width * p.Bounds.Height).ToList();
			foreach (var piece in cut)
			{
				bool accepted = false;
				foreach (TileReuseData donor in donors)
				{
					List<TileOffcut> offcuts = donor.Offcuts.Count > 0 ? donor.Offcuts : donor.PossibleOffcuts ?? new List<TileOffcut>();
					TileOffcut offcut = offcuts.FirstOrDefault(o => o.AcceptorRegion == null && o.Bounds.Width + 0.5 >= piece.Bounds.Width && o.Bounds.Height + 0.5 >= piece.Bounds.Height);
					if (offcut == null)
						continue;
					var used = new Rectangle2D(offcut.Bounds.X, offcut.Bounds.Y, piece.Bounds.Width, piece.Bounds.Height);
					offcut.SetAcceptorRegion(piece.Piece, used, piece.Bounds, piece.Bounds.Width * piece.Bounds.Height);
					if (donor.Offcuts.Count == 0)
					{
						// The chosen one of the possible offcuts is the one cut off.
						donor.Offcuts.Add(offcut);
						donor.PossibleOffcuts.Clear();
					}
					accepted = true;
					break;
				}
				if (accepted)
					reused++;
				else
					donors.Add(new TileReuseData(piece.Piece, piece.Bounds));
			}
			// The plan numbers the donors whose offcuts are used, and reads each list only up to the first other one.
			return donors.OrderByDescending(d => d.Offcuts.Any(o => o.AcceptorRegion != null)).ToList();
		}

		/// <summary>The piece's bounds in its tile, the tile's corner at the origin.</summary>
		private static Rectangle2D GetBoundsInTile(TileRegion piece)
		{
			var center = piece.TileCenter;
			var toTile = new AffineTransform();
			toTile.Translate(piece.Tile.Width / 2.0, piece.Tile.Height / 2.0);
			toTile.Rotate(-(piece.TiledRegion.TilingSchema.TileAngle + piece.Angle));
			toTile.Translate(-center.X, -center.Y);
			Rectangle2D bounds = piece.Area.CreateTransformedArea(toTile).GetBounds();
			double x = Math.Max(0, bounds.X), y = Math.Max(0, bounds.Y);
			return new Rectangle2D(x, y, Math.Min(piece.Tile.Width, bounds.MaxX) - x, Math.Min(piece.Tile.Height, bounds.MaxY) - y);
		}

		/// <summary>The amount of the tiles in the tile's price unit.</summary>
		public static float GetAmount(Tile tile, int count)
		{
			double squareMetres = count * tile.GetFullArea() / 1e6;
			switch ((PriceUnits)(tile.PriceUnit?.PriceUnitID ?? 0))
			{
				case PriceUnits.SqMeter:
					return (float)squareMetres;
				case PriceUnits.SqFoot:
					return (float)(squareMetres * 10.7639);
				case PriceUnits.LinMeter:
					return (float)(count * Math.Max(tile.Width, tile.Height) / 1000.0);
				case PriceUnits.LinFoot:
					return (float)(count * Math.Max(tile.Width, tile.Height) / 304.8);
				case PriceUnits.Box:
					if (tile.Packing != null && tile.Packing.PiecesPerBox > 0)
						return (float)Math.Ceiling(count / (double)tile.Packing.PiecesPerBox);
					if (tile.Packing != null && tile.Packing.M2PerBox > 0)
						return (float)Math.Ceiling(squareMetres / tile.Packing.M2PerBox);
					return count;
				default:
					return count;
			}
		}

		public static string GetPriceUnitName(PriceUnit priceUnit)
		{
			if (priceUnit == null)
				return PriceUnits.Piece.ToString();
			return string.IsNullOrEmpty(priceUnit.Name) ? ((PriceUnits)priceUnit.PriceUnitID).ToString() : priceUnit.Name;
		}

		private static double Scale(float priceScale)
		{
			return float.IsNaN(priceScale) || priceScale <= 0 ? 1.0 : priceScale;
		}

		/// <summary>Tile rows of the part list, the tiles hidden in it left out.</summary>
		public static List<ProjectTileOutputInfo> GetTileRows(Document document)
		{
			double scale = Scale(document.TilePartListData.PriceScale);
			return CalculateTilePackets(document).Where(p => !document.TilePartListData.HiddenTiles.Contains(p.Tile.TileID)).Select(p => new ProjectTileOutputInfo
			{
				OrderNumber = p.TileOrderNumber,
				BrandName = p.Tile.Brand?.Name ?? string.Empty,
				Description = p.Tile.Description ?? string.Empty,
				TileSize = new System.Drawing.SizeF(p.Tile.Width, p.Tile.Height),
				Size = Format(p.Tile.Width) + "x" + Format(p.Tile.Height),
				TileType = p.Tile.TileType?.Name ?? string.Empty,
				TileUseDestination = p.Tile.Destination?.Name ?? string.Empty,
				Quantity = Format(p.Amount),
				PriceUnit = p.PriceUnitName,
				UnitPrice = Format(p.Tile.Price * scale),
				SumPrice = Format(p.Amount * p.Tile.Price * scale),
				EANCode = p.Tile.EANCode ?? string.Empty
			}).ToList();
		}

		/// <summary>
		/// Sanitary rows: equal objects (brand, order number, size) in one row. Writes a sanitary
		/// packet a placed object into the document's sanitary part list.
		/// </summary>
		public static List<ProjectSaniOutputInfo> GetSanitaryRows(Document document)
		{
			var objects = GetRoomObjects(document).ToList();
			document.SanitaryPartListData.SanitaryPacketsData.Clear();
			foreach (RoomObject o in objects)
				document.SanitaryPartListData.SanitaryPacketsData.Add(new SanitaryPacketData(o.SanitaryObject?.ObjectID ?? string.Empty, o.SanitaryObject?.BrandID ?? o.Brand, o.OrderNumber, o.Width, o.Thickness, o.Height) { Comment = o.Name });
			return GroupEqualObjects(document, objects).Select(g => new ProjectSaniOutputInfo
			{
				BrandName = g.First.Brand ?? string.Empty,
				Description = g.First.Name ?? string.Empty,
				OrderNumber = g.First.OrderNumber ?? string.Empty,
				Size = g.Size,
				Quantity = g.Count,
				PriceUnit = g.First.SanitaryObject?.PriceUnit?.Name ?? PriceUnits.Piece.ToString(),
				UnitPrice = g.UnitPrice,
				SumPrice = g.UnitPrice * g.Count,
				EANCode = g.First.SanitaryObject?.EANCode ?? string.Empty
			}).ToList();
		}

		/// <summary>
		/// Equal objects (brand, order number, size) in one group: the first of them, its size as the
		/// part lists write it, how many there are and their unit price at the sanitary price scale.
		/// </summary>
		private static IEnumerable<(RoomObject First, string Size, int Count, float UnitPrice)> GroupEqualObjects(Document document, IEnumerable<RoomObject> objects)
		{
			double scale = Scale(document.SanitaryPartListData.PriceScale);
			return objects.GroupBy(o => (o.Brand, o.OrderNumber, o.Size)).Select(g =>
			{
				RoomObject first = g.First();
				return (first, Format(first.Width) + "x" + Format(first.Thickness) + "x" + Format(first.Height), g.Count(), (float)((double)first.Price * scale));
			});
		}

		public static List<ProjectMaterialOutputInfo> GetMaterialRows(Document document)
		{
			return document.MaterialPackets.Select(p => new ProjectMaterialOutputInfo
			{
				Quantity = p.AmountToOrder,
				PriceUnit = p.PriceUnit?.Name ?? p.AmountUnitName,
				UnitPrice = Format(p.PriceSingle),
				SumPrice = Format(p.Price),
				Description = p.Description,
				BrandName = p.BrandName,
				OrderNumber = p.OrderNumber
			}).ToList();
		}

		public static List<TileInfo> GetTileInfos(Document document)
		{
			double scale = Scale(document.TilePartListData.PriceScale);
			return CalculateTilePackets(document).Select(p => new TileInfo(p.Tile.TileID, p.Tile.Brand?.Name, p.Tile.Series?.Name, p.TileOrderNumber,
				p.Tile.TileType?.Name, Format(p.Tile.Width) + "x" + Format(p.Tile.Height), p.TotalTileCount, p.Amount, p.PriceUnitName,
				(float)(p.Tile.Price * scale), (float)(p.Amount * p.Tile.Price * scale))).ToList();
		}

		public static List<SaniInfo> GetSaniInfos(Document document)
		{
			return GroupEqualObjects(document, GetRoomObjects(document)).Select(g => new SaniInfo(g.First.SanitaryObject?.ObjectID, g.First.SanitaryObject?.BrandID,
				g.First.SanitaryObject?.GlobalUniqueObjectID, g.First.Brand, g.First.Series, g.First.Name, g.First.OrderNumber, g.Size, g.Count, g.UnitPrice, g.UnitPrice * g.Count)).ToList();
		}

		public static string Format(double value)
		{
			return Math.Round(value, 2).ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
