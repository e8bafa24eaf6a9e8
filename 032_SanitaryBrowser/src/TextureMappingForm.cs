/*
 * Lets the user set the real-world size one picture of a texture covers, either for a database
 * material (LoadMaterial) or for a 3D object part (SetObject). LoadMaterial reads the material's
 * measurements and mapping settings and the image file's pixel size and DPI. It then fills the
 * sliders and boxes and lists the features whose options use the material. Selecting a listed
 * option builds a sample object through FindObjectForOption and shows it in the 3D viewer. Edits
 * write straight into CurrMaterial, or in object mode remap a cloned geometry that the part
 * receives on OK. EnsureLoaded must run before either loader, and _blockEvents silences the change
 * handlers while code fills the controls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Sanitary.IDM.Helpers;
using System.Drawing;
using System.Globalization;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Util;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using ObjectViewer;

namespace SanitaryBrowser
{
	public partial class TextureMappingForm : Form
	{
		/// <summary>
		/// Viewer behind the 3D preview; CreateObjectViewer creates it, and MapObject,
		/// OnPropertiesChanged and ClearObjectViewerModels share it.
		/// </summary>
		private IObject3DViewer m_object3DViewerDrametro;
		private System.ComponentModel.IContainer components = null;
		private Panel m_panelLeft;
		private Panel m_panelBottom;
		private PictureBox m_pictureBoxSource;
		private TextBox m_textBoxY;
		private TextBox m_textBoxX;
		private Label m_labelY;
		private Label m_labelX;
		private Panel m_panelMain;
		private Label m_labelTextureName;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private Splitter splitter1;
		private Splitter m_splitterLeft;
		private Panel m_panelViewer3D;
		private Panel m_panelDependedFeatures;
		private Panel m_panelTopDependetFeatures;
		private Label label2;
		private ImageListView m_listViewDependendFeatures;
		private Splitter m_splitterViwer3D;
		private TrackBar m_trackBarY;
		private TrackBar m_trackBarX;
		private Label m_labelFileDimensions;
		private Button m_buttonDefault;
		private Label m_labelMappingAlg;
		private RadioButton m_radioButtonMappingCurrent;

		private RadioButton m_radioButtonMappingDPI;
		private RadioButton m_radioButtonUseDirect;

		/// <summary>
		/// Set by EnsureLoaded so list setup and viewer creation run once, even when OnLoad follows
		/// an explicit LoadMaterial or SetObject call.
		/// </summary>
		private bool _loaded;
		/// <summary>
		/// Values captured at load time, which Reset restores. LoadMaterial stores the material's
		/// real measurements here; SetObject stores the rounded texture size.
		/// </summary>
		public uint realWidth;
		public uint realHeight;
		/// <summary>
		/// Mapping algorithm and scale as loaded, kept so Reset can restore them after the radio
		/// buttons or scale box changed the material.
		/// </summary>
		public uint? mappingAlgorithm;
		public float? mappingScale;
		private Label label1;
		private Label label3;
		private TextBox m_textBoxMappingKoef;

		public TextureMappingForm()
		{
			InitializeComponent();
		}

		private IDMMaterial CurrMaterial { get; set; }

		private IDMDatabaseInfo Database { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EnsureLoaded();
		}

		/// <summary>
		/// Runs the one-time setup: list view image lists and columns, then the 3D viewer, then the
		/// button icons. The viewer must exist before LoadMaterial or SetObject calls ShowObject,
		/// which is why both call this first.
		/// </summary>
		public void EnsureLoaded()
		{
			if (_loaded)
				return;
			
			InitImageListView();

			SetDetailsView(true);
			

			CreateObjectViewer();
			SetLocalizedText();

			_loaded = true;
		}

		/// <summary>
		/// Invokes when theme changes
		/// </summary>
		/// <param name="sender">source</param>
		/// <param name="e">event args</param>
		private void OnSkinChanged(object sender, EventArgs e)
		{
			SetLocalizedText();
		}

		/// <summary>
		/// Sets button icons
		/// </summary>
		private void SetLocalizedText()
		{
			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
		}

		/// <summary>
		/// Sizes are passed through DpiCompensateHelper so the 120-pixel large images, 100-pixel
		/// small images and 30-pixel icons scale with screen DPI. LargeImgList is assigned before
		/// its size and color depth are set, since those calls act on that list.
		/// </summary>
		private void InitImageListView()
		{
			m_listViewDependendFeatures.ViewMode = ImageListViewMode.LargeIcon;

			m_listViewDependendFeatures.LargeImgList = new ImageList();

			m_listViewDependendFeatures.SetLargeImageSize(
				DpiCompensateHelper.CompensateDpi(
					new Size(120, 120)));

			m_listViewDependendFeatures.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

			m_listViewDependendFeatures.SmallImgList = new ImageList
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(
					new Size(100, 100))
			};
			m_listViewDependendFeatures.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(30, 30));
			m_listViewDependendFeatures.InitStandardImages();


			m_listViewDependendFeatures.SetRowHeadersVisibility(false);
		}


		/// <summary>
		/// Switches the list to small-icon mode and assigns the large image list as the small one,
		/// so both modes share one emptied image list afterwards. Then it adds the name column.
		/// </summary>
		public void SetDetailsView(bool asItems)
		{
			m_listViewDependendFeatures.ViewMode = ImageListViewMode.SmallIcon;
			m_listViewDependendFeatures.SmallImgList.Images.Clear();
			m_listViewDependendFeatures.SmallImgList = m_listViewDependendFeatures.LargeImgList;
			m_listViewDependendFeatures.LargeImgList.Images.Clear();
			InitImageListViewSmall();
		}

		/// <summary>
		/// Builds the single name column. ReadOnly and automatic sorting are applied in a loop over
		/// the column list, so any column added to that list gets the same settings.
		/// </summary>
		private void InitImageListViewSmall()
		{
			var colImages = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.NAME,
				Name = "Name",
				Tag = "Name"
			};

			var listColumns = new List<DataGridViewColumn>
			{
				colImages
			};

			foreach (var column in listColumns)
			{
				column.ReadOnly = true;
				column.SortMode = DataGridViewColumnSortMode.Automatic;
			}

			m_listViewDependendFeatures.SetDataGridViewColumns(listColumns, false);
		}


		/// <summary>
		/// Lists each feature that has an option whose material has the same ID as mat. Only the
		/// first matching option of a feature is kept (the break), so Dictionary.Add never sees a
		/// feature twice. With a null mat the list is only cleared. Each item's Tag holds the
		/// option, which OnPropertiesChanged reads when the selection changes.
		/// </summary>
		public void PopulateFeatures(IDMMaterial mat)
		{
			// first get all features
			var features = IDMVariationManager.Instance.GetFeatures(Database, false);

			features.Sort(new IDMVariationManager.IDMFeatureComparer());

			var dctMODFeatureOptions = new Dictionary<IDMFeature, IDMOption>();

			var ot = mat;
			if (ot != null)
			{
				foreach (var feature in features)
				{
					foreach (var option in feature.Options)
					{
						if (option.Material != null && option.Material.ID == ot.ID)
						{
							dctMODFeatureOptions.Add(feature, option);
							break;
						}
					}
				}
			}
			m_listViewDependendFeatures.Clear();

			// The finally makes EndUpdate run even if building a preview image throws partway
			// through the list.
			m_listViewDependendFeatures.BeginUpdate();

			try
			{
				foreach (var pair in dctMODFeatureOptions)
				{
					var featureName = pair.Key.Name;

					var feauturlanguageID =
						IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);

					// The database's feature name is kept only when the catalog's language,
					// lower-cased, equals the user's short language ID. Otherwise, or when there
					// is no catalog, a name derived from the feature ID is used. FillDataView
					// repeats this test and sets the same text.
					if (Database.Catalog == null ||
					    Database.Catalog.ISO_Language_ID.ToLower() != feauturlanguageID)
					{
						featureName = IDMStringHelper.GetVariationTypeName(pair.Key.FeatureID);
					}

					var img = ImageListViewItemIDMVariation.GetFeaturePreviewImage(
						pair.Value,
						Database);

					var item = new ImageListViewItem(featureName, img, "")

					{
						Tag = pair.Value
					};

					FillDataView(item, pair.Key, pair.Value);

					m_listViewDependendFeatures.Items.Add(item);
				}
			}
			finally
			{
				m_listViewDependendFeatures.EndUpdate();
			}

			m_listViewDependendFeatures.Refresh();
			m_listViewDependendFeatures.ScrollToTop();
		}

		/// <summary>
		/// Clears the item's sub items and sets its text to the feature name chosen by the same
		/// language rule as PopulateFeatures.
		/// </summary>
		private void FillDataView(ImageListViewItem item, IDMFeature feature, IDMOption option)
		{
			item.SubItems.Clear();
			var featureName = feature.Name;
			var feauturlanguageID = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);

			if (Database.Catalog == null ||
			    Database.Catalog.ISO_Language_ID.ToLower() != feauturlanguageID)
			{
				featureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
			}

			item.Text = featureName;
		}

		/// <summary>
		/// Fills the dialog from a database material. _blockEvents stays true until the end, so
		/// filling the boxes and radio buttons doesn't write back into the material or rebuild the
		/// preview. Database is set before PopulateFeatures, which reads it. The mapping controls
		/// are editable only in developers mode; otherwise they are disabled and none is checked.
		/// </summary>
		public void LoadMaterial(IDMMaterial mat, IDMDatabaseInfo curDB)
		{
			// we use original dlg loading so ensure we loaded main data
			EnsureLoaded();
			_blockEvents = true;
			CurrMaterial = mat;
			Database = curDB;

			realWidth = mat.REAL_MEASUREMENT_X;
			realHeight = mat.REAL_MEASUREMENT_Y;
			mappingAlgorithm = mat.CALC_MAPPING_ALGORITM;
			mappingScale = mat.MAPPING_SCALE;

			// All three are cleared first so at most the one matching the stored algorithm ends up
			// checked. Any algorithm value other than 0xA, 0x14 and 0x0 leaves none checked.
			m_radioButtonMappingDPI.Checked = false;
			m_radioButtonMappingCurrent.Checked = false;
			m_radioButtonUseDirect.Checked = false;

			if (PritezaSettings.CurrentUserSettings.DevelopersMode)
			{
				m_textBoxMappingKoef.Enabled = true;
				m_radioButtonMappingDPI.Enabled = true;
				m_radioButtonMappingCurrent.Enabled = true;
				m_radioButtonUseDirect.Enabled = true;

				if (mat.CALC_MAPPING_ALGORITM != null)
				{
					if (mat.CALC_MAPPING_ALGORITM == 0xA)
						m_radioButtonMappingDPI.Checked = true;
					else if (mat.CALC_MAPPING_ALGORITM == 0x14)
						m_radioButtonUseDirect.Checked = true;
					else if (mat.CALC_MAPPING_ALGORITM == 0x0)
						m_radioButtonMappingCurrent.Checked = true;
				}
			}
			else
			{
				m_radioButtonMappingDPI.Enabled = false;
				m_radioButtonMappingCurrent.Enabled = false;
				m_radioButtonUseDirect.Enabled = false;
				m_textBoxMappingKoef.Enabled = false;
			}

			// A null scale turns into an empty box. Events are still blocked here, so the empty
			// text is not parsed.
			m_textBoxMappingKoef.Text = mat.MAPPING_SCALE.ToString();


			// The mapping size comes from IDMMaterialBuilder using the material's current
			// settings. The radio, scale and size handlers recompute it after each change.
			var PxDim = IDMMaterialBuilder.CalculateMappingScale(CurrMaterial);
			m_labelMappingAlg.Text = "Mapping Size: " + PxDim.Item1 + " x " + PxDim.Item2;

			var strPath = Path.Combine(PritezaSettings.DrametroDatabasePath, curDB.ID, "images", mat.TextureFileName);

			// The image is loaded only when the file exists; a missing file leaves the preview
			// empty and falls back to the placeholder sizes.
			var image = File.Exists(strPath) ? System.Drawing.Image.FromFile(strPath) : null;

			// set preview image
			m_pictureBoxSource.Image = image;

			var fileSizeStr = "---";
			var fileDPIStr = "---";

			// Slider range bases used when the file is missing or its info can't be read. In that
			// case the empty catch keeps the dashes in both labels.
			var PxW = 99000;
			var PxH = 99000;

			try
			{
				if (File.Exists(strPath))
				{
					ReadImageInfo(strPath, out PxW, out PxH,out var hDPI,out var vDPI);
					// Resolutions are formatted with the current culture, so the decimal separator
					// follows the user's locale.
					fileDPIStr = hDPI.ToString(CultureInfo.CurrentCulture) + " x " +
					             vDPI.ToString(CultureInfo.CurrentCulture);
					fileSizeStr = PxW + " x " + PxH;
				}
			}
			catch
			{
			}

			m_labelFileDimensions.Text = "File Size:  " + fileSizeStr + "       DPI: " + fileDPIStr;
			m_labelTextureName.Text = mat.TextureFileName + ";  Size: " + fileSizeStr;
			m_textBoxX.Text = mat.REAL_MEASUREMENT_X + "";
			m_textBoxY.Text = mat.REAL_MEASUREMENT_Y + "";

			// Sliders run from 1 to the image's pixel size, or to three times it when either
			// stored measurement exceeds its pixel size. Example: a 1000 x 800 image with stored
			// 1200 x 600 gets ranges 1..3000 and 1..2400.
			var scale = 1;
			if (mat.REAL_MEASUREMENT_X > PxW || mat.REAL_MEASUREMENT_Y > PxH)
				scale = 3;
			m_trackBarX.Minimum = 1;
			m_trackBarX.Maximum = (int) (PxW * scale);
			// The value must lie between Minimum and Maximum, or the setter throws, so it is
			// clamped to the slider range.
			m_trackBarX.Value = Math.Max(m_trackBarX.Minimum, Math.Min((int) mat.REAL_MEASUREMENT_X, m_trackBarX.Maximum));
			m_trackBarY.Minimum = 1;
			m_trackBarY.Maximum = (int) (PxH * scale);
			m_trackBarY.Value = Math.Max(m_trackBarY.Minimum, Math.Min((int) mat.REAL_MEASUREMENT_Y, m_trackBarY.Maximum));

			PopulateFeatures(mat);

			_blockEvents = false;
		}

		/// <summary>
		/// The object part shown instead of a kitchen material (SetObject), and the copy of its geometry that the
		/// dialog maps while the size changes; OK gives the part the mapped copy.
		/// </summary>
		private MaterialObejct3D MappedObject { get; set; }

		private IndexedFaceSet MappedGeometry { get; set; }

		/// <summary>
		/// Shows an object part instead of a kitchen material: its texture, the size one picture of the texture
		/// covers on the part (at first its material's texture size) and the part box-mapped at that size. Only
		/// the size is edited; the kitchen-material controls are left out.
		/// </summary>
		public void SetObject(MaterialObejct3D materialObject)
		{
			// Events stay blocked while the sliders and boxes are set, so TextAnyCheck doesn't
			// remap for each change; the single MapObject call at the end does it. Sizes are
			// rounded and kept at least 1: a 0.4 x 250.6 texture size gives 1 x 251, and slider
			// ranges 1..3 and 1..753.
			EnsureLoaded();
			_blockEvents = true;
			MappedObject = materialObject;
			// Mapping while editing changes only this copy. The part keeps its own geometry unless
			// the dialog closes with OK.
			MappedGeometry = (IndexedFaceSet)materialObject.Geometry.Clone();
			m_panelDependedFeatures.Visible = false;
			m_buttonDefault.Enabled = false;
			m_textBoxMappingKoef.Enabled = false;
			m_radioButtonMappingDPI.Enabled = false;
			m_radioButtonMappingCurrent.Enabled = false;
			m_radioButtonUseDirect.Enabled = false;

			string texture = materialObject.Material.TextureFileName;
			// The texture path is used as given; a missing file leaves the preview without an
			// image.
			m_pictureBoxSource.Image = File.Exists(texture) ? System.Drawing.Image.FromFile(texture) : null;
			m_labelTextureName.Text = Path.GetFileName(texture);
			realWidth = (uint)Math.Max(1, Math.Round(materialObject.Material.TextureSize.Width));
			realHeight = (uint)Math.Max(1, Math.Round(materialObject.Material.TextureSize.Height));
			m_trackBarX.Minimum = 1;
			m_trackBarX.Maximum = (int)realWidth * 3;
			m_trackBarX.Value = (int)realWidth;
			m_trackBarY.Minimum = 1;
			m_trackBarY.Maximum = (int)realHeight * 3;
			m_trackBarY.Value = (int)realHeight;
			m_textBoxX.Text = realWidth + "";
			m_textBoxY.Text = realHeight + "";
			_blockEvents = false;

			MapObject(realWidth, realHeight);
		}

		/// <summary>
		/// One picture of the texture covers width x height on each side of the part (width along X and Y, height
		/// along Z).
		/// </summary>
		private void MapObject(uint width, uint height)
		{
			// Width is passed for both the X and Y extents and height for Z; the remaining
			// arguments are zeros. Each call shows a new MaterialObejct3D that wraps the part's
			// material and the same mapped copy.
			Priteza.Datamodel.Priteza.Geom3D.TextureCoordinateBuilder.ApplyBoxMapping(MappedGeometry, width, width, height, 0, 0, 0, 0, 0, 0);
			m_object3DViewerDrametro.ShowObject(new MaterialObejct3D(MappedObject.Material, MappedGeometry));
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// The mapped copy is handed to the part only in object mode and only for OK; Cancel
			// leaves the part's geometry as it was.
			if (MappedObject != null && DialogResult == DialogResult.OK)
			{
				MappedObject.Geometry = MappedGeometry;
			}
		}

		/// <summary>
		/// Opens the file read-only, still allowing other readers, and decodes it with data
		/// validation off. Returns pixel size and horizontal/vertical resolution. Exceptions from a
		/// missing or undecodable file reach the caller; LoadMaterial catches them.
		/// </summary>
		public void ReadImageInfo(string path, out int width, out int height, out float dpix, out float dpiy)
		{
			using (var oFS = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// The stream is decoded once and size and resolution are read from that image.
				using (var img = System.Drawing.Image.FromStream(oFS, useEmbeddedColorManagement: false,
					validateImageData: false))
				{
					var imageSize = img.Size;
					dpix = img.HorizontalResolution;
					dpiy = img.VerticalResolution;
					width = imageSize.Width;
					height = imageSize.Height;
				}
			}
		}


		/// <summary>
		/// Outside the client application a NullViewer is used, otherwise an Object3DViewerControl.
		/// Either one is cast to Control and docked into the viewer panel, so any viewer used here
		/// must be a Control. Ends by showing nothing.
		/// </summary>
		private void CreateObjectViewer()
		{
			IObject3DViewer viewer;
			if (!SanitaryCommonFunctionality.IsClientApplication)
				viewer = new NullViewer();
			else
				viewer = new Object3DViewerControl(true);
			m_object3DViewerDrametro = viewer;

			var viewerControl = (Control) m_object3DViewerDrametro;

			m_panelViewer3D.Controls.Add(viewerControl);
			// init properties
			m_object3DViewerDrametro.SetCameraDistance(250);

			viewerControl.Dock = DockStyle.Fill;

			m_object3DViewerDrametro.SetBackGrdColor(IObject3DViewer.DrawingColor.White);
			viewerControl.Name = "m_object3DViewerDrametro";
			viewerControl.TabIndex = 15;
			viewerControl.BringToFront();

			viewerControl.BackColor = ColorSchema.ObjectsPreviewBackColor;

			ClearObjectViewerModels();
		}

		private void ClearObjectViewerModels()
		{
			m_object3DViewerDrametro.ShowObject((Object3D) null);
		}


		private void m_okButton_Click(object sender, EventArgs e)
		{
			try
			{
				CurrMaterial.REAL_MEASUREMENT_X = uint.Parse(m_textBoxX.Text);
				CurrMaterial.REAL_MEASUREMENT_Y = uint.Parse(m_textBoxY.Text);
				OnPropertiesChanged();
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message);
			}
		}

		private void m_listViewDependendFeatures_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPropertiesChanged();
		}

		/// <summary>
		/// Rebuilds the preview from the selected list item. Without a selection nothing happens;
		/// when no sample object is found, the viewer is cleared. The object is cloned before its
		/// selected variations are replaced, so the database object itself is not altered. For
		/// feature IDs 155 and 208 the same option key is also set under 101 and 202.
		/// </summary>
		private void OnPropertiesChanged()
		{
			using (new WaitCursor())
			{
				var ObjectOption = m_listViewDependendFeatures.SelectedItems.FirstOrDefault()?.Tag as IDMOption;

				if (ObjectOption == null)
				{
					return;
				}

				var propObject = FindObjectForOption(ObjectOption);

				if (propObject == null)
				{
					m_object3DViewerDrametro.ShowObject((Object3D) null);
					return;
				}

				propObject = propObject.Clone();

				propObject.SelectedVariationIDs.Clear();
				propObject.SelectedVariationIDs.Add(ObjectOption.FeatureID, ObjectOption.OptionKey);

				if (ObjectOption.FeatureID == "155")
				{
					propObject.SelectedVariationIDs.Add(
						"101", ObjectOption.OptionKey);
				}
				else if (ObjectOption.FeatureID == "208")
				{
					propObject.SelectedVariationIDs.Add(
						"202", ObjectOption.OptionKey);
				}

				var geom = propObject.BuildGeometry(true);

				m_object3DViewerDrametro.ShowObject(geom);
			}
		}

		/// <summary>
		/// Picks a sample object on which to show an option. The option's feature ID changes the
		/// defaults (cabinet, standard front, carcase); for example "501" gives a tall cabinet with
		/// drawer front and inner-drawer class. Objects need carcase shape number "1". Returns null
		/// when no manufacturer database manager is found.
		/// </summary>
		public IDMObject FindObjectForOption(IDMOption selectedOption = null)
		{
			var baseType = IDMTypeKeys.Cabinet;
			var frontAppearanceType = IDMFrontAppearanceTypes.Standard;
			var typeKeyClass = IDMTypeKeyClass.Carcase;

			if (selectedOption != null)
			{
				if (selectedOption.FeatureID == "150" ||
				    selectedOption.FeatureID == "154" ||
				    selectedOption.FeatureID == "155")
				{
					baseType = IDMTypeKeys.TallCabinet;
					frontAppearanceType = IDMFrontAppearanceTypes.Door;
				}
				else if (selectedOption.FeatureID == "501" ||
				         selectedOption.FeatureID == "500")
				{
					baseType = IDMTypeKeys.TallCabinet;
					frontAppearanceType = IDMFrontAppearanceTypes.Drawer;
					typeKeyClass = IDMTypeKeyClass.InnerDrawer;
				}
				else if (selectedOption.FeatureID == "935")
				{
					typeKeyClass = IDMTypeKeyClass.DrawerInsert;
				}
				else if (selectedOption.FeatureID == "401")
				{
					baseType = IDMTypeKeys.WallShelf;
				}
				else if (selectedOption.FeatureID == "551")
				{
					baseType = IDMTypeKeys.MirrorCabinet;
				}
				else if (selectedOption.FeatureID == "601")
				{
					baseType = IDMTypeKeys.CornerShelf;
				}
				else if (selectedOption.FeatureID == "651")
				{
					baseType = IDMTypeKeys.SideShelf;
				}
			}

			var db = IDMDbManager.Instance.GetManufacturerDBManager(Database);

			if (db != null)
			{
				var featues = db.GetAllIDMObjects();

				// first we need to get all objects from db
				featues = db.GetAllIDMObjects().Where(c =>
						c.BaseType == baseType && c.FrontAppearanceType == frontAppearanceType &&
						c.CarcaseShapeNumber == "1" && c.TypeKeyClass == typeKeyClass)
					.ToList();

				// These later filters replace the first result rather than narrowing it. The
				// drawer insert class drops the front-appearance test, and the four shelf and
				// mirror types also drop the class test.
				if (typeKeyClass == IDMTypeKeyClass.DrawerInsert)
					featues = db.GetAllIDMObjects().Where(c =>
						c.BaseType == baseType &&
						c.CarcaseShapeNumber == "1" && c.TypeKeyClass == typeKeyClass).ToList();


				if (baseType == IDMTypeKeys.MirrorCabinet || baseType == IDMTypeKeys.WallShelf ||
				    baseType == IDMTypeKeys.CornerShelf || baseType == IDMTypeKeys.SideShelf)
					featues = db.GetAllIDMObjects().Where(c =>
						c.BaseType == baseType &&
						c.CarcaseShapeNumber == "1").ToList();

				// here we should filter based on restrictions
				var NormalObjects = new List<ISanitary>(); 

				// Objects with a restriction whose first feature number is 1 and second is 0 are
				// preferred. Each assignment's restriction number is looked up in
				// db.MapRestrictions. If no object qualifies, every filtered object becomes a
				// candidate. The last candidate is returned, or null when there are none.
				foreach (var c2 in featues)
				{
					var Hit = false;

					foreach (var assig in c2.Restrictions)
					{
						var restriction = db.MapRestrictions[assig.RESTRICTION_NO];

						if (restriction.FEATURE_1_NO == 1 && restriction.FEATURE_2_NO == 0)
						{
							Hit = true;
							break;
						}
					}

					if (Hit)
						NormalObjects.Add(new IDMObjectData(c2));
				}

				// capture if there are no standard normal complete view portrait
				if (NormalObjects.Count == 0 )
				{
					foreach (var c2 in featues)
					{
						NormalObjects.Add(new IDMObjectData(c2));
					}
				}
				

				return (NormalObjects.LastOrDefault() as IDMObjectData)?.IDMObject;
			}

			return null;
		}


		/// <summary>
		/// Writes the slider value to the material when one is loaded, then updates the box; its
		/// TextChanged handler, TextAnyCheck, then remaps or rebuilds the preview. This Scroll
		/// handler does not check _blockEvents.
		/// </summary>
		private void tbar3d_Scroll(object sender, EventArgs e)
		{
			if (CurrMaterial != null)
				CurrMaterial.REAL_MEASUREMENT_X = (uint)m_trackBarX.Value;
			m_textBoxX.Text = m_trackBarX.Value + "";
		}

		/// <summary>
		/// Same as for X; the box's TextChanged handler forwards to TextAnyCheck.
		/// </summary>
		private void m_trackBarY_Scroll(object sender, EventArgs e)
		{
			if (CurrMaterial != null)
				CurrMaterial.REAL_MEASUREMENT_Y = (uint)m_trackBarY.Value;
			m_textBoxY.Text = m_trackBarY.Value + "";
		}

		/// <summary>
		/// Restores the loaded measurements, algorithm and scale into the material, updates the
		/// controls with events blocked, then rebuilds the preview once. CurrMaterial is used
		/// without a null check; SetObject disables this button.
		/// </summary>
		private void m_buttonDefault_Click(object sender, EventArgs e)
		{
			CurrMaterial.REAL_MEASUREMENT_X = realWidth;
			CurrMaterial.REAL_MEASUREMENT_Y = realHeight;
			CurrMaterial.CALC_MAPPING_ALGORITM = mappingAlgorithm;
			CurrMaterial.MAPPING_SCALE = mappingScale;


			_blockEvents = true;
			try
			{
				// The restored value is clamped to the slider range, as in LoadMaterial.
				m_trackBarX.Value = Math.Max(m_trackBarX.Minimum, Math.Min((int) CurrMaterial.REAL_MEASUREMENT_X, m_trackBarX.Maximum));
				m_trackBarY.Value = Math.Max(m_trackBarY.Minimum, Math.Min((int) CurrMaterial.REAL_MEASUREMENT_Y, m_trackBarY.Maximum));


				m_textBoxX.Text = CurrMaterial.REAL_MEASUREMENT_X + "";
				m_textBoxY.Text = CurrMaterial.REAL_MEASUREMENT_Y + "";
				m_textBoxMappingKoef.Text = mappingScale + "";
				// reset algo check button
				if (PritezaSettings.CurrentUserSettings.DevelopersMode)
				{
					if (CurrMaterial.CALC_MAPPING_ALGORITM == 0xA)
						m_radioButtonMappingDPI.Checked = true;
					else if (CurrMaterial.CALC_MAPPING_ALGORITM == 0x14)
						m_radioButtonUseDirect.Checked = true;
					else if (CurrMaterial.CALC_MAPPING_ALGORITM == 0x0)
						m_radioButtonMappingCurrent.Checked = true;
				}
			}
			finally
			{
				_blockEvents = false;
			}


			OnPropertiesChanged();
		}

		/// <summary>
		/// Set while code fills controls so their change handlers return early. The loaders clear
		/// it at the end, Reset in a finally.
		/// </summary>
		bool _blockEvents;

		/// <summary>
		/// Shared CheckedChanged handler of all three radio buttons, which stores 0xA, 0x14 or 0x0
		/// for whichever is checked. When one button gets checked and another unchecked, the
		/// handler runs for both, and each run reads the current checked states. Then the label and
		/// preview are updated.
		/// </summary>
		private void m_radioButtonMappingDPI_CheckedChanged(object sender, EventArgs e)
		{
			if (_blockEvents)
				return;

			if (m_radioButtonMappingDPI.Checked)
				CurrMaterial.CALC_MAPPING_ALGORITM = 0xA;
			else if (m_radioButtonUseDirect.Checked)
				CurrMaterial.CALC_MAPPING_ALGORITM = 0x14;
			else if (m_radioButtonMappingCurrent.Checked) CurrMaterial.CALC_MAPPING_ALGORITM = 0x0;

			var PxDim = IDMMaterialBuilder.CalculateMappingScale(CurrMaterial);
			m_labelMappingAlg.Text = "Mapping Size: " + PxDim.Item1 + " x " + PxDim.Item2;

			OnPropertiesChanged();
		}

		/// <summary>
		/// Parses with the current culture. Text that doesn't parse, including an empty box while
		/// typing, shows the exception message and leaves the material unchanged.
		/// </summary>
		private void m_textBoxMappingKoef_TextChanged(object sender, EventArgs e)
		{
			if (_blockEvents)
				return;
			try
			{
				var val = float.Parse(m_textBoxMappingKoef.Text);
				CurrMaterial.MAPPING_SCALE = val;
				var PxDim = IDMMaterialBuilder.CalculateMappingScale(CurrMaterial);
				m_labelMappingAlg.Text = "Mapping Size: " + PxDim.Item1 + " x " + PxDim.Item2;
				OnPropertiesChanged();
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message);
			}
		}


		/// <summary>
		/// Shared TextChanged handler of both size boxes; both must parse as uint, so an empty or
		/// negative entry shows the error message. In object mode it only remaps the cloned
		/// geometry. In material mode it writes the measurements, recomputes the label and rebuilds
		/// the preview.
		/// </summary>
		private void TextAnyCheck(object sender, EventArgs e)
		{
			if (_blockEvents)
				return;
			try
			{
				uint x = uint.Parse(m_textBoxX.Text);
				uint y = uint.Parse(m_textBoxY.Text);
				if (MappedObject != null)
				{
					MapObject(x, y);
					return;
				}
				CurrMaterial.REAL_MEASUREMENT_X = x;
				CurrMaterial.REAL_MEASUREMENT_Y = y;
				var PxDim = IDMMaterialBuilder.CalculateMappingScale(CurrMaterial);
				m_labelMappingAlg.Text = "Mapping Size: " + PxDim.Item1 + " x " + PxDim.Item2;
				OnPropertiesChanged();
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message);
			}
		}

		private void m_textBoxY_TextChanged(object sender, EventArgs e)
		{
			TextAnyCheck(sender, e);
		}

		/// <summary>
		/// Disposes the components container; the child controls are disposed through base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a left panel (preview, size boxes, sliders, Reset, mapping radio buttons, scale
		/// box), a main panel (dependent-features list and 3D viewer panel) and bottom OK/Cancel
		/// buttons whose DialogResult values close the form. Here the handlers are wired: the X box
		/// goes to TextAnyCheck, and all three radio buttons share one handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_textBoxMappingKoef = new System.Windows.Forms.TextBox();
			this.m_labelMappingAlg = new System.Windows.Forms.Label();
			this.m_radioButtonUseDirect = new System.Windows.Forms.RadioButton();
			this.m_radioButtonMappingDPI = new System.Windows.Forms.RadioButton();
			this.m_radioButtonMappingCurrent = new System.Windows.Forms.RadioButton();
			this.m_buttonDefault = new System.Windows.Forms.Button();
			this.m_labelFileDimensions = new System.Windows.Forms.Label();
			this.m_trackBarY = new System.Windows.Forms.TrackBar();
			this.m_trackBarX = new System.Windows.Forms.TrackBar();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_labelTextureName = new System.Windows.Forms.Label();
			this.m_labelY = new System.Windows.Forms.Label();
			this.m_labelX = new System.Windows.Forms.Label();
			this.m_textBoxY = new System.Windows.Forms.TextBox();
			this.m_textBoxX = new System.Windows.Forms.TextBox();
			this.m_pictureBoxSource = new System.Windows.Forms.PictureBox();
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_panelViewer3D = new System.Windows.Forms.Panel();
			this.m_splitterViwer3D = new System.Windows.Forms.Splitter();
			this.m_panelDependedFeatures = new System.Windows.Forms.Panel();
			this.m_listViewDependendFeatures = new Priteza.Framework.Skin.Controls.ImageListView();
			this.m_panelTopDependetFeatures = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.m_splitterLeft = new System.Windows.Forms.Splitter();
			this.m_panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSource)).BeginInit();
			this.m_panelBottom.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.m_panelDependedFeatures.SuspendLayout();
			this.m_panelTopDependetFeatures.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Controls.Add(this.label1);
			this.m_panelLeft.Controls.Add(this.label3);
			this.m_panelLeft.Controls.Add(this.m_textBoxMappingKoef);
			this.m_panelLeft.Controls.Add(this.m_labelMappingAlg);
			this.m_panelLeft.Controls.Add(this.m_radioButtonUseDirect);
			this.m_panelLeft.Controls.Add(this.m_radioButtonMappingDPI);
			this.m_panelLeft.Controls.Add(this.m_radioButtonMappingCurrent);
			this.m_panelLeft.Controls.Add(this.m_buttonDefault);
			this.m_panelLeft.Controls.Add(this.m_labelFileDimensions);
			this.m_panelLeft.Controls.Add(this.m_trackBarY);
			this.m_panelLeft.Controls.Add(this.m_trackBarX);
			this.m_panelLeft.Controls.Add(this.splitter1);
			this.m_panelLeft.Controls.Add(this.m_labelTextureName);
			this.m_panelLeft.Controls.Add(this.m_labelY);
			this.m_panelLeft.Controls.Add(this.m_labelX);
			this.m_panelLeft.Controls.Add(this.m_textBoxY);
			this.m_panelLeft.Controls.Add(this.m_textBoxX);
			this.m_panelLeft.Controls.Add(this.m_pictureBoxSource);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelLeft.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(1550, 1439);
			this.m_panelLeft.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(1272, 1326);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 25);
			this.label1.TabIndex = 17;
			this.label1.Text = "Scale";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(1196, 1359);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(20, 25);
			this.label3.TabIndex = 16;
			this.label3.Text = "*";
			// 
			// m_textBoxMappingKoef
			// 
			this.m_textBoxMappingKoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_textBoxMappingKoef.Location = new System.Drawing.Point(1260, 1355);
			this.m_textBoxMappingKoef.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_textBoxMappingKoef.Name = "m_textBoxMappingKoef";
			this.m_textBoxMappingKoef.Size = new System.Drawing.Size(136, 31);
			this.m_textBoxMappingKoef.TabIndex = 15;
			this.m_textBoxMappingKoef.TextChanged += new System.EventHandler(this.m_textBoxMappingKoef_TextChanged);
			// 
			// m_labelMappingAlg
			// 
			this.m_labelMappingAlg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelMappingAlg.AutoSize = true;
			this.m_labelMappingAlg.Location = new System.Drawing.Point(956, 1236);
			this.m_labelMappingAlg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelMappingAlg.Name = "m_labelMappingAlg";
			this.m_labelMappingAlg.Size = new System.Drawing.Size(144, 25);
			this.m_labelMappingAlg.TabIndex = 14;
			this.m_labelMappingAlg.Text = "Texture name";
			// 
			// m_radioButtonUseDirect
			// 
			this.m_radioButtonUseDirect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_radioButtonUseDirect.AutoSize = true;
			this.m_radioButtonUseDirect.Location = new System.Drawing.Point(960, 1390);
			this.m_radioButtonUseDirect.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_radioButtonUseDirect.Name = "m_radioButtonUseDirect";
			this.m_radioButtonUseDirect.Size = new System.Drawing.Size(212, 29);
			this.m_radioButtonUseDirect.TabIndex = 13;
			this.m_radioButtonUseDirect.TabStop = true;
			this.m_radioButtonUseDirect.Text = "Use Direct values";
			this.m_radioButtonUseDirect.UseVisualStyleBackColor = true;
			this.m_radioButtonUseDirect.CheckedChanged += new System.EventHandler(this.m_radioButtonMappingDPI_CheckedChanged);
			// 
			// m_radioButtonMappingDPI
			// 
			this.m_radioButtonMappingDPI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_radioButtonMappingDPI.AutoSize = true;
			this.m_radioButtonMappingDPI.Location = new System.Drawing.Point(960, 1343);
			this.m_radioButtonMappingDPI.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_radioButtonMappingDPI.Name = "m_radioButtonMappingDPI";
			this.m_radioButtonMappingDPI.Size = new System.Drawing.Size(162, 29);
			this.m_radioButtonMappingDPI.TabIndex = 12;
			this.m_radioButtonMappingDPI.TabStop = true;
			this.m_radioButtonMappingDPI.Text = "Use File DPI";
			this.m_radioButtonMappingDPI.UseVisualStyleBackColor = true;
			this.m_radioButtonMappingDPI.CheckedChanged += new System.EventHandler(this.m_radioButtonMappingDPI_CheckedChanged);
			// 
			// m_radioButtonMappingCurrent
			// 
			this.m_radioButtonMappingCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_radioButtonMappingCurrent.AutoSize = true;
			this.m_radioButtonMappingCurrent.Location = new System.Drawing.Point(960, 1293);
			this.m_radioButtonMappingCurrent.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_radioButtonMappingCurrent.Name = "m_radioButtonMappingCurrent";
			this.m_radioButtonMappingCurrent.Size = new System.Drawing.Size(258, 29);
			this.m_radioButtonMappingCurrent.TabIndex = 11;
			this.m_radioButtonMappingCurrent.TabStop = true;
			this.m_radioButtonMappingCurrent.Text = "Current Temp Algoritm";
			this.m_radioButtonMappingCurrent.UseVisualStyleBackColor = true;
			this.m_radioButtonMappingCurrent.CheckedChanged += new System.EventHandler(this.m_radioButtonMappingDPI_CheckedChanged);
			// 
			// m_buttonDefault
			// 
			this.m_buttonDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonDefault.Location = new System.Drawing.Point(616, 1282);
			this.m_buttonDefault.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_buttonDefault.Name = "m_buttonDefault";
			this.m_buttonDefault.Size = new System.Drawing.Size(152, 113);
			this.m_buttonDefault.TabIndex = 10;
			this.m_buttonDefault.Text = "Reset";
			this.m_buttonDefault.UseVisualStyleBackColor = true;
			this.m_buttonDefault.Click += new System.EventHandler(this.m_buttonDefault_Click);
			// 
			// m_labelFileDimensions
			// 
			this.m_labelFileDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelFileDimensions.AutoSize = true;
			this.m_labelFileDimensions.Location = new System.Drawing.Point(72, 1236);
			this.m_labelFileDimensions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelFileDimensions.Name = "m_labelFileDimensions";
			this.m_labelFileDimensions.Size = new System.Drawing.Size(144, 25);
			this.m_labelFileDimensions.TabIndex = 9;
			this.m_labelFileDimensions.Text = "Texture name";
			// 
			// m_trackBarY
			// 
			this.m_trackBarY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_trackBarY.Location = new System.Drawing.Point(388, 1345);
			this.m_trackBarY.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_trackBarY.Name = "m_trackBarY";
			this.m_trackBarY.Size = new System.Drawing.Size(220, 90);
			this.m_trackBarY.TabIndex = 8;
			this.m_trackBarY.Scroll += new System.EventHandler(this.m_trackBarY_Scroll);
			// 
			// m_trackBarX
			// 
			this.m_trackBarX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_trackBarX.Location = new System.Drawing.Point(388, 1270);
			this.m_trackBarX.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_trackBarX.Name = "m_trackBarX";
			this.m_trackBarX.Size = new System.Drawing.Size(220, 90);
			this.m_trackBarX.TabIndex = 7;
			this.m_trackBarX.Scroll += new System.EventHandler(this.tbar3d_Scroll);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 1439);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// m_labelTextureName
			// 
			this.m_labelTextureName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelTextureName.AutoSize = true;
			this.m_labelTextureName.Location = new System.Drawing.Point(52, 17);
			this.m_labelTextureName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelTextureName.Name = "m_labelTextureName";
			this.m_labelTextureName.Size = new System.Drawing.Size(144, 25);
			this.m_labelTextureName.TabIndex = 4;
			this.m_labelTextureName.Text = "Texture name";
			// 
			// m_labelY
			// 
			this.m_labelY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelY.AutoSize = true;
			this.m_labelY.Location = new System.Drawing.Point(72, 1359);
			this.m_labelY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelY.Name = "m_labelY";
			this.m_labelY.Size = new System.Drawing.Size(121, 25);
			this.m_labelY.TabIndex = 3;
			this.m_labelY.Text = "Real height";
			// 
			// m_labelX
			// 
			this.m_labelX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelX.AutoSize = true;
			this.m_labelX.Location = new System.Drawing.Point(72, 1295);
			this.m_labelX.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelX.Name = "m_labelX";
			this.m_labelX.Size = new System.Drawing.Size(112, 25);
			this.m_labelX.TabIndex = 2;
			this.m_labelX.Text = "Real width";
			// 
			// m_textBoxY
			// 
			this.m_textBoxY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_textBoxY.Location = new System.Drawing.Point(232, 1355);
			this.m_textBoxY.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_textBoxY.Name = "m_textBoxY";
			this.m_textBoxY.Size = new System.Drawing.Size(136, 31);
			this.m_textBoxY.TabIndex = 2;
			this.m_textBoxY.TextChanged += new System.EventHandler(this.m_textBoxY_TextChanged);
			// 
			// m_textBoxX
			// 
			this.m_textBoxX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_textBoxX.Location = new System.Drawing.Point(232, 1295);
			this.m_textBoxX.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_textBoxX.Name = "m_textBoxX";
			this.m_textBoxX.Size = new System.Drawing.Size(136, 31);
			this.m_textBoxX.TabIndex = 1;
			this.m_textBoxX.TextChanged += new System.EventHandler(this.TextAnyCheck);
			// 
			// m_pictureBoxSource
			// 
			this.m_pictureBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pictureBoxSource.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_pictureBoxSource.Location = new System.Drawing.Point(42, 63);
			this.m_pictureBoxSource.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_pictureBoxSource.Name = "m_pictureBoxSource";
			this.m_pictureBoxSource.Size = new System.Drawing.Size(1482, 1145);
			this.m_pictureBoxSource.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pictureBoxSource.TabIndex = 0;
			this.m_pictureBoxSource.TabStop = false;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 1439);
			this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(3216, 138);
			this.m_panelBottom.TabIndex = 1;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new System.Drawing.Point(2928, 0);
			this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonCancel.TabIndex = 6;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new System.Drawing.Point(3072, 0);
			this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
			this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
			this.m_buttonOk.TabIndex = 5;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			// 
			// m_panelMain
			// 
			this.m_panelMain.Controls.Add(this.m_panelViewer3D);
			this.m_panelMain.Controls.Add(this.m_splitterViwer3D);
			this.m_panelMain.Controls.Add(this.m_panelDependedFeatures);
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new System.Drawing.Point(1554, 0);
			this.m_panelMain.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new System.Drawing.Size(1662, 1439);
			this.m_panelMain.TabIndex = 2;
			// 
			// m_panelViewer3D
			// 
			this.m_panelViewer3D.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelViewer3D.Location = new System.Drawing.Point(460, 0);
			this.m_panelViewer3D.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelViewer3D.Name = "m_panelViewer3D";
			this.m_panelViewer3D.Size = new System.Drawing.Size(1202, 1439);
			this.m_panelViewer3D.TabIndex = 1;
			// 
			// m_splitterViwer3D
			// 
			this.m_splitterViwer3D.Location = new System.Drawing.Point(456, 0);
			this.m_splitterViwer3D.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_splitterViwer3D.Name = "m_splitterViwer3D";
			this.m_splitterViwer3D.Size = new System.Drawing.Size(4, 1439);
			this.m_splitterViwer3D.TabIndex = 2;
			this.m_splitterViwer3D.TabStop = false;
			// 
			// m_panelDependedFeatures
			// 
			this.m_panelDependedFeatures.Controls.Add(this.m_listViewDependendFeatures);
			this.m_panelDependedFeatures.Controls.Add(this.m_panelTopDependetFeatures);
			this.m_panelDependedFeatures.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelDependedFeatures.Location = new System.Drawing.Point(0, 0);
			this.m_panelDependedFeatures.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelDependedFeatures.Name = "m_panelDependedFeatures";
			this.m_panelDependedFeatures.Size = new System.Drawing.Size(456, 1439);
			this.m_panelDependedFeatures.TabIndex = 0;
			// 
			// m_listViewDependendFeatures
			// 
			this.m_listViewDependendFeatures.Alignment = System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewDependendFeatures.AllowColumnReorder = false;
			this.m_listViewDependendFeatures.AscendingSortedImg = null;
			this.m_listViewDependendFeatures.AutoFocusWhileDragItem = false;
			this.m_listViewDependendFeatures.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_listViewDependendFeatures.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_listViewDependendFeatures.CorruptImg = null;
			this.m_listViewDependendFeatures.DescendingSortedImg = null;
			this.m_listViewDependendFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewDependendFeatures.EditMode = true;
			this.m_listViewDependendFeatures.FullRowSelect = true;
			this.m_listViewDependendFeatures.HideSelectionAdvanced = true;
			this.m_listViewDependendFeatures.IsLastColumnFill = true;
			this.m_listViewDependendFeatures.LabelEdit = false;
			this.m_listViewDependendFeatures.LoadingImg = null;
			this.m_listViewDependendFeatures.Location = new System.Drawing.Point(0, 62);
			this.m_listViewDependendFeatures.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_listViewDependendFeatures.MultiSelect = false;
			this.m_listViewDependendFeatures.NAImg = null;
			this.m_listViewDependendFeatures.Name = "m_listViewDependendFeatures";
			this.m_listViewDependendFeatures.OverrideZoomingOnMouseWheel = false;
			this.m_listViewDependendFeatures.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_listViewDependendFeatures.ShowItemText = true;
			this.m_listViewDependendFeatures.ShowProgressBar = true;
			this.m_listViewDependendFeatures.Size = new System.Drawing.Size(456, 1377);
			this.m_listViewDependendFeatures.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
			this.m_listViewDependendFeatures.Sorted = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewDependendFeatures.SortedColumn = -1;
			this.m_listViewDependendFeatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewDependendFeatures.TabIndex = 21;
			this.m_listViewDependendFeatures.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.LargeIcon;
			this.m_listViewDependendFeatures.SelectedIndexChanged += new System.EventHandler(this.m_listViewDependendFeatures_SelectedIndexChanged);
			// 
			// m_panelTopDependetFeatures
			// 
			this.m_panelTopDependetFeatures.Controls.Add(this.label2);
			this.m_panelTopDependetFeatures.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTopDependetFeatures.Location = new System.Drawing.Point(0, 0);
			this.m_panelTopDependetFeatures.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelTopDependetFeatures.Name = "m_panelTopDependetFeatures";
			this.m_panelTopDependetFeatures.Size = new System.Drawing.Size(456, 62);
			this.m_panelTopDependetFeatures.TabIndex = 22;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 17);
			this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(288, 25);
			this.label2.TabIndex = 0;
			this.label2.Text = "Dependent Variation Options";
			// 
			// m_splitterLeft
			// 
			this.m_splitterLeft.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_splitterLeft.Location = new System.Drawing.Point(1550, 0);
			this.m_splitterLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_splitterLeft.Name = "m_splitterLeft";
			this.m_splitterLeft.Size = new System.Drawing.Size(4, 1439);
			this.m_splitterLeft.TabIndex = 3;
			this.m_splitterLeft.TabStop = false;
			// 
			// TextureMappingForm
			// 
			this.AcceptButton = this.m_buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(3216, 1577);
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_splitterLeft);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelBottom);
			this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.Name = "IDMEditTextureMappingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Texture Maping ";
			this.m_panelLeft.ResumeLayout(false);
			this.m_panelLeft.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSource)).EndInit();
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.m_panelDependedFeatures.ResumeLayout(false);
			this.m_panelTopDependetFeatures.ResumeLayout(false);
			this.m_panelTopDependetFeatures.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
