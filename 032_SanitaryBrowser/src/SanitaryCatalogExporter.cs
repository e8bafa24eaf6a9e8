/*
 * Exports sanitary objects as a static HTML catalog: an index page listing the given objects and,
 * when a series list is present, one page per series, all sharing a navigation row. ExportDatabase
 * picks the objects and series from a database or from one series and derives the output folder.
 * ExportObjects runs WriteSite and then empties the thumbnail cache. WriteSite creates the
 * folders, copies the logo and stylesheets, and assembles each page from BuildHeader, BuildBody
 * and BuildFooter. BuildObjectCell converts each thumbnail to PNG once per export and remembers
 * its path in s_cache for every later page of that export.
 */
namespace SanitaryBrowser
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::Priteza.Datamodel.Architect.SanitaryObjects;
    using global::Priteza.Framework;
    using global::Priteza.Framework.Sanitary;
    using global::Priteza.Framework.Util.FileUtils;

    internal partial class SanitaryCatalogExporter
    {
        /// <summary>
        /// The site goes into a folder named after the file and placed beside it: a fileName of
        /// C:\out\catalog.html gives C:\out\catalog, with the index page at
        /// C:\out\catalog\index.html.
        /// </summary>
        public static void ExportDatabase(ISanitaryDatabase database, ISanitarySeries series, string fileName)
        {
            string directory = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName);
            List<ISanitary> objects = null;
            List<ISanitarySeries> seriesList = null;
            // With no series, every object of the database goes on the index, and GetSeries(true)
            // supplies the series pages and links. With a series, only its objects are exported
            // and seriesList stays null, so no series pages or navigation links are written.
            if (series == null)
            {
                objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(database);
                seriesList = database.GetSeries(true);
            }
            else
            {
                objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(series);
            }

            ExportObjects(objects, seriesList, directory);
        }

        /// <summary>
        /// Empties s_cache even when WriteSite throws, so the next export converts its thumbnails
        /// again into its own Objects folder instead of reusing paths remembered from this one.
        /// </summary>
        public static void ExportObjects(List<ISanitary> objects, List<ISanitarySeries> seriesList, string directory)
        {
            try
            {
                WriteSite(objects, seriesList, directory);
            }
            finally
            {
                s_cache.Clear();
            }
        }

        /// <summary>
        /// The pages refer to logo.png, css/ and Objects/ by relative paths, so those must sit next
        /// to the pages as created here.
        /// </summary>
        public static void WriteSite(List<ISanitary> objects, List<ISanitarySeries> seriesList, string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string objectsFolder = Path.Combine(directory, "Objects");
            if (!Directory.Exists(objectsFolder))
            {
                Directory.CreateDirectory(objectsFolder);
            }

            // A missing source, or a logo.png left by an earlier export, raises IOException, which
            // is ignored so that the pages are still written; other exceptions propagate.
            try
            {
                File.Copy(global::Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "Images\\MessageCenter\\logo.png", directory + "\\logo.png");
            }
            catch (IOException)
            {
            }

            // An IOException while copying the stylesheets is ignored the same way, and the pages
            // then have no css files to load.
            try
            {
                string source = global::Priteza.Framework.Get.PritezaSettings.PritezaDataPath + "Sani\\CSS";
                string cssFolder = Path.Combine(directory, "css");
                if (!Directory.Exists(cssFolder))
                {
                    Directory.CreateDirectory(cssFolder);
                }

                new CopyDirectoryOperation(source, cssFolder).Run();
            }
            catch (IOException)
            {
            }

            string page = string.Empty;
            // The index, written after these pages, reuses through s_cache the thumbnails
            // converted here.
            if (seriesList != null)
            {
                foreach (ISanitarySeries series in seriesList)
                {
                    List<ISanitary> sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(series);
                    page = BuildHeader("Objects Library");
                    page += BuildBody(sanitaryObjects, seriesList, series, objectsFolder);
                    page += BuildFooter();
                    // The file name is series plus the SeriesID, the same name BuildBody links to,
                    // so the two must change together.
                    StreamWriter streamWriter = new StreamWriter(directory + "\\series" + series.SeriesID + ".html");
                    streamWriter.Write(page);
                    streamWriter.Close();
                }
            }

            // The index is always written with no current series, so All Objects is bold and every
            // series appears as a link.
            page = BuildHeader("Objects Library");
            page += BuildBody(objects, seriesList, null, objectsFolder);
            page += BuildFooter();
            StreamWriter indexWriter = new StreamWriter(directory + "\\index.html");
            indexWriter.Write(page);
            indexWriter.Close();
        }

        private static string BuildHeader(string title)
        {
            string text = string.Empty;
            text = text + "<!DOCTYPE html> " + "<html > ";
            return string.Concat(new string[]
            {
                text,
                "<head> ",
                "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">",
                "  <title></title>",
                "  <meta charset=\"utf-8\">",
                "  <link rel=\"stylesheet\" href=\"css/base.css\">",
                "  <link rel=\"stylesheet\" href=\"css/media.css\">",
                "  <link rel=\"stylesheet\" href=\"css/grid.css\">",
                "  <link rel=\"stylesheet\" href=\"css/core.css\">",
                " </head>  "
            });
        }

        private static string BuildFooter()
        {
            string text = string.Empty;
            return text + " <footer>" + " <div class=\"container\">" + " <div class=\"row\">" + " <div class=\"sub-footer-sep span12\">&nbsp;</div> " + "  <div id=\"sub-footer\">" + "    <div class=\"span4\">© 2013 PriteZa GmBH</div> " + "    <div class=\"span8\">" + "      </div>" + "    </div>" + "  </div>" + " </div>" + " </footer>" + "<BR>" + "<BR>" + "</body> " + "</html> ";
        }

        /// <summary>
        /// currentSeries decides which navigation entry is bold instead of a link: null means the
        /// index page, otherwise the matching series, compared by reference.
        /// </summary>
        private static string BuildBody(List<ISanitary> objects, List<ISanitarySeries> seriesList, ISanitarySeries currentSeries, string objectsFolder)
        {
            string text = string.Empty;
            text = " <body> ";
            text += "     <div >";
            text += "          <div  >";
            text += "      <header class=\"cont-full\">";
            text += "       <div class=\"container\">";
            text += "        <div class=\"row\">";
            text += "       <div class=\"logo span4\">";
            text += "         <img src=\"logo.png\" alt=\"\">";
            text += "       </div>   ";
            text += "       <nav class=\"span8 menu-header\">";
            text += "         </nav> ";
            text += "         </div><!-- class:row -->  ";
            text += "     </div></header><!-- /header -->";
            text += " <div id=\"gallery\" class=\"container\">";
            text += "    <div class=\"row\">";
            text += "<BR>";
            text += "<table align=\"center\" cellpadding = \"2\" width=\"1024\"  style=\"font-family: Arial; font-size: 14px\"  > ";
            text += " <tr> ";
            text += "  ";
            text += "<td >";
            text += "</td>";
            text += "<td  align=\"Center\" > ";
            if (currentSeries == null)
            {
                text += "<b> All Objects </b> &nbsp;  &nbsp;";
            }
            else
            {
                text += " <a href=\"index.html\" > All Objects </a>   &nbsp;  &nbsp;";
            }

            if (seriesList != null)
            {
                foreach (ISanitarySeries series in seriesList)
                {
                    if (currentSeries != series)
                    {
                        text = text + " <a href=\"series" + series.SeriesID + ".html\" > " + series.Name + "</a>  &nbsp;  &nbsp;";
                    }
                    else
                    {
                        text = text + "<b>" + series.Name + "</b>  &nbsp;  &nbsp;";
                    }
                }
            }

            text += "</td>";
            text += " </tr> ";
            text += " <tr> ";
            text += "<td   align=\"left\">";
            text += "    ";
            text += "</td>";
            text += "  <td>";
            text += "<table align=\"center\" cellpadding = \"2\"  CELLSPACING = \"10\" width=\"1024\"  style=\"font-family: Arial; font-size: 9px\"  > ";
            // cellsInRow counts the cells in the open row. A row is closed after its sixth cell, so
            // there are six objects per row.
            int cellsInRow = 0;
            foreach (ISanitary sanitaryObject in objects)
            {
                if (cellsInRow == 0)
                {
                    text += "<tr>";
                }

                text = text + "<td width =\"150\" align=\"center\"> " + BuildObjectCell(sanitaryObject, objectsFolder) + "</td>";
                // On the sixth cell cellsInRow is 5, so the row closes and the next object opens a
                // new one.
                if (cellsInRow >= 5)
                {
                    text += "</tr>";
                    cellsInRow = 0;
                }
                else
                {
                    cellsInRow++;
                }
            }

            // A partly filled last row is padded to six cells and closed. For 8 objects, the first
            // row takes six, cellsInRow ends at 2, and four empty cells are added. With no
            // objects, or a multiple of six, no row is open and nothing is added.
            if (cellsInRow > 0 && cellsInRow < 6)
            {
                for (int i = 0; i < 6 - cellsInRow; i++)
                {
                    text += "<td width =\"150\" align=\"center\"> </td>";
                }

                text += "</tr>";
            }

            text += "</td> </tr>";
            text += " </table>";
            text += "</td> </tr>";
            text += " </table>";
            text += "   </div>    ";
            text += " </div>";
            text += "</div><!-- id:main -->";
            return text + "</div><!-- id:wrap -->";
        }

        /// <summary>
        /// Maps BrandID_ObjectID to the relative image path already used in the current export;
        /// filled by BuildObjectCell and emptied by ExportObjects.
        /// </summary>
        private static Dictionary<string, string> s_cache = new Dictionary<string, string>();

        /// <summary>
        /// One object's cell: its thumbnail, saved once per export into the objects folder (s_cache), with
        /// order number and description beneath.
        /// </summary>
        private static string BuildObjectCell(ISanitary obj, string folder)
        {
            // The key also names the PNG file, so objects with the same brand and object ID share
            // one image.
            string key = obj.BrandID + "_" + obj.ObjectID;
            string image;
            if (!s_cache.TryGetValue(key, out image))
            {
                image = "Objects/" + key + ".png";
                // An object without a picture keeps its cell; only its image is missing.
                if (File.Exists(obj.ThumbnailFileName))
                {
                    // A null result from DecodeVsJpeg is skipped by ?. so nothing is saved; a
                    // decoded image is disposed once written.
                    using (System.Drawing.Image thumbnail = Priteza.Framework.Util.ImageUtil.DecodeVsJpeg(obj.ThumbnailFileName, true))
                        thumbnail?.Save(Path.Combine(folder, key + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                // The path is cached even when no file was written, so later pages do not retry
                // the conversion.
                s_cache[key] = image;
            }
            return "<img src=\"" + image + "\" width=\"140\"><br><b>" + obj.OrderNumber + "</b><br>" + obj.Description;
        }
    }
}
