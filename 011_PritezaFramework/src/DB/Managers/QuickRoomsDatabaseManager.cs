/*
 * Supplies a fixed palette of wall and room shapes under one default brand. GetDatabaseObjects
 * returns a draw-walls entry, then the plain and roofed room shapes with localized names and
 * relative image paths. Up to four terrace entries follow, and each appears only when its template
 * project file exists on disk. Brand lookup ignores the id, series are empty and filter queries
 * return null.
 */
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    public class QuickRoomsDatabaseManager : BaseDBManager
    {
        public QuickRoomsDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.QuickRooms, FrameworkStrings.WALLS_ROOMS, false, false);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.WALLS_ROOMS);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            var brand = new QuickRoomDatabaseBrand("default_rooms", "Default Rooms");
            brands.Add(brand);
            return brands;
        }

        /// <summary>
        /// The id is ignored; the same default brand is rebuilt on each call.
        /// </summary>
        public override IDatabaseBrand GetBrand(string barndID)
        {
            return new QuickRoomDatabaseBrand("default_rooms", "Default Rooms");
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            List<IDatabaseObject> objects = new List<IDatabaseObject>();
            // Each shape entry passes the same localized string as its first two arguments, so
            // that value follows the current UI language. Image paths are relative, such as
            // LevelEditor\WallDraw.png.
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.DRAW_WALLS, FrameworkStrings.DRAW_WALLS, "LevelEditor\\WallDraw.png"));
            QuickRoomDatabaseObject qrdbObj = new QuickRoomDatabaseObject(FrameworkStrings.RECTANGULAR_ROOM, FrameworkStrings.RECTANGULAR_ROOM, "QuickRoom\\RectangularRoom.png");
            objects.Add(qrdbObj);
            qrdbObj = new QuickRoomDatabaseObject(FrameworkStrings.LSHAPE_ROOM, FrameworkStrings.LSHAPE_ROOM, "QuickRoom\\LShapeRoom.png");
            objects.Add(qrdbObj);
            qrdbObj = new QuickRoomDatabaseObject(FrameworkStrings.TSHAPE_ROOM, FrameworkStrings.TSHAPE_ROOM, "QuickRoom\\TShapeRoom.png");
            objects.Add(qrdbObj);
            qrdbObj = new QuickRoomDatabaseObject(FrameworkStrings.SSHAPE_ROOM, FrameworkStrings.SSHAPE_ROOM, "QuickRoom\\SShapeRoom.png");
            objects.Add(qrdbObj);
            // The plain shapes end here; a single wall and the roofed variants follow. Callers
            // receive the entries in the order they are added.
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.PENTAGON_ROOM, FrameworkStrings.PENTAGON_ROOM, "QuickRoom\\Pentagon.png"));

            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.SINGLE_WALL, FrameworkStrings.SINGLE_WALL, "QuickRoom\\SingleWall.png"));

            // The roofed variants pair each localized name with a separate image under QuickRoom.
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.WITH_ROUND_WALL_ROOM, FrameworkStrings.WITH_ROUND_WALL_ROOM, "QuickRoom\\RectangleWithRoundWall.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF, FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF, "QuickRoom\\RectangleWithSlant.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS, FrameworkStrings.RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS, "QuickRoom\\RectangleWithOppositeSlants.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS, FrameworkStrings.RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS, "QuickRoom\\RectangleWithAdjacentSlants.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.LSHAPE_ROOM_WITH_ROOF, FrameworkStrings.LSHAPE_ROOM_WITH_ROOF, "QuickRoom\\LShapeWithSlant.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.LSHAPE_ROOM_WITH_TWO_ROOFS, FrameworkStrings.LSHAPE_ROOM_WITH_TWO_ROOFS, "QuickRoom\\LShapeWith2Slants.png"));
            objects.Add(new QuickRoomDatabaseObject(FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF_CORNER, FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF_CORNER, "QuickRoom\\RectangleWithRoofCorner.png"));


            // The folder name stays fixed and untranslated because it locates the template on
            // disk. The display name is the localized prefix plus a number, for example
            // TERRACE_VERSION + " 1".
            var terrace = CreateTerraceRecord("Terrasse Version 1", FrameworkStrings.TERRACE_VERSION + " 1", "QuickRoom\\Terrace1.png");
            // Missing templates are skipped, so the list holds 14 fixed entries plus zero to four
            // terraces.
            if (terrace != null)
                objects.Add(terrace);
            terrace = CreateTerraceRecord("Terrasse Version 2", FrameworkStrings.TERRACE_VERSION + " 2", "QuickRoom\\Terrace2.png");
            if (terrace != null)
                objects.Add(terrace);
            terrace = CreateTerraceRecord("Terrasse Version 3", FrameworkStrings.TERRACE_VERSION + " 3", "QuickRoom\\Terrace3.png");
            if (terrace != null)
                objects.Add(terrace);
            terrace = CreateTerraceRecord("Terrasse Version 4", FrameworkStrings.TERRACE_VERSION + " 4", "QuickRoom\\Terrace4.png");
            if (terrace != null)
                objects.Add(terrace);

            return objects;
        }

        /// <summary>
        /// Builds the template path as PritezaDataPath +
        /// ProjectTemplates\&lt;folder&gt;\&lt;folder&gt;.vpr. Plain concatenation means
        /// PritezaDataPath must end in a separator. For example, "D:\Data\" with "Terrasse Version
        /// 1" gives D:\Data\ProjectTemplates\Terrasse Version 1\Terrasse Version 1.vpr.
        /// </summary>
        private QuickRoomDatabaseObject CreateTerraceRecord(string folderName, string name, string imagePath)
        {
            var projectFilePath = Get.PritezaSettings.PritezaDataPath + @"ProjectTemplates\" + folderName + @"\" + folderName + ".vpr";
            if (File.Exists(projectFilePath))
            {
                // Unlike the shape entries, the first argument here is the template file path
                // rather than a localized name.
                return new QuickRoomDatabaseObject(projectFilePath, name, imagePath);
            }

            return null;
        }

        /// <summary>
        /// A series always yields an empty list, so callers can iterate the result without checks.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        /// <summary>
        /// Filters give null rather than an empty list, unlike the series overload, so callers must
        /// handle both results.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }
    }
}
