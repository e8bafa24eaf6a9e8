using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DxfConvert.Import;
using Priteza.Datamodel.Additional;
using Priteza.Framework.Module.Operations;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.DxfConvert
{
	/// <summary>
	/// A 4000 x 3000 room drawn as a closed polyline and a door line drawn inside it at x 1000, y 1000..1900: the line takes
	/// the polylines' projection (drawing Y up, plan Y down), so it stays inside the outline where it was drawn.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DxfLineProjectionTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "DxfLineProjectionTests_" + Guid.NewGuid().ToString("N"));
		private readonly string file;

		public DxfLineProjectionTests()
		{
			Directory.CreateDirectory(folder);
			global::Priteza.Framework.Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), folder);
			global::Priteza.Framework.Get.ModuleManager.GetModule("[" + typeof(global::DxfConvert.ModuleImpl).Assembly.Location + "][1.0][{2f49cb5d-996a-4b5a-8d1f-daa2be8eeea4}]");
			file = DxfImportTests.WriteDxf(Path.Combine(folder, "room.dxf"),
				0, "LWPOLYLINE", 8, "Walls", 90, 4, 70, 1, 10, 0, 20, 0, 10, 4000, 20, 0, 10, 4000, 20, 3000, 10, 0, 20, 3000,
				0, "LINE", 8, "Doors", 10, 1000, 20, 1000, 11, 1000, 21, 1900);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>The line's place within the room's bounds, in fractions of the room's width and height.</summary>
		private static double[] Within(Rectangle2D room, Rectangle2D line) => new[]
		{
			(line.MinX - room.MinX) / room.Width, (line.MinY - room.MinY) / room.Height, (line.MaxY - room.MinY) / room.Height,
		}.Select(v => Math.Round(v, 3)).ToArray();

		private static readonly double[] Drawn = { 0.25, Math.Round(1100 / 3000.0, 3), Math.Round(2000 / 3000.0, 3) };

		[Fact]
		public void Underlay_LineOnItsLayerLiesInsideTheRoomWhereItWasDrawn()
		{
			var layers = (List<UnderlayDxfLayer>)OperationManager.Instance.Execute("List<UnderlayDxfLayer> DxfConvert::GetUnderlayShape()", file);

			Assert.Equal(new[] { "Walls", "Doors" }, layers.Select(l => l.Name));
			Assert.Equal(Drawn, Within(layers[0].GeneralPath.GetBounds(), layers[1].GeneralPath.GetBounds()));
		}

		[Fact]
		public void Region_LineLiesInsideTheOutlineWhereItWasDrawn()
		{
			List<GeneralPath> paths = DxfImport.Read2DRegion(file);

			// The closed outline is split off; the line goes into a later path.
			Assert.Equal(Drawn, Within(paths[0].GetBounds(), paths.Skip(1).Single(p => p.GetNumCoords() > 0).GetBounds()));
		}
	}
}
