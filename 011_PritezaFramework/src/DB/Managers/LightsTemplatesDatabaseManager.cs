/*
 * Serves light templates as database objects: on the first call it loads template XML files from a
 * shared directory, or builds and saves five default templates when the directory is missing, and
 * resolves each template's fill and focus catalog objects. It then computes fill-light points from
 * the current level's ceiling data, plus focus points along walls and inside apertures, and
 * renders preview thumbnails by drawing the level's walls and overlaying the light shapes. The
 * template list, ceiling data, relevant murals and an invalidation flag are static, so every
 * instance and static method shares them. Model changes passed to UpdateTeplatesData clear cached
 * points and raise DataChanged, and the next GetDatabaseObjects call recomputes whatever was
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.DB.Managers
{
    /// <summary>
    /// Exposes a single fixed brand with no series; all template objects come from
    /// GetDatabaseObjects(IDatabaseBrand), whatever brand is passed.
    /// </summary>
    public class LightsTemplatesDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Ceiling data for the current level, computed at most once and shared by all templates
        /// until InvalidateTemplates clears it.
        /// </summary>
        private static List<LightTemplatesCalculator.CeilingTemplateData> ceilingData;

        /// <summary>
        /// Murals near the ceiling or holding a focus-capable aperture, cached for drawing the
        /// level thumbnail; cleared by InvalidateTemplates.
        /// </summary>
        private static List<Mural> relevantMurals;

        /// <summary>
        /// Null means templates have not been loaded yet; RefreshLightTemplates sets it back to
        /// null so the next GetDatabaseObjects reloads from disk.
        /// </summary>
        private static List<LightTemplateProperties> lightTemplates;

        /// <summary>
        /// Set when cached points are cleared and reset once GetDatabaseObjects rebuilds them, so
        /// InvalidateFocusPoints raises DataChanged at most once between rebuilds.
        /// </summary>
        private static bool templatesInvalidated;

        private string brandId = "LightTemplatesID";

        private string brandName = "Default Light Templates";

        /// <summary>
        /// Matches the five cases handled in CreateDefaultTemplate; higher counters would find no
        /// catalog object.
        /// </summary>
        private int DefaultTemplatesCount { get; } = 5;


        public LightsTemplatesDatabaseManager()
        {
            base.DatabaseInfo = new DatabaseInfo(DatabaseTypes.LightTemplates, FrameworkStrings.LIGHT_TEMPLATES, false, false);
        }

        protected override void ChangeLanguage()
        {
            base.DatabaseInfo.SetName(FrameworkStrings.LIGHT_TEMPLATES);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>
            {
                new LightTemplateDatabaseBrand(brandId, brandName)
            };
        }

        /// <summary>
        /// Static and declared with new, so it hides the base class event; listeners must subscribe
        /// to this class's event to receive template changes.
        /// </summary>
        public new static event Action DataChanged;

        /// <summary>
        /// The argument is ignored; the single built-in brand is always returned.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandId)
        {
            return new LightTemplateDatabaseBrand(this.brandId, brandName);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        /// <summary>
        /// Lazily loads the templates, then completes any missing fill and focus points for the
        /// current level before wrapping each template as a database object. Returns an empty list
        /// when nothing loaded or there is no level with walls.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            List<IDatabaseObject> list = new List<IDatabaseObject>();
            if (lightTemplates == null)
            {
                // A missing template directory is treated as the first run, which creates and
                // saves the defaults instead of reading files.
                bool isFirstRun = !Directory.Exists(GetLightTemplatePath());
                int expectedCount = 0;
                if (isFirstRun)
                {
                    expectedCount = DefaultTemplatesCount;
                    lightTemplates = CreateDefaultTemplates(DefaultTemplatesCount);
                }
                else
                {
                    string[] files = GetTemplateFiles();
                    expectedCount = files.Length;
                    lightTemplates = LoadTemplates(files);
                }

                // A shortfall means some templates could not be resolved against the lights
                // catalog. For example, 3 XML files with one unresolvable fill light give 2 < 3,
                // so the user is offered the updates manager for the lights database.
                if (lightTemplates.Count < expectedCount)
                {
                    if (PritezaMessageBox.Show(FrameworkStrings.UPDATE_LIGHTS_DATABASE_TO_SEE_TEMPLATES) == DialogResult.OK)
                    {
                        Get.OperationManager.Execute("void ShowUpdatesManager(Form,DatabaseType)", this, DatabaseTypes.Lights);
                    }

                    // The list stays non-null even when empty, so the prompt is not repeated on
                    // later calls until RefreshLightTemplates resets it.
                    if (isFirstRun && lightTemplates.Count == 0)
                    {
                        return list;
                    }
                }
            }

            if (lightTemplates == null || lightTemplates.Count == 0)
            {
                return list;
            }

            // The loaded templates are kept; only point computation and object creation are
            // skipped until a level with walls exists.
            if (Get.CurLevel == null || Get.CurLevel.Walls.Count < 1)
            {
                return list;
            }

            if (relevantMurals == null)
            {
                relevantMurals = GetRelevantMurals(Get.CurLevel);
            }

            foreach (LightTemplateProperties item in lightTemplates)
            {
                // Points are null only for new templates or after invalidation, so unchanged
                // templates keep their earlier points, and ceiling data is fetched once for the
                // whole loop.
                if (item.FillLightsPoints == null)
                {
                    if (ceilingData == null)
                    {
                        ceilingData = LightTemplatesCalculator.GetCeilingData(Get.CurLevel);
                    }

                    item.FillLightsPoints = LightTemplatesCalculator.GetFillLightPoints(item, ceilingData);
                }

                // FillFocusPoints skips each part that is already computed, so calling it on every
                // pass only fills what was cleared.
                FillFocusPoints(item);
                list.Add(new LightTemplateDatabaseObject(item.Filepath, item.Name, item));
            }

            // Marks the caches as rebuilt, which re-arms InvalidateFocusPoints and the
            // ceilingData/invalidated test in UpdateTeplatesData.
            templatesInvalidated = false;
            return list;
        }

        public static void GenerateImage(LightTemplateProperties properties)
        {
            properties.Preview = GetImage(properties);
        }

        /// <summary>
        /// The level image is disposed once DrawLights has copied it into a new bitmap; the caller
        /// owns the returned image.
        /// </summary>
        public static Image GetImage(LightTemplateProperties properties)
        {
            using (LevelGraphic2D graphics = new LevelGraphic2D())
            {
                using (Image image = CreateLevelImage(graphics))
                {
                    return DrawLights(image, graphics, properties);
                }
            }
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }

        /// <summary>
        /// Does nothing if templates were never loaded; otherwise clears all cached points and
        /// drops the list so the next query rereads the files.
        /// </summary>
        public static void RefreshLightTemplates()
        {
            if (lightTemplates == null)
            {
                return;
            }

            InvalidateTemplates(createImage: false);
            lightTemplates = null;
            OnDataChanged();
        }

        /// <summary>
        /// Creates the directory if needed and returns only top-level *.xml files.
        /// </summary>
        private string[] GetTemplateFiles()
        {
            string lightTemplatePath = GetLightTemplatePath();
            if (!Directory.Exists(lightTemplatePath))
            {
                Directory.CreateDirectory(lightTemplatePath);
            }

            return Directory.GetFiles(lightTemplatePath, "*.xml");
        }

        /// <summary>
        /// Files whose template cannot be read or completed are skipped, which is what makes the
        /// count check in GetDatabaseObjects fall short.
        /// </summary>
        private List<LightTemplateProperties> LoadTemplates(string[] files)
        {
            List<LightTemplateProperties> list = new List<LightTemplateProperties>();
            foreach (string path in files)
            {
                LightTemplateProperties lightTemplateProperies = CreateLightTemplateProperies(path);
                if (lightTemplateProperies != null)
                {
                    list.Add(lightTemplateProperies);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for an empty path, or when the file yields no template or CompleteTemplate
        /// rejects it.
        /// </summary>
        public static LightTemplateProperties CreateLightTemplateProperies(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return CompleteTemplate(LightTemplateXmlSerializer.ReadLightTemplateProperties(path));
        }

        /// <summary>
        /// A mural counts if its top edge rises above the level height minus 501, or if any of its
        /// apertures can take focus lights. Example: level height 2700 gives a limit of 2199, so a
        /// mural mounted at 2000 with height 300 (top 2300) is included.
        /// </summary>
        private List<Mural> GetRelevantMurals(Level level)
        {
            List<Mural> list = new List<Mural>();
            double ceilingLimit = level.Height - 501.0;
            foreach (Room room in level.Rooms)
            {
                foreach (Mural mural in room.Murals)
                {
                    if (IsNearCeiling(mural, ceilingLimit))
                    {
                        list.Add(mural);
                    }
                    else if (mural.Apertures.Count > 0)
                    {
                        foreach (Aperture aperture in mural.Apertures)
                        {
                            if (LightTemplatesCalculator.IsAvailableForFocusLights(aperture))
                            {
                                list.Add(mural);
                                // Stops after the first suitable aperture so a mural is added only
                                // once.
                                break;
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Uses the same 501 offset as GetRelevantMurals, against the current level's height.
        /// </summary>
        private static bool IsNearCeiling(Mural mural)
        {
            double ceilingLimit = Get.CurLevel.Height - 501.0;
            return IsNearCeiling(mural, ceilingLimit);
        }

        private static bool IsNearCeiling(Mural mural, double globalMaxMuralHeight)
        {
            return mural.GlobalMountingHeight + mural.Height > globalMaxMuralHeight;
        }

        /// <summary>
        /// Computes wall focus points and aperture focus points only when each is enabled and not
        /// yet cached, leaving existing results untouched.
        /// </summary>
        public static void FillFocusPoints(LightTemplateProperties properties)
        {
            if (properties == null)
            {
                return;
            }

            if (properties.FocusWallPoints == null && properties.ApplyFocusLightsForWalls)
            {
                List<Tuple<List<Point2D>, double>> focusLightPointsAlongWall = LightTemplatesCalculator.GetFocusLightPointsAlongWall(properties.FocusLight, properties.MinDistanceBetweenLightsForWalls, out WallFace wallSide);
                // The points come with the wall face the calculator reported through its out
                // parameter, and both are stored together on the template.
                properties.SetLongestWallData(focusLightPointsAlongWall, wallSide);
            }

            if (properties.FocusHollowPoints == null && properties.ApplyFocusLightsForHollows)
            {
                List<LightTemplateProperties.ApertureLightsData> list = new List<LightTemplateProperties.ApertureLightsData>();
                ISanitary focusLight = properties.FocusLight;
                if (focusLight != null)
                {
                    // Walks every aperture of the current level and keeps only those that yield at
                    // least one point set.
                    foreach (Aperture aperture in Get.CurLevel.Apertures)
                    {
                        List<Tuple<List<Point2D>, double>> lightPointsInsideAperture = LightTemplatesCalculator.GetLightPointsInsideAperture(aperture, focusLight, properties.MinDistanceBetweenLightsForHollows, allowDefaultLight: false);
                        if (lightPointsInsideAperture != null && lightPointsInsideAperture.Count != 0)
                        {
                            list.Add(new LightTemplateProperties.ApertureLightsData(aperture, lightPointsInsideAperture));
                        }
                    }
                }

                // Assigned even when empty or when there is no focus light, so the list stays
                // non-null and is not recomputed until CleanFocusPoints or CleanLightPoints clears
                // it.
                properties.FocusHollowPoints = list;
            }
        }

        /// <summary>
        /// Copies the level image into a new bitmap and stamps the fill shape at each fill point
        /// and the focus shape at each wall and aperture focus point. Each shape is centred by
        /// translating by the point minus its bounds centre: bounds X=0, Width=100 give offsetX=50,
        /// so a point at x=1000 is drawn with shift 950.
        /// </summary>
        private static Image DrawLights(Image img, LevelGraphic2D g, LightTemplateProperties template)
        {
            Bitmap bitmap = new Bitmap(img);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (Pen pen = new Pen(ColorSchema.SelectedObjectColor))
                {
                    // Redirects the shared level graphic so its DrawShape calls paint on the copy,
                    // not on the source image.
                    g.Graphics = graphics;
                    List<Tuple<List<Point2D>, double>> fillLightsPoints = template.FillLightsPoints;
                    if (fillLightsPoints != null && fillLightsPoints.Count > 0)
                    {
                        SaniManufacturerDBManager saniManufacturerDBManager = GetManufacturerDBManager(template.FillLight);
                        try
                        {
                            // The fill light's manufacturer database connection is held open only
                            // while fill shapes are drawn, and the finally block closes it even if
                            // drawing throws.
                            saniManufacturerDBManager?.OpenConnection();
                            GeneralPath fillLightShape = template.FillLightShape;
                            Rectangle2D bounds = fillLightShape.GetBounds();
                            double offsetX = bounds.X + bounds.Width / 2.0;
                            double offsetY = bounds.Y + bounds.Height / 2.0;
                            foreach (Tuple<List<Point2D>, double> item in fillLightsPoints)
                            {
                                foreach (Point2D point in item.Item1)
                                {
                                    AffineTransform transform = AffineTransform.GetTranslateInstance(point.X - offsetX, point.Y - offsetY);
                                    g.DrawShape(fillLightShape, transform, pen);
                                }
                            }
                        }
                        finally
                        {
                            saniManufacturerDBManager?.CloseConnection();
                        }
                    }

                    // The wall and aperture focus points are all drawn with the focus light shape.
                    if (HasFocusPoints(template))
                    {
                        GeneralPath focusLightShape = template.FocusLightShape;
                        Rectangle2D bounds2 = focusLightShape.GetBounds();
                        double offsetX2 = bounds2.X + bounds2.Width / 2.0;
                        double offsetY2 = bounds2.Y + bounds2.Height / 2.0;
                        if (template.FocusWallPoints != null && template.FocusWallPoints.Count > 0)
                        {
                            foreach (Tuple<List<Point2D>, double> focusWallPoint in template.FocusWallPoints)
                            {
                                foreach (Point2D point in focusWallPoint.Item1)
                                {
                                    AffineTransform transform2 = AffineTransform.GetTranslateInstance(point.X - offsetX2, point.Y - offsetY2);
                                    g.DrawShape(focusLightShape, transform2, pen);
                                }
                            }
                        }

                        if (template.FocusHollowPoints != null && template.FocusHollowPoints.Count > 0)
                        {
                            foreach (LightTemplateProperties.ApertureLightsData focusHollowPoint in template.FocusHollowPoints)
                            {
                                foreach (Tuple<List<Point2D>, double> locationsDatum in focusHollowPoint.LocationsData)
                                {
                                    foreach (Point2D point in locationsDatum.Item1)
                                    {
                                        AffineTransform transform3 = AffineTransform.GetTranslateInstance(point.X - offsetX2, point.Y - offsetY2);
                                        g.DrawShape(focusLightShape, transform3, pen);
                                    }
                                }
                            }
                        }
                    }

                    return bitmap;
                }
            }
        }

        /// <summary>
        /// Returns null when there is no light or its brand's database is not a SaniDatabase;
        /// callers use null-conditional calls on the result.
        /// </summary>
        private static SaniManufacturerDBManager GetManufacturerDBManager(ISanitary sanitary)
        {
            if (sanitary == null)
            {
                return null;
            }

            if (SanitaryDatabaseManager.Instance.GetDatabase(sanitary.BrandID) is SaniDatabase saniDatabase)
            {
                return SaniDBManager.Instance.GetManufacturerDBManager(saniDatabase.Database);
            }

            return null;
        }

        private static bool HasFocusPoints(LightTemplateProperties template)
        {
            if (template.FocusWallPoints != null && template.FocusWallPoints.Count > 0)
            {
                return true;
            }

            if (template.FocusHollowPoints != null && template.FocusHollowPoints.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scales the level bounding rectangle so its longer side fits a DPI-compensated 256-pixel
        /// square minus a 4-pixel margin on each side. Example at 256: inner size 248, a 10000×5000
        /// level gives scale 0.0248 and a 256×132 bitmap. Without a level or bounds, a blank 10×10
        /// bitmap is returned.
        /// </summary>
        private static Image CreateLevelImage(LevelGraphic2D g)
        {
            int margin = 4;
            int thumbnailSize = DpiCompensateHelper.CompensateDpi(256);
            Level curLevel = Get.CurLevel;
            Rectangle2D rectangle2D = curLevel?.BoundingRectangle;
            if (rectangle2D == null)
            {
                return new Bitmap(10, 10);
            }

            double innerSize = thumbnailSize - margin * 2;
            double scale = ((!(rectangle2D.Width >= rectangle2D.Height)) ? (innerSize / rectangle2D.Height) : (innerSize / rectangle2D.Width));
            Rectangle2D area = new Rectangle2D(0.0, 0.0, rectangle2D.Width * scale + (double)(margin * 2), rectangle2D.Height * scale + (double)(margin * 2));
            Bitmap bitmap = new Bitmap((int)area.Width, (int)area.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                g.Graphics = graphics;
                g.Scale = scale;
                g.Area = rectangle2D;
                g.Offset = new Point2D(margin, margin);
                // Draws the walls with whatever relevantMurals currently holds.
                g.OutputModeDrawWalls(curLevel, relevantMurals);
            }

            return bitmap;
        }

        /// <summary>
        /// While true, UpdateTeplatesData ignores every model change.
        /// </summary>
        public static bool NotUpdateTemplate { get; set; }

        public static string GetLightTemplatePath()
        {
            return AllUsersDataPaths.LightTemplatesDirectoryPath;
        }

        public static string GetNewTemplatePath()
        {
            // The generator is given a pattern in which '#' is the placeholder character to
            // replace.
            return FileNameGenerator.GenerateNextFileName(GetLightTemplatePath() + "\\template###." + "xml", '#');
        }

        /// <summary>
        /// A path is drawn only when the previous one was used, so a default that fails to resolve
        /// does not consume a file name. Example: if index 0 fails, index 1 reuses the same path.
        /// Each created template is saved immediately.
        /// </summary>
        private List<LightTemplateProperties> CreateDefaultTemplates(int numberOfDefaultTemplates)
        {
            List<LightTemplateProperties> list = new List<LightTemplateProperties>();
            string templatePath = string.Empty;
            for (int i = 0; i < numberOfDefaultTemplates; i++)
            {
                if (string.IsNullOrEmpty(templatePath))
                {
                    templatePath = GetNewTemplatePath();
                }

                LightTemplateProperties lightTemplateProperties = CreateDefaultTemplate(i, templatePath);
                lightTemplateProperties = CompleteTemplate(lightTemplateProperties);
                if (lightTemplateProperties != null)
                {
                    templatePath = string.Empty;
                    SaveTemplate(lightTemplateProperties);
                    list.Add(lightTemplateProperties);
                }
            }

            return list;
        }

        private static void SaveTemplate(LightTemplateProperties template)
        {
            LightTemplateXmlSerializer.SaveTemplate(template.Filepath, template);
        }

        /// <summary>
        /// Matches on the exact file path string and returns the first hit, or -1 when not found or
        /// not loaded.
        /// </summary>
        private static int IndexOfTemplate(string path)
        {
            if (string.IsNullOrEmpty(path) || lightTemplates == null)
            {
                return -1;
            }

            for (int i = 0; i < lightTemplates.Count; i++)
            {
                if (path == lightTemplates[i].Filepath)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Copies the new values into the cached instance instead of replacing it, so objects
        /// already holding that instance see the change. The template is then saved to the given
        /// path and its preview is redrawn. Unknown paths are ignored.
        /// </summary>
        public static void UpdateTemplate(string path, LightTemplateProperties p)
        {
            if (string.IsNullOrEmpty(path) || lightTemplates == null)
            {
                return;
            }

            int index = IndexOfTemplate(path);
            if (index < 0)
            {
                return;
            }

            LightTemplateProperties lightTemplateProperties = lightTemplates[index];
            lightTemplateProperties.SetProperties(p);
            LightTemplateXmlSerializer.SaveTemplate(path, lightTemplateProperties);
            UpdatePreview(lightTemplateProperties);
        }

        /// <summary>
        /// The file is deleted only for a template found in the cache; a failed delete is reported,
        /// not thrown, and the template stays removed from the list.
        /// </summary>
        public static void RemoveTemplate(string path)
        {
            if (lightTemplates == null)
            {
                return;
            }

            int index = IndexOfTemplate(path);
            if (index >= 0)
            {
                lightTemplates[index].CleanLightPoints();
                lightTemplates.RemoveAt(index);
                try
                {
                    System.IO.File.Delete(path);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("Error deleting light template: " + path, ex);
                }
            }
        }

        /// <summary>
        /// Requires a template with a file path, draws its preview, and adds it to the cached list,
        /// creating the list if none is loaded.
        /// </summary>
        public LightTemplateDatabaseObject CreateNewDatabaseObject(LightTemplateProperties p)
        {
            if (p == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(p.Filepath))
            {
                throw new ArgumentException();
            }

            UpdatePreview(p);
            if (lightTemplates == null)
            {
                lightTemplates = new List<LightTemplateProperties>();
            }

            lightTemplates.Add(p);
            return new LightTemplateDatabaseObject(p.Filepath, p.Name, p);
        }

        /// <summary>
        /// Points are computed only for a template that has no preview yet; the preview itself is
        /// always redrawn and replaced.
        /// </summary>
        private static void UpdatePreview(LightTemplateProperties properties)
        {
            if (properties.Preview == null)
            {
                if (properties.FillLightsPoints == null)
                {
                    if (ceilingData == null)
                    {
                        ceilingData = LightTemplatesCalculator.GetCeilingData(Get.CurLevel);
                    }

                    properties.FillLightsPoints = LightTemplatesCalculator.GetFillLightPoints(properties, ceilingData);
                }

                FillFocusPoints(properties);
            }

            using (LevelGraphic2D g = new LevelGraphic2D())
            {
                using (Image image = CreateLevelImage(g))
                {
                    properties.Preview = DrawLights(image, g, properties);
                }
            }
        }

        /// <summary>
        /// Picks a catalog id and a name pattern by counter; every default uses "17" as the fill
        /// light id. Returns null when the catalog object is missing, and CreateDefaultTemplates
        /// then skips that index.
        /// </summary>
        private LightTemplateProperties CreateDefaultTemplate(int counter, string path)
        {
            string catalogID = string.Empty;
            string fillLightId = string.Empty;
            string templateNameUnformatted = string.Empty;
            switch (counter)
            {
                case 0:
                    catalogID = "24";
                    fillLightId = "17";
                    templateNameUnformatted = FrameworkStrings.ROUND_LIGHT + " {0}";
                    break;
                case 1:
                    catalogID = "22";
                    fillLightId = "17";
                    templateNameUnformatted = FrameworkStrings.SQUARE_LIGHT + " {0}";
                    break;
                case 2:
                    catalogID = "16";
                    fillLightId = "17";
                    templateNameUnformatted = FrameworkStrings.ROUND_LIGHT + " {0}";
                    break;
                case 3:
                    catalogID = "10";
                    fillLightId = "17";
                    templateNameUnformatted = FrameworkStrings.ROUND_LIGHT + " {0} (" + FrameworkStrings.MATERIAL_TEMPLATE_CHROME + ")";
                    break;
                case 4:
                    catalogID = "20";
                    fillLightId = "17";
                    templateNameUnformatted = FrameworkStrings.SQUARE_LIGHT + " {0}";
                    break;
            }

            ISanitary sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID, catalogID);
            if (sanitaryObject == null)
            {
                return null;
            }

            // Substitutes the catalog object's width and thickness into the {0} slot.
            templateNameUnformatted = FormatTemplateName(templateNameUnformatted, sanitaryObject.Width, sanitaryObject.Thickness);
            return new LightTemplateProperties(path, templateNameUnformatted, sanitaryObject, fillLightId)
            {
                ApplyFocusLightsForWalls = true,
                ApplyFocusLightsForHollows = true,
                MinDistanceBetweenLightsForHollows = DefaultMinDistanceForHollows,
                MinDistanceBetweenLightsForWalls = DefaultMinDistanceForWalls
            };
        }

        private bool IsImperial => Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;

        /// <summary>
        /// Default gap between aperture focus lights, chosen by the user's measurement system.
        /// </summary>
        private double DefaultMinDistanceForHollows
        {
            get
            {
                if (!IsImperial)
                {
                    return 300.0;
                }

                return 304.8;
            }
        }

        /// <summary>
        /// Default gap between wall focus lights, chosen by the user's measurement system.
        /// </summary>
        private double DefaultMinDistanceForWalls
        {
            get
            {
                if (!IsImperial)
                {
                    return 600.0;
                }

                return 609.6;
            }
        }

        /// <summary>
        /// Fills in whatever a loaded or new template lacks and rejects templates whose fill light
        /// cannot be resolved; the same object is returned.
        /// </summary>
        private static LightTemplateProperties CompleteTemplate(LightTemplateProperties template)
        {
            if (template == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(template.FillLightId))
            {
                return null;
            }

            string focusLightId = template.FocusLightId;
            // Without a focus id, both focus options are switched off and "17" is used only
            // locally to look up a focus object; the template's FocusLightId itself is not
            // changed.
            if (string.IsNullOrEmpty(focusLightId))
            {
                template.ApplyFocusLightsForWalls = false;
                template.ApplyFocusLightsForHollows = false;
                focusLightId = "17";
                template.FocusLightIesMapId = string.Empty;
            }

            if (template.FillLight == null)
            {
                ISanitary sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID, template.FillLightId);
                if (sanitaryObject == null)
                {
                    return null;
                }

                template.SetFillLight(sanitaryObject);
            }

            // Brightness per square metre below 0.1, or NaN, falls back to 500.
            if (template.FillLightBrightnessPerSqm < 0.1 || double.IsNaN(template.FillLightBrightnessPerSqm))
            {
                template.FillLightBrightnessPerSqm = 500.0;
            }

            // A missing or sub-1 fill brightness is taken from the lumen intensity of the fill
            // light's main light material.
            if (template.FillLightBrightness < 1.0 || double.IsNaN(template.FillLightBrightness))
            {
                RoomObject roomObject = new RoomObject(template.FillLight, true);
                template.FillLightBrightness = RoomObjectLight.GetMainLightMaterialObject3D(roomObject).ObjectLight.IntensityLumen;
            }

            // An unresolved focus light leaves FocusLight null without rejecting the template.
            if (template.FocusLight == null)
            {
                ISanitary sanitaryObject2 = SanitaryDatabaseManager.Instance.GetSanitaryObject(LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID, focusLightId);
                if (sanitaryObject2 != null)
                {
                    template.SetFocusLight(sanitaryObject2);
                }
            }

            // Values below 0.1 become NaN; an existing NaN fails the comparison and is kept.
            if (template.FocusLightBrightness < 0.1)
            {
                template.FocusLightBrightness = double.NaN;
            }

            return template;
        }

        /// <summary>
        /// Divides both sizes by 10, rounds to one decimal and inserts "WxH" with invariant
        /// formatting. Example: 245 and 90 give "24.5x9". The pattern is upper-cased before
        /// formatting, so the size text keeps its lowercase x.
        /// </summary>
        private string FormatTemplateName(string templateNameUnformatted, double width, double height)
        {
            double widthCm = Math.Round(width / 10.0, 1);
            double heightCm = Math.Round(height / 10.0, 1);
            templateNameUnformatted = templateNameUnformatted.ToUpperInvariant();
            string arg = widthCm.ToString(System.Globalization.CultureInfo.InvariantCulture) + "x" + heightCm.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return string.Format(templateNameUnformatted, arg);
        }

        /// <summary>
        /// Runs only when updates are enabled, templates are loaded, and either ceiling data exists
        /// or the caches are not already invalidated. Document changes and changes to walls, roof
        /// bevels or relevant or near-ceiling murals clear everything. Focus-capable apertures,
        /// apertures created on walls, and removed apertures clear only focus points. Wall faces
        /// are ignored, and other objects are considered only for aspects ordered above Update6.
        /// </summary>
        public static void UpdateTeplatesData(object obj, ChangeAspect aspect)
        {
            if (!NotUpdateTemplate && lightTemplates != null && (ceilingData != null || !templatesInvalidated))
            {
                if (obj is Priteza.Datamodel.Document.Document)
                {
                    InvalidateTemplates(createImage: true);
                }
                else if (!(obj is WallFace))
                {
                    if (aspect > ChangeAspect.Update6)
                    {
                        if (obj is Wall || obj is RoofBevel)
                        {
                            InvalidateTemplates(createImage: true);
                        }
                        else if (obj is Mural item)
                        {
                            if ((relevantMurals != null && relevantMurals.Contains(item)) || IsNearCeiling(item))
                            {
                                InvalidateTemplates(createImage: true);
                            }
                        }
                        else if (obj is Aperture aperture)
                        {
                            if (LightTemplatesCalculator.IsAvailableForFocusLights(aperture))
                            {
                                InvalidateFocusPoints();
                            }
                            else if (aspect == ChangeAspect.Create && aperture.Owner is Wall)
                            {
                                InvalidateFocusPoints();
                            }
                            else if (aspect == ChangeAspect.Remove)
                            {
                                InvalidateFocusPoints();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the shared ceiling and mural caches and each template's points, then always raises
        /// DataChanged so consumers query again.
        /// </summary>
        private static void InvalidateTemplates(bool createImage = true)
        {
            ceilingData = null;
            relevantMurals = null;
            templatesInvalidated = true;
            if (lightTemplates != null)
            {
                foreach (LightTemplateProperties item in lightTemplates)
                {
                    item.CleanLightPoints();
                }
            }

            OnDataChanged();
        }

        /// <summary>
        /// Keeps fill points and ceiling data, clearing only focus points; does nothing while the
        /// caches are already invalidated.
        /// </summary>
        private static void InvalidateFocusPoints()
        {
            if (!templatesInvalidated)
            {
                templatesInvalidated = true;
                if (lightTemplates != null)
                {
                    foreach (LightTemplateProperties item in lightTemplates)
                    {
                        item.CleanFocusPoints();
                    }
                }

                OnDataChanged();
            }
        }

        private static void OnDataChanged()
        {
            LightsTemplatesDatabaseManager.DataChanged?.Invoke();
        }
    }
}
