/*
 * Reads a small LM-63-2002 photometric file from a temp folder and checks its keywords, lamp data
 * and candela table. It then saves the map under a custom id and reads it back. A second test
 * checks that malformed files give null. IesLibraryManagerTests adds the same sample as the first
 * custom map and checks the file written to the "Custom" folder under the IES path.
 */
using System.IO;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class IesFileParserTests
	{
		/// <summary>
		/// [MORE] continues the keyword before it. The line after TILT=NONE gives 1 lamp, 1000
		/// lumens, multiplier 1.5, 3 vertical and 2 horizontal angles, then units type 2 (meters).
		/// The last candela row is separated by commas rather than spaces.
		/// </summary>
		internal const string Sample =
			"IESNA:LM-63-2002\n" +
			"[TEST] 1234\n" +
			"[MANUFAC] Lamps Ltd\n" +
			"[MORE] and Sons\n" +
			"TILT=NONE\n" +
			"1 1000 1.5 3 2 1 2 0.1 0.2 0.3\n" +
			"1.0 1.0 40\n" +
			"0 45 90\n" +
			"0 180\n" +
			"100 80 10\n" +
			"90, 70, 5\n";

		[Fact]
		public void LampDataAnglesAndCandelasAreRead()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "spot.ies");
			File.WriteAllText(file, Sample);
			try
			{
				IesLightMap map = IesFileParser.ReadIesFile(file);

				// UniqueId is the file name without its extension.
				Assert.Equal("spot", map.UniqueId);
				Assert.Equal(IesSpecificationType.LM632002, map.Specification);
				Assert.Equal("Lamps Ltd and Sons", map.Keywords["MANUFAC"]);
				Assert.Equal(1000f, map.LumensPerLamp);
				Assert.Equal(1.5f, map.CandelaMultiplier);
				Assert.Equal(Units.Meters, map.Units);
				Assert.Equal(40f, map.InputWatts);
				// Rows are vertical angles, columns horizontal ones.
				Assert.Equal(new[] { 3, 2 }, new[] { map.AngleCandelas.GetLength(0), map.AngleCandelas.GetLength(1) });
				// Entry [1,1] pairs the second vertical angle (45 in "0 45 90") with the second
				// horizontal one (180 in "0 180"). Its candela, 70, is the middle value of the
				// second row, "90, 70, 5".
				Assert.Equal(45f, map.AngleCandelas[1, 1].verticalAngle);
				Assert.Equal(180f, map.AngleCandelas[1, 1].horizontalAngle);
				Assert.Equal(70f, map.AngleCandelas[1, 1].candela);

				// As IesLibraryManager.AddCustomMap saves a custom map; loaded again, the map keeps
				// the id that lights refer to it by.
				map.Name = "Custom IES 1";
				map.SetUniqueId("custom_" + map.Name);
				// The sample is deleted so that the only .ies file left in dir is the saved one,
				// which GetFiles(...)[0] below relies on.
				File.Delete(file);
				IesFileParser.SaveToFile(map, dir);
				IesLightMap read = IesFileParser.ReadIesFile(Directory.GetFiles(dir, "*.ies")[0]);
				Assert.Equal("custom_Custom IES 1", read.UniqueId);
				Assert.Equal(map.AngleCandelas, read.AngleCandelas);
				Assert.Equal(map.SizeZ, read.SizeZ);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void FileWithoutTiltLineOrWithTooFewValuesIsNotRead()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ies");
			try
			{
				// The file ends before any TILT line, so the parser returns null.
				File.WriteAllText(file, "IESNA:LM-63-2002\n[TEST] 1\n");
				Assert.Null(IesFileParser.ReadIesFile(file));
				// With one value dropped, only 5 of the 3 x 2 = 6 candela values remain, which
				// also gives null.
				File.WriteAllText(file, Sample.Replace("90, 70, 5\n", "90, 70\n"));
				Assert.Null(IesFileParser.ReadIesFile(file));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}

	[Collection(FrameworkCollection.Name)]
	public class IesLibraryManagerTests
	{
		/// <summary>
		/// As at a first start: the user's first custom map is added while no custom folder, and so no
		/// custom preview, exists yet.
		/// </summary>
		[Fact]
		public void FirstCustomMapIsAddedWithoutACustomFolder()
		{
			string custom = Path.Combine(Get.PritezaSettings.IesFilesPath, "Custom");
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ies");
			// The Custom folder is removed first to reproduce the state before any custom map
			// exists. It is removed again in finally.
			if (Directory.Exists(custom))
				Directory.Delete(custom, true);
			File.WriteAllText(file, IesFileParserTests.Sample);
			try
			{
				IesLightMap map = IesFileParser.ReadIesFile(file);
				IesLibraryManager.Instance.AddCustomMap(map);

				Assert.Equal("Custom IES 1", map.Name);
				// The new map is placed first in the library's list.
				Assert.Same(map, IesLibraryManager.Instance.GetIesMaps()[0]);
				Assert.Null(IesLibraryManager.Instance.GetIesPreview(map));
				// The saved file is named "custom_" plus the name the map was given.
				Assert.True(File.Exists(Path.Combine(custom, "custom_Custom IES 1.ies")));
			}
			finally
			{
				File.Delete(file);
				if (Directory.Exists(custom))
					Directory.Delete(custom, true);
			}
		}
	}
}
