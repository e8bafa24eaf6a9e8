/*
 * Hosts a cubic panorama viewer together with a list of scene variations, a day/night toggle and a
 * full-screen button. The SetPanorama overloads load a PanoramaFile. The path overload records
 * FilePath, and InitKrpanoXML uses it to read a sibling .xml file that holds camera and room data.
 * Filling the variation list and selecting index 0 raises SelectionChanged. That handler pushes
 * the variation's day and night images into m_cubicPanoramaViewer and then orients the camera from
 * the Krpano data. The loaded file is disposed when it is replaced or cleared. Button images are
 * loaded from pack URIs into Resources before InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.KrpanoXMLHelpers;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Utils.WPF;


namespace WPFControls.PanoramaViewer
{
	public partial class PritezaPanoramaViewer : UserControl
	{
		/// <summary>
		/// Pack URI of the Resources folder; the placeholder is filled with the executing
		/// assembly's name.
		/// </summary>
		private const string URI_PATH_TO_RESOURCES_FORMAT = "pack://application:,,,/{0};component/Resources/";
		private readonly string m_uriPathToResources;
		private PanoramaFile m_panoramaFile;
		private bool m_isFullScreen;

		public PritezaPanoramaViewer()
		{
			try
			{
				// Failures are reported rather than thrown, so a failed setup leaves the control
				// constructed but incomplete.
				m_uriPathToResources = string.Format(URI_PATH_TO_RESOURCES_FORMAT, Assembly.GetExecutingAssembly().GetName().Name);
				InitializeResources();
				InitializeComponent();
			}
			catch (Exception exception)
			{
				ErrorManager.Report("PritezaPanoramaViewer::PritezaPanoramaViewer()", exception);
			}		
		}
		public PanoramaFile PanoramaFile { get; private set; }
		public KrpanoXMLBuilder KrpanoXMLBuilder { get; private set; }
		public int NumberVariations
		{
			get { return m_listBoxVariations.Items.Count; }
		}
		public bool PanoramaContainsKrpanoXML
		{
			get { return KrpanoXMLBuilder != null; }
		}
		public int CurrentVariationIndex
		{
			get
			{
				// With no selection (-1), index 0 is reported.
				return m_listBoxVariations.SelectedIndex > -1 ? m_listBoxVariations.SelectedIndex : 0;
			}
		}

		public string GetSelectedSceneVariationName()
		{
			// Returns null when no file is loaded or it has no variations.
			if (m_panoramaFile == null || m_panoramaFile.Variations == null || m_panoramaFile.Variations.Count == 0)
				return null;
			return m_panoramaFile.Variations[CurrentVariationIndex].Name;
		}		

		public event ButtonFullScreenClickHandler ButtonFullScreenClick;
		public event PanoramaWithLogoSetHandler PanoramaWithCompanyLogoSet;

		public void SetPanorama(Stream data, bool isFromViewer = false)
		{
			// With no path, InitKrpanoXML does nothing, so any KrpanoXMLBuilder from an earlier
			// path-based load stays in place.
			FilePath = null;
			SetPanorama(PanoramaFile.FromFile(data, null), isFromViewer);
		}

		public void SetPanorama(string path, bool isFromViewer = false)
		{
			FilePath = path;
			using (var reader = File.OpenRead(path))
			{
				SetPanorama(PanoramaFile.FromFile(reader, null), isFromViewer);
			}
		}
		public string FilePath { get; private set; }
		
		public void SetPanorama(PanoramaFile file, bool isFromViewer = false)
		{
			// The XML is read first, so the camera data is ready when the selection below triggers
			// AdjustCameraPosition.
			InitKrpanoXML(FilePath);
			if (m_panoramaFile != null)
			{
				// The previous file is disposed before the list that refers to it is cleared.
				m_panoramaFile.Dispose();
			}
			m_listBoxVariations.Items.Clear();
			m_panoramaFile = file;

			// Previews are indexed in step with Variations, one per variation.
			IList<Stream> variationsPreviews = m_panoramaFile.GetVariationsPreviews();
			// With a single variation, both controls are hidden. The button uses Hidden, which
			// keeps its layout space, while the list uses Collapsed, which gives the space up.
			m_variationsButton.Visibility = (m_panoramaFile.Variations.Count > 1 ? Visibility.Visible : Visibility.Hidden);
			m_listBoxVariations.Visibility = (m_panoramaFile.Variations.Count > 1 ? Visibility.Visible : Visibility.Collapsed);
			if (isFromViewer)
			{
				m_fullScreenButton.Visibility = Visibility.Visible;
			}			

			for (int i = 0; i < m_panoramaFile.Variations.Count; i++)
			{
				m_listBoxVariations.Items.Add(new VariationUi
				{
					Index = i,
					Preview = WpfImageUtils.LoadFromStream(variationsPreviews[i]),
					VariationName = m_panoramaFile.Variations[i].Name
				});
			}

			// After Clear the selection is -1, so this assignment raises SelectionChanged. That
			// loads variation 0 and adjusts the camera.
			m_listBoxVariations.SelectedIndex = 0;
			m_cubicPanoramaViewer.SetDayNightSliderVisibility(false);
			// The button shows its selected image exactly when the list is visible.
			m_variationsButton.Source = (m_listBoxVariations.Visibility == Visibility.Visible ? (ImageSource)Resources["VariationWeb-Selected-01"] : (ImageSource)Resources["VariationWeb-01"]);
			m_sunMoonButton.Source = (ImageSource)Resources["SunMoonWeb-01"];

			// The logo event fires only when there is a subscriber, the file version is at least
			// 2, the logo stream is non-empty and the call came from the viewer.
			if (PanoramaWithCompanyLogoSet != null && m_panoramaFile.Version >= 2 && m_panoramaFile.CompanyLogo.AsIoStream.Length > 0 && isFromViewer)
			{
				PanoramaWithCompanyLogoSet(this, new PanoramaWithLogoSetArgs{CompanyLogo = WpfImageUtils.LoadFromStream(m_panoramaFile.CompanyLogo.AsIoStream)});
			}
		}
		
		public void ClearPanorama()
		{
			if (m_panoramaFile != null)
			{
				m_panoramaFile.Dispose();
			}
			ResetPanorama();
		}
		public void ResetCameraPosition()
		{
			m_cubicPanoramaViewer.ResetCameraPosition();
		}
		public void AdjustCameraPosition()
		{
			var variation = (VariationUi)m_listBoxVariations.SelectedItem;
			AdjustCameraPosition(variation.VariationName);
		}
		public void AdjustCameraPosition(string variationName)
		{
			if (PanoramaContainsKrpanoXML)
			{
				AdjustCameraPositionUsingKrpanoXmlFile(variationName);
			}
		}

		public void ResetPanorama()
		{
			m_listBoxVariations.Items.Clear();
			m_panoramaFile = null;
			m_listBoxVariations.SelectedIndex = 0;
			m_cubicPanoramaViewer.SetDayNightSliderVisibility(false);
			m_variationsButton.Source = (ImageSource)Resources["VariationWeb-01"];
			m_sunMoonButton.Source = (ImageSource)Resources["SunMoonWeb-01"];
		}




		#region UI

		/// <summary>
		/// Clearing the list leaves no selected item, and this handler then returns without
		/// touching the viewer.
		/// </summary>
		private void OnListBoxVariations_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_listBoxVariations.SelectedItem == null)
				return;

			var variationUi = (VariationUi)m_listBoxVariations.SelectedItem;

			// The sun/moon button appears only when the selected variation has night images.
			m_sunMoonButton.Visibility = m_panoramaFile.NightImagesAvailable(m_listBoxVariations.SelectedIndex) ? Visibility.Visible : Visibility.Hidden;
			m_variationsButton.Visibility = (m_panoramaFile.Variations.Count > 1 ? Visibility.Visible : Visibility.Hidden);

			using (new WaitCursor())
			{
				SetPanoramaSceneVariation(variationUi.Index);
				AdjustCameraPosition(variationUi.VariationName); 
			}			
		}

		/// <summary>
		/// Picks one of three camera setups from where camera_location sits against the global
		/// bounding_box. Inside the box and not above it, the camera resets. Outside the box but
		/// not above it, it pans to room_center's ath with zero tilt. Above MaxZ, it uses both ath
		/// and atv. Any missing scene, entry or attribute, or a parse failure, lands in the empty
		/// catch and leaves the camera unchanged.
		/// </summary>
		private void AdjustCameraPositionUsingKrpanoXmlFile(string variationName)
		{
			if (KrpanoXMLBuilder == null)
				return;

			try
			{
				KrpanoScene scene = KrpanoXMLBuilder.KrpanoScenes.FirstOrDefault(s => s.Name == variationName);
				KrpanoData cameraLocationData = scene.KrpanoDatas.FirstOrDefault(w => w.Name == "camera_location");
				KrpanoData boundingBoxData = KrpanoXMLBuilder.KrpanoData.FirstOrDefault(w => w.Name == "bounding_box");

				Point3D cameraLocation = PanoramaKrpanoViewpointHelper.GetCameraLocationFromKrpanoData(cameraLocationData);
				BoundingBox boundingBox = PanoramaKrpanoViewpointHelper.GetBoundingBoxFromKrpanoData(boundingBoxData);

				if (IsCameraInsideRoom(cameraLocation, boundingBox) && !IsCameraAboveRoom(cameraLocation, boundingBox))
				{
					m_cubicPanoramaViewer.ResetCameraPosition();
				}
				else if (!IsCameraInsideRoom(cameraLocation, boundingBox) && !IsCameraAboveRoom(cameraLocation, boundingBox))
				{
					string ath = scene.KrpanoDatas.FirstOrDefault(w => w.Name == "room_center").CustomAttributes
																.FirstOrDefault(w => w.Key == "ath").Value;
					// Degrees become negated radians: an ath of 90 gives a pan of -π/2.
					double angle = Double.Parse(ath, CultureInfo.InvariantCulture);
					m_cubicPanoramaViewer.CameraPan = -Math.PI * angle / 180;
					m_cubicPanoramaViewer.CameraTilt = 0;
					m_cubicPanoramaViewer.UpdateCameraTransform();
				}
				else if (IsCameraAboveRoom(cameraLocation, boundingBox))
				{
					string ath = scene.KrpanoDatas.FirstOrDefault(w => w.Name == "room_center").CustomAttributes
																.FirstOrDefault(w => w.Key == "ath").Value;
					string atv = scene.KrpanoDatas.FirstOrDefault(w => w.Name == "room_center").CustomAttributes
															.FirstOrDefault(w => w.Key == "atv").Value;
					double angleX = Double.Parse(ath, CultureInfo.InvariantCulture);
					double angleY = Double.Parse(atv, CultureInfo.InvariantCulture);
					m_cubicPanoramaViewer.CameraPan = -Math.PI * angleX / 180;
					m_cubicPanoramaViewer.CameraTilt = -Math.PI * angleY / 180;
					m_cubicPanoramaViewer.UpdateCameraTransform();
				}
			}
			catch (Exception)
			{
			}
		}

		private KrpanoXMLBuilder GetKrpanoXMLBuilderFromKrpanoXml(string filePath)
		{
			var builder = new KrpanoXMLBuilder();
			// A missing file still yields an empty, non-null builder, so PanoramaContainsKrpanoXML
			// is true.
			if (File.Exists(filePath))
			{
				builder.ReadXMLFile(filePath);
			}
			return builder;
		}

		private bool IsCameraInsideRoom(Point3D cameraLocation, BoundingBox boundingBox)
		{
			// Bounds are inclusive: a camera exactly on a face counts as inside.
			if (cameraLocation.X < boundingBox.MinX || cameraLocation.X > boundingBox.MaxX ||
				cameraLocation.Y < boundingBox.MinY || cameraLocation.Y > boundingBox.MaxY ||
				cameraLocation.Z < boundingBox.MinZ || cameraLocation.Z > boundingBox.MaxZ)
			{
				return false;
			}
			return true;
		}

		private bool IsCameraAboveRoom(Point3D cameraLocation, BoundingBox boundingBox)
		{
			// Only height is tested; X and Y are ignored.
			return cameraLocation.Z > boundingBox.MaxZ;
		}

		public void SetPanoramaSceneVariation(int index)
		{
			try
			{
				// If index differs from the current selection, the assignment raises
				// SelectionChanged. That loads the images and adjusts the camera before this call
				// loads the images again.
				m_listBoxVariations.SelectedIndex = index;
				m_cubicPanoramaViewer.SetImages(m_panoramaFile.Variations[index].GetImages(), m_panoramaFile.Variations[index].GetNightImages());
			}
			catch (Exception)
			{
				// Any failure, including an index out of range, is shown as a message instead of
				// being thrown.
				MessageBox.Show("Error reading panorama file");
			}
		}

		private void OnImageVariation_LeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The source is chosen from the visibility before the toggle, so the selected image
			// pairs with the list becoming visible.
			m_variationsButton.Source = m_listBoxVariations.Visibility == Visibility.Collapsed ? (ImageSource)Resources["VariationWeb-Selected-01"] : (ImageSource)Resources["VariationWeb-01"];
			m_listBoxVariations.Visibility = m_listBoxVariations.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnImageSunMoon_LeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The image follows the state returned by InvertDayNightSlider.
			m_sunMoonButton.Source = m_cubicPanoramaViewer.InvertDayNightSlider() ? (ImageSource)Resources["SunMoonWeb-Selected-01"] : (ImageSource)Resources["SunMoonWeb-01"];
		}

		public void SetAutorotate(bool rotate)
		{
			// Autorotation starts after 5 idle seconds; Duration.Forever turns it off.
			m_cubicPanoramaViewer.AutoRotateDelay = rotate ? new Duration(new TimeSpan(0, 0, 5)) : Duration.Forever;
			m_cubicPanoramaViewer.StartIdleTimer();
		}

		private void OnImageFullScreen_LeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Toggles the state and notifies subscribers. RefreshFullScreen sets the same state
			// without raising the event.
			m_isFullScreen = !m_isFullScreen;
			m_fullScreenButton.Source = m_isFullScreen ? (ImageSource)Resources["FullScreenSelected-01"] : (ImageSource)Resources["FullScreen-01"];

			if (ButtonFullScreenClick != null)
			{
				ButtonFullScreenClick(this, new ButtonFullScreenClickArgs { IsButtonClicked = m_isFullScreen });
			}
		}

		public void RefreshFullScreen(bool isEnable)
		{
			m_isFullScreen = isEnable;
			m_fullScreenButton.Source = m_isFullScreen ? (ImageSource)Resources["FullScreenSelected-01"] : (ImageSource)Resources["FullScreen-01"];
		}		

		public void SetPreviousVariation()
		{
			// Moves only when there are at least two items and the selection is not first. The
			// change raises SelectionChanged, which loads the new variation.
			if (m_listBoxVariations.Items.Count != 0 && m_listBoxVariations.Items.Count != 1 && m_listBoxVariations.SelectedIndex != 0)
			{
				m_listBoxVariations.SelectedIndex--;
			}
		}

		public void SetNextVariation()
		{
			// Same rule at the other end: no move past the last item.
			if (m_listBoxVariations.Items.Count != 0 && m_listBoxVariations.Items.Count != 1 && m_listBoxVariations.SelectedIndex != (m_listBoxVariations.Items.Count - 1))
			{
				m_listBoxVariations.SelectedIndex++;
			}
		}

		#endregion

		private void InitKrpanoXML(string panoramaFilePath)
		{
			if (!String.IsNullOrEmpty(panoramaFilePath))
			{
				// The builder is cleared first, so a failed read leaves it null. For example,
				// scene.pano leads to reading scene.xml.
				KrpanoXMLBuilder = null;
				string xmlFilePath = Path.ChangeExtension(panoramaFilePath, "xml");

				try
				{
					KrpanoXMLBuilder = GetKrpanoXMLBuilderFromKrpanoXml(xmlFilePath);
				}
				catch (Exception)
				{
				}
			}
		}

		private void InitializeResources()
		{
			// Each image is stored under its file name without the extension. Resources.Add throws
			// on a duplicate key, so this runs only once, from the constructor.
			var variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "VariationWeb-01.png"));
			Resources.Add("VariationWeb-01", variationSelectedImage);

			variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "VariationWeb-Selected-01.png"));
			Resources.Add("VariationWeb-Selected-01", variationSelectedImage);

			variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "FullScreen-01.png"));
			Resources.Add("FullScreen-01", variationSelectedImage);

			variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "FullScreenSelected-01.png"));
			Resources.Add("FullScreenSelected-01", variationSelectedImage);

			variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "SunMoonWeb-01.png"));
			Resources.Add("SunMoonWeb-01", variationSelectedImage);

			variationSelectedImage = new BitmapImage(new Uri(m_uriPathToResources + "SunMoonWeb-Selected-01.png"));
			Resources.Add("SunMoonWeb-Selected-01", variationSelectedImage);
		}
	}

	public delegate void ButtonFullScreenClickHandler(object sender, ButtonFullScreenClickArgs e);

	public delegate void PanoramaWithLogoSetHandler(object sender, PanoramaWithLogoSetArgs e);

	/// <summary>
	/// Carries the new full-screen state after a toggle.
	/// </summary>
	public class ButtonFullScreenClickArgs
	{
		public bool IsButtonClicked;
	}

	public class PanoramaWithLogoSetArgs
	{
		/// <summary>
		/// Company logo decoded from the panorama file.
		/// </summary>
		public BitmapImage CompanyLogo;
	}
}
