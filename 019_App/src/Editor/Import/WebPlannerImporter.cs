using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Framework.UI;
using ICSharpCode.SharpZipLib.GZip;
using Priteza.Geom2D;
using Priteza.LevelEditor;
using Framework = Priteza.Framework;

namespace Editor.Import
{
	/// <summary>
	/// Downloads a measured room by access code and rebuilds it as a new main document with walls,
	/// doors and windows.
	/// </summary>
	public static class WebPlannerImporter
	{
		private static readonly Guid formatId = Guid.Parse("2958f6b6-d611-433d-811d-828325c74b21");
		private enum ApertureType
		{
			Door = 0,
			Window = 1,
		}
		
		private const string getMeasureAddress = "https://webplanner.example/mobile/GetAarMeasureJson?pin=";

		public static void ImportByPin(string accessPin)
		{
			using (var client = new WebClient())
			{
				byte[] input;
				try
				{
					// An empty response and any download exception are both reported as an invalid
					// code.
					input = client.DownloadData(getMeasureAddress + accessPin);
					if (input.Length == 0)
					{
						PritezaMessageBox.Show(LevelStrings.AR_IMPORT_INVALID_CODE, PritezaMessageBoxTypes.Warning, true);
						return;
					}
				}
				catch (Exception)
				{
					PritezaMessageBox.Show(LevelStrings.AR_IMPORT_INVALID_CODE, PritezaMessageBoxTypes.Warning, true);
					return;
				}
				string str;
				try
				{
					str = Decompress(input);
				}
				catch (Exception)
				{
					PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_DAMAGED, PritezaMessageBoxTypes.Warning, true);
					return;
				}

				JObject jObject = JObject.Parse(str);

				// A mismatched format id aborts before any document is created.
				if (Guid.Parse(jObject["formatId"].ToObject<string>()) != formatId)
				{
					PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_INVALID_FORMAT, PritezaMessageBoxTypes.Warning, true);
					return;
				}

				// A new document is created only after download, decompression and format checks
				// pass, so failures leave the open document as it was.
				Framework.Get.DocumentManager.NewMainDocument();
#if OTHER_VERSION
				Events.SwitchIgnoreFacesOnAdd().Invoke(true);
#endif

				ImportWallKnots((JArray)jObject["walls"]);

				if (jObject.ContainsKey("apertures"))
				{
					ImportApertures((JArray)jObject["apertures"]);
				}

				PritezaView view = Framework.Get.Framework.UIManager.GetActiveView();
				if (view != null)
				{
					view.FitToAll();
				}
				// Undo stacks are cleared so the import cannot be undone step by step.
				Framework.Command.Command.Processor.ClearStacks();
			}
		}

		private static void ImportWallKnots(JArray jWalls)
		{
			foreach (var jWall in jWalls)
			{
				Point2D start = ParseWebPlannerPoint(jWall["from"]);
				Point2D end = ParseWebPlannerPoint(jWall["to"]);

				ApertureCommands.ImportCommands.CreateWallImportCommand(start, end).Invoke(true);
			}

#if OTHER_VERSION
			Events.SwitchIgnoreFacesOnAdd(true).Invoke(true);
#endif
			Framework.Get.CurLevel.Knots.DeselectAll();
			// The last added knot is selected before the connect command runs; with no walls
			// imported the knot list is empty and nothing is selected.
			if (Framework.Get.CurLevel.Knots.Count > 0)
				Framework.Get.CurLevel.Knots.Select(Framework.Get.CurLevel.Knots[Framework.Get.CurLevel.Knots.Count - 1]);
			new ApertureCommands.ConnectKnotsCommand("Connect wallKnot").Invoke(true);
		}
		
		private static void ImportApertures(JArray jApertures)
		{
			foreach (var jAperture in jApertures)
			{
				Point2D position = ParseWebPlannerPoint(jAperture["position"]);
				double width = double.Parse(jAperture["width"].ToObject<string>(), CultureInfo.InvariantCulture);
				double height = double.Parse(jAperture["height"].ToObject<string>(), CultureInfo.InvariantCulture);
				double mountingHeight = double.Parse(jAperture["mountingHeight"].ToObject<string>(), CultureInfo.InvariantCulture);
				ApertureType type = (ApertureType)jAperture["type"].ToObject<int>();

				// An aperture is added only if an aperturable object lies at its position.
				// Otherwise it is skipped without notice.
				var aperturable = global::App.Geometry.WebPlannerImporter.FindObjectAt(position) as IAperturable;
				if (aperturable != null)
				{
					if (type == ApertureType.Door)
					{
						ApertureCommands.ImportCommands.CreateApertureCommand(new DinDoor(new DoorDinTable(DoorDinNorm.Din860), OpeningDirections.DirectGroundIn) { Width = width, Height = height, MountingHeight = mountingHeight }, aperturable, position).Invoke(true);
					}
					else if (type == ApertureType.Window)
					{
						ApertureCommands.ImportCommands.CreateApertureCommand(new StandardWindow(width, height) { MountingHeight = mountingHeight }, aperturable, position).Invoke(true);
					}
					else
					{
						// Type values other than 0 and 1 throw here.
						throw new NotImplementedException("Opening type is not implemented!");
					}
				}
			}
		}

		private static string Decompress(byte[] input)
		{
			string base64value;

			using (var inputStream = new MemoryStream(input))
			{
				using (var compressionStream = new GZipInputStream(inputStream))
				{
					using (var binaryReader = new BinaryReader(inputStream, Encoding.ASCII))
					{
						// A 32-bit length is read first, then gzip data. The decompressed text is
						// Base64 of UTF-8 JSON.
						int bufferSize = binaryReader.ReadInt32();
						if (bufferSize < 0)
						{
							throw new InvalidDataException("Invalid decompressed data size.");
						}
						byte[] buffer;
						using (var outputStream = new MemoryStream())
						{
							var chunk = new byte[4096];
							int remaining = bufferSize;
							int read;
							// The loop stops at the declared length or at the end of the stream,
							// whichever comes first.
							while (remaining > 0 && (read = compressionStream.Read(chunk, 0, Math.Min(chunk.Length, remaining))) > 0)
							{
								outputStream.Write(chunk, 0, read);
								remaining -= read;
							}
							buffer = outputStream.ToArray();
						}
						compressionStream.Close();
						inputStream.Close();
						base64value = Encoding.ASCII.GetString(buffer);
						binaryReader.Close();
					}
				}
			}

			return Encoding.UTF8.GetString(Convert.FromBase64String(base64value));
		}

		private static Point2D ParseWebPlannerPoint(JToken pointJson)
		{
			var pointParams = pointJson.ToObject<string>().Split(';');
			// Points are "x;y" in invariant culture. Y is negated, so "120.5;300" becomes (120.5,
			// -300).
			return new Point2D(double.Parse(pointParams[0], CultureInfo.InvariantCulture), -double.Parse(pointParams[1], CultureInfo.InvariantCulture));
		}
	}
}
