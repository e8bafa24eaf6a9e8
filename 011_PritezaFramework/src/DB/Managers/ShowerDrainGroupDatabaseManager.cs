/*
 * Keeps one process-wide, lazily loaded cache of shower drain group templates and hands them out
 * as database objects under a single fixed brand. GetDrains fills the cache on its first call: it
 * reads every XML template in the shared groups folder or, if that folder does not exist, builds
 * and saves up to twelve default groups. It then tells the user which sanitary databases to
 * install or update when fewer templates loaded than expected. UpdateTemplate, RemoveTemplate and
 * CreateNewDatabaseObject change the cache and the files in step. ClearItems disposes the previews
 * and forces a reload, and a skin theme change redraws every preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Unit = Priteza.Framework.Unit;

namespace Priteza.Framework.DB.Managers
{
	public class ShowerDrainGroupDatabaseManager : BaseDBManager
	{
		private static int DefaultGroupsCount { get; } = 12;
		/// <summary>
		/// Static, so every manager instance and the static helpers share it; null means not loaded
		/// yet, which differs from an empty list.
		/// </summary>
		private static List<ShowerGroupTemplateProperties> showerDrainTamplates;
		private string brandId = "ShowerDrainGroupID";
		private string seriesId = "Default";

		public ShowerDrainGroupDatabaseManager()
		{
			DatabaseInfo = new DatabaseInfo(DatabaseTypes.ShowerDrainGroups, FrameworkStrings.SHOWER_DRAIN_SYSTEMS, false, false);

			// Previews are drawn with the skin's font colour, so a theme change has to redraw
			// them.
			Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
		}


		protected override void ChangeLanguage()
		{
			DatabaseInfo.SetName(FrameworkStrings.SHOWER_DRAIN_SYSTEMS);
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			if (showerDrainTamplates == null)
				return;

			foreach (ShowerGroupTemplateProperties item in showerDrainTamplates)
			{
				item.Preview = CreateGroupPreview(item);
			}
		}


		#region GetBrands/Series/DBObjects
		public override List<IDatabaseBrand> GetBrands()
		{
			return new List<IDatabaseBrand> { new ShowerDrainGroupDatabaseBrand(brandId, seriesId) };
		}

		/// <summary>
		/// The argument is not consulted; the one fixed brand is returned for any ID.
		/// </summary>
		public override IDatabaseBrand GetBrand(string brandId)
		{
			return new ShowerDrainGroupDatabaseBrand(this.brandId, seriesId);
		}

		/// <summary>
		/// The brand has no series, so every group is listed straight under the brand.
		/// </summary>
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
			return GetDrains(true);
		}

		public static List<IDatabaseObject> GetDrains(bool createPreview = true)
		{
			var dbObjects = new List<IDatabaseObject>();

			// Once the cache exists, even as an empty list, this block is skipped and the folder
			// is not read again until ClearItems sets the cache back to null.
			if (showerDrainTamplates == null)
			{
				var notExistingSanitariesNames = new List<string>();
				var itemCount = 0;
				// Default groups are made only when the folder itself is missing; an existing but
				// empty folder gives zero files, an expected count of 0 and an empty list with no
				// message.
				var noFiles = !Directory.Exists(GetRootPath());
				if (noFiles)
					itemCount = DefaultGroupsCount;

				if (!noFiles)
				{
					var articleNumberFiles = GetRootTemplateFiles();

					itemCount = articleNumberFiles.Length;
					showerDrainTamplates = ArticleNumbersToTemplates(articleNumberFiles, notExistingSanitariesNames);
				}
				else
				{
					showerDrainTamplates = CreateDefaultDeployments(DefaultGroupsCount);
				}

				// Example: five XML files of which two name a sanitary database that cannot supply
				// their objects gives three templates, 3 < 5, so the message is built.
				if (showerDrainTamplates.Count < itemCount)
				{
					// If none of the default groups could be built, the bathroom database they all
					// use is reported as the missing one.
					if (noFiles && showerDrainTamplates.Count == 0)
						notExistingSanitariesNames.Add("PriteZa Bathroom");

					if (notExistingSanitariesNames.Count > 0)
					{
						var updatableSanitaries = string.Empty;
						var notInstalledSanitaries = string.Empty;

						foreach (var item in notExistingSanitariesNames)
						{
							var sanDb = SanitaryDatabaseManager.Instance.GetDatabase(item);

							// A database that cannot be found must be installed; one that exists
							// but still failed to yield the template is listed for update under
							// its brand name.
							if (sanDb == null)
								notInstalledSanitaries += System.Environment.NewLine + item;
							else
								updatableSanitaries += System.Environment.NewLine + sanDb.BrandName;
						}

						string message = FrameworkStrings.TO_SEE_ALL_SHOWER_DRAINS + System.Environment.NewLine;

						if (updatableSanitaries.Length > 0)
							message += System.Environment.NewLine + FrameworkStrings.UPDATE + ": " + updatableSanitaries + System.Environment.NewLine;

						if (notInstalledSanitaries.Length > 0)
							message += System.Environment.NewLine + FrameworkStrings.INSTALL + ": " + notInstalledSanitaries;

						PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Message);
					}
				}
			}

			if (showerDrainTamplates == null || showerDrainTamplates.Count == 0)
				return dbObjects;

			foreach (ShowerGroupTemplateProperties properties in showerDrainTamplates)
			{
				// Previews are built lazily, so callers passing false get objects whose Preview
				// may still be null.
				if (createPreview && properties.Preview == null)
					properties.Preview = CreateGroupPreview(properties);

				dbObjects.Add(new ShowerDrainGroupDatabaseObject(properties.Filepath, properties));
			}

			return dbObjects;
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
		/// Directory creation here only matters if the folder vanished after GetDrains checked it.
		/// </summary>
		private static string[] GetRootTemplateFiles()
		{
			var rootDirectory = GetRootPath();

			if (!Directory.Exists(rootDirectory))
				Directory.CreateDirectory(rootDirectory);

			var templateFiles = Directory.GetFiles(rootDirectory, "*.xml");
			return templateFiles;
		}

		private static List<ShowerGroupTemplateProperties> ArticleNumbersToTemplates(string[] filepaths, List<string> notExistingSanitariesNames)
		{
			var results = new List<ShowerGroupTemplateProperties>();

			foreach (var path in filepaths)
			{
				var result = ShowerGroupTemplateXmlSerializer.ReadShowerGroupTemplateProperties(path, out var sanitaryDBName);
				if (result == null)
				{
					// A file that fails to load only adds its sanitary database name, once, and
					// only when the reader reported one; the file is otherwise skipped.
					if (!string.IsNullOrEmpty(sanitaryDBName) && !notExistingSanitariesNames.Contains(sanitaryDBName))
						notExistingSanitariesNames.Add(sanitaryDBName);
				}
				else
				{
					results.Add(result);
				}
			}

			return results;
		}

		/// <summary>
		/// Uses a 164-pixel box scaled for the screen DPI.
		/// </summary>
		public static Image CreateGroupPreview(ShowerGroupTemplateProperties properties)
		{
			return CreateGroupPreview(properties, DpiCompensateHelper.CompensateDpi(164));
		}

		internal static Image CreateGroupPreview(ShowerGroupTemplateProperties properties, int size)
		{
			var shift = properties.Group.Shift;
			var groupProperties = properties.Properties;
			var mainMurals = properties.Group.MainMurals;

			return CreateGroupPreview(groupProperties.Width, groupProperties.Thickness, properties.Group.DrainObject, mainMurals, shift, size);
		}

		/// <summary>
		/// Scales the larger of width and thickness to fit the box minus padding and keeps the
		/// aspect ratio. Example: 1000 x 1200 with size 164 gives availWidth 156, scale 0.13 and a
		/// 138 x 164 bitmap. Murals and the drain are moved by the negated group shift so they line
		/// up with the outline drawn at the origin.
		/// </summary>
		public static Image CreateGroupPreview(double width, double thickness, RoomObject drain, List<Mural> mainMurals, Vector2D shift, int size)
		{
			int padding = 4;

			var area = new Rectangle2D(0, 0, width, thickness);
			if (area == null)
				return new Bitmap(10, 10);

			var availWidth = size - padding * 2;
			// We preserve the originial aspect ratio (in reality, the shower base is a square).
			var effScale = area.Width >= area.Height ? availWidth / area.Width : availWidth / area.Height;

			var rect = new Rectangle2D(0, 0, area.Width * effScale + padding * 2, area.Height * effScale + padding * 2);
			var bitmap = new Bitmap((int)rect.Width, (int)rect.Height);

			using (var lg = new LevelGraphic2D())
			{
				using (var myPen = new Pen(ColorSchema.FontColor, 0.1f))
				{
					using (var graphic = Graphics.FromImage(bitmap))
					{
						lg.Graphics = graphic;
						graphic.SmoothingMode = SmoothingMode.AntiAlias;

						lg.Scale = effScale;
						lg.Area = area;
						lg.Offset = new Point2D(padding, padding);
						lg.DrawRectangle2D(Pens.Black, area);

						var transform = AffineTransform.GetTranslateInstance(-shift);

						foreach (Mural wm in mainMurals)
						{
							var area2 = wm.GetShapeOnGround();
							area2 = transform.CreateTransformedArea(area2);

							lg.DrawShape(area2, myPen);
						}

						// Anti-aliasing is on for the outline and murals and off for the drain
						// outline.
						graphic.SmoothingMode = SmoothingMode.Default;

						GeneralPath drainOnGround = drain.SegmentsOnFloor;
						// The drain's floor segments are first placed by its own matrix and then
						// moved by the same shift as the murals.
						var tr = drain.GetMatrix2D().CreateTransformedShape(drainOnGround);
						tr = transform.CreateTransformedShape(tr);

						lg.DrawShape(tr, myPen);
					}
				}
			}

			return bitmap;
		}


		public static string GetRootPath()
		{
			return AllUsersDataPaths.ShowerGroupsDirectoryPath;
		}


		/// <summary>
		/// The '#' characters in the pattern are the placeholder passed to FileNameGenerator for
		/// the generated part of the name.
		/// </summary>
		public static string GetNewGroupPath()
		{
			return FileNameGenerator.GenerateNextFileName(GetRootPath() + "\\ShowerGroup###." + "xml", '#');
		}

		public static string GetNewDefaultGroupPath()
		{
			return FileNameGenerator.GenerateNextFileName(GetRootPath() + "\\DefaultGroup###." + "xml", '#');
		}

		/// <summary>
		/// A path is requested only after the previous one has been used, so an index whose
		/// sanitary object is missing leaves its path for the next index. Each template that is
		/// built is written to disk at once.
		/// </summary>
		private static List<ShowerGroupTemplateProperties> CreateDefaultDeployments(int dc)
		{
			var ret = new List<ShowerGroupTemplateProperties>();
			string newPath = string.Empty;

			for (int i = 1; i <= dc; i++)
			{
				if (string.IsNullOrEmpty(newPath))
					newPath = GetNewDefaultGroupPath();

				var r = GetTamplate(i, newPath);
				if (r != null)
				{
					newPath = string.Empty;

					SaveDefaultTamplate(r);
					ret.Add(r);
				}
			}

			return ret;
		}

		private static void SaveDefaultTamplate(ShowerGroupTemplateProperties t)
		{
			ShowerGroupTemplateXmlSerializer.SaveTemplate(t.Filepath, t);
		}

		/// <summary>
		/// Matches by exact, case-sensitive string comparison of Filepath; -1 when the path is
		/// empty, the cache is not loaded or nothing matches.
		/// </summary>
		private static int GetTamplateIndex(string path)
		{
			if (string.IsNullOrEmpty(path) || showerDrainTamplates == null)
				return -1;

			for (int i = 0; i < showerDrainTamplates.Count; i++)
				if (path == showerDrainTamplates[i].Filepath)
					return i;

			return -1;
		}

		/// <summary>
		/// Only the name and group properties of p are copied into the cached instance that already
		/// has this path; the file is then rewritten and the preview redrawn. Unknown paths and an
		/// unloaded cache change nothing.
		/// </summary>
		public static void UpdateTemplate(string path, ShowerGroupTemplateProperties p)
		{
			if (string.IsNullOrEmpty(path))
				return;

			if (showerDrainTamplates == null)
				return;

			int index = GetTamplateIndex(path);
			if (index < 0)
				return;

			var tamplete = showerDrainTamplates[index];

			tamplete.SetProperties(p.Name, p.Properties);

			ShowerGroupTemplateXmlSerializer.SaveTemplate(path, tamplete);

			UpdateTamplatePreview(tamplete);
		}

		public static void RemoveTemplate(string path)
		{
			if (showerDrainTamplates == null)
				return;

			int index = GetTamplateIndex(path);
			if (index < 0)
				return;

			// The entry leaves the cache before the file is deleted, so a failed delete is only
			// reported and the file reappears on the next reload.
			showerDrainTamplates[index].Preview = null;
			showerDrainTamplates.RemoveAt(index);

			try
			{
				File.Delete(path);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("Error deleting shower group template: " + path, ex);
			}
		}

		/// <summary>
		/// Adds p to the shared cache and draws its preview but writes no file; p needs a non-empty
		/// Filepath for later lookups by path.
		/// </summary>
		public ShowerDrainGroupDatabaseObject CreateNewDatabaseObject(ShowerGroupTemplateProperties p)
		{
			if (p == null)
				throw new ArgumentNullException();
			if (string.IsNullOrEmpty(p.Filepath))
				throw new ArgumentException();

			UpdateTamplatePreview(p);

			if (showerDrainTamplates == null)
				showerDrainTamplates = new List<ShowerGroupTemplateProperties>();

			showerDrainTamplates.Add(p);

			return new ShowerDrainGroupDatabaseObject(p.Filepath, p);
		}

		private static void UpdateTamplatePreview(ShowerGroupTemplateProperties st)
		{
			st.Preview = CreateGroupPreview(st);
		}


		/// <summary>
		/// NaN in the source fields means "derive": a NaN width or thickness offset centres the
		/// sanitary object, e.g. (1000 - 800) / 2 = 100 for an 800-wide object, and a NaN drain X
		/// becomes 2.0. Imperial groups are 48 inches (1219.2 mm) on each side. An index outside 1
		/// to 12 keeps an empty article number for the lookup, and a lookup that finds nothing
		/// returns null.
		/// </summary>
		private static ShowerGroupTemplateProperties GetTamplate(int i, string path)
		{
			string articleNumber = string.Empty;
			string sanitaryBrandID = "PriteZa_Bathroom";
			double srcWidth = double.NaN;
			double srcThickness = double.NaN;
			double srcDrainX = double.NaN;
			int slopesC = 1;
			bool isImperial = Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial;

			double width = isImperial ? 48 * 25.4 : 1000;
			double thickness = isImperial ? 48 * 25.4 : 1200;

			switch (i)
			{
				case 1:
					articleNumber = "1187";
					srcThickness = 0;
					slopesC = 1;
					break;
				case 2:
					articleNumber = "1187";
					srcThickness = isImperial ? 4 * 25.4 : 100;
					slopesC = 2;
					break;
				case 3:
					articleNumber = "1188";
					srcThickness = 0;
					slopesC = 2;
					break;
				case 4:
					articleNumber = "1188";
					srcThickness = isImperial ? 4 * 25.4 : 100;
					slopesC = 2;
					break;
				case 5:
					articleNumber = "1188";
					srcThickness = 0;
					slopesC = 4;
					break;
				case 6:
					articleNumber = "1188";
					srcThickness = isImperial ? 4 * 25.4 : 100;
					slopesC = 4;
					break;
				case 7:
					articleNumber = "1174";
					srcThickness = double.NaN;
					slopesC = 4;
					break;
				case 8:
					articleNumber = "1174";
					srcWidth = 0;
					srcThickness = 0;
					slopesC = 4;
					break;
				case 9:
					articleNumber = "1176";
					srcWidth = 0;
					srcThickness = 0;
					slopesC = 4;
					break;
				case 10:
					articleNumber = "1194";
					srcThickness = 0;
					slopesC = 1;
					break;
				case 11:
					articleNumber = "1194";
					srcThickness = 0;
					slopesC = 3;
					break;
				case 12:
					articleNumber = "1188";
					srcThickness = isImperial ? 4 * 25.4 : 100;
					slopesC = 5;
					break;
			}

			var san = SanitaryDatabaseManager.Instance.GetSanitaryObject(sanitaryBrandID, articleNumber);
			if (san == null)
				return null;
			if (double.IsNaN(srcWidth))
				srcWidth = (width - san.Width) / 2.0;
			if (double.IsNaN(srcThickness))
				srcThickness = (thickness - san.Thickness) / 2.0;
			if (double.IsNaN(srcDrainX))
				srcDrainX = 2.0;


			var dst = new ShowerDrainGroupProperties(san, width, thickness, srcWidth, srcThickness, srcDrainX, double.NaN);
			dst.SlopesCount = slopesC;

			// The name is the object's description, or the localized drain label plus the index;
			// in imperial mode it is replaced by the size in feet.
			articleNumber = string.IsNullOrEmpty(san.Description) ? (FrameworkStrings.SHOWER_DRAIN + " " + i.ToString()) : san.Description;
			if (isImperial)
				articleNumber = Unit.ConvertMillimetersToFeet(width) + " x " + Unit.ConvertMillimetersToFeet(thickness);

			return new ShowerGroupTemplateProperties(path, articleNumber, dst);
		}

		public static void ClearItems()
		{
			if (showerDrainTamplates == null)
				return;

			foreach (ShowerGroupTemplateProperties item in showerDrainTamplates)
			{
				item.Preview?.Dispose();
			}

			// Setting null rather than clearing the list makes the next GetDrains read the folder
			// again.
			showerDrainTamplates = null;
		}
		#endregion
	}
}
